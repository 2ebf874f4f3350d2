// Stand-in for Unity's event system (UnityEngine.EventSystems): the data passed to pointer
// handlers.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public int pointerId;
		public Vector2 position;
		/// <summary>The object the pointer is over, if any.</summary>
		public GameObject pointerEnter;
		/// <summary>The object that received the press.</summary>
		public GameObject pointerPress;
		/// <summary>The object being dragged.</summary>
		public GameObject pointerDrag;
	}
}
