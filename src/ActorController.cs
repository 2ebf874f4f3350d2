using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Owns the island's actors and its roaming monsters. Actors are spawned from the saved profile
/// and put back to the jobs their tiles still hold; idle actors are handed out to jobs, nearest
/// first.
/// </summary>
public class ActorController : MonoBehaviour
{
    public static ActorController actorController = null;

    [Header("Layer")]
    public Transform tranActorLayer;        //角色產生在此
    public Transform tranMonsterLayer;      //怪物產生在此

    private List<ActorObject> actors = new List<ActorObject>();
    private List<ActorObject> monsters = new List<ActorObject>();
    private Dictionary<GameData_Actor.ActorType, GameObject> actorModels = new Dictionary<GameData_Actor.ActorType, GameObject>();

    void Awake()
    {
        actorController = this;
    }

    public static ActorController Instance()
    {
        if (actorController != null)
        {
            return actorController;
        }
        return null;
    }

    #region 建立
    /// <summary>
    /// Spawns every saved actor. One whose tile still runs its job (building or working) goes back
    /// to it and starts working at once; the others stand idle on a random open tile.
    /// </summary>
    public void CreateALLActor()
    {
        actors = new List<ActorObject>();
        foreach (KeyValuePair<ObscuredInt, DataObject.UserActor> pair in StaticHelper.GetUserProfile().getUserActor())
        {
            DataObject.UserActor userActor = pair.Value;
            FloorBox workIn = FloorController.Instance().GetFloorBox((int)userActor.getWorkIn());
            if (workIn != null && !(workIn.IsBuild() || workIn.IsWorking()))
            {
                // The job ended while the game was away.
                StaticHelper.ClearActorJob((int)userActor.getActorID());
                workIn = null;
            }

            ActorObject actor = SpawnActor(userActor, workIn != null ? workIn : FloorController.Instance().GetRandomFloorBox(), workIn == null);
            if (actor != null && workIn != null)
            {
                actor.SetWork(workIn, workIn.GetWorkingType(), true, false);
                workIn.InitWorker(actor.GetWorker());
                actor.GetWorker().StartWork();
            }
        }
    }

    ActorObject SpawnActor(DataObject.UserActor _userActor, FloorBox _floorBox, bool _idle)
    {
        GameObject obj = ActorObjectLoader.ResLoadActor((int)_userActor.getModeID());
        if (obj == null)
        {
            Debug.Log(string.Format("<color=red>Miss Res/Character/Object....({0})</color>", (int)_userActor.getModeID()));
            return null;
        }
        obj.transform.SetParent(tranActorLayer);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);

