using UnityEngine;
using System;

/// <summary>
/// A MovePointer's entry for one waypoint: its transform, its MovePoint links and its id. The
/// local x taken at Init is kept so Flip can mirror the point and put it back.
/// </summary>
[Serializable]
public class LocalMovePoint
{
    public int id = -1;
    public Transform tranPoint;
    public MovePoint nextPoint;
    public float pointX;

    public void Init(Transform _tranPoint)
    {
        tranPoint = _tranPoint;
        nextPoint = _tranPoint.GetComponent<MovePoint>();
        id = nextPoint.pointID;
        pointX = _tranPoint.localPosition.x;
    }

    public void Flip(bool _flip)
    {
        Vector3 position = tranPoint.localPosition;
        position.x = _flip ? -pointX : pointX;
        tranPoint.localPosition = position;
    }
}
