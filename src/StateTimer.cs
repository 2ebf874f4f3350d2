/*
 * Shows countdown progress either as a clock of two rotating circle sprites or as a scaled bar
 * with time text. StartTimer sets the end time, resets progress to zero and records the start
 * time. Each frame Update then computes the fraction elapsed and pushes it to SetVal through
 * UpdateTimeBar. When no time is left the timer deactivates its GameObject and clears started.
 * Clock mode uses timestamps with milliseconds taken at start, while Bar mode works in whole
 * seconds from a caller-supplied start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;


public class StateTimer : MonoBehaviour
{

    public enum TimerType { Clock = 0, Bar = 1, }

    public Transform tranSelf;

    [Header("Clock")]
    public Transform tranCircle1;
    public Transform tranCircle2;
    public SpriteRenderer sprCircle1;
    public SpriteRenderer sprCircle2;

    [Header("TimeBar")]
    public Transform tranTimeBarChild;
    public Transform tranTimeBar;
    public TextMeshPro txtTime;

    [Space(10f)]
    public float percent = 0;


    [Header("State")]
    public bool started = false;
    public long endTime;
    public long sStartTime;

    private IEnumerator ienumTimer = null;

    public TimerType timerType;





    // Use this for initialization
    void OnEnable()
    {
        // Clock timers pop in each time they are enabled; bars appear without animation.
        switch(timerType){
            case TimerType.Clock:
                ShowClockAnimation();
                break;
            case TimerType.Bar:
                break;
        }
    }

    void OnDisable(){

    }

    // Update is called once per frame
    void Update()
    {
        if (started)
        {
            switch(timerType){
                case TimerType.Clock:
                    UpdateClock();
                    break;
                case TimerType.Bar:
                    UpdateBar();
                    break;
            }
        }
    }

    public void Init(long _endTime = 0)
    {
        // Resets visuals to empty without starting; Update does nothing until StartTimer sets
        // started.
        started = false;

        switch(timerType){
            case TimerType.Clock:
                tranCircle1.localEulerAngles = new Vector3(0,0,0);
                tranCircle2.localEulerAngles = new Vector3(0,0,0);
                sprCircle2.color = new Color(1,1,1,0);
                break;
            case TimerType.Bar:
                tranTimeBarChild.gameObject.SetActive(false);
                tranTimeBar.localScale = new Vector3(0,1,1);
                UpdateTimerText(string.Empty);
                break;
        }
    }


    public void SetVal(float _value){
        percent = _value;
        switch(timerType){
            case TimerType.Clock:
                // Circle1 turns at most half a turn and circle2 is shown only from the half-way
                // point. At 0.25 both sit at -90 degrees with circle2 hidden; at 0.75 circle1
                // stops at -180, circle2 is at -270 and visible.
                tranCircle1.localEulerAngles = new Vector3(0, 0, -1 * Mathf.Min(180f, 360f * percent));
                tranCircle2.localEulerAngles = new Vector3(0, 0, -360f * percent);

                sprCircle2.color = new Color(1, 1, 1, (percent >= 0.5f) ? 1 : 0);
                break;
            case TimerType.Bar:
                tranTimeBar.localScale = new Vector3(percent, 1f, 1f);
                break;
        }
    }

    [ContextMenu("Test_StartTimer")]
    public void Test_StartTimer(){
        StartTimer();
    }

    public void StartTimer(long _startTime = 0, long _endTime = 0)
    {
        started = true;

        if (_endTime == 0){
            // Without an end time the end comes from MonkeyTimer.NextTimeYMDHMSLong(10).
            _endTime = MonkeyTimer.NextTimeYMDHMSLong(10);
        }

        endTime = _endTime;

        SetVal(0);  //初始值設定

        switch(timerType){
            case TimerType.Clock:
                // Clock mode ignores _startTime and measures from the current time.
                sStartTime = MonkeyTimer.GetTimeYMDHMSFFFLong();
                break;
            case TimerType.Bar:
                tranTimeBarChild.gameObject.SetActive(true);
                // Bar mode keeps the caller's start, so a timer resumed part-way shows its real
                // progress.
                sStartTime = _startTime;
                break;
        }
    }


    private void UpdateClock(){
        long nownow = MonkeyTimer.GetTimeYMDHMSFFFLong();
        float leftSecond = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSSFFF(endTime, nownow);
        float totoralSec = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSSFFF(endTime, sStartTime);
        float cur_percent = percent;
        // A zero span would divide by zero, so the previous percent is kept.
        if(totoralSec != 0){
            cur_percent = Mathf.Max(0, Mathf.Min(1, 1 - leftSecond / totoralSec));
        }

        // Progress only moves forward; a smaller value from clock jitter is ignored.
        if(cur_percent > percent){
            UpdateTimeBar(cur_percent);
        }

        // Hides the whole timer once time runs out, which also fires OnDisable.
        if (leftSecond <= 0){
            transform.gameObject.SetActive(false);
            started = false;
        }
    }

    private void UpdateBar(){
        long curTimeLong = MonkeyTimer.GetTimeYMDHMSLong();

        float leftSecond = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(endTime, curTimeLong);
        float totoralSec = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(endTime, sStartTime);
        float cur_percent = percent;
        if(totoralSec != 0){
            cur_percent = Mathf.Max(0, Mathf.Min(1, 1 - leftSecond / totoralSec));
        }

        if(cur_percent > percent){
            UpdateTimeBar(cur_percent);
        }

        // Past the end only endTime is formatted; before it the remaining span between endTime and
        // now is shown.
        if(curTimeLong >= endTime){
            UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(endTime, false));
        }else{
            UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(endTime, curTimeLong, false));
        }

        if (leftSecond <= 0){
            transform.gameObject.SetActive(false);
            started = false;
        }
    }

    public void UpdateTimeBar(float _value){
        percent = _value;
        SetVal(_value);
    }

    public void UpdateTimerText(string _time){
        if(txtTime != null){
            txtTime.SetText(string.Format("{0}", _time));
        }
    }

    public void Stop()
    {
        // Clearing started is enough to stop Update from advancing the display.
        started = false;
        if (ienumTimer != null)
        {
            StopCoroutine(ienumTimer);
            ienumTimer = null;
        }
    }



    [ContextMenu("SetTextOrderInLayer")]
    public void SetTextOrderInLayer(){
        Renderer _renderer = txtTime.GetComponent<Renderer>();
        // Puts the text on the Object2D_UI sorting layer at order 0 so it draws with the other 2D
        // UI.
        _renderer.sortingLayerName = GameLayer.SortingLayers.Object2D_UI.ToString();
        _renderer.sortingOrder = 0;
    }


    [ContextMenu("ShowClockAnimation")]
    public void ShowClockAnimation()
    {
        if (!tranSelf)
        {
            tranSelf = transform;
        }
        // Cancels tweens still running on the object so repeated calls restart from 0.5 scale
        // instead of stacking.
        LeanTween.pause(tranSelf.gameObject);
        LeanTween.cancel(tranSelf.gameObject);
        tranSelf.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        // Overshoots to 1.1 then settles at 1, each step taking 0.1 seconds.
        LeanTween.scale(tranSelf.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() =>
        {
            LeanTween.scale(tranSelf.gameObject, new Vector3(1, 1, 1), 0.1f).setOnComplete(() =>
            {
                tranSelf.localScale = new Vector3(1, 1, 1);
            });
        });
    }
}
