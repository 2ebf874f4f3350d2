// Stand-in for Unity's event system (UnityEngine.EventSystems): the input modules. They keep the
// pointer data per pointer id; nothing is raycast, so a pointer is over an object only when its
// data says so (pointerEnter set by a test or the start).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class BaseInputModule : UIBehaviour
	{
		/// <summary>The event system on the same object.</summary>
		protected EventSystem eventSystem { get { return GetComponent<EventSystem>(); } }

		public virtual bool IsPointerOverGameObject(int pointerId) { return false; }
	}

	public abstract class PointerInputModule : BaseInputModule
	{
		public const int kMouseLeftId = -1;

		protected Dictionary<int, PointerEventData> m_PointerData = new Dictionary<int, PointerEventData>();

		public override bool IsPointerOverGameObject(int pointerId)
		{
			PointerEventData data;
			return m_PointerData.TryGetValue(pointerId, out data) && data.pointerEnter != null;
		}
	}

	public class StandaloneInputModule : PointerInputModule
	{
	}
}
