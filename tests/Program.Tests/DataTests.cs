/*
 * Checks the data viewer scenes against the game's static data tables. The first test starts in
 * the viewer's main scene and opens one table viewer at a time by invoking its button and running
 * a frame. It compares each viewer's row count with its table's size, then plays on into the first
 * scene and runs its data check. Between viewers it returns through the exit button or by loading
 * the main viewer scene again. Another test swaps a static table for an empty one, and the last
 * two test gift box draws and the video coin and review levels on a new profile.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>The game data, the first scene's data check and the data viewer scenes.</summary>
public class DataTests
{
	/// <summary>
	/// Single throws unless exactly one object of the type exists, so every lookup also asserts
	/// that the scene holds one such viewer.
	/// </summary>
	static T Find<T>() where T : Object { return Object.FindObjectsOfType<T>().Single(); }

	[Fact]
	public void TheViewersListEveryTableAndTheCheckPasses()
	{
		Game.Start(Game.NewSaveFolder(), GameConfig.EDITOR_DISPLAYER_MAIN);
		Assert.Equal(UIBuildingBoxColor.ColorBGBox.Length, Find<Printer_Color>().imgObjs.Count);
		Assert.Equal(7, Find<Printer_Color>().img2Objs.Count);
		Assert.NotNull(Find<Printer_ALLActor>().actorObjs);

		var main = Find<Printer_Main>();
		main.btnBuildingData.onClick.Invoke();
		// One frame runs after each click, so the viewer the click opens exists before Find looks
		// for it.
		Host.Frame();
		// The building viewer is expected to have one row per building whose BuildResLevel is not
		// -1, not one per table row.
		int sold = Enumerable.Range(0, GameData_Building.BuildingData.GetLength(0))
			.Count(i => GameData_Building.GetBuildingValue(i, GameData_Building.BuildingDataEnum.BuildResLevel) != -1);
		var building = Find<Printer_Building>();
		Assert.Equal(sold, building.buildingRowObjs.Count);
		Assert.NotEmpty(building.buildingRowObjs.SelectMany(r => r.rowObjs));
		Assert.Contains("Total Civil", Game.Log(() => Find<Printer_GameData_Building>().PrintCivilValue(5)));

		building.btnExit.onClick.Invoke();
		Host.Frame();
		main = Find<Printer_Main>();
		main.btnMissionData.onClick.Invoke();
		Host.Frame();
		Assert.Equal(GameData_MissionData.MissionSetData9.GetLength(0), Find<Printer_MissionData>().missionRowObjs.Count);

		// Loading the main viewer scene directly replaces the exit button here, and Printer_Main
		// is found again at once.
		Application.LoadLevel(GameConfig.EDITOR_DISPLAYER_MAIN);
		main = Find<Printer_Main>();
		main.btnMissionListData.onClick.Invoke();
		Host.Frame();
		var missions = Find<Printer_MissionList>().missionRowObjs;
		Assert.Equal(GameData_MissionListData.GetMissionCount(), missions.Count);
		Assert.NotEmpty(missions[0].missionRowObjs);

		Application.LoadLevel(GameConfig.EDITOR_DISPLAYER_MAIN);
		main = Find<Printer_Main>();
		main.btnUnLockAreaData.onClick.Invoke();
		Host.Frame();
		Assert.Equal(GameData_Default.UnLockFloorData.GetLength(0), Find<Printer_UnLockFloorBox>().unLockFBRowObjs.Count);

		Application.LoadLevel(GameConfig.EDITOR_DISPLAYER_MAIN);
		main = Find<Printer_Main>();
		main.btnPlay.onClick.Invoke();
		Host.Frame();
		Assert.Equal(GameConfig.FIRST_SCREEN, Host.activeScene);
		// The checker's own log line, captured from the console, is the only sign of success.
		Assert.Contains("success : True", Game.Log(() => Find<FirstSceneView>().gameDataChecker.Check()));
	}

	[Fact]
	public void ATableThatCannotLoadStopsTheFirstSceneOnTheLogo()
	{
		var table = GameData_AdventureFloorBox.AdventureFloorBoxData;
		// The table becomes one of zero rows and four columns, so loading it fails. The table is
		// static and shared by every test, so finally puts the old one back even when an assertion
		// fails.
		GameData_AdventureFloorBox.AdventureFloorBoxData = new ObscuredInt[0, 4];
		try
		{
			string log = Game.Log(() => { Game.Start(Game.NewSaveFolder(), GameConfig.FIRST_SCREEN); Host.Run(10); });
			var view = Find<FirstSceneView>();
			Assert.Contains("Fail : Can't Load GameData...", log);
			Assert.Contains("Fail : Can't Load GameData...", view.txtMsg.text);
			// On failure the message and logo stay shown, the main page stays hidden, and the
			// scene does not move on.
			Assert.True(view.txtMsg.gameObject.activeSelf && view.tranLogo.gameObject.activeSelf);
			Assert.False(view.tranMainPage.gameObject.activeSelf);
			Assert.Equal(GameConfig.FIRST_SCREEN, Host.activeScene);
		}
		finally { GameData_AdventureFloorBox.AdventureFloorBoxData = table; }
	}

	[Fact]
	public void GiftBoxesOnlyComeFromRowsTheIslandLevelReached()
	{
		// Three hundred draws at level 3 are expected to hit exactly ids 0, 1 and 2 and nothing
		// beyond.
		var drawn = Enumerable.Range(0, 300).Select(i => GameData_Default.GetRandomGiftBoxID(3)).Distinct().OrderBy(i => i);
		Assert.Equal(new[] { 0, 1, 2 }, drawn);
		// ThrowsAny also accepts subclasses of ArgumentException, such as an out-of-range error.
		Assert.ThrowsAny<System.ArgumentException>(() => GameData_Default.GetRandomGiftBoxID(-1));
	}

	[Fact]
	public void VideoCoinsAreCappedAndTheReviewAsksAtItsLevels()
	{
		// No scene is needed; the level alone decides the coin amount (600 at level 12, 999 at
		// level 26) and whether the review may be asked.
		var profile = StaticHelper.CreateNewProfile();
		profile.setUserFloorLevel(12);
		Assert.Equal(600, GameData_Default.GetWatchVideoCoin());
		Assert.False(GameData_Default.CanShowReview());
		profile.setUserFloorLevel(26);
		Assert.Equal(999, GameData_Default.GetWatchVideoCoin());
		Assert.True(GameData_Default.CanShowReview());
	}
}
