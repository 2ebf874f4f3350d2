/*
 * Runs a self-contained test countdown. StartWorkTimer picks a random short window and starts a
 * coroutine that redraws the fill bar, the remaining time and the percentage once a second. When
 * the window has passed, it shows a finished display and sets the state to FINISH.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WorkerBoxObj : MonoBehaviour
{
    public enum TimerState
    {
        WAIT = 0,       //等待
        RUNNING = 1,    //開始
        FINISH = 2,     //完成
    }

    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranActorLayer;

    [Header("UI")]
    public Image imgStateIcon;

    [Header("Timer")]
    public TextMeshProUGUI txtTimer;
    public TextMeshProUGUI txtPercent;
    public Image imgTimer;

    [Header("GetItem")]
    public Image imgResIcon;
    public TextMeshProUGUI txtResCount;

    #region --- State ---
    [Header("State")]
    public TimerState workTimerState;
    IEnumerator ienumWorkTimer;
    #endregion

    #region --- timer ---
    long workStartTime;
    long workEndTime;
    #endregion



    public void StopALLTimer()
    {
        StopWorkTimer();
    }

    /// <summary>
    /// ContextMenu lets this be run from the component's Inspector menu in the editor. Any running
    /// timer is stopped first, so only one coroutine writes the texts.
    /// </summary>
    [ContextMenu("StartWorkTimer")]
    public void StartWorkTimer()
    {
        StopWorkTimer();

        workTimerState = TimerState.RUNNING;
        long lNowTime = MonkeyTimer.GetTimeYMDHMSLong();
        // Sets up a random test window ending 10 to 20 seconds after a start just 1 second in the
        // past, since Range(1, 2) for ints returns only 1. MonkeyTimer does the arithmetic on the
        // unpacked date and time values.
        workStartTime = MonkeyTimer.NextTimeYMDHMSLong(-UnityEngine.Random.Range(1, 2), lNowTime);
        workEndTime = MonkeyTimer.NextTimeYMDHMSLong(UnityEngine.Random.Range(10, 20), workStartTime);

        ienumWorkTimer = IEnumWorkTimer();
        StartCoroutine(ienumWorkTimer);
    }

    IEnumerator IEnumWorkTimer()
    {
        while (true)
        {
            long lNowTime = MonkeyTimer.GetTimeYMDHMSLong();
            // Progress is 1 minus the end-to-now difference over the end-to-start difference. It
            // is not clamped, so the finish check uses >= rather than equality.
            float IPercent = 1f - (float)MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, lNowTime) / (float)MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, workStartTime);
            imgTimer.fillAmount = IPercent;


            txtTimer.text = string.Format("Time : {0}", MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(workEndTime, lNowTime, true));
            txtPercent.text = string.Format("{0:0}%", IPercent * 100f);

            if (IPercent >= 1.0f)
                break;
            yield return new WaitForSeconds(1f);
        }

        // The final display is set to full no matter how far past 1 the last value went.
        imgTimer.fillAmount = 1f;
        txtTimer.text = string.Format("Time : {0}", 0);
        txtPercent.text = string.Format("{0:0}%", 100f);

        workTimerState = TimerState.FINISH;
        ienumWorkTimer = null;
    }

    /// <summary>
    /// Stops the coroutine and drops its handle. workTimerState is left as it was.
    /// </summary>
    public void StopWorkTimer()
    {
        if (ienumWorkTimer != null)
        {
            StopCoroutine(ienumWorkTimer);
            ienumWorkTimer = null;
        }
    }
}
