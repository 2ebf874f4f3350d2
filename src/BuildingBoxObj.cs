/*
 * Drives a building info panel. Init caches the scene floor box and its saved data, fills the
 * header and resource rows in InitBoxUI, then builds matching lists of page Transforms and page
 * kinds and shows page 0. Navigation wraps through the pages, and ShowInforBox refreshes only the
 * visible page. The working page runs a coroutine once a second while the floor box is working.
 * The level page shows experience toward the next level, and the income page shows totals. Init
 * must run before anything else.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;


public class BuildingBoxObj : MonoBehaviour
{
    /// <summary>
    /// Page kinds. ShowInforBox switches on the kind stored at the current index.
    /// </summary>
    public enum InforBoxState
    {
        Working = 0,    //打工
        Level = 1,      //等級
        Worked = 2,     //工作完成
    }

    FloorBox floorBox;
    /// <summary>
    /// Saved data fetched by floorBox's ID in Init. The level and income pages read this cached
    /// copy, while the working page looks the floor box up again.
    /// </summary>
    DataObject.UserFloorBox userFloorBox;

    #region --- UI物件 ---
    [Header("Layer")]
    public Transform tranSelf;

    [Header("UI")]
    public Image imgBG;
    public Image imgBuilding;
    public Image imgDownBG;
    public Text txtState;
    public MainFont txtName;
    [Space(10)]
    public Button btnSearch;
    public Button btnInfor;
    public Button btnNext;
    public Button btnPrev;
    #endregion

    #region --- 建築狀態 ---
    [Header("BuildingIcon")]
    public RectTransform tranMask;
    public RectTransform tranBuilding;
    #endregion

    #region --- 建築資訊 ---

    [Header("State")]
    public InforBoxState inforBoxState;
    public int inforBoxIndex;

    [Header("InforBox")]
    public List<Transform> inforboxs;
    public List<InforBoxState> inforboxStates;

    #region --- 提取物件 ---
    /// <summary>
    /// Rows created by AddItemRow. InitBoxUI destroys them and starts a new list on each call.
    /// </summary>
    [Header("ItemBar")]
    public List<ResTypeAndValueRowObj> resObjs;
    public Transform tranItemLayer;
    #endregion

    #region --- 工作狀態 ---
    [Header("Working")]
    public Transform tranWorking;
    public MainFont txtTimer;
    public MainFont txtPercent;
    public MainFont txtGetCoin;
    public Image imgPercent;
    #endregion

    #region --- 升級狀態 ---
    [Header("Level")]
    public Transform tranLevel;
    public MainFont txtLevel;
    public MainFont txtExp;
    public Image imgExpPercent;
    #endregion

    #region --- 收益狀態 ---
    [Header("InCome")]
    public Transform tranInCome;
    public MainFont txtWorkedTime;
    public MainFont txtInCome;
    public MainFont txtInComeCount;
    #endregion

    #region --- 左右箭頭 ---
    [Header("Arrow")]
    public Transform tranPrevArrow;
    public Transform tranNextArrow;
    #endregion
    #endregion

    #region --- 顏色 ---
    [Header("Color")]
    public Color colorDefine;
    public Color colorWorking;
    public Color colorWorkend;
    #endregion

    #region --- 物件 ---
    [Header("RowObj")]
    public GameObject resRowObject;
    #endregion

    /// <summary>
    /// Margins added to the mask size before the icon is fitted. Negative values shrink the fit
    /// area.
    /// </summary>
    public float spaceX = -10f;
    public float spaceY = -20f;

    #region --- Click ,Init, Show ---
    /// <summary>
    /// Search returns early after moving the camera to the floor box over 0.2 and closing the main
    /// info box. Info and Next advance one page, and Prev goes back one.
    /// </summary>
    public void ClickButton(Button _btn)
    {
        GameManager.Instance().SetSelectedButton(_btn);

        if (_btn == btnSearch)
        {
            SoundController.Instance().PlayButtonSound();

            CameraMove.Instance().SetMoveToFloorBox(floorBox, 0.2f, true);
            MainGame2DUI.Instance().GetMainInforBox().Show(false);
            return;
        }

        else if (_btn == btnInfor)
        {
            ShowNextInforBox();
        }
        else if (_btn == btnNext)
        {
            ShowNextInforBox();
        }
        else if (_btn == btnPrev)
        {
            ShowPrevInforBox();
        }
    }

    /// <summary>
    /// The index is reset before the rebuild, so the final ShowInforBox(0) plays no sound.
    /// </summary>
    public void Init(FloorBox _floorBox)
    {
        inforBoxIndex = 0;
        floorBox = _floorBox;
        userFloorBox = StaticHelper.GetFloorBox(floorBox.GetID());

        InitBoxUI();

        //設定every inforBox
        if (inforboxs != null)
        for (int i = 0; i < inforboxs.Count; i++)
        {
            // Hides pages from an earlier Init, because the new page list may leave some of these
            // shared Transforms out.
            inforboxs[i].gameObject.SetActive(false);
        }
        inforboxs = new List<Transform>();
        inforboxStates = new List<InforBoxState>();


        // Castle, luck-drop and main buildings get only the level page. Every other type gets
        // level and income pages, with a working page first while the floor box is working. The
        // working flag is read once here, so a box that starts working later needs another Init to
        // gain that page.
        switch(floorBox.GetFloorBoxType())
        {
            case FloorBox.FloorBoxType.CASTLE:
            case FloorBox.FloorBoxType.LUCKDROP:
            case FloorBox.FloorBoxType.MAIN:
                inforboxs.Add(tranLevel);
                inforboxStates.Add(InforBoxState.Level);
                break;
            default:
                bool isWorking = userFloorBox.getIsWorking();
                if (isWorking)
                {
                    inforboxs.Add(tranWorking);
                    inforboxStates.Add(InforBoxState.Working);

                    inforboxs.Add(tranLevel);
                    inforboxStates.Add(InforBoxState.Level);

                    inforboxs.Add(tranInCome);
                    inforboxStates.Add(InforBoxState.Worked);
                }
                else
                {
                    inforboxs.Add(tranLevel);
                    inforboxStates.Add(InforBoxState.Level);

                    inforboxs.Add(tranInCome);
                    inforboxStates.Add(InforBoxState.Worked);
                }
                break;
        }


        ShowInforBox(inforBoxIndex);
    }

    public void UpdateBox()
    {
        // Redraws the current page in place, which restarts the timer when it is the working page.
        ShowInforBox(this.inforBoxIndex);
    }



    public void InitBoxUI()
    {
        Building.BuildingType iBuildingType = floorBox.GetBuilding().GetBuildingType();
        // The localized building name is looked up by the building type's integer value.
        txtName.SetText(GameText.getInstance().GetStringNewLineFormat(GameText.getInstance().GetBuilding((int)iBuildingType)));
        imgBuilding.sprite = IconLoader.GetBuildingIcon(iBuildingType);
        imgBuilding.SetNativeSize();

        // Scales the icon uniformly by the smaller of the two axis ratios, so it fits the mask
        // with the margins applied. For example, a 200x200 mask and a 380x300 icon give 190/380 =
        // 0.5 and 180/300 = 0.6, so 0.5 is used.
        if (tranMask != null)
        {
            float IScaleX = ((tranMask.sizeDelta.x + spaceX) / tranBuilding.sizeDelta.x);
            float IScaleY = ((tranMask.sizeDelta.y + spaceY) / tranBuilding.sizeDelta.y);
            float IScaleSize = IScaleX < IScaleY ? IScaleX : IScaleY;
            tranBuilding.localScale = new Vector3(IScaleSize, IScaleSize, IScaleSize);
        }




        // The name text takes the same color as the lower background.
        Color iColor = UIBuildingBoxColor.GetBuildingBoxBGColor(iBuildingType);
        imgDownBG.color = iColor;
        txtName.SetColor(imgDownBG.color);


        //*--- Clear的較多的 ItemBar ---*//
        if (resObjs != null)
            for (int i = 0; i < resObjs.Count; i++)
            {
                // Destroys the rows from an earlier InitBoxUI before creating new ones, so rows do
                // not pile up when the panel is reused.
                DestroyObject(resObjs[i].gameObject);

            }

        resObjs = new List<ResTypeAndValueRowObj>();

        // Reads five type/count pairs from the building table: enum values 22 and 23, 24 and 25,
        // and so on up to 30 and 31. Each pair becomes one row unless its type is -1.
        int iResA = 22;
        int iResB = 30;
        for (int i = iResA; i <= iResB; i += 2)
        {

            int iResType = GameData_Building.GetBuildingValue(iBuildingType, (GameData_Building.BuildingDataEnum)i);
            int count = GameData_Building.GetBuildingValue(iBuildingType, (GameData_Building.BuildingDataEnum)(i + 1));

            AddItemRow(iResType, count);
        }
    }

    /// <summary>
    /// A resource type of -1 marks an empty slot and adds no row.
    /// </summary>
    public void AddItemRow(int _resType, int _count, bool _checkCount = false)
    {
        if (_resType == -1)
        {
            return;
        }

        GameObject gobj = Instantiate(resRowObject, Vector3.zero, Quaternion.identity) as GameObject;
        gobj.transform.name = string.Format("{0}", "_BtnRow");


        // After parenting, local position, rotation and scale are reset, so the row's placement
        // comes from tranItemLayer and not from where it was instantiated.
        gobj.transform.SetParent(tranItemLayer);
        gobj.transform.localPosition = Vector3.zero;
        gobj.transform.localEulerAngles = Vector3.zero;
        gobj.transform.localScale = Vector3.one;
        gobj.SetActive(true);

        ResTypeAndValueRowObj rowObj = gobj.GetComponent<ResTypeAndValueRowObj>();
        rowObj.Init(_resType, _count, -1);

        resObjs.Add(rowObj);
    }

    #region --- 左右箭頭 ---
    public void ShowNextInforBox()
    {
        // Wraps to 0 after the last page. With one page, the index stays at 0.
        int iIndex = (inforBoxIndex + 1) % inforboxs.Count;

        ShowInforBox(iIndex);
    }

    public void ShowPrevInforBox()
    {
        // From index 0, wraps to the last page.
        int iIndex = (inforBoxIndex - 1) < 0 ? (inforboxs.Count - 1) : inforBoxIndex - 1;
        ShowInforBox(iIndex);
    }
    #endregion

    public void ShowInforBox(int _index)
    {
        if (inforBoxIndex != _index)
        {
            SoundController.Instance().PlayButtonSound2();
        }
        // The old page is hidden using the index before it is overwritten.
        inforboxs[inforBoxIndex].gameObject.SetActive(false);

        inforBoxIndex = _index;
        inforboxs[inforBoxIndex].gameObject.SetActive(true);

        // Arrows show only when a neighbour exists without wrapping, so a single-page panel shows
        // neither.
        tranPrevArrow.gameObject.SetActive(inforBoxIndex > 0);
        tranNextArrow.gameObject.SetActive(inforBoxIndex < (inforboxs.Count - 1));

        switch (inforboxStates[inforBoxIndex])
        {
            case InforBoxState.Working:
                UpdateWorkingBox();
                break;
            case InforBoxState.Level:
                UpdateLevelBox();
                break;
            case InforBoxState.Worked:
                UpdateInComeBox();
                break;
        }
    }

    public void UpdateWorkingBox()
    {

        // Looked up fresh rather than read from userFloorBox, so the current working flag decides
        // between running the timer and drawing a finished bar.
        DataObject.UserFloorBox uFloorBox = StaticHelper.GetFloorBox(floorBox.GetID());
        if (uFloorBox.getIsWorking())
        {
            // Stops the previous coroutine before starting another, so repeated UpdateBox calls
            // keep a single timer.
            if (ienumTimer != null)
            {
                StopCoroutine(ienumTimer);
                ienumTimer = null;
            }
            ienumTimer = IEnumWorkTimer();
            StartCoroutine(ienumTimer);
        }
        else
        {
            txtTimer.SetText("0s");
            txtPercent.SetText("100%");
            txtGetCoin.SetText("x0");
            imgPercent.fillAmount = 1.0f;
        }


    }
    IEnumerator ienumTimer;
    IEnumerator IEnumWorkTimer()
    {
        DataObject.UserFloorBox uFloorBox = StaticHelper.GetFloorBox(floorBox.GetID());
        if (uFloorBox.getIsWorking())
        {
            long workStartTime = uFloorBox.getStartWorkTime();
            long workEndTime = uFloorBox.getEndWorkTime();
            long lNowTime = MonkeyTimer.GetTimeYMDHMSLong();
            float ICurrRangeTime = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, lNowTime);
            float IDefineRangeTime = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, workStartTime);
            float IPercent = 1f;
            while (true)
            {
                lNowTime = MonkeyTimer.GetTimeYMDHMSLong();
                ICurrRangeTime = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, lNowTime);
                IDefineRangeTime = MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(workEndTime, workStartTime);
                // Progress is 1 minus the end-to-now difference over the end-to-start difference,
                // clamped to 0..1. For example, 150 over 600 gives 0.75, shown as 75%. A zero span
                // keeps the value at 1, which ends the loop at once.
                if (IDefineRangeTime != 0)
                    IPercent = Mathf.Max(0, Mathf.Min(1f, (1f - ICurrRangeTime / IDefineRangeTime)));
                imgPercent.fillAmount = IPercent;


                txtTimer.SetText(string.Format("{0} : {1}", GameText.getInstance().GetOther(5), MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(workEndTime, lNowTime, true)));
                txtPercent.SetText(string.Format("{0:0}%",IPercent * 100f));


                // Stops once the bar is full; otherwise redraws each second.
                if (IPercent == 1.0f)
                    break;
                yield return new WaitForSeconds(1f);
            }
        }

        yield return null;
    }

    public void UpdateLevelBox()
    {
        txtLevel.SetText(string.Format("{0} {1}", GameText.getInstance().GetOther(3), userFloorBox.getLevel()));
        Building.BuildingType buildingType = floorBox.GetBuilding().GetBuildingType();


        // The experience needed comes from the upgrade table for this building type's upgrade type
        // at the current level.
        int iUpgradeType = GameData_Building.GetBuildingValue(buildingType, GameData_Building.BuildingDataEnum.UpGradeType);
        int iNeedExp = GameData_Building.GetUpgradeTypeValue(iUpgradeType, (int)userFloorBox.getLevel(), GameData_Building.UpGradeTypeDataEnum.Exp);
        txtExp.SetText(string.Format("({0}/{1})", userFloorBox.getExp(), iNeedExp));
        // The fill is experience over the amount needed: 30 of 120 gives 0.25 and the text
        // (30/120).
        imgExpPercent.fillAmount = (userFloorBox.getExp() * 1f) / (iNeedExp * 1f);

    }

    public void UpdateInComeBox()
    {
        // Totals are read from the cached userFloorBox, so they change only when ShowInforBox runs
        // again.
        txtWorkedTime.SetText(string.Format("{0}\r\n{1}",
            GameText.getInstance().GetOther(23),
            MonkeyTimer.TimeFormatYYMMDDHHMMSS_double(userFloorBox.getTotalWorkedTime())));

        txtInCome.SetText(string.Format("{0} : ",
            GameText.getInstance().GetOther(17)));

        txtInComeCount.SetText(string.Format("X{0}",
            AssemblyCSharp.FormatUtils.FormatPickCoin(userFloorBox.getTotalInCome())));


    }
    #endregion
}
