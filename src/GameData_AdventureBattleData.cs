using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Adventure stages (duels against a monster). Row index = adventure ID.
/// </summary>
public class GameData_AdventureBattleData : MonoBehaviour
{
    public enum AdventureBattleDataEnum
    {
        ActorID = 0,
        Round,
        Win1,
        Win2,
        Win3,
        GetType1,
        GetCount1,
        GetType2,
        GetCount2,
        GetType3,
        GetCount3
    }

    /// <summary>
    /// ActorID is the enemy (GameData_Actor.ActorType), Round the wins needed. Finishing within
    /// Win3 / Win2 / Win1 rounds gives 3 / 2 / 1 stars (Win3 &lt;= Win2 &lt;= Win1); Win3 is also the
    /// weapon total needed to enter. GetType/GetCount 1-3 are paid once when that many stars are
    /// first reached (codes 1 coins, 2 gems, 6000+item).
    /// </summary>
    public static ObscuredInt[,] AdventureBattleData = new ObscuredInt[,]
    {
//      ActorID, Round, Win1, Win2, Win3, GetType1, GetCount1, GetType2, GetCount2, GetType3, GetCount3
        {1, 3, 5, 4, 3, 1, 100, 6025, 2, 2, 2}, //0
        {2, 3, 5, 4, 3, 1, 200, 6026, 2, 2, 2}, //1
        {3, 4, 7, 5, 4, 1, 300, 6027, 2, 2, 3}, //2
        {4, 4, 7, 5, 4, 1, 400, 6028, 3, 2, 3}, //3
        {5, 5, 9, 6, 5, 1, 500, 6025, 3, 2, 4}, //4
        {6, 5, 9, 6, 5, 1, 600, 6026, 3, 2, 4}, //5
        {7, 7, 13, 8, 7, 1, 700, 6027, 4, 2, 5}, //6
        {8, 7, 13, 8, 7, 1, 800, 6028, 4, 2, 5}, //7
        {9, 8, 15, 9, 8, 1, 900, 6025, 4, 2, 6}, //8
        {3, 8, 15, 9, 8, 1, 1000, 6026, 5, 2, 6}, //9
    };

    public static int GetAdventureBattleValue(int _id, AdventureBattleDataEnum _enum)
    {
        return AdventureBattleData[_id, (int)_enum];
    }

    /// <summary>
    /// Reward of star slot 0, 1 or 2 (GetType1, GetType2, GetType3).
    /// </summary>
    public static int GetAdventureRevertType(int _id, int _index)
    {
        return AdventureBattleData[_id, (int)AdventureBattleDataEnum.GetType1 + _index * 2];
    }

    public static int GetAdventureRevertCount(int _id, int _index)
    {
        return AdventureBattleData[_id, (int)AdventureBattleDataEnum.GetCount1 + _index * 2];
    }
}
