using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Walks an actor (or monster) over the island. Between tiles it follows the tile route of
/// FloorController; inside a tile it follows the tile's MovePointer graph. The moving body
/// (tranActor) is parented under the actor layer of the tile it stands on. On arrival a worker
/// starts its job, a fighter its fight and a monster raids the storage; idle actors wander.
/// </summary>
public class ActorMovePointer : MonoBehaviour
{
    public Transform tranActor;             //移動的身體

    [Header("Setting")]
    public float moveSpeed = 1.5f;          //每秒移動距離

    private ActorObject actorObject;
    private FloorBox currFloorBox;
    private FloorBox targetFloorBox;
    private bool targetInCenter = true;
    private int targetPointIndex = -1;

    private bool isMoving = false;
    private bool isLocked = false;
    private bool speedUp = false;
    private bool faceRight = false;

    private IEnumerator ienumMove;
    private IEnumerator ienumIdle;
    private IEnumerator ienumHited;

    #region 位置
    /// <summary>
    /// Puts the actor on the tile at once. _addToFloorBox parents it under the tile's actor layer;
    /// _startIdle lets it wander afterwards.
    /// </summary>
    public void SetStartFloorBox(FloorBox _floorBox, bool _addToFloorBox, bool _inCenter, bool _startIdle)
    {
        StopMove();
        if (_addToFloorBox)
        {
            EnterFloorBox(_floorBox);
        }
        else
        {
            currFloorBox = _floorBox;
        }
        GetTransform().position = GetPointPosition(_floorBox, GetPointIndex(_floorBox, _inCenter, -1));
        GetActor().PlayAction(ActorSpriteAnimation.ActionType.IDLE);
        if (_startIdle)
        {
            StartIdleDelayMoveAgain(0f);
        }
    }

    public void SetRandomFloorBox(bool _inCenter)
    {
        SetStartFloorBox(FloorController.Instance().GetRandomFloorBox(), true, _inCenter, false);
    }

    public void SetMoveToFloorBox(FloorBox _floorBox, bool _inCenter, bool _startMove, int _pointIndex)
    {
        targetFloorBox = _floorBox;
        targetInCenter = _inCenter;
        targetPointIndex = _pointIndex;
        if (_startMove)
        {
            StartMove(false);
        }
    }

    public void SetEndRandomFloorBox(bool _inCenter)
    {
        SetMoveToFloorBox(FloorController.Instance().GetRandomFloorBox(), _inCenter, false, -1);
    }

    /// <summary>
    /// Walks to the target set by SetMoveToFloorBox.
    /// </summary>
    public void StartMove(bool _speedUp)
    {
        SetSpeedUp(_speedUp);
        StartMoveCoroutine(IEnumMoveTo(targetFloorBox, GetPointIndex(targetFloorBox, targetInCenter, targetPointIndex), null));
    }

    /// <summary>
    /// Walks from the current tile to _floorBox. _pointIndex -1 takes the tile's first point when
    /// _inCenter, else a random one.
    /// </summary>
    public void SetRealMoveToFloorBox(FloorBox _floorBox, bool _inCenter, int _pointIndex)
    {
        SetMoveToFloorBox(_floorBox, _inCenter, false, _pointIndex);
        StartMoveCoroutine(IEnumMoveTo(_floorBox, GetPointIndex(_floorBox, _inCenter, _pointIndex), null));
    }

    /// <summary>
    /// Walks to the monster's tile and stops beside it.
    /// </summary>
    public void SetRealMoveToMonster(ActorObject _monster)
    {
        FloorBox floorBox = _monster.GetMover().GetCurrFloorBox();
        Vector3 point = _monster.GetActorTransform().position;
        point.x += (GetTransform().position.x < point.x) ? -0.4f : 0.4f;
        SetMoveToFloorBox(floorBox, false, false, -1);
        StartMoveCoroutine(IEnumMoveTo(floorBox, GetPointIndex(floorBox, false, -1), (Vector3?)point));
    }

    void StartMoveCoroutine(IEnumerator _move)
    {
        StopMove();
        ienumMove = _move;
        StartCoroutine(ienumMove);
    }

    /// <summary>
    /// Entering a tile moves the body under its actor layer and draws it over the tile's building.
    /// </summary>
    void EnterFloorBox(FloorBox _floorBox)
    {
        if (currFloorBox != null && currFloorBox != _floorBox)
        {
            currFloorBox.RemoveActor(GetActor());
        }
        currFloorBox = _floorBox;
        _floorBox.AddActor(GetActor());
        SetActorParent(_floorBox.GetActorLayer());
        SetOrderLayer(_floorBox.GetBuildingOrderLayer());
    }

