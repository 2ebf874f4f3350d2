/*
 * Holds a static table of actor values, indexed by actor id and by ActorDataEnum column, with an
 * ActorType enum naming each id. GetActorValue reads the table and falls back to the first row for
 * ids out of range. The ActorType overload casts to int and delegates. Values are stored as
 * ObscuredInt from the Anti-Cheat Toolkit and read back as plain int.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameData_Actor : MonoBehaviour
{
    public static string DEFINE_ACTOR = "0";

    /// <summary>
    /// Holds one row per id: 32 rows to match the 32 ActorType members, 0 through 31, with columns
    /// following ActorDataEnum. A new ActorType needs a new row here, or its id lands in
    /// GetActorValue's fallback.
    /// </summary>
    public static ObscuredInt[,] ActorData = new ObscuredInt[32, 2] {
                                                                     {0, 0},
                                                                     {1, 1},
                                                                     {2, 2},
                                                                     {3, 3},
                                                                     {4, 4},
                                                                     {5, 5},
                                                                     {6, 6},
                                                                     {7, 7},
                                                                     {8, 8},
                                                                     {9, 9},
                                                                     {10, 10},
                                                                     {11, 11},
                                                                     {12, 12},
                                                                     {13, 13},
                                                                     {14, 14},
                                                                     {15, 15},
                                                                     {16, 16},
                                                                     {17, 17},
                                                                     {18, 18},
                                                                     {19, 19},
                                                                     {20, 20},
                                                                     {21, 21},
                                                                     {22, 22},
                                                                     {23, 23},
                                                                     {24, 24},
                                                                     {25, 25},
                                                                     {26, 26},
                                                                     {27, 27},
                                                                     {28, 28},
                                                                     {29, 29},
                                                                     {30, 30},
                                                                     {31, 31}
                                                                 };

    /// <summary>
    /// Each value is cast directly to the column index of ActorData.
    /// </summary>
    public enum ActorDataEnum
    {
        ActorID = 0,
        Model = 1,
    }

    /// <summary>
    /// The numeric values are row indexes into ActorData. ActorObjectLoader formats the member
    /// names into prefab paths, so renaming a member changes which prefab is loaded.
    /// </summary>
    public enum ActorType
    {
        BetaActor = 0,
        Mummy = 1,
        Ghost = 2,
        Spider = 3,
        GreenGoblin1 = 4,
        GreenGoblin2 = 5,
        GreenGoblin3 = 6,
        GreenGoblin4 = 7,
        SnowMan = 8,
        Penguin = 9,
        Princess = 10,
        RedHatActor = 11,
        GreenHatActor = 12,
        PandaActor = 13,
        BomberActor = 14,
        JapaneseManActor = 15,
        PilotActor = 16,
        PiratesActor = 17,
        RomeActor = 18,
        DreamelfActor = 19,
        SailorActor = 20,
        AlabaActor = 21,
        JwmanActor = 22,
        ElfActor = 23,
        GodfatherActor = 24,
        HumanAActor = 25,
        HumanBActor = 26,
        HumanCActor = 27,
        HumanDActor = 28,
        HumanEActor = 29,
        HumanFActor = 30,
        MusicActor = 31,
    }


    /// <summary>
    /// Ids below 0, or at or past the row count, read row 0 instead of throwing. For example, id 32
    /// or -1 with Model returns ActorData[0,1], while id 5 returns ActorData[5,1].
    /// </summary>
    public static int GetActorValue(int _id, ActorDataEnum _enum)
    {
        if (_id < 0 || _id >= ActorData.GetLength(0))
        {
            return ActorData[0,(int)_enum];
        }

        return ActorData[_id, (int)_enum];
    }

    public static int GetActorValue(ActorType _actorType, ActorDataEnum _enum)
    {
        return GetActorValue((int)_actorType, _enum);
    }
}
