/*
 * Handles the main bar buttons: Shop opens the main building box, Cancel leaves building-buying
 * state, and the other buttons open storage, the mission require list or the adventure world.
 * ShowShopButton swaps the Shop and Cancel buttons and hides the require button while buying.
 * ExitShopState puts the bar back, clears the game state and releases the floor boxes held by
 * BuyBuildingBox2DUI.ClickBoxObj.
 */
using UnityEngine;

using UnityEngine.UI;

public class ShopBar2DUI : MonoBehaviour
{
	[Header("UI")]

	public Transform tranSelf;
	public Transform tranChild;


	[Header("Shop")]

	public Button btnShop;

	public Button btnCancel;

	public MainFont txtCancel;

	public Transform tranNewBuilding;



	[Header("Storage")]
	
	public Button btnStorage;



	[Header("Adventure")]

	public Button btnAdventure;

	
	[Header("RequireList")]

	public Button btnRequire;

	public Transform tranCanSubmit;

	public MainFont txtCanSubmitCount;


	void Start ()
	{
	}

	public void ButtonClick(Button _btn)
	{
		GameManager.Instance().SetSelectedButton(_btn);

		if(_btn == btnShop)
		{
			SoundController.Instance().PlayButtonSound();

			MainGame2DUI.Instance().ShowMainBuildingBox();
		}
		else if(_btn == btnCancel)
		{
			SoundController.Instance().PlayButtonSound();

			ExitShopState();
		}
		else if(_btn == btnStorage)
		{
			SoundController.Instance().PlayButtonSound2();

			MainGame2DUI.Instance().ShowStorageBar();
			
		}		
		else if( _btn == btnRequire)
		{
			SoundController.Instance().PlayButtonSound();

			MainGame2DUI.Instance().ShowMissionRequireListBox(true);
		}
		else if(_btn == btnAdventure)
		{
			// The adventure page opens whether or not that floor box is locked; when it is locked,
			// a tip naming the unlock area is added first.
			if(StaticHelper.GetFloorBox( GameData_Default.LOCK_ADVENTURE_MAP_FLOORBOXID).getLock())
			{
				string msg = string.Format( GameText.getInstance().GetMessage(29), GameData_Default.LOCK_ADVENTURE_MAP_AREAID);
				
				msg = GameText.getInstance().GetStringNewLineFormat(msg);
				
				MainGame2DUI.Instance().AddTilpBox(null, msg);
				
				ShowAdventurePage();
			}
			else
			{
				ShowAdventurePage();
			}
			
			SoundController.Instance().PlayButtonSound();
		}
	}


	public void Init()
	{
		txtCancel.SetText(GameText.getInstance().GetButton(20));

		UpdateNewBuildingIcon();
	}

	/// <summary>
	/// Passing false sets the bar up for the buying state.
	/// </summary>
	public void ShowShopButton(bool _show)
	{
		btnShop.gameObject.SetActive	(_show);
		btnCancel.gameObject.SetActive	(!_show);

		btnRequire.gameObject.SetActive(_show);

		if(_show) UpdateNewBuildingIcon();
	}

	public void ExitShopState()
	{
		ShowShopButton(true);

		GameManager.Instance().SetStateWithNULL();

		FloorController.Instance().UnHoldALLBuildingFloorBox();
	}

	public void UpdateNewBuildingIcon()
	{
		tranNewBuilding.gameObject.SetActive(MainGame2DUI.Instance().GetMainBuildingBox().HadNewBuilding());

		UpdateAdventureButton();
	}


	/// <summary>
	/// The badge shows only for a positive count, but the count text is updated either way.
	/// </summary>
	public void UpdateRequireListIcon(int _canSubmitCount)
	{
		tranCanSubmit.gameObject.SetActive(_canSubmitCount>0);
			
		txtCanSubmitCount.SetText( string.Format("{0}",_canSubmitCount));
	}

	public void UpdateAdventureButton()
	{
	}

	
	public void ShowAdventureButton()
	{
		btnAdventure.gameObject.SetActive(true);
	}

	public void ShowAdventurePage()
	{
		GameController.Instance().SetWorldArea(GameController.WorldArea.AdventureWorld);
	}
}
