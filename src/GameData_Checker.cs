/*
 * Probes the game's static data tables by reading one sample value from each of a fixed set of
 * them, and reports whether every read finished without an exception. Check is an editor
 * context-menu entry that runs the probe with logging on. LoadAllStaticClassData can also be
 * called directly and returns the result.
 */
using UnityEngine;
using System;

public class GameData_Checker : MonoBehaviour
{
    [ContextMenu("Check")]
    public void Check()
    {
        // Runs the probe with the sample values logged, then logs the true/false result.
        Debug.Log("success : " + LoadAllStaticClassData(true));
    }

    // 모든 스태틱 클래스를 실제 불러오기를 해보고 true/false 를 리턴한다
    public bool LoadAllStaticClassData(bool _display = false)
    {
        // Any exception from a lookup lands in the catch and yields false, including one thrown
        // while a data class's static fields initialize or an index past the end of a table. Reads
        // after the failing one are not attempted.
        try
        {
            int maxLevel = GameData_Default.MAX_ISLAND_LEVEL;
            int firstFloorID = GameData_Floor.GetFloorValue(Floor.FloorType.Floor0, GameData_Floor.FloorDataEnum.FloorID);
            int firstBuildingID = GameData_Building.GetBuildingValue(Building.BuildingType._0_NULL_0_NULL_0_0, GameData_Building.BuildingDataEnum.BuildingID);
            int speedUpGoldValue = GameData_WorkData.SPEED_UP_RES_COUNT;
            int passMissionGoldValue = GameData_MissionData.PASS_MISSION_RES_COUNT;
            int firstActorID = GameData_Actor.GetActorValue(GameData_Actor.ActorType.BetaActor, GameData_Actor.ActorDataEnum.ActorID);
            int firstItemID = GameData_Item.GetItemValue(Item.ItemType._FOOD_MEAT_0, GameData_Item.ItemDataEnum.ItemID);
            int firstSellCoinCount = GameData_CoinDiamond.GetSellCoinValue(0, GameData_CoinDiamond.SellCoinEnum.Count);
            int missionCnt = GameData_MissionListData.GetMissionCount();
            string dropList = GameData_LuckDrop.GetDropList();
            int floorBoxID = GameData_AdventureFloorBox.GetAdventureFloorBoxValue(0, GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.BuildingID);
            int battleConditionLevelID = GameData_AdventureBattleData.GetAdventureBattleValue(0, GameData_AdventureBattleData.AdventureBattleDataEnum.ActorID);
            int sellGiftList = GameData_GiftPackage.GetSellGiftPackageValue(0, GameData_GiftPackage.SellGiftPackageDataEnum.GiftID);
            int attrHouse = GameData_Attributes.GetAttributesHouseValue(0, GameData_Attributes.AttributesHouseDataEnum.AttributesID);

            // Only the first eight sample values are logged; the remaining reads serve only to
            // exercise their lookups.
            if (_display)
            {
                Debug.Log("maxLevel : " + maxLevel);
                Debug.Log("firstFloorID : " + firstFloorID);
                Debug.Log("firstBuildingID : " + firstBuildingID);
                Debug.Log("speedUpGoldValue : " + speedUpGoldValue);
                Debug.Log("passMissionGoldValue : " + passMissionGoldValue);
                Debug.Log("firstActorID : " + firstActorID);
                Debug.Log("firstItemID : " + firstItemID);
                Debug.Log("firstSellCoinCount : " + firstSellCoinCount);
            }
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }
}
