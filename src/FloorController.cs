using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Owns the island's tiles. It lays out one FloorPoint per row of the default island table, builds
/// a FloorBox on every point the saved profile holds, covers locked areas with clouds, and serves
/// the hold (grey and untappable) modes of buying and moving, the tile routes actors walk, and the
/// searches that point the player at a tile.
/// </summary>
public class FloorController : MonoBehaviour
{
    public static FloorController floorController = null;

    /// <summary>
    /// Tiles per map row. Rows are staggered: odd rows sit half a tile to the right, so each tile
    /// touches up to four others on its corners (top-left, top-right, bottom-left, bottom-right).
    /// </summary>
    public const int COL_COUNT = 4;

    [Header("Prefab")]
    public GameObject floorBoxObj;      //FloorBox格子
    public GameObject cloudObj;         //鎖住區域的雲

    [Header("Layout")]
    public float pointX = 2.67f;        //同一行兩格的距離
    public float pointY = 1f;           //兩行的距離

    private List<FloorPoint> floorPoints;
    private Dictionary<int, FloorBox> floorBoxs = new Dictionary<int, FloorBox>();
    private List<CloudGroup> cloudGroups = new List<CloudGroup>();
    private bool isCreating = false;

    void Awake()
    {
        floorController = this;
    }

    public static FloorController Instance()
    {
        if (floorController != null)
        {
            return floorController;
        }
        return null;
    }

    #region 建立
    /// <summary>
    /// One point per row of DefaultFloorBoxData; the point id is the floor box id, and the sorting
    /// order grows with it, so lower rows draw over upper ones.
    /// </summary>
    void CreateFloorPoints()
    {
        floorPoints = new List<FloorPoint>();
        int count = GameData_Default.DefaultFloorBoxData.GetLength(0);
        for (int id = 0; id < count; id++)
        {
            int row = id / COL_COUNT;
            int col = id % COL_COUNT;
            int shift = row % 2;

            Transform tranPoint = new GameObject(string.Format("FloorPoint_{0}", id)).transform;
            tranPoint.SetParent(transform, false);
            tranPoint.localPosition = new Vector3((col - 1.75f + shift * 0.5f) * pointX, -row * pointY, 0f);

            FloorPoint floorPoint = new FloorPoint();
            FloorPoint.RowState rowState = (col == 0) ? FloorPoint.RowState.LEFT : ((col == COL_COUNT - 1) ? FloorPoint.RowState.RIGHT : FloorPoint.RowState.CENTER);
            floorPoint.Init(id, row, col, tranPoint, id, col == 0, col > 0 && col < COL_COUNT - 1, col == COL_COUNT - 1, rowState);
            floorPoint.SetSidePoint(GetPointID(row - 1, col - 1 + shift, count), GetPointID(row - 1, col + shift, count), GetPointID(row + 1, col - 1 + shift, count), GetPointID(row + 1, col + shift, count));

            // A side with no neighbour is the island's edge and gets a fence.
            for (int i = 0; i < floorPoint.sidePoint.Length; i++)
            {
                floorPoint.SetFence(i, floorPoint.sidePoint[i] == -1);
                if (floorPoint.sidePoint[i] != -1)
                {
                    floorPoint.AddBoxID(floorPoint.sidePoint[i], MovePoint.MoveType.MOVE);
                }
            }
            floorPoints.Add(floorPoint);
        }
    }

    int GetPointID(int _row, int _col, int _count)
    {
        if (_row < 0 || _col < 0 || _col >= COL_COUNT || _row * COL_COUNT + _col >= _count)
        {
            return -1;
        }
        return _row * COL_COUNT + _col;
    }

    /// <summary>
    /// Builds a tile for every floor box of the saved profile. The order inside one tile is forced
    /// by FloorBox: the floor before the building (it holds the sit point), the building before the
    /// saved data (levels and finished jobs need it), and the data before the lock.
    /// </summary>
    public void CreateALLFloorBox()
    {
        isCreating = true;
        if (floorPoints == null)
        {
            CreateFloorPoints();
        }
        floorBoxs = new Dictionary<int, FloorBox>();
        foreach (KeyValuePair<ObscuredInt, DataObject.UserFloorBox> pair in StaticHelper.GetUserProfile().getUserFloorBox())
        {
            int id = (int)pair.Key;
            if (id >= 0 && id < floorPoints.Count)
            {
                CreateFloorBox(floorPoints[id], pair.Value);
            }
        }
        CreateALLCloud();
        isCreating = false;

        CheckALLFloorBoxMission();
        MainGame2DUI.Instance().UpdateMissionRequireList(false);
    }

