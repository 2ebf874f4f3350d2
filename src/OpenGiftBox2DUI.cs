/*
 * Shows a gift box reveal. OpenGiftBox rebuilds one row per gift from the rowItemObj template,
 * then Show activates the root, plays a sound and starts the unfold tween. When the tween ends,
 * the closed box gives way to the open box and lights, and the rows play their intro. The Get
 * button appears 0.75 seconds later, and pressing it hides the root through Hold. The single
 * callback is static and shared by all instances.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

#region __OpenGiftBox_

public class OpenGiftBox2DUI : MonoBehaviour
{
    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    /// <summary>
    /// UI
    /// </summary>
    #region IngameOpenGiftBoxTreasureBoxUI

    public Transform tranGetItemLayer;

    #endregion

    [Header("UI")]
    public Transform tranBox;
    public Transform tranOpenBox;
    public Transform tranLight;
    public Transform tranLight2;
    /// <summary>
    /// UI
    /// </summary>
    #region _Frames_CommonButtonGroup

    public Button btnGet;

    #endregion

    #region _Msg_ButtonText

    public MainFont txtGet;

    #endregion

    #region ScreenView

    [Header("ScreenView")]
    public ScrollRect scrollViewMask;
    public RectTransform viewportMask;
    public RectTransform rectTranPageHead;
    public RectTransform rectTranPageTail;

    #endregion

    [Header("State")]
    public List<ResTypeAndValueRowObj> getItemRowObjs;
    public GameObject rowItemObj;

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
        if (_btn == btnGet)
        {
            SoundController.Instance().PlayButtonSound();
            // Show(false) goes to Hold, which runs the stored callback again. The callback given
            // to OpenGiftBox therefore fires once on opening and once on closing.
            Show(false, null);
        }
    }

    #endregion

    #region Data

    public void Init()
    {
        txtGet.SetText(GameText.getInstance().GetButton(_Enum.BUTTON.GET));
    }

    public delegate void OnActionEvent();

    public static OnActionEvent CallBack;


    /// <summary>
    /// The callback is called right away, as it is again on Hold; a null _callBack is skipped.
    /// </summary>
    public void Show(bool _show, OnActionEvent _callBack)
    {
        if (_show)
        {
            CallBack = _callBack;
            tranSelf.gameObject.SetActive(true);
            PlayShowAnimation();
            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.OpenTreasure, true);

            if (CallBack != null)
                CallBack();
        }
        else
        {
            Hold();
        }
    }

    public void Hold()
    {
        // The callback stays stored after hiding, so every later Hold runs it again until the next
        // Show replaces it.
        tranSelf.gameObject.SetActive(false);
        if (CallBack != null)
            CallBack();
    }

    #endregion

    public void OpenGiftBox(List<OpenGiftBoxData> gifts, OnActionEvent _callBack)
    {
        // Rows from an earlier opening are destroyed first, so rows never pile up across calls.
        if (getItemRowObjs != null)
        {
            for (int i = 0; i < getItemRowObjs.Count; i++)
            {
                Destroy(getItemRowObjs[i].gameObject);
            }
        }
        getItemRowObjs = new List<ResTypeAndValueRowObj>();
        // An empty gifts list builds no rows but still shows the box. A null list throws after the
        // old rows are destroyed and before Show runs.
        for (int i = 0; i < gifts.Count; i++)
        {
            GameObject obj = Instantiate(rowItemObj, Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.name = string.Format("{0}", "_Item");
            obj.transform.SetParent(tranGetItemLayer);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
            var gitObj = obj.GetComponent<ResTypeAndValueRowObj>();
            // Each row gets the gift's item id cast to int and its count, with -1 as the third
            // argument.
            gitObj.Init((int)gifts[i].itemID, gifts[i].count, -1);
            getItemRowObjs.Add(gitObj);
        }
        Show(true, _callBack);
    }

    #region Animation

    [ContextMenu("PlayShowAnimation")]
    public void PlayShowAnimation()
    {
        LeanTween.pause(viewportMask.gameObject);
        LeanTween.cancel(viewportMask.gameObject);
        viewportMask.sizeDelta = new Vector2(pageWidth, minHeight);
        rectTranPageHead.anchoredPosition = new Vector2(0, 0);
        rectTranPageTail.anchoredPosition = new Vector2(0, 0);
        // The closed box is shown and everything revealed later is hidden, so every replay starts
        // from the closed state.
        tranBox.gameObject.SetActive(true);
        tranOpenBox.gameObject.SetActive(false);
        tranLight.gameObject.SetActive(false);
        tranLight2.gameObject.SetActive(false);
        tranGetItemLayer.gameObject.SetActive(false);
        btnGet.gameObject.SetActive(false);
        LeanTween.value(viewportMask.gameObject, ShowCertificateOfLandPager, viewportMask.rect.height, pageHeight, showPageTime).setOnComplete(() =>
        {
            tranBox.gameObject.SetActive(false);
            tranOpenBox.gameObject.SetActive(true);
            tranLight.gameObject.SetActive(true);
            tranLight2.gameObject.SetActive(true);

            tranGetItemLayer.gameObject.SetActive(true);

            // Row intro animations start only once the item layer is made visible at the end of
            // the unfold.
            for (int i = 0; i < getItemRowObjs.Count; i++)
            {
                getItemRowObjs[i].PlayInitAnim();
            }

            // The delay is tied to the viewport object. A new PlayShowAnimation cancels tweens on
            // that object, so it also drops a pending button reveal.
            LeanTween.delayedCall(viewportMask.gameObject, 0.75f, () =>
            {
                btnGet.gameObject.SetActive(true);
            });
        });
    }

    void ShowCertificateOfLandPager(float _height)
    {
        // At height 150 of 600 the ratio is 0.25, placing the head at 75 and the tail at -62.5.
        var ratio = _height / pageHeight;
        viewportMask.sizeDelta = new Vector2(pageWidth, _height);
        rectTranPageHead.anchoredPosition = new Vector2(0, pageHeadPointY * ratio);
        rectTranPageTail.anchoredPosition = new Vector2(0, pageTailPointY * ratio);
    }

    #endregion
}

#endregion
