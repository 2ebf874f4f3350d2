/*
 * Keeps a static table of floor entries with their creation days, plus a packed string of sell
 * entries, and has editor context-menu methods that log both. GetFloorValue reads one cell by row
 * index, and its Floor.FloorType overload only casts the enum to that index. SellList is a
 * '|'-separated list of entries, each made of four ','-separated numbers. GetSellList hands out
 * the raw string, and only PrintSellList parses it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameData_Floor : MonoBehaviour
{
    public enum FloorDataEnum
    {
        FloorID = 0,
        CreateDay = 1,
        KEEP1 = 2,
        KEEP2 = 3,
    }

    /// <summary>
    /// The row index equals FloorID, CreateDay is stored as an eight-digit year-month-day number,
    /// and KEEP1 and KEEP2 are zero in every row.
    /// </summary>
    public static ObscuredInt[,] FloorData = new ObscuredInt[,]
    {
        {0, 20160901, 0, 0}, //ShopSuperMarket
        {1, 20160902, 0, 0}, //ShopComputer
        {2, 20160903, 0, 0}, //ShopFashion
        {3, 20160927, 0, 0}, //FlowersStore
        {4, 20161014, 0, 0}, //BeautySalon
        {5, 20161014, 0, 0}, //BikeShop
        {6, 20161014, 0, 0}, //DeliveryStation
        {7, 20161014, 0, 0}, //ThirdFloorEmpty
        {8, 20161014, 0, 0}, //FourthFloorEmpty
        {9, 20161108, 0, 0}, //Cinema 1
        {10, 20161110, 0, 0}, //Republic
        {11, 20161110, 0, 0}, //Cafe
        {12, 20161110, 0, 0}, //McDonalds
        {13, 20161110, 0, 0}, //BookStore
        {14, 20161116, 0, 0}, //Studio
        {15, 20161116, 0, 0}, //Music Store
        {16, 20161117, 0, 0}, //FirstAidStation
        {17, 20161201, 0, 0}, //Office 4
        {18, 20161201, 0, 0}, //Office 2
        {19, 20161219, 0, 0}, //StaffOffice 2
        {20, 20161219, 0, 0}, //StaffOffice
        {21, 20161222, 0, 0}, //Office 1
        {22, 20161223, 0, 0}, //Office 3
        {23, 20161223, 0, 0}, //Floor 24
    };

    [ContextMenu("PrintFloorData")]
    public void PrintFloorData()
    {
        int _count = FloorData.GetLength(0);

        System.Text.StringBuilder _SB = new System.Text.StringBuilder();

        for (int i = 0; i < _count; i++)
        {
            // FloorID is cast to FloorBox.FloorBoxType, so the log shows that enum's member name,
            // or the bare number when no member matches.
            _SB.Append(string.Format("{0}] {1}({2})", i, (FloorBox.FloorBoxType)GetFloorValue(i, FloorDataEnum.FloorID), GetFloorValue(i, FloorDataEnum.CreateDay)));
            _SB.Append("\r\n");
        }
        Debug.Log(_SB.ToString());
    }

    public static int GetFloorValue(Floor.FloorType _floorType, GameData_Floor.FloorDataEnum _enum)
    {
        return GameData_Floor.GetFloorValue((int)_floorType, _enum);
    }

    public static int GetFloorValue(int _id, GameData_Floor.FloorDataEnum _enum)
    {
        // There is no bounds check, so an _id outside 0 to 23 or an enum value beyond KEEP2 throws
        // IndexOutOfRangeException.
        return FloorData[_id, (int)_enum];
    }

    public static ObscuredString SellList = "1,1,10,1|2,1,20,1|3,1,80,1|6,1,120,1|10,1,200,1|5,1,300,1|11,1,500,1|12,1,700,1|15,1,900,1|23,1,1000,1|7,1,600,1|8,1,800,1|14,1,1200,1|9,1,1500,1|22,2,5,1|20,2,10,1|19,2,15,1|18,2,20,1|17,2,25,1|-1,2,10,1";
    
    [ContextMenu("PrintSellList")]
    public void PrintSellList()
    {
        // ToString reads the plain value of the ObscuredString before it is split on '|'.
        string[] _data = SellList.ToString().Split(new char[] { '|' });

        System.Text.StringBuilder _SB = new System.Text.StringBuilder();

        for (int i = 0; i < _data.Length; i++)
        {
            string[] _dataList = _data[i].Split(new char[] { ',' });
            // The fields are read as floor type, ResourceType and amount, so "22,2,5,1" logs floor
            // type 22, then resource type 2, then 5. The fourth field is never read, and a
            // non-numeric field makes int.Parse throw FormatException.
            _SB.Append(string.Format("{0} Sell : {1} {2}", (Floor.FloorType)(int.Parse(_dataList[0])), (ResourceType)(int.Parse(_dataList[1])),int.Parse(_dataList[2])));
            _SB.Append("\r\n");
        }
        Debug.Log(_SB.ToString());
    }

    public static string GetSellList()
    {
        // The implicit ObscuredString-to-string conversion returns the whole packed list unparsed.
        return SellList;
    }
}
