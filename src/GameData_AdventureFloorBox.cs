using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Boxes of the adventure map. Row index = adventure-map floor box ID.
/// </summary>
public class GameData_AdventureFloorBox : MonoBehaviour
{
    public enum AdventureFloorBoxDataEnum
    {
        BuildingID = 0,
        Floor,
        AdventureIndex,
        NextFBID
    }

    /// <summary>
    /// BuildingID is a Building.BuildingType (107 = adventure stage), Floor a Floor.FloorType,
    /// AdventureIndex the GameData_AdventureBattleData row played there and NextFBID the box opened
    /// by winning it (the last box names itself).
    /// </summary>
    public static ObscuredInt[,] AdventureFloorBoxData = new ObscuredInt[,]
    {
//      BuildingID, Floor, AdventureIndex, NextFBID
        {107, 1, 0, 1}, //0
        {107, 2, 1, 2}, //1
        {107, 3, 2, 3}, //2
        {107, 4, 3, 4}, //3
        {107, 5, 4, 5}, //4
        {107, 6, 5, 6}, //5
        {107, 7, 6, 7}, //6
        {107, 8, 7, 8}, //7
        {107, 9, 8, 9}, //8
        {107, 10, 9, 9}, //9
    };

    public static int GetAdventureFloorBoxValue(int _id, AdventureFloorBoxDataEnum _enum)
    {
        return AdventureFloorBoxData[_id, (int)_enum];
    }
}
