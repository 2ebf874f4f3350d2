/*
 * Renders one row that pairs a resource, item or building icon with an amount, and can let the
 * player tap it to move the camera to a floor box working on that resource. The int Init decodes a
 * combined id (6000 and up for items, 2000 and up for buildings, lower values for resource types).
 * The Init* methods store the re-encoded id in resType, set the icon and text, and fill in the
 * name only in play mode. ButtonClick reads actionType, canSearch, locked and fbID, which callers
 * set beforehand, and uses the press time that PointerDown records to ignore long presses.
 */
using System;
using UnityEngine;
using DataObject;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class ResTypeAndValueRowObj : MonoBehaviour {
	public Transform tranSelf;
	public Image imgBG;
	public Image imgIcon;

	public MainFont txtInfor;

	public Button btnClick;

	[Header("Setting")]
	public string fontColor = "red";
	/// <summary>
	/// Holds the combined id (6000 + item, 2000 + building, or a plain resource type); it is -1
	/// until an Init method runs.
	/// </summary>
	public int resType = -1;
	/// <summary>
	/// -1 searches every floor box for the resource; any other value limits the search to that
	/// floor box id.
	/// </summary>
	public int fbID = -1;

	[Space(5)]
	public Transform tranNameBox;
	public MainFont txtName;

	public enum ActionType{
		NULL,
		SEARCH_ITEM,
		SET_TO_STORE_BAR
	}

	[Header("State")]
	public ActionType actionType = ActionType.NULL;
	public bool locked = false;
	public bool canSearch = false;
	/// <summary>
	/// pointDown and pointDownTime let ButtonClick tell a tap from a long press that showed the
	/// message box.
	/// </summary>
	public bool pointDown = false;
	public float pointDownTime = 0f;

	public delegate void OnActionEvent ();
	/// <summary>
	/// Invoked only for SET_TO_STORE_BAR rows; it may be null, in which case the click does
	/// nothing.
	/// </summary>
	OnActionEvent CallClickFuncation;

	#region 文字處理事件(UnityInspector 方便編輯使用)

	[ContextMenu("SearchMainFont")]
	public void SearchMainFont(){
		// Takes the first MainFont found on this object or its children, which could be the name
		// label if that one is found first.
		txtInfor = transform.GetComponentInChildren<MainFont> ();
	}

	[ContextMenu("SearchNameFont")]
	public void SearchNameFont(){
		if (tranNameBox != null) {
			txtName = tranNameBox.GetComponentInChildren<MainFont> ();
		}
	}
	#endregion

	public void ButtonClick(Button _btn){
		GameManager.Instance().SetSelectedButton(_btn);

		if (_btn == btnClick) {
			// A store-bar row only runs its callback and never reaches the search logic below.
			switch (actionType) {
			case ActionType.SET_TO_STORE_BAR:
				if (CallClickFuncation != null) {
					CallClickFuncation ();
				}
				return;
			default:
				break;
			}

			//檢查是否鎖住
			if ( CanSearch() || IsLocked() ) {
				
				if (pointDown) {
					pointDown = false;
					var timePass = Time.time - pointDownTime;

					// A press at 3.0 s and a release click at 3.7 s gives 0.7 > 0.5, so the click
					// is dropped; pointDown is already cleared, so the next tap counts normally.
					if (timePass > 0.5f) {
						return;
					}
				}

				SoundController.Instance ().PlayButtonSound ();

				FloorBox _exitFB = null;

				if ( fbID != -1 ) {
					_exitFB = FloorController.Instance ().SearchResTypeWorkInFloorBox (fbID, resType); //搜尋同樓層
				} else {
					_exitFB = FloorController.Instance ().SearchResTypeWorkInFloorBox (resType, IsLocked ()); //搜尋同樓層
				}

				if (_exitFB != null) {
					MainGame2DUI mainGame2DUI = MainGame2DUI.Instance ();
					CameraMove camera = CameraMove.Instance ();
					GameManager gameM = GameManager.Instance ();

					float moveTime = 0.2f;

					// The camera state and the current selection are saved as previous before the
					// found floor box is selected.
					mainGame2DUI.HoldALL (true);

					camera.SaveCameraALLState ();

					gameM.SetPrevSelectionActiveFloorBox( gameM.selectActiveFloorBox );
					gameM.SetSelectionActiveFloorBox ( _exitFB );

					UserFloorBox theFB = StaticHelper.GetFloorBox ( _exitFB.GetID () );

					// A floor box that is not working, or one in the WORKING floor state, is
					// approached from a random side (50/50); any other state centers on the
					// building.
					if ( !theFB.getIsWorking() ) {
						if( UnityEngine.Random.Range(0, 2) == 0)
							 camera.SetMoveToBuildingLeft ( _exitFB, moveTime, true);
						else 
							camera.SetMoveToBuildingRight ( _exitFB, moveTime, true);

					} else {
						if (_exitFB.GetFloorState () == FloorBox.FloorState.WORKING) {
							if (UnityEngine.Random.Range(0, 2) == 0)
								camera.SetMoveToBuildingLeft (_exitFB, moveTime, true);
							else 
								camera.SetMoveToBuildingRight (_exitFB, moveTime, true);
						} else {
							camera.SetMoveToBuilding (_exitFB, moveTime, true);
						}
					}


					//可顯示功能支援框
					FloorBox.FloorBoxType _type = (FloorBox.FloorBoxType) GameData_Building.GetBuildingValue ( 
						_exitFB.GetBuilding().GetBuildingType (), GameData_Building.BuildingDataEnum.FloorBoxType);
					// These floor box types get no working box. The others open it 0.1 s after the
					// 0.2 s camera move, about 0.3 s after the tap.
					switch (_type) {
						case FloorBox.FloorBoxType.CASTLE:
						case FloorBox.FloorBoxType.WAR:
						case FloorBox.FloorBoxType.LUCKDROP:
						case FloorBox.FloorBoxType.BUILD:
						break;
						default:
							 LeanTween.delayedCall ( moveTime + 0.1f, () => {
							//強行捲行
									mainGame2DUI.ShowFuncationBox_WorkingBox (true);
							});
							break;
					}
				} 
				else {
					//沒有工作
				}
			}
		}
	}

	#region 長按查看說明
	public void PointerDown(){
		pointDown = true;
		pointDownTime = Time.time;

		// A missing name label or icon falls back to an empty string or a null sprite.
		MainGame2DUI.Instance().ShowTouchMsgBox(true, (txtName != null) ? txtName.GetText() : string.Empty, (imgIcon != null) ? imgIcon.sprite : null);
	}

	public void PointerUp(){
		MainGame2DUI.Instance().ShowTouchMsgBox(false, string.Empty, null);
	}

	public void PointerExit(){
		MainGame2DUI.Instance().ShowTouchMsgBox(false, string.Empty, null);
	}
	#endregion


	public void Init(int _resType, long _count, long _userCount = -1){
		// The item range is checked first so 6000 and up is not taken as a building: 6005 becomes
		// item 5 and 2012 becomes building 12. Only items use the user count to show "have/need".
		if (_resType >= 6000) {
			_resType -= 6000;
			if (_userCount > -1) {
				InitItemCount ( _resType, _count, _userCount );
			} else {
				InitItemCount ( _resType, _count );
			} 
		} else if (_resType >= 2000) {
			_resType -= 2000;
			InitBuildingCount ( _resType, _count ); 
		} else {
			if (_resType == (int)ResourceType.Time) {
				InitTime ((ResourceType)_resType, _count);

			} else if (
				_resType == (int)ResourceType.Star		||
				_resType == (int)ResourceType.Coins 	||
				_resType == (int)ResourceType.Gems 		||
				_resType == (int)ResourceType.Food		||
				_resType == (int)ResourceType.Wood		||
				_resType == (int)ResourceType.Iron		||
				_resType == (int)ResourceType.MaxPeople |
				_resType == (int)ResourceType.MaxFood   |
				_resType == (int)ResourceType.MaxWood   |
				_resType == (int)ResourceType.MaxIron   |
				_resType == (int)ResourceType.IslandExp |
				_resType == (int)ResourceType.BuildingExp
			) {
				// Passes the user count so these types can show a shortfall color; other types
				// always show a plain amount.
				InitCount ((ResourceType)_resType, _count, _userCount);			
			} else {
				InitCount ((ResourceType)_resType, _count);			
			}
		}
	}

	public void Init(ResourceType _resType, ObscuredLong _count){
		if (_resType == ResourceType.Time) {
			InitTime (_resType, _count);
		} else 
		if (
			_resType == ResourceType.Star		||
			_resType == ResourceType.Coins 	||
			_resType == ResourceType.Gems 		||
			_resType == ResourceType.Food		||
			_resType == ResourceType.Wood		||
			_resType == ResourceType.Iron		||
			_resType == ResourceType.MaxPeople  ||
			_resType == ResourceType.MaxFood  ||
			_resType == ResourceType.MaxWood  ||
			_resType == ResourceType.MaxIron  ||
			_resType == ResourceType.IslandExp ||
			_resType == ResourceType.BuildingExp
		) {
			InitCount (_resType, _count);			
		} else {
			InitCount (_resType, _count);			
		}
	}

	public void InitCountAndTime(ResourceType _resType, ObscuredLong _count, ObscuredLong _time){
		this.resType = (int)_resType;
		this.imgIcon.sprite = IconLoader.GetResourceTypeIcon ( _resType );

		// Shows "xN (duration)", with the amount and the duration formatted separately.
		txtInfor.SetText( string.Format("x{0} ({1})", FormatUtils.FormatCostNoSign( (long)_count ), MonkeyTimer.TimeFormatYYMMDDHHMMSS_Exact( (long)_time, true ) ) );



		if (Application.isPlaying) {
			InitName ( GameText.getInstance ().GetResType ((int)_resType) );
		}

		this.imgIcon.SetNativeSize ();
	}

	public void InitCount(ResourceType _resType, ObscuredLong _count, long _userCount = -1){
		this.resType = (int)_resType;
		this.imgIcon.sprite = IconLoader.GetResourceTypeIcon ( _resType );

		// Colored only when a user count is given and is below the amount: an amount of 100 with a
		// user count of 40 gives "<color=red>x100</color>" under the default fontColor.
		if (_userCount == -1 || _userCount >= (long)_count) {
			txtInfor.SetText (string.Format("x{0}" , FormatUtils.FormatCostNoSign ( (long)_count )));
		} else {
			
			txtInfor.SetText (string.Format("<color={0}>x{1}</color>" , fontColor, FormatUtils.FormatCostNoSign ( (long)_count )));
		}

		if (Application.isPlaying) {
			InitName ( GameText.getInstance ().GetResType ((int)_resType) );
		}

		this.imgIcon.SetNativeSize ();
	}

	public void InitTime(ResourceType _resType, ObscuredLong _time){
		this.resType = (int)_resType;
		this.imgIcon.sprite = IconLoader.GetResourceTypeIcon ( _resType );

		txtInfor.SetText( string.Format("{0} ", MonkeyTimer.TimeFormatYYMMDDHHMMSS_Exact( (long)_time, true ) ) );

		if (Application.isPlaying) {
			InitName ( GameText.getInstance ().GetResType ((int)_resType) );
		}

		this.imgIcon.SetNativeSize ();
	}

	public void InitItemCount(int _itemID, ObscuredLong _count){
		// Re-encodes the item id with the 6000 offset so GetResType returns the same combined id
		// that Init decoded.
		this.resType = 6000+_itemID;
		this.imgIcon.sprite = IconLoader.GetItemIcon ( (Item.ItemType)_itemID );

		txtInfor.SetText( string.Format("x{0}", FormatUtils.FormatCostNoSign( (long)_count )) );

		if (Application.isPlaying) {
			InitName ( GameText.getInstance ().GetItem (_itemID) );
		}

		this.imgIcon.SetNativeSize ();
	}

	public void InitItemCount(int _itemID, ObscuredLong _count, ObscuredLong _userCount){
		this.resType = 6000+_itemID;
		this.imgIcon.sprite = IconLoader.GetItemIcon ( (Item.ItemType)_itemID );

		// Displays "have/need": 3 of 5 colors the 3, while 5 of 5 or more shows it uncolored.
		if ((long)_userCount >= (long)_count) {
			txtInfor.SetText( string.Format("{0}/{1}", FormatUtils.FormatCostNoSign( (long)_userCount ), FormatUtils.FormatCostNoSign( (long)_count )) );
		} else {
			txtInfor.SetText( string.Format("<color={0}>{1}</color>/{2}", fontColor, FormatUtils.FormatCostNoSign( (long)_userCount ), FormatUtils.FormatCostNoSign( (long)_count ) ) );
		}


		if (Application.isPlaying) {
			InitName ( GameText.getInstance ().GetItem (_itemID) );
		}

		this.imgIcon.SetNativeSize ();
	}

	public void InitBuildingCount(int _buildingID, ObscuredLong _count){
		// Re-encodes with the 2000 offset to match the building range in the int Init.
		this.resType = 2000+_buildingID;

		this.imgIcon.sprite = IconLoader.GetBuildingIcon( (Building.BuildingType)_buildingID );

		txtInfor.SetText( string.Format("x{0}", FormatUtils.FormatCostNoSign( (long)_count )) );

		if (Application.isPlaying) {
			InitName ( GameText.getInstance ().GetBuilding (_buildingID) );
		}

		this.imgIcon.SetNativeSize ();
	}

	/// <summary>
	/// Does nothing for rows without a name label.
	/// </summary>
	public void InitName(string _name){
		if (txtName != null) {
			txtName.SetText (_name);
		}
	}

	/// <summary>
	/// Besides greying the icon, this sets the locked flag that ButtonClick and PlayAnim read.
	/// </summary>
	public void LockIcon (bool _lock){
		locked = _lock;

		if (_lock) {
			imgIcon.color = new Color (0.5f, 0.5f, 0.5f, 1f);
		} else {
			imgIcon.color = new Color (1f, 1f, 1f, 1f);
		}
	}

	public void SetBGColor(Color _color){
		imgBG.color = _color;
	}

	/// <summary>
	/// Halves only the alpha of the icon and the text, leaving their tint unchanged.
	/// </summary>
	public void HoldColor(){
		var holdAColor = imgIcon.color;
		holdAColor.a = 0.5f;
		imgIcon.color = holdAColor;

		Color color = txtInfor.GetColor ();
		color.a = 0.5f;
		txtInfor.SetColor ( color );
	}

	public void SetTxtColor(Color _color){
		txtInfor.SetColor(_color);
	}

	public void SetLockFontColor(string _fontColor){
		fontColor = _fontColor;
	}

	public void SetFloorBoxID(int _fbID){
		fbID = _fbID;
	}

	public void PlayInitAnim(){
		// Pausing first stops an earlier pulse on the same object from fighting this one; the
		// pulse goes to 1.25, then to 0.9, each over 0.25 s, then snaps back to 1.
		LeanTween.pause ( tranSelf.gameObject );

		LeanTween.scale ( tranSelf.gameObject, new Vector3(1.25f, 1.25f, 1.25f), 0.25f ).setOnComplete( ()=> {
			LeanTween.scale ( tranSelf.gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.25f ).setOnComplete( ()=> {
				tranSelf.localScale = Vector3.one;
			});
		});
	}

	public void PlayAnim(){
		// Plays a stronger 1.5 pulse, and only on rows marked locked; unlocked rows do not react.
		if (this.locked) {
			LeanTween.pause ( tranSelf.gameObject );
			LeanTween.scale ( tranSelf.gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.25f ).setOnComplete( ()=> {
				LeanTween.scale ( tranSelf.gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.25f ).setOnComplete( ()=> {
					tranSelf.localScale = Vector3.one;
				});
			});
		}
	}

	public int GetResType(){
		return resType;
	}

	public bool IsLocked(){
		return locked;
	}

	public bool CanSearch(){
		return canSearch;
	}

	public void SetCanSearch(bool _canSearch){
		canSearch = _canSearch;
	}

	public void SetType(ActionType _type){
		actionType = _type;
	}

	/// <summary>
	/// Calling this with no argument clears the callback.
	/// </summary>
	public void SetCallBackFuncation(OnActionEvent _callBack = null){
		CallClickFuncation = _callBack;
	}

	public void SetString(string _str){
		// Replaces whatever text the last Init call produced.
		txtInfor.SetText(_str);
	}
}
