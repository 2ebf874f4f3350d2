/*
 * Stores a graph of move points built from the children of one transform and finds routes through
 * it. InitMovePoint wraps each descendant in a LocalMovePoint and sorts the list by id, because
 * SearchPath, GetMovePoint and the random and nearest-point helpers all index movePoints by point
 * ID. SearchPath runs a breadth-first search over each point's nextPoint links, recording edges as
 * PathNote pairs, then walks those edges backwards from the goal to build the route. The remaining
 * context-menu methods log the graph or run searches so a bad layout shows up in the console.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class MovePointer : MonoBehaviour
{
    public enum Result {
        /// <summary>
        /// These negative values are placed in the returned path list as sentinels, so they cannot
        /// clash with real point IDs.
        /// </summary>
        SAME_PATH = -1,
        CANNOT_FINED_PATH = -2,
    };

    public Transform tranMoveLayer;
    public List<LocalMovePoint>movePoints;

    [Header("RandomPoint")]
    public bool useRandomPoint;
    public List<int>randomMovePoints;

    static Comparison<LocalMovePoint> nn;
    // Use this for initialization
    void Start()
    {
    }

    [ContextMenu("InitMovePoint")]
    public void InitMovePoint()
    {
        tranMoveLayer = transform;

        movePoints = new List<LocalMovePoint>();

        // GetComponentsInChildren includes the layer itself, which the loop skips, so only
        // descendants become move points.
        Transform[] tranAllPoint = tranMoveLayer.GetComponentsInChildren<Transform>();

        for (int i = 0;i < tranAllPoint.Length;i++){
            if(tranAllPoint[i] != tranMoveLayer){//移除掉自己
                LocalMovePoint localMovePoint = new LocalMovePoint();
                localMovePoint.Init(tranAllPoint[i]);
                movePoints.Add(localMovePoint);
            }

            movePoints.Sort(delegate(LocalMovePoint a,LocalMovePoint b) {
                return (a.id - b.id);
            });
        }
    }



    /// <summary>
    /// Returns the route as point IDs from _start to _end inclusive, or an empty list when the end
    /// cannot be reached. Example with links 0→1, 0→2, 1→3 and a search from 0 to 3: notes (0,1)
    /// and (0,2) are recorded; expanding (0,1) finds 3 and records (1,3); backtracking from 3 gives
    /// 3, 1, 0, which is reversed to 0, 1, 3.
    /// </summary>
    public List<int> SearchPath(int _start, int _end)//_start->_end
    {
        GameManager gameMgr = GameManager.Instance();

        List<int> finalPath = new List<int>();
        // The search starts from the start point's own link list, not from a note.
        MovePoint tmpMovePoint = movePoints[_start].nextPoint;
        MovePoint goalPoint = null;

        // realCollectNote keeps the edges that were expanded, plus the edge that hit the goal, and
        // is what the backtrack reads; trialCollectNote is every edge discovered, used both as the
        // visited check and as the BFS queue.
        List<PathNote> realCollectNote = new List<PathNote>(); //記錄正確的路徑
        List<PathNote> trialCollectNote = new List<PathNote>(); //if all of nextpoint wrong, it still have note the route you go yet.
        int loopCnt = 0;
        int gonextcase = 0;

        if(_start == _end){
            // A route to itself is a single point.
            finalPath.Add(_start);
            return finalPath;
        }

        while(true){
            //one normal search route is left to right, top to bottom and previous to next point.
            //left to right search next nextpoints
            for (int i = 0; i < tmpMovePoint.nextPoints.Count; i++){// tmpMovePoint.nextPoints.Count = how many next point are searched.
                
                //trial
                bool has_route = false;
                for (int j = 0; j < trialCollectNote.Count; j++){
                    // A neighbour is skipped if it already appears as the source of a recorded
                    // edge.
                    if(trialCollectNote[j].fId == tmpMovePoint.GetMovePoint(i).pointID)
                        has_route = true;
                }
                if(has_route)
                    continue;

                //collectpath
                PathNote new_note = new PathNote(tmpMovePoint.pointID, tmpMovePoint.GetMovePoint(i).pointID);
                trialCollectNote.Add(new_note);

                if(tmpMovePoint.nextPoints[i].pointID == _end){
                    realCollectNote.Add(new_note);
                    goalPoint = tmpMovePoint.nextPoints[i];
                    break;
                }
            }

            if (goalPoint != null) 
                break;

            // gonextcase is the queue head: each pass expands the next discovered edge in order,
            // so points are searched level by level.
            if (gonextcase < trialCollectNote.Count) {
                PathNote same_test = new PathNote(trialCollectNote[gonextcase].fId, trialCollectNote[gonextcase].lId);

                if (!realCollectNote.Contains(same_test)) {
                    realCollectNote.Add(same_test);
                }else{
                    Debug.Log("<color=red>Repeat Point " + _start + "To" + _end + "!!! </color>");
                }
                tmpMovePoint = movePoints[trialCollectNote[gonextcase].lId].nextPoint; 
                gonextcase++;
            }else{
                // Queue exhausted without meeting _end, so goalPoint stays null and an empty list
                // is returned.
                break;
            }
            
            // Guard limit: on reaching it the caller gets a one-element list holding
            // CANNOT_FINED_PATH.
            if(++loopCnt >= 100000000){
                Debug.Log("LOOP ERROR(F1)!!!");
                finalPath.Add((int)Result.CANNOT_FINED_PATH);
                return finalPath;
            }
        }


        trialCollectNote.Clear();
        trialCollectNote = new List<PathNote>();


        if(goalPoint == null){
        }else{
            finalPath.Add(_end);
            int getpathgo = _end;

            loopCnt = 0;
            while(true){
                // Takes the first note, in discovery order, whose target is the current point and
                // steps to its source; the goal edge and every expanded edge give each reached
                // point a predecessor.
                for (int i = 0;i < realCollectNote.Count;i++){
                    if(realCollectNote[i].lId == getpathgo){
                        getpathgo = realCollectNote[i].fId;
                        finalPath.Add(getpathgo);
                        break;
                    }
                }

                if(getpathgo == _start){
                    break;
                }
                if(++loopCnt >= 100000000){
                    Debug.Log("LOOP ERROR(F2)!!!");
                    finalPath = new List<int>();
                    finalPath.Add((int)Result.CANNOT_FINED_PATH);
                    return finalPath;
                }
            }
            // Points were collected from the goal backwards, so reversing gives start-to-end
            // order.
            finalPath.Reverse();

        }

        realCollectNote.Clear();
        realCollectNote = new List<PathNote>();
        return finalPath;
    }


    [ContextMenu("PrintMovePoint")]
    public void PrintMovePoint()
    {
        StringBuilder mStrNext = new StringBuilder(string.Empty);
        for (int i = 0; i < movePoints.Count; i++)
        {
            // One line per point, in ID order, taken from each point's link description.
            mStrNext.Append(movePoints[i].nextPoint.GetString());
            mStrNext.Append("\r\n");
        }
        Debug.Log(mStrNext.ToString());
    }


    [ContextMenu("Test_SearchPath")]
    public void Test_SearchPath()
    {
        List<int> lstPath = SearchPath(0,3);
        for (int i = 0; i < lstPath.Count; i++)
        {
            Debug.Log(lstPath[i]);
        }
    }



    [ContextMenu("FlipPoint")]
    public void FlipPoint(bool _flip){
        for (int i = 0; i < movePoints.Count; i++)
        {
            movePoints[i].Flip(_flip);
        }

    }



    [ContextMenu("Test_CheckALLMovePoint")]
    public void Test_CheckALLMovePoint()
    {
        for(int i = 0;i < movePoints.Count;i++){
            int repeatPointCnt = 0;
            for(int j = 0;j < movePoints.Count;j++){
                // Counts list entries equal to this one; anything other than exactly one is logged
                // along with the grandparent's name, so the layer needs two ancestors.
                if(movePoints[i] == movePoints[j]){
                    repeatPointCnt++;
                }
            }

            if(repeatPointCnt == 0 || repeatPointCnt > 1){
                Debug.Log("<color=red>Repeat Point (" + i + ") In " + transform.parent.parent.name + "!!! </color>");
            }
        }
    }


    [ContextMenu("Test_SearchALLMovePoint")]
    public void Test_SearchALLMovePoint()
    {
        IEnum_Test_SearchALLMovePoint();
    }

    public void IEnum_Test_SearchALLMovePoint() {

        for (int i = 0; i < movePoints.Count; i++)
        {
            for (int j = 0; j < movePoints.Count; j++)
            {
                // Logging before and after each pair shows which start and end pair was running if
                // a search stalls or throws.
                Debug.Log(string.Format("Start {0}->{1}", i, j));
                List<int> path = SearchPath(i, j);
                Debug.Log(string.Format("{0}->{1} OK!!!", i, j));
            }
        }

        Debug.Log("ALL SearchPath Is Finish!!!");
    }




    public Transform GetMovePoint(int _pointID){
        return movePoints[_pointID].tranPoint;
    }

    public Transform GetFirstPoint(){
        return GetMovePoint(0);
    }

    public Transform GetLastPoint(){
        // The highest ID, since the list is sorted by id.
        return GetMovePoint(movePoints.Count - 1);
    }

    public Transform GetRandomPoint(){
        // -1 means no point is excluded from the random pick.
        return GetMovePoint(GetRandomPointID(-1));
    }

    public int GetNearPointID(Transform _target){
        // Points farther than 1000 units are ignored, so -1 comes back when none is within range;
        // with <= a later point wins a tie. Vector2.Distance drops z, so only x and y count.
        float fMinDistance = 1000f;
        int nearPointID = -1;
        for (int i = 0;i < movePoints.Count; i++){
            float fDistance = Vector2.Distance(_target.position, movePoints[i].tranPoint.position);

            if(fDistance <= fMinDistance){
                fMinDistance = fDistance;
                nearPointID = i;
            }
        }

        return nearPointID;
    }

    public int GetNearPointID(Vector3 _target){
        float fMinDistance = 1000f;
        int nearPointID = -1;
        for (int i = 0;i < movePoints.Count; i++){
            float fDistance = Vector2.Distance(_target, movePoints[i].tranPoint.position);

            if(fDistance <= fMinDistance){
                fMinDistance = fDistance;
                nearPointID = i;
            }
        }

        return nearPointID;
    }



    /// <summary>
    /// With a non-negative _selfID it rerolls until a different ID comes up, so the pool needs some
    /// ID other than _selfID.
    /// </summary>
    public int GetRandomPointID(int _selfID){
        int randomPointID = _selfID;
        if(_selfID < 0){
            randomPointID = GetDefineRandomPointID();
        }else{
            while(randomPointID == _selfID){
                randomPointID = GetDefineRandomPointID();
            }
        }
        return randomPointID;
    }



    private int GetDefineRandomPointID(){
        if(useRandomPoint){
            // Random.Range with int bounds excludes the upper bound, so every index of the list
            // can be picked.
            return randomMovePoints[UnityEngine.Random.Range(0, randomMovePoints.Count)];
        }else{
            return UnityEngine.Random.Range(0, movePoints.Count);
        }
    }
}
