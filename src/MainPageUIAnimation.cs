/*
 * Slides the main-page HUD panels in from off-screen while the bottom loading bar slides out, and
 * can snap everything back to the hidden layout. One value tween, attached to tranTopLeftInforBox,
 * drives every panel through MoveCanvasRenderer. Show and HoldUI both cancel that tween first, so
 * a running slide cannot overwrite a layout set later.
 */
using UnityEngine;

public class MainPageUIAnimation : MonoBehaviour {

    public RectTransform tranTopLeftInforBox;
    public RectTransform tranTopCenterCoinGoldBar;
    public RectTransform tranTopRightSettingBox;

    public RectTransform tranBottomLeftShopBox;
    public RectTransform tranCenterLeftSlotBar;

    public RectTransform tranCenterRightMissionBar;
    public RectTransform tranBottomLoadingBar;

    public void Init () 
    {

	}
	
    [ContextMenu("Show")]
    public void Show()
     {
        LeanTween.pause(tranTopLeftInforBox.gameObject); LeanTween.cancel(tranTopLeftInforBox.gameObject);
        // Animates an offset from 500 to 0 over 1 s. Completion snaps every panel to its final
        // spot in case the last tween frame fell short.
        LeanTween.value(tranTopLeftInforBox.gameObject, MoveCanvasRenderer, 500, 0, 1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
        {
            tranTopLeftInforBox.anchoredPosition3D = new Vector3(0, 0, 0);
            tranTopCenterCoinGoldBar.anchoredPosition3D = new Vector3(0, 0, 0);
            tranTopRightSettingBox.anchoredPosition3D = new Vector3(0, 0, 0);
            tranBottomLeftShopBox.anchoredPosition3D = new Vector3(0, 0, 0);
            tranCenterLeftSlotBar.anchoredPosition3D = new Vector3(0, 0, 0);
            tranCenterRightMissionBar.anchoredPosition3D = new Vector3(0, 0, 0);
            tranBottomLoadingBar.anchoredPosition3D = new Vector3(0, -500, 0);
        });
     }
 
    /// <summary>
    /// Maps one offset onto each panel. Top panels move up, right panels move right, left panels
    /// move left, and the loading bar does the opposite. At _val 500 the panels sit 500 units off
    /// and the bar sits at 0; at _val 0 the panels are home and the bar is at −500.
    /// </summary>
    public void MoveCanvasRenderer(float _val)
    {
        tranTopLeftInforBox.anchoredPosition3D = new Vector3(0, _val, 0);
        tranTopCenterCoinGoldBar.anchoredPosition3D = new Vector3(0, _val, 0);
        tranTopRightSettingBox.anchoredPosition3D = new Vector3(_val, 0, 0);
        tranBottomLeftShopBox.anchoredPosition3D = new Vector3(-1 * _val, 0, 0);
        tranCenterLeftSlotBar.anchoredPosition3D = new Vector3(-1 * _val, 0, 0);
        tranCenterRightMissionBar.anchoredPosition3D = new Vector3(_val, 0, 0);
        tranBottomLoadingBar.anchoredPosition3D = new Vector3(0, -1 * (500 - _val), 0);
    }

    [ContextMenu("Hold")]
    public void Hold()
    {
        HoldUI(true);
    }

    [ContextMenu("HoldALL")]
    public void HoldALL()
    {
        HoldUI(false);
    }

    /// <summary>
    /// Sets the layout of the fully hidden start of Show. With _firstLoading the loading bar stays
    /// on screen at 0; otherwise it is also hidden at −500.
    /// </summary>
    public void HoldUI(bool _firstLoading = true)
    {
        LeanTween.pause(tranTopLeftInforBox.gameObject); LeanTween.cancel(tranTopLeftInforBox.gameObject);
        tranTopLeftInforBox.anchoredPosition3D = new Vector3(0, 500, 0);
        tranTopCenterCoinGoldBar.anchoredPosition3D = new Vector3(0, 500, 0);
        tranTopRightSettingBox.anchoredPosition3D = new Vector3(500, 0, 0);
        tranBottomLeftShopBox.anchoredPosition3D = new Vector3(-500, 0, 0);
        tranCenterLeftSlotBar.anchoredPosition3D = new Vector3(-500, 0, 0);
        tranCenterRightMissionBar.anchoredPosition3D = new Vector3(500, 0, 0);
        if (_firstLoading)
        {
            tranBottomLoadingBar.anchoredPosition3D = new Vector3(0, 0, 0);
        }
        else
        {
            tranBottomLoadingBar.anchoredPosition3D = new Vector3(0, -500, 0);
        }
    }
}
