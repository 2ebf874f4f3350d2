/*
 * A serializable pair of item ID and count; the ID defaults to -1.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class ItemTempData
{
	public int _id = -1;
    public int _count;
}
