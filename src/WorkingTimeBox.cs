/*
 * A Unity UI panel that lets the player start, speed up and collect a timed job for one floor
 * box's building. Init chooses the floor box and sets the timer state from the saved floor record.
 * InitItemList then builds the cost and reward rows and the info text, and InitTimeBar fills the
 * time texts and may start the progress coroutine. ButtonClick acts on workTimerState: WAIT
 * creates a job, RUNNING pays for a speed-up, and FINISH collects the rewards. The canWorking flag
 * links these steps: InitItemList and AddItemRow write it, and CreateNewJob and PlayUIAnimation
 * read it, so the item list must be built before either of those runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class WorkingTimeBox : MonoBehaviour 
{
    /// <summary>
    /// Job phases: WAIT means no saved job, RUNNING means the job is still timing, and FINISH means
    /// the job has ended and its rewards are waiting to be collected.
    /// </summary>
    public enum TimerState
    {
        WAIT = 0,
        RUNNING,
        FINISH
    }

    [Header("WorkingTimeBox")]
    public Transform tranSelf;
    public Transform tranItemLayer;
    public Transform tranItemLayer2;
    public Transform tranMakeIcon;
    public MainFont txtTitle;
    public MainFont txtStart;
    public MainFont txtTime;
    public MainFont txtPercent;
    public Image imgWorkBar;
    public RawImage rawImgWorkBar;
    public UnityEngine.UI.Image imgBG;
    public Button btnStart;
    public Scale3DUI animBtnStart;
    [Space(5)]
    public ResTypeAndValueRowObj resVal;
    public ResTypeAndValueRowObj workerVal;
    [Space(5)]
    public Color colorWorking;
    public Color colorWaring;
    public Color colorFree;
    [Space(5)]
    //Rect
    public RectTransform rectChild;
    public Transform tranMakeIcon2;
    public Transform tranTitle_Work;
    public Transform tranTitle_Battle;
    [Space(5)]
    public List<ResTypeAndValueRowObj> resObjs; 
    [Header("InforBox")]
    public Transform tranInforBox;
    public MainFont txtInfor;
    public Button btnInfor;
    [Header("State")]
    //Data
    public TimerState workTimerState = TimerState.WAIT;
    /// <summary>
    /// InitItemList resets this to true, and AddItemRow clears it when a cost row needs more of a
    /// resource than the player owns.
    /// </summary>
    public bool canWorking = false;
    public FloorBox floorBox;
    //Time
    public float activeTime = 0;
    [Header("RowObject")]
    public GameObject resRowObject;
    //Timer
    private IEnumerator ienumWorkTimer;
    /// <summary>
    /// These are timestamps in the same long form as MonkeyTimer.GetTimeYMDHMSLong, because
    /// IEnumWorkTimer compares them directly with that value.
    /// </summary>
    private long workStartTime = 0;
    private long workEndTime = 0;

    void Start() 
    {
    }

    //Button
    public void ButtonClick(Button _btn)
    {
        // Every button passed in is recorded as selected and plays the click sound, but only
        // btnStart leads to a job action.
        GameManager.Instance().SetSelectedButton(_btn);
        SoundController.Instance().PlayButtonSound();
        if (_btn == btnStart)
        {
            switch(workTimerState)
            {
                case TimerState.WAIT:
                    {
                        //Work
                        if (CreateNewJob())
                        {
                            MainGame2DUI.Instance().HoldFuncationBox();
                        }
                        else
                        {
                            // When the job is refused, every row plays its animation. The tip
                            // message appears only for a resource shortfall. A worker shortfall
                            // shows its own error box inside CreateNewJob, and a floor that is
                            // already busy is refused silently.
                            for (int i = 0; i < resObjs.Count; i++)
                            {
                                resObjs[i].PlayAnim();
                            }

                            if (!canWorking)
                            {
                                MainGame2DUI.Instance().AddTilpBox(null, GameText.getInstance().GetMessage(28));
                            }//if
                        }//if
                    }break;
                case TimerState.RUNNING:
                    {
                        //Speed Up
                        if (SpeedUpWorking())
                        {
                            MainGame2DUI.Instance().HoldFuncationBox();

                            // The floor is told to finish only after SpeedUpWorking has both
                            // charged the player and saved the speed-up.
                            floorBox.FinishHouseWorking();
                        }
                    }break;
                // Collects the rewards. Any failure inside CallGetResItem is ignored here.
                case TimerState.FINISH:
                    {
                        //Get Item
                        CallGetResItem();

                    }break;
            }//Swtich
        }//if
    }//ButtonClick()

    public void Show(bool _show)
    {
        // The timestamp is taken on every call, including calls that hide the panel.
        activeTime = Time.time;
        tranSelf.gameObject.SetActive(_show);
    }//show
    public void Init(FloorBox _floorBox)
    {
        txtStart.SetText(string.Empty);
        txtTime.SetText("00:00:00");
        txtPercent.SetText("0%");
        imgWorkBar.fillAmount = 0;

        // A null argument falls back to the floor box currently selected in GameManager.
        if (_floorBox == null)
        {
            floorBox = GameManager.Instance().GetSelectionActiveFloorBox();
        }
        else
        {
            floorBox = _floorBox;
        }

        switch (floorBox.GetFloorBoxType())
        {
            // Any floor type that is not listed falls through to the MAIN layout and gets the work
            // title.
            default:
            case FloorBox.FloorBoxType.MAIN:
                {
                    txtTitle.SetText(GameText.getInstance().GetOther(24));
                    tranTitle_Work.gameObject.SetActive(true);
                    tranTitle_Battle.gameObject.SetActive(false);
                }break;
            case FloorBox.FloorBoxType.MONSTER:
                {
                    txtTitle.SetText(GameText.getInstance().GetOther(25));
                    tranTitle_Work.gameObject.SetActive(false);
                    tranTitle_Battle.gameObject.SetActive(true);
                }break;
        }//switch


        DataObject.UserFloorBox _ufb = StaticHelper.GetFloorBox(floorBox.GetID());
        // Not working gives WAIT. Working while the floor state is WORKING gives RUNNING. Anything
        // else gives FINISH. InitTimeBar can later overwrite this from the saved end time.
        if (!_ufb.getIsWorking())
        {
            workTimerState = TimerState.WAIT;
        }
        else if (floorBox.GetFloorState() == FloorBox.FloorState.WORKING)
        {
            workTimerState = TimerState.RUNNING;
        }
        else
        {
            workTimerState = TimerState.FINISH;
        }
            
        // The order matters. InitItemList reads workTimerState to decide whether to show cost
        // rows, so the state must be set first. InitTimeBar then settles the final state and the
        // time display.
        InitItemList(true);
        InitTimeBar();
        CloseInforBox();
    }//Init()
    public void InitItemList(bool _init)
    {
        if(resObjs != null)
        {
            for(int i = 0; i < resObjs.Count; i++)
            {
                Destroy(resObjs[i].gameObject);
            }//for
        }//if
        resObjs = new List<ResTypeAndValueRowObj>();

        //Clean
        canWorking = true;
        //Init
        bool _wait = (workTimerState == TimerState.WAIT);

        // The text built here ends up in the info box that ShowInforBox opens.
        StringBuilder _sb = new StringBuilder(string.Empty);
        int _add = 0;
        Building.BuildingType _bType = floorBox.GetBuilding().GetBuildingType();
        if (_wait)
        {
            _sb.Append(string.Format("{0} \r\n", GameText.getInstance().GetMessage(8)));
            // Building data keys 12, 14, 16, 18 and 20 hold cost resource types, and the key after
            // each one holds its amount. That gives five slots, for example type at 12 with its
            // count at 13. A type of -1 marks an empty slot, which is skipped.
            for (int i = 12; i <= 20; i += 2)
            {
                int _iRes = GameData_Building.GetBuildingValue(_bType, (GameData_Building.BuildingDataEnum)i);
                int _iCount = GameData_Building.GetBuildingValue(_bType, (GameData_Building.BuildingDataEnum)(i + 1));
                if (_iRes == -1) continue;
                AddItemRow(_init, tranItemLayer, _iRes, _iCount, true);

                // A comma goes before every entry after the first, and a line break follows it
                // before the 4th, 7th and later entries. For example, when _add is 3 the text gets
                // ", " then "\r\n" and then the entry.
                if (_add != 0)
                {
                    _sb.Append(", ");

                    if (_add%3 == 0)
                    {
                        _sb.Append("\r\n");
                    }
                }
                _sb.Append(GetMessage(_iRes, _iCount));
                _add++;
            }//for
        }//if
        tranMakeIcon.SetParent(null);

        // Cost rows are shown only in WAIT with at least one row. In every other case the
        // StringBuilder is replaced, so the info text starts with message 14 instead of the cost
        // list, and rectChild moves up by 45 units.
        if(_wait && resObjs.Count > 0)
        {
            tranMakeIcon2.gameObject.SetActive(true);
            //Show
            rectChild.anchoredPosition = new Vector2(0, 0);
            _sb.Append(string.Format("\r\n{0} \r\n", GameText.getInstance().GetMessage(10)));
        }//if
        else
        {
            tranMakeIcon2.gameObject.SetActive(false);
            rectChild.anchoredPosition = new Vector2(0, 45);
            _sb = new StringBuilder(string.Format("{0} \r\n", GameText.getInstance().GetMessage(14)));
        }//else
        //ItemReward
        _add = 0;
        // Reward slots use keys 22 to 30, paired the same way as the costs. They are listed in
        // every state without checking counts, so they never change canWorking. _add is reset so
        // the comma and line-break count starts again.
        for (int i = 22; i <= 30; i += 2)
        {
            int _iRes = GameData_Building.GetBuildingValue(_bType, (GameData_Building.BuildingDataEnum)i);
            int _iCount = GameData_Building.GetBuildingValue(_bType, (GameData_Building.BuildingDataEnum)(i + 1));
            if (_iRes == -1) continue;
            AddItemRow(_init, tranItemLayer2, _iRes, _iCount);

            if (_add != 0)
            {
                _sb.Append(", ");

                if (_add % 3 == 0)
                {
                    _sb.Append("\r\n");
                }
            }
            _sb.Append(GetMessage(_iRes, _iCount));
            _add++;
        }

        txtInfor.SetText(_sb.ToString());
    }//InitItemList()
    public void InitTimeBar()
    {
        // The displays are cleared first. Then there are three outcomes: the saved job is over
        // (FINISH), the job is still timing (RUNNING), or there is no job (WAIT).
        DataObject.UserFloorBox _ufb = StaticHelper.GetFloorBox(floorBox.GetID());
        txtStart.SetText(string.Empty);
        txtTime.SetText("00:00:00");
        txtPercent.SetText("0%");
        imgWorkBar.fillAmount = 0;

        if (_ufb.getIsWorking())
        {
            // A non-negative result from SubTimeYMDHms on the saved end time is treated as the job
            // being complete.
            bool _over = MonkeyTimer.SubTimeYMDHms(_ufb.getEndWorkTime()) >= 0;

            if (_over)
            {
                txtStart.SetText(GameText.getInstance().GetButton(16));
                txtTime.SetText(string.Empty);
                txtPercent.SetText("100%");
                imgWorkBar.fillAmount = 1;
                resVal.gameObject.SetActive(false);
                workerVal.gameObject.SetActive(false);
                // Passing zero for both times only stops any running coroutine and returns without
                // starting a new one.
                StartWorkTimer(0, 0);

                workTimerState = TimerState.FINISH;
            }//if
            else
            {
                txtStart.SetText(GameText.getInstance().GetButton(15));
                resVal.gameObject.SetActive(true);
                // The speed-up price is based on the workEndTime field. The coroutine recomputes
                // this price every frame while it runs.
                resVal.InitCount(GameData_WorkData.SPEED_UP_RES_TYPE, GameData_WorkData.GetSpeedUpDimaondCount(MonkeyTimer.SubTimeYMDHmsInvert(workEndTime)));//資源
                workerVal.gameObject.SetActive(false);

                // The full job length, adjusted for the floor's level, is shown until the
                // coroutine replaces it with the remaining time.
                int _defaultTime = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(), GameData_Building.BuildingDataEnum.GetTime);
                _defaultTime = GameData_Building.GetSubTimeValueByLevel((int)_ufb.getLevel(), _defaultTime);
                UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_Exact(_defaultTime));
                StartWorkTimer(_ufb.getStartWorkTime(), _ufb.getEndWorkTime());

                workTimerState = TimerState.RUNNING;
            }//else
        }//if
        else
        {
            // WAIT shows the job length and the number of workers needed. The worker row is hidden
            // when the building needs none.
            txtStart.SetText(GameText.getInstance().GetButton(14));

            int _defaultTime = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(), GameData_Building.BuildingDataEnum.GetTime);
            _defaultTime = GameData_Building.GetSubTimeValueByLevel((int)_ufb.getLevel(), _defaultTime);
            UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_Exact(_defaultTime));
            int _workerCount = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(), GameData_Building.BuildingDataEnum.WorkerCount);
            txtPercent.SetText("0%");
            imgWorkBar.fillAmount = 0;
            resVal.gameObject.SetActive(false);
            workerVal.gameObject.SetActive(_workerCount > 0);
            workerVal.SetString(string.Format("x{0}", _workerCount));
            StartWorkTimer(0, 0);
            workTimerState = TimerState.WAIT;
        }//else
    }//InitTimeBar()
    /// <summary>
    /// Makes one row under the given layer. Local position, rotation and scale are reset so the row
    /// sits at the layer's origin at unit size. When _checkCount is set, the owned amount is
    /// compared as a double and shown truncated to a long, and a shortfall locks the icon and
    /// clears canWorking.
    /// </summary>
    public void AddItemRow(bool _init, Transform _tranLayer, int _resType, int _count, bool _checkCount = false)
    {
        if (_resType == -1) return;
        ResTypeAndValueRowObj resObj = null;
        GameObject _btnObj = GameObject.Instantiate(resRowObject, Vector3.zero, Quaternion.identity) as GameObject;
        _btnObj.transform.name = string.Format("{0}", "_BtnRow");
        _btnObj.transform.SetParent(_tranLayer);
        _btnObj.transform.localPosition = Vector3.zero;
        _btnObj.transform.localEulerAngles = Vector3.zero;
        _btnObj.transform.localScale = Vector3.one;
        _btnObj.SetActive(true);
        resObj = _btnObj.GetComponent<ResTypeAndValueRowObj>();
        if (_checkCount)
        {
            double _haveCount = StaticHelper.GetResourceTypeCount(_resType);
            bool _enough = (_haveCount >= _count);
            resObj.Init(_resType, _count, (long)_haveCount);
            resObj.LockIcon(!_enough);
            if (!_enough) canWorking = false;
        }//if
        else
        {
            resObj.Init(_resType, _count);
        }//else
        resObjs.Add(resObj);
        //Anim
        if (_init)
        {
            resObj.PlayInitAnim();
        }//if
    }//AddItemRow()
    public string GetMessage(int _resType, int _count)
    {
        // Empty slots give an empty string. Otherwise the result looks like "<resource name> x3".
        if (_resType == -1) return string.Empty;
        return string.Format("{0} x{1}", StaticHelper.GetResTypeName(_resType), _count);
    }//GetMessage()
    //Create Job
    public bool CreateNewJob()
    {
        // The job is refused when the floor is already building or working, or when the last
        // InitItemList found a resource shortfall.
        DataObject.UserFloorBox _ufb = StaticHelper.GetFloorBox(floorBox.GetID());
        bool _isSameBuilding = (_ufb.getIsBuilding() || _ufb.getIsWorking());
        if (_isSameBuilding || !canWorking) return false;

        //Check Have Available Worker
        Building.BuildingType _bType = floorBox.GetBuilding().GetBuildingType();
        int _free = ActorController.Instance().GetFreeActorCount();
        int _need = GameData_Building.GetBuildingValue(_bType, GameData_Building.BuildingDataEnum.WorkerCount);
        // For example, 2 free workers and 3 needed shows "2/3" with the 2 in red, next to the big
        // population icon.
        if (_free < _need)
        {
            ShowErrorBox(string.Format("{0}{1} : <color=red>{2}</color>/{3}", GameText.getInstance().GetMessage(7), GameText.getInstance().GetOther(6), _free, _need), IconLoader.GetResourceTypeIcon_Big(ResourceType.MaxPeople));
            return false;
        }


        //計算工時
        int _defaultTime = GameData_Building.GetBuildingValue(floorBox.GetBuilding().GetBuildingType(), GameData_Building.BuildingDataEnum.GetTime);
        // The level-adjusted duration is added to the current timestamp to give the end time that
        // gets saved.
        _defaultTime = GameData_Building.GetSubTimeValueByLevel((int)_ufb.getLevel(), _defaultTime);
        long _tStart = MonkeyTimer.GetTimeYMDHMSLong();
        long _tEnd = MonkeyTimer.NextTimeYMDHMSLong(_defaultTime, _tStart);
        //Actor WaitWorking
        this.floorBox.InitWorkingData(true, _defaultTime, _need, ActorWorker.WorkingType.Work_In_Building);
        List<ActorObject> _lstWorkActor = ActorController.Instance().CallActorWorkInBuilding(this.floorBox, _need);
        // When the building needs no workers, a null list is accepted and the job goes ahead.
        if(_need > 0 && _lstWorkActor == null)
        {
            floorBox.DeleteWorkData();
            Debug.Log("Delete Work Space...");
            return false;//不工作
        }

        //用掉資源
        int _resIndex = 0;
        // Each of the five cost slots is charged, including -1 slots. The on-screen effect appears
        // only for real types and is delayed by index times the animation time, so the third
        // charged resource starts after 2 * SUBOBJITEM_ANIMATION_TIME.
        for (int i = 12; i <= 20; i += 2)
        {
            int _iRes = GameData_Building.GetBuildingValue(_bType, (GameData_Building.BuildingDataEnum)i);
            int _iCount = GameData_Building.GetBuildingValue(_bType, (GameData_Building.BuildingDataEnum)(i + 1));
            StaticHelper.UseResourceType(_iRes, _iCount);

            if (_iRes != -1)
            {
                MainGame2DUI.Instance().AddSubObjInScreen(floorBox, _iRes, _iCount, false, _resIndex++ * SubObjItem.SUBOBJITEM_ANIMATION_TIME);
            }
        }
        //Building_ExpItem
        long _count = 0;
        // Adds up the amounts of reward slots whose type is 1. The total is saved with the floor's
        // working record.
        for (int i = 22; i <= 30; i += 2)
        {
            int _iRes = GameData_Building.GetBuildingValue(_bType, (GameData_Building.BuildingDataEnum)i);
            int _iCount = GameData_Building.GetBuildingValue(_bType, (GameData_Building.BuildingDataEnum)(i + 1));

            if(_iRes == 1)
            {
                _count += _iCount;
            }
        }//for
            
        StaticHelper.SaveFloorBox_Working(floorBox.GetID(), true, _tEnd, _count);


        //成就累積
        MissionListController.Instance().LogAction_WithAction(10000 + (int)_bType, 1, -1, -1);

        // The profile is saved after resources are spent and the floor record is written. The
        // floor then waits for its workers, and IEnumWorkTimer starts counting only once they are
        // all ready.
        StaticHelper.SaveUserProfile_Locally();
        floorBox.StartWaitFullWorkerToWorking();


        MainGame2DUI.Instance().UpdateALLStoreUICountValue();
        MainGame2DUI.Instance().UpdateActorInforBox();
        StaticHelper.DebugLog(string.Format("New Working In Floor({0}), Start Time : {1},  Work Time : {2}, End Time : {3}", floorBox.GetID(), MonkeyTimer.GetTimeFormatYMDHMS(), _defaultTime, _tEnd));
        return true;
    }
    //Speed Up
    public bool SpeedUpWorking()
    {
        // The price comes from the time left until workEndTime. Only Coins and Gems are handled,
        // so any other configured type returns false without charging anything.
        int _diamond = GameData_WorkData.GetSpeedUpDimaondCount(MonkeyTimer.SubTimeYMDHmsInvert(workEndTime));
        switch (GameData_WorkData.SPEED_UP_RES_TYPE)
        {
            case ResourceType.Coins:
                {
                    // The shortfall message only appears when paying fails. If paying succeeds but
                    // the floor speed-up save fails, the coins are given back and the method
                    // returns false with no message.
                    if (StaticHelper.UserProfileValue_UseCoin(_diamond))
                    {
                        if (StaticHelper.SaveFloorBox_WorkingSpeedUp(floorBox.GetID()))
                        {
                            StaticHelper.SaveUserProfile_Locally();
                            UnityAnalyticsManager.UserBuyDataEvent("SpeedUp_Work");
                            return true;
                        }//if
                        //Refund
                        StaticHelper.addUserProfileValue_Coin(_diamond);
                    }//if
                    else
                    {
                        ShowErrorBox(GameText.getInstance().GetMessage(44), IconLoader.GetResourceTypeIcon_Big(ResourceType.Coins));
                    }
                }break;
            case ResourceType.Gems:
                {
                    if (StaticHelper.UserProfileValue_UseGem(_diamond))
                    {
                        if (StaticHelper.SaveFloorBox_WorkingSpeedUp(floorBox.GetID()))
                        {
                            StaticHelper.SaveUserProfile_Locally();
                            UnityAnalyticsManager.UserBuyDataEvent("SpeedUp_Work");
                            return true;
                        }//if
                        //Refund
                        StaticHelper.addUserProfileValue_Gem(_diamond);
                    }//if
                    else
                    {
                        ShowErrorBox(GameText.getInstance().GetMessage(43), IconLoader.GetResourceTypeIcon_Big(ResourceType.Gems));
                    }
                }break;
        }//switch
        return false;
    }//SpeedUpWorking()
    //ErrorBox
    public void ShowErrorBox(string _msg, Sprite _sprite = null)
    {
        MainGame2DUI.Instance().ShowErrorMsgBox(_msg, _sprite);
    }

    //Action
    public bool CallGetResItem()
    {
        // Workers are released and work states are removed only after the rewards are granted and
        // saved.
        if (GetWorkingResItem())
        {
            MainGame2DUI.Instance().HoldFuncationBox();
            floorBox.CleanWorker();
            floorBox.RemoveALLWorkState();
            return true;
        }
        return false;
    }

    public bool GetWorkingResItem()
    {
        // Collection is refused while the floor reports that its working timer has started. The
        // rewards are granted only if the finish save succeeds.
        if(floorBox.StartedWorkingTimer()) return false;
        if (StaticHelper.SaveFloorBox_WorkingFinish(floorBox.GetID()))
        {
            Building.BuildingType _bType = floorBox.GetBuilding().GetBuildingType();

            bool _addLvUp = false;
            bool _reqInit = false;

            //獲得道具
            for (int i = 22; i <= 30; i += 2)
            {
                int _iRes = GameData_Building.GetBuildingValue(_bType, (GameData_Building.BuildingDataEnum)i);
                int _iCount = GameData_Building.GetBuildingValue(_bType, (GameData_Building.BuildingDataEnum)(i + 1));

                // Type 102 is paid as building experience. _reqInit keeps the first true result
                // from addUserProfileValue_BuildingExp, and later results are ignored once it is
                // true. Every other type is added as an item and shown on screen.
                if (_iRes == 102)
                {
                    _addLvUp = true;
                    if (!_reqInit)
                    {
                        _reqInit = StaticHelper.addUserProfileValue_BuildingExp(floorBox.GetID(), _iCount);
                    }//if
                    else
                    {//累計
                        StaticHelper.addUserProfileValue_BuildingExp(floorBox.GetID(), _iCount);
                    }//else
                }//if
                else
                {
                    StaticHelper.Building_AddItem(floorBox.GetID(), _iRes, _iCount);
                    MainGame2DUI.Instance().AddItemObjInScreen(floorBox, _iRes, _iCount);
                }//else
            }//for

            //Check Level Up
            if (_addLvUp)
            {
                //成就累積
                MissionListController.Instance().LogAction(36000, 1, -1, -1);

                // After a level-up, the saved level is read back and applied to the floor box
                // before the level-up effect is shown.
                if (_reqInit)
                {
                    int _level = (int)StaticHelper.GetFloorBox(floorBox.GetID()).getLevel();
                    floorBox.SetBuildingLevel(_level);
                    MainGame2DUI.Instance().AddLevelUpObjInScreen(floorBox);

                    //Analytics
                    UnityAnalyticsManager.UserLevelUpBuildingDataEvent(string.Format("{0}_LEVEL_{1}", _bType.ToString(), _level));
                }//if
            }

            StaticHelper.SaveUserProfile_Locally();
            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.GetRes, true);
            return true;
        }//if
        return false;
    }
    //推播重新整理
    public void UpdateUIValue(int _resType)
    {
        // Rebuilds the panel only while it is shown and waiting, without the first-show row
        // animations, so cost locks and the start button update when resources change.
        if (IsShow() && workTimerState == TimerState.WAIT)
        {
            InitItemList(false);
            InitTimeBar();
            PlayUIAnimation();
        }//if
    }//UpdateUIValue()
    public void Exit()
    {
        StopALLTimer();
    }
    public void StopALLTimer()
    {
        StopWorkTimer();
    }
    //工作時間
    [ContextMenu("StartWorkTimer")]
    public void StartWorkTimer(long _startTime, long _endTime)
    {
        // The previous coroutine is stopped first so only one timer runs at a time. Zero for both
        // times means stop only. Otherwise the state becomes RUNNING.
        StopWorkTimer();

        if (_startTime == 0 && _endTime == 0) return;

        workTimerState = TimerState.RUNNING;
        workStartTime = _startTime;
        workEndTime = _endTime;
        ienumWorkTimer = IEnumWorkTimer();
        StartCoroutine(ienumWorkTimer);
    }//StartWorkTimer()
    IEnumerator IEnumWorkTimer()
    {
        while(true)
        {
            // Phase one checks every 0.1 s until all workers are ready and the floor's timer has
            // started. It then replaces the passed times with the floor's own start and end.
            if (floorBox.ALLWorkerReady() && floorBox.StartedWorkingTimer())
            {
                workStartTime = floorBox.GetStartWorkTime();
                workEndTime = floorBox.GetEndWorkTime();

                break;
            }//if
                
            yield return new WaitForSeconds(0.1f);
        }//while

        StaticHelper.DebugLog(string.Format("Start Timer!!!  StartTime : {0} EndTime : {1} NowTime : {2}", workStartTime, workEndTime, MonkeyTimer.GetTimeFormatYMDHMS()));
        while (true)
        {
            long lNowTime = MonkeyTimer.GetTimeYMDHMSLong();
            // For example, with 100 s from start to end and 25 s left, the percent is 1 - 25/100 =
            // 0.75, shown as "75%". The value is clamped to the range 0 to 1, and a zero-length
            // range shows 100%.
            float ICurrRangeTime = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, lNowTime);
            float IDefineRangeTime = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, workStartTime);
            float IPercent = 1;

            if (IDefineRangeTime != 0)
            {
                IPercent = Mathf.Max(0, Mathf.Min(1, 1 - ICurrRangeTime / IDefineRangeTime));
            }//if
            imgWorkBar.fillAmount = IPercent;//顯示比例
            UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(workEndTime, lNowTime)); //秒
            txtPercent.SetText(string.Format("{0:0}%", IPercent * 100));
            resVal.InitCount(GameData_WorkData.SPEED_UP_RES_TYPE, GameData_WorkData.GetSpeedUpDimaondCount(MonkeyTimer.SubTimeYMDHmsInvert(workEndTime)));//資源
            // When the current time reaches the end time, the loop shows the final text and 100%
            // and stops. Otherwise it refreshes again at the end of the frame.
            if (lNowTime >= workEndTime)
            {
                UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(workEndTime));
                txtPercent.SetText(string.Format("{0:0}%", 100f));
                break;
            }//if
            yield return new WaitForEndOfFrame();
        }//while

        // workTimerState is not changed here. FINISH is set on the next Init or InitTimeBar.
        MainGame2DUI.Instance().HoldFuncationBox();
    }//IEnumWorkTimer()
    public void UpdateTimerText(string _time)
    {
        txtTime.SetText(string.Format("{0} : {1}", GameText.getInstance().GetOther(5), _time));
    }
    public void StopWorkTimer()
    {
        // Does nothing when no coroutine is stored, so it can be called repeatedly from Exit and
        // StartWorkTimer.
        if (ienumWorkTimer != null)
        {
            StopCoroutine(ienumWorkTimer);
            ienumWorkTimer = null;
        }//if
    }//StopWorkTimer()
    //PlayAnim
    public void PlayUIAnimation()
    {
        // The start button animates only when the last item list found every cost covered.
        if (!IsShow()) return;

        if (canWorking)
        {
            animBtnStart.PlayAction();
        }//if
        else
        {
            animBtnStart.StopAction();
        }
    }//PlayUIAnimation()
    //InforBox
    public void ShowInforBox()
    {
        // The box is placed at the pointer, moved left by the finger width and up by 45. Earlier
        // tweens are cancelled, then the box scales from 0.9 to 1 over 0.1 s.
        Vector3 _pos = Input.mousePosition;
        _pos.x -= GameData_Default.FINGER_SIZE_WIDTH;
        _pos.y += 45;
        _pos.z = 0;
        tranInforBox.position = _pos;
        tranInforBox.gameObject.SetActive(true);
        LeanTween.pause(tranInforBox.gameObject);
        LeanTween.cancel(tranInforBox.gameObject);
        tranInforBox.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        LeanTween.scale(tranInforBox.gameObject, new Vector3(1f, 1f, 1f), 0.1f);
    }
    public void CloseInforBox()
    {
        tranInforBox.gameObject.SetActive(false);
    }
    //IsShow
    public bool IsShow()
    {
        // Checks activeSelf, so an inactive parent does not make this return false.
        return tranSelf.gameObject.activeSelf;
    }
    public bool IsFinishWork()
    {
        return workTimerState == TimerState.FINISH;
    }//IsFinishWork()
    //IsSameFloorBox
    public bool IsSameFloorBox(FloorBox _floorBox)
    {
        // Compares floor IDs and returns false when either floor box is null.
        if (floorBox != null && _floorBox != null && floorBox.GetID() == _floorBox.GetID()) return true;
        return false;
    }
    //GetActiveTime
    public float GetActiveTime()
    {
        return activeTime;
    }
    public TimerState GetWorkTimerState()
    {
        return workTimerState;
    }
    public Button GetMainButton()
    {
        return btnStart;
    }
}//WorkingTimeBox
