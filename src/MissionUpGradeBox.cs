/*
 * Drives the upgrade-mission panel for one floor box. It reads that box's saved mission, lists the
 * required resources against the player's stock and previews the reward and exp gain. From there
 * the player can submit, swap the mission or pay to skip the wait for the next one. Init resolves
 * the floor box, creates a mission when the stored ID is -1, and then either starts the wait
 * countdown or builds the requirement list through InitRequireList. The canSubmit and
 * inMissionTime flags it leaves behind steer InitButtonBar, PlayUIAnimation and Submit. Mission
 * slots come from GameData_MissionData by enum index: resource type at an even index, count at the
 * next one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class MissionUpGradeBox : MonoBehaviour
{
    [Header("MissionUpGradeBox")]
    public Transform            tranSelf;
    public Transform            tranItemLayer;
    public Transform            tranItemLayer2;
    public Transform            tranMakeIcon;

    [Space(5)]
    public MainFont             txtTitle;
    public MainFont             txtNowLevel;
    public MainFont             txtPercent;
    public MainFont             txtSubmit;
    public Image                imgExpBar;
    public Image                imgNextExpBar;

    [Space(5)]
    public Button               btnSubmit;
    public Button               btnChange;
    public Image                imgChange;
    public MainFont             txtChangel;
    public MainFont             txtChangeVal;
    public Scale3DUI            animBtnSubmit;
    public Scale3DUI            animBtnChange;

    [Space(5)]
    public List<ResTypeAndValueRowObj> resObjs;

    [Header("WaitNewMission")]
    public Button               btnSkipTime;
    public Image                imgSkip;
    public MainFont             txtSkipTime;
    public MainFont             txtSkipTimeVal;
    public Scale3DUI            animBtnSkipTime;
    public Transform            tranTimer;
    public MainFont             txtTime;


    [Header("InHouse")]
    public InHouseBox2DUI       inHouseBox;

    [Header("InforBox")]
    public Transform            tranInforBox;
    public MainFont             txtInfor;
    public Button               btnInfor;


    [Header("State")]
    public int                  missionID;
    /// <summary>
    /// Set to true by InitRequireList and cleared by AddItemRow when any required resource is
    /// short; it gates Submit and chooses which button pulses.
    /// </summary>
    public bool                 canSubmit;
    /// <summary>
    /// True once the current time has reached the floor box's next-mission time; false means the
    /// panel shows the wait countdown instead of the requirements.
    /// </summary>
    public bool                 inMissionTime;
    public FloorBox             floorBox;
    /// <summary>
    /// Time.time at the last Show call, returned by GetActiveTime.
    /// </summary>
    public float                activeTime;

    [Header("RowObject")]
    public GameObject           resRowObject;

    public long                 nextWorkTime    = 20161001120000;
    /// <summary>
    /// Handle of the running wait-countdown coroutine, or null before the first start or after a
    /// stop.
    /// </summary>
    private IEnumerator         ienumNewMissionTimer;
    /// <summary>
    /// Target timestamp the countdown compares against, set by StartNewMissionTimer.
    /// </summary>
    private long workEndTime;

    // Use this for initialization
    void Start () {
    
    }

    /// <summary>
    /// Each click is recorded and plays the button sound first. A failed submit plays every
    /// requirement row's animation and the in-house item animation, then shows a tip message.
    /// </summary>
    public void ButtonClick(Button _btn)
    {
        GameManager.Instance().SetSelectedButton(_btn);
        SoundController.Instance().PlayButtonSound();

        if(_btn == btnSubmit)
        {
            if (Submit())
            {
                MainGame2DUI.Instance().HoldFuncationBox();
                // After a successful submit this creates the next mission if the saved mission ID
                // has become -1.
                CheckMission();
            }
            else
            {
                for(int i=0;i< resObjs.Count; i++)
                {
                    resObjs[i].PlayAnim();
                }

                inHouseBox.PlayItemAnim();

                MainGame2DUI.Instance().AddTilpBox(null, GameText.getInstance().GetMessage(28));
            }
        }
        else if(_btn == btnChange)
        {
            if (ChangeMission())
            {
                // Init(null) takes the floor box from GameManager's current selection rather than
                // reusing the floorBox field.
                Init(null);
                PlayUIAnimation();
            }
        }
        else if (_btn == btnSkipTime)
        {
            if (SkipMissionTime())
            {
                Init(null);
                PlayUIAnimation();
            }
        }
    }

    public void Show(bool _show)
    {
        // activeTime is stamped on hide as well as on show.
        activeTime  = Time.time;
        tranSelf.gameObject.SetActive(_show);
    }

    public void Init(FloorBox _floorBox)
    {
        inMissionTime   = false;
        txtTitle.SetText(GameText.getInstance().GetOther(26));

        // A null argument takes the floor box currently selected in GameManager; the refresh paths
        // in this class pass null.
        if (_floorBox == null)
        {
            floorBox = GameManager.Instance().GetSelectionActiveFloorBox();
        }
        else
        {
            floorBox = _floorBox;
        }

        Building.BuildingType _buildingType = floorBox.GetBuilding().GetBuildingType();

        DataObject.UserFloorBox _userData   = StaticHelper.GetFloorBox(floorBox.GetID());

        missionID                           = (int)_userData.getMissionID();

        // With no mission assigned, one is created with the default wait. If that fails,
        // NewMission has already blanked the texts and disabled submit, so Init stops before
        // building any list.
        if (missionID == -1)
        {
            if (NewMission())
            {
                missionID                   = (int)_userData.getMissionID();
            }
            else
            {
                return;
            }
        }

        // Re-enables the submit component that an earlier failed NewMission may have disabled.
        btnSubmit.enabled = true;

        long _nextMissionTime = _userData.getNextMissionTime();
        // Timestamps compare as longs; reaching the next-mission time exactly already counts as
        // mission time.
        inMissionTime               = MonkeyTimer.GetTimeYMDHMSLong() >= _userData.getNextMissionTime();

        ShowInHouse(true);

        // Waiting state: the in-house box shows no rewards, a countdown runs to the stored
        // next-mission time, and the info text becomes a placeholder.
        if (!inMissionTime)
        {
            InitInHouseBox(floorBox.GetID(), false, false);
            StartNewMissionTimer(_nextMissionTime);

            txtInfor.SetText("...");
        }
        else
        {
            InitRequireList(true);
        }

        // The button bar reads inMissionTime and canSubmit, so it must run after the branch above
        // has set them.
        InitButtonBar();
        CloseInforBox();
    }

    /// <summary>
    /// Rebuilds the requirement and reward rows from scratch and composes the info text; _init
    /// decides whether rows and the in-house box play intro animations. Old rows are destroyed
    /// first because AddItemRow appends to resObjs.
    /// </summary>
    public void InitRequireList(bool _init)
    {
        // remove old data
        if (resObjs != null)
        {
            for (int i = 0; i < resObjs.Count; i++)
            {
                Destroy(resObjs[i].gameObject);
            }
        }
        resObjs = new List<ResTypeAndValueRowObj>();
        // Starts true; any short requirement row added below sets it false.
        canSubmit                   = true;

        DataObject.UserFloorBox _userData   = StaticHelper.GetFloorBox(floorBox.GetID());
        Building.BuildingType _buildingType = floorBox.GetBuilding().GetBuildingType();

        int _upgradeType            = 0;
        int _missionID              = (int)_userData.getMissionID();
        int _count                  = 0;

        StringBuilder _strBld = new StringBuilder(string.Empty);
        _strBld.Append(string.Format("{0} \r\n", GameText.getInstance().GetMessage(8)));

        InitInHouseBox(floorBox.GetID(), true, _init);

        // Floor Box Exp
        float _nowUserExp           = _userData.getExp()*1.0f;
        // Get Level Up Type
        _upgradeType                = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.UpGradeType);
        // Get Now User Level Up Exp
        int _lvUpExp                = GameData_Building.GetUpgradeTypeValue(_upgradeType, (int)_userData.getLevel(), GameData_Building.UpGradeTypeDataEnum.Exp);
        // Get Exp Percent
        float _rate                 = 0.0f;
        // A zero exp threshold would divide by zero, so the bar stays at 0 and no preview bar is
        // shown.
        if (_lvUpExp != 0 )
        {
            _rate = _nowUserExp / _lvUpExp;
        }

        // title set
        txtNowLevel.SetText(string.Format("{0} {1}", GameText.getInstance().GetOther(3), _userData.getLevel()));

        // Example: 30 exp against a 100 threshold gives "30/100Exp (30%)" and a 0.3 fill.
        txtPercent.SetText(string.Format("{0}/{1}Exp ({2:0}%)", _userData.getExp(), _lvUpExp, _rate * 100.0f));
        txtSubmit.SetText(GameText.getInstance().GetButton(18));
        imgExpBar.fillAmount        = _rate;

        // Show Get Item
        int _startGetNum    = 0;
        int _endGetNum      = 8;
        int _resType        = -1;
        int _rowCount       = 0;
        _count              = 0;
        // Walks the five requirement slots 0, 2, 4, 6, 8; the type sits at i and its count at i+1,
        // and type -1 marks an empty slot. These rows check the player's stock.
        for (int i=_startGetNum;i<= _endGetNum;i+=2)
        {
            _resType            = GameData_MissionData.GetMissionSetData(_missionID, (GameData_MissionData.MissionSetDataEnum)i);
            _count              = GameData_MissionData.GetMissionSetData(_missionID, (GameData_MissionData.MissionSetDataEnum)i+1);

            if (_resType == -1)
                continue;
            // Show Item
            AddItemRow(_init, tranItemLayer, _resType, _count, true);

            // Entries are comma-separated, with a line break before every third entry after the
            // first: A, B, C, D renders as "A, B, C, \r\nD".
            if (_rowCount != 0)
            {
                _strBld.Append(", ");
                if (_rowCount % 3 == 0)
                {
                    _strBld.Append("\r\n");
                }
            }
            _strBld.Append(GetMessage(_resType, _count));
            _rowCount++;
        }
        tranMakeIcon.SetParent(null);
        // resObjs was emptied above, so its count here equals the requirement rows just added;
        // with none, the text built so far is replaced by the no-requirement message.
        if (resObjs.Count > 0)
        {
            _strBld.Append(string.Format("\r\n {0} \r\n", GameText.getInstance().GetMessage(9)));
        }
        else
        {
            _strBld = new StringBuilder(string.Format("{0} \r\n", GameText.getInstance().GetMessage(14))); ;
        }

        // Show Upgrade item
        int _startNum       = 10;
        int _endNum         = 14;
        _resType            = -1;
        _count              = 0;
        _rowCount           = 0;
        long _textExp       = 0;
        // Walks the three reward slots 10, 12, 14, scaling each count by the floor box level
        // through GetResCountByLevel; reward rows do not check stock.
        for (int i = _startNum; i <= _endNum; i += 2)
        {
            _resType            = GameData_MissionData.GetMissionSetData(_missionID, (GameData_MissionData.MissionSetDataEnum)i);
            _count              = GameData_MissionData.GetMissionSetData(_missionID, (GameData_MissionData.MissionSetDataEnum)i + 1);

            _count              = GameData_Building.GetResCountByLevel((int)_userData.getLevel(), _count);

            if (_resType == -1)
                continue;

            // Type 102 rewards go to building exp in Submit, so they are summed here for the
            // preview bar.
            if (_resType == 102)
                _textExp        += _count;

            // Show Item
            AddItemRow(_init, tranItemLayer2, _resType, _count);

            if (_rowCount != 0)
            {
                _strBld.Append(", ");
                if (_rowCount % 3 == 0)
                {
                    _strBld.Append("\r\n");
                }
            }
            _strBld.Append(GetMessage(_resType, _count));
            _rowCount++;
        }
        txtInfor.SetText(_strBld.ToString());

        // show next level new up new exp
        if (_lvUpExp != 0 && _textExp > 0)
        {
            float _nextRate                 = (_nowUserExp + _textExp) / _lvUpExp;
            imgNextExpBar.fillAmount        = _nextRate;
            imgNextExpBar.gameObject.SetActive(true);
        }
        else
        {
            imgNextExpBar.gameObject.SetActive(false);
        }
    }

    public void InitButtonBar()
    {
        // Waiting state shows only the skip button and timer, priced with the skip cost; mission
        // state hides both and shows submit.
        if (!inMissionTime)
        {
            btnChange.gameObject.SetActive(false);
            btnSubmit.gameObject.SetActive(false);
            btnSkipTime.gameObject.SetActive(true);
            tranTimer.gameObject.SetActive(true);

            imgSkip.sprite              = IconLoader.GetResourceTypeIcon(GameData_MissionData.SKIP_NEXT_MISSION_TIME_RES_TYPE);
            txtSkipTime.SetText(GameText.getInstance().GetButton(15));
            txtSkipTimeVal.SetText(string.Format("X{0}", GameData_MissionData.SKIP_NEXT_MISSION_TIME_RES_COUNT));
            imgSkip.SetNativeSize();
        }
        else
        {
            if (canSubmit)
            {
                btnChange.gameObject.SetActive(false);
                btnSubmit.gameObject.SetActive(true);
            }
            else
            {
                btnChange.gameObject.SetActive(false);
                btnSubmit.gameObject.SetActive(true);

                // When requirements are short, the change-button icon and price are filled with
                // the pass-mission cost.
                imgChange.sprite        = IconLoader.GetResourceTypeIcon(GameData_MissionData.PASS_MISSION_RES_TYPE);
                txtChangel.SetText(GameText.getInstance().GetButton(19));
                txtChangeVal.SetText(string.Format("X{0}", GameData_MissionData.PASS_MISSION_RES_COUNT));
                imgChange.SetNativeSize();
            }

            btnSkipTime.gameObject.SetActive(false);
            tranTimer.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Creates one resource row under the given layer and adds it to resObjs. With _checkCount the
    /// row also shows the player's current count, locks its icon when short and clears canSubmit.
    /// </summary>
    public void AddItemRow(bool _init, Transform _tranLayer, int _resType, int _count, bool _checkCount = false)
    {
        if (_resType == -1)
            return ;

        GameObject _objNew          = Instantiate( resRowObject, Vector3.zero, Quaternion.identity ) as GameObject;
        _objNew.name                = string.Format("{0}", "_BtnRow");

        // SetParent keeps the world transform, so local position, rotation and scale are reset
        // afterwards to sit at the layer origin at unit scale.
        _objNew.transform.SetParent(_tranLayer);
        _objNew.transform.localPosition  = Vector3.zero;
        _objNew.transform.localEulerAngles = Vector3.zero;
        _objNew.transform.localScale     = Vector3.one;

        _objNew.SetActive(true);

        ResTypeAndValueRowObj _row  = _objNew.GetComponent<ResTypeAndValueRowObj>();

        if (_checkCount)
        {
            // Stock comes back as a double; the comparison uses it as is and only the display gets
            // the value cast to long.
            double _userResCount        = StaticHelper.GetResourceTypeCount(_resType);
            bool _enough                = (_userResCount >= _count);

            _row.Init(_resType, _count, (long)_userResCount);
            _row.LockIcon(!_enough);

            if (!_enough)
                canSubmit                   = false;
        }
        else
        {
            _row.Init(_resType, _count);
        }

        resObjs.Add(_row);

        if (_init)
        {
            _row.PlayInitAnim();
        }
    }

    /// <summary>
    /// Returns "name xcount", or an empty string for type -1.
    /// </summary>
    public string GetMessage(int _resType, int _count)
    {
        if (_resType == -1)
            return string.Empty;
        return string.Format("{0} x{1}", StaticHelper.GetResTypeName(_resType), _count); ;
    }

    /// <summary>
    /// Completes the current mission only when every requirement was met at the last refresh, a
    /// mission exists and SaveFloorBox_Mission succeeds. It then consumes the requirements, grants
    /// rewards, handles a level-up, saves and refreshes the UI; otherwise it returns false.
    /// </summary>
    public bool Submit()
    {
        if(canSubmit && missionID != -1)
        {
            Building.BuildingType _buildingType = floorBox.GetBuilding().GetBuildingType();
            DataObject.UserFloorBox _userData   = StaticHelper.GetFloorBox(floorBox.GetID());

            int _workId                         = (int)_userData.getMissionLevel();
            int _moduleId                       = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.MissionType);
            int _levelMissionID                 = GameData_MissionData.GetMissionData(_moduleId, _workId);

            // Read before SaveFloorBox_Mission runs, so both loops below use the mission being
            // completed even if the save changes the stored ID.
            int _userMissionID                  = (int)_userData.getMissionID();

            if(StaticHelper.SaveFloorBox_Mission(floorBox.GetID(), 0, -1, true))
            {
                // Use required items
                int _startGetNum    = 0;
                int _endGetNum      = 8;
                int _resType        = -1;
                int _count          = 0;
                int _index          = 0;
                for (int i=_startGetNum;i<= _endGetNum;i+=2)
                {
                    _resType        = GameData_MissionData.GetMissionSetData(_userMissionID, (GameData_MissionData.MissionSetDataEnum)i);
                    _count          = GameData_MissionData.GetMissionSetData(_userMissionID, (GameData_MissionData.MissionSetDataEnum)i+1);

                    StaticHelper.UseResourceType(_resType, _count);
                    if (_resType != -1)
                    {
                        // Consumed-resource animations are staggered by slot order: the third
                        // non-empty slot starts after twice SUBOBJITEM_ANIMATION_TIME.
                        MainGame2DUI.Instance().AddSubObjInScreen(floorBox, _resType, _count, false, _index++ * SubObjItem.SUBOBJITEM_ANIMATION_TIME);
                    }

                }

                // Get reward items and exp
                int _startGetItemNum   = 10;
                int _endGetItemNum     = 14;
                // Both flags keep the exp follow-up to a single occurrence. _checkAddCompleteNo2
                // latches the first true result of adding building exp; later exp slots still add
                // their exp but cannot clear it.
                bool _checkAddCompleteNo2 = false; // just show 1 time
                bool _isAddExp = false; // just show 1 time
                for (int i = _startGetItemNum; i <= _endGetItemNum; i += 2 )
                {
                    _resType        = GameData_MissionData.GetMissionSetData(_userMissionID, (GameData_MissionData.MissionSetDataEnum)i);
                    _count          = GameData_MissionData.GetMissionSetData(_userMissionID, (GameData_MissionData.MissionSetDataEnum)i+1);

                    _count          = GameData_Building.GetResCountByLevel((int)_userData.getLevel(), _count);

                    if (_resType == 102)
                    {
                        _isAddExp = true;
                        if (!_checkAddCompleteNo2)
                        {
                            _checkAddCompleteNo2 = StaticHelper.addUserProfileValue_BuildingExp(floorBox.GetID(), _count);
                        }
                        else
                        {
                            StaticHelper.addUserProfileValue_BuildingExp(floorBox.GetID(), _count);
                        }
                    }
                    else
                    {
                        StaticHelper.Building_AddItem(floorBox.GetID(), _resType, _count);
                        MainGame2DUI.Instance().AddItemObjInScreen(floorBox, _resType, _count);
                    }
                }

                // Any exp reward logs the mission as finished. A latched true from the exp add is
                // treated as a level-up: the floor box takes the saved level, the level-up effect
                // shows and an analytics event is sent.
                if (_isAddExp)
                {                    
                    // Mission Finish!!!
                    MissionListController.Instance().LogAction(36000, 1);

                    // type is upgrade
                    if (_checkAddCompleteNo2)
                    {
                        // FinalUpdate Upgate Level Value
                        int _nowLevel   = (int)StaticHelper.GetFloorBox(floorBox.GetID()).getLevel();
                        floorBox.SetBuildingLevel(_nowLevel);
                        MainGame2DUI.Instance().AddLevelUpObjInScreen(floorBox);

                        UnityAnalyticsManager.UserLevelUpBuildingDataEvent(string.Format("{0}_LEVEL_{1}", _buildingType.ToString(), _nowLevel));
                    }
                }

                // save
                StaticHelper.SaveUserProfile_Locally();

                MainGame2DUI.Instance().UpdateALLStoreUICountValue();

                MainGame2DUI.Instance().UpdateMissionRequireList();

                SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.GetRes, true);

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same reward path as Submit, but without checking or consuming requirements and without the
    /// level-up, analytics and sound steps. It returns whether SaveFloorBox_Mission succeeded.
    /// </summary>
    public bool Try_Submit()
    {
        Building.BuildingType _buildingType = floorBox.GetBuilding().GetBuildingType();
        DataObject.UserFloorBox _userData   = StaticHelper.GetFloorBox(floorBox.GetID());

        int _workId                         = (int)_userData.getMissionLevel();
        int _moduleId                       = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.MissionType);
        int _levelMissionID                 = GameData_MissionData.GetMissionData(_moduleId, _workId);

        int _userMissionID                  = (int)_userData.getMissionID();

        if (StaticHelper.SaveFloorBox_Mission(floorBox.GetID(), 0, -1, true))
        {
            // Get reward items and exp
            int _startGetItemNum = 10;
            int _endGetItemNum = 14;
            int _resType = -1;
            int _count = 0;

            for (int i = _startGetItemNum; i <= _endGetItemNum; i += 2)
            {
                _resType = GameData_MissionData.GetMissionSetData(_userMissionID, (GameData_MissionData.MissionSetDataEnum)i);
                _count = GameData_MissionData.GetMissionSetData(_userMissionID, (GameData_MissionData.MissionSetDataEnum)i + 1);

                _count = GameData_Building.GetResCountByLevel((int)_userData.getLevel(), _count);

                if (_resType == 102)
                {
                    StaticHelper.addUserProfileValue_BuildingExp(floorBox.GetID(), _count);
                }
                else
                {
                    StaticHelper.Building_AddItem(floorBox.GetID(), _resType, _count);
                    MainGame2DUI.Instance().AddItemObjInScreen(floorBox, _resType, _count);
                }
            }

            // save
            StaticHelper.SaveUserProfile_Locally();

            MainGame2DUI.Instance().UpdateMissionRequireList();
            return true;
        }

        return false;
    }


    /// <summary>
    /// Creates a new mission, with the default wait, only when the floor box's saved mission ID is
    /// -1.
    /// </summary>
    public void CheckMission()
    {
        DataObject.UserFloorBox _userData   = StaticHelper.GetFloorBox(floorBox.GetID());
        int _userMissionID                  = (int)_userData.getMissionID();

        if(_userMissionID == -1)
        {
            NewMission();
        }
    }

    /// <summary>
    /// Pays PASS_MISSION_RES_COUNT in the currency set by PASS_MISSION_RES_TYPE, then replaces the
    /// mission with no wait. Coins and gems are handled; a failed payment shows an error box with
    /// that currency's icon, and the Star case returns false.
    /// </summary>
    public bool ChangeMission()
    {
        int _resCount                       = GameData_MissionData.PASS_MISSION_RES_COUNT;
        switch (GameData_MissionData.PASS_MISSION_RES_TYPE)
        {
            case ResourceType.Coins:
                if (StaticHelper.UserProfileValue_UseCoin(_resCount))
                {
                    if (NewMission(false))
                    {
                        UnityAnalyticsManager.UserBuyDataEvent("ChangeMission");
                        MainGame2DUI.Instance().UpdateMissionRequireList();
                        return true;
                    }
                }
                else
                {
                    ShowErrorBox(GameText.getInstance().GetMessage(44), IconLoader.GetResourceTypeIcon_Big(ResourceType.Coins));
                }
                break;
            case ResourceType.Gems:
                if (StaticHelper.UserProfileValue_UseGem(_resCount))
                {
                    if (NewMission(false))
                    {
                        UnityAnalyticsManager.UserBuyDataEvent("ChangeMission");
                        MainGame2DUI.Instance().UpdateMissionRequireList();
                        return true;
                    }
                }
                else
                {
                    ShowErrorBox(GameText.getInstance().GetMessage(43), IconLoader.GetResourceTypeIcon_Big(ResourceType.Gems));
                }
                break;
            case ResourceType.Star:

                break;
        }

        return false;
    }

    /// <summary>
    /// Asks StaticHelper for a new mission on this floor box, passing _waitTime through;
    /// ChangeMission passes false. Success saves and lets the floor box re-check its mission.
    /// Failure clears the level texts and disables the submit component until Init re-enables it.
    /// </summary>
    public bool NewMission(bool _waitTime = true)
    {
        if (StaticHelper.NewFloorBox_Mission(floorBox.GetID(), false, _waitTime))
        {
            StaticHelper.SaveUserProfile_Locally();

            StaticHelper.DebugLog(" +NewMission In FloorBox (" + floorBox.GetID()+")");

            floorBox.CheckMission();

            return true;
        }
        else
        {
            Debug.Log("<color=red>ERROR!!! Miss MissionData!!! (FB" + floorBox.GetID() + ")</color>");

            txtNowLevel.SetText(string.Empty);
            txtPercent.SetText(string.Empty);
            btnSubmit.enabled = false;

            return false;
        }
    }

    /// <summary>
    /// Same payment flow as ChangeMission with the skip cost; success clears the floor box's wait
    /// through CleanMIssionTime.
    /// </summary>
    public bool SkipMissionTime()
    {
        int _resCount                       = GameData_MissionData.SKIP_NEXT_MISSION_TIME_RES_COUNT;
        switch (GameData_MissionData.SKIP_NEXT_MISSION_TIME_RES_TYPE)
        {
            case ResourceType.Coins:
                if (StaticHelper.UserProfileValue_UseCoin(_resCount))
                {
                    if (CleanMIssionTime())
                    {
                        UnityAnalyticsManager.UserBuyDataEvent("SkipMissionTime");
                        MainGame2DUI.Instance().UpdateMissionRequireList();
                        return true;
                    }
                }
                else
                {
                    ShowErrorBox(GameText.getInstance().GetMessage(44), IconLoader.GetResourceTypeIcon_Big(ResourceType.Coins));
                }
                break;
            case ResourceType.Gems:
                if (StaticHelper.UserProfileValue_UseGem(_resCount))
                {
                    if (CleanMIssionTime())
                    {
                        UnityAnalyticsManager.UserBuyDataEvent("SkipMissionTime");
                        MainGame2DUI.Instance().UpdateMissionRequireList();
                        return true;
                    }
                }
                else
                {
                    ShowErrorBox(GameText.getInstance().GetMessage(43), IconLoader.GetResourceTypeIcon_Big(ResourceType.Gems));
                }
                break;
            case ResourceType.Star:

                break;
        }

        return false;
    }

    public bool CleanMIssionTime()
    {
        // Saves and lets the floor box re-check its mission only when SkipFloorBox_MissionTime
        // succeeds.
        if (StaticHelper.SkipFloorBox_MissionTime(floorBox.GetID()))
        {
            StaticHelper.SaveUserProfile_Locally();

            StaticHelper.DebugLog(" +NewMission In FloorBox (" + floorBox.GetID() + ")");

            floorBox.CheckMission();

            return true;
        }

        return false;
    }

    public void ShowErrorBox(string _msg, Sprite _sprite = null)
    {
        MainGame2DUI.Instance().ShowErrorMsgBox(_msg, _sprite, null, null, null);
    }

    /// <summary>
    /// Rebuilds rows, buttons and animations without intro animations, and only while the panel is
    /// visible and a mission is active; in the waiting state nothing changes.
    /// </summary>
    public void UpdateUIValue(int _resType)
    {
        if (IsShow() && inMissionTime)
        {
            InitRequireList(false);
            InitButtonBar();
            PlayUIAnimation();
        }
    }

    public void ShowInHouse(bool _show)
    {
        inHouseBox.gameObject.SetActive(_show);
    }

    public void InitInHouseBox(int _fbID, bool _showReward, bool _anim)
    {
        if (inHouseBox.InitInHouseBox(_fbID, _showReward, _anim))
        {

        }
    }

    public void Exit()
    {
        // Stops the wait countdown; otherwise its end step would still rebuild the panel through
        // Init.
        StopALLTimer();
    }

    public void StopALLTimer()
    {
        StopNewMissionTimer();
    }

    [ContextMenu("StartNewMissionTimer")]
    public void StartNewMissionTimer(long _endTime)
    {
        // Stopping any earlier countdown keeps a single coroutine driving the timer text.
        StopNewMissionTimer();
        workEndTime = _endTime;
        ienumNewMissionTimer = IEnumNewMissoinTimer();
        StartCoroutine(ienumNewMissionTimer);
    }

    /// <summary>
    /// Ticks every frame until the target time. At the end it writes the final text and rebuilds
    /// the panel through Init(null), which now sees inMissionTime true and builds the requirements
    /// instead of restarting the timer; then it refreshes the mission list.
    /// </summary>
    IEnumerator IEnumNewMissoinTimer()
    {
        while (true)
        {
            long _nowTime           = MonkeyTimer.GetTimeYMDHMSLong();

            UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(workEndTime, _nowTime, true));

            if (_nowTime >= workEndTime)
            {
                UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(workEndTime, true));

                Init(null);
                PlayUIAnimation();

                MainGame2DUI.Instance().UpdateMissionRequireList();
                break;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    public void UpdateTimerText(string _time)
    {
        txtTime.SetText(string.Format("{0} : {1}", GameText.getInstance().GetOther(34), _time));
    }

    public void StopNewMissionTimer()
    {
        if (ienumNewMissionTimer != null)
        {
            StopCoroutine(ienumNewMissionTimer);
            ienumNewMissionTimer = null;
        }
    }

    public void PlayUIAnimation()
    {
        // Does nothing while hidden. One button pulses: skip while waiting, submit when
        // requirements are met, change otherwise; StopAction on the others resets their scale.
        if (!IsShow())
            return;

        if (!inMissionTime)
        {
            animBtnSubmit.StopAction();
            animBtnChange.StopAction();
            animBtnSkipTime.PlayAction();
        }
        else
        {
            if (canSubmit)
            {
                animBtnSubmit.PlayAction();
                animBtnChange.StopAction();
            }
            else
            {
                animBtnSubmit.StopAction();
                animBtnChange.PlayAction();
            }
            animBtnSkipTime.StopAction();
        }
    }

    public void ShowInforBox()
    {
        // Places the box at the pointer, shifted left by FINGER_SIZE_WIDTH and up 45 units, with z
        // set to zero.
        Vector3 _pos            = Input.mousePosition;
        _pos.x                  -= GameData_Default.FINGER_SIZE_WIDTH;
        _pos.y                  += 45.0f;
        _pos.z                  = 0.0f;

        tranInforBox.position   = _pos;
        tranInforBox.gameObject.SetActive(true);

        // Cancelling running tweens lets repeated opens restart the 0.9 to 1.0 pop over 0.1 s.
        LeanTween.pause(tranInforBox.gameObject);
        LeanTween.cancel(tranInforBox.gameObject);

        tranInforBox.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        LeanTween.scale(tranInforBox.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.1f);
    }

    public void CloseInforBox()
    {
        tranInforBox.gameObject.SetActive(false);
    }

    public bool IsShow()
    {
        return tranSelf.gameObject.activeSelf;
    }

    public bool IsShowInHouse()
    {
        return inHouseBox.gameObject.activeSelf;
    }

    public bool IsSameFloorBox(FloorBox _floorBox)
    {
        // False when either box is null; otherwise compares floor box IDs, not object references.
        if (floorBox != null && _floorBox != null && floorBox.GetID() == _floorBox.GetID())
            return true;
        return false;
    }

    public float GetActiveTime()
    {
        return activeTime;
    }

    public Button GetMainButton()
    {
        return btnSubmit;
    }
}
