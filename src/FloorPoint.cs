/*
 * Holds one floor cell of a grid: its id, row and column, scene Transform, render order and
 * head/centre/tail flags. It also holds a list of move points, each pairing a box id with a move
 * type, a dictionary of paths keyed by a target point id, and four neighbour ids with matching
 * fence flags. Init fills the scalar fields, while AddBoxID, AddPath or InitPath, SetSidePoint and
 * SetFence fill the collections. The string methods turn paths and box ids into text. The box
 * lookups read movePoints, which stays null until AddBoxID first runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

[System.Serializable]
public class FloorPoint
{
    /// <summary>
    /// 位置ID
    /// </summary>
    public int id = -1;
    /// <summary>
    /// 位置行
    /// </summary>
    public int row = -1; 
    /// <summary>
    /// 位置纵
    /// </summary>
    public int colIndex = -1;
    /// <summary>
    /// 行的位置状态
    /// </summary>
    public RowState rowState = RowState.CENTER;
    /// <summary>
    /// 世界坐标
    /// </summary>
    public Transform tranPoint;
    /// <summary>
    /// 渲染顺序
    /// </summary>
    public int orderInLayer = 0;
    /// <summary>
    /// 是否是起点
    /// </summary>
    public bool isHead = false;
    /// <summary>
    /// 是否是中间点
    /// </summary>
    public bool isCenter = false;
    /// <summary>
    /// 是否是终点
    /// </summary>
    public bool isTail = false;
    /// <summary>
    /// 该位置的移动点信息 
    /// </summary>
    public List<WorldMovePoint> movePoints;
    /// <summary>
    /// 和相邻点的路径
    /// </summary>
    public Dictionary<int, List<int>> paths;
    /// <summary>
    /// 各个方向的连接点,左上，右上，左下，右下
    /// </summary>
    public int[] sidePoint = new int[] { -1, -1, -1, -1 };
    /// <summary>
    /// 是否渲染围栏,左上，右上，左下，右下
    /// </summary>
    public bool[] fences = new bool[4];

    /// <summary>
    /// Init sets only the scalar fields and leaves movePoints, paths, sidePoint and fences as they
    /// were.
    /// </summary>
    public void Init(int _id,int _row,int _col,Transform _position, int _orderInLayer = 0, bool _isHead = false, bool _isCenter = false, bool _isTail = false,RowState _rowState = RowState.CENTER)
    {
        id = _id;
        row = _row;
        colIndex = _col;
        tranPoint = _position;
        orderInLayer = _orderInLayer;
        isHead = _isHead;
        isCenter = _isCenter;
        isTail = _isTail;
        rowState = _rowState;
    }
    /// <summary>
    /// 添加移动点
    /// </summary>
    public void AddBoxID(int _boxID, MovePoint.MoveType _moveType)
    {
        // The list is created on first use; adding the same box id again appends a second entry
        // rather than merging.
        if (null == movePoints)
            movePoints = new List<WorldMovePoint>();
        WorldMovePoint _point = new WorldMovePoint();
        _point.boxID = _boxID;
        _point.moveType = _moveType;
        movePoints.Add(_point);
    }

    /// <summary>
    /// 设置路径
    /// </summary>
    public void InitPath(Dictionary<int,List<int>> _paths)
    {
        // The caller's dictionary itself is stored, not a copy, so later AddPath calls also change
        // that dictionary.
        paths = _paths;
    }

    public void AddPath(int _key, List<int> _path)
    {
        if(null == paths)
            paths = new Dictionary<int, List<int>>();
        // An existing key is overwritten, so the last path given for a target wins.
        if (paths.ContainsKey(_key))
        {
            paths[_key] = _path;
        }
        else
        {
            paths.Add(_key,_path);
        }
    }

    public string GetPathString()
    {
        StringBuilder _sb = new StringBuilder(string.Empty);
        if (null != paths)
        {
            foreach (var _pair in paths)
            {
                // Each entry becomes one CRLF-ended line; for example, id 3 with key 7 and path
                // [4,5,7] gives "3->7 : 4 5 7 ". A null paths gives an empty string.
                _sb.Append(string.Format("{0}->{1} : ",id,_pair.Key));
                for (int _i = 0; _i < _pair.Value.Count; ++_i)
                {
                    _sb.Append(_pair.Value[_i] + " ");
                }
                _sb.Append("\r\n");
            }
        }
        return _sb.ToString();
    }

    public string GetPathString(int _point)
    {
        StringBuilder _sb = new StringBuilder(string.Empty);
        if (null != paths)
        {
            List<int> _path = null;
            // An unknown key leaves _path null, so nothing is appended and the result is empty.
            paths.TryGetValue(_point, out _path);
            if (null != _path)
            {
                _sb.Append(string.Format("{0}->{1} : ", id, _point));
                for (int _i = 0; _i < _path.Count; ++_i)
                {
                    _sb.Append(_path[_i] + " ");
                }
                _sb.Append("\r\n");
            }
        }
        return _sb.ToString();
    }

    public void SetSidePoint(int _tl,int _tr,int _bl,int _br)
    {
        sidePoint[0] = _tl;
        sidePoint[1] = _tr;
        sidePoint[2] = _bl;
        sidePoint[3] = _br;
    }

    public void SetFence(bool _tl, bool _tr, bool _bl, bool _br)
    {
        fences[0] = _tl;
        fences[1] = _tr;
        fences[2] = _bl;
        fences[3] = _br;
    }

    public void SetFence(int _index,bool _show)
    {
        // The index uses the same 0..3 order as the four-argument overload; any other value throws
        // IndexOutOfRangeException.
        fences[_index] = _show;
    }

    public string GetNextFloorBoxPathString()
    {
        StringBuilder _sb = new StringBuilder(string.Empty);
        _sb.Append(string.Format("{0} : ",id));
        // AddBoxID must have run before this call, or movePoints is null. For example, id 2 with
        // boxes 5 and 9 gives "2 : 5 9 ".
        for (int _i = 0; _i < movePoints.Count; ++_i)
        {
            _sb.Append(string.Format("{0} ",movePoints[_i].boxID));
        }
        return _sb.ToString();
    }

    public MovePoint.MoveType GetNextFloorBoxMoveType(int _boxID)
    {
        // The first entry for a box id wins, and an unknown id falls back to MOVE.
        for (int _i = 0; _i < movePoints.Count; ++_i)
        {
            if (movePoints[_i].boxID == _boxID)
                return movePoints[_i].moveType;
        }
        return MovePoint.MoveType.MOVE;
    }

    public WorldMovePoint GetMovePoint(int _index)
    {
        // The index is a position in the list, not a box id.
        return movePoints[_index];
    }

    public List<int> GetALLMovePointsBoxID()
    {
        List<int> _boxIDList = new List<int>();
        for (int _i = 0; _i < movePoints.Count; ++_i)
        {
            _boxIDList.Add(movePoints[_i].boxID);
        }
        return _boxIDList;
    }
    /// <summary>
    /// 是否是边缘点
    /// </summary>
    public bool IsSidePoint(int _point)
    {
        for (int _i = 0; _i < sidePoint.Length; ++_i)
        {
            if (sidePoint[_i] == _point)
                return true;
        }
        return false;
    }

    public enum RowState
    {
        LEFT,
        CENTER,
        RIGHT,
    }
}
