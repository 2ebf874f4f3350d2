/*
 * Runs a guided tutorial as a chain of steps, one per TutorialFlag value, on a single persistent
 * controller. StartTutorial chooses where to begin from the first mission's ID, whether that
 * mission is finished and a building count, then calls PlayTutorial. PlayTutorial stops any
 * running step coroutine before starting SwitchTutorial for the new step. Each step clears the
 * overlay, records its ID, and then either highlights one button via CreateTutorialUI and ends, or
 * polls game and UI state every 0.1 s and then calls NextTutorialStep. NextTutorialStep adds an
 * offset to the numeric step ID, so the enum order is the step order; FinishTutorial resets the ID
 * to -1 and saves the final flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Singleton MonoBehaviour that owns the current step ID and the single coroutine running that
/// step. All overlay work goes through the GameTutorial2DUI returned by
/// MainGame2DUI.Instance().GetTutorialUI().
/// </summary>
public class TutorialController : MonoBehaviour
{
	/// <summary>
	/// Step order is the numeric order of these values, because NextTutorialStep advances by
	/// integer arithmetic on them. Reordering or inserting a value changes which step follows
	/// which. The values are not grouped by mission number: Mission5 runs 15–26, Mission6 27–28,
	/// Mission4 29–40 and Mission7 41–45. For example, Mission6_SelectSubmit is 28, so one step
	/// later is 29, Mission4_ClickMissionBox.
	/// </summary>
	public enum TutorialFlag
	{
		/// <summary>
		/// Marks that no step is active. FinishTutorial sets this value. If it is passed to
		/// SwitchTutorial, no case matches, the default branch runs and FinishTutorial is called.
		/// </summary>
		NULL = -1,
		Mission1_ClickMissionBox = 0,
		Mission1_ClickSearch,
		Mission1_SearchTarget,
		Mission1_ClickGetRes,
		Mission2_ClickMissionBox,
		Mission2_ClickSearch,
		Mission2_SearchTarget,
		Mission2_ClickGetRes,
		Mission3_ClickMissionBox,
		Mission3_ClickSearch,
		Mission3_SelectBuilding,
		Mission3_SelectFloorBox,
		Mission3_SelectYes,
		Mission3_WaitBuilded,
		Mission3_ClickGetRes,
		Mission5_ClickMissionBox,
		Mission5_ClickSearch,
		Mission5_SelectBuilding,
		Mission5_SelectFloorBox,
		Mission5_SelectYes,
		Mission5_WaitBuilded,
		Mission5_SelectField,
		Mission5_SelectStart,
		Mission5_SelectSpeedUp,
		Mission5_SelectFieldAgain,
		Mission5_WaitGetRice,
		Mission5_ClickGetRes,
		Mission6_SelectHouse,
		Mission6_SelectSubmit,
		Mission4_ClickMissionBox,
		Mission4_ClickSearch,
		Mission4_SelectBuilding,
		Mission4_SelectFloorBox,
		Mission4_SelectYes,
		Mission4_WaitBuilded,
		Mission4_SelectTree,
		Mission4_SelectStart,
		Mission4_SelectSpeedUp, 
		Mission4_SelectTreeAgain,
		Mission4_WaitGetWood,
		Mission4_ClickGetRes,
		Mission7_ClickMissionBox,
		Mission7_ClickSearch,
		Mission7_SelectLockedFloor,
		Mission7_SelectYes,
		Mission7_ClickGetRes,
		/// <summary>
		/// Counting from 0 gives this value 46, which becomes LAST_TUTORIAL_FLAG. NextTutorialStep
		/// can still play this step, and its case calls FinishTutorial.
		/// </summary>
		Finish_Tutorial,
	}
	/// <summary>
	/// The same step as tutorialID, kept as the enum. SwitchTutorial and FinishTutorial always set
	/// both fields together.
	/// </summary>
	public TutorialFlag tutorialFlag = TutorialFlag.NULL;
	/// <summary>
	/// Integer form of the current step. NextTutorialStep and ReLoadStep compute from this value,
	/// so it must be set before any step can advance.
	/// </summary>
	public int tutorialID = -1;

    /// <summary>
    /// Holds the first controller that ran Awake. Instance() returns it, and it stays null until
    /// that Awake has run.
    /// </summary>
    public static TutorialController tutorailController;

    /// <summary>
    /// Upper bound on step IDs. NextTutorialStep finishes the tutorial when the target ID exceeds
    /// it, and FinishTutorial stores it as the saved tutorial flag.
    /// </summary>
    public static int LAST_TUTORIAL_FLAG = (int)TutorialFlag.Finish_Tutorial;
    /// <summary>
    /// The first instance becomes the shared controller and is kept across scene loads. Any later
    /// instance destroys its own GameObject, so only one controller keeps driving the overlay.
    /// </summary>
    private void Awake()
    {
        if (tutorailController == null)
        {
            tutorailController = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Returns the shared controller, or null when no Awake has registered one yet. Callers must
    /// handle that null.
    /// </summary>
    public static TutorialController Instance()
    {
        if (tutorailController != null)
            return tutorailController;
        return null;
    }

    // Use this for initialization
    void Start () {
        // On startup the tutorial tries to resume with the welcome box allowed. That box only
        // appears when the first mission ID is 0.
        StartTutorial(true);
	}

    public void Init()
    {
    }

    /// <summary>
    /// Starts the tutorial.
    /// </summary>
    /// <param name="_showWelcomeBox">If set to <c>true</c> _show welcome box.</param>
    public bool StartTutorial(bool _showWelcomeBox)
    {
        if (!StaticHelper.HadTutorial())
            return false;
        MainGame2DUI gameUI = MainGame2DUI.Instance();
        MissionList2DUI sMissionList = gameUI.GetMissionBar();
        // The first mission's ID chooses the branch. IDs 3 and 4 map to the Mission5 and Mission4
        // steps respectively, matching the enum order rather than the mission numbers in the
        // names.
        int mission = sMissionList.GetFirstMissionID();
        // With the welcome box allowed and mission 0 first, only the welcome box is shown and no
        // step is played here.
        if (_showWelcomeBox && mission == 0)
        {
            MainGame2DUI.Instance().GetTutorialUI().ShowWelcomeBox(true);
            return true;
        }
        switch (mission)
        {
            // Missions 0 and 1 have four steps each starting at ID mission*4. For mission 1 that
            // is ID 4, Mission2_ClickMissionBox. If the mission is already finished, its popup is
            // shown and play jumps to mission*4+3; for mission 1 that is 7, Mission2_ClickGetRes.
            case 0:
            case 1:
            {
                MissionBoxObj sMissionBox = sMissionList.GetFirstMission();
                if (!sMissionBox.IsFinish())
                    PlayTutorial(mission * 4);
                else
                {
                    sMissionList.ShowPopUpMissionBox(sMissionBox, true, true);
                    PlayTutorial(mission * 4 + 3); 
                }
            } break;
            case 2:
            {
                MissionBoxObj sMissionBox = sMissionList.GetFirstMission();
                if (!sMissionBox.IsFinish())
                {
                    // If the count is zero, the building is still to be bought, so the full
                    // purchase sequence starts. Otherwise play skips ahead to waiting for
                    // construction.
                    int num = StaticHelper.GetBuildingCount(1);
                    if (num == 0)
                        PlayTutorial(TutorialFlag.Mission3_ClickMissionBox);
                    else
                        PlayTutorial(TutorialFlag.Mission3_WaitBuilded);
                }
                else
                {
                    sMissionList.ShowPopUpMissionBox(sMissionBox, true, true);
                    PlayTutorial(TutorialFlag.Mission3_ClickGetRes); 
                }
            } break;
            // For a finished mission in this branch and in case 3, no step is played, yet
            // StartTutorial still returns true.
            case 4:
            {
                MissionBoxObj sMissionBox = sMissionList.GetFirstMission();
                if (!sMissionBox.IsFinish())
                {
                    int num = StaticHelper.GetBuildingCount(4);
                    if (num == 0)
                         PlayTutorial(TutorialFlag.Mission4_ClickMissionBox);
                    else
                        PlayTutorial(TutorialFlag.Mission4_WaitBuilded);
                }
                else
                {
                }
            } break;

            case 3:
            {
                MissionBoxObj sMissionBox = sMissionList.GetFirstMission();
                if (!sMissionBox.IsFinish())
                {
                    int num = StaticHelper.GetBuildingCount(9);
                    if (num == 0)
                        PlayTutorial(TutorialFlag.Mission5_ClickMissionBox);
                    else
                        PlayTutorial(TutorialFlag.Mission5_WaitBuilded);
                }
                else
                {
                }
            } break;
            // Any other mission ID, including IDs above 4, ends the tutorial and saves its final
            // flag.
            default:
            {
                FinishTutorial();
            } break;
        }
        return true;
    }

    /// <summary>
    /// Integer overload used by StartTutorial's arithmetic. The value is cast without range checks,
    /// so an out-of-range ID reaches SwitchTutorial's default branch and finishes the tutorial.
    /// </summary>
    public void PlayTutorial(int _tutorialID)
    {
        PlayTutorial((TutorialFlag)_tutorialID);
    }

    /// <summary>
    /// The previous step's coroutine is stopped first so only one polling loop runs. Two live loops
    /// could each call NextTutorialStep and skip steps. The handle is kept in ienumTutorial so the
    /// next call can stop it.
    /// </summary>
    public void PlayTutorial(TutorialFlag _tutorialFlag)
    {
        if (ienumTutorial != null)
        {
			StopCoroutine(ienumTutorial);
			ienumTutorial = null;
        }
		ienumTutorial = SwitchTutorial(_tutorialFlag);
		StartCoroutine(ienumTutorial);  
    }


	/// <summary>
	/// Handle of the running step coroutine, or null before the first step. Only PlayTutorial
	/// replaces it.
	/// </summary>
	private IEnumerator ienumTutorial = null;
    /// <summary>
    /// Floor box captured in the Mission4_WaitBuilded step from GameManager's active selection.
    /// That step then polls it until construction ends.
    /// </summary>
    public FloorBox selectedFloorBox;
    /// <summary>
    /// Switches to the given tutorial step.
    /// </summary>
    /// <returns>The step coroutine.</returns>
    /// <param name="_tutorialFlag">Tutorial step.</param>
    IEnumerator SwitchTutorial(TutorialFlag _tutorialFlag)
    {
        // Removes the previous step's masks, finger and highlighted objects before the new step
        // draws its own.
        ClearTutorialUI ();

        // Both fields are written before the first yield, so a NextTutorialStep call while this
        // step waits counts from the new ID.
        tutorialID = (int)_tutorialFlag;
        tutorialFlag = _tutorialFlag;
        MainGame2DUI main2DUI = MainGame2DUI.Instance();
        switch (tutorialFlag)
        {
            // ---------- Mission 1 ~ 7 ----------
            // ---- Click Mission Box ----
            case TutorialFlag.Mission1_ClickMissionBox:
            case TutorialFlag.Mission2_ClickMissionBox:
            case TutorialFlag.Mission3_ClickMissionBox:
            case TutorialFlag.Mission5_ClickMissionBox:
            case TutorialFlag.Mission4_ClickMissionBox:
				case TutorialFlag.Mission7_ClickMissionBox:
                {
                    // All six missions share this step: mask the screen, wait 0.3 s, then
                    // highlight the first mission box's main button. The coroutine ends without
                    // advancing the step itself.
                    MainGame2DUI.Instance().GetTutorialUI().ShowBGMask(true);
                    MissionList2DUI sMissionList = main2DUI.GetMissionBar();
                    yield return new WaitForSeconds(0.3f);
                    
                    // The mission box is fetched after the delay, so its size and position are
                    // read at that moment rather than when the step started.
                    MissionBoxObj sMissionBox = main2DUI.GetMissionBar().GetFirstMission();
                    CreateTutorialUI(sMissionBox.transform, (sMissionBox.GetSize2()), sMissionBox.GetMainButton(), null, GameText.getInstance().GetActorMessage(0));
                }break;
                    
            // ---- Click Search ----
            case TutorialFlag.Mission1_ClickSearch:
            case TutorialFlag.Mission2_ClickSearch:
            case TutorialFlag.Mission3_ClickSearch:
            case TutorialFlag.Mission5_ClickSearch:
            case TutorialFlag.Mission4_ClickSearch:
				case TutorialFlag.Mission7_ClickSearch:
                {
                    MainGame2DUI.Instance().GetTutorialUI().ShowBGMask(true);
                    
                    MissionList2DUI sMissionList = main2DUI.GetMissionBar();
                    yield return new WaitForSeconds(0.1f);
                    
                    // The highlight is placed on the first mission row, but the finger and size
                    // come from the row's main button.
                    MissionListRowObj sMissionRowObj = sMissionList.GetFirstMissionRowObj();
                    Button sButton = sMissionRowObj.GetMainButton();
                    CreateTutorialUI(sMissionRowObj.transform, (((sButton.gameObject)).GetComponent<RectTransform>().sizeDelta), sButton, sButton.transform, GameText.getInstance().GetActorMessage(1));
                    
                }break;
                
            // ---- Search Target ----
            case TutorialFlag.Mission1_SearchTarget:
            case TutorialFlag.Mission2_SearchTarget:
                {
                    // Uses the second mask and switches GameManager into arrow-target selection
                    // while the player looks for the target. The message and animation differ
                    // between Mission1 and Mission2.
                    MainGame2DUI.Instance().GetTutorialUI().ShowBGMask2(true);
                    GameManager.Instance().SetState(GameManager.State.SELECT_ARROW_TARGET);
                    
					MissionList2DUI sMissionList = main2DUI.GetMissionBar();
					if (tutorialFlag == TutorialFlag.Mission1_SearchTarget)
						ShowMessageBox(true, GameText.getInstance().GetActorMessage(2), GameTutorial2DUI.Anim.Actor1);
					else if (tutorialFlag == TutorialFlag.Mission2_SearchTarget)
						ShowMessageBox(true, GameText.getInstance().GetActorMessage(4), GameTutorial2DUI.Anim.Actor2);
					// Polls every 0.1 s with no timeout. The loop ends only when the mission box
					// is shown, or when PlayTutorial stops this coroutine.
					while(!sMissionList.IsShowMissionBox())
					{
						yield return new WaitForSeconds(0.1f);
					}
					
                    // Once the target is found, the arrows are held, the game state is reset to
                    // NULL and the message is hidden before advancing. Leaving out the reset would
                    // keep the game in arrow-target selection during later steps.
                    FloorController.Instance().HoldAllArrow();
                    GameManager.Instance().SetStateWithNULL();
					ShowMessageBox(false, "", GameTutorial2DUI.Anim.NULL);
                    NextTutorialStep();
                }break;
                
            // ---- Select BuyBuilding ----
            case TutorialFlag.Mission3_SelectBuilding:
            case TutorialFlag.Mission5_SelectBuilding:
            case TutorialFlag.Mission4_SelectBuilding:
                {
					// Highlights the first entry in the buy-building list. Advancing to the
					// floor-selection step is left to whoever calls NextTutorialStep or
					// PlayTutorial next.
					BuyBuildingBoxObj sBuyBuildingBox = (main2DUI.GetMainBuildingBox().GetBuyBuildingBox()).GetFirstBuildingBox();
					Button sButton = sBuyBuildingBox.GetMainButton();
					CreateTutorialUI(sBuyBuildingBox.transform, (((sButton.gameObject)).GetComponent<RectTransform>().sizeDelta), sButton, sButton.transform, GameText.getInstance().GetActorMessage(0));
                }break;
                
            // ---- Select Floor ----
            case TutorialFlag.Mission3_SelectFloorBox:
            case TutorialFlag.Mission5_SelectFloorBox:
            case TutorialFlag.Mission4_SelectFloorBox:
                {
                    MainGame2DUI.Instance().GetTutorialUI().ShowBGMask2(true);
					// Each mission gets its own message text but the same Floor1 animation.
					if (tutorialFlag == TutorialFlag.Mission3_SelectFloorBox)
						ShowMessageBox(true, GameText.getInstance().GetActorMessage(21), GameTutorial2DUI.Anim.Floor1);
					else if (tutorialFlag == TutorialFlag.Mission4_SelectFloorBox)
						ShowMessageBox(true, GameText.getInstance().GetActorMessage(22), GameTutorial2DUI.Anim.Floor1);
					else if (tutorialFlag == TutorialFlag.Mission5_SelectFloorBox)
						ShowMessageBox(true, GameText.getInstance().GetActorMessage(23), GameTutorial2DUI.Anim.Floor1);
                    BuyBuildingBox2DUI sBuyBuilding = (main2DUI.GetMainBuildingBox().GetBuyBuildingBox());
                    // The step advances only after the buy-building box opens its confirm box.
                    // That confirm box is what Mission3/4/5_SelectYes then highlights.
                    while (!sBuyBuilding.IsShowConfirmBox())
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
					ShowMessageBox(false, "", GameTutorial2DUI.Anim.NULL);
                    NextTutorialStep();
                }break;
				case TutorialFlag.Mission7_SelectLockedFloor:
				{
					// Like the search steps, this enters arrow-target selection and waits, here
					// for the expand box to be shown. It then restores the NULL state and moves to
					// Mission7_SelectYes.
					MainGame2DUI.Instance().GetTutorialUI().ShowBGMask2(true);
					GameManager.Instance().SetState(GameManager.State.SELECT_ARROW_TARGET);
                    ShowMessageBox(true, GameText.getInstance().GetActorMessage(20), GameTutorial2DUI.Anim.Floor2);
					ExpandBox2DUI sExpandBox = main2DUI.GetExpandBox();
					while(!sExpandBox.IsShow())
					{
						yield return new WaitForSeconds(0.1f);
					}

					GameManager.Instance().SetStateWithNULL();
					ShowMessageBox(false, "", GameTutorial2DUI.Anim.NULL);
					NextTutorialStep();
				}break;			
            // ---- Select Yes----
            case TutorialFlag.Mission3_SelectYes:
            case TutorialFlag.Mission5_SelectYes:
            case TutorialFlag.Mission4_SelectYes:
                {
                    // Highlights the confirm box's main button for the building purchase. The
                    // coroutine does not advance; the next step must be triggered from outside
                    // this method.
                    MainGame2DUI.Instance().GetTutorialUI().ShowBGMask(true);
                    
					BuyBuildingBox2DUI sBuyBuilding = (main2DUI.GetMainBuildingBox().GetBuyBuildingBox());
						Button sButton = sBuyBuilding.GetConfirmBoxMainButton();
					CreateTutorialUI(sButton.transform, (((sButton.gameObject)).GetComponent<RectTransform>().sizeDelta), sButton, sButton.transform, GameText.getInstance().GetActorMessage(0));
					
                }break;
		 case TutorialFlag.Mission7_SelectYes:
			{
				MainGame2DUI.Instance().GetTutorialUI().ShowBGMask(true);
				    
				// The Mission7 counterpart highlights the expand box's main button instead of a
				// purchase confirm button.
				ExpandBox2DUI sExpandBox = main2DUI.GetExpandBox();
				Button sButton = sExpandBox.GetMainButton();
					CreateTutorialUI(sButton.transform, (((sButton.gameObject)).GetComponent<RectTransform>().sizeDelta), sButton, sButton.transform, GameText.getInstance().GetActorMessage(0));
				    
			}break;
                
            // ---- Wait Build ----
            case TutorialFlag.Mission3_WaitBuilded:
                {
                    // Unlike the Mission4/5 waits, Mission3 does not poll the building. It waits
                    // for the mission box to appear, then advances to Mission3_ClickGetRes.
                    GameManager.Instance().SetState(GameManager.State.SELECT_ARROW_TARGET);
					ShowMessageBox(true, GameText.getInstance().GetActorMessage(13), GameTutorial2DUI.Anim.Actor3);
                    MainGame2DUI.Instance().GetTutorialUI().ShowBGMask2(true);
                    
                    MissionList2DUI sMissionList = main2DUI.GetMissionBar();
                    while(!sMissionList.IsShowMissionBox())
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
                    GameManager.Instance().SetStateWithNULL();
					ShowMessageBox(false, "", GameTutorial2DUI.Anim.NULL);
                    NextTutorialStep();
                }break;
            case TutorialFlag.Mission5_WaitBuilded:
            case TutorialFlag.Mission4_WaitBuilded:
            {
                GameManager.Instance().SetState(GameManager.State.SELECT_ARROW_TARGET);
                MainGame2DUI.Instance().GetTutorialUI().ShowBGMask2(true);
                
                // Mission4 walks the player through speeding up the build, while Mission5 only
                // shows a message. The tree type assigned before the if is overwritten in both
                // branches.
                bool speedUpBuild = false;
                Building.BuildingType _targetBuildingType = Building.BuildingType._2_TREE_0_NULL_0_4;
                if(tutorialFlag == TutorialFlag.Mission4_WaitBuilded)
                {
                    _targetBuildingType = Building.BuildingType._2_TREE_0_NULL_0_4;
					speedUpBuild = true;
                }
                else if(tutorialFlag == TutorialFlag.Mission5_WaitBuilded)
                {
                    _targetBuildingType = Building.BuildingType._3_FOOD_1_RICE_1_9;
					speedUpBuild = false;
                }
                
                // ---- if need speed up ----
				if(!speedUpBuild)
				{
					ShowMessageBox(true, GameText.getInstance().GetActorMessage(13), GameTutorial2DUI.Anim.Actor3);
	            }
	            else
	            {
                    // The currently active floor box is captured before the build box is reopened.
                    // If the build box is closed, input is held, that floor box is reselected and
                    // the build box is shown, so its start button exists to be highlighted.
                    selectedFloorBox = GameManager.Instance().selectActiveFloorBox;
	                if(!main2DUI.GetPopupFuncationBox().IsShowBuildBox())
	                {
	                    MainGame2DUI.Instance().HoldALL(true);
	                    GameManager.Instance().SetSelectionActiveFloorBox(selectedFloorBox);
	                    MainGame2DUI.Instance().ShowFuncationBox_BuildBox(false);
	                }
	                BuildBox2DUI sBuildBox = (BuildBox2DUI)(main2DUI.GetPopupFuncationBox().GetBuildBox());
						Button sButton = sBuildBox.GetMainButton();
						CreateTutorialUI(sBuildBox.animBtnStart.transform, (((sButton.gameObject)).GetComponent<RectTransform>().sizeDelta), sButton, sButton.transform, GameText.getInstance().GetActorMessage(16));

	                    // Waits while the captured floor box reports it is still building, that
	                    // is, until the sped-up build ends.
	                    while(selectedFloorBox.IsBuild())
	                    {
	                        yield return new WaitForSeconds(0.1f);
	                    }
	            }
	            // Both branches then wait on the floor box mapped to the target building type. For
	            // Mission5 this is the only build wait; for Mission4 it usually passes at once
	            // after the loop above.
	            int sFloorBoxID = StaticHelper.GetFloorBoxID(_targetBuildingType);
	            FloorBox sFloorBox = FloorController.Instance().GetFloorBox(sFloorBoxID);
	            while (sFloorBox.IsBuild())
	            {
	                yield return new WaitForSeconds(0.1f);
	            }
                GameManager.Instance().SetStateWithNULL();
				ShowMessageBox(false, "", GameTutorial2DUI.Anim.NULL);
                NextTutorialStep();
            }break;

            // ---- Select Work Target Tree----
            case TutorialFlag.Mission5_SelectField:
            case TutorialFlag.Mission4_SelectTree:
                {
                    // The current state of the target floor box decides the next step. Only when
                    // it is neither working nor finished does the player get prompted to pick it.
                    Building.BuildingType _targetBuildingType = Building.BuildingType._2_TREE_0_NULL_0_4;
                    if(tutorialFlag == TutorialFlag.Mission4_SelectTree)
                    {
                        _targetBuildingType = Building.BuildingType._2_TREE_0_NULL_0_4;
                    }
                    else if(tutorialFlag == TutorialFlag.Mission5_SelectField)
                    {
                        _targetBuildingType = Building.BuildingType._3_FOOD_1_RICE_1_9;
                    }
                    int sFloorBoxID = StaticHelper.GetFloorBoxID(_targetBuildingType);
                    FloorBox sFloorBox = FloorController.Instance().GetFloorBox(sFloorBoxID);
                    if(!sFloorBox.IsFinishWorking() && !sFloorBox.IsWorking())
					{
	                    MainGame2DUI.Instance().GetTutorialUI().ShowBGMask2(true);
	                    GameManager.Instance().SetState(GameManager.State.SELECT_ARROW_TARGET);
	                    // Enters arrow-target selection and searches for the target type at level
	                    // 0. The step then waits until the working box opens for it.
	                    FloorController.Instance().SearchTypeAndLevelInFloorBox(_targetBuildingType, 0, true, true);
	                    PopupFuncationBox sPopupFuncationBox = main2DUI.GetPopupFuncationBox();
						if (tutorialFlag == TutorialFlag.Mission4_SelectTree)
							ShowMessageBox(true, GameText.getInstance().GetActorMessage(18), GameTutorial2DUI.Anim.Tree1);
						else if (tutorialFlag == TutorialFlag.Mission5_SelectField)
							ShowMessageBox(true, GameText.getInstance().GetActorMessage(10), GameTutorial2DUI.Anim.Field1);
	                    while(!sPopupFuncationBox.IsShowWorkingBox())
	                    {
	                        yield return new WaitForSeconds(0.1f);
	                    }
                    
                        FloorController.Instance().HoldAllArrow();
                        GameManager.Instance().SetStateWithNULL();
						ShowMessageBox(false, "", GameTutorial2DUI.Anim.NULL);
					}
					
                    MainGame2DUI.Instance().GetTutorialUI().ShowBGMask2(true);
                    // The state after the prompt chooses the offset. Finished working jumps 3, for
                    // example Mission5_SelectField 21 to Mission5_SelectFieldAgain 24. Not working
                    // moves 1 to SelectStart. Already working moves 2 to SelectSpeedUp.
                    if(sFloorBox.IsFinishWorking())
                    {
                        NextTutorialStep(3);
                    }
                    else if (!sFloorBox.IsWorking())
                    {
                        NextTutorialStep();
                    }
                    else if (sFloorBox.IsWorking())
                    {
                        NextTutorialStep(2);
                    }
                    else
                    {
                        NextTutorialStep(3);
                    }
                }break;
            // ---- Select Work Target House----
            case TutorialFlag.Mission6_SelectHouse:
                {
                    // Waits until the main house's floor box reports its requirement display. It
                    // then prompts the player to select the house and advances once the mission
                    // upgrade box is shown.
                    Building.BuildingType _targetBuildingType = Building.BuildingType._1_MAIN_1_BETA_0_1;
                    
                    int sFloorBoxID = StaticHelper.GetFloorBoxID(_targetBuildingType);
                    FloorBox sFloorBox = FloorController.Instance().GetFloorBox(sFloorBoxID);
                    while(!sFloorBox.IsShowRequire())
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
                    MainGame2DUI.Instance().GetTutorialUI().ShowBGMask2(true);
                    GameManager.Instance().SetState(GameManager.State.SELECT_ARROW_TARGET);
                    FloorController.Instance().SearchTypeAndLevelInFloorBox(_targetBuildingType, 0, true, true);
                    PopupFuncationBox sPopupFuncationBox = main2DUI.GetPopupFuncationBox();
					ShowMessageBox(true, GameText.getInstance().GetActorMessage(11), GameTutorial2DUI.Anim.House1);
                    while(!sPopupFuncationBox.IsShowMissionUpGradeBox())
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
                    
                    FloorController.Instance().HoldAllArrow();
                    GameManager.Instance().SetStateWithNULL();
					ShowMessageBox(false, "", GameTutorial2DUI.Anim.NULL);
                    NextTutorialStep();
                }break;
            // ---- Select Start----
            case TutorialFlag.Mission5_SelectStart:
            case TutorialFlag.Mission4_SelectStart:
                {
                    Building.BuildingType _targetBuildingType = Building.BuildingType._2_TREE_0_NULL_0_4;
                    if(tutorialFlag == TutorialFlag.Mission4_SelectStart)
                    {
                        _targetBuildingType = Building.BuildingType._2_TREE_0_NULL_0_4;
                    }
                    else if(tutorialFlag == TutorialFlag.Mission5_SelectStart)
                    {
                        _targetBuildingType = Building.BuildingType._3_FOOD_1_RICE_1_9;
                    }
                    int sFloorBoxID = StaticHelper.GetFloorBoxID(_targetBuildingType);
                    FloorBox sFloorBox = FloorController.Instance().GetFloorBox(sFloorBoxID);
                    // If the working box is closed, input is held, the target floor box becomes
                    // the active selection and the working box is opened. The start button
                    // highlighted below comes from that box. The coroutine ends without advancing.
                    if(!main2DUI.GetPopupFuncationBox().IsShowWorkingBox())
                    {
                        MainGame2DUI.Instance().HoldALL(true);                        
                        GameManager.Instance().SetSelectionActiveFloorBox(sFloorBox);
                        MainGame2DUI.Instance().ShowFuncationBox_WorkingBox(false);
                    }

                    WorkingTimeBox sWorkingTimeBox = (WorkingTimeBox)(main2DUI.GetPopupFuncationBox().GetWorkingTimeBox());
                    Button sButton = sWorkingTimeBox.GetMainButton();
					// Only the message text differs between the two missions; the highlight target
					// and finger are the same.
					if (tutorialFlag == TutorialFlag.Mission4_SelectStart)
						CreateTutorialUI(sWorkingTimeBox.animBtnStart.transform, (((sButton.gameObject)).GetComponent<RectTransform>().sizeDelta), sButton, sButton.transform, GameText.getInstance().GetActorMessage(15));
					else if (tutorialFlag == TutorialFlag.Mission5_SelectStart)
						CreateTutorialUI(sWorkingTimeBox.animBtnStart.transform, (((sButton.gameObject)).GetComponent<RectTransform>().sizeDelta), sButton, sButton.transform, GameText.getInstance().GetActorMessage(6));
                }break;
                
                // ---- Select Submit----
            case TutorialFlag.Mission6_SelectSubmit:
            {
                {
                    Building.BuildingType _targetBuildingType = Building.BuildingType._1_MAIN_1_BETA_0_1;
                    int sFloorBoxID = StaticHelper.GetFloorBoxID(_targetBuildingType);
                    FloorBox sFloorBox = FloorController.Instance().GetFloorBox(sFloorBoxID);
                    // The same reopen rule as the start step, here for the mission upgrade box on
                    // the main house. The highlight then points at its submit button, and the
                    // coroutine does not advance.
                    if(!main2DUI.GetPopupFuncationBox().IsShowMissionUpGradeBox())
                    {
                        MainGame2DUI.Instance().HoldALL(true);                        
                        GameManager.Instance().SetSelectionActiveFloorBox(sFloorBox);
                        MainGame2DUI.Instance().ShowFuncationBox_MissionBox(false);
                    }
                    
                }               
                    
                MissionUpGradeBox sMissionUpGradeBox = (MissionUpGradeBox)(main2DUI.GetPopupFuncationBox().GetMissionUpGradeBox());
                Button sButton = sMissionUpGradeBox.GetMainButton();
				CreateTutorialUI(sMissionUpGradeBox.animBtnSubmit.transform, (((sButton.gameObject)).GetComponent<RectTransform>().sizeDelta), sButton, sButton.transform, GameText.getInstance().GetActorMessage(12));
            }break;
            
            // ---- Select SpeedUp----
            case TutorialFlag.Mission5_SelectSpeedUp:
            case TutorialFlag.Mission4_SelectSpeedUp:
            {
                Building.BuildingType _targetBuildingType = Building.BuildingType._2_TREE_0_NULL_0_4;
                if(tutorialFlag == TutorialFlag.Mission4_SelectSpeedUp)
                {
                    _targetBuildingType = Building.BuildingType._2_TREE_0_NULL_0_4;
                }
                else if(tutorialFlag == TutorialFlag.Mission5_SelectSpeedUp)
                {
                    _targetBuildingType = Building.BuildingType._3_FOOD_1_RICE_1_9;
                }
                int sFloorBoxID = StaticHelper.GetFloorBoxID(_targetBuildingType);
                FloorBox sFloorBox = FloorController.Instance().GetFloorBox(sFloorBoxID);
                // The working box is reopened if needed, then the start animation button is
                // highlighted again, this time with the speed-up message.
                if(!main2DUI.GetPopupFuncationBox().IsShowWorkingBox())
                {
                    MainGame2DUI.Instance().HoldALL(true);                        
                    GameManager.Instance().SetSelectionActiveFloorBox(sFloorBox);
                    MainGame2DUI.Instance().ShowFuncationBox_WorkingBox(false);
                }
                
                WorkingTimeBox sWorkingTimeBox = (WorkingTimeBox)(main2DUI.GetPopupFuncationBox().GetWorkingTimeBox());
                Button sButton = sWorkingTimeBox.GetMainButton();
				CreateTutorialUI(sWorkingTimeBox.animBtnStart.transform, (((sButton.gameObject)).GetComponent<RectTransform>().sizeDelta), sButton, sButton.transform, GameText.getInstance().GetActorMessage(7));
                
                // Advances only once the floor box stops working. From Mission5_SelectSpeedUp (23)
                // that leads to Mission5_SelectFieldAgain (24).
                while (sFloorBox.IsWorking())
                {
                    yield return new WaitForSeconds(0.1f);
                }
                NextTutorialStep();
            }break;
            
            // ---- Select Field----
            case TutorialFlag.Mission5_SelectFieldAgain:
            case TutorialFlag.Mission4_SelectTreeAgain:
                {
                    Building.BuildingType _targetBuildingType = Building.BuildingType._2_TREE_0_NULL_0_4;
                    if(tutorialFlag == TutorialFlag.Mission4_SelectTreeAgain)
                    {
                        _targetBuildingType = Building.BuildingType._2_TREE_0_NULL_0_4;
                    }
                    else if(tutorialFlag == TutorialFlag.Mission5_SelectFieldAgain)
                    {
                        _targetBuildingType = Building.BuildingType._3_FOOD_1_RICE_1_9;
                    }
                    int sFloorBoxID = StaticHelper.GetFloorBoxID(_targetBuildingType);
                    FloorBox sFloorBox = FloorController.Instance().GetFloorBox(sFloorBoxID);
                    // The prompt, arrow search and selection state match the first field/tree
                    // step, but this step always runs without checking the box state first.
                    MainGame2DUI.Instance().HoldALL(true);
                    
                    MainGame2DUI.Instance().GetTutorialUI().ShowBGMask2(true);
                    GameManager.Instance().SetState(GameManager.State.SELECT_ARROW_TARGET);
                    FloorController.Instance().SearchTypeAndLevelInFloorBox(_targetBuildingType, 0, true, true);
                    PopupFuncationBox sPopupFuncationBox = main2DUI.GetPopupFuncationBox();
					if (tutorialFlag == TutorialFlag.Mission4_SelectTreeAgain)
						ShowMessageBox(true, GameText.getInstance().GetActorMessage(19), GameTutorial2DUI.Anim.Tree2);
					else if (tutorialFlag == TutorialFlag.Mission5_SelectFieldAgain)
						ShowMessageBox(true, GameText.getInstance().GetActorMessage(17), GameTutorial2DUI.Anim.Field2);

                    // Waits while the box sits finished and idle, that is, until the player
                    // collects it or it starts working again. Then it moves to the matching
                    // resource-wait step.
                    while(sFloorBox.IsFinishWorking() &&  !sFloorBox.IsWorking())
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
                    
                    FloorController.Instance().HoldAllArrow();
                    GameManager.Instance().SetStateWithNULL();
					ShowMessageBox(false, "", GameTutorial2DUI.Anim.NULL);
                    
                    NextTutorialStep();
                    
                }break;
                
            // ---- Wait Get Res ----
            case TutorialFlag.Mission5_WaitGetRice:
            case TutorialFlag.Mission4_WaitGetWood:
            {
                GameManager.Instance().SetState(GameManager.State.SELECT_ARROW_TARGET);
                    MainGame2DUI.Instance().GetTutorialUI().ShowBGMask2(true);
					if (tutorialFlag == TutorialFlag.Mission5_WaitGetRice)
					{
						// Fills the shared message template with an item name looked up by ID,
						// using a different item and animation for rice and wood.
						ShowMessageBox(true, string.Format(GameText.getInstance().GetActorMessage(14), GameText.getInstance().GetItem(11)), GameTutorial2DUI.Anim.Item1);
					}
					else if (tutorialFlag == TutorialFlag.Mission4_WaitGetWood)
					{
						ShowMessageBox(true, string.Format(GameText.getInstance().GetActorMessage(14), GameText.getInstance().GetItem(16)), GameTutorial2DUI.Anim.Item2);
					}
					
                    MissionList2DUI sMissionList = main2DUI.GetMissionBar();
                    // Advances once the mission box is shown, leading to the mission's ClickGetRes
                    // step.
                    while(!sMissionList.IsShowMissionBox())
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
                    
                    GameManager.Instance().SetStateWithNULL();
					ShowMessageBox(false, "", GameTutorial2DUI.Anim.NULL);
                    NextTutorialStep();
                }break;
                
            // ---- Mission Done Get ----
            case TutorialFlag.Mission1_ClickGetRes:
			case TutorialFlag.Mission2_ClickGetRes:
			case TutorialFlag.Mission3_ClickGetRes:
			case TutorialFlag.Mission5_ClickGetRes:
			case TutorialFlag.Mission4_ClickGetRes:
			case TutorialFlag.Mission7_ClickGetRes:
                {
                    // All six missions end by highlighting the mission bar's main button. Moving
                    // past this step depends on a call to NextTutorialStep or PlayTutorial made
                    // elsewhere.
                    Button sButton = (main2DUI.GetMissionBar().GetMainButton());
					CreateTutorialUI(sButton.transform, (((sButton.gameObject)).GetComponent<RectTransform>().sizeDelta), sButton, sButton.transform, GameText.getInstance().GetActorMessage(3));
                }break;
            case TutorialFlag.Finish_Tutorial:
                {
                    // Reaching this value through NextTutorialStep (from 45) ends the tutorial
                    // from inside the coroutine.
                    FinishTutorial();
                }break;
                default:
                {
                    FinishTutorial();
                }break;
            }
        yield return null;
    }
    
	/// <summary>
	/// Registers the given transform, size and button with the overlay and shows the first mask and
	/// the finger. The finger points at _fingerTarget when one is given, otherwise at _ui. Callers
	/// clear earlier highlights first, because each call only adds to the overlay.
	/// </summary>
	public void CreateTutorialUI(Transform _ui, Vector2 _size, UnityEngine.UI.Button _btn = null, Transform _fingerTarget = null, string _msg = "") 
	{
		GameTutorial2DUI sGameTutorialUI = MainGame2DUI.Instance().GetTutorialUI();
	                sGameTutorialUI.AddTutorialUI(_ui, _size, _btn);
		sGameTutorialUI.ShowBGMask(true);
	                sGameTutorialUI.ShowFinger(true);
	                if(_fingerTarget == null)
	                {
	                    sGameTutorialUI.SetFingerPoint(_ui.position);
	                    sGameTutorialUI.SetFingerTarget(_ui);
	                }
	                else
	                {
	                    sGameTutorialUI.SetFingerPoint(_fingerTarget.position);
	                    sGameTutorialUI.SetFingerTarget(_fingerTarget);
	                }
	                sGameTutorialUI.SetFingerMessage(_msg);
	}

	/// <summary>
	/// Hiding only turns the box off. The message text and animation are updated only when showing,
	/// so a hidden box keeps its last content until the next show.
	/// </summary>
	public void ShowMessageBox(bool _show, string _msg = "", GameTutorial2DUI.Anim _anim = GameTutorial2DUI.Anim.NULL)
	{
						GameTutorial2DUI sGameTutorialUI = MainGame2DUI.Instance().GetTutorialUI();
		sGameTutorialUI.ShowMessageBox(_show);
		if(_show == true)
		{
			sGameTutorialUI.SetMessage( _msg);
			sGameTutorialUI.SetAnim(_anim);
		}
	}

    /// <summary>
    /// Moves to the next tutorial step.
    /// </summary>
    /// <param name="_next">Steps to advance.</param>
    public void NextTutorialStep(int _next = 1)
    {
        // Offsets add to the current ID; for example ID 44 with _next 1 plays 45. Past
        // LAST_TUTORIAL_FLAG (46) the tutorial finishes instead. After FinishTutorial the ID is
        // -1, so one step from there plays ID 0, Mission1_ClickMissionBox.
        int _nextTutorial = tutorialID + _next;
        if(_nextTutorial > LAST_TUTORIAL_FLAG)
            FinishTutorial();
        else
            PlayTutorial((TutorialFlag)(_nextTutorial));
    }

    /// <summary>
    /// Restarts the current step from scratch, including its delays and UI setup. With the ID at -1
    /// this plays NULL, which hits the default branch and runs FinishTutorial again.
    /// </summary>
    public void ReLoadStep()
    {
        PlayTutorial((TutorialFlag)tutorialID);
    }

    /// <summary>
    /// Clears the overlay and sets the step back to -1 (NULL). It then stores LAST_TUTORIAL_FLAG as
    /// the tutorial flag, saves the profile locally and shows the bye-bye box. It does not stop the
    /// step coroutine; when called from SwitchTutorial, that coroutine ends right after.
    /// </summary>
    public void FinishTutorial()
    {
        StaticHelper.DebugLog("Finish Tutorial!");
        ClearTutorialUI ();
        tutorialID = -1;
		tutorialFlag = (TutorialFlag)tutorialID;

        StaticHelper.SetTutorialFlag(LAST_TUTORIAL_FLAG);
        StaticHelper.SaveUserProfile_Locally(true);

        MainGame2DUI.Instance().GetTutorialUI().ShowByeByeBox(true);
    }

    /// <summary>
    /// Hides both masks and the finger and removes every UI object added through CreateTutorialUI.
    /// SwitchTutorial runs this at the start of each step, so highlights never pile up across
    /// steps.
    /// </summary>
    public void ClearTutorialUI()
    {
        GameTutorial2DUI sGameTutorialUI = MainGame2DUI.Instance().GetTutorialUI();
        sGameTutorialUI.ShowBGMask(false);	
        sGameTutorialUI.ShowBGMask2(false);
        sGameTutorialUI.ShowFinger(false);
        sGameTutorialUI.ClearALLUIObj();
    }

}
