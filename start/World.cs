// The host's part: the main world's objects and the prefab templates it loads.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterWorldPrefabs()
	{
	}

	static void BuildWorld()
	{
		Make<GameController>("GameController");
		Make<FloorController>("FloorController");
		Make<ActorController>("ActorController");
		Make<CameraMove>("CameraMove");
	}
}