    int GetPointIndex(FloorBox _floorBox, bool _inCenter, int _pointIndex)
    {
        MovePointer movePointer = _floorBox.GetMovePointer();
        if (movePointer == null || movePointer.movePoints.Count == 0)
        {
            return -1;
        }
        if (_pointIndex >= 0 && _pointIndex < movePointer.movePoints.Count)
        {
            return _pointIndex;
        }
        return _inCenter ? 0 : movePointer.GetRandomPointID(-1);
    }

    /// <summary>
    /// A tile without move points is stood on at its sit point.
    /// </summary>
    Vector3 GetPointPosition(FloorBox _floorBox, int _pointID)
    {
        if (_pointID < 0)
        {
            return _floorBox.GetSitPoint_Vector3();
        }
        return _floorBox.GetMovePointer().GetMovePoint(_pointID).position;
    }
    #endregion

    #region 移動
    /// <summary>
    /// Tile by tile along the route, entering each next tile at its point nearest to the actor,
    /// then along the tile's own move points to _pointID (or to _endPoint, when given).
    /// </summary>
    IEnumerator IEnumMoveTo(FloorBox _floorBox, int _pointID, Vector3? _endPoint)
    {
        StopIdle();
        isMoving = true;
        yield return null;

        if (currFloorBox == null)
        {
            EnterFloorBox(_floorBox);
        }
        List<int> route = FloorController.Instance().GetPath(currFloorBox.GetID(), _floorBox.GetID());
        for (int i = 1; i < route.Count; i++)
        {
            FloorBox next = FloorController.Instance().GetFloorBox(route[i]);
            MovePoint.MoveType moveType = currFloorBox.floorPoint.GetNextFloorBoxMoveType(next.GetID());
            int entry = GetNearPointID(next);
            yield return IEnumWalk(GetPointPosition(next, entry), moveType == MovePoint.MoveType.JUMP ? ActorSpriteAnimation.ActionType.JUMP : ActorSpriteAnimation.ActionType.MOVE);
            EnterFloorBox(next);
        }

        List<Vector3> points = GetLocalPath(_floorBox, _pointID);
        if (_endPoint.HasValue)
        {
            points.Add(_endPoint.Value);
        }
        for (int i = 0; i < points.Count; i++)
        {
            yield return IEnumWalk(points[i], ActorSpriteAnimation.ActionType.MOVE);
        }

        isMoving = false;
        ienumMove = null;
        SetSpeedUp(false);
        Arrive();
    }

    int GetNearPointID(FloorBox _floorBox)
    {
        MovePointer movePointer = _floorBox.GetMovePointer();
        if (movePointer == null || movePointer.movePoints.Count == 0)
        {
            return -1;
        }
        return movePointer.GetNearPointID(GetTransform().position);
    }

    /// <summary>
    /// The world points from the actor's nearest point to _pointID. When the graph has no route
    /// the actor goes straight to the point.
    /// </summary>
    List<Vector3> GetLocalPath(FloorBox _floorBox, int _pointID)
    {
        List<Vector3> points = new List<Vector3>();
        int start = GetNearPointID(_floorBox);
        if (_pointID < 0 || start < 0)
        {
            points.Add(GetPointPosition(_floorBox, _pointID));
            return points;
        }
        List<int> path = _floorBox.GetMovePointer().SearchPath(start, _pointID);
        if (path.Count == 0 || path[0] < 0)
        {
            path = new List<int>();
            path.Add(_pointID);
        }
        for (int i = 0; i < path.Count; i++)
        {
            points.Add(GetPointPosition(_floorBox, path[i]));
        }
        return points;
    }

    IEnumerator IEnumWalk(Vector3 _point, ActorSpriteAnimation.ActionType _action)
    {
        GetActor().PlayAction(_action);
        Flip(_point.x > GetTransform().position.x);
        FlipY(_point.y > GetTransform().position.y);
        while (true)
        {
            Vector3 position = GetTransform().position;
            Vector3 offset = _point - position;
            float step = moveSpeed * (speedUp ? 2f : 1f) * Time.deltaTime;
            if (offset.magnitude <= step)
            {
                GetTransform().position = _point;
                break;
            }
            GetTransform().position = position + offset * (step / offset.magnitude);
            yield return null;
        }
    }

    /// <summary>
    /// A worker starts its job, a fighter its fight (or gives up when the monster is gone), and a
    /// monster raids the storage; then the actor idles.
    /// </summary>
    void Arrive()
    {
        ActorWorker worker = GetActor().GetWorker();
        if (worker.HadWork() && worker.IsWorker())
        {
            worker.StartWork();
            return;
        }
        if (worker.HadWork() && worker.IsFighter())
        {
            if (worker.GetMonster() != null)
            {
                worker.StartFight();
            }
            else
            {
                worker.EndFight();
            }
            return;
        }
        if (GetActor().IsMonster())
        {
            GetActor().RandomKillStorageItem();
        }
        StartIdleDelayMoveAgain(0f);
    }

