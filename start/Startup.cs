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
		Scenes.Load(GameConfig.FIRST_SCREEN);
		Host.Run(seconds);
		Host.Quit();
	}
}

/// <summary>Builders of the scenes, registered under their names, and the prefab templates.</summary>
public static partial class Scenes
{
	static GameObject prefabs;

	public static void Register()
	{
		Host.RegisterScene(GameConfig.FIRST_SCREEN, BuildFirst);
		Host.RegisterScene(GameConfig.MAIN_SCREEN, BuildMain);
		RegisterViewers();
		prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(prefabs);
		RegisterWorldPrefabs();
	}

	public static void Load(string name) { UnityEngine.SceneManagement.SceneManager.LoadScene(name); }

	/// <summary>Creates an object holding T under parent, wired as a scene holds it; setup runs
	/// before T's Awake and sets what the wiring rule cannot know.</summary>
	public static T Make<T>(string name, Transform parent = null, Action<T> setup = null) where T : Component
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.SetActive(false);
		var component = go.AddComponent<T>();
		Host.Wire(go);
		if (setup != null) setup(component);
		go.SetActive(true);
		return component;
	}

	/// <summary>A prefab template: an active object under the inactive prefab holder, wired, then
	/// set up as the prefab asset holds it. Instantiate copies it whole.</summary>
	public static T Template<T>(string name, Action<T> setup = null) where T : Component
	{
		var go = new GameObject(name);
		go.transform.SetParent(prefabs.transform, false);
		var component = go.AddComponent<T>();
		Host.Wire(go);
		if (setup != null) setup(component);
		return component;
	}

	/// <summary>A child object holding T under parent (setup as in Make).</summary>
	public static T Child<T>(Component parent, string name, Action<T> setup = null) where T : Component
	{
		return Make(name, parent.transform, setup);
	}

	static void BuildMain()
	{
		Make<GameManager>("GameManager", null, manager =>
		{
			manager.selectedButton = null;
			manager.selectActiveFloorBox = manager.prevSelectActiveFloorBox = null;
			manager.selectedFloorBoxStateIcon = manager.selectedFloorBoxEditStateIcon = null;
		});
		Make<SoundController>("SoundController", null, sound =>
		{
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
		BuildWorld();
		BuildMainUI();
		BuildAdventure();
		BuildServices();
	}
}
