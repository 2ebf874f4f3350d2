// Stand-in for Unity's UI (UnityEngine.UI.ScrollRect): keeps the normalized scroll positions and
// the velocity. Nothing is laid out; after a fling the velocity decays each frame as the
// ScrollRect's inertia does (decelerationRate per second) and stops below one unit per second.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		public bool inertia = true;
		public float decelerationRate = 0.135f;

		[SerializeField] float m_HorizontalNormalizedPosition;
		[SerializeField] float m_VerticalNormalizedPosition = 1f;
		Vector2 m_Velocity;

		public float horizontalNormalizedPosition
		{
			get { return m_HorizontalNormalizedPosition; }
			set { m_HorizontalNormalizedPosition = value; }
		}

		public float verticalNormalizedPosition
		{
			get { return m_VerticalNormalizedPosition; }
			set { m_VerticalNormalizedPosition = value; }
		}

		public Vector2 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; }
		}

		protected virtual void LateUpdate()
		{
			if (m_Velocity == Vector2.zero)
				return;
			if (!inertia)
			{
				m_Velocity = Vector2.zero;
				return;
			}
			m_Velocity = m_Velocity * (float)System.Math.Pow(decelerationRate, Time.deltaTime);
			if (m_Velocity.magnitude < 1f)
				m_Velocity = Vector2.zero;
		}
	}
}
