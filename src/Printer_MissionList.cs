/*
 * Scene that lists every mission. On Start, Init creates one PMissionListRowObj under
 * tranScrollView for each mission index from 0 to GetMissionCount()-1 and passes it the index. The
 * exit button loads the main viewer scene.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class Printer_MissionList : MonoBehaviour 
{
	[Header("UI")]
	public Transform tranScrollView;

	public Button btnExit;

	public List<PMissionListRowObj> missionRowObjs;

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
		missionRowObjs = new List<PMissionListRowObj>();

		// GetMissionCount() is called again on each pass of the loop.
		for( int i = 0; i < GameData_MissionListData.GetMissionCount(); i++ )
		{
            int unLock = GameData_MissionListData.GetMissionListValue(i, GameData_MissionListData.MissionListDataEnum.UnLock);
			
			{
				GameObject clone = GameObject.Instantiate( rowMissionObj, Vector3.zero, Quaternion.identity ) as GameObject;
				clone.transform.SetParent( tranScrollView );
				// The clone is named with the Building.BuildingType name for mission index i, or
				// with the number itself when no enum member has that value. The name is only a
				// label in the hierarchy.
				clone.name = ((Building.BuildingType)i ).ToString();
				clone.transform.localPosition = Vector3.zero;
				clone.transform.localEulerAngles = Vector3.zero;
				clone.transform.localScale = Vector3.one;

				clone.gameObject.SetActive( true );

				PMissionListRowObj rowObj = clone.GetComponent<PMissionListRowObj>();
				// The mission index is all the row needs, since it reads its own data from
				// GameData_MissionListData.
				rowObj.Init( i );

				missionRowObjs.Add( rowObj );
			}
		}
	}
}
