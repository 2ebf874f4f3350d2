/*
 * Popup that asks the player to leave a review. It slides its panel in and out vertically and
 * opens a platform-specific store link on confirm. Show(true) activates the root and slides the
 * child down into place. Closing slides it off the bottom and deactivates the root only when that
 * tween completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviewBox2DUI : MonoBehaviour
{
    public Transform tranSelf;
    public RectTransform tranChild;

    [Header("UI")]
    public CurverFont txtTitle;
    public MainFont txtMsg;

    public Button btnBG;
    public Button btnClose;
    public Button btnYes;
    public MainFont txtYes;

    void Start()
    {

    }

    /// <summary>
    /// Single click handler shared by all the buttons; it records the pressed button with
    /// GameManager before dispatching on it.
    /// </summary>
    public void ButtonClick(Button _btn)
    {
        GameManager.Instance().SetSelectedButton(_btn);
        if (_btn == btnBG ||
            _btn == btnClose)
        {
            SoundController.Instance().PlayButtonSound3();
            PlayHoldAnimation();
        }
        else if (_btn == btnYes)
        {
            SoundController.Instance().PlayButtonSound();
            // Confirming hides the popup at once without the slide animation, then opens the link.
            Hold();
            string _tempLink = string.Empty;
            switch (Application.platform)
            {
                // Android uses GOOGLEPLAY_LINK and iPhone uses APPSTORE_LINK. Any other platform,
                // including the editor, falls back to GOOGLEPLAY_LINK.
                case RuntimePlatform.Android:
                    _tempLink = GameConfig.GOOGLEPLAY_LINK;
                    break;
                case RuntimePlatform.IPhonePlayer:
                    _tempLink = GameConfig.APPSTORE_LINK;
                    break;
                default:
                    _tempLink = GameConfig.GOOGLEPLAY_LINK;
                    break;
            }

            Application.OpenURL(_tempLink);
        }
    }

    public void Init()
    {
        // Message and button text come from GameText by index. The message goes through
        // GetStringNewLineFormat before display.
        txtMsg.SetText(GameText.getInstance().GetStringNewLineFormat(GameText.getInstance().GetMessage(46)));
        txtYes.SetText(GameText.getInstance().GetButton(54));
    }

    public void Show(bool _show)
    {
        if (_show)
        {
            tranSelf.gameObject.SetActive(_show);
            PlayShowAnimation();
        }
        else
        {
            // Hiding does not deactivate right away: PlayHoldAnimation calls Hold in its
            // completion callback.
            PlayHoldAnimation();
        }
    }

    public void Hold()
    {
        tranSelf.gameObject.SetActive(false);
    }

    #region UI_Animation

    public void PlayShowAnimation()
    {
        // Cancelling first stops a half-finished slide from overriding this one.
        LeanTween.pause(tranChild.gameObject); LeanTween.cancel(tranChild.gameObject);
        tranChild.anchoredPosition3D = new Vector3(0, 1000, 0);
        // Slides from 1000 down to 0 over 0.25 s, and completion snaps the panel exactly to 0.
        LeanTween.value(tranChild.gameObject, MoveY, 1000, 0, 0.25f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
        {
            tranChild.anchoredPosition3D = new Vector3(0, 0, 0);
        });
    }

    public void PlayHoldAnimation()
    {
        LeanTween.pause(tranChild.gameObject); LeanTween.cancel(tranChild.gameObject);
        tranChild.anchoredPosition3D = new Vector3(0, 0, 0);
        // Slides from 0 to −1000 over 0.25 s. Completion then deactivates the root through Hold.
        LeanTween.value(tranChild.gameObject, MoveY, 0, -1000, 0.25f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
        {
            tranChild.anchoredPosition3D = new Vector3(0, -1000, 0);
            Hold();
        });
    }

    public void MoveY(float _val)
    {
        tranChild.anchoredPosition3D = new Vector3(0, _val, 0);
    }
    #endregion

    #region Other
    /// <summary>
    /// Reflects whether the root is active, so it stays true while the hide slide is still running.
    /// </summary>
    public bool IsShow()
    {
        return tranSelf.gameObject.activeSelf;
    }
    #endregion
}
