/*
 * Shows the island's own standing in a pop-up. Show(true) fills the title, the leaderboard label
 * and four "label : value" lines from GameText and the profile, then shows the panel. ClickButton
 * sends the background and close buttons to Show(false) and the leaderboard button to
 * NativePluginManager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The island's own standing (name, level, buildings, coins); its button opens the platform's
/// leaderboard.
/// </summary>
public class RankingBox2DUI : MonoBehaviour
{
	[Header("Layer")]
	public Transform tranSelf;

	[Header("UI")]
	public MainFont txtTitle;
	public MainFont txtName;
	public MainFont txtLevel;
	public MainFont txtBuilding;
	public MainFont txtCoin;
	public Button btnBG;
	public Button btnClose;
	public Button btnLeaderboard;
	public MainFont txtLeaderboard;

	public void ClickButton(Button _btn)
	{
		// Every click is recorded as the selected button first; a button that is none of the three
		// does nothing more.
		GameManager.Instance().SetSelectedButton(_btn);
		if(_btn == btnBG || _btn == btnClose)
		{
			SoundController.Instance().PlayButtonSound3();
			Show(false);
		}
		else if(_btn == btnLeaderboard)
		{
			SoundController.Instance().PlayButtonSound();
			NativePluginManager.GetInstance().ShowLeaderboard();
		}
	}

	public void Show(bool _show)
	{
		if(_show)
		{
			GameText gameText = GameText.getInstance();
			txtTitle.SetText(gameText.GetButton(39));
			txtLeaderboard.SetText(gameText.GetButton(39));
			txtName.SetText(string.Format("{0} : {1}", gameText.GetOther(12), StaticHelper.GetIslandName()));
			txtLevel.SetText(string.Format("{0} : {1}", gameText.GetOther(3), StaticHelper.GetIslandLevel()));
			txtBuilding.SetText(string.Format("{0} : {1}", gameText.GetOther(15), StaticHelper.GetBuildingCount()));
			// The coins are cast to double before formatting, so the plain number is written.
			txtCoin.SetText(string.Format("{0} : {1}", gameText.GetOther(14), (double)StaticHelper.GetUserProfile().getUserCoins()));
		}
		tranSelf.gameObject.SetActive(_show);
	}

	/// <summary>
	/// Does the same as Show(false).
	/// </summary>
	public void Hold()
	{
		tranSelf.gameObject.SetActive(false);
	}
}
