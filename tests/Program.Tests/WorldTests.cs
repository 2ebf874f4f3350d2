/*
 * Drives the main island along the paths a player uses: shop purchases, taps on tiles and
 * pick-ups, long presses for the edit icons, the expand box, explore and camera input. Each test
 * checks both the objects in the scene and the saved floor-box data read through StaticHelper.
 * Islands come from Island, which can write finished buildings into the save and restart over it.
 * Game time moves with Host.Run, Until and Host.Skip, and Game.Restart or Host.Quit check that
 * builds, jobs and clears survive a restart or a closed game. Tests under "jobs" follow a job to
 * its reward; those under "rules" check that refused actions spend nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main world's jobs, from the start's scene: taps go through the game's own
/// RayCastCall handlers and the UI's buttons.</summary>
public class WorldTests
{
	/// <summary>
	/// Tree is the building worked in most tests, House opens the mission box when tapped, and
	/// AppleTree is missing from the shop until island level 2.
	/// </summary>
	const Building.BuildingType Tree = Building.BuildingType._2_TREE_0_NULL_0_4;
	const Building.BuildingType House = Building.BuildingType._1_MAIN_1_BETA_0_1;
	const Building.BuildingType AppleTree = Building.BuildingType._2_TREE_1_APPLE_1_5;

	static MainGame2DUI UI { get { return MainGame2DUI.Instance(); } }
	static DataObject.UserProfile Profile { get { return StaticHelper.GetUserProfile(); } }
	static FloorBox Tile(int id) { return FloorController.Instance().GetFloorBox(id); }
	/// <summary>
	/// Actors follow the actor ids in the profile, each mapped to its scene object, not every actor
	/// object in the scene.
	/// </summary>
	static ActorObject[] Actors() { return Profile.getUserActor().Keys.Select(id => ActorController.Instance().GetActor(id)).ToArray(); }
	static long Item(int resType) { return StaticHelper.GetResourceTypeCount(resType); }

	/// <summary>A new island, or one whose tiles hold the given finished buildings (written to the
	/// save, then the game starts again over it).</summary>
	static string Island(params object[] tilesAndTypes)
	{
		var save = Game.NewSaveFolder();
		Game.Start(save);
		// With no buildings requested, the island is returned at once, without the extra save and
		// restart.
		if (tilesAndTypes.Length == 0) return save;
		// Arguments come in pairs of tile id and building type: Island(2, Tree, 3, House) puts a
		// tree on tile 2 and a house on tile 3.
		for (int i = 0; i < tilesAndTypes.Length; i += 2)
			StaticHelper.NewBuilding((int)tilesAndTypes[i], (Building.BuildingType)tilesAndTypes[i + 1], false);
		// The profile is saved locally before the restart so the new game loads the buildings from
		// the save.
		StaticHelper.SaveUserProfile_Locally(true);
		Game.Restart(save);
		return save;
	}

	/// <summary>A tap on a pick-up lying on the island.</summary>
	static void TapPickUp(Component pickUp)
	{
		var call = pickUp.GetComponent<RayCastCall_Item>();
		// Down then click, as a real tap sends them.
		call.OnPointerDown(null);
		call.OnPointerClick(null);
	}

	/// <summary>Press and hold a building for a second and a half.</summary>
	static void LongPress(FloorBox tile)
	{
		// Only the down event is sent, never an up; the 1.5 seconds of frames that follow bring up
		// the edit icons.
		tile.GetBuilding().GetComponent<RayCastCall>().OnPointerDown(null);
		Host.Run(1.5f);
	}

	static bool Until(Func<bool> done, float seconds)
	{
		// Game time moves in steps of 0.1 seconds until done() holds or the time runs out (about
		// 50 steps for 5 seconds). The condition is checked again after the loop, so one met on
		// the last step still counts.
		for (float t = 0; t < seconds && !done(); t += 0.1f) Host.Run(0.1f);
		return done();
	}

	/// <summary>Opens the shop, picks the card of the type on the page, taps the tile and says yes.</summary>
	static void Buy(Building.BuildingType type, Func<BuyBuildingBox2DUI, Button> page, int tile)
	{
		var buy = UI.mainBuildingBox.buyBuildingBox;
		UI.shopBar.btnShop.onClick.Invoke();
		page(buy).onClick.Invoke();
		Host.Run(0.5f);
		// The card must be visible and of the wanted type, or First throws. The tap on the tile's
		// building picks the target before yes confirms.
		buy.buildingBoxObjs.First(c => c.gameObject.activeSelf && c.buildingType == type).btnBuy.onClick.Invoke();
		Game.Tap(Tile(tile).GetBuilding());
		buy.btnYes.onClick.Invoke();
	}

	static void StartWork(FloorBox tile)
	{
		Game.Tap(tile.GetBuilding());
		// The working-time box is taken after the tap, since the tap opens it for this tile.
		var box = UI.popupFuncationBox.workingTimeBox;
		box.btnStart.onClick.Invoke();
	}

	/// <summary>The shop bar's Explore button, and explore's exit a few seconds later.</summary>
	static void VisitExplore()
	{
		// While explore is shown, the floor controller's object must be inactive; after the exit
		// it must be active again, so the world is hidden rather than rebuilt.
		UI.GetShopBar().transform.Find("Explore").GetComponent<Button>().onClick.Invoke();
		Host.Run(3f);
		Assert.False(FloorController.Instance().gameObject.activeSelf);
		ExlporeUI.GetInstance().Movable.transform.Find("Exit").GetComponent<Button>().onClick.Invoke();
		Host.Run(1.5f);
		Assert.True(FloorController.Instance().gameObject.activeSelf);
	}

	// ---------------------------------------------------------------- jobs
	[Fact]
	public void TheWorldIsBuiltFromTheSaveAndABuildResumesAfterRestart()
	{
		var save = Island();
		// A fresh island has 40 tiles, the castle on tile 0 and rubble on tile 5. It also has 24
		// locked tiles, each under a cloud, and two actors on open tiles.
		Assert.Equal(40, FloorController.Instance().GetAllFloorBox().Count);
		Assert.Equal(Building.BuildingType._9_CASTLE_1_FIRST_0_59, Tile(0).GetBuilding().GetBuildingType());
		Assert.True(Tile(5).IsRubblish());
		Assert.Equal(24, FloorController.Instance().GetAllFloorBox().Values.Count(fb => fb.IsLocked()));
		Assert.Equal(24, UnityEngine.Object.FindObjectsOfType<Cloud>().Length);
		Assert.Equal(2, Actors().Length);
		Assert.All(Actors(), a => Assert.False(a.GetMover().GetCurrFloorBox().IsLocked()));

		Buy(Tree, b => b.btnTree, 2);
		// The restart waits for the build timer to start, so the save holds a build in progress,
		// not a worker on the way.
		Assert.True(Until(() => Tile(2).StartedBuildTimer(), 5));
		Game.Restart(save);

		// After the restart the site must still be building, with its timer, one worker and the
		// build icon. It must then stand as a tree within 8 seconds and free every actor.
		var site = Tile(2);
		Assert.True(site.IsBuild());
		Assert.True(site.StartedBuildTimer());
		Assert.Single(site.inWorkders);
		Assert.True(site.stateIcon.IsShowState(FloorBoxStateIcon.StateIconType.BUILD));
		Assert.True(Until(() => !site.IsBuild(), 8));
		Assert.Equal(FloorBox.FloorBoxType.TREE, site.GetFloorBoxType());
		Assert.All(Actors(), a => Assert.True(a.IsIdel()));
	}

	[Fact]
	public void TappingATileOpensThePopUpForItsStateOrSendsAnActorToFreeGround()
	{
		Island(2, Tree, 3, House);
		var ground = Tile(1);
		// The actor nearest to tile 1's sit point is the one expected to walk there; a tap on free
		// ground must bring it onto the tile and stop it.
		var walker = Actors().OrderBy(a => Vector3.Distance(a.GetActorTransform().position, ground.GetSitPoint_Vector3())).First();
		Game.Tap(ground.GetBuilding());
		Assert.True(Until(() => walker.GetMover().GetCurrFloorBox() == ground && !walker.GetMover().IsMoving(), 8));

		// Each tile state opens its own page: a tree opens the working-time box, the house the
		// mission box, the castle the technology page, locked tile 16 the expand box, and a tree
		// under construction the build box.
		Game.Tap(Tile(2).GetBuilding());
		Assert.Equal(PopupFuncationBox.PageState.WorkingTimeBox, UI.popupFuncationBox.pageState);
		Game.Tap(Tile(3).GetBuilding());
		Assert.Equal(PopupFuncationBox.PageState.MissionBox, UI.popupFuncationBox.pageState);
		Game.Tap(Tile(0).GetBuilding());
		Assert.True(UI.mainInforBox.IsShow());
		Assert.Equal(MainInforBox2DUI.PageState.TECHNOLOGY, UI.mainInforBox.pageState);
		Game.Tap(Tile(16).GetFloor());
		Assert.True(UI.expandBox.IsShow());

		Buy(Tree, b => b.btnTree, 7);
		Host.Run(1);
		Game.Tap(Tile(7).GetBuilding());
		Assert.Equal(PopupFuncationBox.PageState.BuildBox, UI.popupFuncationBox.pageState);
	}

	[Fact]
	public void BuildingSpendsTheCostSendsAWorkerAndStandsWhenTheTimerEnds()
	{
		Island();
		long coins = (long)Profile.getUserCoins();
		Buy(Tree, b => b.btnTree, 2);
		var site = Tile(2);
		// Coins drop at purchase and the worker sets off; the build timer starts only once the
		// worker stands on the site.
		Assert.True(coins > (long)Profile.getUserCoins());
		Assert.True(site.IsBuild());
		var worker = site.GetWorker().GetActor();
		Assert.True(worker.GetMover().IsMoving());
		Assert.True(Until(() => site.StartedBuildTimer(), 5));
		Assert.Same(site, worker.GetMover().GetCurrFloorBox());
		Assert.True(Until(() => !site.IsBuild(), 8));
		Assert.Equal(Tree, site.GetBuilding().GetBuildingType());
		// The saved floor box must no longer be marked as building once the tree stands.
		Assert.False(StaticHelper.GetFloorBox(2).getIsBuilding());

		Buy(Tree, b => b.btnTree, 3);
		Assert.True(Until(() => Tile(3).StartedBuildTimer(), 5));
		long gems = (long)Profile.getUserDiamond();
		Game.Tap(Tile(3).GetBuilding());
		var box = UI.popupFuncationBox.buildBox;
		// The build box's start button finishes a running build at once, for exactly one gem.
		box.btnStart.onClick.Invoke();
		Assert.Equal(gems - 1, (long)Profile.getUserDiamond());
		Assert.False(Tile(3).IsBuild());
		Assert.Equal(Tree, Tile(3).GetBuilding().GetBuildingType());
	}

	[Fact]
	public void WorkRunsIsSpedUpAndItsOutputIsCollected()
	{
		Island(2, Tree);
		var tree = Tile(2);
		StartWork(tree);
		Assert.True(tree.IsWorking());
		Assert.True(Until(() => tree.StartedWorkingTimer(), 5));
		Assert.True(tree.stateIcon.IsShowState(FloorBoxStateIcon.StateIconType.WAIT_WORKING));

		long gems = (long)Profile.getUserDiamond();
		// A second StartWork, while the timer runs, pays gems to end the job at once; the finish
		// icon and idle actors show it ended.
		StartWork(tree);
		Assert.True(gems > (long)Profile.getUserDiamond());
		Assert.True(tree.stateIcon.IsShowState(FloorBoxStateIcon.StateIconType.FINISH_WORKING));
		Assert.All(Actors(), a => Assert.True(a.IsIdel()));

		long wood = Item(6016);
		// Collecting gives the tile 5 exp and leaves 2 of resource 6016 on the floor box as one
		// pick-up. Tapping the pick-up moves them to the player's count and leaves 0 on the tile.
		Game.Tap(tree.GetBuilding());
		Assert.False(tree.stateIcon.IsShowState(FloorBoxStateIcon.StateIconType.FINISH_WORKING));
		Assert.Equal(5, StaticHelper.GetFloorBox(2).getExp());
		Assert.Equal(2, StaticHelper.GetFloorBox(2).getUserItem()[6016].getCount());
		var pickUps = UI.gameItemController.gameObjItems.Select(o => o.GetComponent<GameObjItem>()).Where(i => i != null && i.resType == 6016).ToList();
		Assert.Single(pickUps);
		TapPickUp(pickUps[0]);
		Host.Run(2);
		Assert.Equal(wood + 2, Item(6016));
		Assert.Equal(0, StaticHelper.GetFloorBox(2).getUserItem()[6016].getCount());

		StartWork(tree);
		Assert.True(Until(() => tree.StartedWorkingTimer(), 5));
		// The clock jumps 40 seconds; the frames after it let the tree see that its timer has run
		// out.
		Host.Skip(40);
		Host.Run(1.5f);
		Assert.True(tree.stateIcon.IsShowState(FloorBoxStateIcon.StateIconType.FINISH_WORKING));
	}

	[Fact]
	public void ClearingRubbleLeavesFreeGroundAndItsRewardAndResumesAfterRestart()
	{
		var save = Island();
		var rubble = Tile(5);
		Game.Tap(rubble.GetBuilding());
		Assert.True(rubble.IsWorking());
		Assert.True(WorkerController.Instance().Contain(rubble));
		Assert.True(Until(() => rubble.StartedWorkingTimer(), 5));
		// A restart in the middle of clearing must bring back the timer, the clear-stone job type
		// and the one worker, and the clear must end within 12 seconds.
		Game.Restart(save);

		rubble = Tile(5);
		Assert.True(rubble.StartedWorkingTimer());
		Assert.Equal(ActorWorker.WorkingType.Clear_Stone, rubble.GetWorkingType());
		Assert.Single(rubble.inWorkders);
		Assert.True(Until(() => rubble.IsFreeSpace(), 12));
		// A cleared tile saves building id 0 and is no longer working. It keeps 20 of item 1 as
		// its reward and drops the clear icon.
		Assert.Equal(0, (int)StaticHelper.GetFloorBox(5).getBuildingID());
		Assert.False(StaticHelper.GetFloorBox(5).getIsWorking());
		Assert.Equal(20, StaticHelper.GetFloorBox(5).getUserItem()[1].getCount());
		Assert.False(rubble.stateIcon.IsShowState(FloorBoxStateIcon.StateIconType.WORK_CLEAR));
		Assert.All(Actors(), a => Assert.True(a.IsIdel()));
	}

	[Fact]
	public void ABuildingIsFlippedMovedAndDeleted()
	{
		Island(2, Tree);
		var from = Tile(2);
		// The flip icon must set both the tile's flag in the scene and the saved flip flag.
		LongPress(from);
		Assert.True(from.stateIcon.IsShowEditState());
		Game.Tap(from.stateIcon.stateIcons[(int)FloorBoxStateIcon.StateIconType.FLIP_BUILDING]);
		Assert.True(from.IsFliped());
		Assert.True(StaticHelper.GetFloorBox(2).getFlip());

		LongPress(from);
		Game.Tap(from.stateIcon.stateIcons[(int)FloorBoxStateIcon.StateIconType.MOVE_BUILDING]);
		// A move takes two taps. The move icon puts GameManager in MOVE_BUILDING; a tap on the
		// target places the building, returns the state to NULL and keeps the flip.
		Assert.Equal(GameManager.State.MOVE_BUILDING, GameManager.Instance().GetState());
		Game.Tap(Tile(3).GetBuilding());
		Assert.Equal(GameManager.State.NULL, GameManager.Instance().GetState());
		Assert.True(from.IsFreeSpace());
		var to = Tile(3);
		Assert.Equal(Tree, to.GetBuilding().GetBuildingType());
		Assert.True(to.IsFliped());
		Assert.Equal((int)Tree, (int)StaticHelper.GetFloorBox(3).getBuildingID());

		LongPress(to);
		Game.Tap(to.stateIcon.stateIcons[(int)FloorBoxStateIcon.StateIconType.DELETE_BUILDING]);
		// Deletion waits for yes in the small delete box; afterwards the tile is free and its
		// saved building id is 0.
		var delete = UI.mainBuildingBox.smallDeleteBuildingBox;
		delete.btnYes.onClick.Invoke();
		Assert.True(to.IsFreeSpace());
		Assert.Equal(0, (int)StaticHelper.GetFloorBox(3).getBuildingID());
	}

	[Fact]
	public void ADenReleasesMonstersAndAWorkerFightsOneForItsPayout()
	{
		Island();
		// The 200 coins pay for opening tile 23 through the expand box; the den there must show
		// its monster sign within 2 seconds.
		StaticHelper.addUserProfileValue_Coin(200);
		Game.Tap(Tile(23).GetBuilding());
		UI.expandBox.btnYes.onClick.Invoke();
		var den = Tile(23);
		Assert.False(den.IsLocked());
		Assert.True(Until(() => den.IsShowMonsterSign(), 2));

		Game.Tap(den.GetBuilding());
		Assert.False(den.IsShowMonsterSign());
		var war = den.GetBuilding().GetWarBuilding();
		// The number of monsters comes from the saved floor box; they must all be in the scene
		// after an explore visit, and the first must be moving.
		int count = StaticHelper.GetFloorBox(23).getMonsterCount();
		Host.Run(0.7f);
		VisitExplore();
		Assert.True(Until(() => war.monsters.Count == count, 5));
		var monster = war.monsters[0];
		Assert.True(monster.IsMonster());
		Assert.True(monster.GetMover().IsMoving());

		// A tap on a monster starts a fight with the one actor made fighter. When the monster is
		// destroyed, the tile where it stood must save 10 of item 1.
		monster.GetComponent<RayCastCall_Actor>().OnPointerDown(null);
		monster.GetComponent<RayCastCall_Actor>().OnPointerClick(null);
		Assert.True(monster.GetWar().IsWaring());
		var fighter = Actors().Single(a => a.GetWorker().IsFighter());
		var at = monster.GetMover().GetCurrFloorBox();
		Assert.True(Until(() => monster == null, 20));
		Assert.True(at.GetID() >= 0);
		Assert.Equal(10, StaticHelper.GetFloorBox(at.GetID()).getUserItem()[1].getCount());
		Assert.True(Until(() => fighter.IsIdel(), 2));

		// Tapping the den again must not add monsters: the count stays the same.
		Game.Tap(den.GetBuilding());
		Assert.Equal(count, war.monsters.Count);
	}

	[Fact]
	public void ALuckDropLiesOnAnOpenedArea()
	{
		Island();
		StaticHelper.addUserProfileValue_Coin(200);
		// Opening tile 18 with the added coins shows a luck-drop sign, and a tap on it opens the
		// luck-drop box.
		Game.Tap(Tile(18).GetBuilding());
		UI.expandBox.btnYes.onClick.Invoke();
		Assert.True(Until(() => Tile(18).IsShowLuckDropSign(), 2));
		Game.Tap(Tile(18).GetBuilding());
		Assert.True(UI.luckDropBox.tranSelf.gameObject.activeSelf);
	}

	[Fact]
	public void AnAdvertGiftBoxOpensTheGiftChestOnlyForAnAdvertWatchedToTheEnd()
	{
		Island(2, Tree);
		// The finished-job count is set one short of the gift count, so the job finished next
		// drops the advert gift box.
		Profile.setFinishJobCount(StaticHelper.FINISH_JOB_GIFT_COUNT - 1);
		var tree = Tile(2);
		StartWork(tree);
		Assert.True(Until(() => tree.StartedWorkingTimer(), 5));
		StartWork(tree);
		Game.Tap(tree.GetBuilding());
		var gift = UI.gameItemController.gameObjItems.Select(o => o.GetComponent<GameObjAdvGiftBox>()).Single(g => g != null);
		Func<long> drop = () => StaticHelper.GetFloorBox(2).getUserItem()[GameData_Default.ADVERTISING_GIFTBOX_ITEM_ID].getCount();
		var offer = UI.openAdvGiftBox;
		var chest = UI.openGiftBox;
		Action tapGift = () =>
		{
			TapPickUp(gift);
			Assert.True(offer.tranSelf.gameObject.activeSelf);
		};

		tapGift();
		// The offer is declined once, then an advert is skipped, so the gift must stay, its drop
		// count stays 1 and no chest opens.
		offer.btnNo.onClick.Invoke();
		UnityEngine.Advertisements.Advertisement.SkipNext();
		tapGift();
		offer.btnYes.onClick.Invoke();
		Host.Run(1);
		Assert.True(gift != null);
		Assert.Equal(1, drop());
		Assert.False(chest.tranSelf.gameObject.activeSelf);

		// What a gift chest holds at the island's first level: coins, or vegetables and wood.
		var before = new[] { (int)ResourceType.Coins, 6006, 6016 }.ToDictionary(k => k, Item);
		tapGift();
		offer.btnYes.onClick.Invoke();
		Host.Run(2);
		// An advert watched to the end removes the gift and zeroes its drop, and the chest opens.
		Assert.True(gift == null);
		Assert.Equal(0, drop());
		Assert.True(chest.tranSelf.gameObject.activeSelf);
		chest.btnGet.onClick.Invoke();
		Host.Run(2);
		Assert.NotEmpty(chest.getItemRowObjs);
		// Each row's text without its first character is the amount given. A balance of 100 with
		// an amount of 20 must become 120.
		foreach (var row in chest.getItemRowObjs)
			Assert.Equal(before[row.GetResType()] + long.Parse(row.txtInfor.GetText().Substring(1)), Item(row.GetResType()));
	}

	[Fact]
	public void TheCameraPansAndZoomsThroughInput()
	{
		Island();
		var camera = Camera.main;
		var start = camera.transform.position;
		// A 100-pixel drag to the right must move the camera to the left.
		Drag(new Vector2(400, 300), new Vector2(500, 300));
		Assert.True(camera.transform.position.x < start.x);

		float size = camera.orthographicSize;
		// Two touches moving 20 pixels toward each other form a pinch, which must raise
		// orthographicSize. One frame runs with the touches and one with none.
		Input.touchList.Add(new Touch { fingerId = 0, position = new Vector2(300, 300), deltaPosition = new Vector2(20, 0), phase = TouchPhase.Moved });
		Input.touchList.Add(new Touch { fingerId = 1, position = new Vector2(500, 300), deltaPosition = new Vector2(-20, 0), phase = TouchPhase.Moved });
		Host.Frame();
		Input.touchList.Clear();
		Host.Frame();
		Assert.True(camera.orthographicSize > size);
	}

	static void Drag(Vector2 from, Vector2 to)
	{
		// Touch and mouse are fed together in five equal steps: 400 to 500 goes in 20-pixel moves,
		// with a press frame before and a release frame after.
		Input.touchList.Add(new Touch { fingerId = 0, position = from, phase = TouchPhase.Began });
		Input.mousePosition = from;
		Input.SetMouseButton(0, true);
		Host.Frame();
		for (int i = 1; i <= 5; i++)
		{
			var p = from + (to - from) * (i / 5f);
			Input.touchList[0] = new Touch { fingerId = 0, position = p, deltaPosition = (to - from) / 5f, phase = TouchPhase.Moved };
			Input.mousePosition = p;
			Host.Frame();
		}
		Input.SetMouseButton(0, false);
		Input.touchList.Clear();
		Host.Frame();
	}

	[Fact]
	public void IslandLevelUpRaisesTheCastleAndWhatMayBeBuilt()
	{
		Island();
		var buy = UI.mainBuildingBox.buyBuildingBox;
		UI.shopBar.btnShop.onClick.Invoke();
		buy.btnTree.onClick.Invoke();
		Host.Run(0.5f);
		// At island level 1 the apple tree card is not shown.
		Assert.DoesNotContain(buy.buildingBoxObjs, c => c.gameObject.activeSelf && c.buildingType == AppleTree);
		UI.shopBar.btnCancel.onClick.Invoke();

		// Exactly the level-1 exp requirement is emitted as island exp, which must lift the island
		// and the castle's level to 2.
		UI.PlayResourceTypeEmitter((int)ResourceType.IslandExp, GameData_Default.GetIslandLevelValue(1, GameData_Default.IslandLevelEnum.Exp), Tile(0).transform);
		Assert.Equal(2, StaticHelper.GetIslandLevel());
		Assert.Equal(2, Tile(0).GetBuilding().buildingLevelObj.GetLevel());

		UI.shopBar.btnShop.onClick.Invoke();
		// The house page is pressed before the tree page, so the tree page is filled again at the
		// new level.
		buy.btnHouse.onClick.Invoke();
		buy.btnTree.onClick.Invoke();
		Host.Run(0.5f);
		Assert.Contains(buy.buildingBoxObjs, c => c.gameObject.activeSelf && c.buildingType == AppleTree);
	}

	[Fact]
	public void EveryRewardIsCreditedOnceAndItsPickUpLeavesTheIsland()
	{
		// A store gives the wood of some thirty tree jobs room; the first rounds also clear rubble.
		Island(2, Tree, 3, Building.BuildingType._4_STORE_1_WOOD_2_13);
		var tree = Tile(2);
		var rubble = new Queue<int>(new[] { 5, 6, 10, 12 });
		// Rounds continue until 60 rewards are collected; each round adds the number of pick-ups
		// CollectPickUps found. The first four rounds also clear tiles 5, 6, 10 and 12.
		for (int rewards = 0; rewards < 60; rewards += CollectPickUps())
		{
			if (rubble.Count > 0) Game.Tap(Tile(rubble.Dequeue()).GetBuilding());
			StartWork(tree);
			// The wait ends once every working tile has its timer running, so the 40-second skip
			// ends them all.
			Assert.True(Until(() => FloorController.Instance().GetAllFloorBox().Values.All(f => f.IsWorking() == f.StartedWorkingTimer()), 10));
			Host.Skip(40);
			Assert.True(Until(() => Actors().All(a => a.IsIdel()), 2));
			// Tapping the tree collects its output, which lies as pick-ups for the next round.
			Game.Tap(tree.GetBuilding());
		}
	}

	/// <summary>Taps each pick-up lying on the island twice, as an eager player does (the second tap
	/// reaches it only while it still lies there); each is credited once, and none is empty.</summary>
	static int CollectPickUps()
	{
		// Null entries and objects without GameObjItem are skipped.
		var items = UI.gameItemController.gameObjItems.Where(o => o != null).Select(o => o.GetComponent<GameObjItem>()).Where(i => i != null).ToArray();
		foreach (var item in items)
		{
			int type = item.resType;
			long had = Item(type), count = item.count;
			Assert.True(type != -1 && count > 0);
			for (int tap = 0; tap < 2; tap++)
			{
				// A destroyed item tests false, so the second tap is made only while the pick-up
				// still lies there.
				if (item) TapPickUp(item);
				Host.Run(0.1f);
			}
			// After both taps the pick-up must be gone and the balance up by exactly its count.
			Assert.True(item == null);
			Assert.Equal(had + count, Item(type));
		}
		return items.Length;
	}

	// ---------------------------------------------------------------- rules
	[Fact]
	public void AnOccupiedTileIsRefusedForABuildingAndForAMove()
	{
		Island(2, Tree);
		var buy = UI.mainBuildingBox.buyBuildingBox;
		UI.shopBar.btnShop.onClick.Invoke();
		buy.btnTree.onClick.Invoke();
		Host.Run(0.5f);
		buy.buildingBoxObjs.First(c => c.gameObject.activeSelf && c.buildingType == Tree).btnBuy.onClick.Invoke();
		// Rubble tile 5 as a target must not bring up the confirm box.
		Game.Tap(Tile(5).GetBuilding());
		Assert.False(buy.IsShowConfirmBox());
		UI.shopBar.btnCancel.onClick.Invoke();

		LongPress(Tile(2));
		Game.Tap(Tile(2).stateIcon.stateIcons[(int)FloorBoxStateIcon.StateIconType.MOVE_BUILDING]);
		// The castle's tile refuses the move: the state stays MOVE_BUILDING, the tree stays on
		// tile 2 and the castle on tile 0.
		Game.Tap(Tile(0).GetBuilding());
		Assert.Equal(GameManager.State.MOVE_BUILDING, GameManager.Instance().GetState());
		Assert.Equal(Tree, Tile(2).GetBuilding().GetBuildingType());
		Assert.True(Tile(0).GetFloorBoxType() == FloorBox.FloorBoxType.CASTLE);
	}

	[Fact]
	public void TooFewResourcesOrWorkersAreRefusedAndNothingIsSpent()
	{
		Island(2, Tree);
		// With the start coins, opening tile 16 must fail: the tile stays locked and the coins are
		// unchanged.
		Game.Tap(Tile(16).GetFloor());
		UI.expandBox.btnYes.onClick.Invoke();
		Assert.True(Tile(16).IsLocked());
		Assert.Equal(StaticHelper.START_COINS, (long)Profile.getUserCoins());

		// The rubble clear and the tree job take both actors, so a third job on tile 6 must be
		// refused and not queued.
		Game.Tap(Tile(5).GetBuilding());
		StartWork(Tile(2));
		Assert.True(Tile(2).IsWorking());
		Game.Tap(Tile(6).GetBuilding());
		Assert.False(Tile(6).IsWorking());
		Assert.False(WorkerController.Instance().Contain(Tile(6)));

		// With no gems the speed-up must do nothing: the timer keeps running and the gems stay at
		// 0.
		Profile.setUserDiamond(0);
		Assert.True(Until(() => Tile(2).StartedWorkingTimer(), 5));
		StartWork(Tile(2));
		Assert.True(Tile(2).StartedWorkingTimer());
		Assert.Equal(0, (long)Profile.getUserDiamond());
	}

	[Fact]
	public void AJobThatEndsWhileTheGameIsClosedIsFinishedOnReturn()
	{
		var save = Island(2, Tree);
		var tree = Tile(2);
		StartWork(tree);
		Assert.True(Until(() => tree.StartedWorkingTimer(), 5));
		Game.Restart(save);
		Assert.True(Tile(2).StartedWorkingTimer());
		Assert.Single(Tile(2).inWorkders);

		// The game quits and the clock moves on 120 seconds with no game running; on the next
		// start the job must already be finished and collectable.
		Host.Quit();
		Host.Skip(120);
		Game.Start(save);
		tree = Tile(2);
		Assert.False(tree.IsWorking());
		Assert.True(tree.stateIcon.IsShowState(FloorBoxStateIcon.StateIconType.FINISH_WORKING));
		Assert.All(Actors(), a => Assert.True(a.IsIdel()));
		Game.Tap(tree.GetBuilding());
		Assert.Equal(2, StaticHelper.GetFloorBox(2).getUserItem()[6016].getCount());
	}

	[Fact]
	public void JobsRunningWhenThePlayerEntersExploreEndByTheirTimesOnReturn()
	{
		Island(2, Tree);
		StartWork(Tile(2));
		Assert.True(Until(() => Tile(2).StartedWorkingTimer(), 5));
		Buy(Tree, b => b.btnTree, 3);
		Assert.True(Until(() => Tile(3).StartedBuildTimer(), 5));
		// The build and the tree job keep running by their times during explore and finish after
		// the return.
		VisitExplore();
		Assert.True(Until(() => !Tile(3).IsBuild(), 10));
		Assert.Equal(Tree, Tile(3).GetBuilding().GetBuildingType());

		Game.Tap(Tile(5).GetBuilding());
		// Explore is entered while the worker is still walking to the rubble; the clear must still
		// end, with its reward of 20 of item 1.
		Assert.True(Tile(5).GetWorker().GetActor().GetMover().IsMoving());
		VisitExplore();
		Assert.True(Until(() => Tile(5).IsFreeSpace(), 15));
		Assert.Equal(20, StaticHelper.GetFloorBox(5).getUserItem()[1].getCount());
		Assert.True(Until(() => Tile(2).stateIcon.IsShowState(FloorBoxStateIcon.StateIconType.FINISH_WORKING), 40));
		Game.Tap(Tile(2).GetBuilding());
		Assert.Equal(2, StaticHelper.GetFloorBox(2).getUserItem()[6016].getCount());
		Assert.All(Actors(), a => Assert.True(a.IsIdel()));
	}
}
