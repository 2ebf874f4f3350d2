using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;

/// <summary>
/// Static building table: each row is one building ID, columns follow BuildingDataEnum. Every
/// getter indexes the arrays directly, so an ID or level outside the loaded rows throws
/// IndexOutOfRange.
/// </summary>
public partial class GameData_Building : MonoBehaviour
{
    //각 집 정보
    //0,BuildingID,BuildingType
    //1,FloorBoxType,
    //2,TypeIndex,
    //3,SubeType,
    //4,CreateDay,
    //5,SellOutReqType1, :판매량 주체(식량,물,돌,청동,금화,호박)
    //6,SellOutVal1, :주체의 판매량
    //7,AddActor, :액터 추가 여부
    //8,ActorID,
    //9,StoreVal,
    //10,CivilVal,
    //11,DefenceVal,
    //12,UseResType1,
    //13,UseCount1,
    //14,UseResType2,
    //15,UseCount2,
    //16,UseResType3,
    //17,UseCount3,
    //18,UseResType4,
    //19,UseCount4,
    //20,UseResType5,
    //21,UseCount5,
    //22,GetResType1,
    //23,GetCount1,
    //24,GetResType2,
    //25,GetCount2,
    //26,GetResType3,
    //27,GetCount3,
    //28,GetResType4,
    //29,GetCount4,
    //30,GetResType5,
    //31,GetCount5,
    //32,GetTime,
    //33 WorkCoin,
    //34 WorkTime,
    //35 WorkerCount,
    //36 : UpGradeType, :업그레이드 타입(HOUSE, BUILDING, STORE)
    //37 : MissionType
    //38 : BuildResType
    //39 : BuildResCount
    //40 : BuildResLevel
    //41 : BuildMaxCount
    //42,BuildWorkerCount,
    //43,BuildTime,
    //44,Special

    public static ObscuredInt[,] BuildingData;
    //판매 정보

    //식량,16
    //물,17
    //돌,18
    //청동,19
    //금화,20
    //호박,21


    public static ObscuredString SellList;  //200,16,10|340,17,20|380,17,30
    //0 HOUSE   : 집 업그레이드
    //1 BUILDING: 실내 건물 업그레이드
    //2 STORE   : 창고 업그레이드

    #region UpGradeData
    //0 HOUSE   : 집 업그레이드
    //1 BUILDING: 실내 건물 업그레이드
    //2 STORE   : 창고 업그레이드
    public static ObscuredInt[,] UpGradeData0;

    //0 HOUSE   : 집 업그레이드
    //1 BUILDING: 실내 건물 업그레이드
    //2 STORE   : 창고 업그레이드
    public static ObscuredInt[,] UpGradeData1;
    #endregion

    #region UpGradeType
    //0 HOUSE   : 집 업그레이드
    //1 BUILDING: 실내 건물 업그레이드
    //2 STORE   : 창고 업그레이드
    public static ObscuredInt[,] UpGradeType0;

    //0 HOUSE   : 집 업그레이드
    //1 BUILDING: 실내 건물 업그레이드
    //2 STORE   : 창고 업그레이드
    public static ObscuredInt[,] UpGradeType1;

    //0 HOUSE   : 집 업그레이드
    //1 BUILDING: 실내 건물 업그레이드
    //2 STORE   : 창고 업그레이드
    public static ObscuredInt[,] UpGradeType2;
    #endregion

    public enum UpGradeDataEnum
    {
        LevelID, ResType1, Count1, ResType2, Count2, ResType3, Count3, ResType4, Count4
    }

    public enum UpGradeType
    {
        HOUSE,          // 0 집 업그레이드
        BUILDING,       // 1 실내 건물 업그레이드
        STORE           // 2 창고 업그레이드
    }

    public enum UpGradeTypeDataEnum
    {
        LevelID, Exp
    }

    /// <summary>
    /// Member order is the column index into BuildingData, so inserting or reordering members
    /// shifts every lookup.
    /// </summary>
    public enum BuildingDataEnum
    {
        // 0~ 4 건물 기본 정보
        BuildingID,     // 0 건물ID
        FloorBoxType,   // 1 건물타입
        TypeIndex,      // 2 타입 인덱스
        SubeType,       // 3 서브타입
        CreateDay,      // 4 건설일

        // 5~ 6 판매 정보
        SellOutReqType1,// 5 판매 주체
        SellOutVal1,    // 6 판매량

        // 7~ 8 액터 정보
        AddActor,       // 7 액터 추가
        ActorID,        // 8 액터ID

        // 9~ 11 건설 정보
        StoreVal,       // 9 창고 보너스 
        CivilVal,       // 10 시민 보너스
        DefenceVal,     // 11 방위력 보너스
        
        // 12~ 21 생산에 필요한 재료
        UseResType1,    // 12 소모자원 종류1
        UseCount1,      // 13 소모자원 개수1
        UseResType2,    // 14 소모자원 종류2
        UseCount2,      // 15 소모자원 개수2
        UseResType3,    // 16 소모자원 종류3
        UseCount3,      // 17 소모자원 개수3
        UseResType4,    // 18 소모자원 종류4
        UseCount4,      // 19 소모자원 개수4
        UseResType5,    // 20 소모자원 종류5
        UseCount5,      // 21 소모자원 개수5

