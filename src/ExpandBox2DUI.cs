/*
 * Drives the dialog for unlocking the selected floor box. Show(true) lists the resource
 * requirements for that box's group, checks the player's stock row by row and opens the page with
 * an unfolding tween. canExpand is shared state: InitItemList sets it true, any short row clears
 * it, and btnYes only acts while it holds. On confirmation FloorController unlocks the box first,
 * then ExplandArea spends the same requirements, saves and refreshes the store counts. Closing
 * tweens the page shut, and only then does Hold deactivate the dialog and destroy the requirement
 * rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExpandBox2DUI : MonoBehaviour
{
    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranButtonBar;

    [Header("UI")]
    public Image imgBG;
    public Image imgBGBox;

    [Space(5)]
    public MainFont txtTitle;
    public MainFont txtName;

    [Space(5)]
    public ScrollRect scrollViewMask;
    public RectTransform viewportMask;
    public RectTransform rectTranPageHead;
    public RectTransform rectTranPageTail;
    [Space(5)]
    public ScrollRect scrollView;
    public Transform tranSVContent;
    public MainFont txtMessage;
    public List<Transform> msgs;
    public Transform tranMsgList;
    public GameObject msgObj;

    [Space(5)]
    public Transform tranItemList;
    public GameObject resRowObject;
    /// <summary>
    /// Rows created by AddItemRow. ClearResObj destroys them and replaces the list, so the list is
    /// rebuilt on every Show(true).
    /// </summary>
    public List<ResTypeAndValueRowObj> resObjs;
    /// <summary>
    /// True only when every checked requirement row had enough stock. InitItemList resets it and
    /// ExplandArea clears it again after spending.
    /// </summary>
    public bool canExpand = false;

    [Space(5)]
    public Button btnBG;
    public Button btnYes;         //確認擴地
    public MainFont txtYes;
    public Button btnNo;          //下次還是詞了把...
    public MainFont txtNo;
    public Button btnDebugYes;    //Debug可擴....

    /// <summary>
    /// Captured from the game manager's current selection in InitItemList and reused by both unlock
    /// buttons.
    /// </summary>
    private FloorBox floorBox;

    [Header("Setting")]
    public float pageWidth = 500f;
    public float pageHeight = 600f;
    public float pageHeadPointY = 300f;
    public float pageTailPointY = -250f;
    public float showPageTime = 0.25f;

    void Start () 
    {
		
	}

    public void ClickButton(Button _btn)
    {
        // Every button press is reported to the game manager before it is handled.
        GameManager.Instance().SetSelectedButton(_btn);
        // The background closes the dialog with its own click sound, while all other buttons share
        // the default sound below.
        if (_btn == btnBG)
        {
            SoundController.Instance().PlayButtonSound3();
            Show(false);
            return;
        }
        SoundController.Instance().PlayButtonSound();
        if (_btn == btnYes)
        {
            // ExplandArea spends resources only when every requirement was met. The dialog closes
            // with animation on unlock, and hides instantly without spending if the unlock fails.
            if (canExpand)
            {
                // UnLock FloorBox
                if (FloorController.Instance().UnLockFloorBoxWithGroup(floorBox))
                {
                    ExplandArea();
                    Show(false);
                }
                else
                {
                    Hold();
                }
            }
        }
        else if (_btn == btnNo)
        {
            Show(false);
        }
        else if(_btn == btnDebugYes && GameConfig.debug)
        {
            // Taken only while GameConfig.debug is on, this path unlocks the box without checking
            // canExpand and without spending resources.
            if(FloorController.Instance().UnLockFloorBoxWithGroup(floorBox))
            {
                Show(false);
            }
            else
            {
                Hold();
            }
        }
    }

    public void Init()
    {
        //標題
        string title = GameText.getInstance().GetMessage(3);
        title = GameText.getInstance().GetStringNewLineFormat(title);
        txtTitle.SetText(title);

        txtYes.SetText(GameText.getInstance().GetButton(11));
        txtNo.SetText(GameText.getInstance().GetButton(12));

        //島嶼名稱
        string islandName = StaticHelper.GetIslandName();
        txtName.SetText(islandName);
        
        //介紹
        if (msgs != null)
        {
            // Old message rows are destroyed first, so repeated Init calls leave exactly one
            // message row.
            for (int i = 0; i < msgs.Count; i++)
            {
                Destroy(msgs[i].gameObject);
            }
        }
        msgs = new List<Transform>();

        string msg = GameText.getInstance().GetMessage(4);
        var obj = Instantiate(msgObj, Vector3.zero, Quaternion.identity) as GameObject;
        obj.transform.SetParent(tranMsgList);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);
        MainFont f = obj.GetComponent<MainFont>();
        f.SetText(GameText.getInstance().GetStringNewLineFormat(msg));
        msgs.Add(obj.transform);

        // The debug unlock button is shown only in debug mode, matching the check in ClickButton.
        btnDebugYes.gameObject.SetActive(GameConfig.debug);
    }

    public void Show(bool _show)
    {
        if (_show)
        {
            tranSelf.gameObject.SetActive(true);
            // Rows are built before the opening tween, so canExpand is already decided when the
            // dialog appears.
            InitItemList();                               //擴土所需資源...
            PlayShowAnimation();
            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.UnLockPageBox, true);
        }
        else
        {
            // Closing is deferred: the dialog stays active until the closing tween completes and
            // calls Hold, so IsShow returns true during that time.
            PlayHoldAnimation();
        }
    }

    /// <summary>
    /// Instant close that deactivates the dialog and destroys the requirement rows, with no
    /// animation.
    /// </summary>
    public void Hold()
    {
        tranSelf.gameObject.SetActive(false);
        ClearResObj();
    }

    public void InitItemList()
    {
        ClearResObj();
        // Starts as true, and AddItemRow clears it for any requirement the player cannot cover.
        canExpand = true;
        scrollView.verticalNormalizedPosition = 1f;
        floorBox = GameManager.Instance().GetSelectionActiveFloorBox();             //選擇的FloorBox  記得先選擇一個才能用....
        // The box's group ID selects which unlock requirements apply.
        int groupID = GameData_Default.GetDefaultFloorBoxValue(floorBox.GetID(), GameData_Default.DefaultFBDataEnum.GroupID);

        const int initValue = 1;
        for (int i = initValue; i <= 9; i += 2)            //每兩個一組   1,2   3,4  5,6
        {
            // Odd indices are read as resource types and the next even index as the required
            // count. So i = 1, 3, 5, 7, 9 reads the pairs (1,2) through (9,10), which is five
            // requirements at most.
            int type = GameData_Default.GetUnLockFloorValue(groupID, (GameData_Default.UnLockFloorDataEnum)(i));
            int value = GameData_Default.GetUnLockFloorValue(groupID, (GameData_Default.UnLockFloorDataEnum)(i + 1));
            if (type == -1) continue;              //無限制
            AddItemRow(type, value, true);
        }
    }

    /// <summary>
    /// Adds one requirement row, and a type of -1 adds nothing. With _checkCount the player's stock
    /// is compared with _count: for example, 80 held against 100 needed gives canUnLock false, a
    /// locked icon and canExpand false for the whole dialog.
    /// </summary>
    public void AddItemRow(int _resType , int _count , bool _checkCount = false)
    {
        if (_resType == -1) return;
        GameObject obj = GameObject.Instantiate(resRowObject, Vector3.zero, Quaternion.identity) as GameObject;
        obj.transform.name = string.Format("{0}", "_BtnRow");
        obj.transform.SetParent(tranItemList);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);
        ResTypeAndValueRowObj resobj = obj.GetComponent<ResTypeAndValueRowObj>();

        if (_checkCount)                            //是否需要檢查數量
        {
            double value = StaticHelper.GetResourceTypeCount(_resType);
            bool canUnLock = (value >= _count);
            resobj.Init(_resType, _count, (long)value);                 //目前擴土沒有限制最大資源讀取...   所以可以直接轉能存放的值
            resobj.LockIcon(!canUnLock);                               //數量不足不給擴地
            if (!canUnLock)
            {
                canExpand = false;          //無法擴地
            }
        }
        else
        {
            resobj.Init(_resType, _count, -1);                   //無max資源限定..   不顯示最大值
        }
        resObjs.Add(resobj);
    }

    /// <summary>
    /// Destroys every row object and always leaves an empty list, so a first call with resObjs null
    /// also ends with a usable list.
    /// </summary>
    public void ClearResObj()
    {
        if (resObjs != null)
        {
            for (int i = 0; i < resObjs.Count; i++)
            {
                Destroy(resObjs[i].gameObject);
            }
        }
        resObjs = new List<ResTypeAndValueRowObj>();
    }

    /// <summary>
    /// Spends only when canExpand is set, reading the same group pairs as InitItemList from the
    /// currently selected box. Otherwise it returns false and changes nothing.
    /// </summary>
    public bool ExplandArea()
    {
        if (canExpand)
        {
            floorBox = GameManager.Instance().GetSelectionActiveFloorBox();             //選擇的FloorBox  記得先選擇一個才能用....
            int groupID = GameData_Default.GetDefaultFloorBoxValue(floorBox.GetID(), GameData_Default.DefaultFBDataEnum.GroupID);

            const int initValue = 1;
            for (int i = initValue; i <= 9; i += 2)            //每兩個一組   1,2   3,4  5,6
            {
                int type = GameData_Default.GetUnLockFloorValue(groupID, (GameData_Default.UnLockFloorDataEnum)(i));
                int value = GameData_Default.GetUnLockFloorValue(groupID, (GameData_Default.UnLockFloorDataEnum)(i + 1));
                if (type == -1) continue;              //無限制

                StaticHelper.UseResourceType(type, value);
            }
            // Clearing the flag makes a second call return false, so resources are spent once per
            // InitItemList.
            canExpand = false;
            // The spent resources are saved and the store counters redrawn right away.
            StaticHelper.SaveUserProfile_Locally(true);
            MainGame2DUI.Instance().UpdateALLStoreUICountValue(false);
            return true;
        }
        return false;
    }

    #region Scale Box
    public void PlayShowAnimation()
    {
        // Collapses the page to zero height and centres head and tail before tweening the height
        // up to pageHeight.
        viewportMask.sizeDelta = new Vector2(pageWidth, 0f);
        rectTranPageHead.anchoredPosition = new Vector2(0f, 0f);
        rectTranPageTail.anchoredPosition = new Vector2(0f, 0f);
        LeanTween.value(viewportMask.gameObject, ShowCertificateOfLandPager, viewportMask.rect.height, pageHeight, showPageTime);
    }

    public void PlayHoldAnimation()
    {
        // Starts from the fully open layout and tweens the height down to zero, after which Hold
        // deactivates the dialog.
        viewportMask.sizeDelta = new Vector2(pageWidth, pageHeight);
        rectTranPageHead.anchoredPosition = new Vector2(0f, pageHeadPointY);
        rectTranPageTail.anchoredPosition = new Vector2(0f, pageTailPointY);
        LeanTween.value(viewportMask.gameObject, ShowCertificateOfLandPager, viewportMask.rect.height, 0f, showPageTime).
                    setOnComplete(()=> {
                        Hold();
                    });
    }

    private void ShowCertificateOfLandPager(float _height)
    {
        // Head and tail move in proportion to the opened height. With the defaults, _height 300 of
        // 600 gives 0.5, placing the head at Y 150 and the tail at Y -125.
        float height = _height / pageHeight;
        viewportMask.sizeDelta = new Vector2(pageWidth, _height);
        rectTranPageHead.anchoredPosition = new Vector2(0f, pageHeadPointY * height);
        rectTranPageTail.anchoredPosition = new Vector2(0f, pageTailPointY * height);
    }
    #endregion

    #region Public Methon()
    public bool IsShow()
    {
        // Reads activeSelf of the dialog root, which Show(true) sets and Hold clears.
        return tranSelf.gameObject.activeSelf;
    }

    public Button GetMainButton()
    {
        return btnYes;
    }
    #endregion
}
