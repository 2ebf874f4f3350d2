using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// House requests. A house (MAIN building) asks for the items of one MissionSetData9 row and pays
/// its rewards; MissionData names the rows a house may ask for at each request level.
/// </summary>
public class GameData_MissionData : MonoBehaviour
{
    // Price to change a request.
    public static ResourceType PASS_MISSION_RES_TYPE = ResourceType.Gems;
    public static int PASS_MISSION_RES_COUNT = 3;

    // Price to skip the wait before the next request.
    public static ResourceType SKIP_NEXT_MISSION_TIME_RES_TYPE = ResourceType.Gems;
    public static int SKIP_NEXT_MISSION_TIME_RES_COUNT = 2;

    /// <summary>
    /// Column order of MissionSetData9; callers step through it as (type, count) pairs: 0-9 are
    /// five required pairs, 10-15 three reward pairs.
    /// </summary>
    public enum MissionSetDataEnum
    {
        ReqType1 = 0,
        ReqCount1,
        ReqType2,
        ReqCount2,
        ReqType3,
        ReqCount3,
        ReqType4,
        ReqCount4,
        ReqType5,
        ReqCount5,
        GetType1,
        GetCount1,
        GetType2,
        GetCount2,
        GetType3,
        GetCount3
    }

    /// <summary>
    /// Row = BuildingData MissionType, column = request level 0 to 9 (a higher level reads column 9).
    /// The value is the first of five MissionSetData9 rows (value to value + 4) the house picks from.
    /// </summary>
    public static ObscuredInt[,] MissionData = new ObscuredInt[,]
    {
        {0, 5, 5, 10, 10, 15, 15, 20, 20, 25}, //MissionType 0
        {5, 5, 10, 10, 15, 15, 20, 20, 25, 25}, //MissionType 1
        {10, 10, 15, 15, 20, 20, 25, 25, 25, 25}, //MissionType 2
    };

    /// <summary>
    /// Request rows, row index = the MissionID kept by the floor box. Codes: 6000+item, 1 coins,
    /// 3 star, 102 building exp (every row pays exp); -1 = empty slot. Reward counts are raised by
    /// GameData_Building.GetResCountByLevel when paid.
    /// </summary>
    public static ObscuredInt[,] MissionSetData9 = new ObscuredInt[,]
    {
//      ReqType1, ReqCount1 ... ReqType5, ReqCount5, GetType1, GetCount1, GetType2, GetCount2, GetType3, GetCount3
        {6006, 1, -1, 0, -1, 0, -1, 0, -1, 0, 102, 10, 1, 20, 3, 1}, //0
        {6006, 2, -1, 0, -1, 0, -1, 0, -1, 0, 102, 10, 1, 20, 3, 1}, //1
        {6006, 1, -1, 0, -1, 0, -1, 0, -1, 0, 102, 10, 1, 20, 3, 1}, //2
        {6006, 2, -1, 0, -1, 0, -1, 0, -1, 0, 102, 10, 1, 20, 3, 1}, //3
        {6006, 1, -1, 0, -1, 0, -1, 0, -1, 0, 102, 10, 1, 20, 3, 1}, //4
        {6006, 2, 6016, 2, -1, 0, -1, 0, -1, 0, 102, 15, 1, 40, 3, 2}, //5
        {6003, 2, 6006, 1, -1, 0, -1, 0, -1, 0, 102, 15, 1, 40, 3, 2}, //6
        {6001, 2, 6016, 1, -1, 0, -1, 0, -1, 0, 102, 15, 1, 40, 3, 2}, //7
        {6002, 2, 6006, 2, -1, 0, -1, 0, -1, 0, 102, 15, 1, 40, 3, 2}, //8
        {6003, 1, 6001, 1, 6016, 2, -1, 0, -1, 0, 102, 15, 1, 40, 3, 2}, //9
        {6000, 2, 6011, 2, -1, 0, -1, 0, -1, 0, 102, 20, 1, 80, 3, 3}, //10
        {6007, 2, 6004, 1, -1, 0, -1, 0, -1, 0, 102, 20, 1, 80, 3, 3}, //11
        {6010, 3, 6006, 2, -1, 0, -1, 0, -1, 0, 102, 20, 1, 80, 3, 3}, //12
        {6011, 3, 6001, 2, -1, 0, -1, 0, -1, 0, 102, 20, 1, 80, 3, 3}, //13
        {6000, 1, 6007, 1, 6002, 2, -1, 0, -1, 0, 102, 20, 1, 80, 3, 3}, //14
        {6005, 3, 6009, 2, -1, 0, -1, 0, -1, 0, 102, 25, 1, 150, 3, 4}, //15
        {6021, 1, 6000, 2, -1, 0, -1, 0, -1, 0, 102, 25, 1, 150, 3, 4}, //16
        {6022, 1, 6007, 2, -1, 0, -1, 0, -1, 0, 102, 25, 1, 150, 3, 4}, //17
        {6023, 1, 6004, 2, -1, 0, -1, 0, -1, 0, 102, 25, 1, 150, 3, 4}, //18
        {6005, 2, 6021, 1, 6011, 3, -1, 0, -1, 0, 102, 25, 1, 150, 3, 4}, //19
        {6014, 4, 6008, 3, -1, 0, -1, 0, -1, 0, 102, 30, 1, 250, 3, 5}, //20
        {6012, 2, 6029, 3, -1, 0, -1, 0, -1, 0, 102, 30, 1, 250, 3, 5}, //21
        {6029, 4, 6022, 1, -1, 0, -1, 0, -1, 0, 102, 30, 1, 250, 3, 5}, //22
        {6024, 2, 6023, 2, -1, 0, -1, 0, -1, 0, 102, 30, 1, 250, 3, 5}, //23
        {6014, 3, 6012, 1, 6021, 2, -1, 0, -1, 0, 102, 30, 1, 250, 3, 5}, //24
        {6015, 2, 6024, 3, -1, 0, -1, 0, -1, 0, 102, 40, 1, 400, 3, 6}, //25
        {6013, 1, 6030, 2, -1, 0, -1, 0, -1, 0, 102, 40, 1, 400, 3, 6}, //26
        {6030, 3, 6014, 5, -1, 0, -1, 0, -1, 0, 102, 40, 1, 400, 3, 6}, //27
        {6024, 4, 6012, 3, -1, 0, -1, 0, -1, 0, 102, 40, 1, 400, 3, 6}, //28
        {6015, 1, 6013, 1, 6029, 5, -1, 0, -1, 0, 102, 40, 1, 400, 3, 6}, //29
    };

    public static int GetMissionData(int _missionType, int _level)
    {
        return MissionData[_missionType, Mathf.Min(_level, MissionData.GetLength(1) - 1)];
    }

    public static int GetMissionSetData(int _id, MissionSetDataEnum _enum)
    {
        return MissionSetData9[_id, (int)_enum];
    }
}
