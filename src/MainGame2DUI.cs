using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Root of the main screen's canvas: it holds the bars and boxes the scene sets, hands them out,
/// closes and refreshes them as a group, and spawns the reward, level-up and pick-up effects.
/// </summary>
public class MainGame2DUI : MonoBehaviour
{
	public static MainGame2DUI mainGame2DUI = null;

	[Header("Bar")]
	public ShopBar2DUI shopBar;
	public StoreBar2DUI storeBar;
	public SettingBar2DUI settingBar;
	public MissionList2DUI missionList;
	public ActorInforBox2DUI actorInforBox;

	[Header("Box")]
	public MainBuildingBox2DUI mainBuildingBox;
	public MissionRequireListBox2DUI missionRequireListBox;
	public PopupFuncationBox popupFuncationBox;
	public ExpandBox2DUI expandBox;
	public MainInforBox2DUI mainInforBox;
	public ReviewBox2DUI reviewBox;
	public ErrorMsgBox2DUI errorMsgBox;
	public LevelUpBox2DUI levelUpBox;
	public RankingBox2DUI rankingBox;
	public LuckDropBox2DUI luckDropBox;
	public OpenGiftBox2DUI openGiftBox;
	public OpenAdvGiftBox2DUI openAdvGiftBox;
	public TouchMessageBox touchMessageBox;
	public GameTutorial2DUI tutorialUI;

	[Header("Effect")]
	public IconEmitter2DUI iconEmitter;
	public GameItemController gameItemController;
	public GameObject subObjItem;		// SubObjItem
	public GameObject levelUpObj;		// LevelUpObj

	[Header("Mask")]
	public Transform tranMask;

	[Header("State")]
	public bool debugMod = false;
	public GameFont gameFont = new GameFont();

	void Awake()
	{
		mainGame2DUI = this;
	}

	public static MainGame2DUI Instance()
	{
		return mainGame2DUI;
	}

	/// <summary>
	/// Fills every box's texts and lists once the island is built, and again after a language
	/// change. The sell lists and the pooled shop cards are built once, as their context menus
	/// would have stored them.
	/// </summary>
	public void Init()
	{
		BuyBuildingBox2DUI buyBuildingBox = mainBuildingBox.GetBuyBuildingBox();
		if(buyBuildingBox.sellDatas == null || buyBuildingBox.sellDatas.Count == 0)
		{
			buyBuildingBox.InitSellListData();
		}
		if(buyBuildingBox.buildingBoxObjs == null || buyBuildingBox.buildingBoxObjs.Count == 0)
		{
			buyBuildingBox.buildingBoxObjs = new System.Collections.Generic.List<BuyBuildingBoxObj>();
			buyBuildingBox.InitBoxListObjs();
		}
		BuyFloorBox2DUI buyFloorBox = mainBuildingBox.GetBuyFloorBox();
		if(buyFloorBox.sellDatas == null || buyFloorBox.sellDatas.Count == 0)
		{
			buyFloorBox.InitSellListData();
		}

		shopBar.Init();
		mainBuildingBox.Init();
		settingBar.Init();
		missionRequireListBox.Init();
		expandBox.Init();
		reviewBox.Init();
		storeBar.Init();
		missionList.Init();
		tutorialUI.Init();
		openGiftBox.Init();
		openAdvGiftBox.Init();
		touchMessageBox.Init();
		iconEmitter.Init();
		mainInforBox.Init();
		actorInforBox.Init();
	}

	#region Get
	public ShopBar2DUI GetShopBar()
	{
		return shopBar;
	}

	public MainBuildingBox2DUI GetMainBuildingBox()
	{
		return mainBuildingBox;
	}

	public GameTutorial2DUI GetTutorialUI()
	{
		return tutorialUI;
	}

	public MissionList2DUI GetMissionBar()
	{
		return missionList;
	}

	public PopupFuncationBox GetPopupFuncationBox()
	{
		return popupFuncationBox;
	}

	public ExpandBox2DUI GetExpandBox()
	{
		return expandBox;
	}

	public MainInforBox2DUI GetMainInforBox()
	{
		return mainInforBox;
	}

