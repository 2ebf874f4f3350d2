/*
 * Shows a yes/no prompt that opens with a page-unfolding animation. Show stores the two callbacks,
 * activates the root, and plays the unfold tween and a sound. ClickButton runs the matching
 * callback, then hides the root through Hold. The callbacks are static, so all instances share
 * them, and the latest Show decides which ones fire.
 */
using UnityEngine;
using UnityEngine.UI;

#region __OpenAdvGiftBox2DUI_

public class OpenAdvGiftBox2DUI : MonoBehaviour
{
    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    /// <summary>
    /// UI
    /// </summary>

    [Header("UI")]
    public MainFont txtMsg;
    public Button btnYes;
    public MainFont txtYes;
    public Button btnNo;
    public MainFont txtNo;

    #region ScreenView

    [Header("ScreenView")]
    public ScrollRect scrollViewMask;
    public RectTransform viewportMask;
    public RectTransform rectTranPageHead;
    public RectTransform rectTranPageTail;

    #endregion

    private void Start()
    {

    }

    #region Setting

    [Header("Setting")]
    public float pageWidth = 500f;
    public float pageHeight = 600f;
    public float pageHeadPointY = 300f;
    public float pageTailPointY = -250f;
    public float showPageTime = 0.25f;
    public float minHeight = 50f;

    #endregion

    #region ClickEvent

    public void ClickButton(Button _btn)
    {
        GameManager.Instance().SetSelectedButton(_btn);

        if (_btn == btnYes)
        {
            SoundController.Instance().PlayButtonSound();

            // A null callback is skipped, and the prompt still hides afterwards.
            if (CallBackYes != null)
                CallBackYes();

            Hold();
        }
        else if (_btn == btnNo)
        {
            SoundController.Instance().PlayButtonSound3();

            if (CallBackNo != null)
                CallBackNo();

            Hold();
        }
    }

    #endregion

    #region Data

    public void Init()
    {
        // Init only fills the texts and must be called on its own, since Show does not call it.
        txtMsg.SetText(GameText.getInstance().GetStringNewLineFormat(GameText.getInstance().GetMessage(48)));
        txtYes.SetText(GameText.getInstance().GetButton(_Enum.BUTTON.YES));
        txtNo.SetText(GameText.getInstance().GetButton(_Enum.BUTTON.NO));
    }

    public delegate void OnActionEvent();

    /// <summary>
    /// These stay set after the prompt hides, until the next Show overwrites them.
    /// </summary>
    public static OnActionEvent CallBackYes;
    public static OnActionEvent CallBackNo;


    public void Show(bool _show, OnActionEvent _yes = null, OnActionEvent _no = null)
    {
        if (_show)
        {
            CallBackYes = _yes;
            CallBackNo = _no;
            tranSelf.gameObject.SetActive(true);
            PlayShowAnimation();
            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.OpenTreasure, true);
        }
        else
        {
            // Hiding through Show(false) neither runs nor clears either callback.
            Hold();
        }
    }

    public void Hold()
    {
        tranSelf.gameObject.SetActive(false);
    }

    #endregion

    public void OpenGiftBox(OnActionEvent _yes, OnActionEvent _no)
    {
        Show(true, _yes, _no);
    }

    #region Animation

    [ContextMenu("PlayShowAnimation")]
    public void PlayShowAnimation()
    {
        // Any running tween on the viewport is stopped first. A replay then restarts from the
        // collapsed state instead of competing with the old tween.
        LeanTween.pause(viewportMask.gameObject);
        LeanTween.cancel(viewportMask.gameObject);
        viewportMask.sizeDelta = new Vector2(pageWidth, minHeight);
        rectTranPageHead.anchoredPosition = new Vector2(0, 0);
        rectTranPageTail.anchoredPosition = new Vector2(0, 0);
        // Feeds growing heights up to pageHeight into ShowCertificateOfLandPager over showPageTime
        // seconds. The completion handler does nothing.
        LeanTween.value(viewportMask.gameObject, ShowCertificateOfLandPager, viewportMask.rect.height, pageHeight, showPageTime).setOnComplete(() =>
        {

        });
    }

    void ShowCertificateOfLandPager(float _height)
    {
        // Head and tail move in proportion to the current height. With pageHeight 600 and height
        // 300, ratio is 0.5, so the head sits at 150 and the tail at -125.
        var ratio = _height / pageHeight;
        viewportMask.sizeDelta = new Vector2(pageWidth, _height);
        rectTranPageHead.anchoredPosition = new Vector2(0, pageHeadPointY * ratio);
        rectTranPageTail.anchoredPosition = new Vector2(0, pageTailPointY * ratio);
    }

    #endregion
}

#endregion
