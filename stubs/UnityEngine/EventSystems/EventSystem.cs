// Stand-in for Unity's event system (UnityEngine.EventSystems.EventSystem): holds the selected
// object and the input module on the same object. Nothing is raycast: a test or the start sets
// currentSelectedGameObject, or calls the handler the event system would call.
namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get; set; }

		/// <summary>The first enabled input module on this object.</summary>
		public BaseInputModule currentInputModule
		{
			get
			{
				foreach (var m in GetComponents<BaseInputModule>())
					if (m.isActiveAndEnabled)
						return m;
				return null;
			}
		}


		protected virtual void OnEnable()
		{
			if (current == null)
				current = this;
		}

		protected virtual void OnDisable()
		{
			if (current == this)
				current = null;
		}
	}
}
