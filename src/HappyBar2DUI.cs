/*
 * Holds references to a bar's main and child transforms; its Start and Init do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

using DataObject;

public class HappyBar2DUI : MonoBehaviour
{
    [Header("HappyBar")]
    public Transform tranMain;
    public Transform tranChild;

    // Use this for initialization
    void Start ()
    {
    }

    public void Init()
    {
    }
}
