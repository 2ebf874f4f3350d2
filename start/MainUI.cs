// The host's part: the main scene's UI (MainGame2DUI with its boxes and bars) and its row templates.
using UnityEngine;

public static partial class Scenes
{
	static void BuildMainUI()
	{
	}
}
