using UnityEngine;

/// <summary>
/// Root of an actor model shown in water (InWater prefabs); it sorts every renderer it holds.
/// </summary>
public class ActorModel : MonoBehaviour
{
    public void SetOrderLayer(int _orderLayer)
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].sortingOrder = _orderLayer;
        }
    }
}
