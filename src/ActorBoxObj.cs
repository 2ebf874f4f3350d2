/*
 * Drives an actor info panel. Init reads the actor's saved data, sets a portrait, and builds an
 * ordered list of page Transforms with a matching list of page kinds, then shows page 0. The
 * buttons move through that list with wrap-around. ShowInforBox hides the old page, shows the new
 * one, sets the arrows and refreshes only the page now visible. The working page runs a coroutine
 * that redraws progress once a second from the floor box the actor is assigned to. Init must run
 * before any other method, because all of them read userActor and the page lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using AssemblyCSharp;

public class ActorBoxObj : MonoBehaviour
{
    /// <summary>
    /// Kinds of page. ShowInforBox switches on the kind stored at the current index to choose which
    /// refresh method runs.
    /// </summary>
    public enum InforBoxState
    {
        Working = 0,    //打工
        BirthDay = 1,   //生日
        Worked = 2,     //工作完成
    }

    /// <summary>
    /// Set by Init. userActor is looked up by the scene actor's ID and is the source for every
    /// value the pages show.
    /// </summary>
    ActorObject actorObject;
    DataObject.UserActor userActor;


    #region --- UI物件 ---
    [Header("Layer")]
    public Transform tranSelf;

    [Header("UI")]
    public Image imgBG;
    public Image imgActor;
    public Text txtState;
    [Space(10)]
    public Button btnSearch;
    public Button btnInfor;
    public Button btnNext;
    public Button btnPrev;
    #endregion

    #region --- 工人資訊 ---
    [Header("State")]
    public InforBoxState inforBoxState;
    /// <summary>
    /// Position in inforboxs of the page now shown. ShowInforBox reads it as the page to hide
    /// before overwriting it.
    /// </summary>
    public int inforBoxIndex;

    /// <summary>
    /// Rebuilt by Init. Each entry pairs with the entry at the same index in inforboxStates, so the
    /// two lists must always be added to together.
    /// </summary>
    [Header("InforBox")]
    public List<Transform> inforboxs;
    public List<InforBoxState> inforboxStates;

    #region --- 工作狀態 ---
    [Header("Working")]
    public Transform tranWorking;
    public MainFont txtTimer;
    public MainFont txtPercent;
    public MainFont txtGetCoin;
    public Image imgPercent;
    #endregion

    #region --- 生日狀態 ---
    [Header("BirthDay")]
    public Transform tranBirthDay;
    public MainFont txtBirthDay;
    public MainFont txtBirthDayVal;
    #endregion

    #region --- 收益狀態 ---
    [Header("InCome")]
    public Transform tranInCome;
    public MainFont txtWorkedTime;
    public MainFont txtInCome;
    public MainFont txtInComeCount;
    #endregion

    #region --- 左右箭頭 ---
    [Header("Arrow")]
    public Transform tranPrevArrow;
    public Transform tranNextArrow;
    #endregion
    #endregion




    #region --- Click ,Init, Show ---
    /// <summary>
    /// Search returns early after moving the camera to the actor over 0.2 and closing the main info
    /// box. Info and Next both advance one page, and Prev goes back one.
    /// </summary>
    public void ClickButton(Button _btn)
    {
        GameManager.Instance().SetSelectedButton(_btn);

        if (_btn == btnSearch)
        {
            SoundController.Instance().PlayButtonSound();

            CameraMove.Instance().SetMoveToActor(actorObject, 0.2f);
            MainGame2DUI.Instance().GetMainInforBox().Show(false);
            return;
        }

        else if (_btn == btnInfor)
        {
            ShowNextInforBox();
        }
        else if (_btn == btnNext)
        {
            ShowNextInforBox();
        }
        else if (_btn == btnPrev)
        {
            ShowPrevInforBox();
        }
    }

    /// <summary>
    /// The index is reset before rebuilding, so the ShowInforBox call at the end plays no
    /// page-change sound.
    /// </summary>
    public void Init(ActorObject _actorObject)
    {
        inforBoxIndex = 0;
        actorObject = _actorObject;
        userActor = StaticHelper.GetActor(actorObject.GetID());


        InitBoxUI();

        //設定every inforBox
        if (inforboxs != null)
        for (int i = 0; i < inforboxs.Count; i++)
        {
            // Hides every page listed by an earlier Init, because these Transforms are shared
            // fields and the new list may leave one out.
            inforboxs[i].gameObject.SetActive(false);
        }
        inforboxs = new List<Transform>();
        inforboxStates = new List<InforBoxState>();

        // A work-in value of -1 means the actor has no floor box. Then only the income and
        // birthday pages are built.
        int uWorkIn = (int)userActor.getWorkIn();
        if (uWorkIn != -1)
        {
            DataObject.UserFloorBox uFloorBox = StaticHelper.GetFloorBox(uWorkIn);
            // A floor box that is neither working nor building adds no working page and shows the
            // idle portrait.
            if (uFloorBox.getIsWorking())
            {
                inforboxs.Add(tranWorking);
                inforboxStates.Add(InforBoxState.Working);

                // The portrait is refreshed only when GetActor finds a scene object for this actor
                // ID; otherwise the earlier sprite stays.
                ActorObject acObj = ActorController.Instance().GetActor((int)userActor.getActorID());
                if (acObj)
                {
                    InitActor(acObj.GetAction(), (int)userActor.getModeID());
                }
            }

            else if (uFloorBox.getIsBuilding())
            {
                inforboxs.Add(tranWorking);
                inforboxStates.Add(InforBoxState.Working);

                ActorObject acObj = ActorController.Instance().GetActor((int)userActor.getActorID());
                if (acObj)
                {
                    InitActor(acObj.GetAction(), (int)userActor.getModeID());
                }
            }
            else
            {
                InitActor(ActorSpriteAnimation.ActionType.IDLE, (int)userActor.getModeID());
            }
        }
        else
        {
            InitActor(ActorSpriteAnimation.ActionType.IDLE, (int)userActor.getModeID());
        }
        // Income and birthday pages are always appended after any working page. This gives 2 or 3
        // pages, with the working page first when there is one.
        inforboxs.Add(tranInCome);
        inforboxStates.Add(InforBoxState.Worked);

        inforboxs.Add(tranBirthDay);
        inforboxStates.Add(InforBoxState.BirthDay);

        ShowInforBox(inforBoxIndex);
    }

    public void UpdateBox()
    {
        // Redraws the current page in place. When that page is the working page, this restarts its
        // timer.
        ShowInforBox(this.inforBoxIndex);
    }

    public void InitBoxUI()
    {
    }

    /// <summary>
    /// Loads the idle portrait for the mode ID and resizes the Image to the sprite's native pixel
    /// size.
    /// </summary>
    public void InitActor(ActorSpriteAnimation.ActionType _action, int _modeID = 0)
    {
        imgActor.sprite = IconLoader.GetActorImage(ActorSpriteAnimation.ActionType.IDLE, _modeID);
        imgActor.SetNativeSize();
    }

    #region --- 左右箭頭 ---
    public void ShowNextInforBox()
    {
        // Wraps past the end: with 3 pages at index 2, (2 + 1) % 3 gives 0.
        int iIndex = (inforBoxIndex + 1) % inforboxs.Count;

        ShowInforBox(iIndex);
    }

    public void ShowPrevInforBox()
    {
        // Wraps before the start: at index 0 the result is Count - 1, so with 3 pages it is 2.
        int iIndex = (inforBoxIndex - 1) < 0 ? (inforboxs.Count - 1) : inforBoxIndex - 1;
        ShowInforBox(iIndex);
    }
    #endregion

    public void ShowInforBox(int _index)
    {

        // The sound plays only when the page changes, so refreshing the same index through
        // UpdateBox is silent.
        if (inforBoxIndex != _index)
        {
            SoundController.Instance().PlayButtonSound2();
        }
        // The old page must be hidden before inforBoxIndex is overwritten, because the index is
        // the only record of which page is open.
        inforboxs[inforBoxIndex].gameObject.SetActive(false);

        inforBoxIndex = _index;
        inforboxs[inforBoxIndex].gameObject.SetActive(true);

        // Arrows show only where a neighbour exists without wrapping, even though Next and Prev
        // wrap. With a single page, both arrows are hidden.
        tranPrevArrow.gameObject.SetActive(inforBoxIndex > 0);
        tranNextArrow.gameObject.SetActive(inforBoxIndex < (inforboxs.Count - 1));

        switch (inforboxStates[inforBoxIndex])
        {
            case InforBoxState.Working:
                UpdateWorkingBox();
                break;
            case InforBoxState.BirthDay:
                UpdateBirthDayBox();
                break;
            case InforBoxState.Worked:
                UpdateInComeBox();
                break;
        }

    }

    public void UpdateWorkingBox()
    {
        // Re-reads the assignment each time, so the page follows the floor box's current working
        // or building flag rather than the one seen at Init.
        int uWorkIn = (int)userActor.getWorkIn();
        if (uWorkIn != -1)
        {
            DataObject.UserFloorBox uFloorBox = StaticHelper.GetFloorBox(uWorkIn);
            if (uFloorBox.getIsWorking() || uFloorBox.getIsBuilding())
            {
                // Stops any earlier timer first, so only one coroutine writes these texts even
                // when UpdateBox is called repeatedly.
                if (ienumTimer != null)
                {
                    StopCoroutine(ienumTimer);
                    ienumTimer = null;
                }
                ienumTimer = IEnumWorkTimer();
                StartCoroutine(ienumTimer);
            }
            else
            {
                // With no running job, the page is drawn as complete.
                txtTimer.SetText("0s");
                txtPercent.SetText("100%");
                txtGetCoin.SetText("x0");
                imgPercent.fillAmount = 1.0f;
            }
        }
        else
        {
            txtTimer.SetText("0s");
            txtPercent.SetText("100%");
            txtGetCoin.SetText("x0");
            imgPercent.fillAmount = 1.0f;
        }


    }
    /// <summary>
    /// Handle to the running work coroutine, kept so that a later UpdateWorkingBox can stop it.
    /// </summary>
    IEnumerator ienumTimer;
    IEnumerator IEnumWorkTimer()
    {
        int uWorkIn = (int)userActor.getWorkIn();
        if (uWorkIn != -1)
        {
            DataObject.UserFloorBox uFloorBox = StaticHelper.GetFloorBox(uWorkIn);
            long workStartTime = 0;
            long workEndTime = 0;
            long lNowTime = MonkeyTimer.GetTimeYMDHMSLong();
            float ICurrRangeTime = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, lNowTime);
            float IDefineRangeTime = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, workStartTime);
            float IPercent = 1f;


            // Working takes priority over building when both flags are set. With neither flag set,
            // the coroutine ends without touching the UI.
            if (uFloorBox.getIsWorking())
            {
                workStartTime = uFloorBox.getStartWorkTime();
                workEndTime = uFloorBox.getEndWorkTime();
            }
            else if (uFloorBox.getIsBuilding())
            {
                workStartTime = uFloorBox.getStartBuildTime();
                workEndTime = uFloorBox.getEndBuildTime();
            }
            else
            {
                yield break;
            }

            while (true)
            {
                lNowTime = MonkeyTimer.GetTimeYMDHMSLong();
                ICurrRangeTime = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, lNowTime);
                IDefineRangeTime = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, workStartTime);
                // Progress is 1 minus the end-to-now difference over the end-to-start difference,
                // clamped to 0..1. For example, 150 and 600 give 1 - 0.25 = 0.75, shown as 75%. A
                // zero span leaves the value at 1.
                if (IDefineRangeTime != 0)
                    IPercent = Mathf.Max(0, Mathf.Min(1f, (1f - ICurrRangeTime / IDefineRangeTime)));
                imgPercent.fillAmount = IPercent;


                txtTimer.SetText(string.Format("{0} : {1}", GameText.getInstance().GetOther(5), MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(workEndTime, lNowTime, true)));
                txtPercent.SetText(string.Format("{0:0}%", IPercent * 100f));


                // The exact comparison can be met because of the clamp. Once the bar is full the
                // loop stops; otherwise it redraws after one second.
                if (IPercent == 1.0f)
                    break;
                yield return new WaitForSeconds(1f);
            }
        }

        yield return null;
    }

    public void UpdateBirthDayBox()
    {
        // The carriage-return/newline separator puts the label and the date on two lines.
        txtBirthDayVal.SetText(string.Format("{0}\r\n{1}",
        GameText.getInstance().GetOther(19),
        MonkeyTimer.TimeFormatY_M_D(userActor.getBirthDay())));
    }

    public void UpdateInComeBox()
    {
        // Both income texts are rebuilt from userActor totals, so they change only when
        // ShowInforBox runs again.
        txtWorkedTime.SetText(string.Format("{0}\r\n{1}",
            GameText.getInstance().GetOther(23),
            MonkeyTimer.TimeFormatYYMMDDHHMMSS_double(userActor.getTotalWorkedTime())));

        txtInCome.SetText(string.Format("{0} : ",
            GameText.getInstance().GetOther(17)));
        txtInComeCount.SetText(string.Format("X{0}", FormatUtils.FormatPickCoin(userActor.getTotalInCome())));


    }


    #endregion
}
