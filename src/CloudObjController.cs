/*
 * Keeps a list of CloudObj components and passes each command on to every cloud in it: reset,
 * start moving, set speed and stop. The list is filled in the inspector or by SearchALLCloud, and
 * must be set before any other call.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloudObjController : MonoBehaviour
{
    public List<CloudObj> clouds;

    void Start()
    {
    }

    public void Init()
    {
    } 

    [ContextMenu("SearchALLCloud")]
    public void SearchALLCloud()
    {
        clouds = new List<CloudObj>();
        // GetComponentsInChildren also returns a CloudObj on this object itself and, by default,
        // skips inactive children.
        CloudObj[] searchs = transform.GetComponentsInChildren<CloudObj>();
        for(int i = 0 ; i < searchs.Length ; i++)
        {
            clouds.Add(searchs[i]);
        }
    }

    public void InitCloud()
    {
        for (int i = 0; i < clouds.Count; i++)
        {
             clouds[i].Init();
        }
    }

    public void StartPlay()
    {
        // Every cloud is reset before it starts moving.
        InitCloud();

        for (int i = 0; i < clouds.Count; i++)
        {
             clouds[i].StartMove();
        }
    }

    public void SetSpeed(float _speed)
    {
        for (int i = 0; i < clouds.Count; i++)
        {
             clouds[i].SetSpeed(_speed);
        }
    }

    public void StopPlay()
    {
        for (int i = 0; i < clouds.Count; i++)
        {
            clouds[i].StopMove();
        }
    }
}
