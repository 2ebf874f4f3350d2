/*
 * Scene that lists the unlock costs of every floor level. On Start, Init creates one
 * PUnLockFBRowObj under tranScrollView for each row of GameData_Default.UnLockFloorData and passes
 * it the row index. The exit button loads the main viewer scene.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class Printer_UnLockFloorBox : MonoBehaviour 
{
	[Header("UI")]
	public Transform tranScrollView;

	public Button btnExit;

	public List<PUnLockFBRowObj> unLockFBRowObjs;

	[Header("RowObj")]
	public GameObject rowBuildingObj;

	// Use this for initialization
	void Start () {
		Init();
	}

	public void ButtonClick( Button _btn )
	{
		if( _btn == btnExit )
		{
			Application.LoadLevel( GameConfig.EDITOR_DISPLAYER_MAIN);
		}
	}

	public void Init()
	{
		unLockFBRowObjs = new List<PUnLockFBRowObj>();

		// i holds the row count and j is the row index, so one row is created for each
		// UnLockFloorData row, starting from 0.
		for( int i = GameData_Default.UnLockFloorData.GetLength(0), j = 0; j < i; j++ )
		{
			GameObject clone = GameObject.Instantiate( rowBuildingObj, Vector3.zero, Quaternion.identity ) as GameObject;
			clone.transform.SetParent( tranScrollView );
			// The name is the Building.BuildingType name for j, or the plain number when no enum
			// member has that value. It only labels the hierarchy object.
			clone.name = ((Building.BuildingType)j ).ToString();
			clone.transform.localPosition = Vector3.zero;
			clone.transform.localEulerAngles = Vector3.zero;
			clone.transform.localScale = Vector3.one;

			clone.SetActive( true );

			PUnLockFBRowObj rowObj = clone.GetComponent<PUnLockFBRowObj>();
			// The row index j is both the level shown and the index used for its unlock-floor
			// lookups.
			rowObj.Init( j );

			unLockFBRowObjs.Add( rowObj );
		}
	}
}
