using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Data half of GameData_Default: the default island, area unlock costs, island levels, rubble and
/// gift box tables and the tuning values. The enums and getters are in GameData_Default.cs.
/// </summary>
public partial class GameData_Default : MonoBehaviour
{
    /// <summary>
    /// Highest island level; IslandLevel has a row for every level from 0 to this one.
    /// </summary>
    public static int MAX_ISLAND_LEVEL = 36;

    /// <summary>
    /// One row per main-map floor box, row index = floor box ID (40 boxes, 4 per map row). Floor is
    /// a Floor.FloorType, Building a Building.BuildingType (0 = empty ground), GroupID the area
    /// (a row of UnLockFloorData), DisplayIndex 1 = shown, UnLockIndex 1 = open at start and 0 =
    /// locked until its area is bought, Msg -1 = no label (else MsgIndex is the message id, its
    /// sign the tilt), Flip 1 = mirrored. Area 0 (boxes 0-15) is open; areas 1-3 hold 8 boxes each
    /// and open in that order.
    /// </summary>
    public static ObscuredInt[,] DefaultFloorBoxData = new ObscuredInt[,]
    {
//      Floor, Building, GroupID, DisplayIndex, UnLockIndex, Msg, MsgIndex, Flip
        {0, 59, 0, 1, 1, -1, 0, 0}, //0 _9_CASTLE_1_FIRST_0_59
        {0, 0, 0, 1, 1, -1, 0, 0}, //1
        {0, 0, 0, 1, 1, -1, 0, 0}, //2
        {0, 0, 0, 1, 1, -1, 0, 0}, //3
        {0, 0, 0, 1, 1, -1, 0, 0}, //4
        {0, 29, 0, 1, 1, -1, 0, 0}, //5 _7_RUBBLISH_1_STONE_1_29
        {0, 32, 0, 1, 1, -1, 0, 0}, //6 _7_RUBBLISH_4_TREE_2_32
        {0, 0, 0, 1, 1, -1, 0, 0}, //7
        {0, 0, 0, 1, 1, -1, 0, 0}, //8
        {0, 0, 0, 1, 1, -1, 0, 0}, //9
        {0, 30, 0, 1, 1, -1, 0, 0}, //10 _7_RUBBLISH_2_STONE_1_30
        {0, 0, 0, 1, 1, -1, 0, 0}, //11
        {0, 32, 0, 1, 1, -1, 0, 0}, //12 _7_RUBBLISH_4_TREE_2_32
        {0, 0, 0, 1, 1, -1, 0, 0}, //13
        {0, 0, 0, 1, 1, -1, 0, 0}, //14
        {0, 0, 0, 1, 1, -1, 0, 0}, //15
        {0, 0, 1, 1, 0, -1, 0, 0}, //16
        {0, 0, 1, 1, 0, -1, 0, 0}, //17
        {0, 82, 1, 1, 0, -1, 0, 0}, //18 _12_LUCK_0_LUCKDROP_1_82
        {0, 0, 1, 1, 0, -1, 0, 0}, //19
        {0, 31, 1, 1, 0, -1, 0, 0}, //20 _7_RUBBLISH_3_STONE_1_31
        {0, 32, 1, 1, 0, -1, 0, 0}, //21 _7_RUBBLISH_4_TREE_2_32
        {0, 0, 1, 1, 0, -1, 0, 0}, //22
        {0, 67, 1, 1, 0, -1, 0, 0}, //23 _10_WAR_1_PYRAMID_0_67
        {0, 0, 2, 1, 0, -1, 0, 0}, //24
        {0, 0, 2, 1, 0, -1, 0, 0}, //25
        {0, 64, 2, 1, 0, -1, 0, 0}, //26 _7_RUBBLISH_5_STONE_1_64
        {0, 0, 2, 1, 0, -1, 0, 0}, //27
        {0, 32, 2, 1, 0, -1, 0, 0}, //28 _7_RUBBLISH_4_TREE_2_32
        {0, 0, 2, 1, 0, -1, 0, 0}, //29
        {0, 0, 2, 1, 0, -1, 0, 0}, //30
        {0, 68, 2, 1, 0, -1, 0, 0}, //31 _10_WAR_2_VOLCANIC_1_68
        {0, 0, 3, 1, 0, -1, 0, 0}, //32
        {0, 0, 3, 1, 0, -1, 0, 0}, //33
        {0, 64, 3, 1, 0, -1, 0, 0}, //34 _7_RUBBLISH_5_STONE_1_64
        {0, 0, 3, 1, 0, -1, 0, 0}, //35
        {0, 32, 3, 1, 0, -1, 0, 0}, //36 _7_RUBBLISH_4_TREE_2_32
        {0, 0, 3, 1, 0, -1, 0, 0}, //37
        {0, 0, 3, 1, 0, -1, 0, 0}, //38
        {0, 69, 3, 1, 0, -1, 0, 0}, //39 _10_WAR_3_WEBCAVE_2_69
    };

