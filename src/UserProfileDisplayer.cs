/*
 * Exposes public commands that change the stored user profile through StaticHelper and then
 * refresh the affected views on MainGame2DUI and FloorController. Start caches the current
 * profile, and CreateNewProfile replaces it.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;

public class UserProfileDisplayer : MonoBehaviour
{	
	public UserProfile userProfile;

	void Start(){		
		userProfile = StaticHelper.GetUserProfile ();
	}


	public void CreateNewProfile(){
		userProfile = StaticHelper.CreateNewProfile ();

		StaticHelper.addUserProfileValue_Coin (0);
	}

	public void AddRow(){
	}



	public void AddIsLandLevel(int _val){
		// Adds the experience that GameData_Default lists for the current island level. When the
		// add call returns true, the level-up box is shown and the actor info, the mission bar and
		// the building levels are refreshed.
		if( StaticHelper.addUserProfileValue_IslandExp(GameData_Default.GetIslandLevelValue(StaticHelper.GetIslandLevel(), GameData_Default.IslandLevelEnum.Exp))){
			MainGame2DUI.Instance().ShowLevelUpBox(true);
			MainGame2DUI.Instance().UpdateActorInforBox(false);
			MainGame2DUI.Instance().UpdateMissionBar();

			FloorController.Instance().UpdateBuildingLevel(0);

		}

	}

	public void AddIsLandExp(int _val){
		if( StaticHelper.addUserProfileValue_IslandExp(_val)){
			MainGame2DUI.Instance().ShowLevelUpBox(true);
			MainGame2DUI.Instance().UpdateActorInforBox(false);
			MainGame2DUI.Instance().UpdateMissionBar();

			FloorController.Instance().UpdateBuildingLevel(0);

		}

	}


	public void AddBuildingLevel(int _floorBoxID, int _val){

		Debug.Log(_floorBoxID + "+Exp "+_val);

		UserFloorBox userFloorBox = StaticHelper.GetFloorBox(_floorBoxID);


		// Derives the experience from game data: the building ID read as a BuildingType, then that
		// type's upgrade type, then the Exp value for the box's current level. That value is the
		// amount added.
		Building.BuildingType _buildingType = (Building.BuildingType)(int)userFloorBox.getBuildingID();
		int _upGradeTypeID = GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.UpGradeType);
		int _val2 = GameData_Building.GetUpgradeTypeValue(_upGradeTypeID, userFloorBox.getLevel(), GameData_Building.UpGradeTypeDataEnum.Exp);
		StaticHelper.addUserProfileValue_BuildingExp(_floorBoxID, _val2);
	}

	public void AddBuildingExp(int _floorBoxID, int _val){
		Debug.Log(_floorBoxID + "+Exp "+_val);
		StaticHelper.addUserProfileValue_BuildingExp(_floorBoxID, _val);
	}

	public void AddCoin(int _val){
		StaticHelper.addUserProfileValue_Coin(_val, true);
	}

	public void AddDiamond(int _val){
		StaticHelper.addUserProfileValue_Gem(_val, true);
	}

	public void AddItem(int _itemID, int _count){
		StaticHelper.addUserProfileValue_Item(_itemID , 10);
		// Refreshes the actor info box and the store counts so they show the new amount. The
		// fixed-item commands that follow do the same.
		MainGame2DUI.Instance().UpdateActorInforBox(false);
		MainGame2DUI.Instance().UpdateALLStoreUICountValue(true);
	}

	public void AddWood(){
		// Adds a fixed 100 of one item ID. AddIron and AddIronBullion repeat this with other IDs.
		StaticHelper.addUserProfileValue_Item(6016 , 100);
		MainGame2DUI.Instance().UpdateActorInforBox(false);
		MainGame2DUI.Instance().UpdateALLStoreUICountValue(true);
	}

	public void AddIron(){
		StaticHelper.addUserProfileValue_Item(6014 , 100);
		MainGame2DUI.Instance().UpdateActorInforBox(false);
		MainGame2DUI.Instance().UpdateALLStoreUICountValue(true);
	}

	public void AddIronBullion(){
		StaticHelper.addUserProfileValue_Item(6015 , 100);
		MainGame2DUI.Instance().UpdateActorInforBox(false);
		MainGame2DUI.Instance().UpdateALLStoreUICountValue(true);
	}

	public void AddDefencePower(){
		StaticHelper.addUserProfileValue_DefencePower(1);
		MainGame2DUI.Instance().UpdateActorInforBox(false);
		MainGame2DUI.Instance().UpdateALLStoreUICountValue(true);
	}



	public void DeleteItem(int _resType){

		// Reads the full current count and asks UseResourceType to consume all of it.
		long _userCount = StaticHelper.GetResourceTypeCount (_resType);

		if (StaticHelper.UseResourceType(_resType, _userCount)) {
			
		}
	}

	public void SetLanguage(string _language){

		PlayerPrefs.SetString("DISPLAY_LANGUAGE",_language);
		// Save writes the preference out immediately rather than at application quit. The text
		// database, fonts, main UI and floor box texts are then rebuilt in that order.
		PlayerPrefs.Save();

		//read 設定
		GameText.getInstance().initDatabase(this, null);
		MainGame2DUI.Instance().GetGameFont().SetFont(_language);
		MainGame2DUI.Instance().Init();

		FloorController.Instance().UpdateALLFloorBoxText();
	}


}
