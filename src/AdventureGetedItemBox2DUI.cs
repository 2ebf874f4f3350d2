/*
 * Pops up a window listing the items gained in adventure mode. Callers add rows with either
 * AddItem overload, which clones the rowObj prefab under tranItemList and tracks each row in
 * resObjs, then open the window with Show(true), which plays a scale pop-in. Both buttons and
 * Show(false) go through Hold, which destroys every row before hiding, so rows never outlive one
 * showing. Init sets the button label and clears any rows already present.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

// ==============================================
//
// 類別說明：
//
// 冒險模式中獲得道具提示視窗，類別為2D UI
//
//
// 函式說明：
// Init - 初始化。
// ButtonClick - 按鈕統整式觸發。
// Show - 顯示視窗。
// Hold - 隱藏視窗。
// AddItem[1] - 增加道具。使用List<GetedItemData>輸入。
// AddItem[2] - 增加道具。分別輸入道具ID與持有數量。
// CleanALLItem - 清除目前所有的顯示。
// 
// ==============================================
public class AdventureGetedItemBox2DUI : MonoBehaviour {


	// ----------------
	//
	// Public Variable
	//
	// ----------------

	[Header("Layer")]
	public RectTransform tranSelf;			//Game Object
	public RectTransform tranChild;			//Game Object
	public Transform tranItemList;			//Transform

	[Header("UI")]
	public Button btnBG;					//Button
	public Button btnOK;					//Button
	public MainFont txtBtnOK;
	/// <summary>
	/// Holds the rows currently on display. CleanALLItem destroys them and replaces the list with a
	/// new empty one.
	/// </summary>
	public List<ResTypeAndValueRowObj> resObjs;//List<GameObject>


	/// <summary>
	/// The prefab cloned for each added item. When it is null, AddItem(int, int) adds nothing.
	/// </summary>
	public GameObject rowObj;				//GameObject	Load by Inspector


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
		txtBtnOK.SetText (GameText.getInstance ().GetButton (52));
		CleanALLItem ();
	}

	/* ----------
	 * Fn : ButtonClick
	 * Desc :
	 *   按鈕功能
	 * ---------- */
	public void ButtonClick(Button _btn){
		GameManager.Instance ().SetSelectedButton (_btn);
		if (_btn == btnBG) {
			SoundController.Instance ().PlayButtonSound3 ();

			Hold ();
		} else if (_btn == btnOK) {
			SoundController.Instance().PlayButtonSound ();

			Hold ();
		}
	}

	/* ----------
	 * Fn : Show
	 * Desc :
	 *   顯示視窗開關。
	 * ---------- */
	public void Show(bool _show){
		if (_show) {
			tranSelf.gameObject.SetActive(_show);
			PlayShowGetedBoxAnim ();
		} else {
			Hold ();
		}
	}

	/* ----------
	 * Fn : Hold
	 * Desc :
	 *   隱藏視窗。
	 * ---------- */
	public void Hold(){
		CleanALLItem ();
		tranSelf.gameObject.SetActive(false);
	}

	/* ----------
	 * Fn : AddItem
	 * Desc :
	 *   增加道具顯示。
	 * ---------- */
	public void AddItem(List<GetedItemData> _items, bool _groupItem = true){
		// 先判斷陣列內物件是否有相同項目
		if (_groupItem) {
			// With grouping on, entries that share an ID are merged: the duplicate's count is
			// added to the first entry and the duplicate's ID is set to -1 so it is skipped. For
			// example, A×2, B×1, A×3 becomes A×5, B×1, and the third entry gets ID -1. The
			// caller's GetedItemData objects are changed in place.
			for (int i = 0; i < _items.Count; i++) {
				for (int j = 0; j < _items.Count; j++) {
					if (i == j)
						continue;
					if (_items [i].itemID == -1 || _items [j].itemID == -1)
						continue;
					if (_items [i].itemID != _items [j].itemID)
						continue;
					_items [i].count += _items [j].count;
					_items [j].itemID = -1;
				}
			}
		}

		// 透過陣列格式傳說內容
		for (int i = 0; i < _items.Count; i++) {
			// Entries with ID -1 are not shown, whether they were merged away or built by the
			// default constructor.
			if (_items [i].itemID != -1)
				AddItem (_items [i].itemID, _items [i].count);
		}
	}

	/* ----------
	 * Fn : AddItem
	 * Desc :
	 *   增加道具顯示。
	 * ---------- */
	public void AddItem(int _itemID, int _count){
		// 判斷資訊是否有設置
		if ( rowObj != null ) {
			// 配置物件
			GameObject _newObj = Instantiate ( rowObj, Vector3.zero, Quaternion.identity ) as GameObject;
			// The name uses the row count before the new row is added, so rows are named Item_0,
			// Item_1 and so on, in order.
			_newObj.name = string.Format ("Item_{0}", resObjs.Count);
			// After parenting, the local position, rotation and scale are reset so the clone sits
			// at the list's origin at unit scale.
			_newObj.transform.SetParent(tranItemList);
			_newObj.transform.localPosition = Vector3.zero;
			_newObj.transform.localEulerAngles = Vector3.zero;
			_newObj.transform.localScale = Vector3.one;
			_newObj.gameObject.SetActive(true);

			// 取得物件資料
			ResTypeAndValueRowObj _newRowObj = _newObj.GetComponent<ResTypeAndValueRowObj>();
			_newRowObj.Init (_itemID, _count, -1);
			_newRowObj.PlayInitAnim ();

			// 重新登陸元件
			resObjs.Add (_newRowObj);
		}
	}

	/* ----------
	 * Fn : CleanALLItem
	 * Desc :
	 *   清除目前所有的物件顯示。
	 * ---------- */
	public void CleanALLItem(){
		// 清除目前已存在的部分
		if (resObjs != null) {
			for (int i = 0; i < resObjs.Count; i++) {
				// Only tracked rows are destroyed; any other children of tranItemList stay.
				Destroy (resObjs [i].gameObject);
			}
		}
		// 清除紀錄
		resObjs = new List<ResTypeAndValueRowObj>();
	}

	/* ----------
	 * Fn : PlayShowGetedBoxAnim
	 * Desc :
	 *   播放道具出現的動畫
	 * ---------- */
	public void PlayShowGetedBoxAnim(){
		LeanTween.pause (tranChild.gameObject);
		LeanTween.cancel (tranChild.gameObject);
		ScaleBGValue (0);
		// The scale is driven through ScaleBGValue. It jumps to 0, then runs 0.2 to 1.1 in 0.2 s,
		// 1.1 to 0.9 in 0.1 s, and 0.9 to 1.0 in 0.1 s. The last step snaps it to exactly one.
		LeanTween.value (tranChild.gameObject, ScaleBGValue, (float)0.2, (float)1.1, (float)0.2).setOnComplete (() => {
			LeanTween.value (tranChild.gameObject, ScaleBGValue, (float)1.1, (float)0.9, (float)0.1).setOnComplete (() => {
				LeanTween.value (tranChild.gameObject, ScaleBGValue, (float)0.9, (float)1.0, (float)0.1).setOnComplete (	() => {
					tranChild.localScale = Vector3.one;
				});
			});
		});

	}
	/// <summary>
	/// This is the callback for the value tweens; it applies the same value to all three scale
	/// axes.
	/// </summary>
	public void ScaleBGValue(float _val){
		tranChild.localScale = new Vector3(_val, _val, _val);
	}
}
