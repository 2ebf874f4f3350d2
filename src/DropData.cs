using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// <seealso cref="DropData" /> defines the piece, explosion, and drop data.
/// </summary>
[System.Serializable]
public class DropData
{
    public string dataList;
    public ObscuredInt boxID;
    public ObscuredInt itemID;
    public ObscuredInt count;

    public float angle;
    public Vector2 range;

    /// <summary>
    /// Initialization of drop data
    /// </summary>
    public bool Init(int _boxID, int _itemID, int _count)
    {
        boxID = _boxID;
        itemID = _itemID;
        count = _count;

        // Each box ID owns a 72 degree sector centred on 360 - 72*ID, so five IDs cover the
        // circle; the range spans 36 degrees either side.
        angle = 360f - 72 * boxID;
        // Bounds past 360 wrap, e.g. ID 0 gives angle 360, max 36; min becomes 324 only when the
        // lower bound goes below zero.
        float max = angle + 36f > 360f ? angle - 360 + 36 : angle + 36;
        float min = angle - 36f < 0f ? 324 : angle - 36f;
        // The range is stored as (smaller, larger); a wrapped sector such as ID 0 becomes
        // (-36, 36) so it spans the boundary.
        if (max >= min)
        {
            range = new Vector2(min, max);
        }
        else
        {
            range = new Vector2(min - 360f, max);
        }
        return true;
    }
}
