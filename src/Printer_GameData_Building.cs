/*
 * Editor tool that writes per-level totals from the building table to the Unity console: storage
 * capacity, civil value, and the resources gained by selling buildings. Each total has a
 * context-menu entry for islandLevel and an ALL entry that loops over levels 1 to
 * MAX_ISLAND_LEVEL. A building row counts only once it is unlocked at that level. Rows with a max
 * count add up the counts from up to three level/count pairs; other rows count as two copies. Sell
 * totals are kept in fields that AddSellValue updates, using the list that InitSellListData
 * parses.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using System;
using System.Text;

/// <- Bulding 출력.
public class Printer_GameData_Building : MonoBehaviour 
{
    /// <summary>
    /// When true, only entries whose level equals the printed level are counted, giving what that
    /// level adds rather than the running total.
    /// </summary>
    public bool sameLevel;

	public List<SellListData> sellDatas;

	/// <summary>
	/// These are sell totals shared by PrintSellValue and AddSellValue. PrintSellValue resets them
	/// at the start of every call.
	/// </summary>
	long totalSellGold;
	long totalSellCoin;
	long totalSellWood;
	long totalSellIron;
	long totaISellIronBullion;

    /// <summary>
    /// This is the level used by the single-level context-menu entries; the Inspector limits it to
    /// 1–30.
    /// </summary>
    [Range( 1, 30 )]
    public int islandLevel = 1;

    // Use this for initialization
    void Start () 
    {
		
	}

    [ContextMenu("PrintStorageValue")]
    public void PrintStorageValue()
    {
        PrintStorageValue(islandLevel);
    }

    [ContextMenu("PrintALLStorageValue")]
    public void PrintALLStorageValue()
    {
        for (int i = 1; i <= GameData_Default.MAX_ISLAND_LEVEL; i++)
        {
            PrintStorageValue(i);
        }
    }

    public void PrintStorageValue(int _level)
    {
        // GetLength(0) is the number of building rows. Row index i is cast to
        // Building.BuildingType for logging, so row i is labelled with enum value i.
        int length = GameData_Building.BuildingData.GetLength(0);
        int myLevel = _level;

        int totalStoreVal = 0;
        int totalBuildingCount = 0;

        StringBuilder builder = new StringBuilder(string.Empty);

        for (int i = 0; i < length; i++)
        {
            int buildLevel = GameData_Building.GetBuildingValue(i, GameData_Building.BuildingDataEnum.BuildResLevel);
            int maxCount = GameData_Building.GetBuildingValue(i, GameData_Building.BuildingDataEnum.BuildMaxCount);

            int storeVal = GameData_Building.GetBuildingValue(i, GameData_Building.BuildingDataEnum.StoreVal);

            // A BuildResLevel of -1 means the building is left out entirely. A building whose
            // unlock level is above the printed level is also skipped.
            if( buildLevel == -1 || myLevel < buildLevel )
            {
                continue;
            }

            // 맥스 카운트 있는 건물.
            if( maxCount > 0 && storeVal > 0 )
            {
                // The loop reads the pairs at enum values 0/1, 2/3 and 4/5 of the res-level-count
                // table. Each pair is an unlock level followed by a building count.
                int start = 0;
                int end = 4;

                int countTemp = 0;
                for( int j = start; j <= end; j+=2 )
                {
                    int resLevel = GameData_Building.GetBuildingResLevelCountValue( i, (GameData_Building.BuildingResLevelCountDataEnum)(j));

                    if ( resLevel == -1 )
                    {
                        continue;
                    }

                    if( sameLevel && myLevel != resLevel)
                    {
                        continue;
                    }

                    int resCount = GameData_Building.GetBuildingResLevelCountValue( i, (GameData_Building.BuildingResLevelCountDataEnum)(j+1));

                    // Example: pairs (1,2), (3,1), (5,1) at level 4 give countTemp 3. With
                    // sameLevel at level 3, only (3,1) passes, giving 1.
                    if( myLevel >= resLevel )
                        countTemp += resCount;
                }

                // maxCount is overwritten with the count available at this level, so BuildMaxCount
                // only decides which branch is taken.
                maxCount = countTemp;

                // Example: storeVal 50 with 3 buildings adds 150 and logs "Type + 150(3)".
                int sumVal = maxCount*storeVal;
                totalStoreVal += sumVal;

                if ( sumVal > 0 )
                {
                    builder.Append(((Building.BuildingType)i) + " + " + sumVal + "(" + maxCount + ")\r\n");
                    totalBuildingCount += maxCount;
                }
            }
            else
            {
                // This branch is also reached when maxCount is above 0 but storeVal is 0 or less.
                // Then sumVal is 0 or less, so nothing is logged or counted.
                if( sameLevel && myLevel != buildLevel)
                {
                    continue;
                }
                // 맥스 카운트 없는 건물.
                int sumVal = 2 * storeVal;
                totalStoreVal += sumVal;

                if ( sumVal > 0 )
                {
                    builder.Append(((Building.BuildingType)i) +" + "+ sumVal + "(" + 2 + ")\r\n");
                    totalBuildingCount += 2;
                }
            }
        }

        // The color rich-text tag makes the level total show in blue in the Unity console.
        Debug.Log("<color=blue>Level "+_level+") Total Storage : "+totalStoreVal+"</color>");

        builder.Append("Total Building : " + totalBuildingCount );

        Debug.Log(builder.ToString());
    }

    [ContextMenu("PrintCivilValue")]
    public void PrintCivilValue()
    {
        PrintCivilValue(islandLevel);
    }

    [ContextMenu("PrintALLCivilValue")]
    public void PrintALLCivilValue()
    {
        for (int i = 1; i <= GameData_Default.MAX_ISLAND_LEVEL; i++)
        {
            PrintCivilValue(i);
        }
    }

    public void PrintCivilValue(int _level)
    {
        int length = GameData_Building.BuildingData.GetLength(0);
        int myLevel = _level;

        int totalCivilVal = 0;
        int totalBuildingCount = 0;

        StringBuilder builder = new StringBuilder(string.Empty);

        for (int i = 0; i < length; i++)
        {
            int buildLevel = GameData_Building.GetBuildingValue(i, GameData_Building.BuildingDataEnum.BuildResLevel);
            int maxCount = GameData_Building.GetBuildingValue(i, GameData_Building.BuildingDataEnum.BuildMaxCount);

            int civilVal = GameData_Building.GetBuildingValue(i, GameData_Building.BuildingDataEnum.CivilVal);

            if( buildLevel == -1 || myLevel < buildLevel )
            {
                continue;
            }

            // 맥스 카운트 있는 건물.
            if( maxCount > 0 && civilVal > 0 )
            {
                int start = 0;
                int end = 4;

                for( int j = start; j <= end; j+=2 )
                {
                    int resLevel = GameData_Building.GetBuildingResLevelCountValue( i, (GameData_Building.BuildingResLevelCountDataEnum)(j));

                    if ( resLevel == -1 )
                    {
                        continue;
                    }

                    if( sameLevel && myLevel != resLevel)
                    {
                        continue;
                    }

                    int resCount = GameData_Building.GetBuildingResLevelCountValue( i, (GameData_Building.BuildingResLevelCountDataEnum)(j+1));

                    // Unlike the storage count, each level pair is logged on its own line with its
                    // level. For example, civilVal 10 with 2 buildings at level 3 logs "Type +
                    // 20(2)LV3".
                    if( myLevel >= resLevel && resCount > 0)
                    {
                        totalCivilVal += civilVal*resCount;
                        totalBuildingCount += resCount;

                        builder.Append(((Building.BuildingType)i) + " + " + civilVal*resCount + "(" + resCount + ")LV"+resLevel +"\r\n");
                    }
                }
            }
            else
            {
                if( sameLevel && myLevel != buildLevel)
                {
                    continue;
                }

                // 맥스 카운트 없는 건물.
                int sumVal = 2 * civilVal;
                totalCivilVal += sumVal;

                if ( sumVal > 0 )
                {
                    builder.Append(((Building.BuildingType)i) +" + "+ sumVal + "(" + 2 + ")" + "LV"+buildLevel+"\r\n");
                    totalBuildingCount += 2;
                }
            }
        }

        Debug.Log("<color=blue>Level "+_level+") Total Civil : "+totalCivilVal+"</color>");

        builder.Append("Total Building : " + totalBuildingCount );

        Debug.Log(builder.ToString());
    }
		
    [ContextMenu("PrintSellValue")]
    public void PrintSellValue()
    {
        PrintSellValue(islandLevel);
    }

    [ContextMenu("PrintALLSellValue")]
    public void PrintALLSellValue()
    {
        for (int i = 1; i <= GameData_Default.MAX_ISLAND_LEVEL; i++)
        {
            PrintSellValue(i);
        }
    }

    public void PrintSellValue(int _level)
    {
		// The sell list is parsed again on every call, and the result is ignored. If parsing stops
		// at a bad entry, sellDatas keeps only the entries parsed before it.
		if ( InitSellListData() )
		{
		}

        int length = GameData_Building.BuildingData.GetLength(0);
        int myLevel = _level;

        // Resetting the shared totals makes each level's log stand alone when PrintALLSellValue
        // calls this once per level.
        totalSellGold = 0L;

        totalSellCoin = 0L;

        totalSellWood = 0L;
        totalSellIron = 0L;
        totaISellIronBullion = 0L;

        int totalBuildingCount = 0;

        StringBuilder builder = new StringBuilder(string.Empty);

        for (int i = 0; i < length; i++)
        {
            int buildLevel = GameData_Building.GetBuildingValue(i, GameData_Building.BuildingDataEnum.BuildResLevel);
            int maxCount = GameData_Building.GetBuildingValue(i, GameData_Building.BuildingDataEnum.BuildMaxCount);

            if( buildLevel == -1 || myLevel < buildLevel )
            {
                continue;
            }

            // 맥스 카운트 있는 건물.
            if( maxCount > 0 )
            {
                int start = 0;
                int end = 4;

                for( int j = start; j <= end; j+=2 )
                {
                    int resLevel = GameData_Building.GetBuildingResLevelCountValue( i, (GameData_Building.BuildingResLevelCountDataEnum)(j));

                    if ( resLevel == -1 )
                    {
                        continue;
                    }

                    if( sameLevel && myLevel != resLevel)
                    {
                        continue;
                    }

                    int resCount = GameData_Building.GetBuildingResLevelCountValue( i, (GameData_Building.BuildingResLevelCountDataEnum)(j+1));

                    if( myLevel >= resLevel && resCount > 0)
                    {
						// A building not found in sellDatas, because it is not on sale or not
						// listed, gets null and adds nothing.
						SellListData sellListData = GetSellListData((Building.BuildingType)i);

						if( sellListData != null )
						{
							// Each available copy adds all four sale resources once. For example,
							// a resCount of 3 adds count1–count4 three times and logs the type
							// three times.
							for( int k = 0; k < resCount; k++ ) 
							{
								AddSellValue( (int)sellListData.resType1, (int)sellListData.count1);

								AddSellValue( (int)sellListData.resType2, (int)sellListData.count2);

								AddSellValue( (int)sellListData.resType3, (int)sellListData.count3);

								AddSellValue( (int)sellListData.resType4, (int)sellListData.count4);

								builder.Append(((Building.BuildingType)i)+"\r\n");

								totalBuildingCount++;
							}
						}
                    }
                }
            }
            else
            {
                if( sameLevel && myLevel != buildLevel)
                {
                    continue;
                }
					
				SellListData sellListData = GetSellListData((Building.BuildingType)i);


				if( sellListData != null )
				{
					// A building without a max count is counted as two copies, the same as in the
					// storage and civil totals.
					for( int k = 0; k < 2; k++ ) 
					{
						AddSellValue( (int)sellListData.resType1, (int)sellListData.count1);

						AddSellValue( (int)sellListData.resType2, (int)sellListData.count2);

						AddSellValue( (int)sellListData.resType3, (int)sellListData.count3);

						AddSellValue( (int)sellListData.resType4, (int)sellListData.count4);

						builder.Append(((Building.BuildingType)i)+"\r\n");
					}

					totalBuildingCount += 2;
				}
            }
        }

		Debug.Log("<color=blue>Level "+_level+")  Total Gold : "+totalSellGold+" Total Coin : "+totalSellCoin +" Total Wood : "+totalSellWood + " Total Iron : "+totalSellIron + " Total Ironbullion : "+totaISellIronBullion+"</color>");

        builder.Append("Total Building : " + totalBuildingCount );

        Debug.Log(builder.ToString());
    }

	/// <summary>
	/// Adds one sale amount to the matching shared total. GetResourceType gives the category. Coins
	/// go to totalSellCoin and Gems to totalSellGold. For items, subtracting 6000 gives the
	/// Item.ItemType; only wood bullion, iron and iron bullion are tracked. Every other type is
	/// ignored.
	/// </summary>
	void AddSellValue( int _resType, long _count )
	{
		ResourceType resType = (ResourceType)StaticHelper.GetResourceType( _resType );

		switch( (ResourceType)resType ){
		case ResourceType.Item:
			switch( (Item.ItemType)(_resType-6000) ){
			case Item.ItemType._OBJECT_WOODBULLION_16:
				totalSellWood += _count;
				break;
			case Item.ItemType._OBJECT_IRON_14:
				totalSellIron += _count;
				break;
            case Item.ItemType._OBJECT_IRONBULLION_15:
                totaISellIronBullion += _count;
                break;
            }
			break;
		case ResourceType.Coins:
			totalSellCoin += _count;
			break;
		case ResourceType.Gems:
			totalSellGold += _count;
			break;
		default:
			break;
		}
	}

	bool InitSellListData()
	{
		sellDatas = new List<SellListData>();

		// The sell list is one '|'-separated string. Each entry is given the number of entries
		// already kept as its index, so skipped not-on-sale entries use no index. Parsing stops
		// and returns false at the first entry whose Init fails.
		string[] dataStrs = GameData_Building.GetSellList().Split( new char[]{'|'} );

		for( int i = 0; i < dataStrs.Length; i++ )
		{
			SellListData data = new SellListData();
			if( data.Init( sellDatas.Count, dataStrs[i] ) )
			{
				if( data.onSell )
				{
					sellDatas.Add( data );
				}
			}
			else
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Linear search that returns the first entry whose building type matches, or null if none
	/// does.
	/// </summary>
	public SellListData GetSellListData( Building.BuildingType _buildingType )
	{
		for( int i = 0; i < sellDatas.Count; i++ )
		{
			if (sellDatas[i].GetBuildingType() == _buildingType)
			{
				return sellDatas[i];
			}
		}
		return null;
	}
}
