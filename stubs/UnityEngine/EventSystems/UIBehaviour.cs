// Stand-in for Unity's event system (UnityEngine.EventSystems.UIBehaviour): the base of every UI
// component.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		/// <summary>True while the component is enabled and its object active in the hierarchy.</summary>
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}
}
