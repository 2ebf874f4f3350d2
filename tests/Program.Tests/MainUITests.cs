/*
 * Drives the main 2D game UI end to end as xUnit facts. Each test starts a game on a new save
 * folder and moves simulated time forward with Host.Run or Host.Skip. It presses controls by
 * invoking their onClick handlers directly, then asserts on what is shown, on GameManager state
 * and on profile values read through StaticHelper. Small static helpers wrap the repeated steps:
 * starting, looking up plots by id, tapping, reading coins and state. BuildHut chains the shop
 * steps so a test can begin with a finished building. The tests reach shared singletons through
 * Instance(), so each one relies on Start opening a fresh save instead of on state left by an
 * earlier test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main UI's jobs, each from the start, pressing its controls.</summary>
public class MainUITests
{
	static MainGame2DUI Start()
	{
		Game.Start(Game.NewSaveFolder());
		// One simulated second passes before MainGame2DUI.Instance() is read.
		Host.Run(1);
		return MainGame2DUI.Instance();
	}

	static FloorBox Plot(int id) { return FloorController.Instance().GetFloorBox(id); }
	/// <summary>
	/// Game.Tap receives the plot's floor object, not the FloorBox itself.
	/// </summary>
	static void Tap(FloorBox plot) { Game.Tap(plot.GetFloor()); }
	/// <summary>
	/// The cast to long lets comparisons against long literals and sums such as coins + 50 use a
	/// single type.
	/// </summary>
	static long Coins() { return (long)StaticHelper.GetUserProfile().getUserCoins(); }
	static GameManager.State State() { return GameManager.Instance().GetState(); }

	static BuyBuildingBoxObj Card(MainGame2DUI ui)
	{
		// This relies on only the selected tab's cards being active. First throws if no card is
		// active.
		return ui.mainBuildingBox.buyBuildingBox.buildingBoxObjs.First(c => c.gameObject.activeSelf);
	}

	[Fact]
	public void BuildShopOpensSwitchesTabsShowsACardAndPlacesABuilding()
	{
		var ui = Start();
		var shop = ui.mainBuildingBox;
		var buy = shop.buyBuildingBox;
		ui.shopBar.btnShop.onClick.Invoke();
		Host.Run(0.5f);
		Assert.True(shop.IsShow());
		shop.btnFloor.onClick.Invoke();
		Assert.True(shop.IsShowPage(MainBuildingBox2DUI.PageState.FLOOR));
		shop.btnBuilding.onClick.Invoke();
		buy.btnFarm.onClick.Invoke();
		Host.Run(0.5f);
		// After the Farm tab is chosen, its first active card must be the rice building type.
		Assert.Equal(Building.BuildingType._3_FOOD_1_RICE_1_9, Card(ui).buildingType);
		Card(ui).btnInfor.onClick.Invoke();
		Assert.True(Card(ui).IsShowedInforBox());
		Assert.NotEmpty(Card(ui).items);

		buy.btnHouse.onClick.Invoke();
		Host.Run(0.5f);
		// This card is kept and pressed again after the shop is reopened, so the house tab must
		// still be showing then.
		var hut = Card(ui);
		hut.btnBuy.onClick.Invoke();
		Assert.Equal(GameManager.State.BUYING_BUILDING, State());
		// Cancel during BUYING_BUILDING returns the state to NULL, so a second purchase can start
		// cleanly.
		ui.shopBar.btnCancel.onClick.Invoke();
		Assert.Equal(GameManager.State.NULL, State());

		ui.shopBar.btnShop.onClick.Invoke();
		Host.Run(0.5f);
		hut.btnBuy.onClick.Invoke();
		// Tapping a plot while buying only opens the confirm box. The building is placed and coins
		// are spent only after Yes.
		Tap(Plot(1));
		Assert.True(buy.IsShowConfirmBox());
		long coins = Coins();
		buy.btnYes.onClick.Invoke();
		Assert.False(Plot(1).IsNullBuilding());
		// Only a strict decrease in coins is checked, not an exact price.
		Assert.True(Coins() < coins);
		Assert.Equal(GameManager.State.NULL, State());
	}

	[Fact]
	public void FloorTileWithoutCoinsOpensTheCoinListAndLandExpands()
	{
		var ui = Start();
		var shop = ui.mainBuildingBox;
		var floors = shop.buyFloorBox;
		ui.shopBar.btnShop.onClick.Invoke();
		shop.btnFloor.onClick.Invoke();
		// The first floor tile card switches the state to BUYING_FLOOR, and tapping plot 2 then
		// shows the floor confirm box.
		floors.floorBoxObjs[0].btnBuy.onClick.Invoke();
		Assert.Equal(GameManager.State.BUYING_FLOOR, State());
		Tap(Plot(2));
		Assert.True(floors.tranConfirmBox.gameObject.activeSelf);
		// Adding minus the current balance brings coins to exactly zero.
		StaticHelper.addUserProfileValue_Coin(-Coins());
		// With zero coins, Yes opens the sell list in the actor info box instead of buying, and
		// the balance stays at 0.
		floors.btnYes.onClick.Invoke();
		var top = ui.actorInforBox;
		Assert.True(top.tranSellList.gameObject.activeSelf);
		Assert.NotEmpty(top.sellObjs);
		Assert.Equal(0, Coins());

		// These two calls leave floor-buying mode before the locked plot is tapped.
		ui.HoldALL();
		ui.shopBar.btnCancel.onClick.Invoke();
		// With 300 coins, expanding plot 16 leaves 0. A second Yes with 300 more still leaves 300,
		// which shows that pressing again after the unlock spends nothing.
		StaticHelper.addUserProfileValue_Coin(300);
		Tap(Plot(16));
		Assert.True(ui.expandBox.IsShow());
		ui.expandBox.btnYes.onClick.Invoke();
		Assert.False(Plot(16).IsLocked());
		Assert.Equal(0, Coins());
		StaticHelper.addUserProfileValue_Coin(300);
		ui.expandBox.btnYes.onClick.Invoke();
		Assert.Equal(300, Coins());
	}

	[Fact]
	public void StorageBarShowsChangesASlotAndSellsAnItem()
	{
		var ui = Start();
		var store = ui.storeBar;
		ui.shopBar.btnStorage.onClick.Invoke();
		// After one second the storage bar's pointer must sit at local x 0.
		Host.Run(1);
		Assert.Equal(0, store.tranPointX.localPosition.x);
		store.GetStoreBox(0).btnClick.onClick.Invoke();
		Assert.True(store.IsShowSelectBox());
		var row = store.itemObjs.Last();
		// Choosing the last row must put that row's item id first in the display item list, the
		// list behind slot 0.
		row.btnClick.onClick.Invoke();
		Assert.Equal(StaticHelper.GetResourceType_ItemID(row.GetResType()), (int)StaticHelper.GetDisplayItemList()[0].getItemID());

		// One sale must remove one unit and pay one coin: the count goes from 3 to 2 and coins
		// rise by 1.
		StaticHelper.addUserProfileValue_Item(1, 3);
		long coins = Coins();
		ui.actorInforBox.btnInfor.onClick.Invoke();
		ui.mainInforBox.btnStorage.onClick.Invoke();
		var sell = ui.mainInforBox.tranStorageList.GetComponentsInChildren<StoreRowObj>().First(r => r.mainBox.GetResType() == 6001);
		sell.btnSell.onClick.Invoke();
		Assert.Equal(2, StaticHelper.GetResourceTypeCount(6001));
		Assert.Equal(coins + 1, Coins());
	}

	[Fact]
	public void SettingsChangeVolumesAndLanguageAndTheReviewOpensTheStore()
	{
		var ui = Start();
		var settings = ui.settingBar;
		settings.btnSetting.onClick.Invoke();
		Assert.True(settings.IsShowSoundBox());
		// Assigning slider values runs their change handlers at once, because SoundController is
		// read straight afterwards.
		settings.musicBar.value = 0;
		settings.soundBar.value = 0.5f;
		Assert.Equal(0f, SoundController.Instance().musicVal);
		Assert.Equal(0.5f, SoundController.Instance().soundVal);
		// With music at 0, the first music icon is expected.
		Assert.Equal(settings.musicIcons[0], settings.imgMusic.sprite);
		settings.btnChinese.onClick.Invoke();
		Assert.Equal("Chinese", GameText.GetLanguage());
		// Setting dropdown value 1 must switch the language back to English and refresh the title
		// to GetOther(9).
		settings.dDLanguage.value = 1;
		Assert.Equal("English", GameText.GetLanguage());
		Assert.Equal(GameText.getInstance().GetOther(9), settings.txtTitle.GetText());

		ui.ShowReviewBox();
		// Game.Log captures the output of the action, and the review Yes button must log an
		// OpenURL with the configured link.
		var log = Game.Log(() => ui.reviewBox.btnYes.onClick.Invoke());
		Assert.Contains("OpenURL: " + GameConfig.GOOGLEPLAY_LINK, log);
	}

	[Fact]
	public void RankingAndLuckyDrawBoxes()
	{
		var ui = Start();
		ui.settingBar.btnRanking.onClick.Invoke();
		Assert.True(ui.rankingBox.tranSelf.gameObject.activeSelf);
		ui.rankingBox.btnClose.onClick.Invoke();
		Assert.False(ui.rankingBox.tranSelf.gameObject.activeSelf);

		// Drawing must both close the lucky draw box and use up the draw, so CanLuckDrop becomes
		// false.
		ui.ShowLuckDropBox(true, null);
		Assert.NotEmpty(ui.luckDropBox.itemObjs);
		ui.luckDropBox.btnDraw.onClick.Invoke();
		Assert.False(ui.luckDropBox.tranSelf.gameObject.activeSelf);
		Assert.False(StaticHelper.CanLuckDrop());
	}

	/// <summary>Builds a hut on plot 1 through the shop and waits for its construction.</summary>
	static FloorBox BuildHut(MainGame2DUI ui)
	{
		ui.shopBar.btnShop.onClick.Invoke();
		Host.Run(0.5f);
		// No tab is chosen, so this buys whichever card is first active when the shop opens.
		Card(ui).btnBuy.onClick.Invoke();
		Tap(Plot(1));
		ui.mainBuildingBox.buyBuildingBox.btnYes.onClick.Invoke();
		// Twenty simulated seconds are allowed for construction before the plot is returned.
		Host.Run(20);
		return Plot(1);
	}

	[Fact]
	public void HouseRequestsAndUpgradesSubmitChangeAndSearch()
	{
		var ui = Start();
		var hut = BuildHut(ui);
		Assert.True(hut.CanMissionRequire());
		var requests = ui.missionRequireListBox;
		// Skipping 600 seconds and then running one more lets the house produce its request.
		Host.Skip(600);
		Host.Run(1);
		int ask = (int)StaticHelper.GetFloorBox(hut.GetID()).getMissionID();
		// The loop steps i through 0, 2, 4, 6 and 8 as MissionSetDataEnum values. A result of -1
		// means no resource, and each real resource is used up entirely so the request cannot be
		// submitted.
		for (int i = 0; i <= 8; i += 2)
		{
			int res = GameData_MissionData.GetMissionSetData(ask, (GameData_MissionData.MissionSetDataEnum)i);
			if (res != -1) StaticHelper.UseResourceType(res, StaticHelper.GetResourceTypeCount(res));
		}
		ui.shopBar.btnRequire.onClick.Invoke();
		Assert.True(requests.IsShow());
		Assert.Equal(hut, requests.floorBox);
		long gems = (long)StaticHelper.GetUserProfile().getUserDiamond();
		// Adding exactly PASS_MISSION_RES_COUNT gems means Change must cost that amount, bringing
		// the balance back to gems.
		StaticHelper.addUserProfileValue_Gem(GameData_MissionData.PASS_MISSION_RES_COUNT);
		// With the resources gone, Change is shown and Submit is hidden.
		Assert.True(requests.btnChange.gameObject.activeSelf);
		Assert.False(requests.btnSubmit.gameObject.activeSelf);
		requests.btnChange.onClick.Invoke();
		Assert.Equal(gems, (long)StaticHelper.GetUserProfile().getUserDiamond());
		Assert.Equal(hut, requests.floorBox);
		// Search must close the request list.
		requests.btnSearch.onClick.Invoke();
		Assert.False(requests.IsShow());

		// The hut is selected first, before the mission box is opened with false.
		GameManager.Instance().SetSelectionActiveFloorBox(hut);
		ui.ShowFuncationBox_MissionBox(false);
		var upgrade = ui.popupFuncationBox.missionUpGradeBox;
		Assert.True(ui.popupFuncationBox.IsShowMissionUpGradeBox());
		var need = upgrade.resObjs[0].GetResType();
		// Each required resource is topped up by 100, so submitting must consume some of the first
		// one and leave fewer than 100.
		foreach (var row in upgrade.resObjs) StaticHelper.addUserProfileValue_Item(StaticHelper.GetResourceType_ItemID(row.GetResType()), 100);
		upgrade.btnSubmit.onClick.Invoke();
		Assert.True(StaticHelper.GetResourceTypeCount(need) < 100);
	}

	[Fact]
	public void QuestOpensJumpsToItsTargetAndPaysItsReward()
	{
		var ui = Start();
		var quests = ui.missionList;
		quests.missionBoxs[0].btnClick.onClick.Invoke();
		Assert.True(quests.IsShowMissionBox());
		quests.missionRowObjs[0].btnSearch.onClick.Invoke();
		// Single throws unless exactly one plot shows an arrow, and that plot must be rubble.
		var target = FloorController.Instance().GetAllFloorBox().Values.Single(f => f.IsShowArrowSign());
		Assert.True(target.IsRubblish());
		Tap(target);
		// Thirty seconds after the tap, the quest box is shown again.
		Host.Run(30);
		Assert.True(quests.IsShowMissionBox());
		long coins = Coins();
		quests.btnYes.onClick.Invoke();
		// The reward is exactly 100 coins, and the quest box for mission 0 is removed.
		Assert.Equal(coins + 100, Coins());
		Assert.DoesNotContain(quests.missionBoxs, b => b.missionID == 0);
	}

	[Fact]
	public void IslandBuildingAndWorkerInfoAndRenameTheIsland()
	{
		var ui = Start();
		var infor = ui.mainInforBox;
		ui.actorInforBox.btnInfor.onClick.Invoke();
		Assert.True(infor.IsShow());
		infor.btnBuilding.onClick.Invoke();
		// Each info tab must fill its list with at least one row.
		Assert.NotEmpty(infor.tranBuildingList.GetComponentsInChildren<BuildingBoxObj>());
		infor.btnActor.onClick.Invoke();
		Assert.NotEmpty(infor.tranActorList.GetComponentsInChildren<ActorBoxObj>());
		infor.btnTechnology.onClick.Invoke();
		Assert.NotEmpty(infor.tranTechnologyList.GetComponentsInChildren<TechnologyBuildingRowObj>());

		infor.btnIsland.onClick.Invoke();
		var island = infor.showActorInfor;
		island.btnEditName.onClick.Invoke();
		island.txtInputField.text = "Palm Isle";
		// Saving the edit must update both the stored island name and the name in the top bar.
		island.btnSaveEdit.onClick.Invoke();
		Assert.Equal("Palm Isle", StaticHelper.GetIslandName());
		Assert.Equal("Palm Isle", ui.actorInforBox.txtName.GetText());
	}

	[Fact]
	public void RewardIconsFlyToTheCounters()
	{
		var ui = Start();
		long coins = Coins();
		// With the last argument true, the 50 coins are credited at once, before the icons finish
		// flying.
		ui.PlayResourceTypeEmitter((int)ResourceType.Coins, 50, ui.missionList.btnYes.transform, null, true);
		Assert.Equal(coins + 50, Coins());
		Assert.NotEmpty(ui.iconEmitter.ItemList);
		Host.Run(2);
		// After two seconds every emitted icon must be inactive.
		Assert.All(ui.iconEmitter.ItemList, icon => Assert.False(icon.activeSelf));
		// The coin label must show the new total formatted by FormatSkillPower.
		Assert.Equal(AssemblyCSharp.FormatUtils.FormatSkillPower(coins + 50), ui.actorInforBox.GetComponentsInChildren<ResourcLabel>().First(l => l.thisLabelType == ResourceType.Coins).mainText.GetText());
	}

	[Fact]
	public void ReachingLevelSixSendsTheLevelUpEventAndClosingTheLevelUpBoxAsksForAReview()
	{
		var ui = Start();
		StaticHelper.GetUserProfile().setUserFloorLevel(5);
		// Level 5's Exp value is granted to move the island from level 5 to 6, and the analytics
		// event must carry {6=1}.
		long exp = GameData_Default.GetIslandLevelValue(5, GameData_Default.IslandLevelEnum.Exp);
		var log = Game.Log(() => ui.PlayResourceTypeEmitter((int)ResourceType.IslandExp, exp, ui.missionList.btnYes.transform, null, true));
		Assert.Contains("Analytics event UserLevelUpIslandDataEvent {6=1}", log);
		Assert.True(ui.levelUpBox.tranSelf.gameObject.activeSelf);
		// The review box appears only after the level-up box is closed with Yes.
		Assert.False(ui.reviewBox.IsShow());
		ui.levelUpBox.btnYes.onClick.Invoke();
		Assert.False(ui.levelUpBox.tranSelf.gameObject.activeSelf);
		Assert.True(ui.reviewBox.IsShow());
	}

	[Fact]
	public void SellingFromTheIslandStoragePageUpdatesItsRow()
	{
		var ui = Start();
		StaticHelper.addUserProfileValue_Item(1, 5);
		ui.actorInforBox.btnInfor.onClick.Invoke();
		ui.mainInforBox.btnStorage.onClick.Invoke();
		// The row is looked up again on each call, so every check reads the row the list currently
		// shows.
		Func<StoreRowObj> row = () => ui.mainInforBox.tranStorageList.GetComponentsInChildren<StoreRowObj>().Single(r => r.mainBox.GetResType() == 6001);
		Assert.Equal("x5", row().mainBox.txtInfor.GetText());
		// Three sales with a frame after each take the label from x5 to x2.
		for (int i = 0; i < 3; i++)
		{
			row().btnSell.onClick.Invoke();
			Host.Frame();
		}
		Assert.Equal("x2", row().mainBox.txtInfor.GetText());
	}

	[Fact]
	public void ATutorialResumedAtTheRiceFieldQuestPlaysItsSteps()
	{
		var save = Game.NewSaveFolder();
		Game.Start(save);
		// Missions 0 to 2 are finished and their gifts collected, and then the same save is
		// restarted.
		for (int i = 0; i < 3; i++) { StaticHelper.FinishMission(i); StaticHelper.GetMissionGift(i); }
		Game.Restart(save);
		Host.Run(1);
		// The resumed game must start at mission 3 with the Mission5_ClickMissionBox tutorial
		// flag.
		Assert.Equal(3, MainGame2DUI.Instance().GetMissionBar().GetFirstMissionID());
		Assert.Equal(TutorialController.TutorialFlag.Mission5_ClickMissionBox, TutorialController.Instance().tutorialFlag);
		var quests = MainGame2DUI.Instance().missionList;
		quests.missionBoxs[0].btnClick.onClick.Invoke();
		Assert.Equal("Make a rice field and work it", quests.txtTitle.GetText());
	}

	[Fact]
	public void TutorialRunsFromItsWelcomeBoxThroughTheOverlay()
	{
		var ui = Start();
		var tutorial = ui.tutorialUI;
		Assert.True(tutorial.tranWelcome.gameObject.activeSelf);
		tutorial.btnWelcome.onClick.Invoke();
		Host.Run(1);
		Assert.False(tutorial.tranWelcome.gameObject.activeSelf);
		Assert.Equal(TutorialController.TutorialFlag.Mission1_ClickMissionBox, TutorialController.Instance().tutorialFlag);
		// Each round the player taps what the tutorial points at: the overlay's button, the plot
		// under an arrow, a free plot while placing a building; the house's first request comes
		// after NEXT_MISSION_WAIT_TIME.
		for (int i = 0; i < 100 && StaticHelper.HadTutorial(); i++)
		{
			if (tutorial.uiObjs.Count > 0)
			{
				// The last overlay object is the one whose button is pressed.
				var overlay = tutorial.uiObjs.Last().GetComponent<TutorialUIObj>();
				overlay.btnClick.onClick.Invoke();
			}
			var arrow = FloorController.Instance().GetAllFloorBox().Values.FirstOrDefault(f => f.IsShowArrowSign());
			if (arrow != null) Tap(arrow);
			if (State() == GameManager.State.BUYING_BUILDING)
				Tap(FloorController.Instance().GetAllFloorBox().Values.First(f => f.IsFreeSpace() && !f.IsLocked()));
			Host.Run(5);
		}
		Assert.False(StaticHelper.HadTutorial());
		Assert.Equal(TutorialController.TutorialFlag.NULL, TutorialController.Instance().tutorialFlag);
		// Quests 3, 4 and 5 must be collected, and buildings 1, 9 and 4 must each be built exactly
		// once.
		Assert.All(new[] { 3, 4, 5 }, quest => Assert.True(StaticHelper.GetMission(quest).getGeted()));
		Assert.All(new[] { 1, 9, 4 }, building => Assert.Equal(1, StaticHelper.GetBuildingCount(building)));
		Assert.True(tutorial.tranByeBye.gameObject.activeSelf);
		tutorial.btnByeBye.onClick.Invoke();
		Host.Run(1);
		Assert.False(tutorial.tranByeBye.gameObject.activeSelf);
	}
}