        ActorObject actor = obj.GetComponent<ActorObject>();
        actor.Init((int)_userActor.getActorID());
        if (_floorBox != null)
        {
            actor.GetMover().SetStartFloorBox(_floorBox, true, !_idle, _idle);
        }
        actors.Add(actor);
        return actor;
    }

    /// <summary>
    /// A house adds a new actor: it is recorded in the profile (the caller saves) and appears on
    /// the house's tile with the new-actor sign.
    /// </summary>
    public void NewActor(int _actorTypeID, FloorBox _floorBox, Building.BuildingType _buildingType)
    {
        Dictionary<ObscuredInt, DataObject.UserActor> userActors = StaticHelper.GetUserProfile().getUserActor();
        int actorID = 0;
        foreach (ObscuredInt key in userActors.Keys)
        {
            actorID = Mathf.Max(actorID, (int)key + 1);
        }

        DataObject.UserActor userActor = new DataObject.UserActor();
        userActor.setActorID(actorID);
        userActor.setModeID(_actorTypeID);
        userActor.setBuildingID((int)_buildingType);
        userActor.setBirthDay(MonkeyTimer.GetTimeYMDHMSLong());
        userActors.Add(actorID, userActor);

        ActorObject actor = SpawnActor(userActor, _floorBox, true);
        if (actor != null)
        {
            actor.GetStateIcon().AddNewActorState();
        }
        MainGame2DUI.Instance().UpdateActorInforBox(false);
    }

    /// <summary>
    /// Destroys every actor and monster before a rebuild.
    /// </summary>
    public void DeleteALLActor()
    {
        List<ActorObject> all = new List<ActorObject>(actors);
        all.AddRange(monsters);
        for (int i = 0; i < all.Count; i++)
        {
            if (all[i] != null)
            {
                all[i].StopALLCoroutines();
                Destroy(all[i].GetActorTransform().gameObject);
                Destroy(all[i].gameObject);
            }
        }
        actors = new List<ActorObject>();
        monsters = new List<ActorObject>();
    }
    #endregion

    #region 工作
    public int GetFreeActorCount()
    {
        return GetFreeActors().Count;
    }

    List<ActorObject> GetFreeActors()
    {
        List<ActorObject> free = new List<ActorObject>();
        for (int i = 0; i < actors.Count; i++)
        {
            if (actors[i] != null && actors[i].IsActor() && actors[i].IsIdel())
            {
                free.Add(actors[i]);
            }
        }
        return free;
    }

    /// <summary>
    /// The _count idle actors nearest to the tile; each gets the tile's job and is added to its
    /// workers. Null, with nobody sent, when too few are idle.
    /// </summary>
    public List<ActorObject> CallActorWorkInBuilding(FloorBox _floorBox, int _count, bool _inCenter = true, bool _moveTo = true)
    {
        List<ActorDistanceData> nears = GetNearActors(_floorBox.GetSitPoint_Vector2());
        if (nears.Count < _count)
        {
            return null;
        }
        List<ActorObject> result = new List<ActorObject>();
        for (int i = 0; i < _count; i++)
        {
            ActorObject actor = nears[i].actor;
            actor.SetWork(_floorBox, _floorBox.GetWorkingType(), _inCenter, _moveTo);
            _floorBox.AddWorker(actor.GetWorker());
            result.Add(actor);
        }
        MainGame2DUI.Instance().UpdateActorInforBox_People(false);
        return result;
    }

    List<ActorDistanceData> GetNearActors(Vector2 _point)
    {
        List<ActorObject> free = GetFreeActors();
        List<ActorDistanceData> nears = new List<ActorDistanceData>();
        for (int i = 0; i < free.Count; i++)
        {
            ActorDistanceData data = new ActorDistanceData();
            data.Init(free[i], free[i].GetActorTransform().position, _point);
            nears.Add(data);
        }
        nears.Sort(delegate(ActorDistanceData a, ActorDistanceData b) { return a.distance.CompareTo(b.distance); });
        return nears;
    }

    /// <summary>
    /// Idle actors walk to the tapped point of the tile; one is sent per tap.
    /// </summary>
    public void CallActorMoveToFloorBox(FloorBox _floorBox, bool _speedUp, int _pointID)
    {
        List<ActorDistanceData> nears = GetNearActors(_floorBox.GetSitPoint_Vector2());
        if (nears.Count > 0)
        {
            nears[0].actor.MoveTo(_floorBox, _speedUp, false, _pointID);
        }
    }

    /// <summary>
    /// The nearest idle actor goes to fight the monster; false when nobody is free.
    /// </summary>
    public bool CallActorToFightMonster(ActorObject _monster)
    {
        List<ActorDistanceData> nears = GetNearActors(_monster.GetActorTransform().position);
        if (nears.Count == 0)
        {
            return false;
        }
        ActorObject actor = nears[0].actor;
        StaticHelper.SetFightMonsterCoin(actor.GetID(), _monster.GetWar().GetCoin());
        actor.SetFight(_monster, ActorWorker.WorkingType.Fight_Monster);
        MainGame2DUI.Instance().UpdateActorInforBox_People(false);
        return true;
    }
    #endregion

    #region 取得
    public ActorObject GetActor(int _actorID)
    {
        for (int i = 0; i < actors.Count; i++)
        {
            if (actors[i] != null && actors[i].GetID() == _actorID)
            {
                return actors[i];
            }
        }
        return null;
    }

    /// <summary>
    /// An inactive copy of the actor prefab, loaded once per type; callers instantiate it.
    /// </summary>
    public GameObject GetActorModel(GameData_Actor.ActorType _actorType)
    {
        GameObject model = null;
        if (!actorModels.TryGetValue(_actorType, out model) || model == null)
        {
            model = ActorObjectLoader.ResLoadActor(_actorType);
            model.SetActive(false);
            model.name = _actorType.ToString();
            model.transform.SetParent(transform);
            actorModels[_actorType] = model;
        }
        return model;
    }

    public Transform GetMonsterLayer()
    {
        return tranMonsterLayer;
    }

    public void AddMonster(ActorObject _monster)
    {
        monsters.RemoveAll(m => m == null);
        monsters.Add(_monster);
    }
    #endregion

    #region 停止
    public void StopMove()
    {
        List<ActorObject> all = new List<ActorObject>(actors);
        all.AddRange(monsters);
        for (int i = 0; i < all.Count; i++)
        {
            if (all[i] != null)
            {
                all[i].StopMove();
            }
        }
    }

    public void StopALLCoroutines()
    {
        List<ActorObject> all = new List<ActorObject>(actors);
        all.AddRange(monsters);
        for (int i = 0; i < all.Count; i++)
        {
            if (all[i] != null)
            {
                all[i].StopALLCoroutines();
            }
        }
    }
    #endregion
}
