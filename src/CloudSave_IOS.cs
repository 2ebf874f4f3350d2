/*
 * Saves and restores the user profile through iCloud under one fixed key. init must run first,
 * since it hooks the handlers that receive iCloud replies. A load is asynchronous: the profile is
 * deserialized in OnCloudDataReceivedAction, then the running game is torn down and rebuilt from
 * it.
 */
using UnityEngine;

using UnityEngine.Networking;
using DataObject;
using UnityEngine.UI;

public class CloudSave_IOS : MonoBehaviour
{
	private bool initSuccess;
	private Texture2D imageRef;
	private float v = 1.1f;
	private string saveKey = "MyUserProfile_LiveTuberStory";

	public void init(Texture2D img)
	{
		this.imageRef = img;
		// These are static events, so OnDestroy must remove both handlers.
		iCloudManager.OnCloudInitAction += OnCloundInitAction;
		iCloudManager.OnCloudDataReceivedAction += OnCloudDataReceivedAction;
	}
	public bool UploadSaveToCloud()
	{
		byte[] bb = StaticHelper.UserProfileToByteArray();
		iCloudManager.Instance.setData(saveKey, bb);
		// Returns true without checking what setData did.
		return true;
	}
	public void LoadSavedGames()
	{
		// The data arrives later through OnCloudDataReceivedAction, not as a return value.
		iCloudManager.Instance.requestDataForKey(saveKey);
	}

	private void OnCloundInitAction(SA.Common.Models.Result result)
	{
		initSuccess = result.IsSucceeded;
		Debug.Log("iCloud initSuccess = " + result.IsSucceeded);		
	}
	private void OnCloudDataReceivedAction(iCloudData data)
	{
		if (data.IsEmpty)
		{
			IOSNativePopUpManager.showMessage("Fail", "Available Game Saves Load failed In Middle (NULL)");
		}
		else
		{
			DataObject.UserProfile up = StaticHelper.ByteArrayToUserProfile(data.bytesValue);

			if (up == null)
			{
				IOSNativePopUpManager.showMessage("Fail", "Available Game Saves Load failed In Middle");
			}
			else
			{
				string str = "Name : " + up.getUserDisplayName();

				// Tweens, actor movement, spawned items and emitters are stopped and removed
				// before the loaded profile replaces the current one.
				LeanTween.pauseAll();
				LeanTween.cancelAll();
				ActorController.Instance().StopMove();
				ActorController.Instance().StopALLCoroutines();

				MainGame2DUI.Instance().gameItemController.DeleteALLGameObjItem();
				MainGame2DUI.Instance().DeleteIcoALLEmitter();

				// The loaded profile is saved locally before the game reinitializes from it.
				StaticHelper.UpdateUserProfile(up);
				SaveDataManager.SaveGame_Now();
				MainGame2DUI.Instance().ShowSettingBox(false);
				GameController.Instance().ReInit();
			}
		}
	}

	private void OnCloundDataChangedAction()
	{
		Debug.Log("save change");
	}
	void OnDestroy()
	{
		iCloudManager.OnCloudInitAction -= OnCloundInitAction;
		iCloudManager.OnCloudDataReceivedAction -= OnCloudDataReceivedAction;
	}

}
