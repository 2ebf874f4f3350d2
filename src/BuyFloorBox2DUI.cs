/*
 * Builds a scroll list of floors that can be bought from the sell list, and runs the purchase flow
 * around it. InitSellListData parses the sell list into sellDatas, and Init then creates one row
 * per entry (optionally filtered) under tranContent, tracking the rows in floorBoxObjs. Clicking a
 * row stores its box ID in selectedBoxID and switches the game into the BUYING_FLOOR state;
 * ShowConfirmBox later clones that row into the confirm panel. The Yes button calls BuyFloor,
 * which charges coins or gems, writes the new floor type to the active floor box and saves the
 * profile. sellDatas must be filled before Init or any purchase call, since all of them index it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class BuyFloorBox2DUI : MonoBehaviour {
	
	/// <summary>
	/// Root of this panel; IsShow reports its own active flag.
	/// </summary>
	public Transform                                    tranSelf;

    [Header ("ScrollView")]
    public ScrollRect                                   scrollRect;
    public Transform                                    tranContent;
    [Header ("SellList")]
    public List<SellListData>                           sellDatas;
    /// <summary>
    /// Rows currently built, in the same order as the entries of sellDatas that passed the filter;
    /// rebuilt on each Init.
    /// </summary>
    public List<BuyFloorBoxObj>                         floorBoxObjs;
    [Header ("BuyFloorBoxObj")]
    public GameObject                                   buyFloorBoxObj;
    /// <summary>
    /// Prefab used for entries whose floor type is FloorNULL, which NewFloor treats as a random
    /// pick.
    /// </summary>
    public GameObject                                   buyRandomFBObj;
    [Header ("ConfirmBox")]
    public Transform tranConfirmBox;
    public Transform tranChild;
    public Transform tranFloorBox;
    public Button btnYes;
    public Button btnNo;
    public MainFont txtTitle;
    public MainFont txtBtnYes;
    public MainFont txtBtnNo;
    /// <summary>
    /// The single clone shown in the confirm panel; replaced each time ShowConfirmBox runs.
    /// </summary>
    public BuyFloorBoxObj confirmFloorBoxObj;

    /// <summary>
    /// selectedBoxID below stays -1 until a row is clicked; CanBuy, BuyFloor and NewFloor index
    /// sellDatas with it, so they need a click first.
    /// </summary>
    [Header ("State")]
    public ObscuredInt                                selectedBoxID = -1;
    // Use this for initialization
    void Start () {
		
	}
	
	public void ClickBoxObj (BuyFloorBoxObj _box) {
		SoundController.Instance().PlayButtonSound ();
        GameManager.Instance().SetSelectedButton(_box.btnBuy);
        // selectedBoxID indexes sellDatas; ShowConfirmBox finds the row by it, since a filtered
        // list is shorter.
        selectedBoxID = _box.GetBoxID();

        // Clears the active floor box that NewFloor later reads, so a box chosen before this click
        // is not reused.
        GameManager.Instance().SetSelectionActiveFloorBox(null);
        GameManager.Instance().SetState(GameManager.State.BUYING_FLOOR);
        MainGame2DUI.Instance().HoldMainBuildingBox();
        MainGame2DUI.Instance().GetShopBar().ShowShopButton(false);

        // Show ALl Hold Floor
        FloorController.Instance().HoldALLSameFloorInFloorBox(sellDatas[selectedBoxID].GetFloorType(), true);

    }

    /// <summary>
    /// _subValue is passed to CreateFloorBoxListObj as a filter; the default -1 lists every entry.
    /// </summary>
    public void Init (int _subValue = -1) {
        txtTitle.SetText (GameText.getInstance().GetMessage(0));
        txtBtnYes.SetText (GameText.getInstance().GetButton(11));
        txtBtnNo.SetText (GameText.getInstance().GetButton(12));

        CreateFloorBoxListObj(_subValue);
    }

    [ContextMenu("InitFloorSellListData")]
    public bool InitSellListData () {
		sellDatas = new List<SellListData>();
		
		// Entries are separated by '|', and each one is parsed by SellListData.Init.
		string[] _sellListInfor = GameData_Floor.GetSellList ().Split(new char[]{'|'});
		for (int i = 0; i < _sellListInfor.Length; i++) {
			SellListData _sellListData = new SellListData();
			// The ID passed is sellDatas.Count, the index this entry will get if it is added, so
			// IDs match list positions even when entries not on sale are dropped: for "A|B|C" with
			// B off sale, A gets 0, B is built with 1 and discarded, and C also gets 1.
			if (_sellListData.Init(sellDatas.Count, _sellListInfor[i])) {
                if (_sellListData.onSell) {
				    sellDatas.Add (_sellListData);

                }
            }
			else {
				// Stops at the first entry that fails to parse and returns false, leaving
				// sellDatas with only the entries before it.
				return false;
			}
		}

        return true;

	}
    [ContextMenu("CreateFloorBoxListObj")]
    void CreateFloorBoxListObj (int _targetID) {
        FloorBox _fBox = MainGame2DUI.Instance ().GetMainBuildingBox ().GetSelectedFloorBox ();

        // Scrolls back to the start before rebuilding.
        scrollRect.horizontalNormalizedPosition = 0f;
        CleanFloorBoxList ();
        for (int i = 0; i < sellDatas.Count; i++) {
            // With a filter, only entries whose GetType() equals _targetID are built, so row
            // positions no longer match sellDatas indexes; the box ID carried by each row ties it
            // back to its entry.
            if (_targetID != -1 && sellDatas[i].GetType() != _targetID) {
                continue;
            }
            GameObject _fBoxObj;
            if ((sellDatas[i].GetFloorType() == Floor.FloorType.FloorNULL)) {
                _fBoxObj = Instantiate (buyRandomFBObj, Vector3.zero, Quaternion.identity) as GameObject;
            }
            else {
                _fBoxObj = Instantiate (buyFloorBoxObj, Vector3.zero, Quaternion.identity) as GameObject;
            }
            // The object name is the sellDatas index, not the row position.
            _fBoxObj.name = string.Format ("{0}", i);
            _fBoxObj.transform.SetParent (tranContent);
            _fBoxObj.transform.localPosition = Vector3.zero;
            _fBoxObj.transform.localEulerAngles = Vector3.zero;
            _fBoxObj.transform.localScale = Vector3.one;
            _fBoxObj.SetActive (true);

            BuyFloorBoxObj _fBoxObjCompo = _fBoxObj.GetComponent<BuyFloorBoxObj> ();
            _fBoxObjCompo.Init (sellDatas[i]);
            floorBoxObjs.Add (_fBoxObjCompo);
        }
    }

    /// <summary>
    /// Destroys every built row and starts a fresh list; null entries, such as objects already
    /// destroyed, are skipped.
    /// </summary>
    void CleanFloorBoxList () {
        if (floorBoxObjs != null) {
            for (int i = 0; i < floorBoxObjs.Count; i++) {
                if (floorBoxObjs[i] != null) {
                    Destroy (floorBoxObjs[i].gameObject);
                }
            }
        }
        floorBoxObjs = new List<BuyFloorBoxObj>();
    }

    public void ClickButton (Button _btn) {
		SoundController.Instance().PlayButtonSound();
        GameManager.Instance().SetSelectedButton(_btn);

        // On Yes the panel closes only when the purchase succeeds; a failed purchase leaves the
        // confirm box open behind the error or top-up list.
        if (_btn == btnYes) {
            if (BuyFloor()) {
                CloseConfirmBox ();
                MainGame2DUI.Instance().GetShopBar().ExitShopState();
            }
        }
        else if (_btn == btnNo) {
            CloseConfirmBox ();
            MainGame2DUI.Instance().GetShopBar().ExitShopState();
        }
    }

    public void ShowConfirmBox () {
        // This picks the row whose box ID matches selectedBoxID, so a filtered row list works too.
        for (int i = 0; i < floorBoxObjs.Count; i++) {
            if (floorBoxObjs[i].GetBoxID() == selectedBoxID) {
                ShowConfirmBox (floorBoxObjs[i]);
                return;
            }
        }
    }

    /// <summary>
    /// Any previous clone is destroyed first, so only one preview exists under tranFloorBox; the
    /// new one copies the clicked row's whole object and is reset to the panel's origin, rotation
    /// and scale.
    /// </summary>
    public void ShowConfirmBox (BuyFloorBoxObj _data) {
        if (confirmFloorBoxObj != null) {
            Destroy (confirmFloorBoxObj.gameObject);
        }

        GameObject _fBoxObj = Instantiate (_data.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
        _fBoxObj.name = "ConfirmFloorBoxObj";
        _fBoxObj.transform.SetParent (tranFloorBox);
        _fBoxObj.transform.localPosition = Vector3.zero;
        _fBoxObj.transform.localEulerAngles = Vector3.zero;
        _fBoxObj.transform.localScale = Vector3.one;
        _fBoxObj.SetActive (true);

        confirmFloorBoxObj = _fBoxObj.GetComponent<BuyFloorBoxObj>();
        tranConfirmBox.gameObject.SetActive (true);
        PlayConfirmBoxAnimation ();
    }

    public void CloseConfirmBox () {
        tranConfirmBox.gameObject.SetActive (false);
    }

    public void PlayConfirmBoxAnimation () {
        // Slides the panel in from 300 units left to its origin over 0.2 seconds; the completion
        // callback snaps it to exactly zero.
        tranChild.localPosition = new Vector3 (-300, 0, 0);
        LeanTween.moveLocal (tranChild.gameObject, new Vector3 (0, 0, 0), 0.2f).setOnComplete (() => {
            tranChild.transform.localPosition = new Vector3 (0, 0, 0);
        });
    }

    /// <summary>
    /// Checks the balance without charging; on a shortfall it shows a message instead of opening a
    /// top-up list, and Star prices return false.
    /// </summary>
    public bool CanBuy () {
        switch (sellDatas[selectedBoxID].resType) {
            case ResourceType.Coins:
                if (StaticHelper.GetUserProfile ().getUserCoins () >= sellDatas[selectedBoxID].count) {
                    return true;
                }
                else {
                    ShowErrorBox (GameText.getInstance().GetMessage(44));
                }
                break;
            case ResourceType.Gems:
                if (StaticHelper.GetUserProfile ().getUserDiamond () >= sellDatas[selectedBoxID].count) {
                    return true;
                }
                else {
                    ShowErrorBox (GameText.getInstance().GetMessage(43));
                }
                break;
            case ResourceType.Star:
                break;
        }
        return false;
    }

    public bool BuyFloor () {
        switch (sellDatas[selectedBoxID].resType) {
            case ResourceType.Coins:
                // A shortfall opens the coin or diamond sell list rather than an error; the error
                // box appears only if the deduction itself reports failure.
                if (StaticHelper.GetUserProfile ().getUserCoins () >= sellDatas[selectedBoxID].count) {
                    // The price is charged by adding its negative, then the floor is placed and
                    // the profile saved before the analytics event is sent.
                    if (StaticHelper.addUserProfileValue_Coin (-1 * sellDatas[selectedBoxID].count)) {
                        Floor.FloorType _targetFloorType = NewFloor ();
                        StaticHelper.SaveUserProfile_Locally (true);
                        UnityAnalyticsManager.UserBuyDataEvent (_targetFloorType.ToString());
                        return true;

                    }
                    else {
                        ShowErrorBox ("ERROR ($0) !!!");
                    }
                }
                else {
                    MainGame2DUI.Instance().GetActorInforBox().ShowSellCoinList(true);
                }
                break;
            case ResourceType.Gems:
                if (StaticHelper.GetUserProfile ().getUserDiamond () >= sellDatas[selectedBoxID].count) {
                    if (StaticHelper.addUserProfileValue_Gem (-1 * sellDatas[selectedBoxID].count)) {
                        Floor.FloorType _targetFloorType = NewFloor ();
                        StaticHelper.SaveUserProfile_Locally (true);
                        UnityAnalyticsManager.UserBuyDataEvent (_targetFloorType.ToString());
                        return true;

                    }
                    else {
                        ShowErrorBox ("ERROR ($0) !!!");
                    }
                }
                else {
                    MainGame2DUI.Instance().GetActorInforBox().ShowSellDiamondList(true);
                }
                break;
            // Star-priced entries cannot be bought here and return false.
            case ResourceType.Star:
                break;
        }
        return false;
    }

    public Floor.FloorType NewFloor () {
        // The floor box comes from the game manager's active selection, not from the row list.
        FloorBox _fBox = GameManager.Instance().GetSelectionActiveFloorBox();

        Floor.FloorType _targetFloorType = sellDatas[selectedBoxID].GetFloorType();
        // Random Floor
        if (_targetFloorType == Floor.FloorType.FloorNULL) {
            int _randomID = -1;
            // For a random entry, indexes are redrawn until one differs from the random entry
            // itself; the integer Random.Range excludes its upper bound, so any index of sellDatas
            // can come up. With 4 entries and selectedBoxID 2, a draw of 2 is retried and 0, 1 or
            // 3 is kept.
            do {
                _randomID = Random.Range (0, sellDatas.Count);
            }
            while (_randomID == selectedBoxID);
            _targetFloorType = sellDatas[_randomID].GetFloorType();
        }

        // Create New Object;
        StaticHelper.SaveFloorBox_Floor (_fBox.GetID(), _targetFloorType);
        // The choice is saved for the box ID before the box itself is rebuilt with the new type.
        _fBox.InitFloor (_targetFloorType);

        return _targetFloorType;
    }

    [ContextMenu("Test_SetFloorBox")]
    public void Test_SetFloorBox () {
        // Editor test that writes Floor3 into the saved data of the active floor box without
        // charging or rebuilding it.
        FloorBox _fBox = GameManager.Instance().GetSelectionActiveFloorBox();
        StaticHelper.SaveFloorBox_Floor (_fBox.GetID(), Floor.FloorType.Floor3);
    }

    public void ShowErrorBox (string _msg) {
        MainGame2DUI.Instance().ShowErrorMsgBox (_msg, null, null, null, null);
    }

    public bool IsShow () {
        // activeSelf reads only this object's own flag, so it stays true even when a parent is
        // hidden.
        return tranSelf.gameObject.activeSelf;
    }
}
