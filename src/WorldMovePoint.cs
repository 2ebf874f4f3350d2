/*
 * A serializable pair of a move type and a box id. The box id is -1 until one is set.
 */
using System;
using UnityEngine;

[Serializable]
public class WorldMovePoint
{
	public MovePoint.MoveType moveType;
	public int boxID = -1;
}