    /// <summary>
    /// Row index = GroupID; up to five (resource code, count) pairs paid to open the area, -1 = unused.
    /// </summary>
    public static ObscuredInt[,] UnLockFloorData = new ObscuredInt[,]
    {
//      GroupID, ResType1, Count1, ResType2, Count2, ResType3, Count3, ResType4, Count4, ResType5, Count5
        {0, -1, 0, -1, 0, -1, 0, -1, 0, -1, 0},
        {1, 1, 300, -1, 0, -1, 0, -1, 0, -1, 0},
        {2, 1, 1500, 6016, 10, -1, 0, -1, 0, -1, 0},
        {3, 1, 5000, 6016, 20, 6014, 10, -1, 0, -1, 0},
    };

    /// <summary>
    /// Row index = island level; Exp is the island exp needed to leave that level.
    /// </summary>
    public static ObscuredInt[,] IslandLevel = new ObscuredInt[,]
    {
//      Level, Exp
        {0, 10},
        {1, 10},
        {2, 30},
        {3, 60},
        {4, 100},
        {5, 150},
        {6, 210},
        {7, 280},
        {8, 360},
        {9, 450},
        {10, 550},
        {11, 660},
        {12, 780},
        {13, 910},
        {14, 1050},
        {15, 1200},
        {16, 1360},
        {17, 1530},
        {18, 1710},
        {19, 1900},
        {20, 2100},
        {21, 2310},
        {22, 2530},
        {23, 2760},
        {24, 3000},
        {25, 3250},
        {26, 3510},
        {27, 3780},
        {28, 4060},
        {29, 4350},
        {30, 4650},
        {31, 4960},
        {32, 5280},
        {33, 5610},
        {34, 5950},
        {35, 6300},
        {36, 6660},
    };

    /// <summary>
    /// Rubble that may be dropped on empty ground; row 3 is the only one used below island level 8.
    /// </summary>
    public static ObscuredInt[,] RubblishData = new ObscuredInt[,]
    {
//      EnumIndex, BuildingID
        {0, 30},
        {1, 31},
        {2, 32},
        {3, 29},
        {4, 64},
    };

    /// <summary>
    /// Gift boxes: three (resource code, count) pairs, -1 = unused, and the island level needed.
    /// Row index = GiftBoxIndex.
    /// </summary>
    public static ObscuredInt[,] GiftBoxData = new ObscuredInt[,]
    {
//      GiftBoxIndex, ResType1, Count1, ResType2, Count2, ResType3, Count3, ReqLevel
        {0, 1, 50, -1, 0, -1, 0, 0},
        {1, 6006, 3, 6016, 2, -1, 0, 0},
        {2, 1, 100, 6001, 3, 6003, 3, 3},
        {3, 2, 2, 1, 100, -1, 0, 5},
        {4, 6025, 1, 6026, 1, 6028, 2, 8},
        {5, 2, 5, 6014, 5, 1, 300, 12},
    };

    /// <summary>
    /// Item IDs (the caller adds 6000) a killed monster may leave; -1 = nothing.
    /// </summary>
    public static int[] GET_RANDOM_FIGHT_GIFT = new int[] { -1, -1, -1, -1, 0, 1, 6, 14, 16, 25, 26, 27, 28 };

    /// <summary>
    /// Item IDs (the caller adds 6000) of the free adventure weapons.
    /// </summary>
    public static int[] GET_RANDOM_ADVENTURE_ITEM = new int[] { 25, 26, 27, 28 };

    // Coins per island level paid for watching a video.
    public static int FREE_COIN_COUNT = 50;

    // Offset in px that keeps info boxes beside the finger.
    public static float FINGER_SIZE_WIDTH = 60f;

    // Resource code of the gift box paid after enough finished jobs (6000 + _SPECIAL_ADVBOX_31).
    public static int ADVERTISING_GIFTBOX_ITEM_ID = 6031;

    // A killed monster gives +1 defence power with a chance of 1 in N.
    public static int GET_DEFENCE_POWER_RANGE = 5;

    // A finished job gives 1 to VALUE - 1 bonus coins with a chance of 1 in RANGE.
    public static int GET_FINISH_WORKING_COIN_RANGE = 5;
    public static int GET_FINISH_WORKING_COIN_VALUE = 21;

    // Seconds between two free adventure weapon claims.
    public static int GET_FREE_ADVENTURE_ITEM_TIME = 3600;

    // While this main-map box (first box of area 2) is locked the adventure button names the area.
    public static int LOCK_ADVENTURE_MAP_AREAID = 2;
    public static int LOCK_ADVENTURE_MAP_FLOORBOXID = 24;
}
