/*
 * Passes movement, work, fight and animation requests for one actor or monster on to sibling
 * components found on tranSelf. Component references are serialized or looked up lazily on first
 * use. That lookup only runs once tranSelf is set, which InitALL ensures by calling GetTransform
 * first. Work timing comes from the saved user data through StaticHelper. GetActorState combines
 * the mover, worker and war components into one state.
 */
using UnityEngine;

public class ActorObject : MonoBehaviour
{
    public enum ActorState
    {
        NULL,
        MOVE,
        WORKING,
        WARING,
    }

    public enum ActorType
    {
        Actor,
        Monster,
    }


    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranState;
    public Transform tranStatePointY;


    [Header("State")]
    public ActorType actorType;
    public ActorState state;

    [SerializeField]
    ActorMovePointer actorMover;
    [SerializeField]
    ActorWorker actorWorker;
    [SerializeField]
    ActorWar actorWar;
    [SerializeField]
    ActorStateIcon actorStateIcon;
    [SerializeField]
    ActorSpriteAnimation actorSpriter;


    public int actorID = -1;


    /* Basic Function
     */
    public void Init(int _actorID)
    {
        actorID = _actorID;
        InitALL();

        GetMover().tranActor.name = "Actor_" + _actorID;
    }


    [ContextMenu("InitALL")]
    public bool InitALL()
    {
        if (GetTransform() == null ||
            GetMover() == null ||
            GetWorker() == null)
        {
            return false;
        }

        return true;
    }

    public void LockActor(bool _lock)
    {
        GetMover().LockActor(_lock);
    }

    /// <summary>
    /// A false _speedUP leaves any existing speed-up on, because only true changes it.
    /// </summary>
    public void MoveTo(FloorBox _floorBox, bool _speedUP, bool _inCenter, int _customerIndex)
    {
        if (_speedUP)
        {
            GetMover().SetSpeedUp(true);
        }

        GetMover().SetRealMoveToFloorBox(_floorBox, _inCenter, _customerIndex);
    }

    public void SetFlip(bool _flip)
    {
        GetMover().Flip(_flip);
    }

    public void SetFlipY(bool _flip)
    {
        GetMover().FlipY(_flip);
    }

    public void SetOrderLayer(int _val)
    {
        GetMover().SetOrderLayer(_val);
    }

    /* Worker
     */
    public void SetWork(FloorBox _floorBox, ActorWorker.WorkingType _workType, bool _inCenter, bool _moveTo)
    {
        StaticHelper.DebugLog("Actor " + GetID() + " GoTo Working... (" + GetMover().GetCurrFloorBox().GetID() + "->" + _floorBox.GetID() + ")");

        GetWorker().InitWorker(_floorBox, _workType);

        if (_moveTo)
        {
            GetMover().SetRealMoveToFloorBox(_floorBox, _inCenter, -1);
        }
        else
        {
            GetMover().StopAllAction();
        }
    }

    public void SetFight(ActorObject _monster, ActorWorker.WorkingType _workType)
    {
        StaticHelper.DebugLog("Actor " + GetID() + " GoTo Fight...");

        GetWorker().InitFighter(_monster, _workType);

        GetMover().SetRealMoveToMonster(_monster);
    }

    /* SpriteAnimation
     */
    public void SetActorSpriteFlip(bool _flip)
    {
        GetActorSpriter().Flip(_flip);
    }

    /// <summary>
    /// A MOVE request is dropped while the move animation is already playing, so repeated calls
    /// don't restart it. Monsters accept only IDLE, MOVE, JUMP, FIGHT_SWORD and DIE and silently
    /// ignore any other action.
    /// </summary>
    public void PlayAction(ActorSpriteAnimation.ActionType _actionType)
    {
        if (_actionType == ActorSpriteAnimation.ActionType.MOVE && GetActorSpriter().IsPlayMove())
        {
            return;
        }

        if (actorType == ActorType.Monster)
        {
            switch (_actionType)
            {
                case ActorSpriteAnimation.ActionType.IDLE:
                case ActorSpriteAnimation.ActionType.MOVE:
                case ActorSpriteAnimation.ActionType.JUMP:
                case ActorSpriteAnimation.ActionType.FIGHT_SWORD:
                case ActorSpriteAnimation.ActionType.DIE:
                    break;

                default:
                    return;
            }
        }


        GetActorSpriter().PlayAction(_actionType, -1);
    }

    public void SetSpeedUp(bool _speedUp)
    {
        GetActorSpriter().SetSpeedUp(_speedUp);
    }

    public void RandomKillStorageItem()
    {
        GetWar().RandomKillStorageItem();
    }