        // 22~ 31 생산 정보
        GetResType1,    // 22 획득자원 종류1
        GetCount1,      // 23 획득자원 개수1
        GetResType2,    // 24 획득자원 종류2
        GetCount2,      // 25 획득자원 개수2
        GetResType3,    // 26 획득자원 종류3
        GetCount3,      // 27 획득자원 개수3
        GetResType4,    // 28 획득자원 종류4
        GetCount4,      // 29 획득자원 개수4
        GetResType5,    // 30 획득자원 종류5
        GetCount5,      // 31 획득자원 개수5

        GetTime,        // 32 생산시간

        // 33~ 
        WorkCoin,       // 33 일할때 획득 코인
        WorkTime,       // 34 일 시간
        WorkerCount,    // 35 일꾼 수

        // 36 업그레이드 
        UpGradeType,    // 36 : 업그레이드(HOUSE, BUILDING, STORE)

        // 37 : 건물 MissionType
        MissionType,    // 37 Misstion 타입

        // 38~ 40 Resolve
        BuildResType,   // 38 
        BuildResCount,  // 39
        BuildResLevel,  // 40

        // 41 ~건물 최대개수
        BuildMaxCount,  // 41

        // 42 ~ 건물 건설정보
        BuildWorkerCount, // 42
        BuildTime,      // 43
        Special,        // 44
    }

