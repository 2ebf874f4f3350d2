using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Achievement missions. Row index = mission ID. A requirement is a logged action code
/// (MissionListController.LogAction): 2000+building built, 30001/30002 stone/tree cleared,
/// 31000 area opened (ReqCount = areas, so the search points at area ReqCount), 36000 building
/// level-up or house request done, 40000+building work started, 44000+building work finished;
/// -1 = unused slot.
/// </summary>
public class GameData_MissionListData : MonoBehaviour
{
    public enum MissionListDataEnum
    {
        Requirement1 = 0,
        Requirement2,
        Requirement3,
        ReqCount1,
        ReqCount2,
        ReqCount3,
        ReqSubVal1,
        ReqSubVal2,
        ReqSubVal3,
        GetResType,
        GetCount,
        UnLock,
        UnLockReq,
        UnLockCount,
        MissionIcon
    }

    /// <summary>
    /// Missions 0-5 are the tutorial chain, in the order of TutorialController's steps (clean a
    /// stone, clean a tree, build house 1, build rice field 9 and harvest it, build tree 4 and
    /// harvest it, open area 1). UnLock is the mission that must
    /// be finished before a hidden one shows (mission 0 names itself); UnLockReq/UnLockCount add a
    /// "hold at least this many" gate, -1 = none. GetResType/GetCount is the reward, MissionIcon the
    /// code whose icon is shown.
    /// </summary>
    public static ObscuredInt[,] MissionListData = new ObscuredInt[,]
    {
//      Req1, Req2, Req3, Count1, Count2, Count3, Sub1, Sub2, Sub3, GetResType, GetCount, UnLock, UnLockReq, UnLockCount, MissionIcon
        {30001, -1, -1, 1, 0, 0, 0, 0, 0, 1, 100, 0, -1, 0, 30001}, //0 clean a stone
        {30002, -1, -1, 1, 0, 0, 0, 0, 0, 1, 100, 0, -1, 0, 30002}, //1 clean a tree
        {2001, -1, -1, 1, 0, 0, 0, 0, 0, 3, 5, 1, -1, 0, 2001}, //2 build house 1
        {2009, 44009, -1, 1, 1, 0, 0, 0, 0, 1, 200, 2, -1, 0, 2009}, //3 build rice field 9 and harvest it
        {2004, 44004, -1, 1, 1, 0, 0, 0, 0, 3, 5, 3, -1, 0, 2004}, //4 build tree 4 and harvest it
        {31000, -1, -1, 1, 0, 0, 0, 0, 0, 3, 10, 4, -1, 0, 31000}, //5 open area 1
        {2005, -1, -1, 1, 0, 0, 0, 0, 0, 3, 5, 5, -1, 0, 2005}, //6 build an apple tree
        {30001, -1, -1, 3, 0, 0, 0, 0, 0, 1, 200, 5, -1, 0, 30001}, //7 clean 3 stones
        {2016, -1, -1, 1, 0, 0, 0, 0, 0, 3, 5, 6, -1, 0, 2016}, //8 build a chicken farm
        {40009, -1, -1, 5, 0, 0, 0, 0, 0, 1, 300, 5, -1, 0, 2009}, //9 work rice fields 5 times
        {36000, -1, -1, 3, 0, 0, 0, 0, 0, 2, 5, 5, -1, 0, 36000}, //10 3 level-ups or requests
        {2012, -1, -1, 1, 0, 0, 0, 0, 0, 3, 5, 8, -1, 0, 2012}, //11 build a food store
        {44016, -1, -1, 3, 0, 0, 0, 0, 0, 1, 300, 8, -1, 0, 2016}, //12 collect eggs 3 times
        {2038, -1, -1, 1, 0, 0, 0, 0, 0, 3, 10, 11, -1, 0, 2038}, //13 build a burger shop
        {31000, -1, -1, 2, 0, 0, 0, 0, 0, 2, 10, 5, -1, 0, 31000}, //14 open 2 more areas
        {2078, -1, -1, 1, 0, 0, 0, 0, 0, 3, 10, 13, -1, 0, 2078}, //15 build a sword workshop
        {40078, -1, -1, 3, 0, 0, 0, 0, 0, 2, 5, 15, -1, 0, 6025}, //16 make swords 3 times
        {2019, -1, -1, 1, 0, 0, 0, 0, 0, 3, 10, 12, -1, 0, 2019}, //17 build a cow farm
        {36000, -1, -1, 10, 0, 0, 0, 0, 0, 2, 10, 10, -1, 0, 36000}, //18 10 level-ups or requests
        {2041, -1, -1, 1, 0, 0, 0, 0, 0, 3, 10, 13, -1, 0, 2041}, //19 build a well
    };

    public static int GetMissionListValue(int _id, MissionListDataEnum _enum)
    {
        return MissionListData[_id, (int)_enum];
    }

    public static int GetMissionCount()
    {
        return MissionListData.GetLength(0);
    }
}
