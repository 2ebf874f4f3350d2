/*
 * Drives a popup panel that lists up to nine floor boxes whose mission requirements are due, with
 * a detail area on the right for the selected one. InitMissionRequireList collects every eligible
 * floor box from FloorController and sorts them by next mission time. It hands them to
 * Display9MissionBox, which fills the nine slot objects in order and counts how many can be
 * submitted. ClickMissionRequireListBox then selects a slot and refreshes the right area. Clicks
 * reach Submit, which spends the mission's resources and grants its rewards, or ChangeMission,
 * which pays coins or gems to replace the mission. Slot i always shows missionRequires[i], so
 * selectedBoxID indexes both lists at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MissionRequireListBox2DUI : MonoBehaviour
{
    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranRequireTable;
    public Button btnBG;
    public Button BtnClose;

    [Header("LeftRequireBox")]
    public Transform tranLeftArea;
    /// <summary>
    /// Nine slot objects, filled by SearchRequireBox in hierarchy order; Display9MissionBox indexes
    /// slots 0 to 8 directly, so it needs at least nine entries.
    /// </summary>
    public List<MissionRequireBoxObj> missionRequireBoxObjs;

    [Header("RightInHouse")]
    public Transform tranRightArea;
    public InHouseBox2DUI inHouseBox;
    public MainFont txtName;
    public Button btnSearch;
    public Button btnLockMask;
    [Space(5)]

    public MainFont txtSubmit;
    public Button btnSubmit;
    public Button btnChange;
    public Image imgChange;
    public MainFont txtChangel;
    public MainFont txtChangeVal;
    public Scale3DUI animBtnSubmit;
    public Scale3DUI animBtnChange;

    [Header("CompletedALL")]
    public Transform tranCompletedALL;
    public MainFont txtCompletedALL;

    [Header("WaitNewMission")]
    public Button btnSkipTime;
    public Image imgSkip;
    public MainFont txtSkipTime;
    public MainFont txtSkipTimeVal;
    public Scale3DUI animBtnSkipTime;
    public Transform tranTimer;
    public MainFont txtTime;

    [Header("State")]
    public List<MissionRequireData> missionRequires;
    public MissionRequireBoxObj selectedBox;
    /// <summary>
    /// -1 means nothing is selected. Otherwise it is an index into both missionRequireBoxObjs and
    /// missionRequires as they were when it was set, and GetFirstRequireBox reuses it while it is
    /// still in range.
    /// </summary>
    public int selectedBoxID = -1;
    /// <summary>
    /// Floor box of the current selection; ClickButton ignores search, submit and change clicks
    /// while it is null. It is not cleared when the selection becomes -1.
    /// </summary>
    public FloorBox floorBox;

    public bool canSubmit;
    /// <summary>
    /// Number of shown slots whose own canSubmit is true, recounted from zero on each refresh and
    /// returned by InitMissionRequireList.
    /// </summary>
    public int canSubmitCount;
    [Space(5)]

    public bool inMissionTime;
    private IEnumerator ienumNewMissionTimer;
    public long workEndTime;

    private void Start ()
    {
       
	}

    public void Init()
    {
        txtCompletedALL.SetText(GameText.getInstance().GetStringNewLineFormat(GameText.getInstance().GetMessage(45)));
        for (int i = 0; i < missionRequireBoxObjs.Count; i++)
        {
            missionRequireBoxObjs[i].Init();
        }
    }

    public void ClickButton(Button _btn)
    {
        // Recorded before any branch, so every click, including background and close, updates the
        // selected button.
        GameManager.Instance().SetSelectedButton(_btn);

        // Background and close are handled before the floorBox check so the panel can be dismissed
        // even with nothing selected. The background click hides at once, while close plays the
        // shrink animation first.
        if (_btn == btnBG)
        {
            SoundController.Instance().PlayButtonSound3();
            Hold();
            return;
        }
        else if (_btn == BtnClose)
        {
            SoundController.Instance().PlayButtonSound3();
            Show(false);
            return;
        }

        if (floorBox == null) { return; }

        SoundController.Instance().PlayButtonSound();
        if (_btn == btnSearch)
        {
            // Hides the panel immediately and moves the camera to the floor box behind the
            // selected slot, looked up again by its ID through FloorController.
            if (selectedBox != null)
            {
                Hold();

                int searchBoxID = selectedBox.GetFloorBoxID();
                FloorBox searchFloorBox = FloorController.Instance().GetFloorBox(searchBoxID);
                CameraMove.Instance().SetMoveToBuilding(searchFloorBox, 0.2f, true);
            }
        }
        else if (_btn == btnSubmit)
        {
            // After a successful submit the lock mask covers the panel, and CheckMission assigns a
            // fresh mission if the box's mission ID is -1. The list is then rebuilt so the slots
            // and the selection reflect the new state.
            if (Submit())
            {
                ShowLockMask();
                CheckMission();
                InitMissionRequireList(true, false);
            }
            else
            {
                // A failed submit plays the item animation and shows a tip message; no data
                // changes.
                inHouseBox.PlayItemAnim();
                MainGame2DUI.Instance().AddTilpBox(null, GameText.getInstance().GetMessage(28));
            }
        }
        else if (_btn == btnChange)
        {
            if (ChangeMission())
            {
                ShowLockMask();
                InitMissionRequireList(true, false);
            }
        }
    }

    public void Show(bool _show)
    {
        // Opening blocks the other main panels through HoldALL and activates this panel before the
        // refresh, so IsShow is true during it. It also asks for every slot animation to replay.
        if (_show)
        {
            MainGame2DUI.Instance().HoldALL(true);
            tranSelf.gameObject.SetActive(true);
            InitMissionRequireList(true, true);
            PlayShowAnimation();
        }
        else
        {
            // Closing only starts the animation; Hold deactivates the panel when the tween
            // finishes about 0.2 seconds later.
            PlayHoldAnimation();
        }
    }

    public void Hold()
    {
        tranSelf.gameObject.SetActive(false);
    }

    public void CallHoldMainInforBox()
    {
        if (IsShow())
        {
            Show(false);
        }
    }

    public int UpdateMissionRequireList(bool _updateUI, bool _allAnim)
    {
        return InitMissionRequireList(_updateUI, _allAnim);
    }

    [ContextMenu("SearchRequireBox")]    
    public void SearchRequireBox()
    {
        // Editor helper: the true flag also collects inactive slots, and exactly nine are required
        // to match Display9MissionBox.
        MissionRequireBoxObj[] arr = tranRequireTable.GetComponentsInChildren<MissionRequireBoxObj>(true);
        if (arr.Length != 9) { Debug.Log("<color=red>Wrong RequireBox Count!!!</color>"); return; }

        missionRequireBoxObjs = new List<MissionRequireBoxObj>();
        for (int i = 0; i < arr.Length; i++)
        {
            missionRequireBoxObjs.Add(arr[i]);
        }

        // Detaching every slot and then reattaching them in list order appends each as the last
        // child, so sibling order matches the boxID numbering 0 to 8.
        for (int i = 0; i < missionRequireBoxObjs.Count; i++)
        {
            missionRequireBoxObjs[i].transform.SetParent(null);
        }

        for (int i = 0; i < missionRequireBoxObjs.Count; i++)
        {
            missionRequireBoxObjs[i].transform.SetParent(tranRequireTable);
            missionRequireBoxObjs[i].boxID = i;
        }
    }

    [ContextMenu("Test_InitMissionRequireList")]
    public int Test_InitMissionRequireList()
    {
        return InitMissionRequireList(true, true);
    }

    public int InitMissionRequireList(bool _updateUI, bool _allAnim)
    {
        // localCallFuncation keeps the caller's request and decides whether slots animate, while
        // _updateUI is widened to also refresh whenever the panel is visible. Example: a call with
        // false while the panel is open still updates the slots and the selection but plays no
        // slot animation.
        bool localCallFuncation = _updateUI;
        _updateUI = _updateUI || IsShow();

        //Init publice vars
        canSubmit = false;
        canSubmitCount = 0;

        //Data-Initialization
        missionRequires = new List<MissionRequireData>();

        Dictionary<int, FloorBox> floorBoxs = FloorController.Instance().GetAllFloorBox();
        long curTime = MonkeyTimer.GetTimeYMDHMSLong();
        // Only boxes that have a building, pass CanMissionRequire and have a saved next mission
        // time no later than now are listed.
        foreach (KeyValuePair<int, FloorBox> fb in floorBoxs)
        {
            if (!fb.Value.IsNullBuilding())
            {
                Building.BuildingType buildingType = fb.Value.GetBuilding().GetBuildingType();
                if (fb.Value.CanMissionRequire())
                {
                    DataObject.UserFloorBox userFloorBox = StaticHelper.GetFloorBox(fb.Value.GetID());
                    if (curTime >= userFloorBox.getNextMissionTime())
                    {
                        MissionRequireData missionRequire = new MissionRequireData();
                        missionRequire.Init(fb.Value, userFloorBox);
                        missionRequires.Add(missionRequire);
                    }
                }
            }
        }

        // The long time difference is clamped to -1..1, so only its sign reaches the int result
        // and the cast cannot overflow. For times 100 and 250 the difference -150 becomes -1, and
        // the first box sorts ahead.
        missionRequires.Sort((a, b) => (int)Mathf.Clamp((a.userFloorBox.getNextMissionTime() - b.userFloorBox.getNextMissionTime()), -1f, 1f));

        //Display
        Display9MissionBox(localCallFuncation, _updateUI, _allAnim);
        //Auto Select Index
        if (_updateUI)
        {
            // Reselects the previous slot if it still exists, otherwise the first one, or clears
            // the right area when the list is empty.
            ClickMissionRequireListBox(GetFirstRequireBox(), localCallFuncation);
        }

        return canSubmitCount;
    }

    public void Display9MissionBox(bool _isLocalCallFuncation, bool _updateUI, bool _allAnim)
    {
        int showAnimID = 0;
        // The nine slots are filled from the front: slot i shows missionRequires[i] and the
        // remaining slots are hidden.
        for (int i = 0; i < 9; i++)
        {
            if (missionRequires.Count > i)
            {
                missionRequireBoxObjs[i].Show(true);

                // canSubmit is read only after the slot's Init with the new floor box ID, and the
                // counts below use that value.
                missionRequireBoxObjs[i].Init(missionRequires[i].floorBox.GetID(), _updateUI);
                if (missionRequireBoxObjs[i].canSubmit)
                {
                    canSubmit = true;

                    canSubmitCount++;
                }
                if (_isLocalCallFuncation && _updateUI)
                {
                    // Animations play only when the caller itself asked for a UI update. Without
                    // _allAnim, only slots from the previous selection onward replay, because
                    // selectedBoxID is not yet updated. The delay grows 0.04 s per shown slot, so
                    // slot 3 starts after 0.12 s.
                    if (_allAnim || i >= selectedBoxID)
                    {
                        missionRequireBoxObjs[i].PlayAnim((showAnimID) * 0.04f);
                    }                    
                }

                showAnimID++;
            }
            else
            {
                missionRequireBoxObjs[i].Show(false);
            }
        }
    }

    /// <summary>
    /// Logs floor box ID, mission ID and next mission time for each of the first nine listed
    /// requirements. It does nothing before the list has been built.
    /// </summary>
    public void Check9MissionBox()
    {
        if (missionRequires != null)
        {
            for (int i = 0; i < 9 && i < missionRequires.Count; i++)
            {
                StaticHelper.DebugLog(string.Format("{0}) {1}  {2}",
                    missionRequires[i].floorBox.GetID(), missionRequires[i].userFloorBox.getMissionID(), missionRequires[i].userFloorBox.getNextMissionTime()));
            }
        }
    }

    /// <summary>
    /// Editor helper that logs every eligible box's mission cost pairs regardless of next mission
    /// time, so it also lists boxes that InitMissionRequireList leaves out.
    /// </summary>
    [ContextMenu("Print_MissionRequireList")]	
	public void Print_MissionRequireList()
	{
        Dictionary<int, FloorBox> floorBoxs = FloorController.Instance().GetAllFloorBox();
        foreach (KeyValuePair<int, FloorBox> fb in floorBoxs)
        {
            if (!fb.Value.IsNullBuilding())
            {
                Building.BuildingType buildingType = fb.Value.GetBuilding().GetBuildingType();
                if (fb.Value.CanMissionRequire())
                {
                    DataObject.UserFloorBox userFloorBox = StaticHelper.GetFloorBox(fb.Value.GetID());

                    int missionID = (int)userFloorBox.getMissionID();
                    System.Text.StringBuilder sb = new System.Text.StringBuilder(string.Format("  Mission : [{0}], ", missionID));
                    // Set data indices 0 to 9 form five type/value pairs; a pair whose type is -1
                    // is skipped.
                    for (int i = 0;
                        i <= 8;
                        i = i + 2)
                    {
                        int resType = GameData_MissionData.GetMissionSetData(missionID, (GameData_MissionData.MissionSetDataEnum)(i + 0));
                        int resVal = GameData_MissionData.GetMissionSetData(missionID, (GameData_MissionData.MissionSetDataEnum)(i + 1));
                        if (resType != -1)
                        {
                            sb.Append(string.Format("{0}({1})x{2}", StaticHelper.GetResTypeName(resType), resType, resVal));
                        }
                    }

                    Debug.Log(string.Format("FloorBox[{0}] = {1}  {2}", fb.Value.GetID(), sb.ToString(), userFloorBox.getNextMissionTime()));
                }
            }
        }
    }

    public void ClickMissionRequireListBox(int _requireBoxID, bool _isLocalCallFuncation)
    {
        // GetFirstRequireBox returns -1 when the list is empty. The right area then gives way to
        // the all-completed view and the in-house box is cleared.
        if (_requireBoxID != -1)
        {
            //Open RightArea
            tranCompletedALL.gameObject.SetActive(false);
            tranRightArea.gameObject.SetActive(true);

            selectedBoxID = _requireBoxID;
            selectedBox = missionRequireBoxObjs[selectedBoxID];
            // floorBox is taken from missionRequires at the same index, which matches because slot
            // i always shows entry i.
            floorBox = missionRequires[selectedBoxID].floorBox;

            //HomeItems of inHouseBox.
            InitInHouseBox(floorBox.GetID(), true, _isLocalCallFuncation);

            //Update BoxName
            Building.BuildingType buildingType = floorBox.GetBuilding().GetBuildingType();
            string buildingName = GameText.getInstance().GetBuilding((int)buildingType);
            buildingName = GameText.getInstance().GetStringNewLineFormat(buildingName);
            txtName.SetText(buildingName);

            //Update Right Egde Btn
            txtSubmit.SetText(GameText.getInstance().GetButton(18));
            // A submittable box shows the submit button. Otherwise the change button appears,
            // showing the PASS_MISSION_RES_TYPE icon and PASS_MISSION_RES_COUNT price that
            // ChangeMission charges.
            if (selectedBox.canSubmit)
            {
                btnChange.gameObject.SetActive(false);

                btnSubmit.gameObject.SetActive(true);
            }
            else
            {
                btnChange.gameObject.SetActive(true);

                btnSubmit.gameObject.SetActive(false);
                //data
                imgChange.sprite = IconLoader.GetResourceTypeIcon(GameData_MissionData.PASS_MISSION_RES_TYPE);
                txtChangel.SetText(GameText.getInstance().GetButton(19));
                txtChangeVal.SetText(string.Format("X{0}", GameData_MissionData.PASS_MISSION_RES_COUNT));

                imgChange.SetNativeSize();
            }

            //Update Anim
            PlayUIAnimation();
        }
        else
        {
            //Close RightArea
            tranRightArea.gameObject.SetActive(false);
            tranCompletedALL.gameObject.SetActive(true);

            selectedBoxID = -1;
            selectedBox = null;

            //InHouseBox
            InitInHouseBox(-1, false, false);
        }
    }

    public void InitInHouseBox(int _fbID, bool _showReward, bool _anim)
    {
        if (inHouseBox.InitInHouseBox(_fbID, _showReward, _anim))
        {
        }
    }

    public bool Submit()
    {
        // Relies on selectedBox and selectedBoxID set by ClickMissionRequireListBox. If the box
        // cannot submit or SaveFloorBox_Mission fails, it returns false before any resource is
        // used.
        if (selectedBox.canSubmit)
        {
            FloorBox fb = missionRequires[selectedBoxID].floorBox;
            StaticHelper.DebugLog("Submit Require : " + fb.GetID());

            Building.BuildingType buildingType = fb.GetBuilding().GetBuildingType();
            DataObject.UserFloorBox userFloorBox = StaticHelper.GetFloorBox(fb.GetID());
            int missionLevel = (int)userFloorBox.getMissionLevel();
            int missionType = GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.MissionType);
            int missionID = GameData_MissionData.GetMissionData(missionType, missionLevel);
            // The current mission ID is read before SaveFloorBox_Mission is called, and both loops
            // below use this value.
            int passMissionID = (int)userFloorBox.getMissionID();

            if (StaticHelper.SaveFloorBox_Mission(fb.GetID(), 0, -1, true))
            {
                int subObjItemInc = 0;
                // Pairs from indices 0 to 9 are the costs taken from the player. Each pair with a
                // real type also gets an on-screen item, staggered by SUBOBJITEM_ANIMATION_TIME
                // and counting only the items actually shown.
                for (int i = 0;
                    i <= 8;
                    i = i + 2)
                {
                    int resType = GameData_MissionData.GetMissionSetData(passMissionID, (GameData_MissionData.MissionSetDataEnum)(i + 0));
                    int resVal = GameData_MissionData.GetMissionSetData(passMissionID, (GameData_MissionData.MissionSetDataEnum)(i + 1));
                    StaticHelper.UseResourceType(resType, resVal);

                    if (resType != -1)
                    {
                        MainGame2DUI.Instance().AddSubObjInScreen(fb, resType, resVal, false, (subObjItemInc++) * SubObjItem.SUBOBJITEM_ANIMATION_TIME);
                    }
                }

                bool newBuildingExp = false;
                bool useBuildingExp = false;
                int expInc = 10;
                // Indices 10 to 15 form three reward pairs, with values scaled by the box level
                // through GetResCountByLevel. Type 102 goes to addUserProfileValue_BuildingExp;
                // every other type plays a resource emitter from the submit button.
                for (int i = expInc;
                    i <= 14;
                    i = i + 2)
                {
                    int resType = GameData_MissionData.GetMissionSetData(passMissionID, (GameData_MissionData.MissionSetDataEnum)(i + 0));
                    int resVal = GameData_MissionData.GetMissionSetData(passMissionID, (GameData_MissionData.MissionSetDataEnum)(i + 1));
                    resVal = GameData_Building.GetResCountByLevel((int)userFloorBox.getLevel(), resVal);

                    if (resType == 102)
                    {
                        useBuildingExp = true;

                        // newBuildingExp stays true once any call reports true, so later calls in
                        // the loop cannot reset it.
                        if (!newBuildingExp)
                        {
                            newBuildingExp = StaticHelper.addUserProfileValue_BuildingExp(fb.GetID(), resVal);
                        }
                        else
                        {
                            StaticHelper.addUserProfileValue_BuildingExp(fb.GetID(), resVal);
                        }                        
                    }
                    else
                    {
                        MainGame2DUI.Instance().PlayResourceTypeEmitter(resType, resVal, btnSubmit.gameObject.transform, null, true);
                    }
                }

                if (useBuildingExp)
                {
                    MissionListController.Instance().LogAction(36000, 1);

                    // When a call reported true, the new level is read back from the saved floor
                    // box and applied to the scene object before the level-up effect and analytics
                    // event.
                    if (newBuildingExp)
                    {
                        int newLv = (int)StaticHelper.GetFloorBox(fb.GetID()).getLevel();
                        fb.SetBuildingLevel(newLv);
                        MainGame2DUI.Instance().AddLevelUpObjInScreen(fb, CloudCurrency.CurrencyID.NONE);

                        UnityAnalyticsManager.UserLevelUpBuildingDataEvent(string.Format("{0}_LEVEL_{1}", buildingType.ToString(), newLv));
                    }
                }

                // The profile is saved locally before the store counts and the requirement list
                // are refreshed.
                StaticHelper.SaveUserProfile_Locally();

                MainGame2DUI.Instance().UpdateALLStoreUICountValue(false);
                MainGame2DUI.Instance().UpdateMissionRequireList(true);

                SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.GetRes, true);
                return true;
            }
        }

        return false;
    }

    public bool ChangeMission()
    {
        // The same price is shown on the change button. Star and any other type fall through and
        // return false with no message.
        int resVal = GameData_MissionData.PASS_MISSION_RES_COUNT;

        switch (GameData_MissionData.PASS_MISSION_RES_TYPE)
        {
            case ResourceType.Coins:
                if (StaticHelper.UserProfileValue_UseCoin(resVal))
                {
                    // Passes false for _waitTime, unlike CheckMission after a submit.
                    if (NewMission(false))
                    {
                        UnityAnalyticsManager.UserBuyDataEvent("ChangeMission");
                        MainGame2DUI.Instance().UpdateMissionRequireList(true);

                        return true;
                    }
                }
                else
                {
                    // When the coins cannot be spent, an error box with the large coin icon
                    // appears and the method returns false.
                    ShowErrorBox(GameText.getInstance().GetMessage(44), IconLoader.GetResourceTypeIcon_Big(ResourceType.Coins));
                }
                break;
            case ResourceType.Gems:
                if (StaticHelper.UserProfileValue_UseGem(resVal))
                {
                    if (NewMission(false))
                    {
                        UnityAnalyticsManager.UserBuyDataEvent("ChangeMission");
                        MainGame2DUI.Instance().UpdateMissionRequireList(true);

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
            default:
                break;
        }

        return false;
    }

    public void CheckMission()
    {
        // Uses floorBox, so it must follow a selection; a mission ID of -1 calls NewMission with
        // the wait flag set.
        DataObject.UserFloorBox userFloorBox = StaticHelper.GetFloorBox(floorBox.GetID());
        int missionID = (int)userFloorBox.getMissionID();

        if (missionID == -1)
        {
            NewMission(true);
        }
    }

    public bool NewMission(bool _waitTime = true)
    {
        // On success the profile is saved and the scene floor box rechecks its mission. On failure
        // the submit Button component is disabled.
        if (StaticHelper.NewFloorBox_Mission(floorBox.GetID(), false, _waitTime))
        {
            StaticHelper.SaveUserProfile_Locally();

            StaticHelper.DebugLog(" +NewMission In FloorBox (" + floorBox.GetID() + ")");
            floorBox.CheckMission();
            return true;
        }
        else
        {
            Debug.Log("<color=red>ERROR!!! Miss MissionData!!! (FB" + floorBox.GetID() + ")</color>");
            btnSubmit.enabled = false;
            return false;
        }
    }

    public void ShowErrorBox(string _msg, Sprite _sprite = null)
    {
        MainGame2DUI.Instance().ShowErrorMsgBox(_msg, _sprite);
    }

    public void ShowLockMask()
    {
        // Turned on after a successful submit or change; HoldLockMask turns it off.
        btnLockMask.gameObject.SetActive(true);
    }

    public void HoldLockMask()
    {
        btnLockMask.gameObject.SetActive(false);
    }

    public void PlayShowAnimation()
    {
        // Pausing and cancelling first drops any running tween on the panel, including a pending
        // close whose callback would otherwise call Hold right after reopening. The panel then
        // grows from 0.9 to 1.1 and settles at 1 over 0.2 s.
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);
        tranChild.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

        LeanTween.scale(tranChild.gameObject,
            new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() =>
            {
                LeanTween.scale(tranChild.gameObject,
                    new Vector3(1f, 1f, 1f), 0.1f);
            });
    }

    public void PlayHoldAnimation()
    {
        // Pops to 1.1 and back to 1 over 0.2 s, then deactivates the panel through Hold in the
        // last completion callback.
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);
        tranChild.transform.localScale = new Vector3(1f, 1f, 1f);

        LeanTween.scale(tranChild.gameObject,
            new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() =>
            {
                LeanTween.scale(tranChild.gameObject,
                    new Vector3(1f, 1f, 1f), 0.1f).setOnComplete(() =>
                    {
                        Hold();
                    });
            });
    }

    public void PlayUIAnimation()
    {
        // Pulses whichever of submit or change matches the selection and stops the other; both
        // stop when nothing is selected. Skipped while the panel is hidden.
        if (!IsShow()) { return; }

        if (selectedBox != null)
        {
            if (selectedBox.canSubmit)
            {
                animBtnSubmit.PlayAction();
                animBtnChange.StopAction();
            }
            else
            {
                animBtnSubmit.StopAction();
                animBtnChange.PlayAction();
            }
        }
        else
        {
            animBtnSubmit.StopAction();
            animBtnChange.StopAction();
        }
    }

    //Base
    public bool IsShow()
    {
        // activeSelf ignores parent objects, so this reports the panel's own flag even if an
        // ancestor is inactive.
        return tranSelf.gameObject.activeSelf;
    }

    public bool CanSubmit()
    {
        return canSubmit;
    }

    public int GetFirstRequireBox()
    {
        if (missionRequires != null)
        {
            if (missionRequires.Count > 0)
            {
                // Keeps the earlier selection while it is still within the new list. For example,
                // selection 5 with a list of four entries falls back to 0. Returns -1 for a null
                // or empty list.
                if (selectedBoxID != -1 && missionRequires.Count > selectedBoxID) { return selectedBoxID; }
                return 0;
            }            
        }

        return -1;
    }
}
