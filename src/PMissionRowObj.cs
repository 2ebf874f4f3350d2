/*
 * Shows one mission set entry. Init labels the row with the set and sub IDs, then reads
 * resource-type/count column pairs from GameData_MissionData for the sub ID. Each pair whose type
 * is not -1 becomes a ResTypeAndValueRowObj, created by AddItemRow. Pairs from columns 0–9 go
 * under tranList1 and pairs from columns 10–15 go under tranList2.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class PMissionRowObj : MonoBehaviour 
{
	[Header("UI")]
	public Image imgBuilding;
	public TextMeshProUGUI txtName;
	public Transform tranList1;
	public Transform tranList2;

	public List<ResTypeAndValueRowObj> rowObjs;

	[Header("RowObj")]
	public GameObject rowObj;

	// Use this for initialization
	void Start () {
		
	}

	public void Init( int _MissionSetID, int _MissionSetDataSubID )
	{
		rowObjs = new List<ResTypeAndValueRowObj>();

		// The label joins both IDs, so Init(0, 4) shows "0-4". Only the sub ID is used for the
		// data lookups below.
		txtName.text = string.Format("{0}-{1}", _MissionSetID, _MissionSetDataSubID);

		int startIndex1 = 0;
		// Stepping by 2 from 0 to 8 visits the enum values 0, 2, 4, 6 and 8. Each is a type column
		// whose count sits at i+1, giving five pairs.
		int endIndex1 = 8;

		for( int i = startIndex1; i <= endIndex1; i += 2 )
		{
			int resTypeTemp = GameData_MissionData.GetMissionSetData( _MissionSetDataSubID, (GameData_MissionData.MissionSetDataEnum)(i) );
			int count = GameData_MissionData.GetMissionSetData( _MissionSetDataSubID, (GameData_MissionData.MissionSetDataEnum)(i +1) );

			if( resTypeTemp == -1 )
			{
				continue;
			}

			AddItemRow( resTypeTemp, count, tranList1 );
		}

		// The second group visits 10, 12 and 14, giving three type/count pairs in columns 10–15.
		int nextIndex = 10;
		int endIndex2 = 14;

		long totalFirst = 0L;
		int count2 = 0;

		for( int i = nextIndex; i <= endIndex2; i += 2 )
		{
			int resTypeTemp = GameData_MissionData.GetMissionSetData( _MissionSetDataSubID, (GameData_MissionData.MissionSetDataEnum)(i) );
			int countTemp = GameData_MissionData.GetMissionSetData( _MissionSetDataSubID, (GameData_MissionData.MissionSetDataEnum)(i +1) );

			if( resTypeTemp == -1 )
			{
				continue;
			}

			AddItemRow( resTypeTemp, countTemp, tranList2);
		}
	}

	/// <summary>
	/// Clones the rowObj template under the given list, resets its local transform, initialises it
	/// with the type and count and records it in rowObjs. rowObjs must already exist, which Init
	/// ensures.
	/// </summary>
	public void AddItemRow( int _resType, int _count, Transform _tranList )
	{
		// The -1 check is repeated here, so callers other than Init can pass empty slots without
		// getting a row.
		if( _resType == -1 )
		{
			return;
		}

		GameObject clone = GameObject.Instantiate( rowObj, Vector3.zero, Quaternion.identity ) as GameObject;
		clone.transform.name = string.Format( "{0}", "_BtnRow" );
		clone.transform.SetParent( _tranList );

		clone.transform.localPosition = Vector3.zero;
		clone.transform.localEulerAngles = Vector3.zero;
		clone.transform.localScale = Vector3.one;

		clone.SetActive( true );

		ResTypeAndValueRowObj btn = clone.GetComponent<ResTypeAndValueRowObj>();
		btn.Init( _resType, _count, -1 );

		rowObjs.Add( btn );
	}
}
