/*
 * Drives the build panel for one floor box: it shows the remaining build time, a progress bar with
 * a percentage, and the cost to finish the build at once, and it performs that instant finish when
 * the start button is pressed. Init picks the floor box and reads its saved build record.
 * InitTimeBar then fills the labels and, for a build in progress, starts a coroutine through
 * StartWorkTimer. That coroutine waits until the floor box reports its workers ready and its timer
 * started, refreshes the bar every frame until the end time, and then closes the popup.
 * SpeedUpBuild spends coins or gems, finishes the build and saves the profile.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BuildBox2DUI : MonoBehaviour
{
        [Header("BuildBox")]
        public Transform tranSelf;
        public MainFont txtTitle;
        public MainFont txtStart;
        public MainFont txtTime;
        public MainFont txtPercent;
        public Image imgWorkBar;

        public Button btnStart;
        public Scale3DUI animBtnStart;

        [Space(5)]
        public ResTypeAndValueRowObj resVal;
        
        [Header("State")]
        public TimerState workTimerState = TimerState.WAIT;

        public FloorBox floorBox;

        /// <summary>
        /// Time.time of the last Show call, whether showing or hiding. The popup compares it with
        /// the current time and treats a second open within 0.5 seconds as a double click.
        /// </summary>
        public float activeTime;

        public enum TimerState { WAIT, RUNNING, FINISH }

        /// <summary>
        /// Handle of the running timer coroutine, kept so StopWorkTimer can stop exactly that
        /// instance; null when no timer runs.
        /// </summary>
        private IEnumerator ienumWorkTimer;

        /// <summary>
        /// Build start and end as long time values from the saved floor box record. They are
        /// compared numerically with MonkeyTimer.GetTimeYMDHMSLong, so both must use the same
        /// encoding.
        /// </summary>
        private long workStartTime;
        private long workEndTime;
        
        private void Start()
        {
                
        }
        
        /// <summary>
        /// Only the start button has an action here. A successful speed-up closes the whole
        /// function popup; a failed one leaves it open, with any error box shown on top.
        /// </summary>
        public void ButtonClick(Button _btn)
        {
                //Set Selected Button
                GameManager.Instance().SetSelectedButton(_btn);

                //Sound
                SoundController.Instance().PlayButtonSound();

                if (_btn == btnStart)
                {                     
                        if (SpeedUpBuild())
                        {
                                // On success the whole function popup is closed through
                                // MainGame2DUI, not just this panel.
                                MainGame2DUI.Instance().HoldFuncationBox();     
                        }
                }
        }
        
        public void Show(bool _show)
        {
                // Recorded even when hiding, so the popup's double-click window starts from the
                // latest show or hide.
                activeTime = Time.time;
                tranSelf.gameObject.SetActive(_show);
        }

        public void Init(FloorBox _floorBox)
        {                
                txtStart.SetText(string.Empty);
                txtTime.SetText("00:00:00");
                txtPercent.SetText("0%");                    
                txtTitle.SetText(GameText.getInstance().GetOther(20));

                // A null argument falls back to the floor box currently selected in GameManager.
                // The record lookup below then reads that box's ID, so the selection must not be
                // null either.
                if (_floorBox == null)
                {
                        floorBox = GameManager.Instance().GetSelectionActiveFloorBox();
                }
                else
                {
                        floorBox = _floorBox;
                }

                DataObject.UserFloorBox ufb = StaticHelper.GetFloorBox(floorBox.GetID());

                if (ufb.getIsBuilding() == true)
                {
                        // The sign of the difference to the saved end time picks the state: zero
                        // or more gives FINISH, negative gives RUNNING. InitTimeBar, which runs
                        // next, sets the state again for any floor box that is building.
                        long now = MonkeyTimer.SubTimeYMDHms(ufb.getEndBuildTime());

                        //Time is output        
                        if (now >= 0)
                        {
                                workTimerState = TimerState.FINISH;
                        }
                        else
                        {
                                workTimerState = TimerState.RUNNING;                                
                        }
                }

                InitTimeBar();
        }

        public void InitTimeBar()
        {
                //Icon
                txtStart.SetText(GameText.getInstance().GetButton(15));
                resVal.InitCount(GameData_WorkData.SPEED_UP_RES_TYPE, GameData_WorkData.GetSpeedUpDimaondCount(MonkeyTimer.SubTimeYMDHmsInvert(workEndTime)));

                DataObject.UserFloorBox ufb = StaticHelper.GetFloorBox(floorBox.GetID());

                workStartTime = ufb.getStartBuildTime();
                workEndTime = ufb.getEndBuildTime();

                // Shows the full span from start to end as the initial remaining time, before the
                // coroutine starts ticking.
                UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(workEndTime, workStartTime));
                txtPercent.SetText("0%");
                imgWorkBar.fillAmount = 0;

                {
                        if (ufb.getIsBuilding() == true)
                        {
                                // Only a floor box whose workers are on a build job gets a live
                                // timer and an enabled button. Any other building state is shown
                                // as finished, with the button disabled.
                                if (floorBox.GetWorkingType() == ActorWorker.WorkingType.Build_Building)
                                {
                                        StartWorkTimer(workStartTime, workEndTime);
                                        workTimerState = TimerState.RUNNING;
                                        btnStart.enabled = true;
                                }
                                else
                                {
                                        // Passing zero for both times only stops a previous
                                        // coroutine; StartWorkTimer returns before starting a new
                                        // one.
                                        StartWorkTimer(0, 0);
                                        workTimerState = TimerState.FINISH;
                                        btnStart.enabled = false;
                                }
                        }
                }        
        }

        /// <summary>
        /// Returns true only when the payment succeeded and the build was completed. It returns
        /// false after a refund, after a shortfall (which shows an error box), or for the Star
        /// type. The price comes from the time left until workEndTime, so it depends on the times
        /// InitTimeBar or the coroutine has loaded.
        /// </summary>
        public bool SpeedUpBuild()
        {
                //Valoue
                int needDiamonds = GameData_WorkData.GetSpeedUpDimaondCount(MonkeyTimer.SubTimeYMDHmsInvert(workEndTime));
              
                switch (GameData_WorkData.SPEED_UP_RES_TYPE)
                {
                        case ResourceType.Coins:
                        {
                                // Payment comes first; if BuildedBuilding then fails, the coins
                                // are given back and the method returns false.
                                if (StaticHelper.UserProfileValue_UseCoin(needDiamonds) == true)
                                {
                                        if (StaticHelper.BuildedBuilding(floorBox.GetID()) == true)
                                        {                                
                                                //Save
                                                StaticHelper.SaveUserProfile_Locally(true);

                                                //Reset
                                                floorBox.FinishBuild();

                                                UnityAnalyticsManager.UserBuyDataEvent("SpeedUp_Build");

                                                return true;
                                        }                                        

                                        //Refund
                                        StaticHelper.addUserProfileValue_Coin(needDiamonds);
                                }
                                else
                                {
                                        //Short of Res
                                        ShowErrorBox(GameText.getInstance().GetMessage(44), IconLoader.GetResourceTypeIcon_Big(ResourceType.Coins));
                                }
                        }
                        break;
                        case ResourceType.Gems:
                        {
                                // Same pay, complete, save and refund sequence as the coin case,
                                // charged in gems, with its own shortfall message.
                                if (StaticHelper.UserProfileValue_UseGem(needDiamonds) == true)
                                {                                        
                                        if (StaticHelper.BuildedBuilding(floorBox.GetID()) == true)
                                        {
                                                //Save
                                                StaticHelper.SaveUserProfile_Locally(true);
                                                
                                                //Reset
                                                floorBox.FinishBuild();

                                                UnityAnalyticsManager.UserBuyDataEvent("SpeedUp_Build");

                                                return true;
                                        }

                                        //Refund
                                        StaticHelper.addUserProfileValue_Gem(needDiamonds);
                                }
                                else
                                {
                                        //Short of Res
                                        ShowErrorBox(GameText.getInstance().GetMessage(43), IconLoader.GetResourceTypeIcon_Big(ResourceType.Gems));
                                }
                        }
                        break;
                        // Stars have no payment path, so this type always ends in false and shows
                        // no message.
                        case ResourceType.Star:
                        {
                        }
                        break;
                }

                return false;
        }
                
        public void ShowErrorBox(string _msg, Sprite _sprite = null)
        {
                MainGame2DUI.Instance().ShowErrorMsgBox(_msg, _sprite, null, null);
        }

        public void Exit()
        {
                StopALLTimer();
                return;
        }

        //----------GO Timer------------------------------------------------------------------------------
        #region GO_Timer

        public void StopALLTimer()
        {                
                StopWorkTimer();
        }

        [ContextMenu("StartWorkTimer")]
        public void StartWorkTimer(long _startTime, long _endTime)
        {
                // Any earlier coroutine is stopped first, so at most one timer instance updates
                // the panel.
                StopWorkTimer();

                // Both zero means no timer: the state and the stored times are left untouched.
                if (_startTime == 0 && _endTime == 0)
                {
                        return;
                }

                workTimerState = TimerState.RUNNING;

                workStartTime = _startTime;
                workEndTime = _endTime;

                ienumWorkTimer = IEnumWorkTimer();
                StartCoroutine(ienumWorkTimer);
        }

        /// <summary>
        /// Runs in two phases. The first polls every 0.1 seconds until all workers are ready and
        /// the floor box has started its build timer, then takes the start and end times from the
        /// floor box, replacing those passed to StartWorkTimer. The second phase updates the bar,
        /// the labels and the cost once per frame until the current time reaches the end time, then
        /// shows 100% and closes the function popup.
        /// </summary>
        IEnumerator IEnumWorkTimer()
        {
                while (true)
                {
                        //Wait for Start
                        if (floorBox.ALLWorkerReady() == true)
                        {                                
                                if (floorBox.StartedBuildTimer() == true)
                                {
                                        //Build time checke again
                                        workStartTime = floorBox.GetStartBuildTime();
                                        workEndTime = floorBox.GetEndBuildTime();
                                        break;
                                }
                        }
                        yield return new WaitForSeconds(0.1f);
                }

                StaticHelper.DebugLog(string.Format("Start Timer!!!  StartTime : {0} EndTime : {1} NowTime : {2}", workStartTime, workEndTime, MonkeyTimer.GetTimeFormatYMDHMS()));
                
                while (true)
                {
                        long lNowTime = MonkeyTimer.GetTimeYMDHMSLong();

                        {
                                // Remaining seconds over total seconds gives the share still left;
                                // one minus that share is the progress.
                                float ICurrRangeTime = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, lNowTime);
                                float IDefineRangeTime = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, workStartTime);

                                float IPercent = 1.0f;
                                if (IDefineRangeTime != 0)
                                {
                                        // Clamped to 0..1. For example, a 100-second build with 25
                                        // seconds left gives 1 - 25/100 = 0.75, shown as 75%. A
                                        // zero-length build skips the division and counts as
                                        // complete.
                                        IPercent = Mathf.Max(0.0f, Mathf.Min(1.0f, 1.0f - (ICurrRangeTime / IDefineRangeTime)));
                                }

                                //Playing            
                                imgWorkBar.fillAmount = IPercent;

                                UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(workEndTime, lNowTime));
                                txtPercent.SetText(string.Format("{0:0}%", IPercent * 100));

                                resVal.InitCount(GameData_WorkData.SPEED_UP_RES_TYPE, GameData_WorkData.GetSpeedUpDimaondCount(MonkeyTimer.SubTimeYMDHmsInvert(workEndTime)));
                        }

                        //Time is output
                        if (lNowTime >= workEndTime)
                        {
                                //Time is output               
                                UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(workEndTime, true));
                                txtPercent.SetText(string.Format("{0:0}%", 100.0f));
                                break;
                        }                        
                        yield return new WaitForEndOfFrame();
                }                

                //Reset
                MainGame2DUI.Instance().HoldFuncationBox();
        }

        /// <summary>
        /// Prefixes the given time string with the localized label from GetOther(5).
        /// </summary>
        public void UpdateTimerText(string _time)
        {                
                //Time
                txtTime.SetText(string.Format("{0} : {1}", GameText.getInstance().GetOther(5),  _time));
        }

        /// <summary>
        /// Repeated calls do nothing after the first, because the handle is cleared once the
        /// coroutine is stopped.
        /// </summary>
        public void StopWorkTimer()
        {
                if (ienumWorkTimer != null)
                {
                        StopCoroutine(ienumWorkTimer);
                        ienumWorkTimer = null;
                }
        }
        #endregion GO_Timer

        public bool IsShow()
        {
                return tranSelf.gameObject.activeSelf;
        }

        /// <summary>
        /// Matches by floor box ID rather than by object reference; returns false when either side
        /// is null.
        /// </summary>
        public bool IsSameFloorBox(FloorBox _floorBox)
        {
                if (floorBox != null && _floorBox != null)
                {
                        if (floorBox.GetID() == _floorBox.GetID())
                        {
                                return true;
                        }
                }
                return false;
        }

        public float GetActiveTime()
        {
                return activeTime;
        }

        public Button GetMainButton()
        {
                return btnStart;
        }
}
