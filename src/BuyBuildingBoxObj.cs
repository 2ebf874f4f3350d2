/*
 * Drives one purchasable building card in a shop list. Init copies a SellListData row into the
 * card, and InitBoxUI then fills in the name, a fitted icon, up to four price slots, the count and
 * resource locks, and the bonus icons, all looked up in GameData_Building. InitLocker works out
 * the lock state and passes it to Lock, which disables the buy button and dims the prices.
 * ClickButton ignores taps while the resource-lock panel is showing. The info popup is rebuilt
 * from building data each time it opens and is hidden again by a five-second coroutine, a second
 * tap or a full re-init.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DataObject;

using System.Collections;

using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class BuyBuildingBoxObj : MonoBehaviour {

	//--------------------------- UI

	[Header("Layer")]
	public Transform tranSelf;

	[Header("UI")]
	public Image imgBG;
	public Image imgBuilding;
	public Image imgNew;

	public MainFont txtName;
	public MainFont txtMaxCount;

	public Transform imgMask; 
	public Transform tranNewBuilding;


	[Header("ReqValue")]
	public Transform tranCoinVal1;
	public Image imgCoin1;
	public MainFont txtCount1;

	/// <summary>
	/// These three lists are indexed together by slot number, and InitBuildingSellValue always
	/// addresses slots 0 to 3, so each list needs at least four entries wired in the inspector.
	/// </summary>
	public List<Transform> tranCoinVals;
	public List<Image> imgCoins;
	public List<MainFont> txtCounts;

	[Space(10)]
	public Transform tranItemIcon; //有物件
	public Transform tranActorIcon; //加人
	public MainFont txtActorCount;
	public Transform tranStorageIcon; //加倉
	public MainFont txtStorageCount;


	[Space(10)]
	public Transform tranCivil;
	public MainFont txtCivilCount;

	public Transform tranDefence;
	public MainFont txtDefenceCount;


	[Space(10)]
	public List<Sprite> bgSprite;

	[Space(10)]
	public Button btnBuy; //買蓋
	public Button btnInfor;//查看建築功能


	[Space(10)]
	public Transform tranLock;
	public Image imgLockResType;
	public MainFont txtLockResCount;


	[Header("BuildingIcon")]
	public RectTransform tranMask;
	public RectTransform tranBuilding;


	[Header("Infor")]
	public ObscuredInt boxID = -1;
	public Building.BuildingType buildingType;
	public int count;
	public SellListData sellData;
	public ResourceType coinType = ResourceType.Coins;


	[Header("State")]
	public bool locked = false;
	/// <summary>
	/// Rebuilt on every InitBuildingSellValue; it holds the resource type of each visible price
	/// slot in slot order, not the amounts, and a type appears twice if two slots share it.
	/// </summary>
	public List<int> sellValues;
	/// <summary>
	/// lockCount is set when the owned count reaches the level-based cap and lockBuilding when a
	/// required resource is short; only lockCount shows imgMask and only lockBuilding shows
	/// tranLock.
	/// </summary>
	public bool lockCount = false;
	public bool lockBuilding = false;


	[Header("ItemBox")]
	public Transform tranInforBox;
	public Transform tranItemBox;
	public MainFont txtItem;

	public Button btnInforBox;

	public GameObject itemRowObj;
	public List<ResTypeAndValueRowObj> items;

	/// <summary>
	/// Padding added to the mask size before the icon is fitted into it; negative values shrink the
	/// usable area.
	/// </summary>
	public float spaceX = -10f;
	public float spaceY = -20f;

	/// <summary>
	/// Handle of the running auto-hide coroutine so HoldInforBox can stop it; null when none is
	/// running.
	/// </summary>
	IEnumerator ienumHoldInforBox;

	/// <param name="_btn">按鈕</param>

	public void ClickButton (Button _btn){
		if (IsShowLockIcon ()) {
			return;
		}

		SoundController.Instance().PlayButtonSound();
		GameManager.Instance().SetSelectedButton(_btn);

		if (_btn == btnInfor) {
			ShowInforBox ();
		} 
		else if (_btn == btnInforBox) {
			HoldInforBox ();
		} 
	}

	/// <summary>
	/// Must run before InitBoxUI, since every later step reads buildingType and sellData; the sell
	/// count is truncated to int.
	/// </summary>
	public void Init(SellListData _sellData){
		boxID = _sellData.id;
		buildingType = _sellData.GetBuildingType();

		sellData = _sellData;
		coinType = _sellData.resType;

		count = (int)_sellData.count;

		InitBoxUI (true);
	}
		
	/// <summary>
	/// With _initALL false, only the prices and locks are recomputed, for example after the
	/// player's resources change; the icon, the bonus icons and any open popup are left as they
	/// are.
	/// </summary>
	public void InitBoxUI(bool _initALL){
		if (_initALL) {
			InitBuildingTexture ();
			InitBuildingSellValue ();
			InitLocker ();
			InitOtherIcon ();
			// Closes a popup that may still be open from the building this card showed before.
			HoldInforBox ();
		} else {
			InitBuildingSellValue ();
			InitLocker ();
		}
	}

	public void InitBuildingTexture(){
		string name = GameText.getInstance().GetBuilding((int)buildingType);
		name = GameText.getInstance().GetStringNewLineFormat(name);
		txtName.SetText(name);


		imgBuilding.sprite = IconLoader.GetBuildingIcon( buildingType );
		imgBuilding.SetNativeSize ();


		//調整icon大至
		if (tranMask != null) {			
			// The icon is scaled uniformly by the smaller ratio so it fits both ways: a 200x150
			// mask with the default padding and a 100x100 icon gives 190/100 = 1.9 and 130/100 =
			// 1.3, so the scale is 1.3.
			float tranSpaceX = (tranMask.sizeDelta.x + spaceX) / tranBuilding.sizeDelta.x;
			float tranSpaceY = (tranMask.sizeDelta.y + spaceY) / tranBuilding.sizeDelta.y;
			float tranSpace = (tranSpaceX < tranSpaceY) ? tranSpaceX : tranSpaceY;
			tranBuilding.localScale = new Vector3 (tranSpace, tranSpace, tranSpace);
		}
			
	} 

	IEnumerator IEnumLoadImage(Building.BuildingType _buildingType) {
		yield return new WaitForEndOfFrame();

		imgBuilding.sprite = IconLoader.GetBuildingIcon( _buildingType );
		imgBuilding.SetNativeSize ();
	}

	public void InitBuildingSellValue(){
		sellValues = new List<int>();
		// Four fixed slots; a slot whose type is -1 is hidden and adds nothing to sellValues.
		InitSellValue (0, (int)sellData.resType1, (int)sellData.count1);
		InitSellValue (1, (int)sellData.resType2, (int)sellData.count2);
		InitSellValue (2, (int)sellData.resType3, (int)sellData.count3);
		InitSellValue (3, (int)sellData.resType4, (int)sellData.count4);
	}
		
	public void InitLocker(){
		//建造數量等級控制
		lockCount = false;
		// The data maximum only decides whether a cap applies at all (above 0); the real cap is
		// replaced below by the sum of level rewards.
		int maxCount = GameData_Building.GetBuildingValue ( buildingType, GameData_Building.BuildingDataEnum.BuildMaxCount ); 
		if (maxCount > 0) {
			int userCount = StaticHelper.GetCountOfBuilding ( buildingType ); 
			//檢查島嶼等級
			int floorLevel = StaticHelper.GetIslandLevel ();

			int addState = 0;

			// Reads three level/value pairs at enum values 0/1, 2/3 and 4/5. With island level 5
			// and pairs (1,1), (3,1), (7,2), the first two are reached and the cap is 2.
			for (int i = 0; i <= 4; i += 2) {
				
				int _res_level = GameData_Building.GetBuildingResLevelCountValue ( buildingType, ( GameData_Building.BuildingResLevelCountDataEnum ) i );
				int _res_val = GameData_Building.GetBuildingResLevelCountValue ( buildingType, ( GameData_Building.BuildingResLevelCountDataEnum ) (i+1) );

				// A level of -1 marks an unused pair, which is skipped.
				if (_res_level == -1) {
					continue;
				}

				if (floorLevel >= _res_level) {
					addState += _res_val;
				}
			}
			maxCount = addState;

			// If no level has been reached the cap is 0, so even an owned count of 0 satisfies the
			// check and the card locks.
			lockCount = (userCount >= maxCount);
			txtMaxCount.SetText (string.Format (lockCount ? "<color=red>{0}</color>/{1}" : "{0}/{1}", userCount, maxCount));

			txtMaxCount.gameObject.SetActive(true);
		} else {
			txtMaxCount.gameObject.SetActive(false);
		}
			

		//建造資源限制
		lockBuilding = false;
		int reqType = GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.BuildResType );
		int reqValue = GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.BuildResCount);
		tranLock.gameObject.SetActive(false);

		// A requirement type of -1 means no extra resource is needed, so lockBuilding stays false.
		if (reqType != -1) {
			lockBuilding = !StaticHelper.IsRescoureTypeCountMoreThat ( reqType, reqValue );

			if (lockBuilding) {
				tranLock.gameObject.SetActive(true);
				imgLockResType.sprite = IconLoader.GetResourceTypeIcon_Lock( (ResourceType)reqType);
				imgLockResType.SetNativeSize ();
				txtLockResCount.SetText(string.Format("x{0}", reqValue));
			}
		}

			
		// Called after InitBuildingSellValue, so the half alpha set here overrides the fully
		// opaque colors that InitSellValue just assigned.
		Lock (lockCount || lockBuilding);

		//隔離鎖定效果
		if (imgMask != null) {
			imgMask.gameObject.SetActive (lockCount);
		}
	}

	public void InitOtherIcon(){
		//新造建築
		int createDay = GameData_Building.GetBuildingValue (buildingType, GameData_Building.BuildingDataEnum.CreateDay);
		// The new badge shows only while the value MonkeyTimer returns for the data's CreateDay is
		// at most 10.
		if (MonkeyTimer.SubTimeYMD (createDay) <= 10) {
			imgNew.gameObject.SetActive (true);
		} else {
			imgNew.gameObject.SetActive (false);
		}

		//有甚麼效果出來

		FloorBox.FloorBoxType type = (FloorBox.FloorBoxType) GameData_Building.GetBuildingValue (buildingType, GameData_Building.BuildingDataEnum.FloorBoxType);

		// Everything is hidden first so a reused card does not keep icons left over from its
		// previous building.
		tranItemIcon.gameObject.SetActive (false);
		tranActorIcon.gameObject.SetActive (false);
		tranStorageIcon.gameObject.SetActive (false);
		tranCivil.gameObject.SetActive (false);
		tranDefence.gameObject.SetActive (false);

		int maxCount = GameData_Building.GetBuildingValue ( buildingType, GameData_Building.BuildingDataEnum.BuildMaxCount ); 
		switch (type) {
		case FloorBox.FloorBoxType.MAIN:

			int useActorCount = StaticHelper.GetCountOfActorBuildIn (buildingType);
			// The actor capacity is the cap times the per-building AddActor value. With a cap of 3
			// and AddActor 2 the capacity is 6, and the icon shows while fewer than 6 actors are
			// inside; with no cap (<= 0) it always shows.
			int canAddActor = maxCount * GameData_Building.GetBuildingValue ( buildingType, GameData_Building.BuildingDataEnum.AddActor );

			if (maxCount <= 0 || (maxCount > 0 && useActorCount < canAddActor) ) {
				tranActorIcon.gameObject.SetActive (true);
				int addActorCount = GameData_Building.GetBuildingValue ( buildingType, GameData_Building.BuildingDataEnum.AddActor );
				txtActorCount.SetText ( string.Format ("+{0}", addActorCount) );
			} else {
				tranActorIcon.gameObject.SetActive (false);
			}

			break;
		default:
			tranItemIcon.gameObject.SetActive (true);
			break;
		}


		int addStoreVal = GameData_Building.GetBuildingValue ( buildingType, GameData_Building.BuildingDataEnum.StoreVal );
		if (addStoreVal > 0) {
			tranStorageIcon.gameObject.SetActive (true);
			txtStorageCount.SetText ( string.Format ("+{0}", addStoreVal) );
		}

		int addCivilVal = GameData_Building.GetBuildingValue ( buildingType, GameData_Building.BuildingDataEnum.CivilVal );
		if (addCivilVal > 0) {
			tranCivil.gameObject.SetActive (true);
			txtCivilCount.SetText ( string.Format ("+{0}", addCivilVal) );
		}

		int addDefenceVal = GameData_Building.GetBuildingValue ( buildingType, GameData_Building.BuildingDataEnum.DefenceVal );
		if (addDefenceVal > 0) {
			tranDefence.gameObject.SetActive (true);
			txtDefenceCount.SetText ( string.Format ("+{0}", addDefenceVal) );
		}
			
		imgBG.sprite = IconLoader.GetBuildingBG (type);
	}


	//----------------------------------------
	public void InitSellValue(int _index, int _reqType, int _count){

		if ( _reqType != -1 ) {
			tranCoinVals[_index].gameObject.SetActive(true);
			imgCoins[_index].sprite = IconLoader.GetResourceTypeIcon ( _reqType );
			imgCoins[_index].SetNativeSize ();
			txtCounts[_index].SetText( string.Format("x{0}", FormatUtils.FormatPickCoin(_count) ) );

			if (StaticHelper.IsRescoureTypeCountMoreThat(_reqType, _count)) {
				txtCounts [_index].SetColor (new Color (96f / 255f, 56f / 255f, 19f/255f));
			} else {
				txtCounts [_index].SetColor (Color.red);
			}

			sellValues.Add (_reqType);
		} else {
			tranCoinVals[_index].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Old rows are destroyed and the list replaced on every open. Rows come from five type/count
	/// pairs at enum values 22/23 through 30/31, and pairs with type -1 are skipped by AddItemRow.
	/// </summary>
	public void InitInforBox(){
		//先清除

		if (items != null) {
			for (int i = 0; i < items.Count; i++) {
				Destroy (items [i].gameObject);
			}
		}

		items = new List<ResTypeAndValueRowObj> ();

		int index_Start = 22;

		for (int i = index_Start; i <= 30; i+=2) {

			int resType = GameData_Building.GetBuildingValue ( buildingType, (GameData_Building.BuildingDataEnum)i );
			int count = GameData_Building.GetBuildingValue ( buildingType, (GameData_Building.BuildingDataEnum)(i+1) );

			AddItemRow (resType, count);
		}

	}

	public void AddItemRow(int _resType, int _count){
		if (_resType == -1) {
			return;
		}

		// Each row is parented under tranItemBox with its local position, rotation and scale
		// reset, so the container's layout decides where it goes.
		GameObject item0 = Instantiate (itemRowObj, Vector3.zero, Quaternion.identity) as GameObject;  
		item0.transform.name = string.Format("{0}","_Row");
		item0.transform.SetParent (tranItemBox);
		item0.transform.localPosition = Vector3.zero;
		item0.transform.localEulerAngles = Vector3.zero;
		item0.transform.localScale = Vector3.one;
		item0.SetActive (true);
		ResTypeAndValueRowObj row = item0.GetComponent<ResTypeAndValueRowObj> ();

		// A user count of -1 makes the row show a plain "xN" with no shortfall coloring.
		row.Init ( _resType, _count, -1 );
		items.Add (row);
	}

	/// <summary>
	/// Returns "&lt;resource name&gt;x&lt;count&gt;", or an empty string for type -1.
	/// </summary>
	public string GetMessage(int _resType, int _count){
		if (_resType == -1) {
			return string.Empty;
		}
		return string.Format("{0}x{1}", StaticHelper.GetResTypeName(_resType), _count);
	}
		
	/// <summary>
	/// Only alpha is changed (0.5 locked, 1 unlocked), so the red or normal tint chosen by
	/// InitSellValue is kept.
	/// </summary>
	public void Lock(bool _lock){
		locked = _lock;

		//鎖位置與文字效果
		btnBuy.enabled = !_lock;

		//鎖圖的顏色
		for (int i = 0; i < imgCoins.Count; i++) {
			Color color = imgCoins [i].color;
			color.a = (_lock) ? 0.5f : 1f;
			imgCoins [i].color = color;
		}

		for (int i = 0; i < txtCounts.Count; i++) {
			Color color = txtCounts [i].GetColor ();
			color.a = (_lock) ? 0.5f : 1f;
			txtCounts [i].SetColor (color);
		}
	}

	/// <summary>
	/// Unlike Lock, this also hides the info button, and the locked flag is not changed.
	/// </summary>
	public void RemoveButton(){
		btnBuy.enabled = false;
		btnInfor.gameObject.SetActive (false);
	}

	/// <summary>
	/// Acts as a toggle: a second tap while the popup is open closes it instead of rebuilding it.
	/// </summary>
	public void ShowInforBox(){
		if (IsShowedInforBox ()) {
			HoldInforBox ();
			return;
		}
		InitInforBox ();
		tranInforBox.gameObject.SetActive (true);

		ienumHoldInforBox = IEnumHoldInforBox ();
		StartCoroutine (ienumHoldInforBox);
	}

	/// <summary>
	/// Does nothing when the popup is already hidden; otherwise it stops any pending auto-hide
	/// before hiding the popup.
	/// </summary>
	public void HoldInforBox(){

		if (IsShowedInforBox ()) {

			if (ienumHoldInforBox != null) {
				StopCoroutine (ienumHoldInforBox);
				ienumHoldInforBox = null;
			}

			tranInforBox.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Closes the popup five seconds after it opens unless HoldInforBox runs first and stops this
	/// coroutine.
	/// </summary>
	IEnumerator IEnumHoldInforBox() {
		yield return new WaitForSeconds(5f);
		HoldInforBox();
	}

	public void SetNewBuildingIcon(bool _show){
		tranNewBuilding.gameObject.SetActive (_show);
	}

	public int GetBoxID(){
		return (int)boxID;
	}
		
	public int GetBuyBuildingType(){
		return (int)buildingType;
	}

	public bool IsLocked(){
		return locked;
	} 

	public bool IsLockCount(){
		return lockCount;
	}

	public bool IsShowLockIcon(){
		return tranLock.gameObject.activeSelf;
	}

	public bool IsShowedInforBox(){
		return tranInforBox.gameObject.activeSelf;
	}

	public Button GetMainButton(){
		return btnBuy;
	}

	/// <summary>
	/// Linear scan of sellValues; it is only meaningful after InitBuildingSellValue has run.
	/// </summary>
	public bool HadResType(int _resType){
		for (int i = 0; i < sellValues.Count; i++) {
			if (sellValues [i] == _resType) {
				return true;
			}
		}
		return false;
	}
}
