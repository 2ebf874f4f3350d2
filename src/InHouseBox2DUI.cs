/*
 * Builds the card for one floor box. It shows or hides the card by floor box ID, places the
 * building's in-house prefab and actor sprite, prints a countdown, and fills rows for the
 * mission's required and reward resources. InitInHouseBox drives the whole build, calling
 * InitHouse, InitActor and AddItemRow in turn. AddItemRow appends each row to resObjs and clears
 * canSubmit when the player holds too little of a required resource. resObjs is rebuilt on each
 * successful init, and PlayItemAnim replays the animation on whatever rows it holds.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
///  InHouse Box
/// </summary>
public class InHouseBox2DUI : MonoBehaviour
{
    /// <summary>
    /// Transform
    /// </summary>
    public Transform tranSelf;

    /// <summary>
    /// Child Transform
    /// </summary>
    public Transform tranChild;

    /// <summary>
    /// House Image
    /// </summary>
    public RectTransform tranInHouse;

    /// <summary>
    /// Actor Image
    /// </summary>
    public RectTransform tranActor;

    /// <summary>
    /// Item that request
    /// </summary>
    public RectTransform tranRequireItem;

    /// <summary>
    /// Item that reward
    /// </summary>
    public RectTransform tranRewardItem;

    public Transform tranRewardBar;

    /// <summary>
    /// Transfrom for empty FloorBox
    /// </summary>
    public Transform tranDotBar;

    /// <summary>
    /// Time count down for response to floorbox.
    /// </summary>
     public MainFont txtTime;

    /// <summary>
    /// Require and Reward text
    /// </summary>
    public MainFont txtReward;

    /// <summary>
    /// Background Text for Reward Text
    /// </summary>
    public MainFont txtRewardBG;


    /// <summary>
    /// Actor Image
    /// </summary>
    public Image imgActor;

    /// <summary>
    /// UI object that displays InHouse.
    /// </summary>
    [Space(5)]
    public InHouseBoxObj inHouseBoxObj;

    /// <summary>
    /// Item Element of Require and Reward List
    /// </summary>
    [Space(5)]
    public List<ResTypeAndValueRowObj> resObjs;

    [Header("State")]

    /// <summary>
    /// Status that can respond to InHouseBox.
    /// </summary>
    public bool canSubmit;

    /// <summary>
    /// UI Object for Require Item
    /// </summary>
    public GameObject requireItemObj;

    /// <summary>
    /// UI Object for Reward Item
    /// </summary>
    public GameObject rowItemObj;

    /// <summary>
    /// Floor Box Index ID
    /// </summary>
    public int fbID = -1;

	// Use this for initialization
	void Start () 
    {
	}
	
	/// <summary>
    /// Init InHouseBox and show require item and building
	/// </summary>
    /// <param name="_fbID">Floor Box ID</param>
    /// <param name="_showReward">Show require and reward items</param>
    /// <param name="_anim">Play item animation</param>
    public bool InitInHouseBox(int _fbID, bool _showReward, bool _anim)
    {
        fbID = _fbID;
        // -1 marks an empty slot. The child is hidden and the method returns at once, so rows from
        // an earlier init stay in resObjs.
        if (_fbID == -1)
        {
            tranChild.gameObject.SetActive(false);
            return false;
        }
        else
        {
            tranChild.gameObject.SetActive(true);
        }
        // With rewards shown, the reward bar and countdown appear and the dot bar hides; otherwise
        // the reverse.
        tranRewardBar.gameObject.SetActive(_showReward);
        txtTime.gameObject.SetActive(_showReward);
        tranDotBar.gameObject.SetActive(!_showReward);
        txtReward.SetText(GameText.getInstance().GetOther(35));
        txtRewardBG.SetText(GameText.getInstance().GetOther(35));

        DataObject.UserFloorBox iBox = StaticHelper.GetFloorBox(_fbID);
        if (iBox != null)
        {
            // Rows from an earlier init are destroyed before the list is replaced, so repeated
            // calls don't pile up rows under the item layers. This only happens when the floor box
            // lookup succeeds.
            if (resObjs != null)
            {
                for (int i = 0; i < resObjs.Count; i++)
                {
                    Destroy(resObjs[i].gameObject);
                }
            }
            resObjs = new List<ResTypeAndValueRowObj>();

            // canSubmit starts true and only AddItemRow can clear it. It therefore stays true when
            // no required resource falls short, and also when _showReward is false and no rows are
            // made.
            canSubmit = true;
            long iTime = iBox.getNextMissionTime();
            // A next mission time of zero or less falls back to the current clock value before the
            // countdown is formatted.
            if (iTime <= 0)
            {
                iTime = MonkeyTimer.GetTimeYMDHMSLong();
            }
            txtTime.SetText(string.Format("{0} : \r\n{1}", GameText.getInstance().GetOther(39), MonkeyTimer.TimeFormatYYMMDDHHMMSS_long(MonkeyTimer.SubTimeYMDHms(iTime), true)));
            int _buildingID = (int)iBox.getBuildingID();
            // The actor is only set when the house prefab loaded and carries an InHouseBoxObj.
            if (InitHouse(_buildingID))
            {
                InitActor(GameData_Building.GetBuildingValue(_buildingID, GameData_Building.BuildingDataEnum.ActorID));
            }

            int iMissionID = (int)iBox.getMissionID();

            // Mission set fields come in (type, value) pairs. Entries 0 to 8 in steps of 2 read
            // five required pairs: (0,1), (2,3) and so on up to (8,9). A type of -1 marks an
            // unused slot and is skipped.
            int typeStart = 0;
            int typeEnd = 8;
            for (int i = typeStart; i <= typeEnd; i+= 2)
            {
                int iResType = GameData_MissionData.GetMissionSetData(iMissionID, (GameData_MissionData.MissionSetDataEnum)(i));
                int iResVlue = GameData_MissionData.GetMissionSetData(iMissionID, (GameData_MissionData.MissionSetDataEnum)(i + 1));
                if (iResType == -1)
                {
                    continue;
                }

                if (_showReward)
                {
                    // Required rows pass checkCount as true, so each row is compared with the
                    // player's stock.
                    AddItemRow(true, tranRequireItem, iResType, iResVlue, true, _anim);
                }
            }

            // Entries 10 to 14 give three reward pairs: (10,11), (12,13) and (14,15). Each value
            // is scaled by the box level through GetResCountByLevel, and reward rows get no stock
            // check.
            typeStart = 10;
            typeEnd = 14;
            for (int i = typeStart; i <= typeEnd; i += 2)
            {
                int iResType = GameData_MissionData.GetMissionSetData(iMissionID, (GameData_MissionData.MissionSetDataEnum)(i));
                int iResVlue = GameData_MissionData.GetMissionSetData(iMissionID, (GameData_MissionData.MissionSetDataEnum)(i + 1));
                iResVlue = GameData_Building.GetResCountByLevel((int)iBox.getLevel(), iResVlue);
                if (iResType == -1)
                {
                    continue;
                }

                if (_showReward)
                {
					AddItemRow(false, tranRewardItem, iResType, iResVlue, false,  _anim);
                }
            }
			
            return true;
        }

        return false;
    }

    public bool InitHouse(int _buildingID)
    {
        // The previous house object is destroyed first, so only one house sits under tranInHouse.
        if (inHouseBoxObj != null)
        {
            Destroy(inHouseBoxObj.gameObject);
        }
		
		GameObject iObj = FloorObjectLoader.ResLoadBuildingInHouse((Building.BuildingType)_buildingID);
		
        if (iObj != null)
        {
            // After parenting, local position, rotation and scale are reset so the prefab sits at
            // the origin of tranInHouse at its own size.
            iObj.transform.SetParent(tranInHouse);
            iObj.transform.localPosition = Vector3.zero;
            iObj.transform.localEulerAngles = Vector3.zero;
            iObj.transform.localScale = Vector3.one;
            inHouseBoxObj = iObj.GetComponent<InHouseBoxObj>();
            if (inHouseBoxObj != null)
            {
                return true;
            }
        }

        return false;
    }

    public void InitActor(int _modeID)
    {

        Sprite iSprite = IconLoader.GetActorImage(ActorSpriteAnimation.ActionType.IDLE, _modeID);
        imgActor.sprite = iSprite;
        imgActor.SetNativeSize();
    }

    public void AddItemRow(bool _isRequireItem, Transform _tranLayer, int _resType, int _count, bool _checkCount = false, bool _anim = true)
    {
        // -1 is the unused-slot marker from the mission data, so no row is made for it.
        if (_resType == -1)
        {
            return;
        }


        GameObject iBtnItem = null;
        if (_isRequireItem)
        {
            iBtnItem = Instantiate(requireItemObj, Vector3.zero, Quaternion.identity) as GameObject;
        }
        else
        {
            iBtnItem = Instantiate(rowItemObj, Vector3.zero, Quaternion.identity) as GameObject;
        }

        iBtnItem.transform.name = string.Format("{0}", "_BtnRow");
        iBtnItem.transform.SetParent(_tranLayer);
        iBtnItem.transform.localPosition = Vector3.zero;
        iBtnItem.transform.localEulerAngles = Vector3.zero;
        iBtnItem.transform.localScale = Vector3.one;
        iBtnItem.SetActive(true);

        ResTypeAndValueRowObj iButtonObj = iBtnItem.GetComponent<ResTypeAndValueRowObj>();
        // With checkCount set, the row shows the player's current count and locks its icon when
        // that count is below the needed one. For example, holding 3 of a needed 5 locks the row
        // and clears canSubmit. Without checkCount, -1 is passed as the current count.
        if (_checkCount)
        {
            //item state
            double iCurrentCount = StaticHelper.GetResourceTypeCount(_resType);
            bool isEnough = iCurrentCount >= _count;
            iButtonObj.Init(_resType, _count, (long)iCurrentCount);
            iButtonObj.LockIcon(!isEnough);
            iButtonObj.SetFloorBoxID(fbID);
            //has item check
            if (!isEnough)
            {
                canSubmit = false;
            }
        }
        else
        {
            iButtonObj.Init(_resType, _count, -1L);
        }

        // Each created row is tracked so the next InitInHouseBox can destroy it and PlayItemAnim
        // can reach it.
        resObjs.Add(iButtonObj);

        if(_anim)
        {
        	iButtonObj.PlayInitAnim();
        }
    }

    public void PlayItemAnim()
    {
        for (int i = 0; i < resObjs.Count; i++)
        {
            resObjs[i].PlayAnim();
        }
    }

}
