using UnityEngine;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// One waypoint of a MovePointer graph. pointID must equal the point's index in the MovePointer
/// list, and nextPoints are the points reachable from it.
/// </summary>
public class MovePoint : MonoBehaviour
{
    /// <summary>
    /// How an actor crosses to a neighbouring tile: walking, or a jump (played with the JUMP
    /// action).
    /// </summary>
    public enum MoveType
    {
        MOVE,
        JUMP,
    }

    public int pointID;
    public List<MovePoint> nextPoints;

    public MovePoint GetMovePoint(int _index)
    {
        return nextPoints[_index];
    }

    /// <summary>
    /// Reads like "3 : 1 4 " for point 3 linked to 1 and 4.
    /// </summary>
    public string GetString()
    {
        StringBuilder sb = new StringBuilder(string.Format("{0} : ", pointID));
        for (int i = 0; i < nextPoints.Count; i++)
        {
            sb.Append(nextPoints[i].pointID + " ");
        }
        return sb.ToString();
    }
}
