using UnityEngine;

/// <summary>
/// A building whose resource request is due, with its saved record.
/// </summary>
[System.Serializable]
public class MissionRequireData
{
	public FloorBox floorBox;
	public DataObject.UserFloorBox userFloorBox;

	public void Init(FloorBox _floorBox, DataObject.UserFloorBox _userFloorBox)
	{
		floorBox = _floorBox;
		userFloorBox = _userFloorBox;
	}
}