	public ActorInforBox2DUI GetActorInforBox()
	{
		return actorInforBox;
	}

	public GameFont GetGameFont()
	{
		return gameFont;
	}
	#endregion

	#region Show
	public void ShowMainBuildingBox()
	{
		mainBuildingBox.Show(true, MainBuildingBox2DUI.PageType.NULL_BUILDING_BOX, MainBuildingBox2DUI.PageState.BUILDING);
	}

	/// <summary>
	/// Opens the shop on the selected building's plot: the edit page, or the upgrade page.
	/// </summary>
	public void ShowMainBuildingBox_HadBuidlingFloor(bool _edit)
	{
		mainBuildingBox.Show(true, MainBuildingBox2DUI.PageType.HAD_BUILDING_BOX,
			_edit ? MainBuildingBox2DUI.PageState.EDIT : MainBuildingBox2DUI.PageState.UPGRADE,
			GameManager.Instance().GetSelectionActiveFloorBox());
	}

	public void ShowMainBuildingBox_WithBuidlingID(int _buildingID)
	{
		mainBuildingBox.ShowBuildingPageWithBuildingID(_buildingID);
	}

	public void ShowMainInforBox(MainInforBox2DUI.PageState _page)
	{
		mainInforBox.Show(true, _page);
	}

	/// <summary>
	/// The three pop-ups of a tapped building: the selected plot fills the pop-up first. False
	/// skips the double-tap filter (the tutorial opens them from code).
	/// </summary>
	public void ShowFuncationBox_WorkingBox(bool _checkDoubleClick)
	{
		popupFuncationBox.Init(GameManager.Instance().GetSelectionActiveFloorBox());
		popupFuncationBox.ShowWorkingTimeBox(true, _checkDoubleClick);
	}

	public void ShowFuncationBox_MissionBox(bool _checkDoubleClick)
	{
		popupFuncationBox.Init(GameManager.Instance().GetSelectionActiveFloorBox());
		popupFuncationBox.ShowMissionBox(true, _checkDoubleClick);
	}

	public void ShowFuncationBox_BuildBox(bool _checkDoubleClick)
	{
		popupFuncationBox.Init(GameManager.Instance().GetSelectionActiveFloorBox());
		popupFuncationBox.ShowBuildBox(true, _checkDoubleClick);
	}

	public void ShowExpandBox(bool _show)
	{
		expandBox.Show(_show);
	}

	public void ShowMissionRequireListBox(bool _show)
	{
		missionRequireListBox.Show(_show);
	}

	public void ShowStorageBar()
	{
		storeBar.ShowStorageBar();
	}

	public void ShowSettingBox(bool _show)
	{
		settingBar.ShowSoundBox(_show);
	}

	public void ShowReviewBox()
	{
		reviewBox.Init();
		reviewBox.Show(true);
	}

	public void ShowRankingBox()
	{
		rankingBox.Show(true);
	}

	public void ShowLevelUpBox(bool _show)
	{
		levelUpBox.Show(_show);
	}

	public void ShowLuckDropBox(bool _show, FloorBox _floorBox)
	{
		luckDropBox.Show(_show, _floorBox);
	}

	public void ShowErrorMsgBox(string _msg, Sprite _sprite = null, string _title = null, System.Action _yes = null, System.Action _no = null)
	{
		errorMsgBox.Show(_msg, _sprite, _title, _yes, _no);
	}

	public void ShowTouchMsgBox(bool _show, string _msg, Sprite _sprite)
	{
		touchMessageBox.Show(_show, _msg, _sprite);
	}

	/// <summary>
	/// A full-screen blocker while a cloud save or load runs; the camera ignores touches under it.
	/// </summary>
	public void ShowMask(bool _show)
	{
		tranMask.gameObject.SetActive(_show);
	}

	public bool IsShowMask()
	{
		return tranMask.gameObject.activeSelf;
	}

	public void OpenDebugMod(bool _open)
	{
		debugMod = _open;
	}

	public bool IsDebugMod()
	{
		return debugMod;
	}
	#endregion

