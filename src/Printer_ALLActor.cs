/*
 * Drives actor animations for testing. Start gathers ActorObject instances, and OnGUI draws a grid
 * of buttons, one per ActorSpriteAnimation.ActionType. A click plays that action on every gathered
 * actor that is active. SearchALLModel separately loads one model per GameData_Actor.ActorType
 * into models.
 */
using UnityEngine;
using System.Collections.Generic;

public class Printer_ALLActor : MonoBehaviour
{

    //<Actor Model>
    public List<GameObject> models;

    //<Actor>
    public List<ActorObject> actorObjs;

    private float buttonWidth = 150;
    private float buttonHeight = 30;
    private float buttonCol = 5;

	// Use this for initialization
	void Start ()
    {
        actorObjs = new List<ActorObject>();
        ActorObject[] allObjects = Resources.FindObjectsOfTypeAll(typeof(ActorObject)) as ActorObject[];
        for (int i = 0; i < allObjects.Length; ++i)
        {
            // FindObjectsOfTypeAll also returns inactive and non-scene objects; only objects with
            // HideFlags.None are kept.
            if (allObjects[i].hideFlags == HideFlags.None)
            {
                actorObjs.Add(allObjects[i]);
            }
        }
    }

    /// <summary>
    /// 모든 엑터 모델 로드하기
    /// </summary>
    [ContextMenu("SearchALLModel")]
    public void SearchALLModel()
    {
        models = new List<GameObject>();

        int total = System.Enum.GetNames(typeof(GameData_Actor.ActorType)).Length;
        // The model index i is used as the integer ActorType value, so this assumes the enum
        // values run from 0 to count-1.
        for (int i = 0; i < total; i++)
        {
            models.Add(ActorObjectLoader.ResLoadActor_GameObject(i));
        }


        if (models.Count == total)
        {
            Debug.Log("<color=green>SUCCESS LOAD ALL MODELS!!!!</color>");
        }
        else
        {
            Debug.Log("<color=red>ERROR : MISS SOME MODELS!!!!</color>");
        }
        

    }


    void OnGUI()
    {
        int totalAction = System.Enum.GetNames(typeof(ActorSpriteAnimation.ActionType)).Length;
        for (int i = 0; i < totalAction; i++)
        {
            // Lays buttons left to right in rows of buttonCol and stacks the rows upward from the
            // bottom edge. For example, i = 7 gives x = 2 × 150 = 300 and y = Screen.height − (1 ×
            // 30 + 30).
            if (GUI.Button(new Rect(0 + (i%buttonCol)*buttonWidth, Screen.height - (((int)(i / buttonCol)) * buttonHeight + buttonHeight), buttonWidth, buttonHeight), ((ActorSpriteAnimation.ActionType)i).ToString()))
            {
                for (int j = 0; j < actorObjs.Count; j++)
                {
                    if (actorObjs[j].gameObject.activeSelf)
                    {
                        actorObjs[j].PlayAction((ActorSpriteAnimation.ActionType)i);
                    }
                }
            }
        }
    }
}
