using UnityEngine;

/// <summary>
/// Holds the monster pictures of the explore mode. EnemySprite is indexed by the actor id of a
/// field's enemy (0 to 21), so it needs at least 22 entries.
/// </summary>
public class ArmyBG : MonoBehaviour
{
	private static ArmyBG instance;

	public Sprite[] EnemySprite;

	public static ArmyBG GetInstance() { return instance; }
	private void Awake() { instance = this; }
}
