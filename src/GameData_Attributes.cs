/*
 * Static lookup tables of attribute effects for three groups: house, work and soldier. Each table
 * is a two-dimensional ObscuredInt array. Each row holds an attribute ID, a type, a level from 1
 * to 5 and a signed value. A matching enum names the columns, and a getter reads one cell as int.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class GameData_Attributes : MonoBehaviour
{
    /// <summary>
    /// The member order must match the column order of AttributesHouseData, because the getter
    /// casts the member straight to a column index.
    /// </summary>
    public enum AttributesHouseDataEnum
    {
        AttributesID,                   //属性ID
        TypeID,                         //类型
        Level,                          //等级
        Value,                          //值
    }

    /// <summary>
    /// Reads by array position, not by searching column 0. This works because each row's ID equals
    /// its row index. Any _id outside 0 to 19 throws IndexOutOfRangeException. For example, (9,
    /// Value) reads {9, 1, 3, 10} and returns 10.
    /// </summary>
    public static int GetAttributesHouseValue(int _id, AttributesHouseDataEnum _enum)
    {
        return AttributesHouseData[_id, (int)_enum];
    }

    /// <summary>
    /// Rows go in groups of four per level, over types 0, 1, 3 and 4. Type 0 is always negative,
    /// and the values grow with level, from 5 at level 1 to 15 at level 5.
    /// </summary>
    public static ObscuredInt[,] AttributesHouseData = new ObscuredInt[,]
    {
        /********属性ID********/    /******类型******/                            /******等级******/        /******值******/
        {0, 0, 1, -5},
        {1, 1, 1, 5},
        {2, 3, 1, 5},
        {3, 4, 1, 5},
        {4, 0, 2, -7},
        {5, 1, 2, 7},
        {6, 3, 2, 7},
        {7, 4, 2, 7},
        {8, 0, 3, -10},
        {9, 1, 3, 10},
        {10, 3, 3, 10},
        {11, 4, 3, 10},
        {12, 0, 4, -12},
        {13, 1, 4, 12},
        {14, 3, 4, 12},
        {15, 4, 4, 12},
        {16, 0, 5, -15},
        {17, 1, 5, 15},
        {18, 3, 5, 15},
        {19, 4, 5, 15},
    };

    /// <summary>
    /// The member order must match the columns of AttributesWorkData, since it is used as the
    /// column index.
    /// </summary>
    public enum AttributesWorkDataEnum
    {
        AttributesID,                   //属性ID
        TypeID,                         //类型
        Level,                          //等级
        Value,                          //值
    }

    /// <summary>
    /// Reads a cell directly; valid _id values are 0 to 24. For example, (7, Value) reads {7, 2, 2,
    /// -4} and returns -4.
    /// </summary>
    public static int GetAttributesWorkValue(int _id, AttributesWorkDataEnum _enum)
    {
        return AttributesWorkData[_id, (int)_enum];
    }

    /// <summary>
    /// Each level has five rows, one for each type 0 to 4. Types 0 and 2 are negative, so row n has
    /// level n / 5 + 1.
    /// </summary>
    public static ObscuredInt[,] AttributesWorkData = new ObscuredInt[,]
    {
        /********属性ID********/    /******类型******/                            /******等级******/        /******值******/
        {0, 0, 1, -5},
        {1, 1, 1, 5},
        {2, 2, 1, -2},
        {3, 3, 1, 5},
        {4, 4, 1, 5},
        {5, 0, 2, -7},
        {6, 1, 2, 7},
        {7, 2, 2, -4},
        {8, 3, 2, 7},
        {9, 4, 2, 7},
        {10, 0, 3, -10},
        {11, 1, 3, 10},
        {12, 2, 3, -6},
        {13, 3, 3, 10},
        {14, 4, 3, 10},
        {15, 0, 4, -12},
        {16, 1, 4, 12},
        {17, 2, 4, -8},
        {18, 3, 4, 12},
        {19, 4, 4, 12},
        {20, 0, 5, -15},
        {21, 1, 5, 15},
        {22, 2, 5, -10},
        {23, 3, 5, 15},
        {24, 4, 5, 15},
    };
    
    /// <summary>
    /// The member order must match the columns of AttributesSoldierData.
    /// </summary>
    public enum AttributesSoldierDataEnum
    {
        AttributesID,                   //属性ID
        TypeID,                         //类型
        Level,                          //等级
        Value,                          //值
    }

    /// <summary>
    /// Reads a cell directly; valid _id values are 0 to 29. For example, (22, Value) reads {22, 5,
    /// 4, 20} and returns 20.
    /// </summary>
    public static int GetAttributesSoldierValue(int _id, AttributesSoldierDataEnum _enum)
    {
        return AttributesSoldierData[_id, (int)_enum];
    }

    /// <summary>
    /// Each level has six rows over types 0 and 2 to 6, with no type 1. Types 0 and 2 are negative,
    /// and types 5 and 6 grow faster than the others.
    /// </summary>
    public static ObscuredInt[,] AttributesSoldierData = new ObscuredInt[,]
    {
        /********属性ID********/    /******类型******/                            /******等级******/        /******值******/
        {0, 0, 1, -5},
        {1, 2, 1, -2},
        {2, 3, 1, 5},
        {3, 4, 1, 5},
        {4, 5, 1, 5},
        {5, 6, 1, 5},
        {6, 0, 2, -7},
        {7, 2, 2, -4},
        {8, 3, 2, 7},
        {9, 4, 2, 7},
        {10, 5, 2, 10},
        {11, 6, 2, 10},
        {12, 0, 3, -10},
        {13, 2, 3, -6},
        {14, 3, 3, 10},
        {15, 4, 3, 10},
        {16, 5, 3, 15},
        {17, 6, 3, 15},
        {18, 0, 4, -12},
        {19, 2, 4, -8},
        {20, 3, 4, 12},
        {21, 4, 4, 12},
        {22, 5, 4, 20},
        {23, 6, 4, 20},
        {24, 0, 5, -15},
        {25, 2, 5, -10},
        {26, 3, 5, 15},
        {27, 4, 5, 15},
        {28, 5, 5, 25},
        {29, 6, 5, 25},
    };
}
