/*
 * Pairs an actor with the distance between two points. Each Init overload ends in the Vector2 or
 * Vector3 form, and only the first overload also stores the actor.
 */
using UnityEngine;
using System;

[Serializable]
public class ActorDistanceData
{
    public ActorObject actor;

    public float distance;

    public void Init(ActorObject _actor, Vector2 _startPoint, Vector2 _endPoint)
    {
        actor = _actor;
        Init(_startPoint, _endPoint);
    }

    /// <summary>
    /// Uses the world positions, so the distance is measured in 3D.
    /// </summary>
    public void Init(Transform _startPoint, Transform _endPoint)
    {
        Init(_startPoint.position, _endPoint.position);
    }

    public void Init(Vector3 _startPoint, Vector3 _endPoint)
    {
        distance = Vector3.Distance(_startPoint, _endPoint);
    }

    public void Init(Vector2 _startPoint, Vector2 _endPoint)
    {
        distance = Vector2.Distance(_startPoint, _endPoint);
    }
}
