/*
 * Holds floor sprite and decoration references; its Setup does nothing.
 */
using UnityEngine;
using DataObject;

public class BattleFloorScript : MonoBehaviour {

    [Header("OutLook")]
    public SpriteChooser FloorImage;
    public Images[] Decoration;

    public void Setup()
    {

    }


}
