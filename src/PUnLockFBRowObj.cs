/*
 * Shows the unlock cost of one floor level. Init writes the index as the level text, then reads up
 * to five resource-type/count pairs from GameData_Default's unlock-floor table. For each pair
 * whose type is not -1, AddItemRow adds a ResTypeAndValueRowObj under tranList and appends it to
 * rowObjs.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class PUnLockFBRowObj : MonoBehaviour 
{
	[Header("UI")]
	public TextMeshProUGUI txtLevel;
	public Transform tranList;

	public List<ResTypeAndValueRowObj> rowObjs;

	[Header("RowObj")]
	public GameObject rowObj;

	// Use this for initialization
	void Start () {
		
	}

	public void Init( int _index )
	{
		txtLevel.text = string.Empty +_index;

        // Starting at 1 and stepping by 2 up to 9 reads the pairs (1,2), (3,4), (5,6), (7,8) and
        // (9,10). Enum value 0 is not read here.
        int start = 1;
		int end = 9;

		for( int i = start; i <= end; i+=2 )
		{
			int resType = GameData_Default.GetUnLockFloorValue( _index, (GameData_Default.UnLockFloorDataEnum)(i));
			int count = GameData_Default.GetUnLockFloorValue( _index, (GameData_Default.UnLockFloorDataEnum)(i+1));

			if ( resType == -1 )
			{
				continue;
			}

			AddItemRow( resType, count, true );
		}
	}

	public void AddItemRow( int _resType, int _count, bool _checkCount = false )
	{
		if( _resType == -1 )
		{
			return;
		}

		// The clone of the rowObj template is reparented to tranList, and its local transform is
		// reset so it lines up in the list.
		GameObject clone = GameObject.Instantiate( rowObj, Vector3.zero, Quaternion.identity ) as GameObject;
		clone.transform.name = string.Format( "{0}", "_BtnRow" );
		clone.transform.SetParent( tranList );

		clone.transform.localPosition = Vector3.zero;
		clone.transform.localEulerAngles = Vector3.zero;
		clone.transform.localScale = Vector3.one;

		clone.SetActive( true );

		ResTypeAndValueRowObj btn = clone.GetComponent<ResTypeAndValueRowObj>();
		btn.Init( _resType, _count, -1 );

		rowObjs.Add( btn );
	}
}