    void CreateFloorBox(FloorPoint _floorPoint, DataObject.UserFloorBox _ufb)
    {
        GameObject obj = Instantiate(floorBoxObj) as GameObject;
        obj.name = string.Format("FloorBox_{0}", _floorPoint.id);
        obj.transform.SetParent(_floorPoint.tranPoint, false);
        obj.transform.localPosition = Vector3.zero;
        obj.SetActive(true);

        FloorBox fb = obj.GetComponent<FloorBox>();
        fb.self = fb;
        fb.Init(_floorPoint);
        floorBoxs[_floorPoint.id] = fb;

        // A new record holds no building (-1), which is the empty ground.
        if ((int)_ufb.getBuildingID() < 0)
        {
            _ufb.setBuildingID((int)Building.BuildingType._0_NULL_0_NULL_0_0);
        }
        fb.InitFloor((Floor.FloorType)(int)_ufb.getFloorID());
        Building.BuildingType buildingType = (Building.BuildingType)(int)_ufb.getBuildingID();
        if (_ufb.getIsBuilding())
        {
            fb.InitBuilding(buildingType, _ufb, true);
        }
        else
        {
            fb.InitBuilding(buildingType);
        }
        fb.InitData(_ufb);
        fb.InitStateIcon();
        fb.LockFloor(_ufb.getLock());
        fb.ShowFence(_floorPoint.fences);
        fb.InitFloorBoxText();
        obj.SetActive(_ufb.getDisplay());
    }

    /// <summary>
    /// One cloud over every locked tile, grouped by area so an unlocked area loses its clouds
    /// together.
    /// </summary>
    void CreateALLCloud()
    {
        cloudGroups = new List<CloudGroup>();
        foreach (FloorBox fb in floorBoxs.Values)
        {
            if (!fb.IsLocked())
            {
                continue;
            }
            int groupID = GetGroupID(fb.GetID());
            CloudGroup cloudGroup = GetCloudGroup(groupID);
            if (cloudGroup == null)
            {
                cloudGroup = new CloudGroup();
                cloudGroup.Init(groupID);
                cloudGroups.Add(cloudGroup);
            }
            GameObject obj = Instantiate(cloudObj) as GameObject;
            obj.name = string.Format("Cloud_{0}", fb.GetID());
            obj.transform.SetParent(transform, false);
            obj.transform.position = fb.GetTransform().position + new Vector3(0f, 0f, -1f);
            obj.SetActive(true);
            cloudGroup.AddCloud(obj.GetComponent<Cloud>());
        }
    }

