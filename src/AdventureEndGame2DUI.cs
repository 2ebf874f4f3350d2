/*
 * Runs the end of an adventure battle. ShowEndGameBox opens the result window, picks the win or
 * lose panel, scores stars from the round count and grants the rewards for any star tiers newly
 * reached. It then records the result, may unlock the next floor box, saves the profile locally,
 * and plays the show animation and a win or lose sound. Init fills the fixed labels from GameText.
 * The OK button hides the window and switches the world area back to AdventureWorld.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;


// ==============================================
//
// 類別說明：
// 管理勝敗結果的視窗。
// 
// 
// 函式說明：
// Init - Init
// ButtonClick - 按鈕式統整函式
// ShowEndGameBox - 顯示勝敗結果
// SetStar - 設置星星
// Hold - 隱藏對話視窗。
// PlayShowAnimation - 播放視窗顯示動畫。
// 
// ==============================================
public class AdventureEndGame2DUI : MonoBehaviour {


	// ----------------
	//
	// Public Variable
	//
	// ----------------

	public RectTransform tranSelf;				//Game Object
	public RectTransform tranChild;				//Game Object
	public Transform tranEndGameWin;			//Transform
	public Transform tranEndGameLose;			//Transform
	public RectTransform tranStarBar;			//Game Object
	public Transform tranRevertTitle;			//Transform
	public Transform tranEndGameRevertBox;		//Transform
	public Transform tranEndGameBtnBar;			//Transform

	public Button btnOK;						//Button
	public MainFont txtBtnOK;
	public MainFont txtRevertTitle;
	public MainFont txtWin;
	public MainFont txtLose;

	[Header("Star")]
	public List<Image> imgStars;				//List

	[Header("Gift")]
	public List<ResTypeAndValueRowObj> resGift;	//List


	// ----------------
	//
	// Standart Function
	//
	// ----------------



	/* ----------
	 * Fn : Start
	 * Desc :
	 *   Standart Function.
	 * ---------- */
	void Start () {
	}

	/* ----------
	 * Fn : Init
	 * Desc :
	 *   初始化。
	 * ---------- */
	public void Init(){
		txtBtnOK.SetText(GameText.getInstance().GetButton(52));
		txtRevertTitle.SetText(GameText.getInstance().GetMessage(40));
		txtWin.SetText(GameText.getInstance().GetMessage(36));
		txtLose.SetText(GameText.getInstance().GetMessage(38));
	}

	/* ----------
	 * Fn : ButtonClick
	 * Desc :
	 *   按鈕式統整函式。
	 * ---------- */
	public void ButtonClick(Button _btn){
		// 回報系統被選中的按鈕
		GameManager.Instance().SetSelectedButton(_btn);

		// 按鈕判斷
		if(_btn == btnOK){
			SoundController.Instance().PlayButtonSound ();
			Hold ();

			// Hiding first and then switching the world area returns the player to the adventure
			// map. The window's parts are not reset here, because ShowEndGameBox resets them on
			// the next open.
			GameController.Instance().SetWorldArea(GameController.WorldArea.AdventureWorld);
		}
	}

	/* ----------
	 * Fn : ShowEndGameBox
	 * Desc :
	 *   顯示勝敗結果畫面。
	 * ---------- */
	public void ShowEndGameBox(int _fbID, int _adventureID, AdventureBattleController.RevertType _revertType, int _round){
		// 如果沒有選擇冒險關卡，就不開啟視窗
		if( _adventureID == -1 )
			return;

		// 判斷是否勝利獲得資源值
		bool isWin = (_revertType == AdventureBattleController.RevertType.WIN);

		// 顯示視窗
		tranSelf.gameObject.SetActive(true);

		// 判斷是哪一種顯示狀態
		if (_revertType == AdventureBattleController.RevertType.WIN) {
			tranEndGameWin.gameObject.SetActive(true);
			tranEndGameLose.gameObject.SetActive(false);

		} else {
			tranEndGameWin.gameObject.SetActive(false);
			tranEndGameLose.gameObject.SetActive(true);
		}

		//清除
		tranRevertTitle.gameObject.SetActive (false);
		tranEndGameRevertBox.gameObject.SetActive (false);
		// Stars and the reward title and box are cleared first, so a loss, or a win with no new
		// stars, never shows leftovers from the previous result.
		SetStar (0);

		// 計算星星數
		int star = 0;
		if (isWin) {
			int star1 = GameData_AdventureBattleData.GetAdventureBattleValue (_adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win1);
			int star2 = GameData_AdventureBattleData.GetAdventureBattleValue (_adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win2);
			int star3 = GameData_AdventureBattleData.GetAdventureBattleValue (_adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win3);

			// Fewer rounds earn more stars: the Win3, Win2 and Win1 values act as round limits and
			// are checked from the strictest. With limits 5, 8 and 12, 4 rounds gives 3 stars, 7
			// gives 2, 10 gives 1 and 13 gives 0.
			if (_round <= star3)		star = 3;
			else if (_round <= star2)	star = 2;
			else if (_round <= star1)	star = 1;

			if (star > 0) {
				// 調整星星顯示
				SetStar (star);
				DataObject.UserAdventure _ua = StaticHelper.GetAdventure(_adventureID);
				// The previously saved star count decides which reward tiers count as new.
				int _oldStar = (int)_ua.getStar();

				// 打出比之前的星星數還要多顆，過關的獎勵才會根據
				if (star > _oldStar) {
					for(int j=0; j<resGift.Count; j++){
						// Tier j pays out only when the new result reaches it (star > j) and the
						// old one did not (_oldStar <= j). For example, old 1 and new 3 grants
						// tiers 1 and 2 and hides row 0. Tiers at or past the gift list count are
						// never paid.
						if(star > j && _oldStar <= j){
							int _revertType2 = GameData_AdventureBattleData.GetAdventureRevertType( _adventureID, j );			// 抓獎勵物件
							int	_revertCount = GameData_AdventureBattleData.GetAdventureRevertCount( _adventureID, j );			// 獎勵數量

							// 初始化獎勵內容
							resGift[j].Init(_revertType2, _revertCount, -1);
							resGift[j].gameObject.SetActive(true);
							resGift[j].PlayInitAnim();

							// 增加獎勵項目
							if(_revertType2 != -1){
								// Rewards are added to the profile here, while their rows are
								// shown. A reward type of -1 only shows the row. Types other than
								// item, coin and gem add nothing.
								switch((ResourceType)StaticHelper.GetResourceType(_revertType2)){
								case ResourceType.Item:
									StaticHelper.addUserProfileValue_Item(StaticHelper.GetResourceType_ItemID(_revertType2), _revertCount);
									// Item rewards also refresh the storage box display.
									MainGame2DUI.Instance().UpdateStorageBox(true);
									break;
								case ResourceType.Coins:
									StaticHelper.addUserProfileValue_Coin((double)_revertCount);
									break;
								case ResourceType.Gems:
									StaticHelper.addUserProfileValue_Gem((double)_revertCount);
									break;
								}
							}
						}else{
							resGift[j].gameObject.SetActive(false);
						}
					} // end for

					tranRevertTitle.gameObject.SetActive (true);
					tranEndGameRevertBox.gameObject.SetActive (true);
				} // end if (star > _oldStar)
			} // end if (star > 0)
		} // end if (isWin)

		// 更新得到的星星
		int _updateAdventureID = StaticHelper.UpdateAdventure(_adventureID, isWin, star);

		// 解鎖下一個冒險關卡
		if ( isWin && ( _updateAdventureID != -1 ) && !StaticHelper.IsLockedAdventure(_updateAdventureID)) {
			// The next floor box is unlocked only when all three hold: the battle was won,
			// UpdateAdventure returned an ID that is now unlocked, and the box that follows _fbID
			// points at that same adventure.
			int _nextFBID = GameData_AdventureFloorBox.GetAdventureFloorBoxValue (_fbID, GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.NextFBID);
			int _nextFBAdventureID = GameData_AdventureFloorBox.GetAdventureFloorBoxValue (_nextFBID, GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.AdventureIndex);
			if( _nextFBAdventureID == _updateAdventureID )
				AdventureFloorController.Instance ().UnLockFloorBoxWithID (_nextFBID);
		} // end if
		// The profile is saved once, after stars, rewards and the unlock are applied, on both a
		// win and a loss.
		StaticHelper.SaveUserProfile_Locally (true);

		// 開啟確定鈕
		tranEndGameBtnBar.gameObject.SetActive(true);

		// 撥放秀出畫面動畫
		PlayShowAnimation ();

		// 播放勝敗聲音
		if (isWin) {
			SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.WinGame, true);
		} else {
			SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.LoseGame, true);
		}
	}

	// 設置星星
	public void SetStar(int _star){
		// Shows the first _star images and hides the rest. A value of 0 hides all of them, and a
		// value above the list count shows all of them.
		for (int i = 0; i < imgStars.Count; i++) {
			imgStars [i].gameObject.SetActive (_star > i);
		}
	}

	/* ----------
	 * Fn : Hold
	 * Desc :
	 *   隱藏對話視窗。
	 * ---------- */
	public void Hold(){
		tranSelf.gameObject.SetActive(false);
	}

	/* ----------
	 * Fn : PlayShowAnimation
	 * Desc :
	 *   播放視窗顯示動畫。
	 * ---------- */
	public void PlayShowAnimation(){
		// 撥放秀出畫面動畫
		LeanTween.pause(tranChild.gameObject);
		LeanTween.cancel(tranChild.gameObject);

		// The panel pops from 0.5 up to 1.5 over 0.4 s and then settles to 1 over 0.2 s. At the
		// same time, the star bar pulses to 0.9, 1.1 and 1.0 in three 0.2 s steps.
		tranChild.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		LeanTween.scale(tranChild.gameObject, new Vector3(1.5f,1.5f,1.5f), 0.4f).setOnComplete(()=>{
			LeanTween.scale(tranChild.gameObject, new Vector3(1f,1f,1f), 0.2f);
		});

		LeanTween.pause(tranStarBar.gameObject);
		LeanTween.cancel(tranStarBar.gameObject);
		tranStarBar.localScale = Vector3.one;
		LeanTween.scale(tranStarBar.gameObject, new Vector3(0.9f,0.9f,0.9f), 0.2f).setOnComplete(()=>{
			LeanTween.scale(tranStarBar.gameObject, new Vector3(1.1f,1.1f,1.1f), 0.2f).setOnComplete(()=>{
				LeanTween.scale(tranStarBar.gameObject, new Vector3(1.0f,1.0f,1.0f), 0.2f).setOnComplete(()=>{
					tranStarBar.localScale = new Vector3(1f,1f,1f);
				});
			});
		});
	}

	//For 檢測
	[ContextMenu("Test_ShowEndGameWin")]
	public void Test_ShowEndGameWin(){
		// These editor menu shortcuts run the full result flow for adventure 0, including rewards
		// and the local save.
		ShowEndGameBox(0, 0, AdventureBattleController.RevertType.WIN, 2);
	}
	[ContextMenu("Test_ShowEndGameLose")]
	public void Test_ShowEndGameLose(){
		ShowEndGameBox(0, 0, AdventureBattleController.RevertType.LOSE, 10);
	}
}
