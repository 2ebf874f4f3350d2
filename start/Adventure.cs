// The host's part: the adventure map, the battle room, explore and the dice battle.
using UnityEngine;

public static partial class Scenes
{
	static void BuildAdventure()
	{
	}
}
