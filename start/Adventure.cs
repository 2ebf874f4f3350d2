// The host's part: the adventure map, the battle room, explore and the dice battle.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Scenes
{
	/// <summary>
	/// Called by BuildMain after BuildWorld and BuildMainUI, so the tile template,
	/// FloorController.Instance() and MainGame2DUI.Instance() already exist; each setup below runs
	/// while its object is still inactive, before the component's Awake.
	/// </summary>
	static void BuildAdventure()
	{
		// The map and the battle room use the island's tile prefab.
		Make<AdventureFloorController>("AdventureFloorController", null, map => map.floorBoxObj = Replace(map.floorBoxObj, floorBoxTemplate));
		// Replace destroys the blank the wiring put in floorBoxObj and hands back the island's
		// tile template, so the map and the battle room copy the same tile.
		Make<AdventureBattleController>("AdventureBattleController", null, room => room.floorBoxObj = Replace(room.floorBoxObj, floorBoxTemplate));
		Make<Adventure2DUI>("Adventure2DUI", null, ui =>
		{
			// The five boxes are moved under tranSelf; passing false keeps their local position,
			// rotation and scale rather than their world ones.
			foreach (var part in new Component[] { ui.gamePlay, ui.inforBox, ui.getedItemBox, ui.topLeftButtonList, ui.uiAnimation })
				part.transform.SetParent(ui.tranSelf, false);
			var play = ui.gamePlay;
			play.txtCountOfItem = Children<MainFont>(play.rectTranItemBar, "Count", 4);
			play.items = new List<Item.ItemType> { Item.ItemType._ARMS_ARROW_28, Item.ItemType._ARMS_SWORD_25, Item.ItemType._ARMS_SHIELD_26, Item.ItemType._ARMS_ARMOR_27 };
			play.skillBoxs = Children<Image>(play.rectTranSkillBar, "SkillBox", 4).ConvertAll(box => box.transform);
			// Each of the four skill boxes gets a child named Skill holding a Button, so btnSkill
			// lines up index by index with skillBoxs.
			play.btnSkill = play.skillBoxs.ConvertAll(box => Make<Button>("Skill", box));
			// The score icon template loads Score0 and Score1; the field takes the Image added to
			// the template's object, and the wired blank is destroyed first.
			play.scoreObj = Replace(play.scoreObj, Template<AdventureScoreIcon>("AdventureScoreIcon", icon => icon.sprites = new List<Sprite>(Pictures("Texture/Adventure/Score", 2))).gameObject.AddComponent<Image>());
			play.fontObj = Replace(play.fontObj, Template<AdventureRoundFont>("AdventureRoundFont"));
			play.tilpObj = Replace(play.tilpObj, Template<AdventureTilpObj>("AdventureTilpObj").gameObject);
			play.boomObj = Replace(play.boomObj, Template<AdventureTilpObj>("AdventureBoomObj").gameObject);
			play.txtRequires = Children<MainFont>(play.rectTranRequireList, "Require", 3);
			play.requireRound = new List<int> { 0, 0, 0 };
			play.txtRevertUps = Children<MainFont>(play.rectTranRevertUp, "Revert", 3);
			play.txtRevertDowns = Children<MainFont>(play.rectTranRevertDown, "Revert", 3);
			play.revertUps = play.txtRevertUps.ConvertAll(text => text.transform);
			play.revertDowns = play.txtRevertDowns.ConvertAll(text => text.transform);
			play.selfColor = Color.green;
			play.enemyColor = Color.red;
			play.waitRequireColor = Color.white;
			play.failRequireColor = Color.gray;
			var end = play.adventureEndGameBox;
			end.imgStars = Children<Image>(end.tranStarBar, "Star", 3);
			end.resGift = Children<ResTypeAndValueRowObj>(end.tranEndGameRevertBox, "Gift", 3);
			end.tranSelf.gameObject.SetActive(false);
			var info = ui.inforBox;
			info.imgStars = Children<Image>(info.rectTranTopInfor, "Star", 3);
			info.inforList = Children<AdventureInforRowObj>(info.scrollRect, "Row", 3);
			info.rectTranSelf.gameObject.SetActive(false);
			ui.getedItemBox.rowObj = Replace(ui.getedItemBox.rowObj, Template<ResTypeAndValueRowObj>("ResTypeAndValueRowObj").gameObject);
			// The skill buttons sit in a list, which Connect's field sweep does not read, so they
			// are connected here by name; the connected set then keeps the sweep below from adding
			// them twice.
			Connect(play, "ButtonClick", play.btnSkill.ToArray());
			// Inactive components are included, which matters because the end box and information
			// box were just hidden; each box with a ButtonClick(Button) method gets its Button
			// fields connected, at most once per button.
			foreach (var box in ui.GetComponentsInChildren<MonoBehaviour>(true))
				Connect(box, "ButtonClick");
		});

		// Explore and the dice battle: the fields of a land and the battle ground share one tile.
		Make<ArmyBG>("ArmyBG", null, army => army.EnemySprite = Pictures("Texture/Explore/Enemy", 22));
		Make<MelsatixFormula>("MelsatixFormula");
		Make<SoundForBattle>("SoundForBattle");
		Make<MelsatixTutorScript>("MelsatixTutorScript", null, tutor => tutor.Steps = Objects(tutor.transform, "Step", 4));
		var field = Template<FloorBoxP>("FloorBoxP", box =>
		{
			// Drop destroys what the wiring put in these fields and leaves them null, so the tile
			// starts with no floor or building.
			box.floor = Drop(box.floor);
			box.building = Drop(box.building);
			box.fences = Children<SpriteRenderer>(box.tranChild, "Fence", 4);
			// The tap handler sits on the tile's own object; the wired blank is destroyed.
			box.rayCastCall = Replace(box.rayCastCall, box.gameObject.AddComponent<RayCastCall>());
		});
		Make<ExploreScript>("ExploreScript", null, explore =>
		{
			explore.Floor_pf = field;
			explore.Floor_t.SetParent(explore.Movable.transform, false);
			// The 49 points form a 7 by 7 grid from each one's sibling index: index 17 gives
			// column 3 (x 3.9) and row 2 (y 1.5).
			foreach (var point in Objects(explore.Floor_t, "FloorPoint", 49))
				point.transform.localPosition = new Vector3(point.transform.GetSiblingIndex() % 7 * 1.3f, point.transform.GetSiblingIndex() / 7 * 0.75f, 0);
			explore.GetPoint();
			// Explore hides the island and the main UI under it.
			explore.OwnTown = Replace(explore.OwnTown, FloorController.Instance().gameObject);
			explore.ThingToClose = new[] { MainGame2DUI.Instance().gameObject };
		});
		Make<BattleGroundScript>("BattleGroundScript", null, ground =>
		{
			ground.BattleMan_pf = Replace(ground.BattleMan_pf, Template<BattleManScript>("BattleMan_pf", man =>
			{
				man.Soldier = Resources.Load<Sprite>("Texture/Battle/Soldier");
				man.Unknown = Resources.Load<Sprite>("Texture/Battle/Unknown");
			}).gameObject);
			ground.FloorBox_pf = Replace(ground.FloorBox_pf, field.gameObject);
			foreach (var part in new Component[] { ground.Land, ground.Army, ground.diceThrower, ground.smokeStarFlyer })
				part.transform.SetParent(ground.Movable.transform, false);
			ground.TheLand = Objects(ground.Land, "Land", 20);
			ground.DiceAudio = Children<AudioSource>(ground, "DiceAudio", 2).ToArray();
			ground.TheMoMo = Children<MoMoMoMo>(ground.Movable.transform, "MoMo", 2).ToArray();
			ground.diceThrower.Dice = Children<D6Controller>(ground.diceThrower, "Dice", 3).ToArray();
			// The flyer reuses the two sprites already loaded into the battle man template rather
			// than loading them again.
			ground.smokeStarFlyer.Soldier = ground.BattleMan_pf.GetComponent<BattleManScript>().Soldier;
			ground.smokeStarFlyer.Unknown = ground.BattleMan_pf.GetComponent<BattleManScript>().Unknown;
			ground.smokeStarFlyer.Flyer_pf.gameObject.SetActive(false);
		});
		Make<ExlporeUI>("ExlporeUI", null, ui =>
		{
			ui.Black.gameObject.AddComponent<Image>();
			ui.OnBlack.gameObject.AddComponent<Image>();
			ui.powerRoom = Make<PowerRoom>("PowerRoom", ui.transform, room =>
			{
				room.manPower = Children<Image>(room, "ManPower", 5).ToArray();
				room.forcePower = Children<Image>(room, "ForcePower", 4).ToArray();
			});
			ui.Land_Icon.gameObject.AddComponent<Image>();
			ui.Land_Icon.item = Pictures("Texture/Explore/Land", 10);
			RewardBox(ui.TheFinishBox);
			// The controls: Buttons on the scene's images, and the explore button on the shop bar.
			Press(ui.Start_btn, ui.PressFight);
			Press(ui.MakeLand_btn, ui.PressOpenLand);
			Press(ui.Left_btn, ui.PressLeft);
			Press(ui.Right_btn, ui.PressRight);
			Press(ui.Retreat_Btn, ui.PressWantRetreat);
			// Part makes a new empty child named Confirm under the retreat box; the Button goes on
			// that child, not on the box.
			Press(Part(ui.RetreatBox, "Confirm"), ui.PressConfirmRetreat);
			Press(Part(ui.RetreatBox, "Cancel"), ui.PressCancelRetreat);
			Press(ui.Black, ui.PressTheBlack);
			Press(Part(ui.Movable, "Exit"), ui.PressExit);
			Press(Part(ui.Movable, "Question"), ui.PressQuestion);
			Press(Part(ui.TheFinishBox, "OK"), ui.PressFinishLand);
			// The explore button is a new child of the shop bar built in BuildMainUI.
			Press(Part(MainGame2DUI.Instance().GetShopBar(), "Explore"), ui.PressInMode);
		});
		Make<BattleUiScript>("BattleUiScript", null, ui =>
		{
			ui.Black.gameObject.AddComponent<Image>();
			// Three dice faces each, every face an Image with the six sprites Dice0 to Dice5.
			ui.ArmyDice = DiceFaces(ui, "ArmyDice");
			ui.EnemyDice = DiceFaces(ui, "EnemyDice");
			RewardBox(ui.WinBox);
			Press(ui.Film_Btn, ui.PressFilmBtn);
			Press(Part(ui.StartBox, "Fight"), ui.StartGame);
			Press(Part(ui.ThrowBox, "Fight"), ui.StartGameII);
			Press(Part(ui.WinBox, "OK"), ui.PressFinishBattle);
		});
	}

	/// <summary>A field the wiring filled with a blank object gets the prefab the editor set (or stays empty).</summary>
	static T Replace<T>(T blank, T prefab) where T : Object
	{
		// The blank goes through Object because a generic T cannot be cast straight to Component;
		// a component's whole object is destroyed, a GameObject itself, at once rather than at the
		// frame's end.
		Object.DestroyImmediate(blank is Component ? ((Component)(Object)blank).gameObject : blank);
		return prefab;
	}

	/// <summary>A control with the Button the scene gives it, calling its handler.</summary>
	static void Press(Component control, UnityEngine.Events.UnityAction handler)
	{
		// Listen also adds the button to the connected set, so a later Connect sweep does not add
		// a second handler.
		Listen(control.gameObject.AddComponent<Button>(), handler);
	}

	/// <summary>
	/// Names run name0 to name(count-1), each made through Make so setup runs before activation; a
	/// count of zero returns an empty list.
	/// </summary>
	static List<T> Children<T>(Component parent, string name, int count, Action<T> setup = null) where T : Component
	{
		var list = new List<T>();
		for (int i = 0; i < count; i++) list.Add(Child(parent, name + i, setup));
		return list;
	}

	static GameObject[] Objects(Transform parent, string name, int count)
	{
		var objects = new GameObject[count];
		for (int i = 0; i < count; i++) objects[i] = Part(parent, name + i).gameObject;
		return objects;
	}

	/// <summary>
	/// Loads path0 to path(count-1); Resources.Load gives null where no sprite exists, and that
	/// slot stays null.
	/// </summary>
	static Sprite[] Pictures(string path, int count)
	{
		var sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites[i] = Resources.Load<Sprite>(path + i);
		return sprites;
	}

	static SpriteChooser[] DiceFaces(Component parent, string name)
	{
		return Children<SpriteChooser>(parent, name, 3, face =>
		{
			face.gameObject.AddComponent<Image>();
			face.item = Pictures("Texture/Battle/Dice", 6);
		}).ToArray();
	}

	static void RewardBox(FinishBox box)
	{
		box.box_pf = Replace(box.box_pf, Template<FinishBoxReward>("FinishBoxReward").gameObject);
	}
}
