/*
 * Provides game-rule values as a scene singleton, set in Awake and read through GetInstance. The
 * army limit and army base force come from scanning every floor box in the user profile and adding
 * a fixed bonus for each matching building ID. The reward draw maps a land level to a candidate
 * item list. It then derives a pick-count range from the level's tens and ones digits and from
 * whether the level sets CashReward, and draws that many picks at random with replacement.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System;

using DataObject;
using System.Linq;

public class MelsatixFormula : MonoBehaviour
{
    /// <summary>
    /// Null until Awake runs; the last object to wake replaces any earlier one.
    /// </summary>
    private static MelsatixFormula instance;

    public MelsatixFormula()
    {
    }

    public static MelsatixFormula GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public void Setup()
    {
    }

    public void Opening()
    {
    }

    public void Closing()
    {
    }

    public void Exit()
    {
    }

    private void dataInput()
    {
    }

    public void PressExit()
    {
    }

    public int GetArmyRecoverTime()
    {
        return 180;
    }

    /// <summary>
    /// Starts at 10 and adds 3 for each floor box whose building ID is one of five listed values;
    /// other boxes add nothing. Example: three matching boxes give 10 + 9 = 19.
    /// </summary>
    public int GetArmyLimit()
    {
        UserProfile userProfile = StaticHelper.GetUserProfile();

        int num = 10;
        foreach (UserFloorBox box in userProfile.getUserFloorBox().Values)
        {
            // Every branch adds the same 3, so which of the five IDs matches makes no difference
            // to the total.
            if ((int)box.getBuildingID() == 0x56)
            {
                num += 3;
            }
            else if ((int)box.getBuildingID() == 0x4e)
            {
                num += 3;
            }
            else if ((int)box.getBuildingID() == 0x4f)
            {
                num += 3;
            }
            else if ((int)box.getBuildingID() == 80)
            {
                num += 3;
            }
            else if ((int)box.getBuildingID() == 0x58)
            {
                num += 3;
            }
        }
        return num;
    }

    /// <summary>
    /// Fixed -1 here; BattleGroundScript passes it to PickChar and to smokeStarFlyer.
    /// </summary>
    public int GetArmyManId()
    {
        return -1;
    }

    /// <summary>
    /// Starts at 10 and adds 5 for each floor box with one of four listed building IDs; two such
    /// boxes give 20.
    /// </summary>
    public int GetArmyBaseForce()
    {
        UserProfile userProfile = StaticHelper.GetUserProfile();

        int num = 10;
        foreach (UserFloorBox box in userProfile.getUserFloorBox().Values)
        {
            if ((int)box.getBuildingID() == 0x59)
            {
                num += 5;
            }
            else if ((int)box.getBuildingID() == 90)
            {
                num += 5;
            }
            else if ((int)box.getBuildingID() == 0x5b)
            {
                num += 5;
            }
            else if ((int)box.getBuildingID() == 0x5c)
            {
                num += 5;
            }
        }
        return num;
    }

    /// <summary>
    /// Fixed at 10, the same starting value the army's base force has before bonuses.
    /// </summary>
    public int GetEnemyBaseForce()
    {
        return 10;
    }

    public List<int> GetPossibleReward()
    {
        List<int> list = new List<int>();

        return list;
    }

    /// <summary>
    /// Draws a random number of picks from a candidate list chosen by LandLv. Keys of the result
    /// are the item ids drawn from possibleIndex. Values count how often each item was drawn.
    /// </summary>
    public Dictionary<int, int> GetPossibleReward(int LandLv)
    {
        // CashReward only widens the pick-count range below; it adds no candidate.
        bool CashReward = false;
        // LandLv must be one of the levels listed below, because the draw indexes into this list
        // and needs at least one entry.
        List<int> possibleIndex = new List<int>();
        if (LandLv == 1)
        {
            // Level 1 has tens digit 0, ones digit 1 and no cash, so the range stays at 1 to 2
            // picks from two candidates.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
        }
        else if (LandLv == 2)
        {
            // Level 2 sets CashReward, raising both bounds by one: 2 to 3 picks from four
            // candidates.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            CashReward = true;
        }
        else if (LandLv == 11)
        {
            // Level 11: tens digit 1 triggers no bonus, so 1 to 2 picks.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
        }
        else if (LandLv == 12)
        {
            // Level 12: 1 to 2 picks from four candidates, because the ones digit only matters
            // from tens digit 3 upward.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
            possibleIndex.Add(1);
            possibleIndex.Add(3);
        }
        else if (LandLv == 13)
        {
            // Level 13 with cash: 2 to 3 picks from six candidates.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
            possibleIndex.Add(14);
            CashReward = true;
        }
        else if (LandLv == 21)
        {
            // Level 21: 1 to 2 picks, the same as level 11.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
        }
        else if (LandLv == 22)
        {
            // Level 22: 1 to 2 picks from the same list as level 12.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
            possibleIndex.Add(1);
            possibleIndex.Add(3);
        }
        else if (LandLv == 23)
        {
            // Level 23 with cash: 2 to 3 picks from the same list as level 13.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
            possibleIndex.Add(14);
            CashReward = true;
        }
        else if (LandLv == 31)
        {
            // Level 31: tens digit 3 adds one to both bounds, giving 2 to 3 picks.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
        }
        else if (LandLv == 32)
        {
            // Level 32: a ones digit below 3 adds nothing more, so 2 to 3 picks.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
            possibleIndex.Add(1);
            possibleIndex.Add(3);
        }
        else if (LandLv == 33)
        {
            // Level 33: ones digit 3 adds one more to the maximum, giving 2 to 4 picks.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
            possibleIndex.Add(14);
        }
        else if (LandLv == 34)
        {
            // Level 34: cash gives 2 to 3, tens digit 3 raises that to 3 to 4, and ones digit 4
            // lifts the maximum to 5.
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
            possibleIndex.Add(14);
            possibleIndex.Add(0);
            CashReward = true;
        }
        else if (LandLv == 41)
        {
            // Level 41: 2 to 3 picks from three candidates.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
            possibleIndex.Add(1);
        }
        else if (LandLv == 42)
        {
            // Level 42: 2 to 3 picks from five candidates.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
        }
        else if (LandLv == 43)
        {
            // Level 43: 2 to 4 picks from five candidates.
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
            possibleIndex.Add(14);
            possibleIndex.Add(0);
        }
        else if (LandLv == 44)
        {
            // Level 44: 3 to 5 picks from seven candidates, as for level 34.
            possibleIndex.Add(14);
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
            possibleIndex.Add(0);
            possibleIndex.Add(4);
            possibleIndex.Add(0x15);
            CashReward = true;
        }
        else if (LandLv == 51)
        {
            // Level 51: tens digit 5 without cash adds nothing beyond the tens-3 bonus, so 2 to 3
            // picks.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
            possibleIndex.Add(1);
            possibleIndex.Add(3);
        }
        else if (LandLv == 52)
        {
            // Level 52: 2 to 3 picks from three candidates.
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
        }
        else if (LandLv == 53)
        {
            // Level 53: 2 to 4 picks.
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
            possibleIndex.Add(14);
        }
        else if (LandLv == 54)
        {
            // Level 54: 2 to 4 picks from five candidates.
            possibleIndex.Add(14);
            possibleIndex.Add(0);
            possibleIndex.Add(2);
            possibleIndex.Add(4);
            possibleIndex.Add(0x15);
        }
        else if (LandLv == 55)
        {
            // Level 55: cash gives 2 to 3 and tens digit 5 lifts the maximum to 4; then tens digit
            // 3 and ones digit 5 give 3 to 6 picks.
            possibleIndex.Add(0);
            possibleIndex.Add(4);
            possibleIndex.Add(0x15);
            possibleIndex.Add(7);
            possibleIndex.Add(10);
            CashReward = true;
        }
        else if (LandLv == 61)
        {
            // Level 61: 2 to 3 picks.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
        }
        else if (LandLv == 62)
        {
            // Level 62: 2 to 3 picks.
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
            possibleIndex.Add(14);
            possibleIndex.Add(0);
        }
        else if (LandLv == 63)
        {
            // Level 63: 2 to 4 picks from seven candidates.
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
            possibleIndex.Add(14);
            possibleIndex.Add(4);
            possibleIndex.Add(0x15);
            possibleIndex.Add(0);
        }
        else if (LandLv == 64)
        {
            // Level 64: 2 to 4 picks from six candidates.
            possibleIndex.Add(14);
            possibleIndex.Add(0);
            possibleIndex.Add(4);
            possibleIndex.Add(0x15);
            possibleIndex.Add(7);
            possibleIndex.Add(10);
        }
        else if (LandLv == 65)
        {
            // Level 65 with cash: 3 to 6 picks, as for level 55.
            possibleIndex.Add(4);
            possibleIndex.Add(0x15);
            possibleIndex.Add(7);
            possibleIndex.Add(10);
            possibleIndex.Add(8);
            possibleIndex.Add(0x1e);
            possibleIndex.Add(0x1d);
            CashReward = true;
        }
        else if (LandLv == 71)
        {
            // Level 71: tens digit 7 adds the second step to both bounds, so 3 to 4 picks.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
        }
        else if (LandLv == 72)
        {
            // Level 72: 3 to 4 picks.
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
            possibleIndex.Add(14);
            possibleIndex.Add(0);
        }
        else if (LandLv == 73)
        {
            // Level 73: the ones-digit bonus applies in both the tens-3 and tens-7 blocks, giving
            // 3 to 6 picks.
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
            possibleIndex.Add(14);
            possibleIndex.Add(0);
            possibleIndex.Add(4);
            possibleIndex.Add(0x15);
        }
        else if (LandLv == 74)
        {
            // Level 74: 3 to 6 picks from nine candidates.
            possibleIndex.Add(14);
            possibleIndex.Add(0);
            possibleIndex.Add(4);
            possibleIndex.Add(0x15);
            possibleIndex.Add(7);
            possibleIndex.Add(10);
            possibleIndex.Add(8);
            possibleIndex.Add(0x1e);
            possibleIndex.Add(0x1d);
        }
        else if (LandLv == 75)
        {
            // Level 75: 3 to 6 picks from eight candidates.
            possibleIndex.Add(4);
            possibleIndex.Add(0x15);
            possibleIndex.Add(7);
            possibleIndex.Add(10);
            possibleIndex.Add(8);
            possibleIndex.Add(0x1e);
            possibleIndex.Add(0x1d);
            possibleIndex.Add(5);
        }
        else if (LandLv == 76)
        {
            // Level 76 with cash: 4 to 8 picks from eight candidates.
            possibleIndex.Add(7);
            possibleIndex.Add(10);
            possibleIndex.Add(8);
            possibleIndex.Add(0x1e);
            possibleIndex.Add(0x1d);
            possibleIndex.Add(5);
            possibleIndex.Add(0x18);
            possibleIndex.Add(12);
            CashReward = true;
        }
        else if (LandLv == 81)
        {
            // Level 81: 3 to 4 picks.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
        }
        else if (LandLv == 82)
        {
            // Level 82: 3 to 4 picks.
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
            possibleIndex.Add(14);
            possibleIndex.Add(0);
        }
        else if (LandLv == 83)
        {
            // Level 83: 3 to 6 picks.
            possibleIndex.Add(14);
            possibleIndex.Add(0);
            possibleIndex.Add(4);
            possibleIndex.Add(0x15);
            possibleIndex.Add(7);
            possibleIndex.Add(10);
        }
        else if (LandLv == 84)
        {
            // Level 84: 3 to 6 picks from the same list as level 75.
            possibleIndex.Add(4);
            possibleIndex.Add(0x15);
            possibleIndex.Add(7);
            possibleIndex.Add(10);
            possibleIndex.Add(8);
            possibleIndex.Add(0x1e);
            possibleIndex.Add(0x1d);
            possibleIndex.Add(5);
        }
        else if (LandLv == 85)
        {
            // Level 85: 3 to 6 picks from the same list as level 76, but without cash.
            possibleIndex.Add(7);
            possibleIndex.Add(10);
            possibleIndex.Add(8);
            possibleIndex.Add(0x1e);
            possibleIndex.Add(0x1d);
            possibleIndex.Add(5);
            possibleIndex.Add(0x18);
            possibleIndex.Add(12);
        }
        else if (LandLv == 86)
        {
            // Level 86 with cash: 4 to 8 picks from ten candidates.
            possibleIndex.Add(7);
            possibleIndex.Add(10);
            possibleIndex.Add(8);
            possibleIndex.Add(0x1e);
            possibleIndex.Add(0x1d);
            possibleIndex.Add(5);
            possibleIndex.Add(0x18);
            possibleIndex.Add(12);
            possibleIndex.Add(9);
            possibleIndex.Add(0x16);
            CashReward = true;
        }
        else if (LandLv == 91)
        {
            // Level 91: tens digit 9 adds one more to the maximum, so 3 to 5 picks.
            possibleIndex.Add(11);
            possibleIndex.Add(0x10);
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
            possibleIndex.Add(14);
            possibleIndex.Add(0);
        }
        else if (LandLv == 92)
        {
            // Level 92: 3 to 5 picks.
            possibleIndex.Add(1);
            possibleIndex.Add(3);
            possibleIndex.Add(2);
            possibleIndex.Add(14);
            possibleIndex.Add(0);
            possibleIndex.Add(7);
            possibleIndex.Add(10);
        }
        else if (LandLv == 93)
        {
            // Level 93: 3 to 7 picks.
            possibleIndex.Add(14);
            possibleIndex.Add(0);
            possibleIndex.Add(4);
            possibleIndex.Add(0x15);
            possibleIndex.Add(7);
            possibleIndex.Add(10);
            possibleIndex.Add(8);
            possibleIndex.Add(0x1e);
        }
        else if (LandLv == 94)
        {
            // Level 94: 3 to 7 picks from ten candidates.
            possibleIndex.Add(4);
            possibleIndex.Add(0x15);
            possibleIndex.Add(7);
            possibleIndex.Add(10);
            possibleIndex.Add(8);
            possibleIndex.Add(0x1e);
            possibleIndex.Add(0x1d);
            possibleIndex.Add(5);
            possibleIndex.Add(0x18);
            possibleIndex.Add(12);
        }
        else if (LandLv == 95)
        {
            // Level 95: ones digit 5 adds the last maximum step, giving 3 to 8 picks.
            possibleIndex.Add(7);
            possibleIndex.Add(10);
            possibleIndex.Add(8);
            possibleIndex.Add(0x1e);
            possibleIndex.Add(0x1d);
            possibleIndex.Add(5);
            possibleIndex.Add(0x18);
            possibleIndex.Add(12);
            possibleIndex.Add(9);
            possibleIndex.Add(0x16);
        }
        else if (LandLv == 96)
        {
            // Level 96 with cash: 4 to 11 picks from twelve candidates.
            possibleIndex.Add(7);
            possibleIndex.Add(10);
            possibleIndex.Add(8);
            possibleIndex.Add(0x1e);
            possibleIndex.Add(0x1d);
            possibleIndex.Add(5);
            possibleIndex.Add(0x18);
            possibleIndex.Add(12);
            possibleIndex.Add(9);
            possibleIndex.Add(0x16);
            possibleIndex.Add(0x17);
            possibleIndex.Add(6);
            CashReward = true;
        }
        else if (LandLv == 97)
        {
            // Level 97 uses the same list and cash flag as level 96, and also draws 4 to 11 picks.
            possibleIndex.Add(7);
            possibleIndex.Add(10);
            possibleIndex.Add(8);
            possibleIndex.Add(0x1e);
            possibleIndex.Add(0x1d);
            possibleIndex.Add(5);
            possibleIndex.Add(0x18);
            possibleIndex.Add(12);
            possibleIndex.Add(9);
            possibleIndex.Add(0x16);
            possibleIndex.Add(0x17);
            possibleIndex.Add(6);
            CashReward = true;
        }

        int maxRndAmount = 2;
        int minRndAmount = 1;
        // Tens and ones digits of the level: 97 gives LV1 9 and LV2 7.
        int LV1 = (int)(LandLv / 10);
        int LV2 = LandLv % 10;

        // Bonuses stack across the blocks below. Level 97 traced: the start is 1..2, cash makes it
        // 2..5, tens 3 gives 3..7, tens 7 gives 4..9 and tens 9 gives 4..11.
        if (CashReward)
        {
            maxRndAmount += 1;
            minRndAmount += 1;
            if (LV1 >= 5)
                maxRndAmount += 1;
            if (LV1 >= 9)
                maxRndAmount += 1;
        }
        if (LV1 >= 3)
        {
            minRndAmount += 1;
            maxRndAmount += 1;
            if (LV2 >= 3)
                maxRndAmount += 1;
        }

        if (LV1 >= 7)
        {
            minRndAmount += 1;
            maxRndAmount += 1;
            if (LV2 >= 3)
                maxRndAmount += 1;
        }

        if (LV1 >= 9)
        {
            maxRndAmount += 1;
            if (LV2 >= 5)
                maxRndAmount += 1;
        }

        // Random.Range with ints excludes its upper bound, hence the +1 so that maxRndAmount
        // itself can be drawn.
        int rndAmount = UnityEngine.Random.Range(minRndAmount, maxRndAmount + 1);
        Debug.Log("amount = " + rndAmount);
        Dictionary<int, int> re = new Dictionary<int, int>();
        // Draws are with replacement. A repeated item increments its count, so the key count
        // can be below rndAmount while the values always sum to it.
        for (int i = 0; i < rndAmount; i++)
        {
            // Each pick is uniform over the list entries.
            int pice = possibleIndex[UnityEngine.Random.Range(0, possibleIndex.Count)];
            Debug.Log("_pice = " + pice);
            if (!re.ContainsKey(pice))
                re.Add(pice, 1);
            else
                re[pice] += 1;
        }

        // Example: picks of 11, 1 and 11 return {11: 2, 1: 1}.
        return re;
    }
}
