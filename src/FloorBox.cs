/*
 * Runs one cell of an island grid, and its state and timers are kept in step with the saved user
 * profile through StaticHelper. It loads a floor, a building and an optional monster as children,
 * and it turns clicks passed in through RayCastCall into UI, build, work and mission actions. Work
 * follows a fixed chain: InitWorkingData registers a job and sets its times. A wait coroutine then
 * polls every 0.2 s until enough ActorWorkers have arrived and started. A timer coroutine then
 * polls once a second against the saved end time and calls a finish method, which frees the
 * workers and, for rubble, pays out items. Construction uses the same wait-then-timer pattern.
 * Each coroutine is held in a field so that its Stop method can cancel it and OnEnable can resume
 * it, and every Start method stops the previous instance first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FloorBox : MonoBehaviour
{
    /// <summary>
    /// Phase of the cell. NULL is idle, BUILDING is set while construction runs, and WORKING is set
    /// while a clear or a production job runs. The build timer, the working timer, InitWorkingData
    /// and the finish methods all rewrite it.
    /// </summary>
    public enum FloorState
    {
        NULL = 0,
        BUILDING = 1,
        WORKING = 2
    }

    /// <summary>
    /// Returned by GetBuildingWorkType and passed to the state icon when a job ends, so the icon
    /// can pick its finish graphic by kind of work.
    /// </summary>
    public enum BuildingWorkType
    {
        IDLE = 0,
        BUILD = 1,
        FARM = 2,
        Clear_Tree = 3,
        Clear_Stone = 4,
        FOOD = 5,
        MONSTER = 6
    }

    /// <summary>
    /// Kind of the cell. InitBuilding copies it from the loaded Building's floorBoxType, and
    /// InitMonster forces MONSTER. It selects the branch in Clicked and drives CanEdit, CanWork and
    /// ClickSound. HadWorker tests its int value against 0, which is NULL.
    /// </summary>
    public enum FloorBoxType:int
    {
        NULL     = 0 ,
        MAIN     = 1 ,
        TREE     = 2 ,
        FOOD     = 3 ,
        STORE    = 4 ,
        FARM     = 5 ,
        MONSTER  = 6 ,
        RUBBLISH = 7 ,
        SHOP     = 8 ,
        CASTLE   = 9 ,
        WAR      = 10 ,
        DEFENCE  = 11,
        LUCKDROP = 12,
        ADVENTURE = 13,
        BUILD = 100
    }
    /// <summary>
    /// Reference to this box that is handed to controllers and UI calls everywhere instead of this.
    /// Nothing in this class assigns it, so it comes from serialized data.
    /// </summary>
    public FloorBox self;

    [Header("Layer")]
    public Transform  tranSelf;          //自己Transform
    public Transform  tranChild;         //子Layer
    public Transform  tranFloor;         //FLoor產生在此
    public Transform  tranBuilding;      //Building產生在此
    public Transform  tranActor;         //生物產生在此或Prefab
    public Transform  tranItem;          //物品產生在此或Prefab

    [Header("StateIcon")]
    public FloorBoxStateIcon stateIcon;

    [Header("Other_stateIcon")]
    public Transform tranState;        //狀態Icon
    public Transform tranStatePointY;  //狀態Icon的Point

    public Transform  tranArrow;         //箭頭訊號
    public Transform  tranSubmit;        //讚訊號
    public Transform  tranMonsterIcon;   //怪物訊號
    public Transform  tranLuckDropIcon;  //幸運抽獎訊號

    [Space(5)]
    public Transform tranRequire;        //物品需求
    public SpriteRenderer sprRequire;    //物品需求圖示
    public ScaleOnce3DUI  scaleRequire;  //Require縮放

    [Header("State")]
    public FloorBoxType floorBoxType;     //FloorBox類型
    /// <summary>
    /// Written by the build and work timers, by InitWorkingData and InitData, and by the finish
    /// methods. Only GetFloorState reads it here.
    /// </summary>
    public FloorState   floorState;       //目前狀態

    [Space(5)]
    public int level;
    public long exp;

    /// <summary>
    /// Starts true. LockFloor changes it and pushes the value to the floor, building and monster.
    /// Clicked treats a locked box as a request to expand the island.
    /// </summary>
    public bool isLocked = true;          //是否上鎖
    [Header("Build")]
    public bool   isBuild;                //是否為建造中
    /// <summary>
    /// Construction start and end as longs in the format that MonkeyTimer's YMDHMS helpers produce
    /// and compare. They are loaded from the save in the data form of InitBuilding and again in
    /// IEnumWaitBuild once the builders are ready.
    /// </summary>
    public long   startBuildTime = 20161001120000;  //目前開始蓋時間
    public long   endBuildTime = 20161001120000;    //目前結束蓋時間

    [Header("Working")]
    public ActorWorker.WorkingType workingType;    //工作類型
    public bool isWorking;                         //是否正在工作         
    public long startWorkTime = 20161001120000;    //目前開始工作時間
    public long endWorkTime = 20161001120000;      //目前結束工作時間
    /// <summary>
    /// Length of the job in seconds. InitData recomputes it from the saved start and end times, and
    /// IEnumWaitWorking uses it to set endWorkTime from the moment the last worker is ready.
    /// </summary>
    public long workingTime;                       //工作結束所需時間
    /// <summary>
    /// AddWorker refuses workers beyond this count, and FullWorker compares the list size against
    /// it. With 0 the work is ready at once on an empty list.
    /// </summary>
    public int  targetWorkerCount;                 //工作結束需要几個角色(每一個角色提供幾点合作力)

    [Header("Mission")]
    public int  missionID    = -1;                 //目前的任務ID
    public long nextWorkTime = 20161001120000;     //下一個任務開始時間

    [Header("Floor")]
    public Floor floor;

    [Header("Building")]
    public Building building;

    [Header("Fence")]
    public List<SpriteRenderer> fences;

    [Header("Monster")]
    public Monster monster;         //目前出現怪物

    [Header("Adventure")]
    public bool isAdventure = false;
    [Header("FloorPoint")]
    public FloorPoint floorPoint;

    /// <summary>
    /// Slots can hold null. AddActor refills null slots before it appends, and GetActorCount counts
    /// only the non-null entries.
    /// </summary>
    [Header("InActor")]
    public List<ActorObject> inActors;

    /// <summary>
    /// Workers assigned to the current job. It is replaced with a new list whenever a job starts or
    /// ends, so references held to an older list go stale.
    /// </summary>
    [Header("Workers")]
    public List<ActorWorker> inWorkders; //進入開始工作的角色

    [Header("Click")]
    public long clickTime = 20161001120000;

    [Header("RayCastCall")]
    public RayCastCall rayCastCall;

    /// <summary>
    /// A non-null value means the coroutine is running or was paused when the object was disabled.
    /// Each Stop method nulls its field, so OnEnable resumes only the timers that were never
    /// stopped on purpose.
    /// </summary>
    private IEnumerator ienumWaitBuilder;     //等待足夠角色開始蓋         協程
    private IEnumerator ienumWaitWorker;      //等待足夠角色開始工作       協程

    private IEnumerator ienumBuildTimer;      //建造結束時間計時器        協程
    private IEnumerator ienumWorkingTimer;    //建造結束工作時間計時器    協程
    private IEnumerator ienumNextMissionTimer;//下次開始任務時間計時器      協程
    private IEnumerator ienumMonsterTimer;    //Monster計時器              協程
    /// <summary>
    /// Public, unlike the other coroutine fields, but it follows the same Start/Stop rules through
    /// StartLuckDropTimer and StopLuckDropTimer.
    /// </summary>
    public  IEnumerator ienumLuckDropTimer;    //LuckDrop計時器             協程

    //顯示文字
    [Header("3DText")]
    public Transform tranFloorBoxText;
    public TextMesh txtFloorBox;
    public Transform tranTextBG;


    public int adventureID = -1;

    public void Enter()
    {
    }

    /// <summary>
    /// The branches are tested in a fixed priority: adventure boxes, arrow-target selection, locked
    /// boxes, buying a floor, buying a building, moving a building, then the edit-icon callers, and
    /// last the type-specific default action. Only the first match runs. A click on a locked
    /// adventure box does nothing beyond updating the selection.
    /// </summary>
    public void Clicked(RayCastCall.Caller _caller)
    {
        // The selection is set before any branch, so even ignored or locked clicks change it. The
        // MOVE_BUILDING branch reads GetPrevSelectionActiveFloorBox after this call.
        GameManager.Instance().SetSelectionActiveFloorBox(self);
        if(floorBoxType == FloorBoxType.ADVENTURE)
        {
            if(IsLocked())
            {

            }
            else
            {
                FadeIn();
                ClickSound();
                Adventure2DUI.Instance().ShowAdventureInforBox(self);
            }
        }
        else if(GameManager.Instance().GetState() == GameManager.State.SELECT_ARROW_TARGET && !IsShowArrowSign())
        {
            // In arrow-target selection, an unlocked box that does not show the guide arrow only
            // bounces and plays its sound.
            if(!IsLocked())
            {
                FadeIn();
                ClickSound();
            }
        }
        else if(IsLocked())
        {
            // Clicking a locked cell hides the other UI and opens the expand dialog.
            MainGame2DUI.Instance().HoldALL(true);
            MainGame2DUI.Instance().ShowExpandBox(true);
        }
        else if(GameManager.Instance().GetState() == GameManager.State.BUYING_FLOOR)
        {
            CameraMove.Instance().SetMoveToTarget(self,0.4f);
            MainGame2DUI.Instance().GetMainBuildingBox().GetBuyFloorBox().ShowConfirmBox();
            // Every other box is held so only this one stays active while the purchase confirm box
            // is open.
            FloorController.Instance().HoldAllFloorBoxWithOut(self.GetID(), true);
            FadeIn();
            ClickSound();
        }
        else if(GameManager.Instance().GetState() == GameManager.State.BUYING_BUILDING)
        {
            CameraMove.Instance().SetMoveToTarget(self,0.4f);
            MainGame2DUI.Instance().GetMainBuildingBox().GetBuyBuildingBox().ShowConfirmBox();
            FloorController.Instance().HoldAllFloorBoxWithOut(self.GetID(),true);
            FadeIn();
            ClickSound();
        }
        else if(GameManager.Instance().GetState() == GameManager.State.MOVE_BUILDING)
        {
            // If the move fails, the game stays in MOVE_BUILDING with the boxes still held, so the
            // player can pick another target.
            if(FloorController.Instance().MoveBuildingTo(GameManager.Instance().GetPrevSelectionActiveFloorBox(),self) == true)
            {
                GameManager.Instance().SetStateWithNULL();
                FloorController.Instance().UnHoldALLBuildingFloorBox();
                MainGame2DUI.Instance().GetShopBar().ShowShopButton(true);
                ClickSound();
            }
        }
        else if(_caller == RayCastCall.Caller.STATE_FLIP)
        {
            // STATE_FLIP, STATE_MOVE and STATE_DELETE come from the edit icons that
            // ShowEditorState added.
            InvertFlip();
            ClickSound();
        }
        else if(_caller == RayCastCall.Caller.STATE_MOVE)
        {
            // The edit icons are removed before move mode begins, so they do not stay on the
            // source box.
            RemoveALLEditState();
            GameManager.Instance().SetState(GameManager.State.MOVE_BUILDING);
            FloorController.Instance().HoldALLBuildingFloorBox(true);
            MainGame2DUI.Instance().GetShopBar().ShowShopButton(false);
            SoundController.Instance().PlayButtonSound();
        }
        else if(_caller == RayCastCall.Caller.STATE_DELETE)
        {
            RemoveALLEditState();
            MainGame2DUI.Instance().GetMainBuildingBox().ShowDeleteBox(true);
            SoundController.Instance().PlayButtonSound();
        }
        else if(_caller == RayCastCall.Caller.STATE_WORK)
        {
        }
        else
        {
            // Default click: close any open edit icons on every box, then hide or show the UI
            // depending on whether arrow-target selection is active.
            GameManager.Instance().RemoveALLFloorBoxEditState();
            if(GameManager.Instance().GetState() == GameManager.State.SELECT_ARROW_TARGET)
            {
                MainGame2DUI.Instance().HoldALL(false);
            }else
            {
                MainGame2DUI.Instance().HoldALL(true);
            }
            if(floorBoxType != FloorBoxType.ADVENTURE)
            {
                // Only a hit on the floor itself, not on the building, sends actors walking to
                // this cell.
                if(_caller == RayCastCall.Caller.FLOOR)
                {
                    ClickFloorBoxSpace();
                }
            }

            switch(floorBoxType)
            {
                case FloorBoxType.CASTLE:
                {
                    MainGame2DUI.Instance().ShowMainInforBox(MainInforBox2DUI.PageState.TECHNOLOGY);
                    break;
                }

                case FloorBoxType.BUILD:
                {
                    MainGame2DUI.Instance().ShowFuncationBox_BuildBox(true);
                    break;
                }
                case FloorBoxType.LUCKDROP:
                {
                    MainGame2DUI.Instance().ShowLuckDropBox(true,self);
                    break;
                }

                case FloorBoxType.RUBBLISH:
                {
                    // A rubble cell clears as whatever its building's working type says. Any type
                    // other than Clear_Tree is treated as Clear_Stone.
                    switch(GetBuilding().GetWorkingType())
                    {
                        case ActorWorker.WorkingType.Clear_Stone:
                        {
                            InitWorkingData(ActorWorker.WorkingType.Clear_Stone);
                            break;
                        }
                        case ActorWorker.WorkingType.Clear_Tree:
                        {
                            InitWorkingData(ActorWorker.WorkingType.Clear_Tree);
                            break;
                        }
                        default:
                        {
                            InitWorkingData(ActorWorker.WorkingType.Clear_Stone);
                            break;
                        }
                    }
                    break;
                }
                case FloorBoxType.NULL:
                {
                    ClickFloorBoxSpace();
                    break;
                }
                case FloorBoxType.MAIN:
                {
                    MainGame2DUI.Instance().ShowFuncationBox_MissionBox(true);
                    break;
                }
                case FloorBoxType.TREE:
                case FloorBoxType.FOOD:
                case FloorBoxType.STORE:
                case FloorBoxType.FARM:
                case FloorBoxType.MONSTER:
                case FloorBoxType.SHOP:
                case FloorBoxType.DEFENCE:
                {
                    // A finished job pays out only if GetWorkingResItem succeeds. That call
                    // returns false while the working timer still runs or when the save refuses
                    // the finish. The building animation, the workers and the work icons are
                    // cleared only after a successful payout.
                    if(StaticHelper.IsFinishWorking(GetID()))
                    {
                        {
                            if(GetWorkingResItem())
                            {
                                GetBuilding().EndWorkingAnim();
                                CleanWorker();
                                RemoveALLWorkState();
                            }
                        }
                    }else
                    {
                        MainGame2DUI.Instance().ShowFuncationBox_WorkingBox(true);
                    }
                    break;
                }

                case FloorBoxType.WAR:
                {
                    // BuildMonster(false) decides the outcome. On success the monster icon is
                    // hidden and the profile is saved. On WAIT_TIME a tip shows the next creation
                    // time, if there is one. On NO_POWER a fixed message is shown.
                    switch(GetBuilding().GetWarBuilding().BuildMonster(false))
                    {
                        case WarBuilding.ResReturn.SUCCESS:
                        {
                            ShowMonsterIcon(false);
                            GetBuilding().PlayAnim(Building.BuildingAnim.CLICK);
                            // The action ID is built by adding the building type index to a fixed
                            // base, so each building type logs under its own ID.
                            MissionListController.Instance().LogAction_WithAction(10000 + GetBuilding().GetBuildingTypeIndex(),1);
                            StaticHelper.SaveUserProfile_Locally(true);
                            break;
                        }
                        case WarBuilding.ResReturn.WAIT_TIME:
                        {
                            string strTime = StaticHelper.GetNextMonsterCreateTime(GetID());
                            if(!string.IsNullOrEmpty(strTime))
                            {
                                MainGame2DUI.Instance().AddTilpBox(GetSitPoint(),string.Format("{0}",strTime));
                            }
                            break;
                        }
                        case WarBuilding.ResReturn.NO_POWER:
                        {
                            MainGame2DUI.Instance().AddTilpBox(transform,GameText.getInstance().GetMessage(18));
                            break;
                        }
                        default:
                            break;
                    }
                    break;
                }

                case FloorBoxType.ADVENTURE:
                {
                    Adventure2DUI.Instance().ShowAdventureInforBox(self);
                    break;
                }
            }

            // A building with its own click sound plays its click animation instead of the box
            // bounce and the generic sound.
            if(GetBuilding() != null && GetBuilding().HadBuildingClickSound())
            {
                GetBuilding().PlayAnim(Building.BuildingAnim.CLICK);
            }else
            {
                FadeIn();
                ClickSound();
            }
        }
    }

    /// <summary>
    /// Ignored while GameManager holds any state. Otherwise, an unlocked box becomes the selection
    /// and shows its edit icons if CanEdit allows it.
    /// </summary>
    public void LongClicked()
    {
        if(GameManager.Instance().HadState())
        {
            return;
        }
        if(IsLocked())
        {

        }else
        {
            GameManager.Instance().SetSelectionActiveFloorBox(self);
            if(CanEdit() && ShowEditorState())
            {

            }
        }
    }

    public void ClickFloorBoxSpace()
    {
        // Accepts a click only when at least one unit has passed since clickTime. For the accepted
        // click, the mouse position becomes a world point on the z = 0 plane, and the actors go to
        // the nearest move point of this cell.
        if(MonkeyTimer.SubTimeYMDHms(clickTime) >= 1)
        {
            Vector3 vecWorldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition); 
            vecWorldPoint.z = 0f;
            clickTime = MonkeyTimer.GetTimeYMDHMSLong();
            ActorController.Instance().CallActorMoveToFloorBox(self,false,GetMovePointer().GetNearPointID(vecWorldPoint));
        }
    } 

    [ContextMenu ("Test_RandomInitFloor")]
    public bool Test_RandomInitFloor()
    {
        // Unity's integer Random.Range excludes its upper bound, so this picks floor type 1, 2 or
        // 3.
        Floor.FloorType ffT = (Floor.FloorType)Random.Range(1,4);

        return InitFloor(ffT);
    }

    /// <summary>
    /// Replaces any existing floor, loads the prefab and parents it under tranFloor with a zero
    /// local transform. Its RayCastCall is linked to this box so clicks on the floor reach Clicked.
    /// The building position and the sorting layers are then realigned. If the resource is missing,
    /// the method logs it, returns false and leaves floor null.
    /// </summary>
    public bool InitFloor(Floor.FloorType _floorType)
    {
        if(floor != null)
        {
            Destroy(floor.gameObject);
            floor = null;
        }
        GameObject objFloor = FloorObjectLoader.ResLoadFloor(_floorType);
        if(objFloor != null)
        {
            objFloor.transform.name = string.Format("{0}",_floorType);
            objFloor.transform.parent  = tranFloor;
            objFloor.transform.localPosition    = Vector3.zero;
            objFloor.transform.localEulerAngles = Vector3.zero;
            objFloor.transform.localScale       = Vector3.one;
            floor = objFloor.GetComponent<Floor>();
            // Init runs after floor is assigned and placed, so the floor sees its final parent.
            floor.Init(self);

            RayCastCall rayCall = objFloor.GetComponent<RayCastCall>();
            rayCall.rayCastTarget = rayCastCall;

            UpdateBuildingPositionWithFloor();
            UpdateOrderLayer();
            return true;
        }else
        {
            Debug.Log(string.Format("<color=red>Miss Res/Floor/Object....({0})</color>",(int)_floorType));
            return false;
        }
    }

    /// <summary>
    /// Must run before GetID, GetOrderLayer or GetRowID, because all of them read floorPoint.
    /// </summary>
    public void Init(FloorPoint _floorPoint)
    {
        floorPoint = _floorPoint;
    }

    [ContextMenu ("Test_RandomInitBuilding")]
    public bool Test_RandomInitBuilding()
    {
        int iBT = Random.Range(0,System.Enum.GetNames(typeof(Building.BuildingType)).Length);

        return InitBuilding((Building.BuildingType)iBT,Building.BuildingAnim.NULL);
    }
    /*
    * 在一個格子載入一個Building，並進行蓋房子
    */
    public bool InitBuilding(Building.BuildingType _buildingType,DataObject.UserFloorBox _userFloorBox,bool _autoStartTimer = false)
    {
        // Loads the construction animation in place of the real building and marks the box as
        // building. All timers except the next-mission timer are stopped first, so no earlier job
        // can finish on the placeholder. This method reads floor, so InitFloor must have succeeded
        // before it is called.
        isBuild = true;
        floorState = FloorState.BUILDING;
        StopWaitBuilder();
        StopBuildTimer();
        StopMonsterTimer();
        StopLuckDropTimer();
        StopWaitWorker();
        StopWorkingTimer();
        if(building != null)
        {
            Destroy(building.gameObject);
            building = null;
        }
        GameObject objBuild = FloorObjectLoader.ResLoadBuildAnim(Building.BuildType.BUILD_ANIM_DEFINE_0);

        // The saved build times are copied even when the placeholder prefab fails to load.
        endBuildTime = _userFloorBox.getEndBuildTime();
        startBuildTime = _userFloorBox.getStartBuildTime();
        if(objBuild != null)
        {
            objBuild.transform.name = _buildingType.ToString();
            objBuild.transform.parent = tranBuilding;
            objBuild.transform.position = floor.GetSitPoint().position + new Vector3(0f,0f,-0.01f);
            objBuild.transform.localEulerAngles = Vector3.zero;
            objBuild.transform.localScale       = Vector3.one;
            Building tempBD = objBuild.GetComponent<Building>();
            building = tempBD;
            tempBD.Init(self,Building.BuildType.BUILD_ANIM_DEFINE_0);

            // The floor type comes from the placeholder's own floorBoxType, not from
            // _buildingType. The target type is kept only in the object's name.
            SetFloorBoxType(tempBD.floorBoxType);

            RayCastCall rayCall = objBuild.GetComponent<RayCastCall>();
            rayCall.rayCastTarget = rayCastCall;

            UpdateBuildingPositionWithFloor();
            UpdateOrderLayer();

            // Without _autoStartTimer the caller must start construction, for example through
            // StartWaitFullWorkerToBuild. The build timer's loop ends when the clock passes
            // endBuildTime.
            if(_autoStartTimer)
            {
                ShowBuildState();
                workingType = ActorWorker.WorkingType.Build_Building;
                long lNowTime = MonkeyTimer.GetTimeYMDHMSLong();
                long iBuildSec = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(endWorkTime,lNowTime);
                StartBuildTimer(iBuildSec);
            }
            return true;
        }else
        {
            Debug.Log(string.Format("<color=red>Miss Res/Building/Object....({0})</color>",(int)_buildingType));
            return false;
        }
    }
    /// <summary>
    /// Loads the finished building and resets the box to idle, stopping all timers except the
    /// next-mission timer. The floor type is taken from the loaded Building. The given animation is
    /// played, and CheckMission refreshes the mission sign. A MAIN box may get a new mission, and
    /// any other type hides the sign.
    /// </summary>
    public bool InitBuilding(Building.BuildingType _buildingType,Building.BuildingAnim _anim = Building.BuildingAnim.NULL)
    {
        isBuild = false;
        floorState = FloorState.NULL;
        StopWaitBuilder();
        StopBuildTimer();
        StopMonsterTimer();
        StopLuckDropTimer();
        StopWaitWorker();
        StopWorkingTimer();
        if(building != null)
        {
            Destroy(building.gameObject);
            building = null;
        }
        GameObject objBuild = FloorObjectLoader.ResLoadBuilding(_buildingType);
        if(objBuild != null)
        {
            objBuild.transform.name = _buildingType.ToString();
            objBuild.transform.parent = tranBuilding;
            objBuild.transform.position = floor.GetSitPoint().position + new Vector3(0f,0f,-0.01f);
            objBuild.transform.localEulerAngles = Vector3.zero;
            objBuild.transform.localScale       = Vector3.one;
            Building tempBD = objBuild.GetComponent<Building>();
            building = tempBD;
            // This is the one-argument Init, unlike the construction placeholder, which also
            // passes a BuildType.
            tempBD.Init(self);

            SetFloorBoxType(tempBD.floorBoxType);

            RayCastCall rayCall = objBuild.GetComponent<RayCastCall>();
            rayCall.rayCastTarget = rayCastCall;

            UpdateBuildingPositionWithFloor();
            UpdateOrderLayer();

            tempBD.PlayAnim(_anim);
            CheckMission();
            return true;
        }else
        {
            Debug.Log(string.Format("<color=red>Miss Res/Building/Object....({0})</color?",(int)_buildingType));
            return false;
        }
    }
    /// <summary>
    /// 初始Building存檔的資料
    /// </summary>
    public void InitData(DataObject.UserFloorBox _userFloorBoxData)
    {
        // Restores a saved box. Worker waits and work timers stop first, and the worker list is
        // reset. The working branch then runs, followed by mission, war, luck-drop and adventure
        // setup chosen by the building's data type. Level and flip are applied last.
        StopWaitWorker();
        StopWorkingTimer();
        level = (int)_userFloorBoxData.getLevel();
        exp   = _userFloorBoxData.getExp();

        inWorkders = new List<ActorWorker>();
        if(_userFloorBoxData.getIsWorking() == true)
        {
            isWorking = true;
            long lNowTime    = MonkeyTimer.GetTimeYMDHMSLong();

            startWorkTime    = _userFloorBoxData.getStartWorkTime();
            endWorkTime      = _userFloorBoxData.getEndWorkTime();
            // Example: a saved start of 10:00:00 and end of 10:05:00 give 300 seconds. If it is
            // now 10:03:00, the remaining time computed below is 120 seconds, and that is what the
            // timer receives.
            workingTime      = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(endWorkTime,startWorkTime);

            // A job whose end time passed while the game was closed is finished at once instead of
            // starting a timer. A rubble clear resumes as a clear (the building's working type).
            long iWorkingTime = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(endWorkTime,lNowTime);
            if(iWorkingTime > 0)
            {
                floorState = FloorState.WORKING;
                // The resumed job takes its working type from the building, so a rubble cell
                // resumes as Clear_Stone or Clear_Tree and a house as its production type.
                workingType = GetBuilding().GetWorkingType();
                if(IsRubblish()) ShowTimerState(); else ShowWorkingState();
                StartWorkingTimer(iWorkingTime);
            }else if(IsRubblish())
            {
                FinishClearWorking();
            }else
            {
                floorState  = FloorState.NULL;
                workingType = ActorWorker.WorkingType.NULL;
                // A production job that ended while the game was closed only shows its finish icon
                // here. The rewards are collected on a later click through GetWorkingResItem.
                FinishHouseWorking();
            }
        }else
        {
            isWorking       = false;
            // State is left alone while construction runs, because the data form of InitBuilding
            // has already set BUILDING.
            if(!IsBuild())
            {
                floorState = FloorState.NULL;
                workingType = ActorWorker.WorkingType.NULL;
            }
            startWorkTime   = 0;
            endWorkTime     = 0;
            workingTime     = 0;
            RemoveALLWorkState();
        }
        Building.BuildingType iUBD = (Building.BuildingType)(int)_userFloorBoxData.getBuildingID();
        // The type is looked up from game data by the saved building ID, not taken from
        // floorBoxType. It matches what BuildingTypeToFloorBoxType returns.
        FloorBoxType iUFT = (FloorBoxType)GameData_Building.GetBuildingValue(iUBD,GameData_Building.BuildingDataEnum.FloorBoxType);
        if(iUFT == FloorBoxType.MAIN)
        {
            missionID = (int)_userFloorBoxData.getMissionID();
            if(missionID != -1)
            {
            }
        }else
        {
            missionID = -1;
        }
        if(iUFT == FloorBoxType.WAR)
        {
            StartMonsterTimer();
        }
        if(iUFT == FloorBoxType.LUCKDROP)
        {
            StartLuckDropTimer();
        }
        if(iUFT == FloorBoxType.ADVENTURE)
        {
            isAdventure = true;
        }


        // This needs a building to be loaded. CASTLE boxes take the island level, and every other
        // type takes level.
        UpdateBuildingLevel();

        Flip(_userFloorBoxData.getFlip());


    }

    /// <summary>
    /// Sorting follows the FloorPoint order, so cells with a higher orderInLayer draw over lower
    /// ones.
    /// </summary>
    public void UpdateOrderLayer()
    {
        SetOrderLayer(GetOrderLayer());
    }

    public void UpdateBuildingPositionWithFloor()
    {
        if(building != null && floor != null)
        {
            // Puts the building exactly on the floor's sit point, which replaces any offset
            // applied when it was loaded.
            building.transform.position = floor.GetSitPoint().position; 
        }

    }

    [ContextMenu ("ReverseLockFloor")]
    public void ReverseLockFloor()
    {
        LockFloor(!IsLocked());
    }
    /// <summary>
    /// Stores the flag and pushes it to whichever of the floor, building and monster exist. Parts
    /// loaded later need another call, as FinishBuild does.
    /// </summary>
    public void LockFloor(bool _lock,float _time = 0.12f)
    {
        isLocked = _lock;

        if (floor != null)
        {
            floor.LockFloor(_lock);
        }

        if (building != null)
        {
            building.LockBuilding(_lock);
        }

        if (monster != null)
        {
            monster.LockMonster(_lock);
        }
    }
    public void SetLockColor(int _index)
    {
        if (floor != null)
        {
            floor.SetLockColor(_index);
        }
        if(building != null)
        {
            building.SetLockColor(_index);
        }
        if(monster != null)
        {
            monster.SetLockColor(_index);
        }
    }

    /// <summary>
    /// A negative x scale on tranBuilding mirrors everything under it, including any monster.
    /// IsFliped reads the sign back, so the scale is the only record of the flip in this class.
    /// </summary>
    public void Flip(bool _flip)
    {
        tranBuilding.localScale = new Vector3(_flip ? -1.0f : 1.0f, 1.0f, 1.0f);
    }

    public void RandomFlip()
    {
        Flip(Random.Range(0,2) == 0);
    }

    /// <summary>
    /// Locked boxes cannot be flipped. For an unlocked box the new flip is written to the save and
    /// the profile is saved.
    /// </summary>
    public void InvertFlip()
    {
        if(!IsLocked())
        {
            bool _flip = !IsFliped();
            Flip(_flip);
            StaticHelper.FlipBuilding(self.GetID(),_flip);
            StaticHelper.SaveUserProfile_Locally(true);
        }
    }

    public void StopALLTimer()
    {
        StopWaitBuilder();
        StopWaitWorker();
        StopBuildTimer();
        StopWorkingTimer();
        StopMonsterTimer();
        StopLuckDropTimer();
    }

    /*
    * 重新顯示時, 繼續隱藏時被停下的計時器 (Hiding the island, as explore does, stops them; each
    * goes on where it stopped and compares against its saved end time.)
    */
    void OnEnable()
    {
        // Unity resumes a stored enumerator from its last yield, so a resumed timer or wait loop
        // continues its own polling rather than restarting its setup.
        IEnumerator[] _timers = {ienumWaitBuilder,ienumWaitWorker,ienumBuildTimer,ienumWorkingTimer,ienumNextMissionTimer,ienumMonsterTimer,ienumLuckDropTimer};
        for(int i=0;i<_timers.Length;i++)
        {
            if(_timers[i] != null)
            {
                StartCoroutine(_timers[i]);
            }
        }
    }

    #region 建造計時器
    /*
    * 開始建造計時器
    */
    public void StartBuildTimer(float _sec)
    {
        // The previous build timer is cancelled first, so only one build timer can run per box.
        StopBuildTimer();
        ienumBuildTimer = IEnumBuildTimer(_sec);
        StartCoroutine(ienumBuildTimer);
    }

    /*
    * 停止建造計時器
    */
    public void StopBuildTimer()
    {
        if(ienumBuildTimer != null)
        {
            StopCoroutine(ienumBuildTimer);
            ienumBuildTimer = null;
        }
    }

    /*
    * 傳出是否有建造計時器
    */
    public bool StartedBuildTimer()
    {
        return !(ienumBuildTimer == null);
    }


    /*
    * 建造計時器 (協程)
    */
    private IEnumerator IEnumBuildTimer(float _sec)
    {
        // Polls once a second, comparing the clock with endBuildTime rather than counting down
        // _sec. Time spent paused or closed is therefore covered, and an end time already passed
        // finishes on the first check.
        StaticHelper.DebugLog("Build Building!!! " + MonkeyTimer.GetTimeYMDHMSLong() + "  " +  GetEndBuildTime());
        floorState = FloorState.BUILDING;

        PlayBuildTimer(GetStartBuildTime(),GetEndBuildTime());

        while(true)
        {
            if(MonkeyTimer.GetTimeYMDHMSLong() >= GetEndBuildTime())
            {
                break;
            }
            yield return new WaitForSeconds(1f);
        }
        FinishBuild();
    }

    /*
    * 完成建造訊號
    */
    public void FinishBuild()
    {
        // Order matters here. The waits stop and the flags clear, and the save records the
        // building as built and drops the job. Workers are then freed and the profile saved, and
        // only after that is the real building loaded from the saved building ID. The state icon,
        // the mission log, the lock, the BUILD icon and the controller notice all act on that new
        // building.
        StaticHelper.DebugLog(string.Format("Finsih Build!!! Building : ({0}) EndTime : {1}", GetID(),MonkeyTimer.GetTimeFormatYMDHMS()));
        StopWaitBuilder();
        StopBuildTimer();
        isWorking = false;
        isBuild = false;
        floorState = FloorState.NULL;

        StaticHelper.BuildedBuilding(GetID());
        StaticHelper.RemoveJobByFloorBox(GetID());
        CleanWorker();
        MainGame2DUI.Instance().UpdateActorInforBox(false);
        StaticHelper.SaveUserProfile_Locally(true);
        DataObject.UserFloorBox ufb = StaticHelper.GetFloorBox(GetID());
        // InitBuilding sets floorState and floorBoxType again, and it runs CheckMission for the
        // new building.
        InitBuilding((Building.BuildingType)(int)ufb.getBuildingID(),Building.BuildingAnim.NULL);
        InitStateIcon();
        MissionListController.Instance().LogAction_WithBuilding((int)ufb.getBuildingID(),1);

        // The lock is applied again so the freshly created building object takes the box's locked
        // look.
        if(IsLocked())
        {
            LockFloor(true);
        }
        stateIcon.RemoveState(FloorBoxStateIcon.StateIconType.BUILD);
        FloorController.Instance().BuildedFloorBox();
    }
    #endregion

    #region 工作計時器
    /*
    * 開始工作計時器
    */
    public void StartWorkingTimer(float _sec)
    {
        StaticHelper.DebugLog(string.Format("Start Working In Floor({0}), Start Time : {1},  Work Time : {2}, End Time : {3}, Now Time : {4}",GetID(),startWorkTime,workingTime,endWorkTime,MonkeyTimer.GetTimeFormatYMDHMS()));
        // Only one working timer per box. The previous one is cancelled before the new enumerator
        // starts.
        StopWorkingTimer();
        ienumWorkingTimer = IEnumWorkingTimer(_sec);
        StartCoroutine(ienumWorkingTimer);
    }

    /*
    * 停止工作計時器
    */
    public void StopWorkingTimer()
    {
        if(ienumWorkingTimer != null)
        {
            StopCoroutine(ienumWorkingTimer);
            ienumWorkingTimer = null;
        }
    }

    /*
    * 傳出是否有工作計時器
    */
    public bool StartedWorkingTimer()
    {
        return !(ienumWorkingTimer == null);
    }


    /*
    * 工作計時器 (協程)
    */
    private IEnumerator IEnumWorkingTimer(float _sec)
    {
        // The guide arrow is hidden and the state set to WORKING. Clear jobs show a countdown of
        // _sec seconds, and production jobs show a bar from start to end. The loop then checks the
        // clock once a second against endWorkTime and calls the finish method for the job type.
        // Build_Building does nothing at either end.
        if(IsShowArrowSign())
        {
            ShowArrowSign(false);
        }
        floorState = FloorState.WORKING;
        switch(workingType)
        {
            case ActorWorker.WorkingType.Build_Building:
            {
                break;
            }
            case ActorWorker.WorkingType.Clear_Stone:
            case ActorWorker.WorkingType.Clear_Tree:
            {
                PlayStateTimer(_sec);
                break;
            }
            case ActorWorker.WorkingType.Work_In_Building:
            {
                PlayWorkingTimer(GetStartWorkTime(),GetEndWorkTime());
                break;
            }
        }
        GetBuilding().PlayWorkingAnim();

        while(true)
        {
            if(MonkeyTimer.GetTimeYMDHMSLong() >= GetEndWorkTime())
            {
                break;
            }
            yield return new WaitForSeconds(1f);
        }
        switch(workingType)
        {
            case ActorWorker.WorkingType.Build_Building:
            {
                break;
            }
            case ActorWorker.WorkingType.Clear_Stone:
            case ActorWorker.WorkingType.Clear_Tree:
            {
                FinishClearWorking();
                break;
            }
            case ActorWorker.WorkingType.Work_In_Building:
            {
                //工作結束建築
                FinishHouseWorking();
                break;
            }
        }
    }

    /*
    * 完成清除廢地訊號
    */
    public void FinishClearWorking()
    {
        // Ends a rubble clear. The saved job is cleared with zero times, and the job leaves
        // WorkerController. Workers are freed and the mission action is logged while the rubble
        // building still exists. The rubble's items are paid out, the cell turns into an empty
        // building, and the profile is saved.
        StopWaitWorker();
        StopWorkingTimer();
        isWorking = false;
        floorState = FloorState.NULL;
        StaticHelper.RemoveJobByFloorBox(GetID());
        StaticHelper.SaveFloorBox_Working(GetID(),false,0,0);
        WorkerController.Instance().RemoveJob(self);
        CleanWorker();

        MainGame2DUI.Instance().UpdateActorInforBox_People(false);
        RemoveTimerState();
        
        MissionListController.Instance().LogAction_WithAction((int)GetBuilding().GetWorkingType(),1);
        const int iIDIndex   = 22;          //ItemID的欄位
        const int iIDEndIndex = 30;         //截至的欄位
        const int iOverFix = 2;             //ItemID與Value差2位
        // Reads five pairs from the building data. Columns 22, 24, 26, 28 and 30 hold item IDs,
        // and the column after each holds the count. For example, jobGet 22 reads the ID from
        // column 22 and the count from column 23. An ID of -1 means that slot gives nothing.
        for(int jobGet  = iIDIndex;jobGet  <= iIDEndIndex;jobGet  += iOverFix)
        {
            int itemID = GameData_Building.GetBuildingValue(GetBuilding().GetBuildingType(),(GameData_Building.BuildingDataEnum)jobGet);
            int itemValue = GameData_Building.GetBuildingValue(GetBuilding().GetBuildingType(),(GameData_Building.BuildingDataEnum)(jobGet + 1));

            //有些建築結束工作可以得到物品
            if(itemID != -1)
            {
                StaticHelper.Building_AddItem(GetID(),itemID,itemValue);
                MainGame2DUI.Instance().AddItemObjInScreen(self,itemID,(long)itemValue,true);
            }
        }

        // The empty type is saved before InitBuilding replaces the building. Calls after this line
        // see floorBoxType as that of the empty building.
        StaticHelper.SaveFloorBox_Building(GetID(),Building.BuildingType._0_NULL_0_NULL_0_0);
        InitBuilding(Building.BuildingType._0_NULL_0_NULL_0_0);
        StaticHelper.SaveUserProfile_Locally(true);
        SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.GetRes,true);
    }

    /*
    * 完成房子工作訊號
    */
    public void FinishHouseWorking()
    {
        // Ends a production job without paying out. It frees the workers, saves, swaps the waiting
        // icon for the finish icon and stops the building animation. The payout waits for a click
        // that runs GetWorkingResItem.
        StaticHelper.DebugLog(string.Format("Finish Working in Floor({0}), , Now Time : {1}",GetID(),MonkeyTimer.GetTimeFormatYMDHMS()));
        StopWaitWorker();
        StopWorkingTimer();
        isWorking = false;
        floorState = FloorState.NULL;
        StaticHelper.RemoveJobByFloorBox(GetID());
        CleanWorker();
        MainGame2DUI.Instance().UpdateActorInforBox_People(false);
        StaticHelper.SaveUserProfile_Locally(true);
        ShowWorkEndState();
        GetBuilding().StopWorkingAnim();
    }
    #endregion

    #region 等待角色進入開始建造
    /*
    * 開始等待角色數量足夠開始建造
    */
    public void StartWaitFullWorkerToBuild()
    {
        // Waits for the builders, then starts construction. The previous wait is cancelled first.
        StopWaitBuilder();
        ienumWaitBuilder = IEnumWaitBuild();
        StartCoroutine(ienumWaitBuilder);
    }

    /*
    * 停止等待角色數量足夠開始建造
    */
    public void StopWaitBuilder()
    {
        if(ienumWaitBuilder != null)
        {
            StopCoroutine(ienumWaitBuilder);
            ienumWaitBuilder = null;
        }
    }

    /*
    * 等待角色開始建造 (協程)
    */
    private IEnumerator IEnumWaitBuild()
    {
        // Shows the BUILD icon, then checks every 0.2 s until every worker is present and started.
        // It then asks the save to fix the build times and starts the build timer only if the
        // saved box is still marked as building. The loop ends after the first ready check either
        // way.
        ShowBuildState();
        while(true)
        {
            if(ALLWorkerReady() == true)
            {   
                DataObject.UserFloorBox iUserFloorBox = StaticHelper.UpdateBuildDetail(GetID());
                if(iUserFloorBox != null && iUserFloorBox.getIsBuilding())
                {
                    long lNowTime = MonkeyTimer.GetTimeYMDHMSLong();
                    startBuildTime = iUserFloorBox.getStartBuildTime();
                    endBuildTime = iUserFloorBox.getEndBuildTime();
                    // The remaining seconds are measured from now to the saved end, the same way
                    // InitData measures a resumed job.
                    long iBuildSec = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(endBuildTime,lNowTime);
                    StaticHelper.DebugLog(string.Format("Start Build!!! Building : ({0}) StartTime : {1},  Time : {2}, EndTime : {3}, NowTime : {4}",GetID(),startBuildTime,iBuildSec,endBuildTime,MonkeyTimer.GetTimeFormatYMDHMS()));
                    StartBuildTimer(iBuildSec);
                    StaticHelper.SaveUserProfile_Locally(true);

                    for(int i=0;i<inWorkders.Count;i++)
                    {
                        inWorkders[i].PlayWorkingAnim();
                    }
                }
                break;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
    #endregion

    #region 等待角色進入開始工作
    /*
    * 設定工作種類
    */
    public bool InitWorkingData(ActorWorker.WorkingType _workingType)
    {
        // Refuses if the box is already working or already queued in WorkerController. The worker
        // count and duration come from the building data, and the job starts only if enough actors
        // are free and AddJob accepts it. The fields are set before StartJob, so the count that
        // AddWorker checks is in place when the controller starts the job.
        WorkerController wCTR = WorkerController.Instance();
        if(IsWorking() == false && wCTR.Contain(self) == false)
        {
            int _iWorking = GameData_Building.GetBuildingValue(GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.WorkerCount);
            int _workingTimeSec = GameData_Building.GetBuildingValue(GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.GetTime);
            if(ActorController.Instance().GetFreeActorCount() >= _iWorking)
            {
                if(wCTR.AddJob(self) == true)
                {
                    InitWorkingData(true,_workingTimeSec,_iWorking,_workingType);
                    wCTR.StartJob(self);
                    return true;
                }
            }
        }
        return false;
    }
    /*
    * 設定工作種類
    */
    public void InitWorkingData(bool _isWorking,long _sec,int _workerCount = 0,ActorWorker.WorkingType _workType = ActorWorker.WorkingType.NULL)
    {
        // Resets the worker list and sets endWorkTime to now plus _sec. Clear jobs start the wait
        // for workers here. Production jobs write their end time to the save but start no wait,
        // and Build_Building only marks the state. When _isWorking is false the state goes to
        // NULL, but the times are still written.
        StopWaitWorker();
        StopWorkingTimer();
        if(IsShowArrowSign())
        {
            ShowArrowSign(false);
        }
        inWorkders = new List<ActorWorker>();
        long lNowTime     = MonkeyTimer.GetTimeYMDHMSLong();
        isWorking       = _isWorking;
        workingTime     = _sec;
        startWorkTime   = MonkeyTimer.GetTimeYMDHMSLong();
        // Example: _sec 90 at 12:00:00 gives an end of 12:01:30. IEnumWaitWorking later moves this
        // end to count from when the workers are ready.
        endWorkTime     = MonkeyTimer.NextTimeYMDHMSLong(_sec,lNowTime);
        targetWorkerCount = _workerCount;
        workingType     = _workType;
        if(_isWorking)
        {
            switch(_workType)
            {
                case ActorWorker.WorkingType.NULL:
                {
                    break;
                }

                case ActorWorker.WorkingType.Build_Building:
                {
                    floorState = FloorState.BUILDING;
                    break;
                }
                case ActorWorker.WorkingType.Clear_Stone:
                case ActorWorker.WorkingType.Clear_Tree:
                {
                    floorState  = FloorState.WORKING;
                    StartWaitFullWorkerToWorking();
                    break;
                }

                case ActorWorker.WorkingType.Work_In_Building:
                {
                    floorState  = FloorState.WORKING;
                    StaticHelper.SetJobDetail(GetID(),endWorkTime);
                    break;
                }
            }
        }
        else
        {
            floorState  = FloorState.NULL;
        }

    }

    /// <summary>
    /// Adds without checking targetWorkerCount and without touching the save, unlike AddWorker.
    /// </summary>
    public void InitWorker(ActorWorker _worker)
    {
        inWorkders.Add(_worker);
    }

    /*
    * 加入角色到Build中
    */
    public bool AddWorker(ActorWorker _worker)
    {
        // With a target of 2, the first two workers are accepted and a third is rejected. It
        // returns true once the worker is in the list, even when the save call fails, in which
        // case only the UI refresh is skipped.
        if(inWorkders.Count < targetWorkerCount)
        {
            inWorkders.Add(_worker);
            if(StaticHelper.AddJobByFloorBoxAndActor(self.GetID(),_worker.GetActorID()))
            {
                MainGame2DUI.Instance().UpdateActorInforBox_People(false);
            }
            return true;
        }else
        {
            return false;
        }
    }
    /*
    * 清除角色們
    */
    public void CleanWorker()
    {
        // Calls EndWork on each worker, then replaces the list, so a worker that changes this list
        // from EndWork does not disturb the loop.
        if(inWorkders != null)
        {
            for(int i=0;i<inWorkders.Count;i++)
            {
                inWorkders[i].EndWork();
            }
            inWorkders = new List<ActorWorker>();
            MainGame2DUI.Instance().UpdateActorInforBox_People(false);
        }
    }

    /// <summary>
    /// Reloads the working flag and the end time from the save and passes them to InitWorkingData
    /// as its duration argument.
    /// </summary>
    public void UpdateWorkingData()
    {
        DataObject.UserFloorBox _UBFufb = StaticHelper.GetFloorBox(GetID()); 
        InitWorkingData(_UBFufb.getIsWorking(),_UBFufb.getEndWorkTime());
    }

    /// <summary>
    /// Clears the working fields and the saved job only. Running coroutines are not stopped, and
    /// the workers get no EndWork call.
    /// </summary>
    public void DeleteWorkData()
    {
        floorState = FloorState.NULL;
        inWorkders = new List<ActorWorker>();
        isWorking = false;
        workingTime = 0;
        endWorkTime = 0;
        targetWorkerCount = 0;
        workingType = ActorWorker.WorkingType.NULL;
        StaticHelper.RemoveJobByFloorBox(self.GetID());
    }
    /*
    * 開始等待角色數量足夠開始工作
    */
    public void StartWaitFullWorkerToWorking()
    {
        StopWaitWorker();
        ienumWaitWorker = IEnumWaitWorking();
        StartCoroutine(ienumWaitWorker);
    }

    /*
    * 停止等待角色數量足夠開始工作
    */
    public void StopWaitWorker()
    {
        if(ienumWaitWorker != null)
        {
            StopCoroutine(ienumWaitWorker);
            ienumWaitWorker = null;
        }
    }

    /*
    * 等待角色開始工作 (協程)
    */
    private IEnumerator IEnumWaitWorking()
    {
        // Shows the clear countdown icon or the waiting icon by job type. It then checks every 0.2
        // s until the workers are full and started.
        switch(workingType)
        {
            case ActorWorker.WorkingType.NULL:
            {
                break;
            }
            case ActorWorker.WorkingType.Build_Building:
            {
                break;
            }
            case ActorWorker.WorkingType.Clear_Stone:
            case ActorWorker.WorkingType.Clear_Tree:
            {
                ShowTimerState();
                break;
            }

            case ActorWorker.WorkingType.Work_In_Building:
            {
                ShowWorkingState();
                break;
            }
        }
        while(true)
        {
            if(ALLWorkerReady() == true)
            {
                //開始計算工作時間
                long lNowTime = MonkeyTimer.GetTimeYMDHMSLong();
                // The end time is counted from the moment the workers are ready, not from when the
                // job was queued. For example, workingTime 300 with everyone ready at 12:00:10
                // gives an end of 12:05:10.
                endWorkTime = MonkeyTimer.NextTimeYMDHMSLong((long)(workingTime),lNowTime);
                // A rubble clear is saved as working here, so a restart resumes it.
                if(workingType == ActorWorker.WorkingType.Work_In_Building) StaticHelper.SetJobDetail(GetID(),endWorkTime); else StaticHelper.SaveFloorBox_Working(GetID(),true,endWorkTime,0);
                for(int i=0;i<inWorkders.Count;i++)
                {
                    inWorkders[i].PlayWorkingAnim();
                }
                // The full duration is passed so that clear jobs can show their countdown, while
                // the timer loop itself stops on endWorkTime.
                StartWorkingTimer(workingTime);
                break;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    #endregion

    #region 角色完成工作
    /// <summary>
    /// Pays out a finished production job. It returns false while the working timer still runs or
    /// if the save does not accept the finish. Otherwise it grants the building's item pairs and a
    /// random chance of coins, applies building experience and a possible level-up, logs missions,
    /// may grant the gift box, and saves.
    /// </summary>
    public bool GetWorkingResItem()
    {
        if(StartedWorkingTimer())
        {
            return false;
        }

        if(StaticHelper.SaveFloorBox_WorkingFinish(GetID()) == true)
        {
            Building.BuildingType bdT = GetBuilding().GetBuildingType();
            bool bLevelUp = false;
            bool bLevelAction = false;

            const int iIDIndex   = 22;          //ItemID的欄位
            const int iIDEndIndex = 30;         //截至的欄位
            const int iOverFix = 2;             //ItemID與Value差2位
            for(int jobGet  = iIDIndex;jobGet  <= iIDEndIndex;jobGet  += iOverFix)
            {
                int itemID    = GameData_Building.GetBuildingValue(bdT,(GameData_Building.BuildingDataEnum)jobGet);
                int itemValue = GameData_Building.GetBuildingValue(bdT,(GameData_Building.BuildingDataEnum)(jobGet + 1));

                // Item ID 102 is not given as an item. Its count is added as building experience
                // instead.
                if(itemID == 102)
                {
                    bLevelUp = true;
                    // bLevelAction becomes true if any experience add reports true, and later
                    // results are ignored once it is set.
                    if(bLevelAction == false)
                    {
                        bLevelAction = StaticHelper.addUserProfileValue_BuildingExp(GetID(),itemValue);
                    }else
                    {
                        StaticHelper.addUserProfileValue_BuildingExp(GetID(),itemValue);
                    }
                }else
                {
                    StaticHelper.Building_AddItem(GetID(),itemID,itemValue);
                    MainGame2DUI.Instance().AddItemObjInScreen(self,itemID,(long)itemValue,true);
                }
            }

            //加物品 ID(Money) 隨機數量
            if(UnityEngine.Random.Range(0,GameData_Default.GET_FINISH_WORKING_COIN_RANGE) == 0)
            {
                // Unity's integer Random.Range excludes its upper bound. The coin roll therefore
                // hits one time in GET_FINISH_WORKING_COIN_RANGE, and the amount runs from 1 to
                // GET_FINISH_WORKING_COIN_VALUE - 1.
                int iRandomWD = UnityEngine.Random.Range(1,GameData_Default.GET_FINISH_WORKING_COIN_VALUE);
                StaticHelper.Building_AddItem(GetID(),1,iRandomWD);
                MainGame2DUI.Instance().AddItemObjInScreen(self,1,(long)iRandomWD,true);
                StaticHelper.DebugLog(string.Format("FreeCoin : {0}",iRandomWD));
            }

            if(bLevelUp)
            {
                // Logged whenever the payout included experience, whether or not the building
                // actually levelled up.
                MissionListController.Instance().LogAction(36000);
                if(bLevelAction)
                {
                    // The new level is read back from the save rather than computed here, so level
                    // matches what the experience add stored.
                    int iGetBuildingLevel = (int)StaticHelper.GetFloorBox(GetID()).getLevel();
                    level = iGetBuildingLevel;
                    SetBuildingLevel(iGetBuildingLevel);
                    MainGame2DUI.Instance().AddLevelUpObjInScreen(self);
                    UnityAnalyticsManager.UserLevelUpBuildingDataEvent(string.Format("{0}_LEVEL_{1}",bdT.ToString(),iGetBuildingLevel));
                }
            }

            MissionListController.Instance().LogAction_WithAction(14000 + GetBuilding().GetBuildingTypeIndex(),1);

            //完成工作次數達標發放廣告禮物箱
            if(StaticHelper.FinishOneJob())
            {
                // The gift box is granted when StaticHelper.FinishOneJob reports that the
                // finished-job count has reached its threshold.
                StaticHelper.Building_AddItem(GetID(),GameData_Default.ADVERTISING_GIFTBOX_ITEM_ID,1);
                MainGame2DUI.Instance().AddAdvGiftBoxObjInScreen(self,GameData_Default.ADVERTISING_GIFTBOX_ITEM_ID,1,true);
            }

            StaticHelper.SaveUserProfile_Locally(true);
            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.GetRes,true);
            return true;
        }
        return false;
    }
    #endregion

    #region 任務需求圖片
    /// <summary>
    /// For MAIN boxes, asks for a new mission when the saved one is -1, then refreshes the
    /// requirement sign. Every other type just hides the sign.
    /// </summary>
    public void CheckMission()
    {
        if(floorBoxType == FloorBoxType.MAIN)
        {
            DataObject.UserFloorBox _UBFufb = StaticHelper.GetFloorBox(GetID()); 
            if(_UBFufb.getMissionID() == -1)
            {
                if(NewMission())
                {
                    missionID = (int)_UBFufb.getMissionID();
                    MainGame2DUI.Instance().UpdateMissionRequireList(false);
                }
            }
            ShowMissionSign();          
        }else
        {
            HoldMissionSign();
        }

    }

    public bool NewMission()
    {
        // The profile is saved only when StaticHelper creates the mission.
        if(StaticHelper.NewFloorBox_Mission(GetID(),true,true))
        {
            StaticHelper.SaveUserProfile_Locally(true);
            StaticHelper.DebugLog("+NewMission In FloorBox (" + GetID() + ")");
            return true;
        }else
        {
            return false;
        }


    }

    public void ShowMissionFinishSign(bool _show)
    {
        tranSubmit.gameObject.SetActive(_show);
    }
    #endregion

    #region 任務開始時間計時器
    /*
    * 任務開始時間計時器
    */
    public void StartNextMissionTimer()
    {
        // A one-shot delay of one second followed by ShowMissionSign. Because ShowMissionSign
        // calls this again while the next mission is not yet due, the pair acts as a
        // once-per-second poll until it is.
        StopNextMissonTimer();
        ienumNextMissionTimer = IEnumDelayReCallShowMissionSign();
        StartCoroutine(ienumNextMissionTimer);
    }

    /*
    * 停止任務開始時間計時器
    */
    public void StopNextMissonTimer()
    {
        if(ienumNextMissionTimer != null)
        {
            StopCoroutine(ienumNextMissionTimer);
            ienumNextMissionTimer = null;
        }
    }
    #endregion

    #region 怪物
    public bool Test_RandomInitMonster()
    {
        int iMT = Random.Range(0,System.Enum.GetNames(typeof(Monster.MonsterType)).Length);

        return InitMonster((Monster.MonsterType)iMT);
    }
    /// <summary>
    /// Replaces any existing monster, places it on the floor's sit point and switches the box type
    /// to MONSTER. Unlike the floor and building, no RayCastCall is linked here. It returns false
    /// if the prefab is missing, and in that case the old monster is already gone.
    /// </summary>
    public bool InitMonster(Monster.MonsterType _monsterType)
    {
        if(monster != null)
        {
            Destroy(monster.gameObject);
            monster = null;
        }

        GameObject objMonster = FloorObjectLoader.ResLoadMonster(_monsterType);
        if(objMonster != null)
        {
            objMonster.transform.name = _monsterType.ToString();
            objMonster.transform.parent = tranBuilding;
            objMonster.transform.position = floor.GetSitPoint().position + new Vector3(0f,0f,-0.01f);
            objMonster.transform.localEulerAngles = Vector3.zero;
            objMonster.transform.localScale = Vector3.one;
            Monster tempM = objMonster.GetComponent<Monster>();
            monster = tempM;
            monster.Init(self);

            SetFloorBoxType(FloorBoxType.MONSTER);

            UpdateOrderLayer();
            
            return true;
        }
        return false;
    }

    public void StartMonsterTimer()
    {
        
        StopMonsterTimer();
        ienumMonsterTimer = IEnumMonsterTimer();
        StartCoroutine(ienumMonsterTimer);
    }

    private IEnumerator IEnumMonsterTimer()
    {
        // Checks once a second but only while the icon is hidden. Once shown, the icon stays until
        // something else hides it, such as a successful BuildMonster in Clicked.
        while(true)
        {
            if(!IsShowMonsterSign())
            {
                if(StaticHelper.GetCountOfMonster(GetID()) > 0)
                {
                    StaticHelper.DebugLog(string.Format("FloorBox({0}) Created Monster!!!",GetID()));
                    ShowMonsterIcon(true);
                }else
                {
                    ShowMonsterIcon(false);
                }
            }
                yield return new WaitForSeconds(1f);
        }
    }

    public void StopMonsterTimer()
    {
        if(ienumMonsterTimer != null)
        {
            StopCoroutine(ienumMonsterTimer);
            ienumMonsterTimer = null;
        }
    }

    public void ShowMonsterIcon(bool _show)
    {
        tranMonsterIcon.gameObject.SetActive(_show);
    }
    #endregion

    #region LuckDrop
    public void StartLuckDropTimer()
    {
        StopLuckDropTimer();
        ienumLuckDropTimer = IEnumLuckDropTimer();
        StartCoroutine(ienumLuckDropTimer);
    }

    /// <summary>
    /// Works like the monster timer: the icon is turned on when StaticHelper.CanLuckDrop allows it,
    /// and it is not rechecked while it is visible.
    /// </summary>
    private IEnumerator IEnumLuckDropTimer()
    {
        while(true)
        {
            if(!IsShowLuckDropSign())
            {
                if(StaticHelper.CanLuckDrop())
                {
                    ShowLuckDropIcon(true);
                }else
                {
                    ShowLuckDropIcon(false);
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public void StopLuckDropTimer()
    {
        if(ienumLuckDropTimer != null)
        {
            StopCoroutine(ienumLuckDropTimer);
            ienumLuckDropTimer = null;
        }
    }

    public void ShowLuckDropIcon(bool _show)
    {
        tranLuckDropIcon.gameObject.SetActive(_show);
    }

    #endregion

    public void SetAdventureID(int _index)
    {
        adventureID = _index;
    }

    /// <summary>
    /// Duplicates are ignored. The first null slot is reused before the list grows, so an index can
    /// be handed to a new actor after RefreshALLActor.
    /// </summary>
    public void AddActor(ActorObject _actor)
    {
        if(inActors.Contains(_actor))
        {
            return;
        }

        for(int i=0;i<inActors.Count;i++)
        {
            if(inActors[i] == null)
            {
                inActors[i] = _actor;
                return;
            }
        }
        inActors.Add(_actor); 
    }

    public void RemoveActor(ActorObject _actor)
    {
        if(inActors.Contains(_actor))
        {
            inActors.Remove(_actor);
        }
    }

    [ContextMenu("RefreshALLActor")]
    public void RefreshALLActor()
    {   
        // Detaches each actor from this cell and nulls its slot but keeps the list length, so
        // AddActor refills those slots.
        for(int i=0;i < inActors.Count;i++)
        {
            if(inActors[i] != null)
            {
                inActors[i].GetMover().SetActorParent(null);
            }
            inActors[i] = null;
        }
    }

    public void InitStateIcon()
    {
        // Puts the state icon root 0.5 units above the box at a fixed z of 0.9. The building's
        // statePosition then offsets the icon point, so a building must be loaded first.
        Vector3 TempV = transform.position;
        TempV.y += 0.5f;
        TempV.z = 0.9f;
        tranState.position = TempV;
        tranStatePointY.localPosition = GetBuilding().statePosition;
    }

    public void AddState(FloorBoxStateIcon.StateIconType _stateType)
    {
        stateIcon.AddState(_stateType);
    }

    /// <summary>
    /// The icon is registered with GameManager even when no edit icons appear. Rubble, adventure
    /// and build cells return false without icons. Monster, castle, war and luck-drop cells get
    /// only a centred flip icon. Every other type gets flip, move and delete.
    /// </summary>
    public bool ShowEditorState()
    {
        GameManager.Instance().SetSelectedFloorBoxEditStateIcon(stateIcon);
        switch(GetFloorBoxType())
        {
            case FloorBoxType.RUBBLISH:
            case FloorBoxType.ADVENTURE:
            case FloorBoxType.BUILD:
            {
                return false;
            }
            case FloorBoxType.MONSTER:
            case FloorBoxType.CASTLE:
            case FloorBoxType.WAR:
            case FloorBoxType.LUCKDROP:
            {
                stateIcon.SetFlipIconPosition(FloorBoxStateIcon.PositionType.CENTER);
                stateIcon.AddState(FloorBoxStateIcon.StateIconType.FLIP_BUILDING);
                break;
            }
            default:
            {
                stateIcon.SetFlipIconPosition(FloorBoxStateIcon.PositionType.LEFT);
                stateIcon.AddState(FloorBoxStateIcon.StateIconType.FLIP_BUILDING);
                stateIcon.AddState(FloorBoxStateIcon.StateIconType.MOVE_BUILDING);
                stateIcon.AddState(FloorBoxStateIcon.StateIconType.DELETE_BUILDING);
                break;
            }
        }
        stateIcon.PlayEditAnim();
        SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.ShowEditorBox,true);
        return true;
    }

    #region 建造狀態
    //顯示建造狀態
    public void ShowBuildState()
    {
        stateIcon.AddState(FloorBoxStateIcon.StateIconType.BUILD);
    }
    #endregion

    #region 建築工作狀態
    //顯示建築等待工作狀態
    public void ShowWorkingState()
    {
        stateIcon.AddState(FloorBoxStateIcon.StateIconType.WAIT_WORKING);
    }
    //顯示建築工作結束
    public void ShowWorkEndState()
    {
        // The waiting icon is swapped for a finish icon whose look comes from GetBuildingWorkType.
        stateIcon.RemoveState(FloorBoxStateIcon.StateIconType.WAIT_WORKING);
        stateIcon.AddFinishWorkState(GetBuildingWorkType());
    }
    #endregion

    #region 建築工作計時器
    //顯示清除物件工作時間指示器
    public void ShowTimerState()
    {
        stateIcon.AddState(FloorBoxStateIcon.StateIconType.WORK_CLEAR);
    }

    public void PlayStateTimer(float _sec)
    {
        stateIcon.PlayStateTimer(_sec);
    }

    public void PlayBuildTimer(long _startTime,long _endTime)
    {
        stateIcon.PlayBuildTimer(_startTime,_endTime);
    }

    public void PlayWorkingTimer(long _startTime,long _endTime)
    {
        stateIcon.PlayWorkingTimer(_startTime,_endTime);
    }
    #endregion

    //關閉所有編輯圖示
    public void RemoveALLEditState()
    {
        stateIcon.RemoveALLEditState();
    }
    //關閉所有工作圖示
    public void RemoveALLWorkState()
    {
        stateIcon.RemoveALLWorkState();
    }
    //關閉計時圖示
    public void RemoveTimerState()
    {
        stateIcon.RemoveTimerState();
    }

    //自動By斟酌Remove State
    public void AutoRemoveState()
    {
        stateIcon.AutoRemoveState();
    }

    //開關ALL State
    public void ShowStateUI(bool _show)
    {
        stateIcon.ShowStateUI(_show);
    }


    public void ShowDropTimer(bool _show)
    {
        if(_show)
        {
            // The touch timer appears only on editable boxes whose edit icons are not open, so the
            // two never overlap.
            if(CanEdit() && !stateIcon.IsShowEditState())
            {
                stateIcon.ShowStateIcon(FloorBoxStateIcon.StateIconType.TOUCH_TIMER);
            }
        }else
        {
            stateIcon.HoldStateIcon(FloorBoxStateIcon.StateIconType.TOUCH_TIMER);
        }
    }

    public void ShowMissionSign()//檢查缺的物件是否足夠
    {
        // missionID is refreshed from the save. If the mission is due, up to five pairs of
        // resource ID and needed count are scanned, and -1 entries are skipped. The first resource
        // the player holds enough of shows its icon and ends the method. If none qualifies, or the
        // mission is not yet due, the sign is hidden, and in the not-due case a one-second
        // re-check is scheduled.
        DataObject.UserFloorBox ufb = StaticHelper.GetFloorBox(GetID());
        missionID = (int)ufb.getMissionID();
        if(missionID != -1)
        {
            if(MonkeyTimer.GetTimeYMDHMSLong() >= ufb.getNextMissionTime())
            {
                int iMissionLevel = (int)ufb.getMissionLevel();
                int iMissionType = GameData_Building.GetBuildingValue(GetBuilding().GetBuildingType(),GameData_Building.BuildingDataEnum.MissionType);
                int iMissionMax = GameData_MissionData.GetMissionData(iMissionType,iMissionLevel);
                int iMID = (int)ufb.getMissionID();
                const int iIDIndex   = 0;          //ResID的欄位
                const int iIDEndIndex = 8;         //截至的欄位
                const int iOverFix = 2;             //ResID與Count差2位
                // Uses mission columns 0, 2, 4, 6 and 8 as resource IDs and the column after each
                // as the needed count.
                for(int jobGet  = iIDIndex;jobGet  <= iIDEndIndex;jobGet  += iOverFix)
                {
                    int iResID    = GameData_MissionData.GetMissionSetData(iMID,(GameData_MissionData.MissionSetDataEnum)jobGet);
                    int iNeedResCount = GameData_MissionData.GetMissionSetData(iMID,(GameData_MissionData.MissionSetDataEnum)(jobGet + 1));
                    if(iResID == -1)
                    {
                        continue;
                    }
                    if(StaticHelper.GetResourceTypeCount(iResID) >= iNeedResCount)
                    {
                        bool bNows = IsShowRequire();
                        sprRequire.sprite = IconLoader.GetResourceTypeIcon(iResID);
                        tranRequire.gameObject.SetActive(true);
                        // The pop animation and the list refresh run only when the sign was hidden
                        // before, so repeated checks do not replay them.
                        if(!bNows)
                        {
                            scaleRequire.PlayAction();
                            // While the floor controller is still creating boxes, the mission list
                            // refresh is skipped.
                            if(!FloorController.Instance().IsCreating())
                            {
                                MainGame2DUI.Instance().UpdateMissionRequireList(false);
                            }
                        }
                        return;
                    }
                }
                if(!FloorController.Instance().IsCreating())
                {
                    MainGame2DUI.Instance().UpdateMissionRequireList(false);
                }
            }else
            {
                StartNextMissionTimer();
            }
        }
        tranRequire.gameObject.SetActive(false);
    }

    public void HoldMissionSign()
    {
        tranRequire.gameObject.SetActive(false);
    }

    private IEnumerator IEnumDelayReCallShowMissionSign()
    {
        yield return new WaitForSeconds(1);
        ShowMissionSign();
    }

    public void ShowArrowSign(bool _show)
    {
        tranArrow.gameObject.SetActive(_show);
    }

    #region ShowFence
    public void ShowALLFence()
    {
        for(int i=0;i<fences.Count;i++)
        {
            fences[i].gameObject.SetActive(true);
        }
    }
    public void HoldALLFence()
    {
        for(int i=0;i<fences.Count;i++)
        {
            fences[i].gameObject.SetActive(false);
        }
    }
    public void ShowFence(bool[] _show)
    {
        for(int i=0;i<_show.Length;i++)
        {
            fences[i].gameObject.SetActive(_show[i]);
        }
    }
    public void ShowFence(int _index,bool _show)
    {
        fences[_index].gameObject.SetActive(_show);
    }
    #endregion

    public void PlayClickAnim()
    {
        FadeIn();
    }

    public void FadeIn()
    {
        // Any running tween on the child is paused and cancelled and its position reset, so
        // repeated clicks restart the bounce from rest. The child rises 0.5 over 0.1 s and the
        // building 0.3 over 0.2 s, and both then return to zero.
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);
        tranChild.localPosition = new Vector3(0,0,0);
        LeanTween.moveLocal(tranChild.gameObject,new Vector3(0,0.5f,0f),0.1f).setOnComplete(()=>
            {
                LeanTween.moveLocal(tranChild.gameObject,Vector3.zero,0.1f);
            });
        LeanTween.pause(tranBuilding.gameObject);
        tranBuilding.localPosition = new Vector3(0,0,0);
        LeanTween.moveLocal(tranBuilding.gameObject,new Vector3(0,0.3f,0f),0.2f).setOnComplete(()=>
            {
                LeanTween.moveLocal(tranBuilding.gameObject,Vector3.zero,0.1f);
            });
    }

    public void FadeOut()
    {
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);
        tranChild.localPosition = new Vector3(0,0,0);
        LeanTween.moveLocal(tranChild.gameObject,new Vector3(0,1f,0f),0.1f).setOnComplete(()=>
            {
                LeanTween.moveLocal(tranChild.gameObject,Vector3.zero,0.1f);
            });
    }

    public void FadeIn_Building()
    {
        building.PlayAnim(Building.BuildingAnim.FADE_IN);
    }

    public void ClickSound()
    {
        switch(floorBoxType)
        {
            case FloorBoxType.NULL:
            {
                SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.SelectFloorNull,true);
                break;
            }
            case FloorBoxType.ADVENTURE:
            {
                SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.SelectFloorNull,true);
                break;
            }
            default:
            {
                SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.SelectFloorBuilding,true);
                break;
            }
        }
    }

    #region 3D文字
    /// <summary>
    /// 初始文字
    /// </summary>
    public void InitFloorBoxText(bool _show = true)
    {
        // A Msg value of -1 means the cell has no label. The sign of MsgIndex picks the tilt side
        // and its absolute value picks the message. For example, -7 tilts to +40 degrees and shows
        // message 7.
        if(GameData_Default.GetDefaultFloorBoxValue(GetID(), GameData_Default.DefaultFBDataEnum.Msg) != -1)
		{
            int iTextIndex = GameData_Default.GetDefaultFloorBoxValue(GetID(), GameData_Default.DefaultFBDataEnum.MsgIndex);

            InitFloorBoxTxt(iTextIndex >= 0);
            SetFloorBoxTxt(GameText.getInstance().GetMessage(Mathf.Abs(iTextIndex)));
            if(_show)
            {
                ShowFloorBoxTxt(true);
            }
        }
    }

    public void UpdateFloorBoxText()
    {
        InitFloorBoxText(false);

    }

    /// <summary>
    /// Left is a z rotation of -40 degrees and right is +40, set in world euler angles.
    /// </summary>
    public void InitFloorBoxTxt(bool _inLeft)
    {
        Vector3 _temp = tranFloorBoxText.eulerAngles;
        _temp.z = _inLeft ? -40 : 40;
        tranFloorBoxText.eulerAngles = _temp;
    }
    public void SetFloorBoxTxt(string _msg)
    {
        txtFloorBox.text = GameText.getInstance().GetStringNewLineFormat(_msg);
    }

    
    /// <summary>
    /// 指定字型
    /// </summary>
    /// <param name="_font">.</param>
    public void SetFloorBoxFont(Font _font)
    {
        txtFloorBox.font = _font;
    }

    public void ShowFloorBoxTxt(bool _show)
    {
        tranFloorBoxText.gameObject.SetActive(_show);
    }

    public bool IsShowText()
    {
        return tranFloorBoxText.gameObject.activeSelf;
    }

    public void ShowTextBG(bool _show)
    {
        tranTextBG.gameObject.SetActive(_show);
    }
    #endregion

    public void SetFloorBoxType(FloorBoxType _floorBoxType)
    {
        floorBoxType = _floorBoxType;
    }

    /// <summary>
    /// The floor takes the given order, and the building, monster and fences take one more, so they
    /// draw on top of their own floor.
    /// </summary>
    public void SetOrderLayer(int _orderLayer)
    {
        if(floor != null)
        {
            floor.SetOrderLayer(_orderLayer);
        }
        if(building != null)
        {
            building.SetOrderLayer(_orderLayer +1);
        }
        if(monster != null)
        {
            monster.SetOrderLayer(_orderLayer +1);
        }
        if(fences != null)
        {
            for(int i=0;i < fences.Count;i++)
            {
                fences[i].sortingOrder = _orderLayer +1;
            }
        }
    }
    public void SetBuildingOrderLayer(int _orderLayer)
    {
        if(building != null)
        {
            building.SetOrderLayer(_orderLayer);
        }
    }
    public void SetBuildingLevel(int _level)
    {
        GetBuilding().SetBuildingLevel(_level);
    }
    public void UpdateBuildingLevel()
    {
        if(floorBoxType == FloorBoxType.CASTLE)
        {
            SetBuildingLevel(StaticHelper.GetIslandLevel());
        }else
        {
            SetBuildingLevel(level);
        }                           
    }

    public int GetID()
    {
        return floorPoint.id;
    }

    //原本建築地建Floor的SortingLayer
    public int GetOrderLayer()
    {
        // Doubling the order leaves room for the building's +1 before the next cell. For example,
        // orderInLayer 5 gives floor 10 and building 11, and the next order, 6, starts at 12.
        return floorPoint.orderInLayer * 2;
    }

    //原本建築地建Building的SortingLayer
    public int GetBuildingOrderLayer()
    {
        return GetOrderLayer() + 1;
    }

    public int GetAdventureID()
    {
        return adventureID;
    }

    public int GetActorCount()
    {
        int iCount = 0;
        for(int i=0;i < inActors.Count;i++)
        {
            if(inActors[i] != null)
            {
                iCount ++;
            }
        }
        return iCount;
    }

    public int GetRowID()
    {
        return floorPoint.row;
    }

    public int GetLevel()
    {
        // Reads the saved level, which can differ from the level field until GetWorkingResItem or
        // InitData copies it.
        DataObject.UserFloorBox ufb = StaticHelper.GetFloorBox(GetID()); 
        return (int)ufb.getLevel();
    }

    public long GetStartWorkTime()
    {
        return startWorkTime;
    }

    public long GetEndWorkTime()
    {
        return endWorkTime;
    }

    public long GetEndWorkTimeLong()
    {
        return endWorkTime * 1000;
    }

    public long GetStartBuildTime()
    {
        return startBuildTime;
    }

    public long GetEndBuildTime()
    {
        return endBuildTime;
    }
    /*
    * 查看是否被鎖著
    */
    public bool IsLocked()
    {
        return isLocked;
    }

    /*
    * 是否建築翻轉
    */
    public bool IsFliped()
    {
        // The flip exists only as the sign of tranBuilding's x scale, as set by Flip.
        return tranBuilding.localScale.x < 0;
    }

    /*
    * 是否為空地格子
    */
    public bool IsFreeSpace()
    {
        return GetFloorBoxType() == FloorBoxType.NULL;
    }

    public bool IsNullBuilding()
    {
        return IsFreeSpace();
    }


    public bool IsRubblish()
    {
        return GetFloorBoxType() == FloorBoxType.RUBBLISH;
    }

    /*
    * 是否為星球建築住房
    */
    public bool IsHouse()
    {
        return GetFloorBoxType() == FloorBoxType.MAIN;
    }

    //檢查是否有生物
    public bool HadMonster()
    {
        return GetMonster()!=null && !GetMonster().IsDie();
    }
     
    /*
    * 是否正在工作中
    */
    public bool IsWorking()
    {
        return isWorking;
    }

    /*
    * 是否結束工作
    */
    public bool IsEndWorking()
    {
        return stateIcon.IsShowState(FloorBoxStateIcon.StateIconType.FINISH_WORKING);
    }

    /*
    * 是否正在建造
    */
    public bool IsBuild()
    {
        return isBuild;
    }

    /*
    * 是否為冒險
    */
    public bool IsAdventure()
    {
        return isAdventure;
    }

    /*
    * 顯示帶領標記
    */
    public bool IsShowArrowSign()
    {
        return tranArrow.gameObject.activeSelf;
    }

    /*
    * 是否顯示怪物Icon
    */
    public bool IsShowMonsterSign()
    {
        return tranMonsterIcon.gameObject.activeSelf;
    }

    /*
    * 是否顯示物品需求
    */
    public bool IsShowRequire()
    {
        return tranRequire.gameObject.activeSelf;
    }

    public bool IsShowLuckDropSign()
    {
        return tranLuckDropIcon.gameObject.activeSelf;
    }



    /*
    * 指定的Floor是否有主線任務
    */
    public bool HadMission()
    {
        if(floorBoxType == FloorBoxType.MAIN)
        {
            return !(missionID == -1);
        }else
        {
            return false;
        }
    }

    //使用取得FloorBox的當前任務
    public int GetLocalMissionID()
    {
        if(floorBoxType == FloorBoxType.MAIN)
        {
            return missionID;
        }else
        {
            return -1;
        }
    }

    public int GetMissionID()
    {
        if(floorBoxType == FloorBoxType.MAIN)
        {
            DataObject.UserFloorBox ufb = StaticHelper.GetFloorBox(GetID());
            return (int)ufb.getMissionID();
        }else
        {
            return -1;
        }
    }

    /*
    * 目前指定的Floor是否有角色工作
    */
    public bool HadWorker()
    {
        // True for any type other than NULL. The worker list is not consulted.
        if((int)GetFloorBoxType() == 0)
        {
            return false;
        }else
        {
            return true;
        }
    }

    /*
     * 傳出建築物是否正在工作中，若結束時間已經計時完畢結束則回傳false
     */
    public bool IsDoWorking()
    {
        // True only while isWorking is set and SubTimeYMDHms puts endWorkTime still ahead of the
        // clock.
        return IsWorking() && MonkeyTimer.SubTimeYMDHms(endWorkTime) < 0;
    }
    /*
     * 判斷是不是已經完成工作
     */
    public bool IsFinishWorking()
    {
        return StaticHelper.IsFinishWorking(GetID());
    }

    /*
    * 傳出是否可以編輯
    */
    public bool CanEdit()
    {
        // Empty cells, rubble, cells under construction and adventure cells cannot show edit icons
        // or be edited.
        return !IsNullBuilding() && !IsRubblish() && !IsBuild() && !IsAdventure();
    }
    /*
    * 傳出是否可以顯示工作時間指示器
    */
    public bool CanShowWorkingTimeBox()
    {
        return CanWork();
    }

    /*
    * 是否為可以工作的建築
    */
    public bool CanWork()
    {
        switch(GetFloorBoxType())
        {
            case FloorBoxType.TREE:    return true;
            case FloorBoxType.FOOD:    return true;
            case FloorBoxType.STORE:   return true;
            case FloorBoxType.FARM:    return true;
            case FloorBoxType.MONSTER: return true;
            case FloorBoxType.SHOP:    return true;
            case FloorBoxType.DEFENCE: return true;
            default:                   return false;
        }
    }
    /*
    * 是否為怪物
    */
    public bool IsMonster()
    {
        return GetFloorBoxType() == FloorBoxType.MONSTER;
    }
    /*
    * 是否為怪物巢穴
    */
    public bool IsMonsterCave()
    {
        return GetFloorBoxType() == FloorBoxType.WAR;
    }
    /*
    * 是否可以顯示物品需求
    */
    public bool CanMissionRequire()
    {
        if(CanEdit() && IsHouse())
        {
            return true;
        }
        return false;
    }
    /*
    * 查看角色與建築尚未開始工作是否都準備好
    */
    public bool ALLWorkerReady()
    {
        // The workers must all be present and all have started. With a target of 0 and an empty
        // list this is true at once.
        return FullWorker() && ALLWorkStartWorking();
    }
    /*
    * 查看是否角色人數足夠工作
    */
    public bool FullWorker()
    {
        return inWorkders.Count >= targetWorkerCount;
    }
    /*
    * 查看是否角色都已經準備好要進入工作
    */
    public bool ALLWorkStartWorking()
    {
        for(int i=0;i < inWorkders.Count;i++)
        {
            if(!inWorkders[i].IsStartWorking())
            {
                return false;
            }
        }
        return true;
    }

    public FloorState GetFloorState()
    {
        return floorState;
    }

    /*
    * 傳回房子建造目前的工作種類
    */
    public FloorBoxType GetFloorBoxType()
    {
        return floorBoxType;
    }

    /*
    * 傳回房子建造目前的工作種類
    */
    public ActorWorker.WorkingType GetWorkingType()
    {
        return workingType;
    }
    /*
    * 取得工作中的角色， (必須要有一個回傳所以挑一個可以的)
    */
    public ActorWorker GetWorker()
    {
        if(inWorkders!= null && inWorkders.Count > 0)
        {
            return inWorkders[0];
        }
        return null;
    }
    /*
    * 取得房子的地板
    */
    public Floor GetFloor()
    {
        return floor;
    }
    /*
    * 取得房子
    */
    public Building GetBuilding()
    {
        return building;
    }
    /*
    * 取得怪物
    */
    public Monster GetMonster()
    {
        return monster;
    }

    //取得MovePointer
    public MovePointer GetMovePointer()
    {
        // The building's move pointer is preferred, then the floor's. If neither exists it logs
        // and returns null, and callers such as GetFirstPoint and ClickFloorBoxSpace would then
        // fail on it.
        if(building != null)
        {
            return building.GetMovePointer();
        }else
        {
            if(floor != null)
            {
                return floor.GetMovePointer();
            }else
            {
                Debug.Log(string.Format("<color=red>Miss MovePointer(2) FloorBox{0})!!! </color>",GetID()));
                return null;
            }
        }
    }

    public MovePointer GetMovePointer2()
    {
        if(building != null)
        {
            return building.GetMovePointer2();
        }else
        {
            Debug.Log(string.Format("<color=red>Miss MovePointer(2) FloorBox{0})!!! </color>",GetID()));
            return null;
        }
    }


    public Transform GetFirstPoint()
    {
        return GetMovePointer().GetFirstPoint();
    }

    public Transform GetSitPoint()
    {
        return GetFloor().GetSitPoint();
    }

    /// <summary>
    /// Caches the transform on first use when tranSelf was not set in the editor.
    /// </summary>
    public Transform GetTransform()
    {
        if(tranSelf == null)
        {
            tranSelf = transform;
        }
        return tranSelf;
    }

    public Transform GetActorLayer()
    {
        return tranActor;
    }

    /*
    * 取得實際Floor座標(Vector3)
    */
    public Vector3 GetSitPoint_Vector3()
    {
        return GetSitPoint().position;
    }
    /*
    * 取得實際Floor座標(Vector2)
    */
    public Vector2 GetSitPoint_Vector2()
    {
        Vector3 _V3 = GetSitPoint_Vector3();
        return new Vector2(_V3.x,_V3.y);
    }

    //建立中比例
    public float GetPercent_BuildTime()
    {
        // Progress is 1 minus the remaining time over the total time, clamped to the range 0 to 1.
        // For example, 120 of 300 seconds left gives 0.6, a zero total gives 0, and a passed end
        // gives 1. When not building it returns 0.
        if(IsBuild())
        {
            long lNow = MonkeyTimer.GetTimeYMDHMSLong();
            float fReleaseTime = 1f * MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(endBuildTime,lNow);
            float fWorkTime    = 1f * MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(endBuildTime,startBuildTime);
            float fPercentTime = 0f;
            if(fWorkTime != 0f)
            {
                fPercentTime = 1f - (fReleaseTime / fWorkTime);
            }
            return Mathf.Max(0,Mathf.Min(1f,fPercentTime));
        }
        return 0f;
    }

    //工作比例
    public float GetPercent_WorkTime()
    {
        // Same formula as the build percentage, using the work times, and it returns 0 when not
        // working.
        if(IsWorking())
        {
            long lNow = MonkeyTimer.GetTimeYMDHMSLong();
            float fReleaseTime = 1f * MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(endWorkTime,lNow);
            float fWorkTime    = 1f * MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(endWorkTime,startWorkTime);
            float fPercentTime = 0f;
            if(fWorkTime != 0f)
            {
                fPercentTime = 1f - (fReleaseTime / fWorkTime);
            }
            return Mathf.Max(0,Mathf.Min(1f,fPercentTime));
        }
        return 0f;
    }

    [ContextMenu ("PrintHouseMission")]
    public void PrintHouseMission()
    {
        if(floorBoxType == FloorBoxType.MAIN)
        {
            StaticHelper.PrintHouseMssion(GetID());
        }
    }
    #region ShowLevelUpBox
    [ContextMenu ("Test_ShowLevelUpBox")]
    public void Test_ShowLevelUpBox()
    {
        MainGame2DUI.Instance().AddLevelUpObjInScreen(self);
    }

    public void ShowLevelUpBox(int _level)
    {
        MainGame2DUI.Instance().AddLevelUpObjInScreen(self,_level);
    }
    #endregion

    //傳出Enum建築類型
    public BuildingWorkType GetBuildingWorkType()
    {
        // TREE maps to Clear_Tree, and rubble maps by its building's working type with Clear_Stone
        // as the default. A STORE counts as Clear_Stone only when it creates stone, iron or gold,
        // and is otherwise IDLE, like every type not listed.
        switch(GetFloorBoxType())
        {
            case FloorBoxType.BUILD:
            {
                return BuildingWorkType.BUILD;
            }
            case FloorBoxType.RUBBLISH:
            {
                switch(GetBuilding().GetWorkingType())
                {
                    case ActorWorker.WorkingType.Clear_Tree:
                    {
                        return BuildingWorkType.Clear_Tree;
                    }
                    case ActorWorker.WorkingType.Clear_Stone:
                    {
                        return BuildingWorkType.Clear_Stone;
                    }
                    default:
                    {
                        return BuildingWorkType.Clear_Stone;
                    }
                }
            }
            case FloorBoxType.TREE:
            {
                return BuildingWorkType.Clear_Tree;
            }
            case FloorBoxType.FOOD:
            {
                return BuildingWorkType.FOOD;
            }
            case FloorBoxType.STORE:
            {
                switch(GetBuilding().GetStoreType())
                {
                    case StoreHouse.StoreType.CREATE_STORE:
                    case StoreHouse.StoreType.CREATE_IRON:
                    case StoreHouse.StoreType.CREATE_GOLD:
                    {
                        return BuildingWorkType.Clear_Stone;
                    }
                    default:
                    {
                        return BuildingWorkType.IDLE;
                    }
                }
            }
            case FloorBoxType.FARM:
            {
                return BuildingWorkType.FARM;
            }
            case FloorBoxType.MONSTER:
            {
                return BuildingWorkType.MONSTER;
            }
            default:
            {
                return BuildingWorkType.IDLE;
            }
        }
    }

    //投入建築名稱傳回FloorBox的類型
    public static FloorBoxType BuildingTypeToFloorBoxType(Building.BuildingType _buildingType)
    {
        // The same game-data lookup InitData uses, so it gives the type a building will have once
        // it is loaded.
        int iResult = GameData_Building.GetBuildingValue(_buildingType,GameData_Building.BuildingDataEnum.FloorBoxType);
        return (FloorBoxType)iResult;
    } 
}
