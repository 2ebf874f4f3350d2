/*
 * Runs the popup that opens over a selected floor box. It has a header with the building name,
 * level, experience bar and a next-level tooltip, plus three child panels for working time,
 * mission upgrade and build. Init(FloorBox) fills the header and stores the floor box that the
 * level-up and sound calls later read. Each ShowXBox(true) call records its child in pageState,
 * ignores a quick second open of the same floor box, initializes the child with the GameManager
 * selection, and shows the root, which UpdatePosition2 places beside the floor's sit point.
 * HoldFuncationBox closes whichever child pageState names, and hiding the root resets pageState to
 * NULL.
 */
using UnityEngine;
using System;
using System.Text;
using UnityEngine.UI;

public class PopupFuncationBox : MonoBehaviour {   
        
	//Component
	public CanvasScaler canvasScaler;

	[Header("Layer")]

		public Transform tranSelf;
		public Transform tranChild;
		/// <summary>
		/// The moving, scaling body of the popup; every position and scale tween in this class
		/// targets it.
		/// </summary>
		public RectTransform tranRectChild;

		[Space(5)]
		public Transform tranWorkingTimeBox;
		public Transform tranMissionBox;
		public Transform tranBuildBox;

		[Space(5)]
		public Transform tranUpgradeBox;		
		public Transform tranEditBox;
		public Transform tranWorkingBox;

		[Space(5)]
		public Transform tranNameBox;

	[Header("UI")]

		public Button btnBG;	

		public Button btnLevelUp;

		public Button btnNameBox;
		public MainFont txtName;
		public MainFont txtLevel;
		
		[Space(5)]
		public Transform tranExpBar;
		public MainFont txtExp;
		public Image imgExpBar;

		[Space(5)]
		public Button btnNextLVBox;
		public Transform tranNextLevel;
		/// <summary>
		/// The width of this rect, scaled to screen pixels, decides how far the tooltip moves right
		/// when it opens on the left side of the screen.
		/// </summary>
		public RectTransform tectTranBtnNexlLV;
		public MainFont txtNextLevel;
         
	[Header("WorkingTimeBox")]
                     
                public WorkingTimeBox workingTimeBox;

	[Header("MissionUpGradeBox")]

                public MissionUpGradeBox missionUpGradeBox;

	[Header("UpGradeBox")]

		public MainFont txtUpGrade;
		public Button btnUpGrade;

	[Header("EditBox")]

		public MainFont txtEdit;
		public Button btnEdit;

	[Header("WorkingBox")]

		public MainFont txtWorking;
		public Button btnWorking;

	[Header("BuildBox")]

                public BuildBox2DUI buildBox;

	[Header("Setting")]
                public Vector2 popupBoxSize = new Vector2(380, 380);

        [Header("State")]
                public PageState pageState = PageState.NULL;
                public enum PageState { NULL, WorkingTimeBox, MissionBox, BuildBox }

	/// <summary>
	/// Set only by Init(FloorBox). The level-up button and the working-time sound read this field,
	/// not the GameManager selection.
	/// </summary>
	public FloorBox floorBox;
        private static Action acg;

    
	// Use this for initialization
	void Start () {
	}		

