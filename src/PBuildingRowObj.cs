/*
 * Fills one building row of a list UI from the building tables: icon, name, build and work times,
 * then either a mission summary or build and production resource rows, plus actor and storage
 * bonuses, a level-count summary and an unlock cost. Init is the entry point. It picks what to
 * show from the building's floor box type. For non-MAIN types it calls InitWorkingData, which goes
 * through AddItemRow to clone rowObj under tranList1 or tranList2 and record each clone in
 * rowObjs. SellListData turns a comma-separated entry into price data and is handed to
 * buyBuildingBox when present.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;



public class PBuildingRowObj : MonoBehaviour {
    [Header("UI")]
    public Image        imgBuilding;
    public TextMeshProUGUI   txtName;

    public Transform    tranList1;
    public Transform    tranList2;
    
	[Space(10)]
    public Transform    tranActor;
    public Transform    tranStorage;
    public TextMeshProUGUI   txtActor;
    public TextMeshProUGUI   txtStorage;
    public TextMeshProUGUI   txtLevel;
    
    public TextMeshProUGUI   txtBuildTime;
    public TextMeshProUGUI   txtWorkTime;
    
    [Space(10)]
    public TextMeshProUGUI   txtMission;

    [Space(10)]
    public Transform    tranLock;
    public Image        imgLock;
    public TextMeshProUGUI   txtLock;

    [Space(10)]
    public BuyBuildingBoxObj buyBuildingBox;

    /// <summary>
    /// Init replaces this with a new empty list each time; AddItemRow appends the
    /// ResTypeAndValueRowObj of every row it creates.
    /// </summary>
    public List<ResTypeAndValueRowObj> rowObjs;

    [Header("RowObj")]
    public GameObject rowObj;
    

	void Start () {
		
	}

	/// <summary>
	/// _buildingID is cast straight to Building.BuildingType; a null _sellData hides the buy box
	/// instead of initialising it.
	/// </summary>
	public void Init(int _buildingID, SellListData _sellData) {
        rowObjs = new List<ResTypeAndValueRowObj>();

        Building.BuildingType buildingType = (Building.BuildingType)_buildingID;
        // The building table stores the floor box type as an int; both switches below branch on
        // this cast value.
        FloorBox.FloorBoxType floorBoxType = (FloorBox.FloorBoxType)GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.FloorBoxType);

        imgBuilding.sprite = IconLoader.GetBuildingIcon(buildingType);
        imgBuilding.SetNativeSize();
        txtName.text = GameText.getInstance().GetBuilding(_buildingID);

        // Both time texts are filled for every type, and the switch below only decides which of
        // them stay visible.
        txtBuildTime.text = MonkeyTimer.TimeFormatYYMMDDHHMMSS_long(GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.BuildTime), true);
        txtWorkTime.text = MonkeyTimer.TimeFormatYYMMDDHHMMSS_long(GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.GetTime), true);

        // MAIN shows build time only. MONSTER falls through to the CASTLE, WAR and LUCKDROP case,
        // which hides both times. RUBBLISH shows work time only. Every other type shows both.
        switch (floorBoxType)
        {
            case FloorBox.FloorBoxType.MAIN:
                txtBuildTime.gameObject.SetActive(true);
                txtWorkTime.gameObject.SetActive(false);
                break;

            case FloorBox.FloorBoxType.MONSTER:

            case FloorBox.FloorBoxType.CASTLE:
            case FloorBox.FloorBoxType.WAR:
            case FloorBox.FloorBoxType.LUCKDROP:
                txtBuildTime.gameObject.SetActive(false);
                txtWorkTime.gameObject.SetActive(false);
                break;

            case FloorBox.FloorBoxType.RUBBLISH:
                txtBuildTime.gameObject.SetActive(false);
                txtWorkTime.gameObject.SetActive(true);
                break;

            default:
                txtBuildTime.gameObject.SetActive(true);
                txtWorkTime.gameObject.SetActive(true);
                break;
        }

        // MAIN gets a text mission summary and no resource rows; every other type hides the
        // mission text and fills the two resource lists through InitWorkingData.
        switch (floorBoxType)
        {
            case FloorBox.FloorBoxType.MAIN:
                StringBuilder missionTxt = new StringBuilder(string.Empty);

                
                int missionType = GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.MissionType);
                missionTxt.Append(string.Format("MissionType : {0}\r\n", missionType));
                // j runs 0 to 9 inclusive, so ten lines are written, one mission index per level,
                // e.g. "level3 : 17- 0,1,2,3,4" when index 17 is stored for level 3.
                for (int j = 0; j <= 9; j++)
                {
                    int nMissionIndex = GameData_MissionData.GetMissionData(missionType, j);            // Mission Index
                    missionTxt.Append(string.Format("level{0} : {1}- 0,1,2,3,4\r\n", j, nMissionIndex));
                }
                txtMission.text = missionTxt.ToString();
                txtMission.gameObject.SetActive(true);
                break;
                

            default:
                txtMission.gameObject.SetActive(false);

                InitWorkingData(buildingType);
                break;
        }
        // With sell data the box is initialised; it is not explicitly activated here, only
        // deactivated when there is no data.
        if(_sellData != null)
        {
            buyBuildingBox.Init(_sellData);
        }
        else
        {
            buyBuildingBox.gameObject.SetActive(false);
        }

        int addActor = GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.AddActor);
        int storeValue = GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.StoreVal);
        // Each bonus section is hidden when its value is 0 or less, though its "+n" text is still
        // written.
        tranActor.gameObject.SetActive(addActor > 0);
        txtActor.text = string.Format("+{0}", addActor);
        tranStorage.gameObject.SetActive(storeValue > 0);
        txtStorage.text = string.Format("+{0}", storeValue);

        
        // The level summary appears only for buildings with a positive BuildMaxCount.
        int BuildMaxCount = GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.BuildMaxCount);
		StringBuilder s = new StringBuilder (string.Empty);
		if (BuildMaxCount>0) 
		{
				int count = 0;
				// i takes 0, 2 and 4, reading three level/count pairs from enum values 0 to 5. A
				// pair whose level is -1 is skipped and its count is not summed. For pairs (1,2),
				// (-1,9), (5,3) the text is "Level 1  +2", "Level 5  +3", "Count : 5".
				for (int i = 0; i <= 4 ; i = i + 2) {
					int nLevel = GameData_Building.GetBuildingResLevelCountValue (buildingType, (GameData_Building.BuildingResLevelCountDataEnum)(i + 0));
					int nCount = GameData_Building.GetBuildingResLevelCountValue (buildingType, (GameData_Building.BuildingResLevelCountDataEnum)(i + 1));
					if (nLevel == -1) { continue; }
					count+=nCount;
					s.Append (string.Format ("Level {0}  +{1}\r\n",nLevel,nCount));
				}
				s.Append("Count : "+ count);
				txtLevel.text = s.ToString();
				txtLevel.gameObject.SetActive (true);	
		} else {
				txtLevel.gameObject.SetActive (false);
		}



        // The unlock cost block shows a resource icon and "x count" only when a build resource
        // type is set, meaning not -1.
        int resType = GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.BuildResType);
        int resCount = GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.BuildResCount);
        if (resType != -1) {
            imgLock.sprite = IconLoader.GetResourceTypeIcon(resType);
            imgLock.SetNativeSize();
            txtLock.text = string.Format("x {0}", resCount);

            tranLock.gameObject.SetActive(true);
        } else {
            tranLock.gameObject.SetActive(false);
        }

    }


    /// <summary>
    /// setIndex stays 0, so both loops read mission set 0. The first loop (i = 0,2,4,6,8) reads
    /// five type/value pairs from enum values 0 to 9 into tranList1. The second (i = 10,12,14)
    /// reads three pairs from 10 to 15 into tranList2.
    /// </summary>
    public void InitMissionData(Building.BuildingType _buildingType) {


        int StartIndex1 = 0;
        int EndIndex1 = 8;
        
        int level = 0;

        int missionType = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.MissionType);
        int m_level = GameData_MissionData.GetMissionData(missionType, level);
        int setIndex = 0;
        for (int i = StartIndex1; i <= EndIndex1; i += 2) {
            int nResType = GameData_MissionData.GetMissionSetData(setIndex, (GameData_MissionData.MissionSetDataEnum)(i + 0));
            int nResValue = GameData_MissionData.GetMissionSetData(setIndex, (GameData_MissionData.MissionSetDataEnum)(i + 1));
            
            if (nResType == -1) { continue; }
            AddItemRow(nResType, nResValue, tranList1);
        }

        int StartIndex2 = 10;
        int EndIndex2 = 14;

        for (int i = StartIndex2; i <= EndIndex2; i += 2) {
            int nResType = GameData_MissionData.GetMissionSetData(setIndex, (GameData_MissionData.MissionSetDataEnum)(i + 0));
            int nResValue = GameData_MissionData.GetMissionSetData(setIndex, (GameData_MissionData.MissionSetDataEnum)(i + 1));

            // The value is scaled for level 1 (level + 1) before the -1 check, so skipped pairs
            // still go through the conversion call.
            nResValue = GameData_Building.GetResCountByLevel(level+1, nResValue);

            if (nResType == -1) { continue; }
            AddItemRow(nResType, nResValue, tranList2);
        }

    }

    /// <summary>
    /// Relies on the BuildingDataEnum layout of a type at an even value followed by its amount.
    /// Build costs come from 12 to 21 as five pairs into tranList1, production from 22 to 31 as
    /// five pairs into tranList2, and pairs with type -1 are skipped.
    /// </summary>
    public void InitWorkingData(Building.BuildingType _buildingType) {


        // 建造 
        {
            int StartIndex1 = 12;
            int EndIndex1 = 20;

            for (int i = StartIndex1; i <= EndIndex1; i += 2) {
                int nResType = GameData_Building.GetBuildingValue(_buildingType, (GameData_Building.BuildingDataEnum)(i + 0));
                int nResValue = GameData_Building.GetBuildingValue(_buildingType, (GameData_Building.BuildingDataEnum)(i + 1));
                if (nResType == -1) { continue; }
                AddItemRow(nResType, nResValue, tranList1);
            }
        }

        // 生產
        {
            int StartIndex2 = 22;
            int EndIndex2 = 30;

            for (int i = StartIndex2; i <= EndIndex2; i += 2) {
                int nResType = GameData_Building.GetBuildingValue(_buildingType, (GameData_Building.BuildingDataEnum)(i + 0));
                int nResValue = GameData_Building.GetBuildingValue(_buildingType, (GameData_Building.BuildingDataEnum)(i + 1));

                if (nResType == -1) { continue; }
                AddItemRow(nResType, nResValue, tranList2);
            }
        }

    }

    /// <summary>
    /// A type of -1 creates nothing. Every created row is named "_BtnRow" and initialised with -1
    /// as its third argument.
    /// </summary>
    public void AddItemRow(int _resType, int _count, Transform _tranList) {
        if ( _resType == -1) { return; }
        GameObject RowObj = Instantiate(rowObj, Vector3.zero, Quaternion.identity) as GameObject;
        RowObj.transform.name = string.Format("{0}", "_BtnRow");
        // SetParent keeps world position by default, so the local position, rotation and scale are
        // reset afterwards to let the parent's layout place the row.
        RowObj.transform.SetParent(_tranList);
        RowObj.transform.localPosition = Vector3.zero;
        RowObj.transform.localEulerAngles = Vector3.zero;
        RowObj.transform.localScale = Vector3.one;
        RowObj.SetActive(true);
        
        ResTypeAndValueRowObj rowData = RowObj.GetComponent<ResTypeAndValueRowObj>();
        rowData.Init(_resType, _count, -1	);


        rowObjs.Add(rowData);
    }
}

/// <summary>
/// Serializable so Unity can show and store it; the Obscured types from the anti-cheat library keep
/// the values obscured in memory.
/// </summary>
[System.Serializable]
public class SellListData
{
    public string dataList;

    public ObscuredInt id;
    public ObscuredInt type;
    public ObscuredBool onSell;

    public ResourceType resType = ResourceType.NULL;
    public ObscuredInt count = 0;

    public ObscuredInt resType1 = -1;
    public ObscuredInt count1 = 0;
    public ObscuredInt resType2 = -1;
    public ObscuredInt count2 = 0;
    public ObscuredInt resType3 = -1;
    public ObscuredInt count3 = 0;
    public ObscuredInt resType4 = -1;
    public ObscuredInt count4 = 0;

    public ObscuredInt sortID = 0;

    /// <summary>
    /// Accepts two layouts. Four fields are "type,resType,count,onSell". Eleven fields are
    /// "type,r1,c1,r2,c2,r3,c3,r4,c4,onSell,sortID". For example, "3,1,500,1" gives type 3, resType
    /// 1, count 500 and onSell true. Any other length logs an error but keeps the parsed type and
    /// the defaults. Non-numeric fields make int.Parse throw, including field 0, which is parsed
    /// before the length check. Otherwise it returns true.
    /// </summary>
    public bool Init(int _id, string _dataList)
    {
        dataList = _dataList;
        string[] datas = dataList.Split(',');

        // new format
        id = _id;
        type = int.Parse(datas[0]);
        if (datas.Length == 4)
        {
            resType = (ResourceType)int.Parse(datas[1]);
            count = int.Parse(datas[2]);
            onSell = int.Parse(datas[3]) == 1;
        }else if(datas.Length == 11)
        {
            resType1 = int.Parse(datas[1]);
            count1 = int.Parse(datas[2]);
            resType2 = int.Parse(datas[3]);
            count2 = int.Parse(datas[4]);
            resType3 = int.Parse(datas[5]);
            count3 = int.Parse(datas[6]);
            resType4 = int.Parse(datas[7]);
            count4 = int.Parse(datas[8]);
            onSell = int.Parse(datas[9]) == 1;
            sortID = int.Parse(datas[10]);
        }
        else
        {
            Debug.Log(string.Format("<color=red>Wrong Format With SellListData!!! ({0}) {1}</color>", _id, _dataList));
        }
        

        return true;
    }

    public void UpdateID(int _id)
    {
        id = _id;
    }

    /// <summary>
    /// Returns the raw type id, which GetFloorType and GetBuildingType reinterpret depending on
    /// what the entry sells.
    /// </summary>
    public int GetType()
    {
        return (int)type;
    }

    public Floor.FloorType GetFloorType()
    {
        return (Floor.FloorType)(int)type;
    }

    public Building.BuildingType GetBuildingType()
    {
        return (Building.BuildingType)(int)type;
    }

    /// <summary>
    /// Uses only the single-resource fields, so an eleven-field entry prints ResourceType.NULL and
    /// 0 here.
    /// </summary>
    public string GetString_FloorData()
    {
        return string.Format("ID : {0} {1} {2} : {3} Sell : {4}", type, GetFloorType(), resType.ToString(), (int)count, onSell);
    }
    
    public string GetString_BuildingData()
    {
        return string.Format("ID : {0} {1} {2} : {3} Sell : {4}", type, GetBuildingType(), resType.ToString(), (int)count, onSell);
    }
}
