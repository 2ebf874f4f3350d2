using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks to remove the building on the selected plot (the shop's delete page, and the small box
/// the plot's delete icon opens). Yes clears the plot to empty ground.
/// </summary>
public class DeleteBuildingBox : MonoBehaviour
{
	[Header("Layer")]
	public Transform tranSelf;

	[Header("UI")]
	public Image imgBuilding;
	public MainFont txtTitle;
	public MainFont txtName;
	public Button btnYes;
	public Button btnNo;
	public MainFont txtYes;
	public MainFont txtNo;

	public void ClickButton(Button _btn)
	{
		GameManager.Instance().SetSelectedButton(_btn);
		SoundController.Instance().PlayButtonSound();

		if(_btn == btnYes)
		{
			if(DeleteBuilding())
			{
				Show(false);
				MainGame2DUI.Instance().HoldMainBuildingBox();
				MainGame2DUI.Instance().GetShopBar().ExitShopState();
			}
		}
		else if(_btn == btnNo)
		{
			Show(false);
		}
	}

	public void Init()
	{
		txtTitle.SetText(GameText.getInstance().GetButton(6));
		txtYes.SetText(GameText.getInstance().GetButton(11));
		txtNo.SetText(GameText.getInstance().GetButton(12));

		FloorBox floorBox = GameManager.Instance().GetSelectionActiveFloorBox();
		if(floorBox != null && !floorBox.IsNullBuilding())
		{
			Building.BuildingType buildingType = floorBox.GetBuilding().GetBuildingType();
			txtName.SetText(GameText.getInstance().GetStringNewLineFormat(GameText.getInstance().GetBuilding((int)buildingType)));
			imgBuilding.sprite = IconLoader.GetBuildingIcon(buildingType);
			imgBuilding.SetNativeSize();
		}
	}

	public void Show(bool _show)
	{
		tranSelf.gameObject.SetActive(_show);
	}

	/// <summary>
	/// Only an editable building that is not at work can go; the plot is saved and shown as empty
	/// ground.
	/// </summary>
	public bool DeleteBuilding()
	{
		FloorBox floorBox = GameManager.Instance().GetSelectionActiveFloorBox();
		if(floorBox == null || !floorBox.CanEdit() || floorBox.IsWorking())
		{
			return false;
		}

		StaticHelper.SaveFloorBox_Building(floorBox.GetID(), Building.BuildingType._0_NULL_0_NULL_0_0);
		floorBox.InitBuilding(Building.BuildingType._0_NULL_0_NULL_0_0);
		StaticHelper.SaveUserProfile_Locally(true);

		MainGame2DUI.Instance().UpdateMissionRequireList(false);
		MainGame2DUI.Instance().UpdateActorInforBox(false);
		return true;
	}
}
