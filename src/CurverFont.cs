using UnityEngine;

/// <summary>
/// A title whose letters follow a curve (the review box title). The text is set in the scene; no
/// code reads or changes it.
/// </summary>
public class CurverFont : MonoBehaviour {
}
