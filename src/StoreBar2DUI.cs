/*
 * Runs the storage bar: four store boxes, one per display slot, each showing an item taken from
 * StaticHelper's display list. Clicking a box opens a scrollable list of every displayable item
 * with its count. Picking a row writes that item into the selected slot, updates the box and saves
 * the profile. storeBoxs is keyed 0 to 3 in creation order, and selectedBoxID is -1 while no box
 * is picked. The bar itself slides in and out horizontally between x = -150 and 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public class StoreBar2DUI : MonoBehaviour
{
    [Header("StoreBar")]
    public Transform tranMain;
    public RectTransform tranPointX;
    public Transform tranIdel;
    public Transform tranSelected;
    public UnityEngine.UI.Button btnStorage;
    public UnityEngine.UI.Image imgBtnIcon;
    public Dictionary<ObscuredInt, StoreBox2DUI> storeBoxs; // 訂閱者

    /// <summary>
    /// Non-null only while IEnumInit is running; StartIEnumInit uses it to refuse a second
    /// concurrent run.
    /// </summary>
    private IEnumerator ienumInit;

    [Space(5)]
    public GameObject storeBox;

    [Header("SelectStoreBox")]
    public Transform tranSelectBox;
    public Transform tranScrollView;
    public Transform tranSelectList;
    public List<RectTransform> boxBGs;                  // 4
    public List<ResTypeAndValueRowObj> itemObjs;

    [Header("ScrollView")]
    public UnityEngine.UI.ScrollRect selectBoxScrollRect;

    [Space(5)]
    public GameObject itemObj;

    public int selectedBoxID = -1;                      // 0 ~ 3

    // Use this for initialization
    void Start ()
    {
    }

    public void Init()
    {
        // Clean LastData
        Dictionary<ObscuredInt, UserItem> gDisplayItem = StaticHelper.GetDisplayItemList();
        // Boxes from an earlier Init are destroyed before the dictionary is replaced.
        if (storeBoxs != null)
        {
            for (int i = 0; i < storeBoxs.Count; i++)
            {
                Destroy(storeBoxs[i].gameObject);
            }
        }

        storeBoxs = new Dictionary<ObscuredInt, StoreBox2DUI>();
        for (int i = 0; i < 4; i++)
        {
            // The display list must hold keys 0 to 3; a missing key throws KeyNotFoundException.
            AddStoreBox(i, (int)gDisplayItem[i].getItemID());    // Hard Code
        }
    }

    private void StartIEnumInit()
    {
        if (ienumInit != null)
            return;

        ienumInit = IEnumInit();
        StartCoroutine(ienumInit);
    }

    private IEnumerator IEnumInit()
    {
        // Clean LastData
        Dictionary<ObscuredInt, UserItem> gDisplayItem = StaticHelper.GetDisplayItemList();
        if (storeBoxs != null)
        {
            for (int i = 0; i < storeBoxs.Count; i++)
            {
                Destroy(storeBoxs[i].gameObject);
            }
        }

        storeBoxs = new Dictionary<ObscuredInt, StoreBox2DUI>();
        for (int i = 0; i < 4; i++)
        {
            AddStoreBox(i, (int)gDisplayItem[i].getItemID());    // Hard Code
            // Same rebuild as Init, but the boxes appear 0.2 seconds apart, so all four take about
            // 0.8 seconds.
            yield return new WaitForSeconds(0.2f);
        }

        // Cleared at the end so a later StartIEnumInit can run again.
        ienumInit = null;
    }

    //=========================
    public void ButtonClick(UnityEngine.UI.Button _btn)
    {

    }

    public void ButtonClick(StoreBox2DUI _storeBox)
    {
        if ( GameManager.Instance().HadState() ) return;
        SoundController.Instance().PlayButtonSound();
        GameManager.Instance().SetSelectedButton(_storeBox.GetButton());

        // Clicking the box whose list is already open closes it; any other click opens the list
        // for that box.
        if (IsShowSelectBox() && selectedBoxID == _storeBox.boxIndex)
        {
            HoldSelectBox();
        }
        else
        {
            ShowSelectBox(true);
            InitSelectBox(_storeBox.boxIndex);
            // ShowBGBox moves the clicked box to the selected layer and puts every other box back
            // on the idle layer.
            ShowBGBox(_storeBox.boxIndex);
            // 隱藏全部其他按鈕
            MainGame2DUI.Instance().HoldCoinGoldBar();
            MainGame2DUI.Instance().HoldFuncationBox();
            MainGame2DUI.Instance().HoldMainInforBox();
            MainGame2DUI.Instance().HoldMainBuildingBox();
            MainGame2DUI.Instance().HoldMissionListBox();
        }
    }

    public void AddStoreBox(int _index, int _itemID)
    {
        Item.ItemType itemType = (Item.ItemType)_itemID;
        var item = Instantiate(storeBox, Vector3.zero, Quaternion.identity) as GameObject;
        item.name = itemType.ToString();
        item.transform.SetParent(tranIdel);
        // Each box sits at the anchored position of the background slot with the same index, with
        // z zeroed.
        Vector3 boxPos = boxBGs[_index].anchoredPosition;
        boxPos.z = 0;
        item.GetComponent<RectTransform>().anchoredPosition = boxPos;
        item.transform.localEulerAngles = Vector3.zero;
        item.transform.localScale = Vector3.one;
        StoreBox2DUI uiScript = item.GetComponent<StoreBox2DUI>();
        uiScript.Init(_index, itemType);
        // The key is the current count, so it matches _index only when boxes are added in order 0
        // to 3, as Init does.
        storeBoxs.Add(storeBoxs.Count, uiScript);                                       // 連結自身, by Idx
    }

    public void UpdateStoreCountValue()  // 每秒 update 一次
    {
        for (int i = 0; i < storeBoxs.Count; i++)
        {
            storeBoxs[i].UpdateValue();
        }

        // An open list is rebuilt so its counts stay current, without resetting the scroll
        // position.
        if (IsShowSelectBox())
        {
            InitSelectBox(selectedBoxID);
        }
    }

    // =========================
    public void ShowStorageBar()
    {
        // Toggles: a bar left of 0 (hidden, at -150) is shown, otherwise it is hidden.
        ShowStorageBar((tranPointX.localPosition.x < 0));
    }

    public void ShowStorageBar(bool _show)
    {
        if (_show)
        {
            ShowStorageBarAnim();
        }
        else
        {
            HoldStorageBarAnim();
        }

        if (imgBtnIcon != null)
        {
            // The button icon is mirrored on x when the bar is hidden.
            imgBtnIcon.transform.localScale = new Vector3((_show) ? 1 : -1, 1, 1);
        }

        // 倉庫按鈕
        MainGame2DUI.Instance().HoldSelectStoreBox();
    }

    public void ShowStorageBarAnim()
    {
        LeanTween.pause(tranPointX.gameObject);
        LeanTween.cancel(tranPointX.gameObject);

        // Always tweens from -150 to 0 over 0.5 seconds, whatever the bar's current position;
        // completion snaps it exactly to 0.
        LeanTween.value(tranPointX.gameObject, MoveStorageBarX, -150, 0.0f, 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
        {
            tranPointX.anchoredPosition3D = new Vector3(0, 0, 0);
        });
    }

    public void HoldStorageBarAnim()
    {
        LeanTween.pause(tranPointX.gameObject);
        LeanTween.cancel(tranPointX.gameObject);

        LeanTween.value(tranPointX.gameObject, MoveStorageBarX, 0.0f, -150, 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
        {
            tranPointX.anchoredPosition3D = new Vector3(-150, 0, 0);
        });
    }

    public void MoveStorageBarX(float _val)
    {
        tranPointX.anchoredPosition3D = new Vector3(_val, 0, 0);
    }

    //========================

    public void ShowSelectBox(bool _show)
    {
        tranSelectBox.gameObject.SetActive(_show);
        // Hiding here clears the rows but leaves selectedBoxID and the box layers as they are;
        // HoldSelectBox resets those too.
        if(!_show)
        {
            CleanStoreList();
        }
    }

    public void HoldSelectBox()
    {
        // Resets the selection to none, returns every box to the idle layer with its background
        // shown, and hides the list.
        selectedBoxID = -1;
        ShowBGBox(-1);
        tranSelectBox.gameObject.SetActive(false);
        CleanStoreList();
    }

    public void CallHoldSelectBox()
    {
        if (IsShowSelectBox())
        {
            HoldSelectBox();
        }
    }

    public void InitSelectBox(int _index)
    {
        selectedBoxID = _index;
        for (int i = 0; i < boxBGs.Count; i++)
        {
            // Only the background of the chosen slot stays active.
            boxBGs[i].gameObject.SetActive((i == _index));
        }
        // The list is moved to the same height as that slot's background.
        tranScrollView.localPosition = new Vector3(0, boxBGs[_index].localPosition.y, 0);   // Hardcode

        CreateStoreListObj(false);
    }

    public void ShowBGBox(int _index = -1)
    {
        for (int i = 0; i < storeBoxs.Count; i++)
        {
            // The selected box hides its own background while the others show theirs; the default
            // -1 matches no box, so all of them go back to idle.
            storeBoxs[i].ShowBGBox(i != _index);
            if (i == _index)
            {
                storeBoxs[i].transform.SetParent(tranSelected);
            }
            else
            {
                storeBoxs[i].transform.SetParent(tranIdel);
            }
        }
    }

    [ContextMenu("CreateStoreListObj")]
    private void CreateStoreListObj(bool _reSetScrollPoint = true)
    {
        // Run from the context menu, the default true also scrolls the list back to its left end.
        if (_reSetScrollPoint)
            selectBoxScrollRect.horizontalNormalizedPosition = 0;

        CleanStoreList();
        // Every position from 0 to the number of ItemType names minus one is treated as an item
        // ID.
        int listLen = Enum.GetNames(typeof(Item.ItemType)).Length;
        for (int i = 0; i < listLen; i++)
        {
            if (GameData_Item.GetItemValue(i, GameData_Item.ItemDataEnum.Display) == -1) continue; // Hard Code / 不顯示在背包與商店的物品
            // The resource type is 6000 plus the item index, e.g. item 2 gives 6002.
            int resType = 6000 + i;
            long resVal = StaticHelper.GetResourceTypeCount(resType);
            CreateRowObj(resType, resVal);
        }
    }

    public void CreateRowObj(int _resType, long _count)
    {
        var item = Instantiate(itemObj, Vector3.zero, Quaternion.identity) as GameObject;
        item.name = string.Format("{0}", "_rowObj");
        item.transform.SetParent(tranSelectList);
        item.transform.localPosition = Vector3.zero;
        item.transform.localEulerAngles = Vector3.zero;
        item.transform.localScale = Vector3.one;
        item.SetActive(true);
        ResTypeAndValueRowObj script = item.GetComponent<ResTypeAndValueRowObj>();
        script.Init(_resType, _count);
        script.SetType(ResTypeAndValueRowObj.ActionType.SET_TO_STORE_BAR);
        // Each row's callback captures its own resource type, so a click assigns that row's item.
        script.SetCallBackFuncation(() =>
        {
            SetItemToStoreBox(_resType);
        });
        itemObjs.Add(script);                                                                                   // 已知的 Idx == Child Idx
    }

    private void CleanStoreList()
    {
        if(itemObjs != null)
        {
            for (int i = 0; i < itemObjs.Count; i++)
            {
                // Entries may already be destroyed, hence the null check; the list is always
                // replaced with a new empty one.
                if (itemObjs[i] != null)
                {
                    Destroy(itemObjs[i].gameObject);
                }
            }
        }
        itemObjs = new List<ResTypeAndValueRowObj>();
    }

    // =========================
    public void SetItemToStoreBox(int _resType)
    {
        SoundController.Instance().PlayButtonSound();
        // 替換 StoreBox 與 PP 值 StroeBoxInfor
        if (selectedBoxID != -1)
        {
            // The resource type is turned back into an item ID, stored for the selected slot,
            // shown on its box and saved locally; with no box selected, none of this runs.
            int itemID = StaticHelper.GetResourceType_ItemID(_resType);
            StaticHelper.SetStoreBoxItem(selectedBoxID, itemID);
            storeBoxs[selectedBoxID].ChangeItemType((Item.ItemType)itemID);
            StaticHelper.SaveUserProfile_Locally(true);
        }
    }

    // ========================
    public bool IsShowSelectBox()
    {
        return tranSelectBox.gameObject.activeSelf;
    }

    public StoreBox2DUI GetStoreBox(int _index)
    {
        StoreBox2DUI gameObj = null;
        // Keys outside 0 to 3 return null instead of throwing.
        if (storeBoxs.TryGetValue(_index, out gameObj))
        {
            return gameObj;
        }
        return null;
    }
}
