// The host's part: the main scene's UI (MainGame2DUI with its boxes and bars) and its row templates.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void BuildMainUI()
	{
		connected.Clear();
		Make<MissionListController>("MissionListController");
		Make<TutorialController>("TutorialController", null, tutorial => tutorial.selectedFloorBox = Drop(tutorial.selectedFloorBox));

		// One row of a resource icon and amount serves every list of goods.
		var resRow = Row<ResTypeAndValueRowObj>("ResTypeAndValueRowObj", r => Call(r.btnClick, r, "ButtonClick", r.btnClick)).gameObject;
		var ui = Make<MainGame2DUI>("Canvas", null, main =>
		{
			main.gameObject.AddComponent<Canvas>();
			main.subObjItem = Template<SubObjItem>("SubObjItem").gameObject;
			main.levelUpObj = Template<LevelUpObj>("LevelUpObj").gameObject;
			main.gameItemController.itemObj = itemTemplate.gameObject;
			main.gameItemController.advGiftBoxObj = advGiftBoxTemplate.gameObject;

			// The top bar: counters of island level, coins and gems, which the reward icons fly to.
			var top = main.actorInforBox;
			top.buyCoinButtonObj = Row<BuyCoinButtonObj>("BuyCoinButtonObj").gameObject;
			var coins = Counter<MainCoinManager>(top, ResourceType.Coins, ResourcLabel.special.MainCoinManger);
			var gems = Counter<MainDiamondManager>(top, ResourceType.Gems, ResourcLabel.special.MainDiamondManager);
			main.iconEmitter.Target = new[] { top.txtLevel.gameObject, coins.tranIcon.gameObject, gems.tranIcon.gameObject };
			main.iconEmitter.Icon_pf = Row<SpriteChooser>("PickItem", icon =>
			{
				icon.gameObject.AddComponent<Image>();
				Make<Text>("Count", icon.transform);
				Make<SelfCountingLabel_Text>("CountUp", icon.transform).gameObject.AddComponent<Text>();
			}).gameObject;

			// The shop: floor tiles, buildings, a building's levels, and removal.
			var shop = main.mainBuildingBox;
			var floors = shop.buyFloorBox;
			floors.buyFloorBoxObj = floors.buyRandomFBObj = Row<BuyFloorBoxObj>("BuyFloorBoxObj").gameObject;
			floors.confirmFloorBoxObj = Drop(floors.confirmFloorBoxObj);
			var buildings = shop.buyBuildingBox;
			buildings.buyBuildingBoxObj = Row<BuyBuildingBoxObj>("BuyBuildingBoxObj", card =>
			{
				card.itemRowObj = resRow;
				Prices(card);
				Call(card.btnBuy, buildings, "ClickBoxObj", card);
				Call(card.btnInfor, card, "ClickButton", card.btnInfor);
				Call(card.btnInforBox, card, "ClickButton", card.btnInforBox);
			}).gameObject;
			buildings.confirmBuildingBoxObj = Drop(buildings.confirmBuildingBoxObj);
			Connect(buildings, "ClickButton", buildings.btnYes, buildings.btnNo);
			var levels = shop.workingBox;
			levels.levelRowObject = Row<LevelFuncationInforRowObj>("LevelFuncationInforRowObj").gameObject;
			levels.resTypeAndValRowObject = levels.resTypeAndValRowObject_size2 = resRow;
			shop.pageBoxs = new List<Transform> { floors.tranSelf, buildings.tranSelf, levels.transform, floors.tranSelf, shop.deleteBuildingBox.tranSelf };
			shop.floorBox = Drop(shop.floorBox);
			Hide(shop.tranSelf, shop.tranSmallDeleteBox, floors.tranConfirmBox, buildings.tranConfirmBox);

			// The storage bar's four slots and its list of goods to choose from.
			var store = main.storeBar;
			store.storeBox = Row<StoreBox2DUI>("StoreBox2DUI").gameObject;
			store.itemObj = resRow;
			store.boxBGs.AddRange(Children<RectTransform>(store.tranMain, "BoxBG", 4));
			store.tranPointX.anchoredPosition3D = new Vector3(-150, 0, 0);
			Hide(store.tranSelectBox);

			// Quests.
			var quests = main.missionList;
			quests.missionBoxObj = Row<MissionBoxObj>("MissionBoxObj", box => Call(box.btnClick, quests, "ClickBoxObj", box)).gameObject;
			quests.missionRowObj = Row<MissionListRowObj>("MissionListRowObj").gameObject;
			quests.selectedMissionBox = Drop(quests.selectedMissionBox);
			Hide(quests.tranPopupMissionBox);

			// House requests: nine slots, and the house card beside them.
			var requests = main.missionRequireListBox;
			Children<MissionRequireBoxObj>(requests.tranRequireTable, "RequireBox", 9);
			requests.SearchRequireBox();
			requests.selectedBox = Drop(requests.selectedBox);
			requests.floorBox = Drop(requests.floorBox);
			Rows(requests.inHouseBox, resRow);
			Hide(requests.tranSelf);

			// A building's pop-up: work, house upgrade, construction.
			var popup = main.popupFuncationBox;
			popup.floorBox = Drop(popup.floorBox);
			popup.workingTimeBox.resRowObject = resRow;
			popup.workingTimeBox.floorBox = Drop(popup.workingTimeBox.floorBox);
			popup.missionUpGradeBox.resRowObject = resRow;
			popup.missionUpGradeBox.floorBox = Drop(popup.missionUpGradeBox.floorBox);
			Rows(popup.missionUpGradeBox.inHouseBox, resRow);
			popup.buildBox.floorBox = Drop(popup.buildBox.floorBox);
			popup.tranWorkingTimeBox = popup.workingTimeBox.tranSelf;
			popup.tranMissionBox = popup.missionUpGradeBox.tranSelf;
			popup.tranBuildBox = popup.buildBox.tranSelf;
			Hide(popup.tranSelf, popup.tranWorkingTimeBox, popup.tranMissionBox, popup.tranBuildBox);

			// The island information window and its rows.
			var infor = main.mainInforBox;
			infor.buildingBoxObj = Row<BuildingBoxObj>("BuildingBoxObj", r => { r.resRowObject = resRow; Connect(r, "ClickButton"); }).gameObject;
			infor.actorBoxObj = Row<ActorBoxObj>("ActorBoxObj", r => Connect(r, "ClickButton")).gameObject;
			infor.storeRowObj = Row<StoreRowObj>("StoreRowObj", r => Connect(r, "ButtonClick")).gameObject;
			infor.technologyLevelRowObj = Row<TechnologyLevelRowObj>("TechnologyLevelRowObj").gameObject;
			infor.technologyBuildingRowObj = Row<TechnologyBuildingRowObj>("TechnologyBuildingRowObj").gameObject;
			Hide(infor.tranSelf);

			// The other boxes.
			main.expandBox.resRowObject = resRow;
			main.expandBox.msgObj = Row<MainFont>("Message").gameObject;
			main.openGiftBox.rowItemObj = main.luckDropBox.rowItemObj = resRow;
			main.touchMessageBox.tilpObj = main.touchMessageBox.tilpItemObj = Row<TilpObj>("TilpObj").gameObject;
			var settings = main.settingBar;
			settings.musicIcons = Sprites("UI/MusicOff", "UI/MusicOn");
			settings.soundIcons = Sprites("UI/SoundOff", "UI/SoundOn");
			settings.musicBar.onValueChanged.AddListener(value => settings.OnChangeMusicVal());
			settings.soundBar.onValueChanged.AddListener(value => settings.OnChangeSoundVal());
			settings.dDLanguage.onValueChanged.AddListener(value => settings.DropDownOnValueChange());
			Hide(main.expandBox.tranSelf, main.reviewBox.tranSelf, main.errorMsgBox.tranSelf, main.levelUpBox.tranSelf, main.rankingBox.tranSelf,
				main.luckDropBox.tranSelf, main.openGiftBox.tranSelf, main.openAdvGiftBox.tranSelf, main.touchMessageBox.tranSelf,
				main.settingBar.tranSoundBox, main.settingBar.tranCloudConfirmBox, top.tranSellList, main.tranMask);

			// The tutorial overlay: a copy of the target under a hit area, the finger, the guide's box.
			var tutorial = main.tutorialUI;
			tutorial.uiObj = Row<TutorialUIObj>("TutorialUIObj", t => Call(t.btnClick, t, "ButtonClick", t.btnClick)).gameObject;
			foreach (GameTutorial2DUI.Anim anim in Enum.GetValues(typeof(GameTutorial2DUI.Anim)))
				if (anim >= 0) tutorial.tranActors.Add(Make<RectTransform>(anim.ToString(), tutorial.tranMsgBox));
			Listen(tutorial.btnWelcome, tutorial.CloseWelcomeBox);
			Listen(tutorial.btnByeBye, tutorial.CloseByeByeBox);
			Hide(tutorial.tranMask, tutorial.tranMask2, tutorial.tranWelcome, tutorial.tranByeBye, tutorial.tranMsgBox, tutorial.tutorialFinger.tranSelf);

			// Every other button calls its box's handler, as the scene's listeners do (a box with both
			// handlers gives its ClickButton ones above, the rest to ButtonClick).
			foreach (var box in main.GetComponentsInChildren<MonoBehaviour>(true))
				foreach (var handler in new[] { "ButtonClick", "ClickButton" })
					Connect(box, handler);
		});
		GameController.gameController.mainWorldObjs.Add(ui.gameObject);
	}

	/// <summary>A row template: the component on an object with a RectTransform, as a UI prefab is.</summary>
	static T Row<T>(string name, Action<T> setup = null) where T : Component
	{
		return Template<T>(name, row =>
		{
			row.gameObject.AddComponent<RectTransform>();
			if (setup != null) setup(row);
		});
	}

	/// <summary>A coin or gem counter of the top bar: the manager, its icon and its label.</summary>
	static T Counter<T>(Component bar, ResourceType type, ResourcLabel.special mode) where T : Component
	{
		var counter = Make<T>(type.ToString(), bar.transform);
		Make<ResourcLabel>("Label", counter.transform, label => { label.thisLabelType = type; label.mode = mode; });
		return counter;
	}

	/// <summary>A building card's four price slots, each an icon and an amount.</summary>
	static void Prices(BuyBuildingBoxObj card)
	{
		for (int i = 0; i < 4; i++)
		{
			var price = Make<RectTransform>("CoinVal" + i, card.transform);
			card.tranCoinVals.Add(price);
			card.imgCoins.Add(Make<Image>("Coin", price));
			card.txtCounts.Add(Make<MainFont>("Count", price));
		}
	}

	static void Rows(InHouseBox2DUI box, GameObject row)
	{
		box.requireItemObj = box.rowItemObj = row;
	}

	static Sprite[] Sprites(params string[] paths)
	{
		return paths.Select(path => Resources.Load<Sprite>(path)).ToArray();
	}

	static void Hide(params Transform[] layers)
	{
		foreach (var layer in layers) layer.gameObject.SetActive(false);
	}

	/// <summary>Removes what the wiring rule put in a field the scene or prefab leaves empty.</summary>
	static T Drop<T>(T junk) where T : Component
	{
		if (junk != null) UnityEngine.Object.DestroyImmediate(junk.gameObject);
		return null;
	}

	static readonly HashSet<Button> connected = new HashSet<Button>();

	/// <summary>Connects the box's buttons (all its Button fields when none are named) to its
	/// handler taking the button, once each.</summary>
	static void Connect(Component box, string handler, params Button[] buttons)
	{
		if (box.GetType().GetMethod(handler, new[] { typeof(Button) }) == null) return;
		if (buttons.Length == 0)
			buttons = box.GetType().GetFields().Where(f => f.FieldType == typeof(Button)).Select(f => (Button)f.GetValue(box)).ToArray();
		foreach (var button in buttons)
			if (button != null && connected.Add(button)) Call(button, box, handler, button);
	}

	static void Listen(Button button, UnityEngine.Events.UnityAction call)
	{
		button.onClick.AddListener(call);
		connected.Add(button);
	}

	/// <summary>A persistent listener, as the editor stores one on a button.</summary>
	static void Call(Button button, UnityEngine.Object target, string method, UnityEngine.Object argument)
	{
		var call = button.gameObject.AddComponent<PersistentCall>();
		call.Set(target, method, argument);
		button.onClick.AddListener(call.Call);
		connected.Add(button);
	}
}

/// <summary>
/// A button's persistent listener: the target, method and object argument the editor stores.
/// Instantiate copies it with the button, so a copied row calls with its own copy as argument.
/// </summary>
public class PersistentCall : MonoBehaviour
{
	UnityEngine.Object target, argument;
	string method;

	public void Set(UnityEngine.Object _target, string _method, UnityEngine.Object _argument)
	{
		target = _target; method = _method; argument = _argument;
	}

	public void Call()
	{
		target.GetType().GetMethod(method, new[] { argument.GetType() }).Invoke(target, new object[] { argument });
	}
}
