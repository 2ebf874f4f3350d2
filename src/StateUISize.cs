using UnityEngine;

/// <summary>
/// The group holding a tile's state icons; hiding it hides them all at once.
/// </summary>
public class StateUISize : MonoBehaviour
{
    public void ShowStateUI(bool _show)
    {
        gameObject.SetActive(_show);
    }
}
