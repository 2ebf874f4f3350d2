// The host's part: the first scene (the logo and loading screen) and the data viewer scenes (the
// editor tools that list the game's tables).
using UnityEngine;

public static partial class Scenes
{
	static void BuildFirst()
	{
		Make<Camera>("Main Camera");
		Make<FirstSceneView>("FirstSceneView", null, view => view.bgColor = new[] { Color.white, Color.black });
	}

	static void RegisterViewers()
	{
	}
}