	#region Hold
	/// <summary>
	/// Closes every open box at once. False keeps the quest pop-up open, so a quest completed
	/// while an arrow target is being picked stays on screen.
	/// </summary>
	public void HoldALL(bool _holdMissionBox = true)
	{
		popupFuncationBox.CallHoldFuncationBox();
		storeBar.CallHoldSelectBox();
		touchMessageBox.CallHold();
		if(_holdMissionBox)
		{
			missionList.CallHoldMissionBox();
		}
		if(missionRequireListBox.IsShow())
		{
			missionRequireListBox.Hold();
		}
		if(mainBuildingBox.IsShow())
		{
			mainBuildingBox.Hold();
		}
		if(settingBar.IsShowSoundBox())
		{
			settingBar.HoldSoundBox();
		}
		if(expandBox.IsShow())
		{
			expandBox.Hold();
		}
		if(reviewBox.IsShow())
		{
			reviewBox.Hold();
		}
		mainInforBox.Hold();
		rankingBox.Hold();
		luckDropBox.Hold();
		actorInforBox.HoldSellList();
	}

	public void HoldFuncationBox()
	{
		popupFuncationBox.HoldFuncationBox();
	}

	public void HoldMainBuildingBox()
	{
		if(mainBuildingBox.IsShow())
		{
			mainBuildingBox.Show(false);
		}
	}

	public void HoldMainInforBox()
	{
		mainInforBox.Hold();
	}

	public void HoldMissionListBox()
	{
		missionList.CallHoldMissionBox();
	}

	public void HoldSelectStoreBox()
	{
		storeBar.CallHoldSelectBox();
	}

	public void HoldCoinGoldBar()
	{
		actorInforBox.HoldSellList();
	}
	#endregion

	#region Update
	/// <summary>
	/// Refreshes every count that shows held goods: the storage slots, the storage total and the
	/// prices on the open shop cards and building pop-up, and the rows of the island window's open
	/// storage page.
	/// </summary>
	public void UpdateALLStoreUICountValue(bool _anim = false)
	{
		if(storeBar.storeBoxs != null)
		{
			storeBar.UpdateStoreCountValue();
		}
		if(mainInforBox.IsShow() && mainInforBox.pageState == MainInforBox2DUI.PageState.STORAGE)
		{
			mainInforBox.OpenPage(MainInforBox2DUI.PageState.STORAGE);
		}
		actorInforBox.GetStorageInforBox().UpdateStorageBox(_anim);
		popupFuncationBox.UpdateBuildingUIValue(-1);
		mainBuildingBox.UpdateBuildingUIValue(-1);
	}

	public void UpdateActorInforBox(bool _anim = false)
	{
		actorInforBox.UpdateInforBox(_anim);
		mainInforBox.showActorInfor.UpdateIslandInforValue();
	}

	public void UpdateActorInforBox_People(bool _anim)
	{
		actorInforBox.UpdatePeople(_anim);
	}

	public void UpdateSubInforBox(bool _anim)
	{
		actorInforBox.subInforBar.UpdateSubValue(_anim);
	}

	public void UpdateStorageBox(bool _anim)
	{
		actorInforBox.GetStorageInforBox().UpdateStorageBox(_anim);
	}

	public void UpdateMissionBar()
	{
		missionList.UpdateMissionBar();
	}

	/// <summary>
	/// Recounts the due house requests; the shop bar badge shows how many can be handed in.
	/// </summary>
	public void UpdateMissionRequireList(bool _updateUI = false)
	{
		int canSubmitCount = missionRequireListBox.UpdateMissionRequireList(_updateUI, false);
		shopBar.UpdateRequireListIcon(canSubmitCount);
	}

	public void UpdateNewBuildingIcon()
	{
		shopBar.UpdateNewBuildingIcon();
		mainBuildingBox.UpdateNewBuildingIcon();
		mainBuildingBox.GetBuyBuildingBox().UpdateNewBuildingIcon();
	}
	#endregion

