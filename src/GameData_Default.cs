/*
 * Gives typed read access to several two-dimensional int tables of this partial class. Each enum
 * lists one table's column order, and each Get...Value method casts its enum to a column index and
 * reads row _id. The random pickers build on these readers and draw rows with
 * UnityEngine.Random.Range, whose integer upper bound is exclusive. Some of them also depend on
 * the island level from StaticHelper.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameData_Default : MonoBehaviour {

	public enum UnLockFloorDataEnum{
		GroupID = 0,
		ResType1,
		Count1,
		ResType2,
		Count2,
		ResType3,
		Count3,
		ResType4,
		Count4,
		ResType5,
		Count5
	}

	public enum DefaultFBDataEnum{
		Floor = 0,
		Building,
		GroupID,
		DisplayIndex,
		UnLockIndex,
		Msg,
		MsgIndex,
		Flip
	}

	public enum IslandLevelEnum{
		Level = 0,
		Exp
	}

	public enum RubblishlEnum{
		EnumIndex = 0,
		BuildingID
	}
	
	public enum GiftBoxEnum{
		GiftBoxIndex = 0,
		ResType1,
		Count1,
		ResType2,
		Count2,
		ResType3,
		Count3,
		ReqLevel
	}

    public static int GetDefaultFloorBoxValue(int _id, DefaultFBDataEnum _enum)
    {
        return DefaultFloorBoxData[_id, (int)_enum];
    }

	public static int GetUnLockFloorValue(int _id, UnLockFloorDataEnum _enum)
	{
		return UnLockFloorData[_id, (int)_enum];
    }
	
	public static int GetIslandLevelValue(int _id, IslandLevelEnum _enum)
	{
		return IslandLevel[_id, (int)_enum];
	}

    public static int GetRubblishValue(int _id, RubblishlEnum _enum)
    {
        return RubblishData[_id, (int)_enum];
    }

    public static int GetRandomRubblishBuildingID()
    {
        // Below island level 8 the result is always row 3's building; from level 8 on, any row of
        // RubblishData can be picked.
        if (StaticHelper.GetIslandLevel() >= 8)
            return GetRubblishValue(UnityEngine.Random.Range(0, RubblishData.GetLength(0)), RubblishlEnum.BuildingID);
        else
            return GetRubblishValue(3, RubblishlEnum.BuildingID);
    }

    public static int GetGiftBoxValue(int _id, GiftBoxEnum _enum)
    {
        return GiftBoxData[_id, (int)_enum];
    }

    public static int GetRandomGiftBoxID(int _islandLevel)
    {
        // Collects the indices of every row whose ReqLevel is at or below the given level. If no
        // row qualifies, the list is empty and the indexing below throws.
        List<int> tempList = new List<int>();
        for (int i = 0; i < GiftBoxData.GetLength(0); i++)
        {
            if (_islandLevel >= GiftBoxData[i, (int)GiftBoxEnum.ReqLevel])
                tempList.Add(i);
        }
        int tempGift = tempList[UnityEngine.Random.Range(0, tempList.Count)];
        return GetGiftBoxValue(tempGift, GiftBoxEnum.GiftBoxIndex);
    }

    public static int GetRandomFightMonsterGift()
    {
        return GET_RANDOM_FIGHT_GIFT[UnityEngine.Random.Range(0, GET_RANDOM_FIGHT_GIFT.Length)];
    }

    public static int GetRandomAdventureItem()
    {
        return GET_RANDOM_ADVENTURE_ITEM[UnityEngine.Random.Range(0, GET_RANDOM_ADVENTURE_ITEM.Length)];
    }

    public static int GetWatchVideoCoin()
    {
        // The coin reward grows with island level and is capped at 999. For example, a product of
        // 1200 yields 999.
        return Mathf.Min(StaticHelper.GetIslandLevel() * FREE_COIN_COUNT, 999);
    }

    public static bool CanShowReview()
    {
        int islandLevel = StaticHelper.GetIslandLevel();
        // Returns true only at these four levels, ten apart.
        if (islandLevel == 6 || islandLevel == 16 || islandLevel == 26 || islandLevel == 36)
        {
            return true;
        }
        return false;
    }
}
