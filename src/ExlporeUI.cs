/*
 * Runs the explore-mode screen. The player picks one of ten land sizes, and the code generates a
 * square grid of floor boxes into the user profile's explore map. Each cell has a popup with a
 * fight or result state, a one-second timer refills the army, and rewards are granted when a land
 * is finished. The explore map keeps a header box under key -100: its level is the key of the only
 * cell that may be started, and its mission level is the chosen page. Screen changes go through
 * the OnBlack full-screen fade, and popups slide between y 1000 and 0 over the Black dimming
 * overlay. User setting keys 1000 and 1010 hold the army count and last recovery time, and keys
 * 1101 to 1109 mark cleared pages.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class ExlporeUI : MonoBehaviour {
	/// <summary>
	/// Set in Awake; GetInstance returns null until then.
	/// </summary>
	static ExlporeUI instance;
	/// <summary>
	/// Root of the explore panel; hidden by init and Exit, and shown only while the OnBlack cover
	/// is fully opaque.
	/// </summary>
	public RectTransform Movable;
	/// <summary>
	/// Dimming overlay shown behind popups; its alpha is faded between 0 and 0.4.
	/// </summary>
	public RectTransform Black;
	/// <summary>
	/// Full-screen cover faded to opaque and back around scene changes; it stays inactive when
	/// idle.
	/// </summary>
	public RectTransform OnBlack;
	public PowerRoom powerRoom;
	[Header("FieldBox")]
	public RectTransform FieldBox;
	public Text Area_name;
	public Text Level_name;
	public Image Monster_Icon;
	public Text  amount_txt;
	public Image Start_btn;
	public Text atk_txt;
	public Text QuesMark;
	public Text Result;
	/// <summary>
	/// Explore map key of the cell whose popup was opened last; inputFieldInfo and PressFight both
	/// read it.
	/// </summary>
	int pressedId;

	[Header("NewLandBox")]
	public RectTransform NewLandBox;
	public RectTransform Left_btn;
	public RectTransform Right_btn;
	public Text Land_name;
	public Text LandType_name;
	public SpriteChooser Land_Icon;
	public Text size_txt;
	public Image MakeLand_btn;

	[Header("ArmyBox")]
	public Text ArmyNum;
	public Text ArmyTime;
	public Image ArmyTimeBar;
	public Text ArmyForce;

	[Header("FinishBox")]
	public FinishBox TheFinishBox;

	[Header("ConfirmBox")]
	public RectTransform RetreatBox;
	public RectTransform Retreat_Btn;

	/// <summary>
	/// Id of the most recent Black fade tween; each OpenBlack or CloseBlack overwrites it.
	/// </summary>
	int leanId_black;
	/// <summary>
	/// Selected land page, 0 to 9. It indexes size, the land name key 203000+page and the unlock
	/// setting 1101+page, and buildALand branches on it.
	/// </summary>
	int buildLand_page=0;
	/// <summary>
	/// True only after Black has finished fading in; CloseBlack clears it as soon as it starts.
	/// </summary>
	bool canBlack=false;

	/// <summary>
	/// Side length of the square grid for each page, filled by mapSize; page p gives
	/// size[p]*size[p] cells.
	/// </summary>
	int[] size;
	public static ExlporeUI GetInstance(){ return instance;}

	/// <summary>
	/// Registers the singleton, then puts every panel into its hidden start state. Unity runs Awake
	/// before Start, so other scripts can use GetInstance from their Start.
	/// </summary>
	void Awake () {
		instance = this;

		init ();
	}

	void OnGUI () {
		
	}

	private void init(){
		this.Black.gameObject.SetActive (false);
		// Base tint is black at alpha 0.3; the OpenBlack and CloseBlack tweens then drive alpha
		// between 0 and 0.4.
		this.Black.GetComponent<Image> ().color = new Color (0, 0, 0, 0.3f);
		this.buildLand_page = 0;
		// y 1000 parks a popup off screen; the open methods slide it to 0 and the close methods
		// send it back.
		this.FieldBox.anchoredPosition3D = new  Vector3 (0, 1000f, 0);
		this.NewLandBox.anchoredPosition3D = new  Vector3 (0, 1000f, 0);
		// size must be filled here, before inputOpenField or buildALand can read it.
		this.setData ();
		this.Movable.gameObject.SetActive (false);
		this.OnBlack.gameObject.SetActive (false);
		this.TheFinishBox.gameObject.SetActive (false);

		this.RetreatBox.gameObject.SetActive (false);
		this.RetreatBox.anchoredPosition3D = new  Vector3 (0, 1000f, 0);
		this.Retreat_Btn.gameObject.SetActive (false);
	}

	/// <summary>
	/// Loads or creates the land, resets the camera to the origin at zoom 5, and starts the
	/// once-a-second army refresh.
	/// </summary>
	public void Setup(){
		this.dataInput ();
		CameraMove.Instance ().transform.localPosition = new Vector3 (0, 0, 0);
		CameraMove.Instance ().GetComponent<Camera> ().orthographicSize = 5;


		// Cancelling first stops repeated Setup calls from stacking several repeating timers.
		if (IsInvoking ("setArmyBox"))
			CancelInvoke ("setArmyBox");
		InvokeRepeating ("setArmyBox",0f,1f);
	}

	public void Opening(){

		// The army text is refreshed before the fade, so the panel is already current when it
		// appears.
		this.setArmyBox ();

		this.OnBlack.gameObject.SetActive (true);
		// The cover fades in over 0.6 s. While the screen is fully black, Setup runs and Movable
		// is shown. The cover then fades out, and the tutorial advances if it is active.
		LeanTween.alpha (this.OnBlack, 1f, 0.6f).setFrom (0f).setOnComplete (() => {
			this.Setup ();
			this.Movable.gameObject.SetActive (true);
			LeanTween.alpha (this.OnBlack, 0f, 0.6f).setFrom (1f).setOnComplete (() => {
				this.OnBlack.gameObject.SetActive (false);

				if(MelsatixTutorScript.GetInstance().gameObject.activeSelf){
					MelsatixTutorScript.GetInstance().PressNext();
				}
			});
		});

	}

	public void Resume(){

		// The first callback runs under full cover; the second runs after the cover has faded out.
		this.CallOnBlack (() => {
			
			this.setArmyBox ();
			this.Movable.gameObject.SetActive (true);
		}
		, () => {
			
			DataObject.UserProfile up = StaticHelper.GetUserProfile ();
			DataObject.UserFloorBox ufb = up.getUserExploreMap()[-100];
			// A negative header level means every cell has been cleared. Example: finishing page 3
			// (mission level 3) sets setting 1104 to 1, which lets the creator step on to page 4.
			// Page 9 would give 1110, which the bound skips.
			if((int)ufb.getLevel()<0 ){
				if (1100 + (int)ufb.getMissionLevel () + 1 < 1110)
					up.getUserSettingMap () [1100 + (int)ufb.getMissionLevel () + 1].setCount (1);

				this.OpenBlack ();
				// The page is read from the header before OpenFinishLand clears the explore map.
				this.OpenFinishLand ((int)ufb.getMissionLevel());
			}

		}
		);
			
	}

	public void Closing(){

	}

	public void Exit(){
		this.Movable.gameObject.SetActive (false);
	}

	public void CLear(){
		
	}




	private void OpenBlack(){
		this.Black.gameObject.SetActive (true);
		// Every call restarts the fade from alpha 0, even when the overlay is already showing.
		leanId_black = LeanTween.alpha (this.Black, 0.4f, 0.6f).setFrom (0f).setOnComplete (() => {
			this.canBlack = true;
		}).id;
	}

	private void CloseBlack(){
		// canBlack drops at once, so nothing treats the overlay as open while it fades out.
		this.canBlack = false;
		leanId_black = LeanTween.alpha (this.Black, 0f, 0.6f).setFrom (0.4f).setOnComplete (() => {
			this.Black.gameObject.SetActive (false);
		}).id;
	}

	private void dataInput(){
		DataObject.UserProfile up = StaticHelper.GetUserProfile ();
		// A non-empty explore map means a land is in progress: it is redrawn and retreat is
		// offered. Otherwise the creator opens to build a new land.
		if (up.getUserExploreMap ().Count > 0) {

			ExploreScript.GetInstance ().Setup ();

			this.Retreat_Btn.gameObject.SetActive (true);
		} else {
			this.Retreat_Btn.gameObject.SetActive (false);
			this.openCreator ();
		}
	}

	private void inputOpenField(){
		this.NewLandBox.gameObject.SetActive (true);
		Land_name.text = GameText.getInstance ().langMap [(203000 + buildLand_page)];
		this.LandType_name.text = string.Empty;
		this.Land_Icon.ChangeSprite (buildLand_page);
		// Example: page 3 has size 4 and shows the text 4x4.
		this.size_txt.text = size [buildLand_page].ToString () + "x" + size [buildLand_page].ToString ();

		this.MakeLand_btn.gameObject.SetActive (true);

		// Left is hidden only on page 0. The Right state set in this block is overwritten by the
		// unlock check below.
		if (this.buildLand_page == 0) {
			this.Left_btn.gameObject.SetActive (false);
			this.Right_btn.gameObject.SetActive (true);
		} else if (this.buildLand_page == 9) {
			this.Left_btn.gameObject.SetActive (true);
			this.Right_btn.gameObject.SetActive (false);
		} else {
			this.Right_btn.gameObject.SetActive (true);
			this.Left_btn.gameObject.SetActive (true);
		}

		Debug.Log("count = " + StaticHelper.GetUserProfile ().getUserSettingMap () [buildLand_page + 1100 + 1].getCount());
		// This check runs last and decides Right. It shows only if setting 1101+page is at least
		// 1, the flag Resume sets when this page's land is finished, so the next page becomes
		// reachable only after the current one is cleared.
		if (StaticHelper.GetUserProfile ().getUserSettingMap () [buildLand_page + 1100 + 1].getCount () >=1) {
			this.Right_btn.gameObject.SetActive (true);
		} else {
			this.Right_btn.gameObject.SetActive (false);
		}
	}

	private void inputFieldInfo(DataObject.UserFloorBox _ufb){
		Area_name.text = GameText.getInstance ().GetMelsatixBuilding (GameText.getInstance ().GetBuilding ((int)_ufb.getBuildingID()));

		// Worker slot 1 holds the cell's enemy. A missing slot or a negative actor id shows text
		// 201016 in place of a name.
		if(_ufb.getUserWorker ().ContainsKey((ObscuredInt)1)){
			if(_ufb.getUserWorker()[(ObscuredInt)1].getActorID()>=0)
				Level_name.text = GameText.getInstance().GetEnemyName((int)_ufb.getUserWorker()[(ObscuredInt)1].getActorID());
			else
				Level_name.text = GameText.getInstance().langMap[201016];
		}else
			Level_name.text = GameText.getInstance().langMap[201016];

		// Example: a monster count of 12 shows X12.
		amount_txt.text = "X"+_ufb.getMonsterCount();
		// atk_txt shows the cell's level, not an attack value computed here.
		atk_txt.text = _ufb.getLevel().ToString();





		// Negative actor ids come from buildALand's Random.Range(-1, 22) and show the question
		// mark. Ids 0 to 21 index EnemySprite.
		if (_ufb.getUserWorker () [(ObscuredInt)1].getActorID () >= 0) {
			this.QuesMark.gameObject.SetActive (false);
			this.Monster_Icon.gameObject.SetActive (true);

			this.Monster_Icon.sprite = ArmyBG.GetInstance ().EnemySprite [_ufb.getUserWorker () [(ObscuredInt)1].getActorID ()];
		} else {
			this.Monster_Icon.gameObject.SetActive (false);
			this.QuesMark.gameObject.SetActive (true);
		}

		Debug.Log(StaticHelper.GetUserProfile ().getUserExploreMap ()[-100].getLevel() + " VS " + pressedId);
		// Compares the header level with this cell's key. Equal means this is the cell to fight
		// now and shows Start; a higher header level shows text 201018, a lower one shows 201017.
		// Example: on a 3x3 land the header starts at 8, so at first only cell 8 offers Start.
		if (StaticHelper.GetUserProfile ().getUserExploreMap ()[-100].getLevel() == pressedId) {
			this.Start_btn.gameObject.SetActive (true);
			this.Result.gameObject.SetActive (false);
		} else {
			if (StaticHelper.GetUserProfile ().getUserExploreMap ()[-100].getLevel() > pressedId) {
				this.Start_btn.gameObject.SetActive (false);

				this.Result.gameObject.SetActive (true);
				Result.text = GameText.getInstance ().langMap [201018];
			} else {
				this.Start_btn.gameObject.SetActive (false);

				this.Result.gameObject.SetActive (true);
				Result.text = GameText.getInstance ().langMap [201017];
			}
		}
	}

	/// <summary>
	/// Called once a second by InvokeRepeating and directly by Opening and Resume. It catches up
	/// army recovery from the saved time and draws the count, countdown and bar.
	/// </summary>
	private void setArmyBox(){
		DataObject.UserProfile _up = StaticHelper.GetUserProfile ();


		this.ArmyForce.text = MelsatixFormula.GetInstance ().GetArmyBaseForce ().ToString();
		// Below the cap, the count is caught up and a countdown is shown. At or above the cap, the
		// timer reads 00:00 and the bar is full.
		if (_up.getUserSettingMap()[(ObscuredInt)(1000)].getCount() < MelsatixFormula.GetInstance().GetArmyLimit()) {
			DateTime now = UnbiasedTime.Instance.Now();



			// recTime is the moment the next unit is due: the last saved recovery time plus one
			// recover interval in seconds.
			DateTime recTime = StaticHelper.getTimeFromJavaLong (_up.getUserSettingMap()[(ObscuredInt)(1010)].getCount()) + new TimeSpan (0, 0, MelsatixFormula.GetInstance ().GetArmyRecoverTime ());
			// Each recover time that has passed gives back one unit, up to the limit.
			while (now >= recTime && _up.getUserSettingMap()[(ObscuredInt)(1000)].getCount() < MelsatixFormula.GetInstance().GetArmyLimit()) {
				_up.getUserSettingMap()[(ObscuredInt)(1000)].setCount (_up.getUserSettingMap()[(ObscuredInt)(1000)].getCount() + 1);
				// Saving each unit's due time rather than now keeps leftover seconds counting
				// toward the next unit.
				_up.getUserSettingMap()[(ObscuredInt)(1010)].setCount ((long)StaticHelper.getTimeInJavaLong (recTime));
				recTime += new TimeSpan (0, 0, MelsatixFormula.GetInstance ().GetArmyRecoverTime ());
			}

			this.ArmyNum.text = (int)_up.getUserSettingMap()[(ObscuredInt)(1000)].getCount() + "/" + MelsatixFormula.GetInstance ().GetArmyLimit ();
			// Example: interval 300 s, count 3 of 10, last save 700 s ago. The loop adds two units
			// and saves last+600, leaving recTime 200 s ahead, so the text is 03:20 and the bar is
			// 1-200/300, about 0.33.
			double totalSec = (recTime - now).TotalSeconds;
			string aaa = string.Empty;
			// Minutes get a leading zero only below 10. At 60 s or less the minute part is 00.
			if (totalSec > 60) {
				int ha = (int)(totalSec / 60);
				if (ha >= 10)
					aaa += ha + ":";
				else
					aaa += "0" + ha + ":";
			} else {
				aaa += "00:";
			}

			// Seconds are the truncated remainder after whole minutes, padded to two digits.
			int miii = (int)(totalSec % 60);

			if (miii >= 10)
				aaa += miii;
			else
				aaa += "0" + miii;

			ArmyTime.text = aaa;
			this.ArmyTimeBar.fillAmount = 1f - (float)(totalSec / (float)MelsatixFormula.GetInstance ().GetArmyRecoverTime ());
		} else {
			this.ArmyNum.text = (int)_up.getUserSettingMap()[(ObscuredInt)(1000)].getCount() + "/" + MelsatixFormula.GetInstance ().GetArmyLimit ();
			ArmyTime.text = "00:00";
			this.ArmyTimeBar.fillAmount = 1f ;
		}


	}

	private void OpenFinishLand(int level){
		List<int> rewardItem = new List<int>();
		List<int> rewardAmount = new List<int>();

		// Maps the page to the mission level of that page's boss cell (key 0 in buildALand), so
		// rewards follow the boss: 0→2, 1→13, 2→23, 3→34, 4→44, 5→55, 6→65, 7→76, 8→86, 9→97. Any
		// other value keeps 2.
		int level2=2;
		if (level ==0)
			level2 = 2;
		else if (level ==1 || level ==2)
			level2 = level*10+3;
		else if (level ==3 || level ==4)
			level2 = level*10+4;
		else if (level ==5 || level ==6)
			level2 = level*10+5;
		else if (level ==7 || level ==8)
			level2 = level*10+6;
		else if (level ==9)
			level2 = level*10+7;

		Dictionary<int,int> mapRewards = MelsatixFormula.GetInstance ().GetPossibleReward (level2);

		// Each reward is added to the profile at once, and also collected into parallel id and
		// amount arrays for the finish box.
		foreach (KeyValuePair<int,int> pair in mapRewards) {
			rewardItem.Add (pair.Key);
			rewardAmount.Add (pair.Value);
			StaticHelper.addUserProfileValue_Item (pair.Key, pair.Value);
		}
		this.TheFinishBox.Setup_WinLand (rewardItem.ToArray (), rewardAmount.ToArray ());
		this.TheFinishBox.ShowIn ();

		// Clearing the explore map ends the land, so the next dataInput opens the creator.
		StaticHelper.GetUserProfile ().getUserExploreMap().Clear ();
	}






	//===========pressed func

	public void PressFight(){
		
		SoundController.Instance().PlayButtonSound();

		// Under full cover: close the popup, lock and centre the camera, start the battle for the
		// pressed cell, and hide the explore panel. After the fade-out, the tutorial advances if
		// it is active.
		this.CallOnBlack (() => {


			this.CloseFieldInfo ();

			// pressedId is set by OpenFieldInfo, so a cell's popup must have been opened before
			// Fight.
			DataObject.UserFloorBox ufb = StaticHelper.GetUserProfile().getUserExploreMap()[(ObscuredInt)this.pressedId];
			CameraMove.Instance ().lockMove = true;
			CameraMove.Instance ().lockScale = true;
			CameraMove.Instance ().transform.localPosition = new Vector3 (0, 0, 0);
			CameraMove.Instance ().GetComponent<Camera> ().orthographicSize = 5;
			BattleUiScript.GetInstance ().Setup (pressedId, ufb);


			this.Movable.gameObject.SetActive (false);						



		}
		, () => {
					
			if(MelsatixTutorScript.GetInstance().gameObject.activeSelf){
				MelsatixTutorScript.GetInstance().PressNext();
			}
			});
		
	}
		
	public void PressLeft(){
		// Clamped at page 0; the panel is redrawn even when the page does not change.
		if (this.buildLand_page > 0) {
			this.buildLand_page--;
		}
		this.inputOpenField ();
		SoundController.Instance ().PlayButtonSound2();
	}

	public void PressRight(){
		// Steps forward only below page 9, and only when the current page's land has been cleared
		// (setting 1101+page).
		if (this.buildLand_page < 9 && StaticHelper.GetUserProfile ().getUserSettingMap () [buildLand_page + 1100 + 1].getCount () >=1) {
			this.buildLand_page++;
		}
		this.inputOpenField ();
		SoundController.Instance ().PlayButtonSound2();
	}

	public void PressOpenLand(){
		this.buildLand ();
		SoundController.Instance ().PlayButtonSound ();

		// openCreator locked the camera; once the land is built it is freed for panning and zoom.
		CameraMove.Instance ().lockMove = false;
		CameraMove.Instance ().lockScale = false;
	}

	public void PressExit(){
		SoundController.Instance().PlayButtonSound3();

		OnBlack.gameObject.SetActive (true);
		// While the screen is covered, the explore scene, this panel, the battle UI and the battle
		// ground each exit in turn, and ExploreScript.OpenThing runs before the cover fades out.
		LeanTween.alpha (this.OnBlack, 1f, 0.6f).setFrom (0f).setOnComplete (() => {
			ExploreScript.GetInstance().Exit();
			this.Exit();
			BattleUiScript.GetInstance().Exit();
			BattleGroundScript.GetInstance().Exit();
			ExploreScript.GetInstance().OpenThing();

			LeanTween.alpha (this.OnBlack, 0f, 0.6f).setFrom (1f).setOnComplete (() => {
				this.OnBlack.gameObject.SetActive (false);
			});
		});
	}

	public void PressInMode(){
		// Opening only starts the fade, so CloseThing runs at once, before the screen is covered.
		this.Opening ();
		ExploreScript.GetInstance ().CloseThing ();
		SoundController.Instance().PlayButtonSound();
	}

	public void PressTheBlack(){
		// Closes both popups that can sit on the overlay; CloseFieldInfo also fades Black out.
		this.CloseFieldInfo ();
		this.powerRoom.Closing ();
		SoundController.Instance().PlayButtonSound3();
	}

	public void PressFinishLand(){
		// OpenFinishLand has already cleared the explore map; this clears the scene and goes back
		// to the land creator.
		ExploreScript.GetInstance().Clear();
		TheFinishBox.ShowOut ();
		openCreator ();
		SoundController.Instance().PlayButtonSound();
	}

	public void PressWantRetreat(){
		this.CallRetreatBox ();
		SoundController.Instance().PlayButtonSound();
	}

	public void PressConfirmRetreat(){
		this.CloseRetreatBox ();
		// Dropping the explore map abandons the land; no reward is granted on this path.
		StaticHelper.GetUserProfile ().getUserExploreMap().Clear ();
		ExploreScript.GetInstance ().Clear ();

		// openCreator calls OpenBlack again, so the overlay opened by CallRetreatBox restarts its
		// fade from 0 rather than closing.
		this.openCreator ();

		this.Retreat_Btn.gameObject.SetActive (false);
		SoundController.Instance().PlayButtonSound();
	}

	public void PressCancelRetreat(){
		this.CloseBlack ();
		this.CloseRetreatBox ();
		SoundController.Instance().PlayButtonSound3();
	}

	public void PressQuestion(){
		this.OpenBlack ();
		// Black is opened first so that PressTheBlack can close the power room again.
		this.powerRoom.Opening ();
		this.powerRoom.Setup ();
		SoundController.Instance().PlayButtonSound2();
	}



	public void OpenFieldInfo(int _id){
		
		SoundController.Instance().PlayButtonSound2();
		this.OpenBlack ();
		// pressedId must be set before inputFieldInfo, which compares it with the header level.
		this.pressedId = _id;
		inputFieldInfo (StaticHelper.GetUserProfile ().getUserExploreMap () [pressedId]);

		// Slides the popup from its parked y 1000 down to 0 over 0.5 s.
		LeanTween.moveY(this.FieldBox,0f,0.5f).setEase(LeanTweenType.easeOutQuint);
	}

	public void CloseFieldInfo(){
		this.CloseBlack ();
		LeanTween.moveY(this.FieldBox,1000f,0.5f).setEase(LeanTweenType.easeOutQuint);
	}

	private void openCreator(){
		// The camera is locked and centred while a land is chosen; PressOpenLand unlocks it.
		CameraMove.Instance().lockMove = true;
		CameraMove.Instance().lockScale = true;
		CameraMove.Instance ().transform.localPosition = new Vector3 (0, 0, 0);
		CameraMove.Instance ().GetComponent<Camera> ().orthographicSize = 5;
		this.OpenBlack ();
		// The current page is drawn before the panel slides in.
		this.inputOpenField ();
		LeanTween.moveY(this.NewLandBox,0f,0.5f).setEase(LeanTweenType.easeOutQuint);
	}

	/// <summary>
	/// Builds a page-0 land straight into the profile, without moving any panel or redrawing the
	/// scene.
	/// </summary>
	public void BuildTutorLand(){
		this.buildLand_page = 0;
		StaticHelper.GetUserProfile().getUserExploreMap().Clear();
		StaticHelper.GetUserProfile().setUserExploreMap (buildALand ());
	}

	private void buildLand(){
		
		StaticHelper.GetUserProfile().setUserExploreMap (buildALand ());
			
		this.Retreat_Btn.gameObject.SetActive (true);

		this.CloseBlack ();
				
		LeanTween.moveY(this.NewLandBox,1000f,0.5f).setEase(LeanTweenType.easeOutQuint);
		// Runs after the new map is stored in the profile and the retreat button is shown.
		ExploreScript.GetInstance ().Setup ();

	}

	/// <summary>
	/// Fades the cover in over 0.6 s and runs _cb1 while the screen is fully covered. It then fades
	/// out over 0.6 s, runs _cb2 and hides the cover. Both callbacks must be non-null.
	/// </summary>
	private void CallOnBlack(System.Action _cb1,System.Action _cb2){
		this.OnBlack.gameObject.SetActive (true);
		LeanTween.alpha (this.OnBlack, 1f, 0.6f).setFrom (0f).setOnComplete (() => {
			_cb1.Invoke ();
			LeanTween.alpha (this.OnBlack, 0f, 0.6f).setFrom (1f).setOnComplete (() => {
				_cb2.Invoke ();
				this.OnBlack.gameObject.SetActive (false);
			});
		});
	}

	private void CallRetreatBox(){
		// Activated before sliding so the tween is visible, with Black opened behind it.
		this.RetreatBox.gameObject.SetActive (true);
		OpenBlack ();
		LeanTween.moveY(this.RetreatBox,0f,0.5f).setEase(LeanTweenType.easeOutQuint);
	}

	private void CloseRetreatBox(){
		LeanTween.moveY(this.RetreatBox,1000f,0.5f).setEase(LeanTweenType.easeOutQuint).setOnComplete(()=>{
			this.RetreatBox.gameObject.SetActive (true);
		});
	}

	private void setData(){
		this.mapSize ();
	}

	private void mapSize(){
		// Pages pair up on side lengths 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, so the cell counts are 4, 9,
		// 9, 16, 16, 25, 25, 36, 36, 49.
		size = new int[10];
		size[0] = 2;
		size[1] = 3;
		size[2] = 3;
		size[3] = 4;
		size[4] = 4;
		size[5] = 5;
		size[6] = 5;
		size[7] = 6;
		size[8] = 6;
		size[9] = 7;
	}

	private Dictionary<ObscuredInt,DataObject.UserFloorBox> buildALand (){
		Dictionary<ObscuredInt,DataObject.UserFloorBox> uffmp = new Dictionary<ObscuredInt, DataObject.UserFloorBox>();
		// The header goes under key -100. Its level starts at the last cell key (size squared
		// minus 1), and its mission level records the page, which Resume and OpenFinishLand read
		// back. Example: page 2 gives level 8.
		DataObject.UserFloorBox headUfb = new DataObject.UserFloorBox();
		headUfb.setLevel (size [buildLand_page] * size [buildLand_page] - 1);
		headUfb.setMissionLevel (buildLand_page);
		uffmp.Add (-100,headUfb);

		// Building ids this player may place. Every cell draws its building from this list, so it
		// must hold at least one id.
		List<int> possibleList = this.possibleBuildingList ();

		// Because this is true, the cell loop uses the single floor-id draws made below. Every
		// cell in a band shares one floor id for the whole land.
		bool randomFloorID = true;

		int randFloorIDlow = UnityEngine.Random.Range (0, 2);
		List<int> possibleFloorIDlowList = new List<int> ();
		int possibleFloorIDlowListAns = 0;

		List<int> possibleFloorIDhighList=new List<int>();;
		int possibleFloorIDhighAns=0;

		List<int> possibleFloorIDlowMap1=new List<int>();;
		int possibleFloorIDlowAns1=0;

		List<int> possibleFloorIDhighMap1=new List<int>();;
		int possibleFloorIDhighAns1=0;

		List<int> possibleFloorIDlowMap2=new List<int>();;
		int possibleFloorIDlowAns2=0;

		List<int> possibleFloorIDlowMap3=new List<int>();;
		int possibleFloorIDlowAns3=0;

		// Each page that has bands draws one floor id per band from its own candidate list. Page 0
		// has none, because its cells use floor id 1.
		if (buildLand_page == 1) {
			possibleFloorIDlowList.Clear ();
			possibleFloorIDlowList.Add (1);
			possibleFloorIDlowList.Add (2);
			possibleFloorIDlowListAns = possibleFloorIDlowList [UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)];
			possibleFloorIDhighList.Clear ();
			possibleFloorIDhighList.Add (1);
			possibleFloorIDhighList.Add (2);
			possibleFloorIDhighAns = possibleFloorIDhighList [UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)];
		}
		else if (buildLand_page == 2) {
			possibleFloorIDlowList.Clear ();
			possibleFloorIDlowList.Add (2);
			possibleFloorIDlowListAns = possibleFloorIDlowList [UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)];
			possibleFloorIDhighList.Clear ();
			possibleFloorIDhighList.Add (1);
			possibleFloorIDhighList.Add (2);
			possibleFloorIDhighAns = possibleFloorIDhighList [UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)];
		} 
		else if (buildLand_page == 3) {
			possibleFloorIDlowList.Clear ();
			possibleFloorIDlowList.Add (2);
			possibleFloorIDlowList.Add (3);
			possibleFloorIDlowList.Add (9);
			possibleFloorIDlowListAns = possibleFloorIDlowList [UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)];

			possibleFloorIDhighList.Clear ();
			possibleFloorIDhighList.Add (1);
			possibleFloorIDhighList.Add (2);
			possibleFloorIDhighList.Add (3);
			possibleFloorIDhighAns = possibleFloorIDhighList [UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)];

			possibleFloorIDlowMap1.Clear ();
			possibleFloorIDlowMap1.Add (1);
			possibleFloorIDlowMap1.Add (2);
			possibleFloorIDlowMap1.Add (3);
			possibleFloorIDlowAns1 = possibleFloorIDlowMap1 [UnityEngine.Random.Range (0, possibleFloorIDlowMap1.Count)];
		} 
		else if (buildLand_page == 4) {
			possibleFloorIDlowList.Clear ();
			possibleFloorIDlowList.Add (9);
			possibleFloorIDlowList.Add (8);
			possibleFloorIDlowList.Add (6);
			possibleFloorIDlowListAns = possibleFloorIDlowList [UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)];

			possibleFloorIDhighList.Clear ();
			possibleFloorIDhighList.Add (2);
			possibleFloorIDhighList.Add (3);
			possibleFloorIDhighList.Add (9);
			possibleFloorIDhighAns = possibleFloorIDhighList [UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)];

			possibleFloorIDlowMap1.Clear ();
			possibleFloorIDlowMap1.Add (2);
			possibleFloorIDlowMap1.Add (3);
			possibleFloorIDlowMap1.Add (9);
			possibleFloorIDlowAns1 = possibleFloorIDlowMap1 [UnityEngine.Random.Range (0, possibleFloorIDlowMap1.Count)];

		} 
		else if (buildLand_page == 5) {
			possibleFloorIDlowList.Clear ();
			possibleFloorIDlowList.Add (9);
			possibleFloorIDlowList.Add (8);
			possibleFloorIDlowList.Add (6);
			possibleFloorIDlowListAns = possibleFloorIDlowList [UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)];

			possibleFloorIDhighList.Clear ();
			possibleFloorIDhighList.Add (2);
			possibleFloorIDhighList.Add (3);
			possibleFloorIDhighList.Add (9);
			possibleFloorIDhighList.Add (8);
			possibleFloorIDhighAns = possibleFloorIDhighList [UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)];

			possibleFloorIDlowMap1.Clear ();
			possibleFloorIDlowMap1.Add (2);
			possibleFloorIDlowMap1.Add (3);
			possibleFloorIDlowMap1.Add (9);
			possibleFloorIDlowMap1.Add (8);
			possibleFloorIDlowMap1.Add (6);
			possibleFloorIDlowAns1 = possibleFloorIDlowMap1 [UnityEngine.Random.Range (0, possibleFloorIDlowMap1.Count)];

			possibleFloorIDhighMap1.Clear ();
			possibleFloorIDhighMap1.Add (1);
			possibleFloorIDhighMap1.Add (2);
			possibleFloorIDhighMap1.Add (3);
			possibleFloorIDhighMap1.Add (9);
			possibleFloorIDhighAns1 = possibleFloorIDhighMap1 [UnityEngine.Random.Range (0, possibleFloorIDhighMap1.Count)];
		} 
		else if (buildLand_page == 6) {
			possibleFloorIDlowList.Clear ();
			possibleFloorIDlowList.Add (9);
			possibleFloorIDlowList.Add (8);
			possibleFloorIDlowList.Add (6);
			possibleFloorIDlowList.Add (7);
			possibleFloorIDlowListAns = possibleFloorIDlowList [UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)];

			possibleFloorIDhighList.Clear ();
			possibleFloorIDhighList.Add (8);
			possibleFloorIDhighList.Add (6);
			possibleFloorIDhighList.Add (7);
			possibleFloorIDhighAns = possibleFloorIDhighList [UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)];

			possibleFloorIDlowMap1.Clear ();
			possibleFloorIDlowMap1.Add (2);
			possibleFloorIDlowMap1.Add (3);
			possibleFloorIDlowMap1.Add (9);
			possibleFloorIDlowMap1.Add (8);
			possibleFloorIDlowMap1.Add (6);
			possibleFloorIDlowMap1.Add (7);
			possibleFloorIDlowAns1 = possibleFloorIDlowMap1 [UnityEngine.Random.Range (0, possibleFloorIDlowMap1.Count)];

			possibleFloorIDhighMap1.Clear ();
			possibleFloorIDhighMap1.Add (2);
			possibleFloorIDhighMap1.Add (3);
			possibleFloorIDhighMap1.Add (9);
			possibleFloorIDhighAns1 = possibleFloorIDhighMap1 [UnityEngine.Random.Range (0, possibleFloorIDhighMap1.Count)];
		} 
		else if (buildLand_page == 7) {
			possibleFloorIDlowList.Clear ();
			possibleFloorIDlowList.Add (8);
			possibleFloorIDlowList.Add (6);
			possibleFloorIDlowList.Add (7);
			possibleFloorIDlowList.Add (23);
			possibleFloorIDlowListAns = possibleFloorIDlowList [UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)];

			possibleFloorIDhighList.Clear ();
			possibleFloorIDhighList.Add (9);
			possibleFloorIDhighList.Add (8);
			possibleFloorIDhighList.Add (6);
			possibleFloorIDhighList.Add (7);
			possibleFloorIDhighAns = possibleFloorIDhighList [UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)];

			possibleFloorIDlowMap1.Clear ();
			possibleFloorIDlowMap1.Add (9);
			possibleFloorIDlowMap1.Add (8);
			possibleFloorIDlowMap1.Add (6);
			possibleFloorIDlowMap1.Add (7);
			possibleFloorIDlowAns1 = possibleFloorIDlowMap1 [UnityEngine.Random.Range (0, possibleFloorIDlowMap1.Count)];

			possibleFloorIDhighMap1.Clear ();
			possibleFloorIDhighMap1.Add (2);
			possibleFloorIDhighMap1.Add (3);
			possibleFloorIDhighMap1.Add (9);
			possibleFloorIDhighMap1.Add (6);
			possibleFloorIDhighAns1 = possibleFloorIDhighMap1 [UnityEngine.Random.Range (0, possibleFloorIDhighMap1.Count)];

			possibleFloorIDlowMap2.Clear ();
			possibleFloorIDlowMap2.Add (2);
			possibleFloorIDlowMap2.Add (3);
			possibleFloorIDlowMap2.Add (9);
			possibleFloorIDlowMap2.Add (1);
			possibleFloorIDlowAns2 = possibleFloorIDlowMap2 [UnityEngine.Random.Range (0, possibleFloorIDlowMap2.Count)];

		} 
		else if (buildLand_page == 8) {
			possibleFloorIDlowList.Clear ();
			possibleFloorIDlowList.Add (5);
			possibleFloorIDlowList.Add (8);
			possibleFloorIDlowList.Add (6);
			possibleFloorIDlowList.Add (7);
			possibleFloorIDlowList.Add (23);
			possibleFloorIDlowListAns = possibleFloorIDlowList [UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)];

			possibleFloorIDhighList.Clear ();
			possibleFloorIDhighList.Add (9);
			possibleFloorIDhighList.Add (8);
			possibleFloorIDhighList.Add (6);
			possibleFloorIDhighList.Add (7);
			possibleFloorIDhighList.Add (23);
			possibleFloorIDhighAns = possibleFloorIDhighList [UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)];

			possibleFloorIDlowMap1.Clear ();
			possibleFloorIDlowMap1.Add (8);
			possibleFloorIDlowMap1.Add (6);
			possibleFloorIDlowMap1.Add (7);
			possibleFloorIDlowAns1 = possibleFloorIDlowMap1 [UnityEngine.Random.Range (0, possibleFloorIDlowMap1.Count)];

			possibleFloorIDhighMap1.Clear ();
			possibleFloorIDhighMap1.Add (8);
			possibleFloorIDhighMap1.Add (9);
			possibleFloorIDhighMap1.Add (6);
			possibleFloorIDhighAns1 = possibleFloorIDhighMap1 [UnityEngine.Random.Range (0, possibleFloorIDhighMap1.Count)];

			possibleFloorIDlowMap2.Clear ();
			possibleFloorIDlowMap2.Add (2);
			possibleFloorIDlowMap2.Add (3);
			possibleFloorIDlowMap2.Add (9);
			possibleFloorIDlowMap2.Add (6);
			possibleFloorIDlowMap2.Add (8);
			possibleFloorIDlowAns2 = possibleFloorIDlowMap2 [UnityEngine.Random.Range (0, possibleFloorIDlowMap2.Count)];
		} 
		else if (buildLand_page == 9) {
			possibleFloorIDlowList.Clear ();
			possibleFloorIDlowList.Add (5);
			possibleFloorIDlowList.Add (7);
			possibleFloorIDlowList.Add (11);
			possibleFloorIDlowList.Add (23);
			possibleFloorIDlowListAns = possibleFloorIDlowList [UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)];

			possibleFloorIDhighList.Clear ();
			possibleFloorIDhighList.Add (5);
			possibleFloorIDhighList.Add (6);
			possibleFloorIDhighList.Add (7);
			possibleFloorIDhighAns = possibleFloorIDhighList [UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)];

			possibleFloorIDlowMap1.Clear ();
			possibleFloorIDlowMap1.Add (5);
			possibleFloorIDlowMap1.Add (6);
			possibleFloorIDlowMap1.Add (7);
			possibleFloorIDlowMap1.Add (8);
			possibleFloorIDlowMap1.Add (9);
			possibleFloorIDlowMap1.Add (23);
			possibleFloorIDlowAns1 = possibleFloorIDlowMap1 [UnityEngine.Random.Range (0, possibleFloorIDlowMap1.Count)];

			possibleFloorIDhighMap1.Clear ();
			possibleFloorIDhighMap1.Add (8);
			possibleFloorIDhighMap1.Add (9);
			possibleFloorIDhighMap1.Add (6);
			possibleFloorIDhighMap1.Add (5);
			possibleFloorIDhighMap1.Add (7);
			possibleFloorIDhighAns1 = possibleFloorIDhighMap1 [UnityEngine.Random.Range (0, possibleFloorIDhighMap1.Count)];

			possibleFloorIDlowMap2.Clear ();
			possibleFloorIDlowMap2.Add (5);
			possibleFloorIDlowMap2.Add (7);
			possibleFloorIDlowMap2.Add (9);
			possibleFloorIDlowMap2.Add (6);
			possibleFloorIDlowMap2.Add (8);
			possibleFloorIDlowAns2 = possibleFloorIDlowMap2 [UnityEngine.Random.Range (0, possibleFloorIDlowMap2.Count)];

			possibleFloorIDlowMap3.Clear ();
			possibleFloorIDlowMap3.Add (5);
			possibleFloorIDlowMap3.Add (7);
			possibleFloorIDlowMap3.Add (9);
			possibleFloorIDlowMap3.Add (6);
			possibleFloorIDlowMap3.Add (8);
			possibleFloorIDlowAns3 = possibleFloorIDlowMap3 [UnityEngine.Random.Range (0, possibleFloorIDlowMap3.Count)];
		}


		// Cells are banded by key, with key 0 as the boss and then keys 1-3, 4-8, 9-15, 16-24,
		// 25-35 and 36-48, that is from k squared to (k+1) squared minus 1. Each page fills
		// exactly the bands its size reaches, and level and monster count fall as the key grows.
		// Random.Range with int bounds excludes the upper bound, so Range(3, 5) yields 3 or 4.
		for (int aa = 0; aa < size [buildLand_page] * size [buildLand_page]; aa++) {
			DataObject.UserFloorBox ufb = new DataObject.UserFloorBox ();

			// Page 0 has only keys 0 to 3: a fixed boss at level 5 with 10 monsters, and three
			// cells at level 3 or 4.
			if (buildLand_page == 0) {
				if (aa == 0) {
					ufb.setMonsterCount (10);
					ufb.setLevel (5);
					ufb.setFloorID (1);
					ufb.setMissionLevel (2);
				}

				if (aa >= 1 && aa <= 3) {
					ufb.setMonsterCount (UnityEngine.Random.Range (4, 8));
					ufb.setLevel (UnityEngine.Random.Range (3, 5));
					ufb.setFloorID(1);
					ufb.setMissionLevel (1);
				}
					
			} else if (buildLand_page == 1) {
				// Mission levels carry the page in the tens digit and a rank in the units, highest
				// for the boss: here 13, then 12, then 11.
				if (aa == 0) {
					ufb.setMonsterCount (10);
					ufb.setLevel (10);
					ufb.setFloorID(2);
					ufb.setMissionLevel (13);
				}else
				if (aa >= 1 && aa <= 3) {
					ufb.setMonsterCount (UnityEngine.Random.Range (6, 8));
					ufb.setLevel (UnityEngine.Random.Range (5, 8));
					ufb.setMissionLevel (12);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowList[UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowListAns);
					}
				}else
				if (aa >= 4 && aa <= 8) {
					ufb.setMonsterCount (UnityEngine.Random.Range (4, 6));
					ufb.setLevel (UnityEngine.Random.Range (3, 5));
					ufb.setMissionLevel (11);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDhighList[UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDhighAns);
					}
				}
			} else if (buildLand_page == 2) {
				if (aa == 0) {
					ufb.setMonsterCount (15);
					ufb.setLevel (12);
					ufb.setFloorID(3);
					ufb.setMissionLevel (23);
				}else
				if (aa >= 1 && aa <= 3) {
					ufb.setMonsterCount (UnityEngine.Random.Range (9, 13));
					ufb.setLevel (UnityEngine.Random.Range (7, 10));
					ufb.setMissionLevel (22);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowList[UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowListAns);
					}
				}else
				if (aa >= 4 && aa <= 8) {
					ufb.setMonsterCount (UnityEngine.Random.Range (6, 9));
					ufb.setLevel (UnityEngine.Random.Range (5, 7));
					ufb.setMissionLevel (21);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDhighList[UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDhighAns);
					}
				}
			} else if (buildLand_page == 3) {
				if (aa == 0) {
					ufb.setMonsterCount (15);
					ufb.setLevel (16);
					ufb.setMissionLevel (34);
					ufb.setFloorID(8);
				}else
				if (aa >= 1 && aa <= 3) {
					ufb.setMonsterCount (UnityEngine.Random.Range (10, 13));
					ufb.setLevel (UnityEngine.Random.Range (9, 13));
					ufb.setMissionLevel (33);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowList[UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowListAns);
					}
				}else
				if (aa >= 4 && aa <= 8) {
					ufb.setMonsterCount (UnityEngine.Random.Range (8, 11));
					ufb.setLevel (UnityEngine.Random.Range (7, 10));
					ufb.setMissionLevel (32);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDhighList[UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDhighAns);
					}
				}else
				if (aa >= 9 && aa <= 15) {
					ufb.setMonsterCount (UnityEngine.Random.Range (6, 9));
					ufb.setLevel (UnityEngine.Random.Range (5, 7));
					ufb.setMissionLevel (31);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowMap1[UnityEngine.Random.Range (0, possibleFloorIDlowMap1.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowAns1);
					}
				}
			} else if (buildLand_page == 4) {
				if (aa == 0) {
					ufb.setMonsterCount (20);
					ufb.setLevel (20);
					ufb.setMissionLevel (44);
					ufb.setFloorID(6);
				}else
					if (aa >= 1 && aa <= 3) {
						ufb.setMonsterCount (UnityEngine.Random.Range (14, 17));
						ufb.setLevel (UnityEngine.Random.Range (14, 17));
						ufb.setMissionLevel (43);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowList[UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowListAns);
					}
				}else
					if (aa >= 4 && aa <= 8) {
						ufb.setMonsterCount (UnityEngine.Random.Range (9, 13));
						ufb.setLevel (UnityEngine.Random.Range (9,13));
						ufb.setMissionLevel (42);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDhighList[UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDhighAns);
					}
				}else
					if (aa >= 9 && aa <= 15) {
						ufb.setMonsterCount (UnityEngine.Random.Range (6, 9));
						ufb.setLevel (UnityEngine.Random.Range (6, 9));
						ufb.setMissionLevel (41);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowMap1[UnityEngine.Random.Range (0, possibleFloorIDlowMap1.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowAns1);
					}
				}
			} else if (buildLand_page == 5) {
				if (aa == 0) {
					ufb.setMonsterCount (20);
					ufb.setLevel (25);
					ufb.setMissionLevel (55);
					ufb.setFloorID(7);
				}else
				if (aa >= 1 && aa <= 3) {
						ufb.setMonsterCount (UnityEngine.Random.Range (16, 18));
					ufb.setLevel (UnityEngine.Random.Range (18, 22));
						ufb.setMissionLevel (54);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowList[UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowListAns);
					}
				}else
					if (aa >= 4 && aa <= 8) {
					ufb.setMonsterCount (UnityEngine.Random.Range (12, 16));
						ufb.setLevel (UnityEngine.Random.Range (14, 17));
						ufb.setMissionLevel (53);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDhighList[UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDhighAns);
					}
				}else
					if (aa >= 9 && aa <= 15) {
						ufb.setMonsterCount (UnityEngine.Random.Range (9, 13));
						ufb.setLevel (UnityEngine.Random.Range (9, 13));
						ufb.setMissionLevel (52);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowMap1[UnityEngine.Random.Range (0, possibleFloorIDlowMap1.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowAns1);
					}
				}else
					if (aa >= 16 && aa <= 24) {
						ufb.setMonsterCount (UnityEngine.Random.Range (7, 10));
						ufb.setLevel (UnityEngine.Random.Range (7, 10));
						ufb.setMissionLevel (51);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDhighMap1[UnityEngine.Random.Range (0, possibleFloorIDhighMap1.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDhighAns1);
					}
				}
			} else if (buildLand_page == 6) {
				if (aa == 0) {
					ufb.setMonsterCount (25);
					ufb.setLevel (30);
					ufb.setMissionLevel (65);
					ufb.setFloorID(23);
				}else
					if (aa >= 1 && aa <= 3) {
						ufb.setMonsterCount (UnityEngine.Random.Range (18, 22));
						ufb.setLevel (UnityEngine.Random.Range (22, 26));
						ufb.setMissionLevel (64);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowList[UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowListAns);
					}
				}else
					if (aa >= 4 && aa <= 8) {
						ufb.setMonsterCount (UnityEngine.Random.Range (14, 18));
						ufb.setLevel (UnityEngine.Random.Range (16, 20));
						ufb.setMissionLevel (63);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDhighList[UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDhighAns);
					}
				}else
					if (aa >= 9 && aa <= 15) {
						ufb.setMonsterCount (UnityEngine.Random.Range (12, 15));
						ufb.setLevel (UnityEngine.Random.Range (12, 15));
						ufb.setMissionLevel (62);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowMap1[UnityEngine.Random.Range (0, possibleFloorIDlowMap1.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowAns1);
					}
				}else
					if (aa >= 16 && aa <= 24) {
						ufb.setMonsterCount (UnityEngine.Random.Range (8, 12));
						ufb.setLevel (UnityEngine.Random.Range (8, 12));
						ufb.setMissionLevel (61);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDhighMap1[UnityEngine.Random.Range (0, possibleFloorIDhighMap1.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDhighAns1);
					}
				}
			} else if (buildLand_page == 7) {
				if (aa == 0) {
					ufb.setMonsterCount (30);
					ufb.setLevel (35);
					ufb.setMissionLevel (76);
					ufb.setFloorID(5);
				}else
				if (aa >= 1 && aa <= 3) {
					ufb.setMonsterCount (UnityEngine.Random.Range (24, 28));
					ufb.setLevel (UnityEngine.Random.Range (28, 32));
					ufb.setMissionLevel (75);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowList[UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowListAns);
					}
				}else
					if (aa >= 4 && aa <= 8) {
						ufb.setMonsterCount (UnityEngine.Random.Range (18, 22));
						ufb.setLevel (UnityEngine.Random.Range (22, 26));
						ufb.setMissionLevel (74);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDhighList[UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDhighAns);
					}
				}else
					if (aa >= 9 && aa <= 15) {
						ufb.setMonsterCount (UnityEngine.Random.Range (14, 18));
						ufb.setLevel (UnityEngine.Random.Range (18, 22));
						ufb.setMissionLevel (73);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowMap1[UnityEngine.Random.Range (0, possibleFloorIDlowMap1.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowAns1);
					}
				}else
					if (aa >= 16 && aa <= 24) {
						ufb.setMonsterCount (UnityEngine.Random.Range (12, 15));
						ufb.setLevel (UnityEngine.Random.Range (12, 16));
						ufb.setMissionLevel (72);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDhighMap1[UnityEngine.Random.Range (0, possibleFloorIDhighMap1.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDhighAns1);
					}
				}else
					if (aa >= 25 && aa <= 35) {
						ufb.setMonsterCount (UnityEngine.Random.Range (8, 12));
						ufb.setLevel (UnityEngine.Random.Range (8, 12));
						ufb.setMissionLevel (71);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowMap2[UnityEngine.Random.Range (0, possibleFloorIDlowMap2.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowAns2);
					}
				}
			} else if (buildLand_page == 8) {
				if (aa == 0) {
					ufb.setMonsterCount (30);
					ufb.setLevel (40);
					ufb.setMissionLevel (86);
					ufb.setFloorID(11);
				}else
					if (aa >= 1 && aa <= 3) {
						ufb.setMonsterCount (UnityEngine.Random.Range (24, 28));
						ufb.setLevel (UnityEngine.Random.Range (32, 36));
						ufb.setMissionLevel (85);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowList[UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowListAns);
					}
				}else
					if (aa >= 4 && aa <= 8) {
						ufb.setMonsterCount (UnityEngine.Random.Range (20, 24));
						ufb.setLevel (UnityEngine.Random.Range (26, 30));
						ufb.setMissionLevel (84);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDhighList[UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDhighAns);
					}
				}else
					if (aa >= 9 && aa <= 15) {
						ufb.setMonsterCount (UnityEngine.Random.Range (14, 18));
						ufb.setLevel (UnityEngine.Random.Range (20, 24));
						ufb.setMissionLevel (83);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowMap1[UnityEngine.Random.Range (0, possibleFloorIDlowMap1.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowAns1);
					}
				}else
					if (aa >= 16 && aa <= 24) {
						ufb.setMonsterCount (UnityEngine.Random.Range (12, 15));
						ufb.setLevel (UnityEngine.Random.Range (14, 18));
						ufb.setMissionLevel (82);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDhighMap1[UnityEngine.Random.Range (0, possibleFloorIDhighMap1.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDhighAns1);
					}
				}else
					if (aa >= 25 && aa <= 35) {
						ufb.setMonsterCount (UnityEngine.Random.Range (8, 12));
						ufb.setLevel (UnityEngine.Random.Range (8, 12));
						ufb.setMissionLevel (81);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowMap2[UnityEngine.Random.Range (0, possibleFloorIDlowMap2.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowAns2);
					}
				}
			} else if (buildLand_page == 9) {
				// Page 9 is the only page that reaches the band at keys 36-48, which uses the
				// possibleFloorIDlowMap3 draw.
				if (aa == 0) {
					ufb.setMonsterCount (40);
					ufb.setLevel (55);
					ufb.setMissionLevel (97);
					ufb.setFloorID(18);
				}else
					if (aa >= 1 && aa <= 3) {
						ufb.setMonsterCount (UnityEngine.Random.Range (30, 36));
						ufb.setLevel (UnityEngine.Random.Range (40, 45));
						ufb.setMissionLevel (96);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowList[UnityEngine.Random.Range (0, possibleFloorIDlowList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowListAns);
					}
				}else
					if (aa >= 4 && aa <= 8) {
						ufb.setMonsterCount (UnityEngine.Random.Range (28, 32));
						ufb.setLevel (UnityEngine.Random.Range (34, 38));
						ufb.setMissionLevel (95);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDhighList[UnityEngine.Random.Range (0, possibleFloorIDhighList.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDhighAns);
					}
				}else
					if (aa >= 9 && aa <= 15) {
						ufb.setMonsterCount (UnityEngine.Random.Range (24, 28));
						ufb.setLevel (UnityEngine.Random.Range (28, 34));
						ufb.setMissionLevel (94);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowMap1[UnityEngine.Random.Range (0, possibleFloorIDlowMap1.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowAns1);
					}
				}else
					if (aa >= 16 && aa <= 24) {
						ufb.setMonsterCount (UnityEngine.Random.Range (18, 22));
						ufb.setLevel (UnityEngine.Random.Range (24, 28));
						ufb.setMissionLevel (93);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDhighMap1[UnityEngine.Random.Range (0, possibleFloorIDhighMap1.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDhighAns1);
					}
				}else
					if (aa >= 25 && aa <= 35) {
						ufb.setMonsterCount (UnityEngine.Random.Range (14, 18));
						ufb.setLevel (UnityEngine.Random.Range (18, 22));
						ufb.setMissionLevel (92);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowMap2[UnityEngine.Random.Range (0, possibleFloorIDlowMap2.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowAns2);
					}
				}else
					if (aa >= 36 && aa <= 48) {
						ufb.setMonsterCount (UnityEngine.Random.Range (10, 14));
						ufb.setLevel (UnityEngine.Random.Range (10, 15));
						ufb.setMissionLevel (91);
					if(!randomFloorID){
						ufb.setFloorID(possibleFloorIDlowMap3[UnityEngine.Random.Range (0, possibleFloorIDlowMap3.Count)]);
					}
					else{
						ufb.setFloorID(possibleFloorIDlowAns3);
					}
				}
			}



			// The mission id is the cell key itself.
			ufb.setMissionID (aa);
			ufb.setBuildingID (possibleList [UnityEngine.Random.Range (0, possibleList.Count)]);

			// Each cell gets ten items, ids 1 to 10, each with a count from 1 to 119.
			for (int vv = 1; vv <= 10; vv++) {
				DataObject.UserItem uit = new DataObject.UserItem ();
				uit.setItemID (vv);
				uit.setCount (UnityEngine.Random.Range (1, 120));
				ufb.getUserItem ().Add (vv, uit);
			}

			DataObject.UserActor ua = new DataObject.UserActor ();
			// Actor id is from -1 to 21; -1 marks an unknown enemy, which inputFieldInfo shows as
			// a question mark.
			ua.setActorID (UnityEngine.Random.Range (-1, 22));
			ufb.getUserWorker ().Add (1, ua);
			// Cell keys run from 0 upward, so with the header the map holds size squared plus one
			// entries.
			uffmp.Add (aa, ufb);
		}
		return uffmp;
	}

	public List<int> possibleBuildingList(){
		List<int> list = new List<int> ();

		// The allowed level is the user's floor level plus 3, but never below 5. Example: floor
		// level 1 gives 5, and floor level 4 gives 7.
		int userLv = (int)StaticHelper.GetUserProfile ().getUserFloorLevel ();
		userLv += 3;
		if (userLv < 5)
			userLv = 5;
		// Ids 0 to 113 are checked, and each whose build requirement does not exceed that level is
		// kept, in ascending order.
		for (int aa = 0; aa <= 113; aa++) {
			if (userLv >=GameData_Building.GetBuildingValue(FloorBoxP.IdToBuilding(aa),GameData_Building.BuildingDataEnum.BuildResLevel)) {
				list.Add (aa);
			}
		}
		return list;
	}
}
