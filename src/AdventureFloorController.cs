using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The adventure map: one ADVENTURE tile per row of GameData_AdventureFloorBox (the row is the
/// tile's ID), each with its floor, the stage building and its stage index. A tile is locked while
/// its stage is locked in the profile; winning a stage unlocks the next tile.
/// </summary>
public class AdventureFloorController : MonoBehaviour
{
	private static AdventureFloorController instance;

	public Transform tranMap;
	public FloorBox floorBoxObj;
	public Vector3 tileStep = new Vector3( 2.67f, 1.5f, 0f );
	public List<FloorBox> floorBoxs = new List<FloorBox>();

	public static AdventureFloorController Instance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Shows or hides the map. The tiles are built on the first showing, and their locks are read
	/// from the profile each time.
	/// </summary>
	public void Show( bool _show )
	{
		tranMap.gameObject.SetActive( _show );
		if( _show )
		{
			if( floorBoxs.Count == 0 )
			{
				BuildMap();
			}
			for( int i = 0; i < floorBoxs.Count; i++ )
			{
				floorBoxs[i].LockFloor( StaticHelper.IsLockedAdventure( floorBoxs[i].GetAdventureID() ) );
			}
		}
	}

	/// <summary>
	/// Builds the tiles along a zigzag path: each tile one step right, every other one a step up.
	/// </summary>
	private void BuildMap()
	{
		int iCount = GameData_AdventureFloorBox.AdventureFloorBoxData.GetLength( 0 );
		for( int i = 0; i < iCount; i++ )
		{
			GameObject iObj = Instantiate( floorBoxObj.gameObject, Vector3.zero, Quaternion.identity ) as GameObject;
			iObj.name = string.Format( "AdventureFloorBox_{0}", i );
			iObj.transform.SetParent( tranMap );
			iObj.transform.localPosition = new Vector3( tileStep.x * i, tileStep.y * ( i % 2 ), 0f );
			iObj.transform.localScale = Vector3.one;
			iObj.SetActive( true );

			FloorBox iFloorBox = iObj.GetComponent<FloorBox>();
			FloorPoint iPoint = new FloorPoint();
			iPoint.Init( i, 0, i, iObj.transform );
			iFloorBox.Init( iPoint );
			iFloorBox.InitFloor( (Floor.FloorType)GameData_AdventureFloorBox.GetAdventureFloorBoxValue( i, GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.Floor ) );
			iFloorBox.InitBuilding( (Building.BuildingType)GameData_AdventureFloorBox.GetAdventureFloorBoxValue( i, GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.BuildingID ) );
			iFloorBox.SetFloorBoxType( FloorBox.FloorBoxType.ADVENTURE );
			iFloorBox.isAdventure = true;
			iFloorBox.SetAdventureID( GameData_AdventureFloorBox.GetAdventureFloorBoxValue( i, GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.AdventureIndex ) );
			floorBoxs.Add( iFloorBox );
		}
	}

	public void UnLockFloorBoxWithID( int _fbID )
	{
		floorBoxs[_fbID].LockFloor( false );
	}
}
