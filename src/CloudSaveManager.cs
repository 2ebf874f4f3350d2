/*
 * Keeps one persistent instance that routes cloud save requests to the Android or iOS handler by
 * runtime platform. Other platforms do nothing. CallSave toggles isOpened, connecting on Android
 * when opening.
 */
using UnityEngine;
using SA.Android.GMS;
using DataObject;
using System;

public class CloudSaveManager : MonoBehaviour {

	public CloudSave_An save_AN;
	public CloudSave_IOS save_IOS;

	private bool isOpened = false;

	public static CloudSaveManager cloudSaveManager;
	public static CloudSaveManager GetInstance() {
		return cloudSaveManager;
	}
	void Awake() {

		// A later duplicate destroys its own object, so the static instance stays the first one.
		if(cloudSaveManager != null) {
			GameObject.Destroy(this.gameObject);
			return;
		}
		cloudSaveManager = this;
		DontDestroyOnLoad (this.gameObject);
	}

	// Use this for initialization
	void Start () {
		if (Application.platform == RuntimePlatform.Android) {
			save_AN.init (null);
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			save_IOS.init (null);
		}
	}

	public void CallSave (){
		if (!isOpened) {
			// On iOS nothing is requested here, but the board still counts as open.
			ShowUp ();
		} else {
			FadeOutBoard ();
		}
	}

	private void ShowUp(){
		if (Application.platform == RuntimePlatform.Android) {
			save_AN.RequestConnect ();
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
		}
		isOpened = true;
	}

	public void UploadSaveToCloud(){
		if (Application.platform == RuntimePlatform.Android) {
			save_AN.UploadSaveToCloud ();
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			MainGame2DUI.Instance ().ShowMask (true);
			// The iOS upload returns its result directly, so the mask is shown and hidden within
			// this call, with a message either way.
			bool ifSuccess = save_IOS.UploadSaveToCloud ();
			if (ifSuccess) {
				IOSNativePopUpManager.showMessage ("Cloud Save", "Saved");
				MainGame2DUI.Instance ().ShowMask (false);
			} else {
				IOSNativePopUpManager.showMessage ("Cloud Save", "Failed");
				MainGame2DUI.Instance ().ShowMask (false);
			}
		}
	}

	public void LoadSaveFromCloud(){
		if (Application.platform == RuntimePlatform.Android) {
			save_AN.LoadSavedGames ();
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			save_IOS.LoadSavedGames ();
		}
	}

	public void GameDataLoaded (UserProfile up, Action ok_action){
	}

	public void CloseLoading(){
	}

	public void FadeOutBoard(){
		isOpened = false;
	}
}
