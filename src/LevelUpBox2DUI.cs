/*
 * Level-up pop-up: Show(true) fills the level text and the Yes label, then pops the panel in with
 * a sound. Any button closes it and may then open the review box.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pop-up shown when the island reaches a new level.
/// </summary>
public class LevelUpBox2DUI : MonoBehaviour
{
	[Header("Layer")]
	public Transform tranSelf;
	public Transform tranChild;

	[Header("UI")]
	public MainFont txtLevel;
	public Button btnBG;
	public Button btnYes;
	public MainFont txtYes;

	public void ClickButton(Button _btn)
	{
		GameManager.Instance().SetSelectedButton(_btn);
		SoundController.Instance().PlayButtonSound();
		Show(false);
		if(GameData_Default.CanShowReview())
		{
			MainGame2DUI.Instance().ShowReviewBox();
		}
	}

	public void Show(bool _show)
	{
		if(_show)
		{
			// Reads e.g. "Level 5" from OTHER row 3 and the island's current level.
			txtLevel.SetText(string.Format("{0} {1}", GameText.getInstance().GetOther(3), StaticHelper.GetIslandLevel()));
			txtYes.SetText(GameText.getInstance().GetButton(11));
			tranSelf.gameObject.SetActive(true);

			// Cancelling first makes a second Show during the 0.2 s pop restart the scale from 0.5
			// rather than leaving the old tween running.
			LeanTween.cancel(tranChild.gameObject);
			tranChild.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			LeanTween.scale(tranChild.gameObject, Vector3.one, 0.2f);
			SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.LevelUp, true);
		}
		else
		{
			tranSelf.gameObject.SetActive(false);
		}
	}
}