    public void StopMove()
    {
        if (ienumMove != null)
        {
            StopCoroutine(ienumMove);
            ienumMove = null;
        }
        StopIdle();
        isMoving = false;
    }

    /// <summary>
    /// Halts walking and wandering, e.g. when a job starts where the actor stands.
    /// </summary>
    public void StopAllAction()
    {
        StopMove();
        GetActor().PlayAction(ActorSpriteAnimation.ActionType.IDLE);
    }

    public void StopALLCoroutines()
    {
        StopAllCoroutines();
        ienumMove = null;
        ienumIdle = null;
        ienumHited = null;
        isMoving = false;
    }
    #endregion

    #region 閒置
    public void StartIdleDelayMoveAgain(float _delay)
    {
        StopIdle();
        ienumIdle = IEnumIdle(_delay);
        StartCoroutine(ienumIdle);
    }

    void StopIdle()
    {
        if (ienumIdle != null)
        {
            StopCoroutine(ienumIdle);
            ienumIdle = null;
        }
    }

    /// <summary>
    /// Waits a few seconds, then walks to a random point of its tile, or now and then of an open
    /// neighbouring tile.
    /// </summary>
    IEnumerator IEnumIdle(float _delay)
    {
        GetActor().PlayAction(ActorSpriteAnimation.ActionType.IDLE);
        yield return new WaitForSeconds(_delay);
        while (true)
        {
            GetActor().PlayAction(ActorSpriteAnimation.ActionType.IDLE);
            yield return new WaitForSeconds(Random.Range(2f, 5f));
            if (isLocked || currFloorBox == null)
            {
                continue;
            }

            FloorBox next = currFloorBox;
            List<int> nexts = currFloorBox.floorPoint.GetALLMovePointsBoxID();
            if (Random.Range(0, 3) == 0 && nexts.Count > 0)
            {
                FloorBox side = FloorController.Instance().GetFloorBox(nexts[Random.Range(0, nexts.Count)]);
                if (side != null && !side.IsLocked() && side.gameObject.activeSelf)
                {
                    next = side;
                }
            }
            int pointID = GetPointIndex(next, false, -1);

            isMoving = true;
            if (next != currFloorBox)
            {
                yield return IEnumWalk(GetPointPosition(next, GetNearPointID(next)), ActorSpriteAnimation.ActionType.MOVE);
                EnterFloorBox(next);
            }
            List<Vector3> points = GetLocalPath(next, pointID);
            for (int i = 0; i < points.Count; i++)
            {
                yield return IEnumWalk(points[i], ActorSpriteAnimation.ActionType.MOVE);
            }
            isMoving = false;
        }
    }
    #endregion

    #region 動作
    public void LockActor(bool _lock)
    {
        isLocked = _lock;
    }

    public void SetSpeedUp(bool _speedUp)
    {
        speedUp = _speedUp;
        GetActor().SetSpeedUp(_speedUp);
    }

    /// <summary>
    /// True faces right; the sprites face left by default.
    /// </summary>
    public void Flip(bool _right)
    {
        faceRight = _right;
        GetActor().SetActorSpriteFlip(_right);
    }

    /// <summary>
    /// True faces up (away from the camera).
    /// </summary>
    public void FlipY(bool _up)
    {
        GetActor().GetActorSpriter().SetFaceUp(_up);
    }

    public void SetOrderLayer(int _orderLayer)
    {
        SpriteRenderer[] sprs = GetTransform().GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < sprs.Length; i++)
        {
            sprs[i].sortingOrder = _orderLayer;
        }
    }

    public void SetActorParent(Transform _parent)
    {
        GetTransform().SetParent(_parent);
    }

    /// <summary>
    /// A short knock back, away from the way it faces.
    /// </summary>
    public void PlayHited()
    {
        if (ienumHited != null)
        {
            StopCoroutine(ienumHited);
        }
        ienumHited = IEnumHited();
        StartCoroutine(ienumHited);
    }

    IEnumerator IEnumHited()
    {
        Vector3 position = GetTransform().position;
        GetTransform().position = position + new Vector3(faceRight ? -0.1f : 0.1f, 0f, 0f);
        yield return new WaitForSeconds(ActorSpriteAnimation.ANIMATION_DEFAULT_SPEED * 0.5f);
        GetTransform().position = position;
        ienumHited = null;
    }
    #endregion

    #region 取得
    public ActorObject GetActor()
    {
        if (actorObject == null)
        {
            actorObject = GetComponent<ActorObject>();
        }
        return actorObject;
    }

    public FloorBox GetCurrFloorBox()
    {
        return currFloorBox;
    }

    public Transform GetTransform()
    {
        if (tranActor == null)
        {
            tranActor = transform;
        }
        return tranActor;
    }

    public Transform GetFacePoint()
    {
        return GetTransform();
    }

    public bool IsMoving()
    {
        return isMoving;
    }
    #endregion
}
