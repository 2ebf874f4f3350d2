// Stand-in for Unity's UI (UnityEngine.UI.Slider): keeps its value inside the default range, 0
// to 1.
namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		[SerializeField] float m_Value;

		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp01(value); }
		}
	}
}
