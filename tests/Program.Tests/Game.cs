using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the start command does, in a save folder of the test's own.</summary>
public static class Game
{
	public static string NewSaveFolder()
	{
		var folder = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	/// <summary>Builds the given scene in a fresh engine over the save folder and runs a few frames;
	/// the random draws are the same at every run.</summary>
	public static void Start(string saveFolder, string scene = null)
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", saveFolder);
		Host.Reset();
		UnityEngine.Random.InitState(1);
		StaticHelper.UpdateUserProfile(null);
		Scenes.Register();
		Scenes.Load(scene ?? GameConfig.MAIN_SCREEN);
		Host.Run(0.2f);
	}

	/// <summary>Quits as a player does, then starts again over the same save folder.</summary>
	public static void Restart(string saveFolder, string scene = null)
	{
		Host.Quit();
		Start(saveFolder, scene);
	}

	/// <summary>Press and release on a part, as the event system does: a disabled handler (a held
	/// tile) gets nothing.</summary>
	public static void Tap(Component part)
	{
		var call = part.GetComponent<RayCastCall>();
		if (!call.isActiveAndEnabled) return;
		call.OnPointerDown(null);
		call.OnPointerUp(null);
		call.OnPointerClick(null);
	}

	/// <summary>Runs the action and returns what it printed to the log.</summary>
	public static string Log(Action action)
	{
		var old = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(old); }
		return log.ToString();
	}
}
