using UnityEngine;

/// <summary>
/// A die that can tell which face is up once it lies still (D6Controller reads its orientation).
/// </summary>
public abstract class DiceController : MonoBehaviour
{
	/// <summary>
	/// The face value on top, or 0 when no face is up (the die rests on an edge).
	/// </summary>
	public abstract int getDiceValue();
}