    /// <summary>
    /// GetComponentsInChildren without includeInactive skips colliders on inactive objects, so
    /// those colliders keep their enabled state.
    /// </summary>
    public void HoldALLCollider()
    {
        BoxCollider2D[] _boxCollider2Ds = transform.GetComponentsInChildren<BoxCollider2D>();

        for (int i = 0; i < _boxCollider2Ds.Length; i++)
        {
            _boxCollider2Ds[i].enabled = false;
        }
    }

    public void StopMove()
    {
        GetMover().StopMove();
        GetMover().SetActorParent(tranSelf);
    }

    /// <summary>
    /// Each component is null-checked with Unity's implicit bool, so missing or destroyed
    /// components are skipped. The state icon and sprite animation are not touched.
    /// </summary>
    public void StopALLCoroutines()
    {
        if (GetMover())
        {
            GetMover().StopALLCoroutines();
        }

        if (GetWar())
        {
            GetWar().StopALLCoroutines();
        }

        if (GetWorker())
        {
            GetWorker().StopALLCoroutines();
        }
    }

    /// <summary>
    /// Unity defers Destroy to the end of the current frame.
    /// </summary>
    public void Delete()
    {
        Destroy(transform.gameObject);
    }

    public void InitStateIcon()
    {
    }

    #region - Get -
    public int GetID()
    {
        return actorID;
    }

    /// <summary>
    /// Reads the saved actor record, where a getWorkIn of -1 gives 0. Working takes priority over
    /// building, and a floor box that is neither also gives 0.
    /// </summary>
    public long GetEndWorkTime()
    {
        DataObject.UserActor _userActor = StaticHelper.GetActor(GetID());

        if (_userActor.getWorkIn() != -1)
        {
            DataObject.UserFloorBox _userFloorBox = StaticHelper.GetFloorBox((int)_userActor.getWorkIn());

            if (_userFloorBox.getIsWorking())
            {
                return _userFloorBox.getEndWorkTime();
            }
            else if (_userFloorBox.getIsBuilding())
            {
                return _userFloorBox.getEndBuildTime();
            }
        }

        return 0;
    }

    public double GetTotalWorkedTime()
    {
        DataObject.UserActor _userActor = StaticHelper.GetActor(GetID());

        return _userActor.getTotalWorkedTime();
    }

    public bool IsIdel()
    {
        return !IsWorking();
    }


    public bool IsWorking()
    {
        return GetWorker().HadWork();
    }


    public bool IsActor()
    {
        return actorType == ActorType.Actor;
    }

    public bool IsMonster()
    {
        return actorType == ActorType.Monster;
    }

    /// <summary>
    /// Falls back to this component's transform and caches it, which lets the lazy getters below
    /// work.
    /// </summary>
    public Transform GetTransform()
    {
        if (tranSelf == null)
            tranSelf = transform;

        return tranSelf;
    }

    public Transform GetActorTransform()
    {
        return GetMover().GetTransform();
    }

    public Transform GetFacePoint()
    {
        return GetMover().GetFacePoint();
    }

    /// <summary>
    /// Fetches the component from tranSelf only. Before tranSelf is set, it returns whatever was
    /// serialized, possibly null. The getters below follow the same pattern.
    /// </summary>
    public ActorMovePointer GetMover()
    {
        if (actorMover == null && tranSelf)
        {
            actorMover = tranSelf.GetComponent<ActorMovePointer>();
        }

        return actorMover;
    }

    public ActorWorker GetWorker()
    {
        if (actorWorker == null && tranSelf)
        {
            actorWorker = tranSelf.GetComponent <ActorWorker>();
        }

        return actorWorker;
    }

    public ActorWar GetWar()
    {
        if (actorWar == null && tranSelf)
        {
            actorWar = tranSelf.GetComponent<ActorWar>();
        }

        return actorWar;
    }

    public ActorStateIcon GetStateIcon()
    {
        if (actorStateIcon == null && tranSelf)
        {
            actorStateIcon = tranSelf.GetComponent<ActorStateIcon>();
        }

        return actorStateIcon;
    }

    public ActorSpriteAnimation GetActorSpriter()
    {
        if (actorSpriter == null && tranSelf)
        {
            actorSpriter = tranSelf.GetComponent<ActorSpriteAnimation>();
        }

        return actorSpriter;
    }

    /// <summary>
    /// Later checks overwrite earlier ones, so WARING beats WORKING, which beats MOVE. For example,
    /// an actor that is both moving and working reports WORKING. The result is also stored in
    /// state.
    /// </summary>
    public ActorState GetActorState()
    {
        state = ActorState.NULL;

        if (GetMover().IsMoving())
        {
            state = ActorState.MOVE;
        }

        if (GetWorker().HadWork())
        {
            state = ActorState.WORKING;
        }

        if (GetWar().IsWaring())
        {
            state = ActorState.WARING;
        }

        return state;
    }

    public ActorSpriteAnimation.ActionType GetAction()
    {
        return GetActorSpriter().GetAction();
    }
    #endregion
}
