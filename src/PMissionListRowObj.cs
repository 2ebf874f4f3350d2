/*
 * Builds one row of the mission list display. Init reads a mission's requirements, reward, unlock
 * data and icon from GameData_MissionListData and writes them into the text and image fields. It
 * then creates one child row for each requirement slot that is in use. AddRowObj clones the rowObj
 * template under tranList, initialises its MissionListRowObj and records it in missionRowObjs.
 * Calling Init again starts a new list, but the clones from the earlier call stay under tranList.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class PMissionListRowObj : MonoBehaviour 
{
	[Header("UI")]
	public Image imgMission;
	public TextMeshProUGUI txtName;
	public TextMeshProUGUI txtID;
	public TextMeshProUGUI txtLocker;

	public Image imgResIcon;
	public TextMeshProUGUI txtResCount;

	public Transform tranList;

	public List<MissionListRowObj> missionRowObjs;

	[Header("RowObj")]
	public GameObject rowObj;

	// Use this for initialization
	void Start () {
		
	}

	public void Init( int i )
	{
        int missionIndex = i;
        // There are three requirement slots, each a type with a count and a sub value. A slot
        // whose type is negative (such as -1) gets no child row further down.
        int req1 = GameData_MissionListData.GetMissionListValue(missionIndex, GameData_MissionListData.MissionListDataEnum.Requirement1);
        int req2 = GameData_MissionListData.GetMissionListValue(missionIndex, GameData_MissionListData.MissionListDataEnum.Requirement2);
        int req3 = GameData_MissionListData.GetMissionListValue(missionIndex, GameData_MissionListData.MissionListDataEnum.Requirement3);

        int req1Count = GameData_MissionListData.GetMissionListValue(missionIndex, GameData_MissionListData.MissionListDataEnum.ReqCount1);
        int req2Count = GameData_MissionListData.GetMissionListValue(missionIndex, GameData_MissionListData.MissionListDataEnum.ReqCount2);
        int req3Count = GameData_MissionListData.GetMissionListValue(missionIndex, GameData_MissionListData.MissionListDataEnum.ReqCount3);

        int getResType = GameData_MissionListData.GetMissionListValue(missionIndex, GameData_MissionListData.MissionListDataEnum.GetResType);
        int getCount = GameData_MissionListData.GetMissionListValue(missionIndex, GameData_MissionListData.MissionListDataEnum.GetCount);
		
        int req1SubVal = GameData_MissionListData.GetMissionListValue(missionIndex, GameData_MissionListData.MissionListDataEnum.ReqSubVal1);
        int req2SubVal = GameData_MissionListData.GetMissionListValue(missionIndex, GameData_MissionListData.MissionListDataEnum.ReqSubVal2);
        int req3SubVal = GameData_MissionListData.GetMissionListValue(missionIndex, GameData_MissionListData.MissionListDataEnum.ReqSubVal3);

        string missionName = GameText.getInstance().GetMission(missionIndex);
        missionName = GameText.getInstance().GetStringNewLineFormat(missionName);

		txtName.text = string.Format("{0}", missionName );
		txtID.text = "ID : "+i;

        int locker = GameData_MissionListData.GetMissionListValue(missionIndex, GameData_MissionListData.MissionListDataEnum.UnLock);
        int lockerCount = GameData_MissionListData.GetMissionListValue(missionIndex, GameData_MissionListData.MissionListDataEnum.UnLockCount);

        // The unlock columns are shown as the previous mission ID and a level. For example, UnLock
        // 3 and UnLockCount 5 display "PrevID : 3 (Level : 5)".
        txtLocker.text = string.Format("PrevID : {0} (Level : {1})", locker, lockerCount);


        imgMission.sprite = IconLoader.GetMissionIcon( GameData_MissionListData.GetMissionListValue(missionIndex, GameData_MissionListData.MissionListDataEnum.MissionIcon) );
        // SetNativeSize resizes the Image to the sprite's own pixel size, so icons of different
        // sizes are not stretched to the prefab's box.
        imgMission.SetNativeSize();

		imgResIcon.sprite = IconLoader.GetResourceTypeIcon( getResType );
        imgResIcon.SetNativeSize();
        // The reward count gets an x prefix, so a GetCount of 20 shows "x20".
        txtResCount.text = string.Format("x{0}", getCount);

		// A new list is made before the children are added, so it holds only the rows from this
		// Init call.
		missionRowObjs = new List<MissionListRowObj>();

		// Requirement rows always pass 0 as the self count, so each child gets only the required
		// count and sub value from the table.
		if ( req1 >= 0 ){
			AddRowObj( req1, 0L, req1Count, req1SubVal );
		}

		if ( req2 >= 0 ){
			AddRowObj( req2, 0L, req2Count, req2SubVal);
		}

		if ( req3 >= 0 ){
			AddRowObj( req3, 0L, req3Count, req3SubVal);
		}
	}

	/// <summary>
	/// Creates one requirement row from the rowObj template under tranList, initialises its
	/// MissionListRowObj with the four values and adds it to missionRowObjs. missionRowObjs must
	/// already exist, which Init ensures.
	/// </summary>
	public void AddRowObj( int _resType, long _selfCount, long _reqCount, long _subVal )
	{
		GameObject clone = GameObject.Instantiate( rowObj, Vector3.zero, Quaternion.identity ) as GameObject;
		clone.transform.SetParent( tranList );
		// The clone is named after the resource type, so type 1003 becomes "1003" in the
		// hierarchy.
		clone.name = string.Empty + _resType;

		// SetParent keeps the clone's world transform by default, so its local position, rotation
		// and scale are reset to make it line up inside the list container.
		clone.transform.localPosition = Vector3.zero;
		clone.transform.localEulerAngles = Vector3.zero;
		clone.transform.localScale = Vector3.one;

		// The clone is activated even if the rowObj template itself is kept inactive.
		clone.SetActive( true );

		MissionListRowObj row = clone.GetComponent<MissionListRowObj>();
		row.Init( _resType, _selfCount, _reqCount, _subVal );
		missionRowObjs.Add( row );
	}
}
