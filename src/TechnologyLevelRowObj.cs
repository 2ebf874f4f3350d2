/*
 * Writes a level number into one text field, after a localized label from GameText.
 */
using UnityEngine;

public class TechnologyLevelRowObj : MonoBehaviour 
{
    public MainFont txtLevel;

	// Use this for initialization
	void Start () {
	
	}
    public void Init(int _level)
    {
        txtLevel.SetText(string.Format("{0} {1}", GameText.getInstance().GetOther(3), _level));
    }
}
