using UnityEngine;

/// <summary>
/// One decoration picture of a battle floor (BattleFloorScript.Decoration). It carries no logic of
/// its own; the scene sets its renderer.
/// </summary>
public class Images : MonoBehaviour
{
}
