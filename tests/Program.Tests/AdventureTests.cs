/*
 * Drives the adventure map and the explore mode end to end through the running game. Each test
 * starts a fresh save, presses Buttons or taps RayCastCalls as a player would, advances time with
 * Host.Run or jumps it with Host.Skip, and then checks profile data and which UI objects are
 * active. The properties at the top look the singletons up on every use, so they follow whatever
 * instances the latest Game.Start built. The helpers chain: OpenMap, StartDuel and Fight for the
 * weapon duels, and EnterExplore, OpenBattle and FightField for the dice battles. Most Host.Run
 * waits only let delayed steps and tweens finish before asserting.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The adventure map with its weapon duels, and explore with its dice battles.</summary>
public class AdventureTests
{
	static AdventureGamePlay2DUI Play { get { return Adventure2DUI.Instance().gamePlay; } }
	static AdventureEndGame2DUI EndBox { get { return Play.adventureEndGameBox; } }
	static AdventureFloorController Map { get { return AdventureFloorController.Instance(); } }
	static AdventureBattleController Room { get { return AdventureBattleController.Instance(); } }
	static DataObject.UserProfile Profile { get { return StaticHelper.GetUserProfile(); } }

	/// <summary>
	/// A touch is a pointer down and then up with no event data; half a second then passes so the
	/// reaction runs.
	/// </summary>
	static void Tap(RayCastCall call)
	{
		call.OnPointerDown(null);
		call.OnPointerUp(null);
		Host.Run(0.5f);
	}

	/// <summary>Presses the control's Button, or that of its part of the given name.</summary>
	static void Press(Component control, string part = null)
	{
		(part == null ? control.transform : control.transform.Find(part)).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
	}

	static void OpenMap()
	{
		// The shop bar's adventure button, followed by one second for the map to come in.
		Press(MainGame2DUI.Instance().GetShopBar().btnAdventure);
		Host.Run(1f);
	}

	/// <summary>Opens the map, taps the first stage and plays it with the weapons held.</summary>
	static void StartDuel()
	{
		OpenMap();
		// Stage 0 is the only one unlocked on a fresh save, as the first test checks.
		Tap(Map.floorBoxs[0].rayCastCall);
		Press(Adventure2DUI.Instance().inforBox.btnPlay);
		Host.Run(1f);
	}

	/// <summary>One round with both weapons fixed: the two picks shown, then the fight.</summary>
	static void Fight(Item.ItemType self, Item.ItemType enemy)
	{
		// Places the pick boxes on both sides, then overrides both picks before SkillFight, so the
		// result follows the weapon table rather than the enemy's own choice. The 1.8 seconds let
		// the round's scoring finish.
		Play.AddAdventureTilpBox(Room.GetSelfFloorBox(), null, null);
		Play.AddAdventureTilpBox(Room.GetEnemyFloorBox(), null, null);
		Play.selfSkill = self;
		Play.enemySkill = enemy;
		Play.SkillFight();
		Host.Run(1.8f);
	}

	/// <summary>
	/// Reads a profile setting's count by key. Below, key 1000 is compared with the army numbers
	/// that ManPower and ArmyNum show.
	/// </summary>
	static long Setting(int key) { return Profile.getUserSettingMap()[key].getCount(); }

	[Fact]
	public void TheMapOpensShowsAStageAndCloses()
	{
		Game.Start(Game.NewSaveFolder());
		OpenMap();
		Assert.Equal(GameController.WorldArea.AdventureWorld, GameController.Instance().worldArea);
		Assert.True(Map.tranMap.gameObject.activeInHierarchy);
		// On a fresh save only the first of the first three stages is unlocked.
		Assert.Equal(new[] { false, true, true }, Map.floorBoxs.Take(3).Select(tile => tile.IsLocked()));

		Tap(Map.floorBoxs[0].rayCastCall);
		var info = Adventure2DUI.Instance().inforBox;
		Assert.True(info.IsShowBox());
		Assert.Equal(0, info.GetAdventureID());
		Assert.Contains("3", info.txtInfor.GetText());
		Assert.Equal("x2", info.inforList[0].resObj.txtInfor.GetText());
		Assert.All(info.imgStars, star => Assert.False(star.gameObject.activeSelf));
		// Tapping a locked stage leaves the info box on stage 0.
		Tap(Map.floorBoxs[1].rayCastCall);
		Assert.Equal(0, info.GetAdventureID());

		// Leaving returns to the main world and hides both the map and the adventure UI.
		Press(Play.btnExitAdv);
		Host.Run(0.5f);
		Assert.Equal(GameController.WorldArea.MainWorld, GameController.Instance().worldArea);
		Assert.False(Map.tranMap.gameObject.activeInHierarchy);
		Assert.False(Adventure2DUI.Instance().tranSelf.gameObject.activeSelf);
	}

	[Fact]
	public void FreeWeaponsComeBackOnTheirTimer()
	{
		Game.Start(Game.NewSaveFolder());
		OpenMap();
		var list = Adventure2DUI.Instance().topLeftButtonList;
		// Sums the held count of every weapon in the play list, so a gift spread over several
		// weapons counts in total.
		Func<long> weapons = () => Play.items.Sum(item => StaticHelper.GetUserItem(item));
		long before = weapons();

		Press(list.btnGetFreeItem);
		Host.Run(1f);
		// One free claim adds 4 weapons in total and starts the cooldown text; a second press
		// while it runs adds nothing.
		Assert.Equal(before + 4, weapons());
		Assert.True(Adventure2DUI.Instance().getedItemBox.tranSelf.gameObject.activeSelf);
		Assert.True(list.txtGetFreeTimer.gameObject.activeSelf);
		Press(list.btnGetFreeItem);
		Assert.Equal(before + 4, weapons());

		// Skipping the whole free-item period and then running 1.5 seconds lets the timer see that
		// it has ended. The next claim brings the total to 8 over the start.
		Host.Skip(GameData_Default.GET_FREE_ADVENTURE_ITEM_TIME);
		Host.Run(1.5f);
		Assert.False(list.txtGetFreeTimer.gameObject.activeSelf);
		Press(list.btnGetFreeItem);
		Assert.Equal(before + 8, weapons());
	}

	[Fact]
	public void AWonDuelGivesStarsRewardsAndTheNextStage()
	{
		Game.Start(Game.NewSaveFolder());
		bool won = false;
		// The enemy picks freely, so a duel can be lost; up to ten duels are tried and the test
		// needs one win.
		for (int duel = 0; duel < 10 && !won; duel++)
		{
			// The resource code is 6000 plus the item index. Six armor per try keep the fourth
			// skill button, which spends armor, usable for every round.
			StaticHelper.addUserProfileValue_Item(6000 + (int)Item.ItemType._ARMS_ARMOR_27, 6);
			double coins = Profile.getUserCoins();
			StartDuel();
			Assert.Equal(GameController.WorldArea.BattleRoom, GameController.Instance().worldArea);
			Assert.NotNull(Room.GetEnemyFloorBox().GetComponent<FloorBox>().GetBuilding().GetAdventureBuilding().GetMonster());
			// Each pass picks armor and waits out the round; every round must still be in PLAY
			// until the end box appears.
			while (!EndBox.tranSelf.gameObject.activeSelf)
			{
				Assert.Equal(AdventureGamePlay2DUI.BattleFollow.PLAY, Play.battleFollow);
				Press(Play.btnSkill[3]);
				Host.Run(2.7f);
			}
			int round = Room.GetRound();
			int stars = StaticHelper.GetAdventure(0).getStar();
			won = Room.GetRevertType() == AdventureBattleController.RevertType.WIN;
			if (won)
			{
				Assert.Equal(3, Room.GetSelfScore());
				// Stars follow the round count of a win: 3 rounds or fewer give 3, 4 give 2, 5
				// give 1 and more give none. For example, a win decided in round 4 expects 2
				// stars, 2 lit star images and 100 coins.
				Assert.Equal(round <= 3 ? 3 : round <= 4 ? 2 : round <= 5 ? 1 : 0, stars);
				Assert.Equal(stars, EndBox.imgStars.Count(star => star.gameObject.activeSelf));
				Assert.Equal(coins + (stars > 0 ? 100 : 0), (double)Profile.getUserCoins());
				Assert.False(Map.floorBoxs[1].IsLocked());
				// A win unlocks stage 1 both on the map tile and in the profile; a loss keeps it
				// locked.
				Assert.False(StaticHelper.IsLockedAdventure(1));
			}
			else
			{
				Assert.True(Map.floorBoxs[1].IsLocked());
			}
			// OK returns to the map, and exiting then leaves for the main world, so the next try
			// starts from the shop bar again.
			Press(EndBox.btnOK);
			Host.Run(0.5f);
			Assert.Equal(GameController.WorldArea.AdventureWorld, GameController.Instance().worldArea);
			Press(Play.btnExitAdv);
			Host.Run(0.5f);
		}
		Assert.True(won);
	}

	[Fact]
	public void SkillsScoreByTheWeaponTable()
	{
		Game.Start(Game.NewSaveFolder());
		Play.Test_AddItem();
		StartDuel();
		var arrow = Item.ItemType._ARMS_ARROW_28;
		var sword = Item.ItemType._ARMS_SWORD_25;
		var shield = Item.ItemType._ARMS_SHIELD_26;
		var armor = Item.ItemType._ARMS_ARMOR_27;
		// Each tuple holds the own pick, the enemy pick and the expected result: arrow beats
		// sword, shield beats arrow, equal weapons draw, sword beats armor and armor beats arrow.
		var rounds = new[]
		{
			Tuple.Create(arrow, sword, AdventureBattleController.RevertType.WIN),
			Tuple.Create(shield, arrow, AdventureBattleController.RevertType.WIN),
			Tuple.Create(armor, armor, AdventureBattleController.RevertType.DRAW),
			Tuple.Create(armor, sword, AdventureBattleController.RevertType.LOSE),
			Tuple.Create(arrow, armor, AdventureBattleController.RevertType.LOSE),
		};
		foreach (var round in rounds)
		{
			int self = Room.GetSelfScore(), enemy = Room.GetEnemyScore(), number = Room.GetRound();
			Fight(round.Item1, round.Item2);
			// A win adds one to the own score only, a loss to the enemy's only, and a draw to
			// neither; every round raises the counter by one.
			Assert.Equal(self + (round.Item3 == AdventureBattleController.RevertType.WIN ? 1 : 0), Room.GetSelfScore());
			Assert.Equal(enemy + (round.Item3 == AdventureBattleController.RevertType.LOSE ? 1 : 0), Room.GetEnemyScore());
			Assert.Equal(number + 1, Room.GetRound());
		}
		// Score marks take the winner's colour, and the mark at index 2, for the drawn third
		// round, stays white.
		Assert.Equal(Play.selfColor, Play.scores[1].imgScore.color);
		Assert.Equal(Play.enemyColor, Play.scores[Play.scores.Count - 2].imgScore.color);
		Assert.Equal(Color.white, Play.scores[2].imgScore.color);
	}

	[Fact]
	public void ALostDuelGivesNothingAndLeavingMidDuelScoresNothing()
	{
		Game.Start(Game.NewSaveFolder());
		Play.Test_AddItem();
		double coins = Profile.getUserCoins();
		StartDuel();
		// The enemy's third point ends the duel, matching the 3 points the won duel asserts for
		// the player.
		for (int i = 0; i < 3; i++)
			Fight(Item.ItemType._ARMS_SWORD_25, Item.ItemType._ARMS_ARROW_28);
		Assert.Equal(AdventureBattleController.RevertType.LOSE, Room.GetRevertType());
		// A loss shows the lose panel without the revert panel, records one loss and no stars,
		// pays nothing and keeps stage 1 locked.
		Assert.True(EndBox.tranEndGameLose.gameObject.activeSelf);
		Assert.False(EndBox.tranEndGameRevertBox.gameObject.activeSelf);
		Assert.Equal(1, (int)StaticHelper.GetAdventure(0).getTotalLosedTime());
		Assert.Equal(0, (int)StaticHelper.GetAdventure(0).getStar());
		Assert.Equal(coins, (double)Profile.getUserCoins());
		Assert.True(StaticHelper.IsLockedAdventure(1));
		Press(EndBox.btnOK);
		Host.Run(0.5f);

		Tap(Map.floorBoxs[0].rayCastCall);
		Press(Adventure2DUI.Instance().inforBox.btnPlay);
		Host.Run(1f);
		long armor = StaticHelper.GetUserItem(Item.ItemType._ARMS_ARMOR_27);
		// Picking armor spends one, and leaving at once abandons the duel.
		Press(Play.btnSkill[3]);
		Press(Play.btnExitAdv);
		Host.Run(3f);
		Assert.Equal(GameController.WorldArea.AdventureWorld, GameController.Instance().worldArea);
		// The spent armor is not returned, but the abandoned duel shows no end box and records
		// neither a win nor a loss, so the total stays at the first duel's one.
		Assert.Equal(armor - 1, StaticHelper.GetUserItem(Item.ItemType._ARMS_ARMOR_27));
		Assert.False(EndBox.tranSelf.gameObject.activeSelf);
		Assert.Equal(1, (int)StaticHelper.GetAdventure(0).getTotalLosedTime() + (int)StaticHelper.GetAdventure(0).getTotalWinedTime());
	}

	[Fact]
	public void StarsFollowTheRoundsAndPayOnlyNewlyReachedRewards()
	{
		Game.Start(Game.NewSaveFolder());
		OpenMap();
		double coins = Profile.getUserCoins(), gems = Profile.getUserDiamond();
		long swords = StaticHelper.GetUserItem(Item.ItemType._ARMS_SWORD_25);
		// Calls the end box directly, with the round count as the last argument. A win in 6 rounds
		// gives no stars but still unlocks stage 1.
		EndBox.ShowEndGameBox(0, 0, AdventureBattleController.RevertType.WIN, 6);
		Assert.Equal(0, (int)StaticHelper.GetAdventure(0).getStar());
		Assert.False(StaticHelper.IsLockedAdventure(1));
		Assert.False(Map.floorBoxs[1].IsLocked());
		// Five rounds give 1 star and the first star's 100 coins.
		EndBox.ShowEndGameBox(0, 0, AdventureBattleController.RevertType.WIN, 5);
		Assert.Equal(1, (int)StaticHelper.GetAdventure(0).getStar());
		Assert.Equal(coins + 100, (double)Profile.getUserCoins());
		// Three rounds raise the stored stars to 3. Only the two newly reached rewards show and
		// pay, 2 swords and 2 gems, and the coins are not paid again.
		EndBox.ShowEndGameBox(0, 0, AdventureBattleController.RevertType.WIN, 3);
		Assert.Equal(3, (int)StaticHelper.GetAdventure(0).getStar());
		Assert.Equal(new[] { false, true, true }, EndBox.resGift.Select(gift => gift.gameObject.activeSelf));
		Assert.Equal(coins + 100, (double)Profile.getUserCoins());
		Assert.Equal(swords + 2, StaticHelper.GetUserItem(Item.ItemType._ARMS_SWORD_25));
		Assert.Equal(gems + 2, (double)Profile.getUserDiamond());
		// A worse win lights its own stars, 2 for 4 rounds, but the stored best stays 3 and
		// nothing is paid.
		EndBox.ShowEndGameBox(0, 0, AdventureBattleController.RevertType.WIN, 4);
		Assert.Equal(2, EndBox.imgStars.Count(star => star.gameObject.activeSelf));
		Assert.Equal(3, (int)StaticHelper.GetAdventure(0).getStar());
		Assert.Equal(gems + 2, (double)Profile.getUserDiamond());
		EndBox.ShowEndGameBox(0, 0, AdventureBattleController.RevertType.WIN, 6);
		Assert.Equal(0, EndBox.imgStars.Count(star => star.gameObject.activeSelf));
	}

	static ExlporeUI Explore { get { return ExlporeUI.GetInstance(); } }
	static BattleUiScript Battle { get { return BattleUiScript.GetInstance(); } }
	static BattleGroundScript Ground { get { return BattleGroundScript.GetInstance(); } }
	/// <summary>
	/// Explore entry -100 is the land as a whole. Its level falls as fields are won: 3 on a new 2x2
	/// land, 2 after one win, 0 with one field left.
	/// </summary>
	static DataObject.UserFloorBox Header { get { return Profile.getUserExploreMap()[-100]; } }

	/// <summary>Enters explore by the shop bar's explore button and builds the first land.</summary>
	static void EnterExplore(bool build = true)
	{
		// Finds the shop bar's child named Explore. The build step presses MakeLand and waits for
		// the land to appear.
		Press(MainGame2DUI.Instance().GetShopBar(), "Explore");
		Host.Run(1.5f);
		if (!build) return;
		Press(Explore.MakeLand_btn);
		Host.Run(1f);
	}

	static void TapField(int id) { Tap(ExploreScript.GetInstance().theFloor[id].rayCastCall); }

	/// <summary>Opens the field, starts its battle and throws the player's dice.</summary>
	static void OpenBattle(int id)
	{
		TapField(id);
		Press(Explore.Start_btn);
		Host.Run(1.5f);
		Press(Battle.StartBox, "Fight");
		Host.Run(2f);
	}

	/// <summary>Opens the field, fights it: the player's roll, the enemy's roll, the fight, the result.</summary>
	static void FightField(int id)
	{
		OpenBattle(id);
		Press(Battle.ThrowBox, "Fight");
		// Polls for the win box for up to 60 seconds of game time, whatever the dice do, then
		// waits 0.7 seconds more for its contents.
		for (int i = 0; i < 60 && !Battle.WinBox.gameObject.activeSelf; i++) Host.Run(1f);
		Host.Run(0.7f);
	}

	[Fact]
	public void ExploreBuildsALandAndShowsItsFields()
	{
		Game.Start(Game.NewSaveFolder());
		EnterExplore(false);
		Assert.True(Explore.Movable.gameObject.activeSelf);
		// The new-land box slides to y 0. The first land offered is 2x2 with no larger size, so
		// the hidden right button changes nothing.
		Assert.Equal(0f, Explore.NewLandBox.anchoredPosition3D.y);
		Assert.Equal(GameText.getInstance().langMap[203000], Explore.Land_name.text);
		Assert.Equal("2x2", Explore.size_txt.text);
		Assert.False(Explore.Right_btn.gameObject.activeSelf);
		Press(Explore.Right_btn);
		Assert.Equal("2x2", Explore.size_txt.text);

		Press(Explore.MakeLand_btn);
		Host.Run(1f);
		// A 2x2 land gives 5 explore entries: four fields and the -100 land entry.
		Assert.Equal(5, Profile.getUserExploreMap().Count);
		Assert.Equal(3, (int)Header.getLevel());
		Assert.True(Explore.Retreat_Btn.gameObject.activeSelf);
		Assert.False(CameraMove.Instance().lockMove);
		var fields = ExploreScript.GetInstance().theFloor;
		Assert.All(Enumerable.Range(0, 4), i => Assert.NotNull(fields[i].floor));
		Assert.Null(fields[4].floor);
		// Field 3 is next to fight, and tapping it shows a start button and its monster count.
		// Field 0 cannot be fought yet and shows no start button.
		Assert.True(fields[3].NextFight.activeSelf);

		TapField(3);
		Assert.Equal(0f, Explore.FieldBox.anchoredPosition3D.y);
		Assert.True(Explore.Start_btn.gameObject.activeSelf);
		Assert.Equal("X" + Profile.getUserExploreMap()[3].getMonsterCount(), Explore.amount_txt.text);
		Press(Explore.Black);
		Host.Run(0.6f);
		TapField(0);
		Assert.False(Explore.Start_btn.gameObject.activeSelf);
		Assert.Equal(GameText.getInstance().langMap[201018], Explore.Result.text);
	}

	[Fact]
	public void ADiceBattleIsFoughtAndRewardedAndTheLandRetreated()
	{
		Game.Start(Game.NewSaveFolder());
		EnterExplore();
		Assert.False(FloorController.Instance().gameObject.activeSelf);
		Assert.False(MainGame2DUI.Instance().gameObject.activeSelf);
		// An army of exactly 40 puts 40 men on the ground, facing one enemy per monster of the
		// field.
		Profile.getUserSettingMap()[1000].setCount(40);
		Func<long> loot = () => StaticHelper.GetUserItem(Item.ItemType._FOOD_WHEAT_11) + StaticHelper.GetUserItem(Item.ItemType._OBJECT_WOODBULLION_16);
		long before = loot();

		TapField(3);
		Press(Explore.Start_btn);
		Host.Run(1.5f);
		Assert.True(Battle.Movable.gameObject.activeSelf);
		Assert.Equal(40, Ground.Man_List.Count);
		Assert.Equal((int)Profile.getUserExploreMap()[3].getMonsterCount(), Ground.Enemy_List.Count);
		Press(Battle.StartBox, "Fight");
		Host.Run(2f);
		Assert.True(Battle.ThrowBox.gameObject.activeSelf);
		Press(Battle.ThrowBox, "Fight");
		for (int i = 0; i < 60 && !Battle.WinBox.gameObject.activeSelf; i++) Host.Run(1f);
		Host.Run(0.7f);

		Assert.Equal(GameText.getInstance().langMap[201008], Battle.WinBox.Win_Con.text);
		Assert.Equal(2, (int)Header.getLevel());
		Assert.True(Header.getUserItem().ContainsKey(3));
		var rewards = Battle.WinBox.parent.GetComponentsInChildren<FinishBoxReward>();
		Assert.NotEmpty(rewards);
		// Each reward box's amount, without its first character, is summed, and the total must
		// equal the rise in _FOOD_WHEAT_11 plus _OBJECT_WOODBULLION_16.
		Assert.Equal(before + rewards.Sum(box => int.Parse(box.Amount.text.Substring(1))), loot());
		// Men may fall, but a won battle leaves between 1 and 40, and ManPower shows that number.
		Assert.InRange(Setting(1000), 1, 40);
		Assert.Equal("x" + Setting(1000), Battle.ManPower.text);

		Press(Battle.WinBox, "OK");
		Host.Run(1f);
		// Closing the win box clears the ground; field 3 is now passed, and field 2 is next.
		Assert.False(Ground.Movable.activeSelf);
		Assert.Empty(Ground.Man_List);
		Assert.True(Explore.Movable.gameObject.activeSelf);
		Assert.True(ExploreScript.GetInstance().theFloor[3].Passed.activeSelf);
		Assert.True(ExploreScript.GetInstance().theFloor[2].NextFight.activeSelf);
		TapField(3);
		Assert.Equal(GameText.getInstance().langMap[201017], Explore.Result.text);
		Press(Explore.Black);

		// Retreat and confirm empty the explore map and field list and offer a new land again;
		// Exit then brings back the main world objects.
		Press(Explore.Retreat_Btn);
		Host.Run(0.6f);
		Press(Explore.RetreatBox, "Confirm");
		Host.Run(0.6f);
		Assert.Empty(Profile.getUserExploreMap());
		Assert.Empty(ExploreScript.GetInstance().theFloor);
		Assert.False(Explore.Retreat_Btn.gameObject.activeSelf);
		Assert.Equal(0f, Explore.NewLandBox.anchoredPosition3D.y);
		Press(Explore.Movable, "Exit");
		Host.Run(1.5f);
		Assert.False(Explore.Movable.gameObject.activeSelf);
		Assert.True(FloorController.Instance().gameObject.activeSelf);
		Assert.True(MainGame2DUI.Instance().gameObject.activeSelf);
	}

	[Fact]
	public void AnAdvertGivesTheArmyANewRoll()
	{
		var save = Game.NewSaveFolder();
		Game.Start(save);
		// The tutorial flag is saved and the game restarted on the same save, so the tutorial does
		// not cover the battle.
		PlayerPrefs.SetInt(MelsatixTutorScript.PREFS_DONE, 1);
		Game.Restart(save);
		Assert.False(MelsatixTutorScript.GetInstance().gameObject.activeSelf);
		EnterExplore();
		OpenBattle(3);
		Assert.True(Battle.Film_Btn.gameObject.activeSelf);
		Assert.True(Battle.ThrowBox.gameObject.activeSelf);

		// Game.Log captures the output while the advert plays. The throw box hides, the rewarded
		// video runs, three dice values from 1 to 6 are logged and the throw box returns.
		var log = Game.Log(() =>
		{
			Press(Battle.Film_Btn);
			Assert.False(Battle.ThrowBox.gameObject.activeSelf);
			Host.Run(2f);
		});
		Assert.Contains("Advertisement: rewardedVideo", log);
		Assert.Matches("[1-6] && [1-6] && [1-6]", log);
		Assert.True(Battle.ThrowBox.gameObject.activeSelf);
		// Every enemy die shows its first face sprite again.
		Assert.All(Battle.EnemyDice, face => Assert.Equal(face.item[0], face.GetComponent<UnityEngine.UI.Image>().sprite));

		// With no advert ready, pressing the button leaves the throw box in place.
		UnityEngine.Advertisements.Advertisement.NoneReadyNext();
		Press(Battle.Film_Btn);
		Assert.True(Battle.ThrowBox.gameObject.activeSelf);
	}

	[Fact]
	public void ALostBattleTakesOnlyTheArmyAndTheLastFieldWonGivesTheLand()
	{
		Game.Start(Game.NewSaveFolder());
		EnterExplore();
		// With an army of 0 the battle is lost: no rewards, the land level stays 3, the army stays
		// 0 and field 3 stays next.
		Profile.getUserSettingMap()[1000].setCount(0);
		FightField(3);
		Assert.Equal(GameText.getInstance().langMap[201009], Battle.WinBox.Win_Con.text);
		Assert.Empty(Battle.WinBox.parent.GetComponentsInChildren<FinishBoxReward>());
		Assert.Equal(3, (int)Header.getLevel());
		Assert.Equal(0, Setting(1000));
		Press(Battle.WinBox, "OK");
		Host.Run(1f);
		Assert.True(ExploreScript.GetInstance().theFloor[3].NextFight.activeSelf);

		// A saved land with its last field, the centre, left to fight.
		Header.setLevel(0);
		// Winning the last field with 40 men opens the land-finished box with rewards, sets
		// setting 1101 to 1, empties the explore map and then offers the 3x3 size.
		Profile.getUserSettingMap()[1000].setCount(40);
		FightField(0);
		Press(Battle.WinBox, "OK");
		Host.Run(1.5f);
		Assert.Equal(GameText.getInstance().langMap[201011], Explore.TheFinishBox.Win_Con.text);
		Assert.NotEmpty(Explore.TheFinishBox.parent.GetComponentsInChildren<FinishBoxReward>());
		Assert.Equal(1, Setting(1101));
		Assert.Empty(Profile.getUserExploreMap());
		Press(Explore.TheFinishBox, "OK");
		Host.Run(1f);
		Assert.True(Explore.Right_btn.gameObject.activeSelf);
		Press(Explore.Right_btn);
		Assert.Equal("3x3", Explore.size_txt.text);
	}

	[Fact]
	public void AnArmyLostInBattleComesBackOnItsTimerUpToTheLimit()
	{
		Game.Start(Game.NewSaveFolder());
		EnterExplore();
		// A fresh save starts with the army at the formula's limit.
		int limit = MelsatixFormula.GetInstance().GetArmyLimit(), recover = MelsatixFormula.GetInstance().GetArmyRecoverTime();
		Assert.Equal(limit, Setting(1000));
		// A field of 1000 monsters makes sure the whole army is lost.
		Profile.getUserExploreMap()[3].setMonsterCount(1000);
		FightField(3);
		Assert.Equal(GameText.getInstance().langMap[201009], Battle.WinBox.Win_Con.text);
		Press(Battle.WinBox, "OK");
		Host.Run(1f);
		Assert.Equal(0, Setting(1000));
		Assert.Equal("0/" + limit, Explore.ArmyNum.text);

		// One recovery period returns one man. Skipping limit + 2 periods overshoots, yet the army
		// stops at the limit; with a limit of 10, twelve periods still show 10/10.
		Host.Skip(recover);
		Host.Run(1.5f);
		Assert.Equal(1, Setting(1000));
		Assert.Equal("1/" + limit, Explore.ArmyNum.text);
		Host.Skip(recover * (limit + 2));
		Host.Run(1.5f);
		Assert.Equal(limit, Setting(1000));
		Assert.Equal(limit + "/" + limit, Explore.ArmyNum.text);
	}
}