	#region Effect
	/// <summary>
	/// Flies reward icons from _from to the counter of the resource (or to _target); the emitter
	/// credits the reward itself. _fromUI tells a canvas source from a world one.
	/// </summary>
	public void PlayResourceTypeEmitter(int _resType, long _count, Transform _from, Transform _target = null, bool _fromUI = false)
	{
		if(_target == null)
		{
			switch((ResourceType)StaticHelper.GetResourceType(_resType))
			{
				case ResourceType.Coins:
					_target = iconEmitter.Target[1].transform;
					break;
				case ResourceType.Gems:
					_target = iconEmitter.Target[2].transform;
					break;
				case ResourceType.Star:
				case ResourceType.IslandExp:
					_target = iconEmitter.Target[0].transform;
					break;
				case ResourceType.Civil:
					_target = actorInforBox.subInforBar.GetCivilCenterPoint();
					break;
				case ResourceType.Defence:
					_target = actorInforBox.subInforBar.GetDefCenterPoint();
					break;
				default:
					_target = actorInforBox.GetStorageInforBox().GetCenterPoint();
					break;
			}
		}

		// One icon per unit, at most five; each shows its share of the amount.
		int number = Mathf.Clamp((int)_count, 1, 5);
		if(_fromUI)
		{
			iconEmitter.Edmit_Item_2D(_from.gameObject, (double)_count, number, _target.gameObject, _resType, 0.4f, 0.1f);
		}
		else
		{
			iconEmitter.Edmit_Item(_from.gameObject, (double)_count, number, _target.gameObject, _resType, 0.4f, 0.1f);
		}
	}

	public void DeleteIcoALLEmitter()
	{
		iconEmitter.DeleteALL();
	}

	public void AddTilpBox(Transform _point, string _msg)
	{
		touchMessageBox.AddTilpBox(_point, _msg);
	}

	public void AddTilpItemBox(Transform _point, string _msg, int _resType)
	{
		touchMessageBox.AddTilpItemBox(_point, _msg, _resType);
	}

	/// <summary>
	/// Shows "-N" (or "+N") of the goods over the plot; _delay staggers several of them.
	/// </summary>
	public void AddSubObjInScreen(FloorBox _floorBox, int _resType, long _count, bool _add, float _delay)
	{
		GameObject obj = Instantiate(subObjItem, Vector3.zero, Quaternion.identity) as GameObject;
		obj.transform.name = string.Format("{0}", "_SubObjItem");
		obj.transform.SetParent(gameItemController.transform);
		obj.SetActive(true);
		obj.GetComponent<SubObjItem>().Init(_floorBox.GetSitPoint(), _resType, _count, _add, _delay);
	}

	public void AddSubObjInScreen(FloorBox _floorBox, int _resType, long _count, float _delay)
	{
		AddSubObjInScreen(_floorBox, _resType, _count, false, _delay);
	}

	/// <summary>
	/// Puts a pick-up of goods the building already holds on the plot; _jump drops it out of
	/// the building.
	/// </summary>
	public void AddItemObjInScreen(FloorBox _floorBox, int _resType, long _count, bool _jump = false)
	{
		gameItemController.AddItemObj(null, _floorBox, _resType, _count, _jump);
	}

	public void AddItemObjInScreen(Transform _from, FloorBox _floorBox, int _resType, long _count, bool _jump)
	{
		gameItemController.AddItemObj(_from, _floorBox, _resType, _count, _jump);
	}

	public void AddAdvGiftBoxObjInScreen(FloorBox _floorBox, int _itemID, int _count, bool _jump)
	{
		gameItemController.AddAdvGiftBoxObj(_floorBox, _itemID, _count, _jump);
	}

	/// <summary>
	/// The building's level-up sign over its plot; -1 reads the plot's current level.
	/// </summary>
	public void AddLevelUpObjInScreen(FloorBox _floorBox, int _level = -1)
	{
		GameObject obj = Instantiate(levelUpObj, Vector3.zero, Quaternion.identity) as GameObject;
		obj.transform.name = string.Format("{0}", "_LevelUpObj");
		obj.transform.SetParent(gameItemController.transform);
		obj.SetActive(true);
		obj.GetComponent<LevelUpObj>().Init(_floorBox.GetSitPoint(), (_level == -1) ? _floorBox.GetLevel() : _level);
	}
	#endregion
}
