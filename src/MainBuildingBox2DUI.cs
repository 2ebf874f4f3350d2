/*
 * Drives a tabbed building menu: one panel whose tab buttons switch between floor, building,
 * upgrade, edit and delete pages. The panel also keeps a record of which building IDs count as
 * new. Show or ShowBuildingPageWithBuildingID opens the panel. They first set which tabs are
 * visible through InitButtonBar, then activate one page box through ShowPageBox, and each page box
 * initialises its own sub-box. The pageType, pageState and editModle fields are shared state.
 * ShowPrevPage, OpenPageBox and IsShowPage all read them, so Show must write editModle before
 * InitButtonBar runs. Closing runs a slide-and-fade animation whose completion callback calls
 * Hold, which deactivates the panel and every page box.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MainBuildingBox2DUI : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        // Each box reference is only checked here, and a missing one just logs a red console
        // message. A missing box still fails later, when its Init or Hold is called.
        if (buyFloorBox != null)
        {
            
        } else {
            Debug.Log( "<color=red>Miss Init BuyFloorBox2DUI!!!</color>");
        }
        if (buyBuildingBox != null){

        } else {
            Debug.Log("<color=red>Miss Init BuyBuildingBox!!!</color>");
        }
        if (workingBox != null){

        } else
        {
            Debug.Log("<color=red>Miss Init WorkingBox!!!</color>");
        }
        if (deleteBuildingBox != null)
        {
        
        } else {
            Debug.Log("<color=red>Miss Init DeleteBuildingBox!!!</color>");
        }
    }

    public void ClickButton(Button _btn) {
        // The button is recorded as selected before any branch runs, so close clicks and clicks on
        // the already active tab are recorded too.
        GameManager.Instance().SetSelectedButton(_btn);
        if (_btn == btnBG || _btn == btnClose) {
            SoundController.Instance().PlayButtonSound3();
            // Passing false makes Show play the hold animation. The panel stays active until that
            // tween finishes and Hold runs.
            Show(false, PageType.NULL);
            MainGame2DUI.Instance().GetShopBar().ExitShopState();
            return;
        }
        // This sound plays before the page check, so clicking the tab that is already open still
        // plays it, even though OpenPageBox then returns early.
        SoundController.Instance().PlayButtonSound2();

        if (_btn == btnFloor) {
            OpenPageBox(PageState.FLOOR);
        }
        else if (_btn == btnBuilding) {
            OpenPageBox(PageState.BUILDING);
        }
        else if (_btn == btnWorking) {
            // The same working tab leads to two pages: the EDIT page when the panel was opened in
            // edit mode, and the UPGRADE page otherwise.
            if (editModle)
            {
                OpenPageBox(PageState.EDIT);
            }
            else
            {
                OpenPageBox(PageState.UPGRADE);
            }
        }
        else if (_btn == btnDelete) {
            OpenPageBox(PageState.DELETE);
        }
    }

    /// <summary>
    /// Chooses which tab buttons InitButtonBar shows; NULL hides them all.
    /// </summary>
    public enum PageType
    {
        NULL                  = 0,
        NULL_BUILDING_BOX     = 1,
        HAD_BUILDING_BOX      = 2,
    }

    /// <summary>
    /// The numeric values double as indexes into pageBoxs. For example, DELETE = 4 activates
    /// pageBoxs[4], so the list must hold the boxes in this order.
    /// </summary>
    public enum PageState {
        FLOOR       = 0,
        BUILDING    = 1,
        UPGRADE     = 2,
        EDIT        = 3,
        DELETE      = 4,
    }

    public void Init()
    {
        // Tab labels come from GameText button entries 3 to 6, in the order floor, building,
        // working, delete.
        txtBtnFloor.SetText(GameText.getInstance().GetButton(3));
        txtBtnBuilding.SetText(GameText.getInstance().GetButton(4));
        txtBtnWorking.SetText(GameText.getInstance().GetButton(5));
        txtBtnDelete.SetText(GameText.getInstance().GetButton(6));

        tranDebugButtonBar.gameObject.SetActive(GameConfig.debug);
        // Running Init again wipes every new-building mark.
        InitNewBuildingList();
    }

    public void Show(bool _show, MainBuildingBox2DUI.PageType _type = MainBuildingBox2DUI.PageType.NULL,
        MainBuildingBox2DUI.PageState _state = MainBuildingBox2DUI.PageState.FLOOR, FloorBox _floorBox = null)
    {
        if (_show)
        {
            // HoldALL(true) is called before the panel is activated. Nothing in this class
            // releases it, so any release happens elsewhere.
            MainGame2DUI.Instance().HoldALL(true);
            floorBox = _floorBox;
            tranSelf.gameObject.SetActive(true);
            // This must be set before InitButtonBar, because the HAD_BUILDING_BOX layout reads
            // editModle to pick its tabs.
            editModle                 = _state == MainBuildingBox2DUI.PageState.EDIT;

            InitButtonBar(_type);
            // This goes straight to ShowPageBox without hiding the previous page or checking
            // whether the page is already current. That is why it works on a panel that Hold left
            // with every box inactive.
            FirstOpenPageBox(_state);
            PlayShowAnimation();
        }
        else
        {
            PlayHoldAnimation();
        }
    }

    public void ShowPrevPage(bool _show, FloorBox _floorBox = null)
    {
        // Reopens with the tab layout and page stored from the last open, but replaces floorBox
        // with the argument, which defaults to null. editModle is worked out again from the stored
        // pageState.
        Show(_show, pageType, pageState, _floorBox);
    }

    /// <summary>
    /// Opens straight on the BUILDING page with the floor and building tabs visible. The building
    /// ID is passed through as the subValue for buyBuildingBox.Init. floorBox is left as it was.
    /// </summary>
    public void ShowBuildingPageWithBuildingID(int _buildingID) {
        MainGame2DUI.Instance().HoldALL(true);
        tranSelf.gameObject.SetActive(true);
        editModle = false;

        InitButtonBar(MainBuildingBox2DUI.PageType.NULL_BUILDING_BOX);
        ShowPageBox(PageState.BUILDING, _buildingID);
        PlayShowAnimation();
    }

    public void Hold()
    {
        // Every page box is deactivated as well, so the next open starts with only the page that
        // ShowPageBox turns on.
        tranSelf.gameObject.SetActive(false);

        for (int i = 0; i < pageBoxs.Count; i++) {
            pageBoxs[i].gameObject.SetActive(false);
        }
    }

    public void OutOffScreen(bool _outOff) {
        // Toggles visibility alone: no animation, and page boxes keep their active state.
        tranSelf.gameObject.SetActive(!_outOff);
    }

    #region Animation
    public void PlayShowAnimation()
    {
        // The content starts 500 units below its rest position and slides up to the origin over
        // 0.2 s. Alpha is reset to 1 because a finished hold animation leaves it at 0.
        tranChild.transform.localPosition = new Vector3(0, -500, 0);
        LeanTween.moveLocal(tranChild.gameObject, new Vector3(0, 0, 0), 0.2f);
        canvasGroup.alpha = 1;
    }

    // 動畫用全黑底放大縮小
    public void PlayShowAnimation2()
    {
        // Scales 0.9 to 1.1 over 0.1 s, then back to 1 over another 0.1 s, while alpha rises from
        // 0.5 to 1 over 0.2 s.
        tranChild.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        LeanTween.scale(tranChild.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.1f)
        .setOnComplete( ()=> {
            LeanTween.scale(tranChild.gameObject, new Vector3(1f, 1f, 1f), 0.1f);
        });
        canvasGroup.alpha = 0.5f;
        LeanTween.value(tranChild.gameObject, SetAlpha, canvasGroup.alpha, 1, 0.2f)
        .setOnComplete(() => {
            // Alpha is snapped to exactly 1 when the fade ends, whatever value the last tween step
            // left.
            canvasGroup.alpha = 1f;
        });
    }
    // 隱藏用，黑底往下移出
    public void PlayHoldAnimation()
    {
        LeanTween.moveLocal(tranChild.gameObject, new Vector3(0, -500, 0), 0.2f);
        // Alpha is set to 1 first, so the fade always runs the full 1 to 0 over 0.2 s alongside
        // the 500-unit slide down.
        canvasGroup.alpha = 1;
        LeanTween.value(tranChild.gameObject, SetAlpha, canvasGroup.alpha, 0f, 0.2f)
            .setOnComplete(() => {
                canvasGroup.alpha = 0f;
                // Hold runs only when the fade completes. Until then IsShow still reports true.
                Hold();
            });
    }
   
    IEnumerator IEnumHold()
    {
        PlayHoldAnimation();
        // Hold is called again after 0.5 s, later than the 0.2 s tween that already calls Hold.
        // Both calls just deactivate objects.
        yield return new WaitForSeconds(0.5f);
        Hold();
    }
    #endregion

    #region Load
    [ContextMenu("LoadButtonColor")]
    public void LoadButtonColor()
    {
    }
    #endregion Load

    #region Button Bar
    public void InitButtonBar(MainBuildingBox2DUI.PageType _type)
    {
        // The stored type is what ShowPrevPage passes back in later.
        pageType = _type;
        switch (pageType) {
            case PageType.NULL:
                btnFloor.gameObject.SetActive(false);
                btnBuilding.gameObject.SetActive(false);
                btnWorking.gameObject.SetActive(false);
                btnDelete.gameObject.SetActive(false);
                break;
            case PageType.NULL_BUILDING_BOX:
                btnFloor.gameObject.SetActive(true);
                btnBuilding.gameObject.SetActive(true);
                btnWorking.gameObject.SetActive(false);
                btnDelete.gameObject.SetActive(false);
                break;
            case PageType.HAD_BUILDING_BOX:
                // With a building present, edit mode shows the floor and delete tabs, and normal
                // mode shows only the working tab.
                btnFloor.gameObject.SetActive(editModle ? true : false);
                btnBuilding.gameObject.SetActive(false);
                btnWorking.gameObject.SetActive(editModle ? false : true);
                btnDelete.gameObject.SetActive(editModle ? true : false);
                break;
        }
    }
    #endregion

    #region PageBox
    public void FirstOpenPageBox(PageState _page)
    {
        ShowPageBox(_page);
    }

    public void OpenPageBox(PageState _page, bool _first = false)
    {
        // Asking for the page already shown does nothing. Because pageState starts as BUILDING,
        // opening BUILDING before any page has been shown is skipped.
        if (pageState == _page) { return; }
        // The current page is hidden before the new one is shown. After ShowPageBox, pageState
        // already holds the new page, so the switch below colours by the new page.
        HoldPageBox(pageState);
        ShowPageBox(_page);

        switch (pageState) {
            case PageState.FLOOR:
                // The active tab text becomes the darker grey 52/255 (about 0.204) and the other
                // becomes 63/255 (about 0.247). Moving from FLOOR to BUILDING swaps the two.
                // UPGRADE, EDIT and DELETE leave the colours unchanged.
                txtBtnFloor.SetColor(new Color(52f / 255f, 52f / 255f, 52f / 255f));
                txtBtnBuilding.SetColor(new Color(63f / 255f, 63f / 255f, 63f / 255f));
                break;
            case PageState.BUILDING:
                txtBtnFloor.SetColor(new Color(63f / 255f, 63f / 255f, 63f / 255f));
                txtBtnBuilding.SetColor(new Color(52f / 255f, 52f / 255f, 52f / 255f));
                break;
        }
    }

    public void ShowPageBox(PageState _page, int _subValue = -1)
    {
        // pageState is updated before the box is activated, so the sub-box Init and any later
        // HoldPageBox see the new page.
        pageState = _page;
        pageBoxs[(int)_page].gameObject.SetActive(true);

        switch (pageState) {
            case PageState.FLOOR:
                // _subValue defaults to -1. When a caller passes a building or box ID, it goes
                // only to the floor and building sub-boxes.
                InitFloorBox(_subValue);
                break;
            case PageState.BUILDING:
                InitBuildingBox(_subValue);
                break;
            case PageState.UPGRADE:
                InitWorkingBox();
                break;
            case PageState.EDIT:
                // EDIT reuses the buy-floor box with its default value rather than a separate box.
                InitFloorBox();
                break;
            case PageState.DELETE:
                InitDeleteBox();
                break;
        }
    }

    public void HoldPageBox(PageState _page)
    {
        // The extra cleanup depends on the pageState field, not on _page. Only the building page
        // needs its sub-box's Hold. The callers shown pass pageState, so the two match.
        switch (pageState) {
            case PageState.FLOOR:
            case PageState.UPGRADE:
            case PageState.EDIT:
            case PageState.DELETE:
                break;
            case PageState.BUILDING:
                buyBuildingBox.Hold();
                break;
        }

        pageBoxs[(int)_page].gameObject.SetActive(false);
    }
    #endregion

    #region DeleteBox
    public void ShowDeleteBox(bool _show)
    {
        if (_show) {
            // The small delete box is initialised only when it is being shown. Hiding skips Init.
            smallDeleteBuildingBox.Init( );
        }
        smallDeleteBuildingBox.Show(_show);
    }
    #endregion

    #region BoxMethod
    public void ShowPageWithSelectTarget(PageState _page, int _boxID) {
        // Unlike OpenPageBox, this has no same-page check and does not recolour the tabs. It
        // always hides the current box, then re-shows and re-initialises with the given box ID.
        HoldPageBox(pageState);
        ShowPageBox(_page, _boxID);
    }

    public void InitFloorBox(int _subValue = -1) {
        buyFloorBox.Init(_subValue);
    }

    public void InitBuildingBox(int _subValue = -1)
    {
        buyBuildingBox.Init(_subValue);
    }

    public void InitWorkingBox() {
        workingBox.Init();
    }

    public void InitDeleteBox()
    {
        deleteBuildingBox.Init();
    }

    public void UpdateBuildingUIValue(int _resType) {
        // The resource type is passed unchanged to the building box.
        GetBuyBuildingBox().UpdateUIValue(_resType);
    }

    /// <summary>
    /// Each dictionary maps a building ID to 1 and serves as a set of buildings marked new. They
    /// are grouped by the floor-box type from GameData_Building, not by building ID.
    /// </summary>
    [Header("NewBuilding")]
    public Dictionary<int, int> newHouseBuilding    = new Dictionary<int, int>();
    public Dictionary<int, int> newTreeBuilding     = new Dictionary<int, int>();
    public Dictionary<int, int> newFarmBuilding     = new Dictionary<int, int>();
    public Dictionary<int, int> newShopBuilding     = new Dictionary<int, int>();
    public Dictionary<int, int> newDefenceBuilding  = new Dictionary<int, int>();

    public void InitNewBuildingList()
    {
        newHouseBuilding    = new Dictionary<int, int>();
        newTreeBuilding     = new Dictionary<int, int>();
        newFarmBuilding     = new Dictionary<int, int>();
        newShopBuilding     = new Dictionary<int, int>();
        newDefenceBuilding  = new Dictionary<int, int>();
    }

    public void AddNewBuilding(Building.BuildType _building) {
        AddNewBuilding((int)_building);
    }

    public void AddNewBuilding(int _buildingID)
    {
        // The group is looked up from building data. An ID whose type matches no case below is
        // dropped silently.
        FloorBox.FloorBoxType _floorBoxType = (FloorBox.FloorBoxType)GameData_Building.GetBuildingValue(_buildingID, GameData_Building.BuildingDataEnum.FloorBoxType);
      
        switch (_floorBoxType)
        {
            case FloorBox.FloorBoxType.MAIN:
                // The ContainsKey guard makes a repeat add a no-op instead of the exception
                // Dictionary.Add throws for a duplicate key.
                if (!newHouseBuilding.ContainsKey(_buildingID))
                {
                    newHouseBuilding.Add(_buildingID, 1);
                }
                break;
            case FloorBox.FloorBoxType.FOOD:
            // FOOD and FARM share one dictionary, and so do SHOP and STORE, so both types of each
            // pair count under one tab.
            case FloorBox.FloorBoxType.FARM:
                if (!newFarmBuilding.ContainsKey(_buildingID))
                {
                    newFarmBuilding.Add(_buildingID, 1);
                }
                break;
            case FloorBox.FloorBoxType.TREE:
                if (!newTreeBuilding.ContainsKey(_buildingID))
                {
                    newTreeBuilding.Add(_buildingID, 1);
                }
                break;
            case FloorBox.FloorBoxType.SHOP:
            case FloorBox.FloorBoxType.STORE:
                if (!newShopBuilding.ContainsKey(_buildingID))
                {
                    newShopBuilding.Add(_buildingID, 1);
                }
                break;
            case FloorBox.FloorBoxType.DEFENCE:
                if (!newDefenceBuilding.ContainsKey(_buildingID))
                {
                    newDefenceBuilding.Add(_buildingID, 1);
                }
                break;
        }
    }

    public void ContaninNewBuilding(Building.BuildType _building) {
        // This overload returns nothing and drops the lookup result. The int overload is the one
        // that answers.
        ContaninNewBuilding((int)_building);
    }

    public bool ContaninNewBuilding(int _buildingID)
    {
        FloorBox.FloorBoxType _floorBoxType = (FloorBox.FloorBoxType)GameData_Building.GetBuildingValue(_buildingID, GameData_Building.BuildingDataEnum.FloorBoxType);
       
        switch (_floorBoxType)
        {
            case FloorBox.FloorBoxType.MAIN:
                // The ID is looked up only in its own group's dictionary, so a type with no
                // matching case answers false.
                return newHouseBuilding.ContainsKey(_buildingID);
            case FloorBox.FloorBoxType.FOOD:
            case FloorBox.FloorBoxType.FARM:
                return newFarmBuilding.ContainsKey(_buildingID);
            case FloorBox.FloorBoxType.TREE:
                return newTreeBuilding.ContainsKey(_buildingID);
            case FloorBox.FloorBoxType.SHOP:
            case FloorBox.FloorBoxType.STORE:
                return newShopBuilding.ContainsKey(_buildingID);
            case FloorBox.FloorBoxType.DEFENCE:
                return newDefenceBuilding.ContainsKey(_buildingID);
        }
        return false;
    }

    public void RemoveNewBuilding(Building.BuildType _building) {
        RemoveNewBuilding((int)_building);
    }

    public bool RemoveNewBuilding(int _buildingID) {
        FloorBox.FloorBoxType _floorBoxType = (FloorBox.FloorBoxType)GameData_Building.GetBuildingValue(_buildingID, GameData_Building.BuildingDataEnum.FloorBoxType);
        
        switch (_floorBoxType)
        {
            case FloorBox.FloorBoxType.MAIN:
                if (newHouseBuilding.ContainsKey(_buildingID))
                {
                    // Returns true only when the ID was present in its group. Absent IDs and
                    // unmatched types fall through to false.
                    return newHouseBuilding.Remove(_buildingID);
                }
                break;
            case FloorBox.FloorBoxType.FOOD:
            case FloorBox.FloorBoxType.FARM:
                if (newFarmBuilding.ContainsKey(_buildingID))
                {
                    return newFarmBuilding.Remove(_buildingID);
                }
                break;
            case FloorBox.FloorBoxType.TREE:
                if (newTreeBuilding.ContainsKey(_buildingID))
                {
                    return  newTreeBuilding.Remove(_buildingID);
                }
                break;
            case FloorBox.FloorBoxType.SHOP:
            case FloorBox.FloorBoxType.STORE:
                if (newShopBuilding.ContainsKey(_buildingID))
                {
                    return newShopBuilding.Remove(_buildingID);
                }
                break;
            case FloorBox.FloorBoxType.DEFENCE:
                if (newDefenceBuilding.ContainsKey(_buildingID))
                {
                    return newDefenceBuilding.Remove(_buildingID);
                }
                break;
        }
        return false;
    }

    public bool HadNewBuilding() {
        // The null checks guard the public fields, which can be reassigned from outside. True as
        // soon as any group holds at least one ID.
        return (newHouseBuilding != null    && newHouseBuilding.Count > 0) 
            || (newTreeBuilding != null     && newTreeBuilding.Count > 0)
            || (newFarmBuilding != null     && newFarmBuilding.Count > 0)
            || (newShopBuilding != null     && newShopBuilding.Count > 0)
            || (newDefenceBuilding != null  && newDefenceBuilding.Count > 0);
    }

    public bool HadNewBuildingWith(BuyBuildingBox2DUI.PageType _pageType)
    {
        // Maps the building box's tab types onto the same groups that AddNewBuilding fills. Any
        // other tab type answers false.
        switch (_pageType)
        {
            case BuyBuildingBox2DUI.PageType.House:
                return newHouseBuilding     != null && newHouseBuilding.Count       > 0;
            case BuyBuildingBox2DUI.PageType.Farm:
                return newFarmBuilding      != null && newFarmBuilding.Count        > 0;
            case BuyBuildingBox2DUI.PageType.Tree:
                return newTreeBuilding      != null && newTreeBuilding.Count        > 0;
            case BuyBuildingBox2DUI.PageType.Shop:
                return newShopBuilding      != null && newShopBuilding.Count        > 0;
            case BuyBuildingBox2DUI.PageType.Defence:
                return newDefenceBuilding   != null && newDefenceBuilding.Count     > 0;
        }
        return false;
    }

    public void UpdateNewBuildingIcon() {
        // The new-building badge stays visible while any group is non-empty, so it must be called
        // again after each add or remove.
        tranNewBuilding.gameObject.SetActive(HadNewBuilding());
    }

    [ContextMenu("PrintALLNewBuildingData")]
    public void  PrintALLNewBuildingData() {
        foreach (KeyValuePair<int,int> _df in newHouseBuilding) {
            // Keys are logged as Building.BuildingType names.
            Debug.Log((Building.BuildingType)_df.Key);
        }
        foreach (KeyValuePair<int, int> _df in newTreeBuilding)
        {
            Debug.Log((Building.BuildingType)_df.Key);
        }
        foreach (KeyValuePair<int, int> _df in newFarmBuilding)
        {
            Debug.Log((Building.BuildingType)_df.Key);
        }
        foreach (KeyValuePair<int, int> _df in newShopBuilding)        {
            Debug.Log((Building.BuildingType)_df.Key);
        }
        foreach (KeyValuePair<int, int> _df in newDefenceBuilding)        {
            Debug.Log((Building.BuildingType)_df.Key);
        }
    }
    #endregion

    public void SetAlpha(float alpha)
    {
        // This is the per-frame callback for the LeanTween.value fades above.
        canvasGroup.alpha = alpha;
    }

    public bool IsShow()
    {
        // Reads activeSelf, so a panel in the middle of its hold animation still counts as shown.
        return tranSelf.gameObject.activeSelf;
    }

    public FloorBox GetSelectedFloorBox() {
        return floorBox;
    }

    public BuyFloorBox2DUI GetBuyFloorBox() {
        return buyFloorBox;
    }

    public BuyBuildingBox2DUI GetBuyBuildingBox() {
        return buyBuildingBox;
    }

    public bool IsShowPage(PageState _pageState) {
        // Only FLOOR and BUILDING can answer true, and only when that page is current and its box
        // is active. UPGRADE, EDIT and DELETE always answer false.
        if (pageState == _pageState) {
            switch (pageState)
            {
                case PageState.FLOOR:
                     return pageBoxs[(int)pageState].gameObject.activeSelf;
                case PageState.BUILDING:
                     return pageBoxs[(int)pageState].gameObject.activeSelf;
                case PageState.UPGRADE:
                    break;
                case PageState.EDIT:
                    break;
                case PageState.DELETE:
                    break;
            }
        }
        return false;
    }

    #region Member
    // public
    public  PageType                    pageType            = MainBuildingBox2DUI.PageType.NULL;
    /// <summary>
    /// Starts at BUILDING, and OpenPageBox compares against it before anything has been shown.
    /// </summary>
    public  PageState                   pageState           = MainBuildingBox2DUI.PageState.BUILDING;
    /// <summary>
    /// Set from the requested state by Show and cleared by ShowBuildingPageWithBuildingID. It
    /// decides both the working-tab target and the HAD_BUILDING_BOX tab layout.
    /// </summary>
    public  bool                        editModle           = false;

    [Header("Layer")]
    public  Transform                   tranSelf            = default(Transform);
    public  Transform                   tranChild           = default(Transform);
    public  Transform                   tranButtonBar       = default(Transform);
    public  Transform                   tranDebugButtonBar  = default(Transform);

    [Header("UI")]
    public  CanvasGroup                 canvasGroup         = default(CanvasGroup);
    public  Image                       imgBG               = default(Image);
    public  Image                       imgBGBox            = default(Image);

    public  Button                      btnBG               = default(Button);
    public  Button                      btnClose            = default(Button);

    [Space(10)]
    public  Button                      btnFloor            = default(Button);
    public  Button                      btnBuilding         = default(Button);
    public  Button                      btnWorking          = default(Button);
    public  Button                      btnDelete           = default(Button);

    [Space(5)]
    public  Color                       colBtnFloor         = default(Color);
    public  Color                       colBtnBuilding      = default(Color);
    public  Color                       colBtnWorking       = default(Color);
    public  Color                       colBtnDelete        = default(Color);

    [Space(5)]
    public  MainFont                    txtBtnFloor         = default(MainFont);
    public  MainFont                    txtBtnBuilding      = default(MainFont);
    public  MainFont                    txtBtnWorking       = default(MainFont);
    public  MainFont                    txtBtnDelete        = default(MainFont);

    [Space(5)]
    public Transform tranNewBuilding = default(Transform);

    // All Box
    [Header("Boxs")]
    public  List<Transform>             pageBoxs            = new List<Transform>();    
    public  Transform                   tranSmallDeleteBox  = default(Transform);

    // Main Box
    [Header("BuyFloorBox")]
    public  BuyFloorBox2DUI             buyFloorBox         = default(  BuyFloorBox2DUI);

    // Building Box
    [Header("BuyBuildingBox")]
    public  BuyBuildingBox2DUI          buyBuildingBox      = default(BuyBuildingBox2DUI);

    // Working Box
    [Header("WorkingBox")]
    public  WorkingBox2DUI              workingBox          = default(WorkingBox2DUI);

    // Delete Box
    [Header("DeleteBuildingBox")]
    public  DeleteBuildingBox           deleteBuildingBox   = default(DeleteBuildingBox);

    [Header("DeleteBuildingBox_Small")]
    public DeleteBuildingBox            smallDeleteBuildingBox = default(DeleteBuildingBox);

    /// <summary>
    /// The floor box passed to Show, or null. GetSelectedFloorBox returns it.
    /// </summary>
    [Header("FloorBox")]
    public  FloorBox                    floorBox            = null;

    #endregion
}
