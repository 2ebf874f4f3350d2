using UnityEngine;

/// <summary>
/// Local save of the current profile (the file is written by StaticHelper).
/// </summary>
public static class SaveDataManager
{
	/// <summary>
	/// Writes the current profile to local storage at once, e.g. right after a cloud copy has
	/// replaced it.
	/// </summary>
	public static void SaveGame_Now()
	{
		StaticHelper.SaveUserProfile_Locally(true);
	}
}
