// The host's part: the store, cloud and time services' objects of the main scene.
using UnityEngine;

public static partial class Scenes
{
	static void BuildServices()
	{
	}
}
