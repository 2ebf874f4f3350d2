/*
 * Keeps one persistent mission controller that turns logged player events into mission progress
 * and points the player toward a mission's target. LogAction compares an event id with up to three
 * requirement ids of each displayed, unfinished mission and advances the matches through
 * StaticHelper. It then finishes completed missions, refreshes the mission bar, shows a popup for
 * the first mission it finished and saves the profile locally. The LogAction_With helpers add a
 * base offset to a raw id before calling LogAction. SearchMissionTarget decodes a requirement id
 * by resource type and asks FloorController or the main UI to locate or show that target.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public class MissionListController : MonoBehaviour
{
    public   static     MissionListController            missionListController                   =   null;

    /// <summary>
    /// The first instance becomes the static controller and is kept across scene loads, and any
    /// later instance destroys its own GameObject, so only one survives.
    /// </summary>
    private         void Awake()
    {
        if (missionListController == null)
        {
            missionListController   = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    
    /// <summary>
    /// Returns the static field, which is null until some instance has run Awake.
    /// </summary>
    public static MissionListController Instance()
    {
        if (missionListController != null) return missionListController;
        return null;
    }
    
    void Start()
    {
        
    }
    
    public void Init()
    {
    
    }

    #region LogAction
    /// <summary>
    /// Action ids are offset by 30000, so action 2 is logged as 30002.
    /// </summary>
    public void LogAction_WithAction(int _actionID, long _count     =   0, int _subValue1    =   -1,int _subValue2    =   -1)
    {
        LogAction(30000 + _actionID, _count, _subValue1, _subValue2);
    }
    
    /// <summary>
    /// Item ids are offset by 6000, so item 5 is logged as 6005.
    /// </summary>
    public void LogAction_WithItem(int _itemID, long _count    =   0, int _subValue1    =   -1,int _subValue2    =   -1)
    {
        LogAction(6000 + _itemID, _count, _subValue1, _subValue2);
    }
    
    /// <summary>
    /// Building ids are offset by 2000.
    /// </summary>
    public void LogAction_WithBuilding(int _buildingID, long _count     =   0, int _subValue1    =   -1,int _subValue2    =   -1)
    {
        LogAction(2000 + _buildingID, _count, _subValue1, _subValue2);
    }
    
    public void LogAction(int _logID, long _count    =   0, int _subValue1    =   -1,int _subValue2    =   -1)
    {
        // Holds the first mission finished during this call, in dictionary order, and stays -1
        // when none finishes.
        int showID  =   -1;
        var userMissionDict     =   StaticHelper.GetUserProfile().getUserMission();
        bool shouldUpdate       =   false;
        foreach (var pair in userMissionDict)
        {
            var userMission     =   pair.Value;
            
            // Missions that are already finished or not displayed are neither advanced nor
            // checked.
            if(userMission.getFinish() || !userMission.getDisplay())   continue;

            var missionID       =   (int)pair.Key;

            // Each of the three requirement slots is matched on its own, and -1 marks an unused
            // slot, so one event can advance several slots of the same mission.
            var reqID_0         =   GameData_MissionListData.GetMissionListValue(missionID , GameData_MissionListData.MissionListDataEnum.Requirement1);
            if (reqID_0 != -1 && reqID_0 == _logID)
            {
                StaticHelper.UpdateMission(missionID , 0 , _count);
                shouldUpdate    =   true;
            }
            
            var reqID_1         =   GameData_MissionListData.GetMissionListValue(missionID , GameData_MissionListData.MissionListDataEnum.Requirement2);
            if (reqID_1 != -1 && reqID_1 == _logID)
            {
                StaticHelper.UpdateMission(missionID , 1 , _count);
                shouldUpdate    =   true;
            }
            
            var reqID_2         =   GameData_MissionListData.GetMissionListValue(missionID , GameData_MissionListData.MissionListDataEnum.Requirement3);
            if (reqID_2 != -1 && reqID_2 == _logID)
            {
                StaticHelper.UpdateMission(missionID , 2 , _count);
                shouldUpdate    =   true;
            }
            
            // This check runs for every displayed, unfinished mission, even one that matched
            // nothing in this call.
            if (StaticHelper.CheckMissionFinish( missionID))
            {
                StaticHelper.DebugLog("Finish Mission " + missionID);
                
                StaticHelper.FinishMission( missionID);
                if (showID == -1)   showID  =   missionID;
                shouldUpdate    =   true;
            }
        }

        if (shouldUpdate)
        {
            MainGame2DUI.Instance().UpdateMissionBar();
        }

        // Only one popup is shown, even when several missions finish in the same call.
        if (showID != -1)
        {
            MainGame2DUI.Instance().GetMissionBar().ShowPopUpMissionBox(showID, true, true);
            
            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.CompleteTask, true);
        }
        // The profile is saved on every call, whether or not any mission changed.
        StaticHelper.SaveUserProfile_Locally(true);
    }

    /// <summary>
    /// Returns true when a target was found or shown, and false for unhandled types.
    /// </summary>
    public bool SearchMissionTarget(int _reqType, long _reqCount)
    {
        switch ((ResourceType) StaticHelper.GetResourceType(_reqType))
        {
           
            case ResourceType.Action:
                var baseID  =   30000;
                
                // Action ids are tested from the highest band down, because each band starts at
                // baseID plus its enum value and runs up to the next band. For example, 40005
                // fails the 44000 test and passes the 40000 test, so it is read as
                // StartBuildingWork. Testing a lower band first would also catch ids from the
                // bands above it.
                if (_reqType
                    >=
                    baseID
                    +(int)MissionActionType.FinishBuildingWork)
                {
                    var buildingTypeFinish  =   StaticHelper.GetBuildingIDWithMissionActionID(_reqType,MissionActionType.FinishBuildingWork, false);
                    return FloorController.Instance().SearchTypeAndLevelInFloorBox((Building.BuildingType)buildingTypeFinish,1, true, true);
                }

                if (_reqType
                    >=
                    baseID
                    +(int)MissionActionType.StartBuildingWork)
                {
                    var buildingTypeStart   =  StaticHelper.GetBuildingIDWithMissionActionID(_reqType,MissionActionType.StartBuildingWork, false);
                    return FloorController.Instance().SearchTypeAndLevelInFloorBox((Building.BuildingType)buildingTypeStart, 1,true, true);
                }
                
                if (_reqType 
                    >=
                    baseID
                    +(int)MissionActionType.UpgradeBuilding)
                {
                    var buildingTypeUpgrade =   StaticHelper.GetBuildingIDWithMissionActionID(_reqType,MissionActionType.UpgradeBuilding, false);
                    // For upgrade requirements, the required count is used as the building level
                    // to search for.
                    var level               =   (int) _reqCount;
                    return FloorController.Instance().SearchTypeAndLevelInFloorBox((Building.BuildingType)buildingTypeUpgrade, level, false, true);
                }
                
                if (_reqType 
                    >=
                    baseID
                    +(int)MissionActionType.CountOfBuilding)
                {
                    // CountOfBuilding requirements have no search target and end with false.
                    break;
                }
                
                if (_reqType 
                    >=
                    baseID
                    +(int)MissionActionType.UnLockLayer)
                {
                    // For layer unlocks, the required count is used as the lock group id.
                    var lockLayer           =   (int) _reqCount;
                    return FloorController.Instance().SearchLockGroupIDInFloorBox(lockLayer, true);
                }
                
                // Ids below 31000 are plain actions, such as clearing stones or trees.
                var actionType              =   StaticHelper.GetResourceType_ActionID(_reqType);
                return FloorController.Instance().SearchActionTypeInFloorBox((MissionActionType) actionType, true);
            
            case ResourceType.FloorBoxType:
                
                break;
            
            
            case ResourceType.Item :
                return FloorController.Instance().SearchResItemInFloorBox(_reqType,false,true);
            
            case ResourceType.Building:
                var buildingID              =   StaticHelper.GetResourceType_BuildingID(_reqType);
                
                // Building requirements open the building box and always return true.
                MainGame2DUI.Instance().ShowMainBuildingBox_WithBuidlingID(buildingID);
                return true;
            
            case ResourceType.Coins:
                return FloorController.Instance().SearchResItemInFloorBox(_reqType,false,true);
            
            case ResourceType.Gems:
                break;
            
            case ResourceType.Star:
            case ResourceType.IslandExp:
                break;
            
            case ResourceType.BuildingExp:
                
                break;

            default:
                break;
        }
        return false;
    }


    /// <summary>
    /// Available from the component's context menu in the editor. It finishes missions that already
    /// meet their requirements without advancing any requirement. It shows no popup, does not save,
    /// and always refreshes the mission bar.
    /// </summary>
    [ContextMenu("Test_CallMissionChecking")]
    public void Test_CallMissionChecking()
    {
        var userMissionDict     =   StaticHelper.GetUserProfile().getUserMission();
        foreach (var pair in userMissionDict)
        {
            var userMission     =   pair.Value;
            
            if(userMission.getFinish() || !userMission.getDisplay())   continue;
            
            var missionID       =   (int)pair.Key;

            var missionFinish   =   StaticHelper.CheckMissionFinish( missionID);
            
            if (missionFinish)
            {
                StaticHelper.DebugLog("Finish Mission " + missionID);
                StaticHelper.FinishMission( missionID);
            }
        }
        
        MainGame2DUI.Instance().UpdateMissionBar();
    }

    #endregion
    
    public UserMission GetMission(int _missionID)
    {
        return StaticHelper.GetMission(_missionID);
    }

    /// <summary>
    /// Each value is an offset above the 30000 action base and marks the start of a band of ids
    /// that SearchMissionTarget tests.
    /// </summary>
    public enum MissionActionType
    {
        NULL,
        
        ActionCleanStone                =   1,
        ActionCleanTree                 =   2,
        
        
        UnLockLayer                     =   1000,
        
        CountOfBuilding                 =   2000,
        
        UpgradeBuilding                 =   6000,
        
        StartBuildingWork               =   10000,
        
        FinishBuildingWork              =   14000,
    }
}
