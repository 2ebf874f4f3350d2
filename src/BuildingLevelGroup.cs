/*
 * Serializable pair of a level number and a building Transform.
 */
using UnityEngine;
using System;

[Serializable]
public class BuildingLevelGroup
{
	public int level;
	public Transform building;
} 
