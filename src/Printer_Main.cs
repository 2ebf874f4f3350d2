/*
 * Menu scene for the data viewers. ButtonClick compares the clicked button with each button field
 * and loads the matching GameConfig scene. A button that matches none of them does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Printer_Main : MonoBehaviour 
{
	public Button btnPlay;
	public Button btnBuildingData;
	public Button btnMissionData;
	public Button btnMissionListData;
	public Button btnUnLockAreaData;

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Each button passes itself in as the argument, so this one handler serves all five. The
	/// comparisons are by reference.
	/// </summary>
	public void ButtonClick( Button _btn )
	{
		if( _btn == btnPlay )
		{
			Application.LoadLevel( GameConfig.FIRST_SCREEN );
		}
		else if ( _btn == btnBuildingData )
		{
			Application.LoadLevel( GameConfig.EDITOR_DISPLAYER_BUILDING);
		}
		else if( _btn == btnMissionData )
		{
			Application.LoadLevel( GameConfig.EDITOR_DISPLAYER_MISSIONDATA );
		}
		else if( _btn == btnMissionListData )
		{
			Application.LoadLevel( GameConfig.EDITOR_DISPLAYER_MISSIONLIST );
		}
		else if( _btn == btnUnLockAreaData )
		{
			Application.LoadLevel( GameConfig.EDITOR_DISPLAYER_UNLOCKFLOOR );
		}
	}
}
