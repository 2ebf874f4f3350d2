/*
 * Scene that lists every mission set row. On Start, Init clones rowMissionObj under tranScrollView
 * once for each row of GameData_MissionData.MissionSetData9, and initialises each PMissionRowObj
 * with its row index. The exit button loads the main viewer scene.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class Printer_MissionData : MonoBehaviour 
{
	[Header("UI")]
	public Transform tranScrollView;

	public Button btnExit;

	public List<PMissionRowObj> missionRowObjs;

	[Header("RowObj")]
	public GameObject rowMissionObj;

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
		// Init starts a new list each call; clones made by any earlier call are not removed.
		missionRowObjs = new List<PMissionRowObj>();

		int setDataTypeLength = GameData_MissionData.MissionSetData9.GetLength(0);

		for( int i = 0; i < setDataTypeLength; i++ )
		{
			GameObject clone = GameObject.Instantiate( rowMissionObj, Vector3.zero, Quaternion.identity ) as GameObject;
			clone.transform.SetParent( tranScrollView );

			clone.name = string.Empty+i;

			// The local transform is reset after parenting so each row lines up in the scroll
			// view's layout.
			clone.transform.localPosition = Vector3.zero;
			clone.transform.localEulerAngles = Vector3.zero;
			clone.transform.localScale = Vector3.one;

			clone.gameObject.SetActive( true );

			PMissionRowObj rowObj = clone.GetComponent<PMissionRowObj>();
			// Set ID 0 appears only in the row label "0-i". The row index i is the sub ID that
			// PMissionRowObj uses to look up its data.
			rowObj.Init( 0, i );

			missionRowObjs.Add( rowObj );
		}
	}
}
