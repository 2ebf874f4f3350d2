/*
 * Runs the adventure screen's free-item reward with a cooldown. CanGetFreeAdventureItem takes the
 * stored last-claim time plus GET_FREE_ADVENTURE_ITEM_TIME to get the next allowed moment. Show
 * and the claim path both use it to choose between the ready label and a countdown. A claim grants
 * four random items, saves the profile and restarts the countdown, whose coroutine swaps txtGet
 * for txtGetFreeTimer until the cooldown ends. PlayShowAnim is a separate pop-in scale effect on
 * tranChild.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class AdventureTopLeftButtonList : MonoBehaviour
{
    public RectTransform            tranSelf;
    public RectTransform            tranChild;

    public Button               btnGetFreeItem;
    public MainFont             txtGetFreeTitle;
    public MainFont             txtGetFreeTimer;
    public MainFont             txtGet;

    /// <summary>
    /// Handle of the running countdown coroutine, or null when none runs; StopTimer needs it to
    /// stop exactly that coroutine.
    /// </summary>
    private IEnumerator         ienumGetFreeTimer;
    private long workStartTime;
    private long workEndTime;

    // Use this for initialization
    void Start () {
    
    }

    /// <summary>
    /// Only the title and ready labels are set here; the timer label is written by UpdateTimerText
    /// on each tick.
    /// </summary>
    public void Init()
    {
        txtGetFreeTitle.SetText(GameText.getInstance().GetMessage(31));
        txtGet.SetText(GameText.getInstance().GetMessage(32));
    }

    /// <summary>
    /// Every click is recorded as the selected button first. Only btnGetFreeItem has behaviour, and
    /// a click while the cooldown still runs plays the sound but grants nothing.
    /// </summary>
    public void ButtonClick(Button _btn)
    {
        GameManager.Instance().SetSelectedButton(_btn);
        if (_btn == btnGetFreeItem)
        {
            SoundController.Instance().PlayButtonSound();
            if (GetFreeItem())
            {
                return;
            }
        }
    }

    /// <summary>
    /// Hiding always stops the countdown; showing starts it only while the cooldown is still
    /// running, otherwise the ready label stays visible.
    /// </summary>
    public void Show(bool _show)
    {
        if (_show)
        {
            if (CanGetFreeAdventureItem())
            {
                StopTimer();
            }
            else
            {
                StartTimer();
            }
        }
        else
        {
            StopTimer();
        }
    }

    [ContextMenu("StartTimer")]
    public void StartTimer()
    {
        // StopTimer runs first so a second call never leaves an older coroutine ticking alongside
        // the new one.
        StopTimer();

        ienumGetFreeTimer = IEnumGetFreeTimer();
        StartCoroutine(ienumGetFreeTimer);
    }

    /// <summary>
    /// The target time is computed once when the coroutine starts, so a later claim must restart
    /// the timer (GetFreeItem does) to pick up the new cooldown. StartCoroutine runs the body up to
    /// the first yield at once, so the label swap below overrides the one StopTimer just made.
    /// </summary>
    IEnumerator IEnumGetFreeTimer()
    {
        txtGet.gameObject.SetActive(false);
        txtGetFreeTimer.gameObject.SetActive(true);

        long INextTime          = MonkeyTimer.NextTimeYMDHMSLong((long)GameData_Default.GET_FREE_ADVENTURE_ITEM_TIME, StaticHelper.GetFreeAdventureItemTime());

        long lNowTime           = MonkeyTimer.GetTimeYMDHMSLong();

        while (true)
        {
            lNowTime            = MonkeyTimer.GetTimeYMDHMSLong();
            UpdateTimerText(MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(INextTime, lNowTime, true));

            if (lNowTime >= INextTime)
                break;

            // Polls once a second, so the countdown can end up to a second after the target time.
            yield return new WaitForSeconds(1);
        }

        // Ending here restores the ready label and clears the handle.
        StopTimer();
    }

    public void UpdateTimerText(string _time)
    {
        txtGetFreeTimer.SetText(string.Format("{0} : {1}", GameText.getInstance().GetOther(5), _time));
    }

    public void StopTimer()
    {
        if (ienumGetFreeTimer != null)
        {
            StopCoroutine(ienumGetFreeTimer);
            ienumGetFreeTimer = null;
        }

        txtGet.gameObject.SetActive(true);
        txtGetFreeTimer.gameObject.SetActive(false);
    }

    public bool GetFreeItem()
    {
        if (CanGetFreeAdventureItem())
        {
            // Each of the four item ids comes from a separate GetRandomAdventureItem call, offset
            // by 6000.
            int _ItemType1      = 6000 + GameData_Default.GetRandomAdventureItem();
            int _ItemType2      = 6000 + GameData_Default.GetRandomAdventureItem();
            int _ItemType3      = 6000 + GameData_Default.GetRandomAdventureItem();
            int _ItemType4      = 6000 + GameData_Default.GetRandomAdventureItem();

            StaticHelper.addUserProfileValue_Item(_ItemType1, 1);
            StaticHelper.addUserProfileValue_Item(_ItemType2, 1);
            StaticHelper.addUserProfileValue_Item(_ItemType3, 1);
            StaticHelper.addUserProfileValue_Item(_ItemType4, 1);

            Adventure2DUI.Instance().UpdateItemBar();

            // The claim time is stored before saving, so the saved profile already holds the new
            // cooldown start that StartTimer below reads.
            StaticHelper.SetFreeAdventureTime();
            StaticHelper.SaveUserProfile_Locally();

            List<GetedItemData> _getedItems = new List<GetedItemData>();
            _getedItems.Add(new GetedItemData(_ItemType1, 1));
            _getedItems.Add(new GetedItemData(_ItemType2, 1));
            _getedItems.Add(new GetedItemData(_ItemType3, 1));
            _getedItems.Add(new GetedItemData(_ItemType4, 1));
            Adventure2DUI.Instance().ShowGetedItemBox(_getedItems);

            StartTimer();

            return true;
        }

        return false;
    }

    public void PlayShowAnim()
    {
        // Pausing and cancelling any running tween on tranChild lets repeated calls restart the
        // animation rather than stack tweens.
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);

        ScaleBGValue(0.0f);
        // Overshoot sequence: scale jumps from 0 to 0.2, grows to 1.1 in 0.2 s, drops to 0.9 and
        // then rises to 1.0 in 0.1 s each, and is finally set to exactly one.
        LeanTween.value(tranChild.gameObject, ScaleBGValue, 0.2f, 1.1f, 0.2f).setOnComplete(
            () =>
            {
                LeanTween.value(tranChild.gameObject, ScaleBGValue, 1.1f, 0.9f, 0.1f).setOnComplete(
                    () =>
                    {
                        LeanTween.value(tranChild.gameObject, ScaleBGValue, 0.9f, 1.0f, 0.1f).setOnComplete(
                            () =>
                            {
                                tranChild.localScale = Vector3.one;
                            });
                    });
            }
            );
    }

    public void ScaleBGValue(float _val)
    {
        tranChild.localScale = new Vector3(_val, _val, _val);
    }

    public bool CanGetFreeAdventureItem()
    {
        long INextTime          = MonkeyTimer.NextTimeYMDHMSLong((long)GameData_Default.GET_FREE_ADVENTURE_ITEM_TIME, StaticHelper.GetFreeAdventureItemTime());
        long lNowTime           = MonkeyTimer.GetTimeYMDHMSLong();

        // The two timestamps compare as plain longs; now equal to the target already counts as
        // claimable.
        return (lNowTime >= INextTime);
    }
}