    CloudGroup GetCloudGroup(int _groupID)
    {
        for (int i = 0; i < cloudGroups.Count; i++)
        {
            if (cloudGroups[i].groupID == _groupID)
            {
                return cloudGroups[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Clears the island before a rebuild; the tiles' timers are stopped first, since Destroy waits
    /// for the end of the frame.
    /// </summary>
    public void DeleteALLFloorBox()
    {
        foreach (FloorBox fb in floorBoxs.Values)
        {
            fb.StopALLTimer();
            Destroy(fb.gameObject);
        }
        floorBoxs = new Dictionary<int, FloorBox>();
        for (int i = 0; i < cloudGroups.Count; i++)
        {
            for (int j = 0; j < cloudGroups[i].GetCount(); j++)
            {
                Destroy(cloudGroups[i].clouds[j].gameObject);
            }
        }
        cloudGroups = new List<CloudGroup>();
    }
    #endregion

    #region 取得
    public FloorBox GetFloorBox(int _fbID)
    {
        FloorBox fb = null;
        floorBoxs.TryGetValue(_fbID, out fb);
        return fb;
    }

    public Dictionary<int, FloorBox> GetAllFloorBox()
    {
        return floorBoxs;
    }

    public FloorBox GetFirstFloorBox()
    {
        foreach (FloorBox fb in floorBoxs.Values)
        {
            return fb;
        }
        return null;
    }

    public bool IsCreating()
    {
        return isCreating;
    }

    public int GetGroupID(int _fbID)
    {
        return GameData_Default.GetDefaultFloorBoxValue(_fbID, GameData_Default.DefaultFBDataEnum.GroupID);
    }

    /// <summary>
    /// Areas opened beyond the first one; each adds two rows below the island.
    /// </summary>
    public int GetOpenLayerCount()
    {
        List<int> groups = new List<int>();
        foreach (FloorBox fb in floorBoxs.Values)
        {
            int groupID = GetGroupID(fb.GetID());
            if (!fb.IsLocked() && groupID > 0 && !groups.Contains(groupID))
            {
                groups.Add(groupID);
            }
        }
        return groups.Count;
    }

    /// <summary>
    /// A random open tile shown on the island, or null if there is none.
    /// </summary>
    public FloorBox GetRandomFloorBox()
    {
        List<FloorBox> list = new List<FloorBox>();
        foreach (FloorBox fb in floorBoxs.Values)
        {
            if (!fb.IsLocked() && fb.gameObject.activeSelf)
            {
                list.Add(fb);
            }
        }
        if (list.Count == 0)
        {
            return null;
        }
        return list[Random.Range(0, list.Count)];
    }

    /// <summary>
    /// Breadth-first route of tile ids from _start to _end, both included. Locked tiles are
    /// entered only as the goal; with no route the actor goes straight, so the list is just the two
    /// ends.
    /// </summary>
    public List<int> GetPath(int _start, int _end)
    {
        Dictionary<int, int> prev = new Dictionary<int, int>();
        Queue<int> queue = new Queue<int>();
        prev[_start] = -1;
        queue.Enqueue(_start);
        while (queue.Count > 0)
        {
            int id = queue.Dequeue();
            if (id == _end)
            {
                break;
            }
            List<int> nexts = floorPoints[id].GetALLMovePointsBoxID();
            for (int i = 0; i < nexts.Count; i++)
            {
                FloorBox fb = GetFloorBox(nexts[i]);
                if (prev.ContainsKey(nexts[i]) || fb == null || (fb.IsLocked() && nexts[i] != _end))
                {
                    continue;
                }
                prev[nexts[i]] = id;
                queue.Enqueue(nexts[i]);
            }
        }

        List<int> path = new List<int>();
        if (!prev.ContainsKey(_end))
        {
            path.Add(_start);
            path.Add(_end);
            return path;
        }
        for (int id = _end; id != -1; id = prev[id])
        {
            path.Add(id);
        }
        path.Reverse();
        return path;
    }
    #endregion

    #region Hold
    /// <summary>
    /// A held tile is greyed and its tap handlers are disabled, so the event system skips it. The
    /// lock flag itself is not touched; releasing restores the locked look.
    /// </summary>
    void HoldFloorBox(FloorBox _fb, bool _hold)
    {
        if (_hold)
        {
            if (_fb.GetFloor() != null)
            {
                _fb.GetFloor().LockFloor(true);
            }
            if (_fb.GetBuilding() != null)
            {
                _fb.GetBuilding().LockBuilding(true);
            }
        }
        else
        {
            _fb.LockFloor(_fb.IsLocked());
        }
        RayCastCall[] rayCastCalls = _fb.GetComponentsInChildren<RayCastCall>(true);
        for (int i = 0; i < rayCastCalls.Length; i++)
        {
            rayCastCalls[i].enabled = !_hold;
        }
    }

    public void HoldAllFloorBoxWithOut(int _fbID, bool _hold)
    {
        foreach (FloorBox fb in floorBoxs.Values)
        {
            if (fb.GetID() != _fbID)
            {
                HoldFloorBox(fb, _hold);
            }
        }
    }

    /// <summary>
    /// Holds every tile a building cannot go on (anything but free ground, and locked tiles), so
    /// only free tiles stay tappable.
    /// </summary>
    public void HoldALLBuildingFloorBox(bool _hold)
    {
        foreach (FloorBox fb in floorBoxs.Values)
        {
            if (!fb.IsFreeSpace() || fb.IsLocked())
            {
                HoldFloorBox(fb, _hold);
            }
        }
    }

    public void UnHoldALLBuildingFloorBox()
    {
        foreach (FloorBox fb in floorBoxs.Values)
        {
            HoldFloorBox(fb, false);
        }
    }

    /// <summary>
    /// Holds the tiles that already have the offered floor, and the locked ones.
    /// </summary>
    public void HoldALLSameFloorInFloorBox(Floor.FloorType _floorType, bool _hold)
    {
        foreach (FloorBox fb in floorBoxs.Values)
        {
            if (fb.IsLocked() || (fb.GetFloor() != null && fb.GetFloor().GetFloorType() == _floorType))
            {
                HoldFloorBox(fb, _hold);
            }
        }
    }

    public void HoldAllArrow()
    {
        foreach (FloorBox fb in floorBoxs.Values)
        {
            fb.ShowArrowSign(false);
        }
    }
    #endregion

    #region 更新
    public void UpdateBuildingLevel(int _x = 0)
    {
        foreach (FloorBox fb in floorBoxs.Values)
        {
            fb.UpdateBuildingLevel();
        }
    }

    public void UpdateALLFloorBoxText()
    {
        foreach (FloorBox fb in floorBoxs.Values)
        {
            fb.UpdateFloorBoxText();
        }
    }

    public void CheckALLFloorBoxMission()
    {
        foreach (FloorBox fb in floorBoxs.Values)
        {
            fb.CheckMission();
        }
    }

    public void BuildedFloorBox()
    {
        if (!IsCreating())
        {
            MainGame2DUI.Instance().UpdateMissionRequireList(false);
        }
    }

    public void NewedFloorBox()
    {
        MainGame2DUI.Instance().UpdateActorInforBox(false);
        MainGame2DUI.Instance().UpdateMissionRequireList(false);
    }
    #endregion

    #region 解鎖
    /// <summary>
    /// Opens every tile of _floorBox's area (the price was paid by the caller), removes the area's
    /// clouds and logs one UnLockLayer action (quests count opened areas). False if nothing was
    /// locked.
    /// </summary>
    public bool UnLockFloorBoxWithGroup(FloorBox _floorBox)
    {
        int groupID = GetGroupID(_floorBox.GetID());
        bool unLocked = false;
        foreach (FloorBox fb in floorBoxs.Values)
        {
            if (fb.IsLocked() && GetGroupID(fb.GetID()) == groupID)
            {
                StaticHelper.GetFloorBox(fb.GetID()).setLock(false);
                fb.LockFloor(false);
                unLocked = true;
            }
        }
        if (!unLocked)
        {
            return false;
        }

        CloudGroup cloudGroup = GetCloudGroup(groupID);
        if (cloudGroup != null)
        {
            for (int i = 0; i < cloudGroup.GetCount(); i++)
            {
                cloudGroup.clouds[i].Delete();
            }
            cloudGroups.Remove(cloudGroup);
        }

        MissionListController.Instance().LogAction_WithAction((int)MissionListController.MissionActionType.UnLockLayer, 1);
        StaticHelper.SaveUserProfile_Locally(true);
        return true;
    }
    #endregion

    #region 移動建築
    /// <summary>
    /// Moves the building of _from onto the free tile _to with its level, mission and flip. A
    /// refused target keeps _from selected, so the next tap still moves from it.
    /// </summary>
    public bool MoveBuildingTo(FloorBox _from, FloorBox _to)
    {
        if (_from == null || _to == null || _from == _to || !_from.CanEdit() || _from.IsWorking()
            || _to.IsLocked() || !_to.IsFreeSpace() || _to.IsBuild() || _to.IsWorking()
            || StaticHelper.GetFloorBox(_from.GetID()).getIsWorking())
        {
            if (_from != null)
            {
                GameManager.Instance().SetSelectionActiveFloorBox(_from);
            }
            return false;
        }

        DataObject.UserFloorBox ufbFrom = StaticHelper.GetFloorBox(_from.GetID());
        DataObject.UserFloorBox ufbTo = StaticHelper.GetFloorBox(_to.GetID());
        ufbTo.setBuildingID(ufbFrom.getBuildingID());
        ufbTo.setLevel(ufbFrom.getLevel());
        ufbTo.setExp(ufbFrom.getExp());
        ufbTo.setMaxExp(ufbFrom.getMaxExp());
        ufbTo.setMissionLevel(ufbFrom.getMissionLevel());
        ufbTo.setMissionID(ufbFrom.getMissionID());
        ufbTo.setNextMissionTime(ufbFrom.getNextMissionTime());
        ufbTo.setFlip(ufbFrom.getFlip());
        ufbTo.setBuildMonsterTime(ufbFrom.getBuildMonsterTime());
        ufbTo.setMonsterCount(ufbFrom.getMonsterCount());

        ufbFrom.setBuildingID((int)Building.BuildingType._0_NULL_0_NULL_0_0);
        ufbFrom.setLevel(1);
        ufbFrom.setExp(0);
        ufbFrom.setMaxExp(0);
        ufbFrom.setMissionLevel(0);
        ufbFrom.setMissionID(-1);
        ufbFrom.setNextMissionTime(0);
        ufbFrom.setFlip(false);

        _to.InitBuilding((Building.BuildingType)(int)ufbTo.getBuildingID(), Building.BuildingAnim.FADE_IN);
        _to.InitData(ufbTo);
        _to.InitStateIcon();
        _from.InitBuilding(Building.BuildingType._0_NULL_0_NULL_0_0);
        _from.InitData(ufbFrom);
        _from.InitStateIcon();

        StaticHelper.SaveUserProfile_Locally(true);
        return true;
    }
    #endregion

    #region 搜尋
    /// <summary>
    /// Shows the arrow on the tile and glides the camera to it.
    /// </summary>
    void PointAt(FloorBox _fb)
    {
        _fb.ShowArrowSign(true);
        CameraMove.Instance().SetMoveToBuilding(_fb, 0.2f, true);
    }

    /// <summary>
    /// _atLeast true finds a building of that type at level _level or higher; false finds one still
    /// below _level (the one to upgrade).
    /// </summary>
    public bool SearchTypeAndLevelInFloorBox(Building.BuildingType _buildingType, int _level, bool _atLeast, bool _pointAt)
    {
        foreach (FloorBox fb in floorBoxs.Values)
        {
            if (fb.IsLocked() || fb.IsBuild() || fb.GetBuilding() == null || fb.GetBuilding().GetBuildingType() != _buildingType)
            {
                continue;
            }
            if (_atLeast ? fb.GetLevel() >= _level : fb.GetLevel() < _level)
            {
                if (_pointAt)
                {
                    PointAt(fb);
                }
                return true;
            }
        }
        return false;
    }

    public bool SearchLockGroupIDInFloorBox(int _groupID, bool _pointAt)
    {
        foreach (FloorBox fb in floorBoxs.Values)
        {
            if (fb.IsLocked() && GetGroupID(fb.GetID()) == _groupID)
            {
                if (_pointAt)
                {
                    PointAt(fb);
                }
                return true;
            }
        }
        return false;
    }

    public bool SearchActionTypeInFloorBox(MissionListController.MissionActionType _actionType, bool _pointAt)
    {
        ActorWorker.WorkingType workingType;
        switch (_actionType)
        {
            case MissionListController.MissionActionType.ActionCleanStone:
                workingType = ActorWorker.WorkingType.Clear_Stone;
                break;
            case MissionListController.MissionActionType.ActionCleanTree:
                workingType = ActorWorker.WorkingType.Clear_Tree;
                break;
            default:
                return false;
        }
        foreach (FloorBox fb in floorBoxs.Values)
        {
            if (!fb.IsLocked() && fb.IsRubblish() && fb.GetBuilding().GetWorkingType() == workingType)
            {
                if (_pointAt)
                {
                    PointAt(fb);
                }
                return true;
            }
        }
        return false;
    }

    public bool SearchResItemInFloorBox(int _resType, bool _inLocked, bool _pointAt)
    {
        FloorBox fb = SearchResTypeWorkInFloorBox(_resType, _inLocked);
        if (fb != null && _pointAt)
        {
            PointAt(fb);
        }
        return fb != null;
    }

    /// <summary>
    /// The tile _fbID if its building pays _resType for finished work, else null.
    /// </summary>
    public FloorBox SearchResTypeWorkInFloorBox(int _fbID, int _resType)
    {
        FloorBox fb = GetFloorBox(_fbID);
        if (fb != null && IsProducing(fb, _resType))
        {
            return fb;
        }
        return null;
    }

    /// <summary>
    /// The first open tile (or any tile, with _inLocked) whose building pays _resType.
    /// </summary>
    public FloorBox SearchResTypeWorkInFloorBox(int _resType, bool _inLocked)
    {
        foreach (FloorBox fb in floorBoxs.Values)
        {
            if ((_inLocked || !fb.IsLocked()) && IsProducing(fb, _resType))
            {
                return fb;
            }
        }
        return null;
    }

    /// <summary>
    /// The reward columns GetResType1..GetResType5 (22, 24, ... 30) of a finished building.
    /// </summary>
    bool IsProducing(FloorBox _fb, int _resType)
    {
        if (_fb.IsBuild() || _fb.GetBuilding() == null || !_fb.CanWork())
        {
            return false;
        }
        for (int i = (int)GameData_Building.BuildingDataEnum.GetResType1; i <= (int)GameData_Building.BuildingDataEnum.GetResType5; i += 2)
        {
            if (GameData_Building.GetBuildingValue(_fb.GetBuilding().GetBuildingType(), (GameData_Building.BuildingDataEnum)i) == _resType)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}
