/*
 * Stores the prices and contents of gift packages in two static tables that share GiftID as the
 * row index. Enum-indexed getters read single cells with no bounds check.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameData_GiftPackage : MonoBehaviour
{
    public enum SellGiftPackageDataEnum
    {
        GiftID = 0,
        Dollar = 1
    }

    public enum GiftPackageDataEnum
    {
        GiftID = 0,
        GetResType1 = 1,
        GetCount1 = 2,
        GetResType2 = 3,
        GetCount2 = 4,
        GetResType3 = 5,
        GetCount3 = 6,
        GetResType4 = 7,
        GetCount4 = 8,
        GetResType5 = 9,
        GetCount5 = 10
    }
         

    /// <summary>
    /// Only columns 0 and 1 have enum names, so GetSellGiftPackageValue(0, Dollar) returns 15, and
    /// column 2 cannot be reached through the getter.
    /// </summary>
    public static ObscuredInt[,] SellGiftPackageData ={ 
    //_id   Eng USD   USD
        {0, 15, 199},
    };

    /// <summary>
    /// Each package has five resource-type and count pairs. Here only two pairs are filled and the
    /// rest hold -1 and 0; for example, GetCount2 reads index 4, which gives 3000.
    /// </summary>
    public static ObscuredInt[,] GiftPackageData ={ 
    //Id   2 * 300 Gold,1 * 3000 Coin,Store and you will get diamond
        {0, 2, 300, 1, 3000, -1, 0, -1, 0, -1, 0},
    };

    public static int GetSellGiftPackageValue(int _id, SellGiftPackageDataEnum _enum)
    {
        return SellGiftPackageData[_id, (int)_enum];
    }

    public static int GetGiftPackageValue(int _id, GiftPackageDataEnum _enum)
    {
        return GiftPackageData[_id, (int)_enum];
    }
}
