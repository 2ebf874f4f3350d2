/*
 * Runs the game from its entry point and its first scene. Startup.Main with the argument "9" must
 * run nine seconds of game time, reach the main scene and quit. The first scene must show its
 * logo, fill the loading bar, hand over to the main scene, then fade out and be destroyed.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheStartRunsAndQuits()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Game.NewSaveFolder());
		Host.Reset();
		StaticHelper.UpdateUserProfile(null);
		// The argument is checked afterwards against Time.time, within one decimal place.
		var log = Game.Log(() => Startup.Main(new[] { "9" }));
		Assert.Contains("BGMusic : Open", log);
		Assert.Equal(9f, Time.time, 1);
		Assert.Equal(GameConfig.MAIN_SCREEN, Host.activeScene);
		Assert.Contains("Quit: ", log);
	}

	[Fact]
	public void TheFirstSceneShowsTheLogoFillsTheBarAndHandsOverToTheMainScene()
	{
		var log = Game.Log(() => Game.Start(Game.NewSaveFolder(), GameConfig.FIRST_SCREEN));
		var view = FirstSceneView.firstScene;
		Assert.Contains("VRAM", log);
		Host.Run(1.5f);
		Assert.True(view.tranLogo.gameObject.activeSelf);
		Assert.False(view.tranMainPage.gameObject.activeSelf);

		Host.Run(2.8f);
		Assert.False(view.tranLogo.gameObject.activeSelf);
		Assert.Equal(0.5f, view.imgLoadingBar.fillAmount, 1);
		Assert.Equal(GameConfig.FIRST_SCREEN, Host.activeScene);

		Host.Run(3f);
		Assert.Equal(GameConfig.MAIN_SCREEN, Host.activeScene);
		Assert.Equal(1f, view.imgLoadingBar.fillAmount);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<GameManager>());
		Assert.True(view != null && view.canvsGroup.alpha < 1);

		Host.Run(1f);
		Assert.Equal(0f, view.canvsGroup.alpha);
		Host.Run(3f);
		// Unity's overloaded == makes a destroyed first-scene view compare equal to null.
		Assert.True(view == null);
	}
}
