/*
 * Shows a detail panel for the floor box selected in the main building box: current-level output,
 * a work timer with its start cost, and next-level output with the upgrade cost. Init fetches the
 * selected floor box; each Init*Box then destroys the rows it created earlier, instantiates row
 * prefabs under its layer transform and tracks them in a list for the next cleanup. The work timer
 * is a coroutine held in ienumWorkTimer with a WAIT/RUNNING/FINISH state; the get-item button
 * starts it only from WAIT or FINISH, and Exit stops it. floorBox must be set by Init before any
 * row builder runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public class WorkingBox2DUI : MonoBehaviour
{
	[Header("UI")]
	public Image imgBG;

	[Header("ScrollView")]
	public ScrollRect scrollRect;
	public Transform tranContent;

	[Header("LevelBox")]
	public Transform	tranLevelBox;
	public MainFont		txtLevel;
	public Transform	tranLevelLayer;
	public List<LevelFuncationInforRowObj> levelRowObjs;	// 條列名單

	[Header("TimerBox")]
	public Transform 	tranTimerBox;
	public Image		imgWorkBar;
	public MainFont 	txtWorkTime;
	public MainFont 	txtWorkPercent;
	public MainFont 	txtGetItem;
	public Transform	tranGetItemLayer;
	public Button	 	btnGetItem;
	/// <summary>
	/// WAIT until started, RUNNING while the coroutine ticks, FINISH once the bar is full;
	/// InitTimerBox resets it to WAIT.
	/// </summary>
	public TimerState 	workTimerState = TimerState.WAIT;

	public List<ResTypeAndValueRowObj> getItemRowObjs;	// 條列名單

	[Header("ActorBox")]
	public Transform	tranActorBox;
	public MainFont		txtActor;

	[Header("NextLevelBox")]
	public Transform	tranNextLevelBox;
	public MainFont		txtNExtLevel;
	public Transform	tranNextLevelLayer;
	public List<LevelFuncationInforRowObj> nextLevelRowObjs;	// 條列名單

	[Space(5f)]
	public MainFont txtUpgrade;
	public Transform tranUpgradeLayer;
	public Transform tranUpgradeTail;

	public List<ResTypeAndValueRowObj> upgradeRowObjs;	// 條列名單

	[Header("State")]
	public PageType pageType;
	/// <summary>
	/// Set by Init; every row builder reads building type and data from it, so Init has to run
	/// first.
	/// </summary>
	private FloorBox floorBox;

	public enum PageType{
		NULL,
		HOUSE,
		STORE,
		EDIT,
		UPGRADE,
	}

	[Header("RowObject")]
	public GameObject levelRowObject;
	public GameObject resTypeAndValRowObject;
	public GameObject resTypeAndValRowObject_size2;

	/// <summary>
	/// Handle of the running timer coroutine, or null when none is running; StopWorkTimer uses it
	/// to stop the coroutine.
	/// </summary>
	private IEnumerator ienumWorkTimer;
	/// <summary>
	/// Start and end are kept in the timer's packed date-time long form; the bar fraction is
	/// derived from them on each tick.
	/// </summary>
	private long workStartTime;
	private long workEndTime;
	
	public enum TimerState{
		WAIT,
		RUNNING,
		FINISH,
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>所有按鈕點選操作</summary>
	public void ButtonClick(Button _btn)
	{
		GameManager.Instance().SetSelectedButton(_btn);
		SoundController.Instance().PlayButtonSound();	// 音效

		if(_btn == btnGetItem)
		{
			// A click while RUNNING is ignored so the timer is not restarted mid-run; FINISH
			// starts a new run.
			switch(workTimerState)
			{
			case TimerState.WAIT:
				StartWorkTimer();
				break;
			case TimerState.RUNNING:
				break;
			case TimerState.FINISH:
				StartWorkTimer();
				break;
			}
		}
	}
	
	/// <summary>init display</summary>
	public void Init()
	{	
		// The labels use levels 1 and 2, matching the levels passed to AddInforRow by InitLevelBox
		// and InitNextLevelBox.
		txtLevel.SetText(string.Format("{0}{1}",GameText.getInstance().GetOther(3),1)); // 等級
		txtActor.SetText(GameText.getInstance().GetOther(6));
		txtNExtLevel.SetText(string.Format("{0}{1}",GameText.getInstance().GetOther(4),2));
		txtUpgrade.SetText(GameText.getInstance().GetButton(17));

		// Stops any timer left from a previously shown box so its coroutine stops writing to the
		// timer texts.
		StopALLTimer();

		floorBox		= MainGame2DUI.Instance().GetMainBuildingBox().GetSelectedFloorBox();
		// A value of 1 scrolls the view to the top.
		scrollRect.verticalNormalizedPosition = 1f;

		FloorBox.FloorBoxType boxType = floorBox.GetFloorBoxType();

		// The level and next-level boxes are shown, while the timer and actor boxes stay hidden.
		InitLevelBox(true);
		InitTimerBox(false);
		InitActorBox(false);

		InitNextLevelBox(true);
	}
	
	public void InitLevelBox(bool _show)
	{
		tranLevelBox.gameObject.SetActive(_show);

		// Old rows are destroyed before the list is replaced. Unity defers Destroy to the end of
		// the frame, so they vanish after this call returns.
		if(levelRowObjs != null)
		{
			for(int i=0;i<levelRowObjs.Count;i++)
			{
				Destroy(levelRowObjs[i].gameObject);
			}
		}
		levelRowObjs	= new List<LevelFuncationInforRowObj>();

		if(_show)
		{
			AddInforRow(true,1);
		}
	}

	public void AddInforRow(bool _nowLevelBox,int _level)
	{
		// MAIN and STORE add one row: the base StoreVal plus the level bonus, so a StoreVal of 10
		// and a bonus of 5 show 15. Production types add up to five resource rows plus a time row.
		// Any other type adds nothing.
		switch(floorBox.GetFloorBoxType())
		{
		case FloorBox.FloorBoxType.MAIN:
			int plus_people	= GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.StoreVal);
			plus_people += GameData_Building.GetStoreValueByLevel(_level);
			AddLevelInforRow(_nowLevelBox,ResourceType.MaxPeople,plus_people);
			break;
		case FloorBox.FloorBoxType.STORE:
			int plus_storage = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.StoreVal);
			plus_storage += GameData_Building.GetStoreValueByLevel(_level);
			switch(floorBox.GetBuilding().GetStoreType())
			{
			case StoreHouse.StoreType.FOOT:
				AddLevelInforRow(_nowLevelBox,ResourceType.MaxFood,plus_storage);
				break;
			case StoreHouse.StoreType.WOOD:
				AddLevelInforRow(_nowLevelBox,ResourceType.MaxWood,plus_storage);
				break;
			case StoreHouse.StoreType.IRON:
				AddLevelInforRow(_nowLevelBox,ResourceType.MaxIron,plus_storage);
				break;
			// A store type not listed here adds no row.
			default:
				break;
			}
			break;
		case FloorBox.FloorBoxType.TREE:
		case FloorBox.FloorBoxType.FOOD:
		case FloorBox.FloorBoxType.FARM:

			// Each slot is a type/count pair, and the level bonus is added to every count. Slots
			// whose type casts to ResourceType.NULL are dropped by AddLevelInforRow.
			int buildTypeValue1 = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.GetResType1);
			int resCountValue1 = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.GetCount1);
			resCountValue1 += GameData_Building.GetResCountByLevel(_level);
			AddLevelInforRow(_nowLevelBox,(ResourceType)buildTypeValue1,resCountValue1);

			int buildTypeValue2 = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.GetResType2);
			int resCountValue2 = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.GetCount2);
			resCountValue2 += GameData_Building.GetResCountByLevel(_level);
			AddLevelInforRow(_nowLevelBox,(ResourceType)buildTypeValue2,resCountValue2);

			int buildTypeValue3 = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.GetResType3);
			int resCountValue3 = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.GetCount3);
			resCountValue3 += GameData_Building.GetResCountByLevel(_level);
			AddLevelInforRow(_nowLevelBox,(ResourceType)buildTypeValue3,resCountValue3);

			int buildTypeValue4 = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.GetResType4);
			int resCountValue4 = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.GetCount4);
			resCountValue4 += GameData_Building.GetResCountByLevel(_level);
			AddLevelInforRow(_nowLevelBox,(ResourceType)buildTypeValue4,resCountValue4);

			int buildTypeValue5 = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.GetResType5);
			int resCountValue5 = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.GetCount5);
			resCountValue5 += GameData_Building.GetResCountByLevel(_level);
			AddLevelInforRow(_nowLevelBox,(ResourceType)buildTypeValue5,resCountValue5);
		
			int buildTypeGettimeValue = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.GetTime);
			// The level-adjusted time replaces the base value from the table rather than adding to
			// it.
			buildTypeGettimeValue = GameData_Building.GetSubTimeValueByLevel(_level,buildTypeGettimeValue);
			AddLevelInforRow(_nowLevelBox,ResourceType.Time,buildTypeGettimeValue);
			break;
		default:
			break;
		}
	}

	public void AddLevelInforRow(bool _nowLevelBox,ResourceType _resType,int _count)
	{
		// A NULL type means an unused table slot, so no row is created.
		if(_resType == ResourceType.NULL)return;

			// The flag picks the target layer and list: current-level rows or next-level rows.
			// After SetParent, the local transform is reset so the prefab sits at the layer origin
			// with unit scale.
			if(_nowLevelBox)
			{
				GameObject rowObject		= Instantiate(levelRowObject,Vector3.zero,Quaternion.identity) as GameObject;
				rowObject.transform.name 	= string.Format("{0}","_LevelInforRow");
				rowObject.transform.SetParent(tranLevelLayer);
				rowObject.transform.localPosition   = Vector3.zero;
				rowObject.transform.localEulerAngles= Vector3.zero;
				rowObject.transform.localScale      = Vector3.one;
				LevelFuncationInforRowObj rowObj    = rowObject.GetComponent<LevelFuncationInforRowObj>();
				rowObj.Init(_resType,_count);
				levelRowObjs.Add(rowObj);
			}
			else
			{
				GameObject rowObject		= Instantiate(levelRowObject,Vector3.zero,Quaternion.identity) as GameObject;
				rowObject.transform.name 	= string.Format("{0}","_NextLevelInforRow");
				rowObject.transform.SetParent(tranNextLevelLayer);
				rowObject.transform.localPosition   = Vector3.zero;
				rowObject.transform.localEulerAngles= Vector3.zero;
				rowObject.transform.localScale      = Vector3.one;
				LevelFuncationInforRowObj rowObj    = rowObject.GetComponent<LevelFuncationInforRowObj>();
				rowObj.Init(_resType,_count);
				nextLevelRowObjs.Add(rowObj);
			}
	}

	public void InitTimerBox(bool _show)
	{
		tranTimerBox.gameObject.SetActive(_show);

		if(getItemRowObjs != null)
		{
			for(int i=0;i<getItemRowObjs.Count;i++)
			{
				Destroy(getItemRowObjs[i].gameObject);
			}
		}
		getItemRowObjs	= new List<ResTypeAndValueRowObj>();

		if(_show)
		{
			imgWorkBar.fillAmount = 0f;
			txtWorkTime.SetText(string.Format("{0} : {1}",GameText.getInstance().GetOther(5),'-'));
			txtWorkPercent.SetText(string.Format("{0:0}%",0));
			workTimerState = TimerState.WAIT;
			txtGetItem.SetText(GameText.getInstance().GetButton(14));

			
			Building.BuildingType buildingType = floorBox.GetBuilding().GetBuildingType();
			// Reads BuildingDataEnum indices 12, 14, 16, 18 and 20 as resource types, each
			// followed at i+1 by its count: five pairs in total.
			int needCountIndex = 12;
			for(int i=needCountIndex;i<=20;i+=2)
			{
				int buildingValueResType = GameData_Building.GetBuildingValue(buildingType,(GameData_Building.BuildingDataEnum)i);
				int needCountValue = GameData_Building.GetBuildingValue(buildingType,(GameData_Building.BuildingDataEnum)(i+1));
				AddStartButtonRow((ResourceType)buildingValueResType, needCountValue);
			}
		}
	}

	public void AddStartButtonRow(ResourceType _resType,int _count)
	{
		// Empty slots are skipped, as with the level rows.
		if(_resType == ResourceType.NULL)return;

		GameObject rowObject			= Instantiate(resTypeAndValRowObject_size2,Vector3.zero,Quaternion.identity) as GameObject;
		rowObject.transform.name		= string.Format("{0}","_BtnRow");
		rowObject.transform.SetParent(tranGetItemLayer);
		rowObject.transform.localPosition   = Vector3.zero;
		rowObject.transform.localEulerAngles= Vector3.zero;
		rowObject.transform.localScale      = Vector3.one;
		ResTypeAndValueRowObj rowObj    = rowObject.GetComponent<ResTypeAndValueRowObj>();
		rowObj.Init(_resType,_count);
		getItemRowObjs.Add(rowObj);
	}

	public void InitActorBox(bool _show)
	{
		tranActorBox.gameObject.SetActive(_show);
	}

	public void InitNextLevelBox(bool _show)
	{
		tranNextLevelBox.gameObject.SetActive(_show);

		if(nextLevelRowObjs != null)
		{
			for(int i=0;i<nextLevelRowObjs.Count;i++)
			{
				Destroy(nextLevelRowObjs[i].gameObject);
			}
		}
		nextLevelRowObjs	= new List<LevelFuncationInforRowObj>();

		if(upgradeRowObjs != null)
		{
			for(int i=0;i<upgradeRowObjs.Count;i++)
			{
				Destroy(upgradeRowObjs[i].gameObject);
			}
		}
		upgradeRowObjs	= new List<ResTypeAndValueRowObj>();

		if(_show)
		{
			AddInforRow(false,2);
			// The tail is detached before the rows are added and reattached afterwards; SetParent
			// appends it as the last child, so it ends up after the new upgrade rows.
			tranUpgradeTail.SetParent(null);
			int upgradeType = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.UpGradeType);
			// The cost is always read for upgrade level 1, which matches the level 1 to 2 shown
			// above.
			int levelIndex = 1;

			ResourceType rt1	  = (ResourceType) GameData_Building.GetUpgradeValue(upgradeType,levelIndex,GameData_Building.UpGradeDataEnum.ResType1);
			int resCount1 = GameData_Building.GetUpgradeValue(upgradeType,levelIndex,GameData_Building.UpGradeDataEnum.Count1);
			AddUpGradeButtonRow(rt1,resCount1);

			ResourceType rt2	  = (ResourceType) GameData_Building.GetUpgradeValue(upgradeType,levelIndex,GameData_Building.UpGradeDataEnum.ResType2);
			int resCount2 = GameData_Building.GetUpgradeValue(upgradeType,levelIndex,GameData_Building.UpGradeDataEnum.Count2);
			AddUpGradeButtonRow(rt2,resCount2);

			ResourceType rt3	  = (ResourceType) GameData_Building.GetUpgradeValue(upgradeType,levelIndex,GameData_Building.UpGradeDataEnum.ResType3);
			int resCount3 = GameData_Building.GetUpgradeValue(upgradeType,levelIndex,GameData_Building.UpGradeDataEnum.Count3);
			AddUpGradeButtonRow(rt3,resCount3);

			ResourceType rt4	  = (ResourceType) GameData_Building.GetUpgradeValue(upgradeType,levelIndex,GameData_Building.UpGradeDataEnum.ResType4);
			int resCount4 = GameData_Building.GetUpgradeValue(upgradeType,levelIndex,GameData_Building.UpGradeDataEnum.Count4);
			AddUpGradeButtonRow(rt4,resCount4);

			tranUpgradeTail.SetParent(tranUpgradeLayer);
		}
	}

	public void AddUpGradeButtonRow(ResourceType _resType,int _count)
	{
		if(_resType == ResourceType.NULL)return;

		GameObject rowObject			= Instantiate(resTypeAndValRowObject,Vector3.zero,Quaternion.identity) as GameObject;
		rowObject.transform.name		= string.Format("{0}","_UpGradeBtnRow");
		rowObject.transform.SetParent(tranUpgradeLayer);
		rowObject.transform.localPosition   = Vector3.zero;
		rowObject.transform.localEulerAngles= Vector3.zero;
		rowObject.transform.localScale      = Vector3.one;
		ResTypeAndValueRowObj rowObj    = rowObject.GetComponent<ResTypeAndValueRowObj>();
		rowObj.Init(_resType,_count);
		upgradeRowObjs.Add(rowObj);
	}

	public void Exit()
	{
		StopALLTimer();
	}

	public void StopALLTimer()
	{
		StopWorkTimer();
	}

	[ContextMenu("StartWorkTimer")]
	public void StartWorkTimer()
	{
		// Stopping first ensures only one timer coroutine runs at a time.
		StopWorkTimer();
		workTimerState = TimerState.RUNNING;
		txtGetItem.SetText(GameText.getInstance().GetButton(15));

		long nowTiem			= MonkeyTimer.GetTimeYMDHMSLong();
		// Integer Random.Range excludes its upper bound, so the start is always one step before
		// now, and the end is 10 to 19 steps after the start.
		workStartTime 			= MonkeyTimer.NextTimeYMDHMSLong(-UnityEngine.Random.Range(1,2), nowTiem);
		workEndTime 			= MonkeyTimer.NextTimeYMDHMSLong(UnityEngine.Random.Range(10,20), workStartTime);

		ienumWorkTimer 			= IEnumWorkTimer();
		StartCoroutine(ienumWorkTimer);
	}

	private IEnumerator IEnumWorkTimer()
	{
		while(true)
		{
			long lNowTime = MonkeyTimer.GetTimeYMDHMSLong();
			// The fraction is 1 minus remaining over total: with 15 in total and 6 remaining it
			// gives 0.6, shown as 60%. The loop ticks once a second and ends when the fraction
			// reaches 1.
			float IPercent = 1f- (float)MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime,lNowTime) / (float)MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime,workStartTime);
			imgWorkBar.fillAmount = IPercent;
			txtWorkTime.SetText(string.Format("{0} : {1}",GameText.getInstance().GetOther(5),MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(workEndTime,lNowTime,true)));
			txtWorkPercent.SetText(string.Format("{0:0}%",IPercent*100f));
			if(IPercent >= 1f){break;}
			yield return new WaitForSeconds(1f);
		}
		// The final values are written after the loop, so the bar and text show exactly full at
		// completion.
		imgWorkBar.fillAmount = 1f;
		txtWorkTime.SetText(string.Format("{0} : {1}",GameText.getInstance().GetOther(5),0));
		txtWorkPercent.SetText(string.Format("{0:0}%",100f));
		workTimerState = TimerState.FINISH;
		txtGetItem.SetText(GameText.getInstance().GetButton(16));
		// The handle is cleared so a later StopWorkTimer does nothing for a finished run.
		ienumWorkTimer = null;
		yield break;
	}

	public void StopWorkTimer()
	{
		// Without a running coroutine there is nothing to stop.
		if(ienumWorkTimer != null)
		{
			StopCoroutine(ienumWorkTimer);
		    ienumWorkTimer 	= null;
		}
	}
}
