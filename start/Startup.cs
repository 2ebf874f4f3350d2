// The host's part: what the Unity player and the game's scenes would do. Scenes are not written;
// each builder here creates a scene's objects and sets the fields an editor would have set, then
// the engine stand-in runs frames on its simulated clock.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Startup
{
	/// <summary>Starts the game, runs the given simulated seconds (default 60) and quits as a player does.</summary>
	public static void Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 60;
		Scenes.Register();
		Scenes.Load(Scenes.FIRST);
		Host.Run(seconds);
		Host.Quit();
	}
}

/// <summary>Builders of the scenes, registered under their names.</summary>
public static class Scenes
{
	public const string FIRST = "FirstScene", MAIN = "MainScene";

	public static void Register()
	{
		Host.RegisterScene(FIRST, BuildFirst);
		Host.RegisterScene(MAIN, BuildMain);
	}

	public static void Load(string name) { UnityEngine.SceneManagement.SceneManager.LoadScene(name); }

	/// <summary>Creates an object holding T under parent; setup runs before T's Awake.</summary>
	public static T Make<T>(string name, Transform parent = null, Action<T> setup = null) where T : Component
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.SetActive(false);
		var component = go.AddComponent<T>();
		if (setup != null) setup(component);
		go.SetActive(true);
		return component;
	}

	static void BuildFirst()
	{
		Make<Camera>("Main Camera");
		BuildMain();
	}

	static void BuildMain()
	{
		if (Camera.main == null) Make<Camera>("Main Camera");
		Make<SoundController>("SoundController", null, sound =>
		{
			sound.Wave = new List<AudioSource>();
			sound.SoundBGName = new List<string>(); sound.SoundBGPath = new List<string>();
			sound.SoundEffectName = new List<string>(); sound.SoundEffectPath = new List<string>();
			sound.ActorSoundEffectName = new List<string>(); sound.ActorSoundEffectPath = new List<string>();
			foreach (SoundController.WaveIndex wave in Enum.GetValues(typeof(SoundController.WaveIndex)))
				sound.Wave.Add(Make<AudioSource>(wave.ToString(), sound.transform));
			foreach (var name in Enum.GetNames(typeof(SoundController.BGClipIndex)))
			{ sound.SoundBGName.Add(name); sound.SoundBGPath.Add(SoundController.PATH_MUSIC + name); }
			foreach (SoundController.ClipIndex clip in Enum.GetValues(typeof(SoundController.ClipIndex)))
				if (clip >= 0) { sound.SoundEffectName.Add(clip.ToString()); sound.SoundEffectPath.Add(SoundController.PATH_SOUND + clip); }
			foreach (var name in Enum.GetNames(typeof(SoundController.ActorSpeakIndex)))
			{ sound.ActorSoundEffectName.Add(name); sound.ActorSoundEffectPath.Add(SoundController.PATH_SOUND + name); }
			sound.ClearSoundController();
		});
	}
}