	/// <summary>
	/// Each panel button closes the open child panel before doing its own action. The background
	/// click returns early, so it plays no button sound; every other click, including level up and
	/// the tooltip toggle, plays one.
	/// </summary>
	public void ButtonClick(Button _btn)
	{
		//Set Selected Button
		GameManager.Instance().SetSelectedButton(_btn);

		//Click BG
		if(_btn == btnBG)
		{			
			HoldFuncationBox();
		
			GameManager gm = GameManager.Instance();
			//Hold to move
			if (gm.IsPrevSelectedActiveFloorBox() == true)
			{
				FloorBox fb = gm.prevSelectActiveFloorBox;
				gm.SetPrevSelectionActiveFloorBox(null);

				CameraMove.Instance().SetMoveToBuilding(fb, 0.2f, false);
			}
			else
			{
				CameraMove.Instance().SetTouchDown();
			}
			return;
		}

		//Level Up
		if(_btn == btnLevelUp)
		{
                        // Grants exactly the experience the current level requires, looked up
                        // through the building's upgrade type, so one press fills the bar for that
                        // level.
                        DataObject.UserFloorBox ufb = StaticHelper.GetFloorBox(floorBox.GetID());
                        Building.BuildingType buildingType = (Building.BuildingType)(int)ufb.getBuildingID();
                        int buildingUpGradeType = GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.UpGradeType);
                        int upGradeNeedExp = GameData_Building.GetUpgradeTypeValue(buildingUpGradeType, ufb.getLevel(), GameData_Building.UpGradeTypeDataEnum.Exp);
                        StaticHelper.addUserProfileValue_BuildingExp(floorBox.GetID(), upGradeNeedExp);

                        MainGame2DUI.Instance().HoldFuncationBox();

                        //Level Up Obje
                        MainGame2DUI.Instance().AddLevelUpObjInScreen(floorBox, -1);

                        //Snd
                        SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.BuildingLevelUp, true);
		}

                else if(_btn == btnNameBox || _btn == btnNextLVBox)
		{
			// The name box and the arrow button both toggle the same tooltip, flipping its current
			// visibility.
			ShowNextLevelBox(!tranNextLevel.gameObject.activeSelf);
		}

		//Sound
		SoundController.Instance().PlayButtonSound();

		//Up grade
		if(_btn == btnUpGrade)
		{
			HoldFuncationBox();

                        ShowMissionBox(true);
		}

		//Edit
		if(_btn == btnEdit)
		{
			HoldFuncationBox(); 

			MainGame2DUI.Instance().ShowMainBuildingBox_HadBuidlingFloor(true);
		}

		//Working
		if(_btn == btnWorking)
		{
			HoldFuncationBox();

			//Show
			ShowWorkingTimeBox(true);
		}
	}	

	/// <summary>
	/// This overload does nothing; it leaves floorBox and all the labels as they were.
	/// </summary>
	public void Init()
	{
	}

	/// <summary>
	/// Fills the header from the saved record of the given floor box and always returns true. The
	/// argument must not be null, because its ID is read at once. It ends by closing the tooltip,
	/// so every fresh popup starts without it.
	/// </summary>
	public bool Init(FloorBox _floorBox)
	{      
                //Set
                {
                        ((Transform)btnLevelUp.transform).gameObject.SetActive(GameConfig.debug);
                }
                floorBox = _floorBox;
                DataObject.UserFloorBox ufb = StaticHelper.GetFloorBox(_floorBox.GetID());

                //Level
                int floorBoxLevel = (int)ufb.getLevel();
                long floorBoxExp = ufb.getExp();

                //Name
                string buildingName = GameText.getInstance().GetBuilding((int)ufb.getBuildingID());
                buildingName = GameText.getInstance().GetStringNewLineFormat_NULL(buildingName);
                txtName.SetText(buildingName);
                
                //Level
                txtLevel.SetText(string.Format("{0}{1}", GameText.getInstance().GetOther(0), floorBoxLevel));

                //Exp
                Building.BuildingType buildingType = floorBox.GetBuilding().GetBuildingType();
                // The floor box type comes from the building table. It decides both whether
                // experience is shown and which level-effect text is built.
                FloorBox.FloorBoxType floorBoxType = (FloorBox.FloorBoxType)GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.FloorBoxType);
                bool showExpBar = true;
                switch (floorBoxType) 
                {
                        // These three types hide the experience bar and clear its text; every
                        // other type shows it.
                        case FloorBox.FloorBoxType.RUBBLISH: showExpBar = false; break;
                        case FloorBox.FloorBoxType.CASTLE: showExpBar = false; break;
                        case FloorBox.FloorBoxType.LUCKDROP: showExpBar = false; break;
                }
                
                //ShowExpBar
                if (showExpBar == true)
                {                        
                        tranExpBar.gameObject.SetActive(true);
                        int buildingUpGradeType = GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.UpGradeType);
                        int upGradeNeedExp = GameData_Building.GetUpgradeTypeValue(buildingUpGradeType, floorBoxLevel, GameData_Building.UpGradeTypeDataEnum.Exp);
                        txtExp.SetText(string.Format("{0}/{1}", floorBoxExp, upGradeNeedExp));
                        // The fill is current experience over required experience. For example, 30
                        // of 120 shows "30/120" and fills a quarter of the bar.
                        imgExpBar.fillAmount = (floorBoxExp * 1.0f) / (upGradeNeedExp * 1.0f);
                }
                else
                {
                        tranExpBar.gameObject.SetActive(false);
                        txtExp.SetText(string.Empty);
                        imgExpBar.fillAmount = 0;
                }
                

                //Next Level Info
                StringBuilder nowLVInfoSB = new StringBuilder(string.Empty);

                //Now Level
                nowLVInfoSB.Append(string.Format("{0} {1}", GameText.getInstance().GetOther(3), floorBoxLevel));
                // CR/LF line break; the separator before the next-level block uses the same pair.
                nowLVInfoSB.Append("\r\n");

                //Level Effect
                switch (floorBoxType)
                {
                        // Main buildings list a resource bonus for the level; every other type
                        // lists a time reduction percentage.
                        case FloorBox.FloorBoxType.MAIN:
                        {                                
                                nowLVInfoSB.Append(string.Format("{0} +{1}", GameText.getInstance().GetOther(17), GameData_Building.GetResCountByLevel(floorBoxLevel)));
                        }
                        break;

                        default:
                        {
                                nowLVInfoSB.Append(string.Format("{0} -{1:0}%", GameText.getInstance().GetOther(5), GameData_Building.GetSubTimeValueByLevel(floorBoxLevel)));
                        }
                        break;
                }
                
                //Next Level Info
                if (floorBoxLevel < 10)
                {
                        int nextLevel = Mathf.Min(10, floorBoxLevel + 1);
                        StringBuilder nextLVInfoSB = new StringBuilder(string.Empty);

                        //Next Level
                        nextLVInfoSB.Append(string.Format("{0}<color=yellow>{1} {2}</color>", string.Empty, GameText.getInstance().GetOther(4), nextLevel));
                        nextLVInfoSB.Append("\r\n");

                        //Next Level Effect
                        switch (floorBoxType)
                        {
                                case FloorBox.FloorBoxType.MAIN:
                                {                                        
                                        nextLVInfoSB.Append(string.Format("<color=yellow>{0} +{1}</color>", GameText.getInstance().GetOther(17), GameData_Building.GetResCountByLevel(nextLevel)));
                                }
                                break;

                                default:
                                {
                                        nextLVInfoSB.Append(string.Format("<color=yellow>{0} -{1:0}%</color>", GameText.getInstance().GetOther(5), GameData_Building.GetSubTimeValueByLevel(nextLevel)));
                                }
                                break;
                        }
                        
                        //Set Next Level Info                        
                        nowLVInfoSB.Append("\r\n");
                        // Current block, a line break, then the yellow next-level block.
                        txtNextLevel.SetText(nowLVInfoSB.ToString() + nextLVInfoSB.ToString());
                }
                else
                {
                        //Max Level
                        txtNextLevel.SetText(nowLVInfoSB.ToString());
                }                
                                
                ShowNextLevelBox(false);

                return true;
        }

        public void ShowNextLevelBox()
        {
                ShowNextLevelBox(true);
        }

        public void HoldNextLevelBox()
        {
                ShowNextLevelBox(false);
        }

        /// <summary>
        /// Places the tooltip at the current pointer position, so it appears where the player
        /// tapped, then plays a short grow-in animation.
        /// </summary>
        public void ShowNextLevelBox(bool _show)
        {
                tranNextLevel.gameObject.SetActive(_show);

                if (_show == true)
                {
                #region Position
                        Vector3 pos = Input.mousePosition;
                        // Maps screen pixels to canvas units with the origin at the screen center.
                        // With a 1280-wide reference and a 1920-pixel screen, x = 1440 becomes
                        // 1440/1920*1280 - 640 = 320.
                        float xCanvas = (pos.x / Screen.width) * canvasScaler.referenceResolution.x - (canvasScaler.referenceResolution.x / 2);
                        float yCanvas = (pos.y / Screen.height) * canvasScaler.referenceResolution.y - (canvasScaler.referenceResolution.y / 2);

                        // Anywhere right of -200 canvas units, the tooltip shifts left by one
                        // finger width. Further left, it shifts right by the button's width plus
                        // one finger width.
                        if (xCanvas >= (- 200))
                        {
                                pos.x -= GameData_Default.FINGER_SIZE_WIDTH;
                        }
                        else
                        {
                                // The button width is in reference units, so it is scaled by
                                // screen width over reference width before being added to the
                                // pixel position.
                                pos.x += (tectTranBtnNexlLV.sizeDelta.x * (Screen.width / canvasScaler.referenceResolution.x)) + GameData_Default.FINGER_SIZE_WIDTH;
                        }

                        pos.z = 0;
                        tranNextLevel.position = pos;
                        #endregion Position

                        //Animation
                        {
                                // Running tweens are cancelled first, so repeated toggles restart
                                // from 0.9 scale instead of stacking.
                                LeanTween.pause(tranNextLevel.gameObject);
                                LeanTween.cancel(tranNextLevel.gameObject);

                                tranNextLevel.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                                LeanTween.scale(tranNextLevel.gameObject, new Vector3(1, 1, 1), 0.1f);
                        }
                }
        }
        
	/// <summary>
	/// Showing positions the body with UpdatePosition2 before the pulse animation, so callers must
	/// set pageState first. Hiding resets pageState, stops the map sound and deactivates the root;
	/// the child panels are not touched here.
	/// </summary>
	public void ShowFuncationBox(bool _show) {
		if (_show)
		{
			//Show
			tranSelf.gameObject.SetActive(true);			

			//Reset
			UpdatePosition2();

			//Animation
			PlayShowNameBoxAnim();
		} else {
                        //Set
                        {
                                // Reset before the root hides, so the next show starts with no
                                // page recorded.
                                pageState = PageState.NULL;
                        }

                        SoundController.Instance().StopMapSound();
                        tranSelf.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Deactivates the root only. Unlike ShowFuncationBox(false), it leaves pageState and the map
	/// sound as they are.
	/// </summary>
	public void Hold() {      
                tranSelf.gameObject.SetActive(false);
	}

        /// <summary>
        /// Closes only the child recorded in pageState; NULL does nothing. Each child close also
        /// hides the root through ShowFuncationBox(false).
        /// </summary>
        public void HoldFuncationBox()
        {
                switch (pageState)
                {                        
                        case PageState.NULL: break;

                        //Hold Child
                        case PageState.WorkingTimeBox:
                        {
                                ShowWorkingTimeBox(false);
                        }
                        break;

                        case PageState.MissionBox:
                        {
                                ShowMissionBox(false);
                        }
                        break;
                        case PageState.BuildBox:
                        {
                                ShowBuildBox(false);
                        }
                        break;
                }
        }

        /// <summary>
        /// Checks each child's own transform instead of pageState, so it closes every visible child
        /// whatever pageState says.
        /// </summary>
        public void HoldAllFuncationBox()
        {
                if (tranWorkingTimeBox.gameObject.activeSelf == true)
                {
                        ShowWorkingTimeBox(false);
                }                
                if (tranMissionBox.gameObject.activeSelf == true)
                {
                        ShowMissionBox(false);
                }                
                if (tranBuildBox.gameObject.activeSelf == true)
                {
                        ShowBuildBox(false);
                }
        }

        public void CallHoldFuncationBox()
        {
                // Acts only while the root is visible.
                if (IsShow() == true) { HoldAllFuncationBox(); }
        }

        public void SetDefaultPosition()
        {
                tranRectChild.anchoredPosition3D = Vector3.zero;
        }

        /// <summary>
        /// Places the body exactly over the sit point of the selected floor box's floor, using the
        /// same screen-to-canvas mapping as the tooltip.
        /// </summary>
        public void UpdatePosition()
        {
                Vector3 sitObjPos = Camera.main.WorldToScreenPoint(GameManager.Instance().GetSelectionActiveFloorBox().GetFloor().GetSitPoint().position);
                float xCanvas = (sitObjPos.x / Screen.width) * canvasScaler.referenceResolution.x - (canvasScaler.referenceResolution.x / 2);
                float yCanvas = (sitObjPos.y / Screen.height) * canvasScaler.referenceResolution.y - (canvasScaler.referenceResolution.y / 2);
                tranRectChild.anchoredPosition3D = new Vector3(xCanvas, yCanvas, 0);
        }

        /// <summary>
        /// Puts the body beside the sit point rather than over it: 400 units toward the screen
        /// center horizontally, 50 toward the center vertically, then clamped. For example, x = 320
        /// becomes -80 and stays; x = -100 becomes 300 and is kept at the 300 limit; y = 200
        /// becomes 150 and is clamped to 40.
        /// </summary>
        public void UpdatePosition2()
        {
                Vector3 sitObjPos = Camera.main.WorldToScreenPoint(GameManager.Instance().GetSelectionActiveFloorBox().GetFloor().GetSitPoint().position);
                float xCanvas = (sitObjPos.x / Screen.width) * canvasScaler.referenceResolution.x - (canvasScaler.referenceResolution.x / 2);
                float yCanvas = (sitObjPos.y / Screen.height) * canvasScaler.referenceResolution.y - (canvasScaler.referenceResolution.y / 2);

                Vector3 posArrawFinish =new Vector3(xCanvas, yCanvas, 0);
                
                if (xCanvas >= 0)
	        {
                        xCanvas = xCanvas - 400f;
                }
                else
                {
                        xCanvas = xCanvas + 400f;
                }

                if(xCanvas > 300.0f)
	        {
                        xCanvas = 300.0f;
                }
                else if(xCanvas < -300.0f)
	        {
                        xCanvas = -300.0f;
                }

                if (yCanvas > 0)
                {
                        yCanvas = yCanvas - 50f;
                }
                else
                {
                        yCanvas = yCanvas + 50f;
                }
                // The mission box may only sit between 30 and 40 vertically; the other pages allow
                // -65 to 40.
                if (pageState == PageState.MissionBox)
                {
                         if(yCanvas > 40.0f)
                         {
                                yCanvas = 40.0f;
                         }
                         else if(yCanvas < 30.0f)
                         {
                                yCanvas = 30.0f;
                         }
                }
                else
                {
                         if(yCanvas > 40.0f)
                         {
                                yCanvas = 40.0f;
                         }
                         else if(yCanvas < -65.0f)
                         {
                                yCanvas = -65.0f;
                         }
                }
                Vector3 posArrawFinish2 =new Vector3(xCanvas, yCanvas, 0);
                tranRectChild.anchoredPosition3D = new Vector3(xCanvas, yCanvas, 0);
        }

        /// <summary>
        /// Opening sets pageState first and may then stop early. A repeat open on the same floor
        /// box within 0.5 seconds of the panel's last Show is ignored, and a floor box whose work
        /// is already finished is initialized but not shown. Closing stops the panel's timer. Both
        /// directions then toggle the root and the panel.
        /// </summary>
        public void ShowWorkingTimeBox(bool _show, bool _checkDoubleClick = true)
        {
                if (_show)
                {
                        //Set
                        {
                                pageState = PageState.WorkingTimeBox;
                        }

                        FloorBox fb = GameManager.Instance().GetSelectionActiveFloorBox();

                        //Double Click
                        if (_checkDoubleClick == true)
                        {
                                if (workingTimeBox.IsSameFloorBox(fb) == true)
                                {
                                        if (Time.time - workingTimeBox.GetActiveTime() <= 0.5f)
                                        {
                                                //Double Click more faster than 0.5f sec, look as dualClick
                                                {
                                                        return;
                                                }
                                        }
                                }
                        }

                        //Init
                        {
                                workingTimeBox.Init(fb);
                        }
                
                        //Finish Work
                        {
                                // When the work is finished, the popup stays closed while
                                // pageState is left at WorkingTimeBox.
                                if(workingTimeBox.IsFinishWork() == true)
                                {
                                        return;
                                }
                        }                                             

                        //Animation
                        {
                                PlayShowWorkingTimeBoxAnim();
                        }
                                
                        //Sound
                        {
                                // Uses the floorBox field set by Init(FloorBox), not the selection
                                // read above, so Init must have run for the same box.
                                SoundController.Instance().PlayMapSound(floorBox.GetBuilding().GetAudioClip());
                        }
                }
                else
                {
                        // Stop Watch if IsRunning
                        {
                                // Stopped before the root hides, so the timer does not keep
                                // updating a hidden panel.
                                workingTimeBox.StopWorkTimer();
                        }
                }

                //Main
                ShowFuncationBox(_show);

                //Box
                workingTimeBox.Show(_show);

                //State                
                if (_show == true) { workingTimeBox.PlayUIAnimation(); }                
        }

        /// <summary>
        /// Same flow as ShowWorkingTimeBox, without the finished-work exit or the map sound.
        /// Closing stops the mission countdown.
        /// </summary>
        public void ShowMissionBox(bool _show, bool _checkDoubleClick = true)
        {
                if (_show)
                {                        
                        //Set
                        {
                                pageState = PageState.MissionBox;
                        }

                        FloorBox fb = GameManager.Instance().GetSelectionActiveFloorBox();

                        //Double Click
                        if (_checkDoubleClick == true)
                        {
                                if (missionUpGradeBox.IsSameFloorBox(fb) == true)
                                {
                                        if (Time.time - missionUpGradeBox.GetActiveTime() <= 0.5f)
                                        {
                                                //Double Click more faster than 0.5f sec, look as dualClick
                                                {
                                                        return;
                                                }
                                        }
                                }
                        }

                        //Init
                        {
                                missionUpGradeBox.Init(fb);
                        }

                        //Animation
                        {
                                PlayShowMissionBoxAnim();
                        }
                }
                else
                {
			// Stop Watch if IsRunning
                        {
				missionUpGradeBox.StopNewMissionTimer();
			}
		}		
                
                //Main
                ShowFuncationBox(_show);

                //Box
                missionUpGradeBox.Show(_show);

                //State                
                if (_show == true) { missionUpGradeBox.PlayUIAnimation(); }                
        }

        /// <summary>
        /// Same flow again, with the build sound on opening and no PlayUIAnimation. Closing stops
        /// the build coroutine, so it cannot close the popup on its own later.
        /// </summary>
        public void ShowBuildBox(bool _show, bool _checkDoubleClick = true)
        {
                if (_show)
                {
                        //Set
                        {
                                pageState = PageState.BuildBox;
                        }

                        FloorBox fb = GameManager.Instance().GetSelectionActiveFloorBox();

                        //Double Click
                        if (_checkDoubleClick == true)
                        {
                                if (buildBox.IsSameFloorBox(fb) == true)
                                {
                                        if (Time.time - buildBox.GetActiveTime() <= 0.5f)
                                        {
                                                //Double Click more faster than 0.5f sec, look as dualClick
                        {
                                                        return;
                                                }
                                        }
                                }
                        }

                        //Init
                        {
                                buildBox.Init(fb);
                        }

                        //Animation
                        {
                                PlayShowBuildBoxAnim();
                        }

                        //Sound
                        {
                                SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.Build, true);
                        }
                }
                else
                {
			// Stop Watch if IsRunning
                        {
                                buildBox.StopWorkTimer();
			}
		}		
                
                //Main
                ShowFuncationBox(_show);

                //Box
                buildBox.Show(_show);
        }

	/// <summary>
	/// These three toggle their sub boxes directly; their animation hooks are empty and pageState
	/// does not change.
	/// </summary>
	public void ShowUpGradeBox(bool _show) {
		if(_show)
		{
			PlayShowSubUpGradeBoxAnim();
		}
		tranUpgradeBox.gameObject.SetActive(_show);
	}
	
	public void ShowEditBox(bool _show) {
		if(_show)
		{
			PlayShowSubEditBoxAnim();
		}
		tranEditBox.gameObject.SetActive(_show);
	}
	
	public void ShowWorkingBox(bool _show) {
		if(_show)
		{
			PlayShowSubWorkingBoxAnim();
		}
		tranWorkingBox.gameObject.SetActive(_show);
	}

        /// <summary>
        /// Forwards a resource change to the panel named by pageState; the build page and NULL
        /// ignore it.
        /// </summary>
        public void UpdateBuildingUIValue(int _resType)
        {
                switch (pageState)
                {                        
                        case PageState.MissionBox:
                        {
                                GetMissionUpGradeBox().UpdateUIValue(_resType);
                        }
                        break;

                        case PageState.WorkingTimeBox:
                        {
                                GetWorkingTimeBox().UpdateUIValue(_resType);
                        }
                        break;
                }
        }

        /// <summary>
        /// Jumps the body to _from, then tweens x and y to _to separately over 0.2 seconds. Earlier
        /// tweens are cancelled first so they do not fight over the position.
        /// </summary>
        public void PlayBGBoxAnimation(Vector3 _from, Vector3 _to)
        {
                LeanTween.pause(tranRectChild.gameObject);
                LeanTween.cancel(tranRectChild.gameObject);

                tranRectChild.anchoredPosition3D = _from;
                LeanTween.moveX(tranRectChild, _to.x, 0.2f);
                LeanTween.moveY(tranRectChild, _to.y, 0.2f);
                return;
        }

	/// <summary>
	/// Two-stage pop: scale 0 to 0.1 in 0.1 seconds, snap to 0.95, ease to 1 over 0.2 seconds, then
	/// force exactly 1.
	/// </summary>
	public void PlayShowAnimation() {
		LeanTween.pause(tranRectChild.gameObject);
		LeanTween.cancel(tranRectChild.gameObject);

		tranRectChild.localScale = new Vector3(0, 0, 0);
                LeanTween.scale(tranRectChild.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 0.1f).setOnComplete(() =>
                {
			tranRectChild.localScale = new Vector3(0.95f, 0.95f, 0.95f);
                        LeanTween.scale(tranRectChild.gameObject, new Vector3(1, 1, 1), 0.2f).setOnComplete(() =>
                        {
				tranRectChild.localScale = new Vector3(1, 1, 1);
                        });
                });
	}

	/// <summary>
	/// Pulses out to 1.1 and back to 1; it hides nothing.
	/// </summary>
	public void PlayHoldAnimation() {
		LeanTween.pause(tranRectChild.gameObject);
		LeanTween.cancel(tranRectChild.gameObject);

		tranRectChild.localScale = new Vector3(1, 1, 1);
                LeanTween.scale(tranRectChild.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() =>
                {
                        LeanTween.scale(tranRectChild.gameObject, new Vector3(1, 1, 1), 0.2f).setOnComplete(() =>
                        {
		                });
                });
	}

        public void PlayShowWorkingTimeBoxAnim()
        {
        }

        public void PlayShowMissionBoxAnim()
        {
        }

        public void PlayShowBuildBoxAnim()
        {
        }

        public void PlayShowSubUpGradeBoxAnim()
	{
	}
	
	public void PlayShowSubEditBoxAnim()
	{
	}
	
	public void PlayShowSubWorkingBoxAnim()
	{
	}
	
	/// <summary>
	/// Unlike the other animations, it does not cancel running tweens before pulsing to 1.05 and
	/// back.
	/// </summary>
	public void PlayShowNameBoxAnim() {
		tranRectChild.transform.localScale = new Vector3(1, 1, 1);
                LeanTween.scale(tranRectChild.gameObject, new Vector3(1.05f, 1.05f, 1.05f), 0.2f).setOnComplete(() => 
		{
                        LeanTween.scale(tranRectChild.gameObject, new Vector3(1, 1, 1), 0.1f).setOnComplete(() =>
			{
				tranRectChild.transform.localScale = new Vector3(1, 1, 1);
			});
		});
	}
	
	/// <summary>
	/// A quick 0.05-second pulse, after which Hold deactivates the root; pageState and the sound
	/// are left as they are.
	/// </summary>
	public void PlayHoldNameBoxAnim() {
		LeanTween.pause(tranRectChild.gameObject);
		LeanTween.cancel(tranRectChild.gameObject);

                tranRectChild.transform.localScale = new Vector3(1, 1, 1);
                LeanTween.scale(tranRectChild.gameObject, new Vector3(1.05f, 1.05f, 1.05f), 0.05f).setOnComplete(() =>
                {
                        LeanTween.scale(tranRectChild.gameObject, new Vector3(1, 1, 1), 0.05f).setOnComplete(() =>
                        {
				Hold();
			});
                });
	}
	
	public void PlayClickNameBoxAnim() {
	}
	
	public void PlayClickMissionBoxAnim() {
	}
	
	//GET SET      
        public bool IsShow()
        {
                return tranSelf.gameObject.activeSelf;
        }

        /// <summary>
        /// Reports the child's own visibility, which can differ from pageState.
        /// </summary>
        public bool IsShowBuildBox()
        {
                return GetBuildBox().IsShow();
        }

        public bool IsShowWorkingBox()
        {
                return GetWorkingTimeBox().IsShow();
        }

        public bool IsShowMissionUpGradeBox()
        {
                return GetMissionUpGradeBox().IsShow();
        }

        public WorkingTimeBox GetWorkingTimeBox()
        {
                return workingTimeBox;
        }

        public MissionUpGradeBox GetMissionUpGradeBox()
        {
                return missionUpGradeBox;
        }

        public BuildBox2DUI GetBuildBox()
        {
                return buildBox;
        }
}
