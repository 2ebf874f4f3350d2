/*
 * Shows a modal message box. Show stores the Yes and No actions, fills the texts and the optional
 * icon, opens the box, and plays a short scale-in and the error sound. ClickButton closes the box
 * before it runs the chosen action, so that action can open the box again with new content. A
 * background tap counts as No.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Modal message with an optional big icon, e.g. when coins, gems or workers are short. Yes runs
/// the given action; No shows only when a No action is given.
/// </summary>
public class ErrorMsgBox2DUI : MonoBehaviour
{
	[Header("Layer")]
	public Transform tranSelf;
	public Transform tranChild;

	[Header("UI")]
	public MainFont txtTitle;
	public MainFont txtMsg;
	public Image imgIcon;
	public Button btnBG;
	public Button btnYes;
	public MainFont txtYes;
	public Button btnNo;
	public MainFont txtNo;

	System.Action callBackYes;
	System.Action callBackNo;

	public void ClickButton(Button _btn)
	{
		GameManager.Instance().SetSelectedButton(_btn);
		System.Action callBack = null;
		if(_btn == btnYes)
		{
			SoundController.Instance().PlayButtonSound();
			callBack = callBackYes;
		}
		else if(_btn == btnNo || _btn == btnBG)
		{
			SoundController.Instance().PlayButtonSound3();
			callBack = callBackNo;
		}
		// The box is closed before the action runs, because a close afterwards would hide any box
		// that the action opens.
		Hold();
		if(callBack != null)
		{
			callBack();
		}
	}

	public void Show(string _msg, Sprite _sprite, string _title, System.Action _yes, System.Action _no)
	{
		callBackYes = _yes;
		callBackNo = _no;

		txtTitle.SetText(_title ?? string.Empty);
		txtMsg.SetText(GameText.getInstance().GetStringNewLineFormat(_msg));
		txtYes.SetText(GameText.getInstance().GetButton(11));
		txtNo.SetText(GameText.getInstance().GetButton(12));

		imgIcon.gameObject.SetActive(_sprite != null);
		if(_sprite != null)
		{
			imgIcon.sprite = _sprite;
			imgIcon.SetNativeSize();
		}
		btnNo.gameObject.SetActive(_no != null);

		tranSelf.gameObject.SetActive(true);
		PlayShowAnimation();
		SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.Error, true);
	}

	public void Hold()
	{
		tranSelf.gameObject.SetActive(false);
	}

	public void PlayShowAnimation()
	{
		// Any running tween is stopped so that a second Show scales again from 0.9.
		LeanTween.cancel(tranChild.gameObject);
		tranChild.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		LeanTween.scale(tranChild.gameObject, Vector3.one, 0.1f);
	}
}