    /// <summary>
    /// Dumps only columns 0 to 40, so BuildMaxCount, BuildWorkerCount, BuildTime and Special never
    /// appear in the log.
    /// </summary>
    public static void InitBuildingData()
    {
        int count = BuildingData.GetLength(0);
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < count; i++) {
            for (int p = 0; p < 41; p++) {
                sb.Append(string.Format("{0} ", GetBuildingValue(i, (GameData_Building.BuildingDataEnum)p)));
            }
            sb.Append("\r\n");
        }
        Debug.Log(sb.ToString());
    }

    [ContextMenu("PrintBuildingData")]
    public void PrintBuildingData()
    {
        int count = BuildingData.GetLength(0);
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < count; i++)
        {
            for (int p = 0; p < 41; p++)
            {
                sb.Append(string.Format("{0} ", GetBuildingValue(i, (GameData_Building.BuildingDataEnum)p)));
            }
            sb.Append("\r\n");
        }
        Debug.Log(sb.ToString());
    }

    [ContextMenu("PrintSellOutVal")]
    public void PrintSellOutVal()
    {
        int count = BuildingData.GetLength(0);
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < count; i++)
        {
            sb.Append(string.Format("{0} SellOut : {1} {2}",
                    ((Building.BuildingType)i),
                    ((ResourceType)GetBuildingValue(i, BuildingDataEnum.SellOutReqType1)),
                    (GetBuildingValue(i, BuildingDataEnum.SellOutVal1))
            ));
            sb.Append("\r\n");
        }
        Debug.Log(sb.ToString());
    }

    public static int GetBuildingValue(Building.BuildingType _buildingType, GameData_Building.BuildingDataEnum _enum)
    {
        return GetBuildingValue((int)_buildingType, _enum);
    }

    public static int GetBuildingValue(int _id, GameData_Building.BuildingDataEnum _enum)
    {
        return (int)BuildingData[_id, (int)_enum];
    }

    /// <summary>
    /// Level 1 or below sells for the base value; level 2 adds 10 and each further level adds 20
    /// more. Example: base 200 at level 4 gives 200 + 10 + 2*20 = 250.
    /// </summary>
    public static int GetSellValueByLevel(Building.BuildingType _buildingType, int _buildingLevel)
    {
        if (_buildingLevel > 1)
        {
            return GetBuildingValue(_buildingType, BuildingDataEnum.SellOutVal1) + (10 + (_buildingLevel - 2) * 20);
        }
        else
        {
            return GetBuildingValue(_buildingType, BuildingDataEnum.SellOutVal1);
        }
    }

    /// <summary>
    /// Lower numbers come first; any FloorBoxType not listed falls to 100, after all named types.
    /// </summary>
    public static int GetSortOrder(int _buildingID)
    {
        FloorBox.FloorBoxType type = (FloorBox.FloorBoxType)GetBuildingValue(_buildingID, BuildingDataEnum.FloorBoxType);
        switch (type)
        {
            case FloorBox.FloorBoxType.MAIN:
                return 10;
            case FloorBox.FloorBoxType.TREE:
                return 20;
            case FloorBox.FloorBoxType.FOOD:
                return 30;
            case FloorBox.FloorBoxType.FARM:
                return 50;
            case FloorBox.FloorBoxType.STORE:
                return 70;
            case FloorBox.FloorBoxType.SHOP:
                return 80;
            case FloorBox.FloorBoxType.DEFENCE:
                return 90;
            default:
                return 100;
        }
    }

    /// <summary>
    /// Each "|" entry must have three comma-separated integers (building, resource, amount); an
    /// empty or short entry makes int.Parse or data[2] throw.
    /// </summary>
    [ContextMenu("PrintSellList")]
    public void PrintSellList()
    {
        string[] sellArray = SellList.ToString().Split('|');
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < sellArray.Length; i++)
        {
            string[] data = sellArray[i].Split(',');
            sb.Append(string.Format("{0} Sell : {1} {2}",
                    ((Building.BuildingType)(int.Parse(data[0]))),
                    ((ResourceType)(int.Parse(data[1]))),
                    (int.Parse(data[2]))
            ));
            sb.Append("\r\n");
        };
        Debug.Log(sb.ToString());
    }

    public static  string GetSellList()
    {
        return SellList;
    }

    /// <summary>
    /// HOUSE reads UpGradeData0; BUILDING, STORE and any unknown ID all share UpGradeData1.
    /// </summary>
    public static int GetUpgradeValue(int _upgradeTypeID, int _level, GameData_Building.UpGradeDataEnum _enum)
    {
        switch ((GameData_Building.UpGradeType)_upgradeTypeID)
        {
            case GameData_Building.UpGradeType.HOUSE:
                return (int)UpGradeData0[_level, (int)_enum];
            case GameData_Building.UpGradeType.BUILDING:
            case GameData_Building.UpGradeType.STORE:
            default:
                return (int)UpGradeData1[_level, (int)_enum];
        }
    }

    /// <summary>
    /// Any ID other than 1 or 2, including negatives, reads UpGradeType0.
    /// </summary>
    public static int GetUpgradeTypeValue(int _upgradeTypeID, int _level, GameData_Building.UpGradeTypeDataEnum _enum)
    {
        switch (_upgradeTypeID)
        {
            default:
            case 0:
                return (int)UpGradeType0[_level, (int)_enum];
            case 1:
                return (int)UpGradeType1[_level, (int)_enum];
            case 2:
                return (int)UpGradeType2[_level, (int)_enum];
        }
    }

    #region Resolve
    public static ObscuredInt[,] BuildingResLevelCountData;

    /// <summary>
    /// Pairs of level and count columns, read as consecutive column indexes of
    /// BuildingResLevelCountData.
    /// </summary>
    public enum BuildingResLevelCountDataEnum
    {
        Level1, Count1,
        Level2, Count2,
        Level3, Count3
    }

    public static int GetBuildingResLevelCountValue(Building.BuildingType _buildingType, GameData_Building.BuildingResLevelCountDataEnum _enum)
    {
        return GetBuildingResLevelCountValue((int)_buildingType, _enum);
    }

    public static int GetBuildingResLevelCountValue(int _buildingID, GameData_Building.BuildingResLevelCountDataEnum _enum)
    {
        return (int)BuildingResLevelCountData[_buildingID, (int)_enum];
    }
    #endregion

    #region Special

    /// <summary>
    /// Percent of time removed: 3 per level above 1. Level 1 gives 0, level 5 gives 12. Nothing
    /// caps it, so level 35 or above reaches 100% or more.
    /// </summary>
    public static int GetSubTimeValueByLevel(int _buildingLevel)
    {
        //각 % 만큼 시간이 감소
        return (((_buildingLevel - 1) * 2) + (_buildingLevel - 1));
    }

    /// <summary>
    /// Applies the percent cut and truncates toward zero. Example: time 100 at level 5 gives 100 -
    /// 12 = 88; time 10 at level 2 gives 9.7, stored as 9.
    /// </summary>
    public static int GetSubTimeValueByLevel(int _buildingLevel, int _time)
    {
        int data = GetSubTimeValueByLevel(_buildingLevel);

        int result = (int)(_time + _time * (-1f * data / 100f));
        return result;
    }

    /// <summary>
    /// Store bonus is 1.5 per level above 1, floored. Level 2 gives 1, level 3 gives 3, level 4
    /// gives 4.
    /// </summary>
    public static int GetStoreValueByLevel(int _buildingLevel)
    {
        return (int)Mathf.Floor((_buildingLevel - 1) / 2f * 3f);
    }

    /// <summary>
    /// One extra resource for every two full levels: level 1 gives 0, level 2 and 3 give 1.
    /// </summary>
    public static int GetResCountByLevel(int _buildingLevel)
    {
        return (int)Mathf.Floor(_buildingLevel / 2f);
    }

    public static int GetResCountByLevel(int _buildingLevel, int _count)
    {
        int data = GetResCountByLevel(_buildingLevel);
        int result = _count + data;

        return result;
    }

    /// <summary>
    /// Five coins per level above 1; level 1 gives 0 and level 0 gives -5.
    /// </summary>
    public static int GetWorkCoinByLevel(int _buildingLevel)
    {
        return (int)Mathf.Floor((_buildingLevel - 1) * 5);
    }

    #endregion
}
