// Stand-in for Unity's UI (UnityEngine.UI.CanvasScaler): keeps the reference resolution the
// canvas is laid out for, by default the game's portrait 750 x 1334.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		[SerializeField] Vector2 m_ReferenceResolution = new Vector2(750, 1334);

		public Vector2 referenceResolution
		{
			get { return m_ReferenceResolution; }
			set { m_ReferenceResolution = value; }
		}
	}
}
