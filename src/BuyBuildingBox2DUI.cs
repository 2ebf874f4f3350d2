/*
 * Drives the building shop panel. InitSellListData turns the '|'-separated sell list into
 * filtered, sorted SellListData entries. InitBoxListObjs makes a pool of 50 hidden entry objects,
 * and a coroutine fills that pool from sellDatas for the current tab and island level. Clicking an
 * entry stores its box ID in selectedBoxID, which is used as an index into sellDatas. If the costs
 * can be met, the click also puts the game into building-buying mode. The confirm box's Yes button
 * then runs BuyBuilding, which needs the active floor box to be chosen by then: it checks free
 * workers, reserves them, spends resources, creates the building and saves the profile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

using DataObject;

public class BuyBuildingBox2DUI : MonoBehaviour
{
	public Transform tranSelf;

	[Header("ScrollView")]
	public ScrollRect scrollRect;

	public Transform tranContent;


	/// <summary>
	/// On-sale entries, built, sorted and renumbered by InitSellListData; selectedBoxID indexes
	/// into this list.
	/// </summary>
	[Header("SellList")]

	public List<SellListData> sellDatas;

	/// <summary>
	/// Pool created by InitBoxListObjs; the list coroutine fills it from index 0 upward, one slot
	/// per shown entry, and leaves the rest inactive.
	/// </summary>
	public List<BuyBuildingBoxObj> buildingBoxObjs;

	
	/// <summary>
	/// Tab currently shown; ButtonClick rebuilds the list only when it changes, and a target ID
	/// passed to the coroutine overrides it.
	/// </summary>
	[Header("State")]

	public PageType pageType;


	/// <summary>
	/// Each tab stands for one or two FloorBoxType values, as mapped in IEnumCreateFloorBoxListObj
	/// and BuildingIDToPageType.
	/// </summary>
	public enum PageType
	{
		House,
		Farm,
		Tree,
		Shop,
		Defence
	}


	[Header("ButtonBar")]

	public Button btnHouse;

	public Button btnFarm;

	public Button btnTree;

	public Button btnShop;

	public Button btnDef;

	public Image imgBtnHouse;

	public Image imgBtnFarm;

	public Image imgBtnTree;

	public Image imgBtnShop;

	public Image imgBtnDef;

	public MainFont txtBtnHouse;
	
	public MainFont txtBtnFarm;
	
	public MainFont txtBtnTree;
	
	public MainFont txtBtnShop;
	
	public MainFont txtbtnDef;

	/// <summary>
	/// Per-tab new-building markers; UpdateNewBuildingIcon sets them from MainBuildingBox2DUI, and
	/// DisplayNewBuildingIcon only turns one on.
	/// </summary>
	public Transform tranNewHouseBuilding;
	
	public Transform tranNewFarmBuilding;
	
	public Transform tranNewTreeBuilding;
	
	public Transform tranNewShopBuilding;
	
	public Transform tranNewDefBuilding;


	/// <summary>
	/// Prefab cloned both for the pooled list entries and for the single confirm-box entry.
	/// </summary>
	[Header("BuyBuildingBoxObj")]

	public GameObject buyBuildingBoxObj;


	[Header("ConfirmBox")]

	public Transform tranConfirmBox;
	
	public Transform tranChild;

	public Transform tranFloorBox;

	public Button btnYes;

	public Button btnNo;

	public MainFont txtTitle;

	public MainFont txtBtnYes;

	public MainFont txtBtnNo;

	/// <summary>
	/// Created on the first ShowConfirmBox and reused after that; its button is removed, so it only
	/// displays data.
	/// </summary>
	public BuyBuildingBoxObj confirmBuildingBoxObj;

	/// <summary>
	/// Starts at -1, meaning nothing is picked; ShowConfirmBox, CanBuy, BuyBuilding and NewBuilding
	/// expect a click to have set it first.
	/// </summary>
	public ObscuredInt selectedBoxID = -1;

	
	void Start ()
	{
	}

	/// <summary>
	/// Maps a tab button to its PageType, with House as the fallback for any other button. Only a
	/// real change of tab plays the sound and restarts the list build, so clicking the current tab
	/// again only marks the button as selected.
	/// </summary>
	public void ButtonClick(Button _btn)
	{
		GameManager.Instance().SetSelectedButton(_btn);

		PageType type = PageType.House;

		if(_btn == btnHouse)
		{
			type = PageType.House;
		}
		else if(_btn == btnFarm)
		{
			type = PageType.Farm;
		}
		else if(_btn == btnTree)
		{
			type = PageType.Tree;
		}
		else if(_btn == btnShop)
		{
			type = PageType.Shop;
		}
		else if(_btn == btnDef)
		{
			type = PageType.Defence;
		}

		if(pageType != type)
		{
			SoundController.Instance().PlayButtonSound2();

			pageType = type;

			CreateFloorBoxListObj();
		}
	}

	/// <summary>
	/// If the entry's info box is open, the click only hides it. Otherwise the entry becomes the
	/// selection. When all costs can be met, the game clears the active floor box, enters
	/// BUYING_BUILDING, hides the main building box and the shop button, and holds all floor boxes.
	/// When the costs can't be met, the selection is still stored but nothing else changes.
	/// </summary>
	public void ClickBoxObj(BuyBuildingBoxObj _box)
	{
		SoundController.Instance().PlayButtonSound();

		GameManager.Instance().SetSelectedButton(_box.btnBuy);

		if(_box.IsShowedInforBox())
		{
			_box.HoldInforBox();

			return;
		}

		selectedBoxID = _box.GetBoxID();

		if(CanBuy())
		{
			GameManager.Instance().SetSelectionActiveFloorBox(null);

			GameManager.Instance().SetState(GameManager.State.BUYING_BUILDING);

			MainGame2DUI.Instance().HoldMainBuildingBox();

			MainGame2DUI.Instance().GetShopBar().ShowShopButton(false);

			FloorController.Instance().HoldALLBuildingFloorBox(true);
		}
	
	}


	/// <summary>
	/// Sets the localized texts, then builds the list. A _subValue other than -1 is a building ID:
	/// it switches to that building's tab and shows only that entry.
	/// </summary>
	public void Init(int _subValue = -1)
	{
		txtTitle.SetText(GameText.getInstance().GetMessage(0));
		txtBtnYes.SetText(GameText.getInstance().GetButton(11));
		txtBtnNo.SetText(GameText.getInstance().GetButton(12));

		txtBtnHouse.SetText(GameText.getInstance().GetButton(22));
		txtBtnTree.SetText(GameText.getInstance().GetButton(23));
		txtBtnFarm.SetText(GameText.getInstance().GetButton(24));
		txtBtnShop.SetText(GameText.getInstance().GetButton(25));
		txtbtnDef.SetText(GameText.getInstance().GetButton(26));

		CreateFloorBoxListObj(_subValue);
	}

	/// <summary>
	/// Stops any list build that is still running.
	/// </summary>
	public void Hold()
	{
		StopALLCoroutline();
	}



	/// <summary>
	/// Each piece is parsed with the count kept so far as its index, so entries not on sale leave
	/// no gaps in the numbering. A piece that fails to parse returns false at once and leaves
	/// sellDatas partly filled.
	/// </summary>
	[ContextMenu("InitBuildingSellListData")]
	public bool InitSellListData()
	{
		sellDatas = new List<SellListData>();

		string[] datas = GameData_Building.GetSellList().Split('|');

		for(int i=0; i<datas.Length; i++)
		{
			SellListData cData = new SellListData();

			if(cData.Init(sellDatas.Count, datas[i]))
			{
				if(cData.onSell)
				{
					sellDatas.Add(cData);
				}
			}
			else
			{
				return false;
			}
		}

		sellDatas.Sort((SellListData a, SellListData b)=>
		{
			int sortOder_A = GameData_Building.GetSortOrder((int)a.type);
			int sortOder_B = GameData_Building.GetSortOrder((int)b.type);
			
			// Ties on sort order fall to sortID, then to build level. For example, two entries
			// with equal sort order and sortID but levels 5 and 3 put the level-3 entry first.
			if(sortOder_A - sortOder_B == 0)
			{
				if(a.sortID - b.sortID == 0)
				{
					int level_A = GameData_Building.GetBuildingValue((int)a.type, GameData_Building.BuildingDataEnum.BuildResLevel);
					int level_B = GameData_Building.GetBuildingValue((int)b.type, GameData_Building.BuildingDataEnum.BuildResLevel);						
					
					return level_A - level_B;
				}
				
				return a.sortID - b.sortID;
			}
			
			return sortOder_A - sortOder_B;
		});
		
		// Renumbering after the sort makes each entry's ID equal its position in the sorted list.
		for(int i=0;i<sellDatas.Count;i++)
		{
			sellDatas[i].UpdateID(i);
		}

		return true;
	}

	/// <summary>
	/// Destroys any existing pooled entries, then creates fresh ones. DestroyImmediate is used
	/// outside Play mode because this also runs from the editor context menu. The new clones sit
	/// inactive under tranContent with their local transform reset.
	/// </summary>
	[ContextMenu("InitBoxListObjs")]
	public void InitBoxListObjs()
	{
		if(buildingBoxObjs!=null)
		{
			for(int i=0;i<buildingBoxObjs.Count;i++)
			{
				if(buildingBoxObjs[i] != null)
				{
					if(Application.isPlaying)
					{
						Destroy(buildingBoxObjs[i].gameObject);
					}
					else
					{
						DestroyImmediate(buildingBoxObjs[i].gameObject);
					}
				}
			}

			buildingBoxObjs = new List<BuyBuildingBoxObj>();		
		}

		// The pool size sets how many entries one page can show at once.
		int max = 50;
		
		for(int i=0; i<max; i++)
		{
			GameObject cBuildingBoxObj = Instantiate(buyBuildingBoxObj, Vector3.zero, Quaternion.identity) as GameObject;
			cBuildingBoxObj.name = string.Format("{0}", i);
			cBuildingBoxObj.transform.SetParent( tranContent );
			cBuildingBoxObj.transform.localPosition = Vector3.zero;
			cBuildingBoxObj.transform.localEulerAngles = Vector3.zero;
			cBuildingBoxObj.transform.localScale = Vector3.one;
			cBuildingBoxObj.SetActive(false);
			
			BuyBuildingBoxObj cBox = cBuildingBoxObj.GetComponent<BuyBuildingBoxObj>();
			
			buildingBoxObjs.Add( cBox );
		}		
	}



	/// <summary>
	/// Handle of the running list-build coroutine, kept so a new build or Hold can stop it.
	/// </summary>
	IEnumerator ienumCreatBuildingList;

	/// <summary>
	/// Stops any running build before starting a new one, so two builds never fill the pool at
	/// once.
	/// </summary>
	[ContextMenu("CreateFloorBoxListObj")]
	void CreateFloorBoxListObj(int _targetID = -1)
	{
		StopALLCoroutline();

		ienumCreatBuildingList = IEnumCreateFloorBoxListObj(_targetID);

		StartCoroutine( ienumCreatBuildingList );
	}

	void StopALLCoroutline()
	{
		if(ienumCreatBuildingList != null)
		{
			StopCoroutine(ienumCreatBuildingList);

			ienumCreatBuildingList = null;
		}
	}
	
	/// <summary>
	/// Resets the scroll to the left and hides all entries, then walks sellDatas in sorted order.
	/// It skips entries whose floor box type isn't part of the current tab, that don't match
	/// _targetID when one is given, or whose BuildResLevel is above the island level. Each entry
	/// that passes fills the next pool slot, and RemoveNewBuilding's result sets that slot's new
	/// icon.
	/// </summary>
	IEnumerator IEnumCreateFloorBoxListObj(int _targetID = -1)
	{
		scrollRect.horizontalNormalizedPosition = 0;
		
		CleanFloorBoxList();

		if(_targetID != -1)
		{
			pageType = BuildingIDToPageType(_targetID);
		}
		
		MainBuildingBox2DUI cMainBuildingBox = MainGame2DUI.Instance().GetMainBuildingBox();
		
		int cSelfLevel = StaticHelper.GetIslandLevel();
		
		bool cHadNewBuilding = false;
		
		int cBuildingCount = 0;
		for(int i=0; i<sellDatas.Count; i++)
		{
			FloorBox.FloorBoxType cFloorBoxType = (FloorBox.FloorBoxType) GameData_Building.GetBuildingValue(sellDatas[i].GetBuildingType(), GameData_Building.BuildingDataEnum.FloorBoxType);	
			
			switch(pageType)
			{
			case PageType.House:

					if(cFloorBoxType != FloorBox.FloorBoxType.MAIN)	continue;

				break;
			case PageType.Farm:
				
				if(cFloorBoxType != FloorBox.FloorBoxType.FARM && cFloorBoxType!=FloorBox.FloorBoxType.FOOD)	continue;
				
				break;
			case PageType.Tree:
				
				if(cFloorBoxType != FloorBox.FloorBoxType.TREE)	continue;
				
				break;
			case PageType.Shop:
				
				if(cFloorBoxType != FloorBox.FloorBoxType.SHOP && cFloorBoxType!= FloorBox.FloorBoxType.STORE)	continue;
				
				break;
			case PageType.Defence:
				
				if(cFloorBoxType != FloorBox.FloorBoxType.DEFENCE)	continue;
				
				break;
			}

			// With a target ID, only that one building passes, on the tab that
			// BuildingIDToPageType chose for it.
			if(_targetID != -1)
			{
				if(sellDatas[i].GetType() != _targetID) continue;
			}

			if(cSelfLevel < GameData_Building.GetBuildingValue(sellDatas[i].GetBuildingType(), GameData_Building.BuildingDataEnum.BuildResLevel)) continue;

			BuyBuildingBoxObj cBuildingBoxObj = buildingBoxObjs[cBuildingCount];

			cBuildingBoxObj.gameObject.SetActive(true);

			cBuildingBoxObj.Init( sellDatas[i] );
			
			bool cNewBuilding = cMainBuildingBox.RemoveNewBuilding( (int)sellDatas[i].type);
			
			cBuildingBoxObj.SetNewBuildingIcon(cNewBuilding);
			
			if(cNewBuilding) cHadNewBuilding = true;
			
			cBuildingCount ++;
			
			// Counts 1 to 4 don't wait. Once the fifth entry is placed the count is 5, which is
			// greater than 4, so every entry from the fifth on is followed by a one-frame wait.
			if(cBuildingCount > 4) yield return new WaitForEndOfFrame();
		}
		
		// Refreshes the shared new-building indicators after this page's entries were checked,
		// then shows this tab's marker again if any entry on it was new.
		MainGame2DUI.Instance().UpdateNewBuildingIcon();
		
		if(cHadNewBuilding)
		{
			DisplayNewBuildingIcon(pageType);
		}

		yield return null;
	}


	/// <summary>
	/// Logs each entry's building data on its own line; it can be run from the context menu.
	/// </summary>
	[ContextMenu("PrintSellData")]
	public void PrintSellData()
	{
		StringBuilder cStringBuilder = new StringBuilder(string.Empty);

		for(int i=0 ; i<sellDatas.Count; i++)
		{
			cStringBuilder.Append( sellDatas[i].GetString_BuildingData() );
			cStringBuilder.Append( "\r\n" );
		}

		Debug.Log( cStringBuilder.ToString() );
	}

	/// <summary>
	/// Only deactivates pooled entries, so the same objects can be filled again.
	/// </summary>
	void CleanFloorBoxList()
	{
		if(buildingBoxObjs != null)
		{
			for(int i=0 ; i < buildingBoxObjs.Count; i++)
			{
				buildingBoxObjs[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Reverses the tab filter: FOOD and FARM map to Farm, STORE and SHOP map to Shop, and any type
	/// not listed falls back to House.
	/// </summary>
	PageType BuildingIDToPageType(int _buildingID)
	{
		FloorBox.FloorBoxType cType = (FloorBox.FloorBoxType) GameData_Building.GetBuildingValue ((Building.BuildingType)_buildingID, GameData_Building.BuildingDataEnum.FloorBoxType);
	
		switch(cType)
		{
		case FloorBox.FloorBoxType.MAIN:
		return PageType.House;

		case FloorBox.FloorBoxType.FOOD:
		case FloorBox.FloorBoxType.FARM:
			return PageType.Farm;

		case FloorBox.FloorBoxType.TREE:
			return PageType.Tree;
			
		case FloorBox.FloorBoxType.STORE:
		case FloorBox.FloorBoxType.SHOP:
			return PageType.Shop;

		case FloorBox.FloorBoxType.DEFENCE:
			return PageType.Defence;
		}

		return PageType.House;
	}






	/// <summary>
	/// Yes closes the box and leaves shop state only when BuyBuilding succeeds, so a failed
	/// purchase keeps the confirm box open. No always closes the box and leaves shop state.
	/// </summary>
	public void ClickButton(Button _btn)
	{
		SoundController.Instance().PlayButtonSound();

		GameManager.Instance().SetSelectedButton(_btn);

		if(_btn == btnYes)
		{
			if(BuyBuilding())
			{
				CloseConfirmBox();

				MainGame2DUI.Instance().GetShopBar().ExitShopState();

				SoundController.Instance().PlaySoundWithClip( SoundController.ClipIndex.Build, true);
			}
		}
		else if(_btn == btnNo)
		{
			CloseConfirmBox();

			MainGame2DUI.Instance().GetShopBar().ExitShopState();
		}
	}

	public bool IsShow()
	{
		return tranSelf.gameObject.activeSelf;
	}

	public bool IsShowConfirmBox()
	{
		return tranConfirmBox.gameObject.activeSelf;
	}



	/// <summary>
	/// Shows the entry at selectedBoxID.
	/// </summary>
	public void ShowConfirmBox()
	{
		ShowConfirmBox ( sellDatas[selectedBoxID] );
	}


	/// <summary>
	/// The first call clones the prefab under tranFloorBox; later calls only re-Init it with new
	/// data.
	/// </summary>
	public void ShowConfirmBox(SellListData _data)
	{
		if(confirmBuildingBoxObj == null)
		{
			GameObject boxObj = Instantiate(buyBuildingBoxObj, Vector3.zero, Quaternion.identity) as GameObject;
			boxObj.name = string.Format("ConfirmFloorBoxObj");
			boxObj.transform.SetParent( tranFloorBox );
			boxObj.transform.localPosition = Vector3.zero;
			boxObj.transform.localEulerAngles = Vector3.zero;
			boxObj.transform.localScale = Vector3.one;
			boxObj.SetActive(true);
		
			confirmBuildingBoxObj = boxObj.GetComponent<BuyBuildingBoxObj>();
			confirmBuildingBoxObj.RemoveButton();
		}
		
		confirmBuildingBoxObj.Init(_data);
		
		tranConfirmBox.gameObject.SetActive(true);

		PlayConfirmBoxAnimation();
	}

	public void CloseConfirmBox()
	{
		tranConfirmBox.gameObject.SetActive(false);	
	}

	/// <summary>
	/// Slides tranChild in from x = -300 to 0 over 0.2 s; the completion callback sets the exact
	/// end position.
	/// </summary>
	public void PlayConfirmBoxAnimation()
	{
		tranChild.localPosition = new Vector3(-300f,0,0);

		LeanTween.moveLocal(tranChild.gameObject, new Vector3(0,0,0), 0.2f).setOnComplete(()=>
		{
			tranChild.transform.localPosition = new Vector3(0,0,0);
		});
	}

	/// <summary>
	/// Both getters return the Yes button.
	/// </summary>
	public Button GetConfirmBoxMainButton()
	{
		return btnYes;
	}

	public Button GetMainButton()
	{
		return btnYes;
	}

	//檢查可不可以購買
	public bool CanBuy()
	{
		// Checks all four cost slots; the entry is buyable only when every slot passes.
		bool[] cCanBuy = new bool[4];
		
		cCanBuy[0] = CheckResTypeCount( (int)sellDatas[selectedBoxID].resType1, (int)sellDatas[selectedBoxID].count1);
		cCanBuy[1] = CheckResTypeCount( (int)sellDatas[selectedBoxID].resType2, (int)sellDatas[selectedBoxID].count2);
		cCanBuy[2] = CheckResTypeCount( (int)sellDatas[selectedBoxID].resType3, (int)sellDatas[selectedBoxID].count3);
		cCanBuy[3] = CheckResTypeCount( (int)sellDatas[selectedBoxID].resType4, (int)sellDatas[selectedBoxID].count4);
		
		return 	cCanBuy[0] && cCanBuy[1] && cCanBuy[2] && cCanBuy[3];
	}
	
	/// <summary>
	/// A type of -1 marks an unused cost slot and always passes.
	/// </summary>
	public bool CheckResTypeCount(int _type, int _count)
	{
		if(_type == -1)
		{
			return true;
		}
		else
		{
			return StaticHelper.IsRescoureTypeCountMoreThat(_type, _count);
		}
	}
	

	
	//購買建築物
	public bool BuyBuilding()
	{
		// Costs are checked again when the purchase is confirmed, not only when the entry was
		// clicked.
		if(CanBuy() == false)
		{
			return false;
		}

		Building.BuildingType cType = sellDatas[selectedBoxID].GetBuildingType();

		FloorBox cFloorBox = GameManager.Instance().GetSelectionActiveFloorBox();

		int cBuildSecond = GameData_Building.GetBuildingValue(cType, GameData_Building.BuildingDataEnum.BuildTime);

		// cEndTime is used only in the closing log line.
		long cEndTime = MonkeyTimer.NextTimeYMDHMSLong(cBuildSecond);

		int cFreeActorCount = ActorController.Instance().GetFreeActorCount();

		int cBuildWorkerCount = GameData_Building.GetBuildingValue(cType, GameData_Building.BuildingDataEnum.BuildWorkerCount);

		// For example, a building needing 3 workers with 2 free shows "…: <color=red>2</color>/3"
		// with the max-people icon and returns false before anything is reserved.
		if(cFreeActorCount < cBuildWorkerCount)
		{
			string errorMsg = string.Format("{0} : <color=red>{1}</color>/{2}", GameText.getInstance().GetOther(6), cFreeActorCount, cBuildWorkerCount);

			Sprite icon =  IconLoader.GetResourceTypeIcon_Big( ResourceType.MaxPeople );
			
			ShowErrorBox(errorMsg, icon);

			return false;
		}

		// Work data is set on the floor box before workers are called, and deleted again if
		// CallActorWorkInBuilding returns null, so a failed call spends no resources.
		cFloorBox.InitWorkingData(true, cBuildSecond, cBuildWorkerCount, ActorWorker.WorkingType.Build_Building);

		List<ActorObject> cList = ActorController.Instance().CallActorWorkInBuilding(cFloorBox, cBuildWorkerCount, true, false);

		if(cList == null)
		{
			cFloorBox.DeleteWorkData();

			Debug.Log("Delete Work Space...");

			return false;
		}

		// Resources are spent only once the workers are secured.
		StaticHelper.UseResourceType( (int)sellDatas[selectedBoxID].resType1, (int)sellDatas[selectedBoxID].count1);

		StaticHelper.UseResourceType( (int)sellDatas[selectedBoxID].resType2, (int)sellDatas[selectedBoxID].count2);

		StaticHelper.UseResourceType( (int)sellDatas[selectedBoxID].resType3, (int)sellDatas[selectedBoxID].count3);

		StaticHelper.UseResourceType( (int)sellDatas[selectedBoxID].resType4, (int)sellDatas[selectedBoxID].count4);

		// The building record is created before the profile is saved locally.
		NewBuilding();

		StaticHelper.SaveUserProfile_Locally(true);

		UnityAnalyticsManager.UserBuyDataEvent( ((Building.BuildingType)cType).ToString() );

		// Workers are sent to the floor box after the building exists, then
		// StartWaitFullWorkerToBuild is called on the floor box.
		for(int i=0; i<cList.Count; i++)
		{
			cList[i].MoveTo(cFloorBox, true, true, -1);
		}

		cFloorBox.StartWaitFullWorkerToBuild();

		MainGame2DUI.Instance().UpdateALLStoreUICountValue();

		StaticHelper.DebugLog( string.Format("New Building In Floor({0}), Start Time : {1},  Build Time : {2}, End Time : {3}",cFloorBox.GetID(), MonkeyTimer.GetTimeFormatYMDHMS(), cBuildSecond, cEndTime));		
		
		return true;
	}

	/// <summary>
	/// Creates the user record for the selected type on the active floor box and initialises the
	/// floor box with it. A MAIN-type building also adds AddActor new actors of ActorID, unless
	/// BuildMaxCount is positive and already reached; a max of 0 or less means no cap. For example,
	/// a max of 3 with 3 already counted adds none.
	/// </summary>
	public void NewBuilding()
	{
		FloorBox cFloorBox = GameManager.Instance().GetSelectionActiveFloorBox();

		UserFloorBox cUserFloorBox = StaticHelper.NewBuilding( cFloorBox.GetID(),  sellDatas[selectedBoxID].GetBuildingType(), true);

		long cEndBuildTime = cUserFloorBox.getEndBuildTime();

		Building.BuildingType needType = sellDatas[selectedBoxID].GetBuildingType();

		cFloorBox.InitBuilding(needType, cUserFloorBox, false);		
	
		int cBuildingID = (int)cUserFloorBox.getBuildingID();	
		
		FloorBox.FloorBoxType cFloorBoxType = (FloorBox.FloorBoxType) GameData_Building.GetBuildingValue(cBuildingID, GameData_Building.BuildingDataEnum.FloorBoxType);
		
		if(cFloorBoxType == FloorBox.FloorBoxType.MAIN)
		{
			bool cCanAddActor = true;
			
			int cMaxCount =  GameData_Building.GetBuildingValue(needType,  GameData_Building.BuildingDataEnum.BuildMaxCount);
			
			if(cMaxCount > 0)
			{
				int cCurrCount = StaticHelper.GetCountOfActorBuildIn(needType);

				if(cCurrCount >= cMaxCount)
				{
					cCanAddActor = false;
				}
			}

			if(cCanAddActor)
			{
				int cAddActorCount = GameData_Building.GetBuildingValue(cBuildingID, GameData_Building.BuildingDataEnum.AddActor);

				int cActorID = GameData_Building.GetBuildingValue(cBuildingID, GameData_Building.BuildingDataEnum.ActorID);

				for(int i=0;i<cAddActorCount;i++)
				{
					ActorController.Instance().NewActor( cActorID, cFloorBox, needType);
				}
			}
		}

		FloorController.Instance().NewedFloorBox();
	}

	public void ShowErrorBox(string _msg, Sprite _sprite = null)
	{
		MainGame2DUI.Instance().ShowErrorMsgBox(_msg, _sprite, null, null);
	}
	


	
	/// <summary>
	/// Acts only while the panel is shown, and redraws only active entries that aren't
	/// count-locked. A _resType of -1 redraws them all; any other value redraws only the entries
	/// that use that resource.
	/// </summary>
	public void UpdateUIValue(int _resType)
	{
		if(IsShow())
		{
			if(buildingBoxObjs != null)
			{
				for(int i=0;i<buildingBoxObjs.Count; i++)
				{
					if(buildingBoxObjs[i].gameObject.activeSelf && !buildingBoxObjs[i].IsLockCount() )
					{
						if(_resType == -1 || buildingBoxObjs[i].HadResType(_resType))
						{
							buildingBoxObjs[i].InitBoxUI(false);
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// Sets each marker from MainBuildingBox2DUI, so this can also hide markers, unlike
	/// DisplayNewBuildingIcon.
	/// </summary>
	public void UpdateNewBuildingIcon()
	{
		MainBuildingBox2DUI cMainBuildingBox = MainGame2DUI.Instance().GetMainBuildingBox();
		
		tranNewHouseBuilding.gameObject.SetActive	( cMainBuildingBox.HadNewBuildingWith( PageType.House  )  );
		tranNewFarmBuilding.gameObject.SetActive	( cMainBuildingBox.HadNewBuildingWith( PageType.Farm   )  );
		tranNewTreeBuilding.gameObject.SetActive	( cMainBuildingBox.HadNewBuildingWith( PageType.Tree   )  );
		tranNewShopBuilding.gameObject.SetActive	( cMainBuildingBox.HadNewBuildingWith( PageType.Shop   )  );
		tranNewDefBuilding.gameObject.SetActive		( cMainBuildingBox.HadNewBuildingWith( PageType.Defence)  );
	}


	public void DisplayNewBuildingIcon(PageType _pageType)
	{
		switch(_pageType)
		{
		case PageType.House:
			
			tranNewHouseBuilding.gameObject.SetActive(true);
			
			break;
		case PageType.Farm:
			
			tranNewFarmBuilding.gameObject.SetActive(true);
			
			break;
		case PageType.Tree:
			
			tranNewTreeBuilding.gameObject.SetActive(true);
			
			break;
		case PageType.Shop:
			
			tranNewShopBuilding.gameObject.SetActive(true);
			
			break;
		case PageType.Defence:
			
			tranNewDefBuilding.gameObject.SetActive(true);
			
			break;
		}
	}

	/// <summary>
	/// Returns pool slot 0 even if it is inactive, or null when the pool is empty.
	/// </summary>
	public BuyBuildingBoxObj GetFirstBuildingBox()
	{
		if(buildingBoxObjs !=null && buildingBoxObjs.Count>0)
		{
			return buildingBoxObjs[0];
		}
		
		return null;
	}

	/// <summary>
	/// Returns the pool size, not the number of entries currently shown.
	/// </summary>
	public int GetBuildingListCount()
	{
		if(buildingBoxObjs != null)
		{
			return buildingBoxObjs.Count;
		}

		return 0;
	}
}
