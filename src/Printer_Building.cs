/*
 * Builds an editor list of buildings. Init first parses the building sell list into sellDatas. It
 * then creates one row from a prefab under the scroll view for each BuildingData row whose
 * BuildResLevel is not -1, and passes the row its index and matching sale entry. The exit button
 * loads the editor main scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 에디터 데이터 출력 (건물)
/// </summary>
public class Printer_Building : MonoBehaviour
{

    #region [UI]

    [Header("UI")]
    public Transform tranScrollView;
    public Button btnExit;

    public List<PBuildingRowObj> buildingRowObjs;

    #endregion

    public List<SellListData> sellDatas;

    #region [ROW_OBJ]
    [Header("RowObj")]
    public GameObject rowBuildingObj;

    #endregion

    void Start()
    {
        Init();
    }

    public void ButtonClick(Button _btn)
    {
        if(_btn == btnExit)
        {//[고치기 전용 나가기]
            Application.LoadLevel(GameConfig.EDITOR_DISPLAYER_MAIN);
        }
    }

    #region [INIT]

    /// <summary>
    /// 모든 건물 불러오기
    /// </summary>
    public void Init()
    {
        InitSellListData();

        buildingRowObjs = new List<PBuildingRowObj>();

        int total = GameData_Building.BuildingData.GetLength(0);
        for (int i = 0; i < total; i++)
        {
            // The row index doubles as the Building.BuildingType value, here and in the row name
            // and sale lookup below.
            if (GameData_Building.GetBuildingValue(i, GameData_Building.BuildingDataEnum.BuildResLevel) == -1)
            {//제외 건물이면 패스, 건설레벨이 -1
                continue;
            }

            GameObject rowObj = Instantiate(rowBuildingObj, Vector3.zero, Quaternion.identity) as GameObject;
            // SetParent keeps the world position, so the local position, rotation and scale are
            // reset afterwards to sit the row flush in the scroll view.
            rowObj.transform.SetParent(tranScrollView);
            rowObj.name = ((Building.BuildingType)i).ToString();
            rowObj.transform.localPosition = Vector3.zero;
            rowObj.transform.localEulerAngles = Vector3.zero;
            rowObj.transform.localScale = Vector3.one;
            rowObj.gameObject.SetActive(true);

            PBuildingRowObj rowData = rowObj.GetComponent<PBuildingRowObj>();
            // The sale data is null when no on-sale entry matches this building type.
            rowData.Init(i, GetSellListData((Building.BuildingType)i));


            buildingRowObjs.Add(rowData);
        }
    }

    private bool InitSellListData()
    {
        sellDatas = new List<SellListData>();
        string[] tempSplit = GameData_Building.GetSellList().Split('|');
        for (int i = 0; i < tempSplit.Length; i++)
        {
            SellListData tempData = new SellListData();
            // The index passed is the count of entries kept so far, not i, so skipped off-sale
            // entries leave no gaps.
            if(tempData.Init(sellDatas.Count, tempSplit[i]))
            {
                if(tempData.onSell == true)
                {
                    sellDatas.Add(tempData);
                }
            }
            else
            {
                // A parse failure ends parsing with false; entries added before it stay in
                // sellDatas.
                return false;
            }
            
        }

        return true;
    }

    public SellListData GetSellListData(Building.BuildingType _buildingType)
    {
        for (int i = 0; i < sellDatas.Count; i++)
        {
            if(sellDatas[i].GetBuildingType() == _buildingType)
            {
                return sellDatas[i];
            }
        }
        return null;
    }
    #endregion
}
