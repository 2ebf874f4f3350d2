/*
 * Handles Google Play saved games on Android: init subscribes to connection and saved-game events,
 * and the load and save paths each show a UI mask and report through those callbacks. Loading
 * lists the available saves, opens the first by title, and on success replaces the live profile
 * and restarts the game. Saving captures a screenshot and creates a snapshot under one fixed name.
 * Each path sets a flag that its callback clears, and an 8-second check hides the mask when no
 * answer arrived.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SA.Android.GMS;
using DataObject;

public class CloudSave_An : MonoBehaviour {

	/// <summary>
	/// Set when a snapshot is created, cleared by ActionGameSaveResult or the 8-second check.
	/// </summary>
	private bool ifTimeOutCheck = false;
	/// <summary>
	/// A fixed name, so each upload writes the same snapshot and DisplaySaved opens that one.
	/// </summary>
	private string currentSaveName =  "MyUserProfile_IslandKingdom";
	private bool ifCheckLoadTimeout = false;
	public void init(Texture2D img) {
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionStateChanged += OnChangeState;
		GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;
		GooglePlaySavedGamesManager.ActionNewGameSaveRequest += ActionNewGameSaveRequest;
		GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
		GooglePlaySavedGamesManager.ActionConflict += ActionConflict;
	}

	public void RequestConnect() {
		// When already connected, the connected handler runs at once instead of reconnecting.
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected();
		} else {
			GooglePlayConnection.Instance.Connect();
		}
	}

	void OnDestroy() {
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;
		GooglePlaySavedGamesManager.ActionNewGameSaveRequest -= ActionNewGameSaveRequest;
		GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionConflict -= ActionConflict;

	}

	//--------------------------------------
	//  Loading
	//--------------------------------------

	public void LoadSavedGames() {
		// Set even when only a connect is started, so without a connection the delayed check still
		// shows the failure message.
		ifCheckLoadTimeout = true;

		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			
			MainGame2DUI.Instance ().ShowMask (true);
			// Subscribed per request and removed in the handler, so each list result is handled
			// once.
			GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;
			GooglePlaySavedGamesManager.Instance.LoadAvailableSavedGames();
		} else {
			GooglePlayConnection.Instance.connect();
		}

		// Scheduled with a delay of 8.0; when it runs it acts only if no list result has cleared
		// the flag.
		StaticHelper.DispatchAfter (this, () => {
			if (ifCheckLoadTimeout) {
				ifCheckLoadTimeout = false;
				AndroidMessage.Create("Fail", "Available Game Saves Load failed of Time");
				MainGame2DUI.Instance ().ShowMask (false);
			}
		}, 8.0f);
	}

	private void ActionAvailableGameSavesLoaded(GooglePlayResult res) {
		
		ifCheckLoadTimeout = false;

		//unsubscribing from the event
		GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= ActionAvailableGameSavesLoaded;
		//checking if there is a error
		if(res.isSuccess) {
			foreach(GP_SnapshotMeta meta in GooglePlaySavedGamesManager.Instance.AvailableGameSaves) {
				
				Debug.Log("Meta.Title: " + meta.Title);
				Debug.Log("Meta.Description: " + meta.Description);
				Debug.Log("Meta.CoverImageUrl): " + meta.CoverImageUrl);
				Debug.Log("Meta.LastModifiedTimestamp: " + meta.LastModifiedTimestamp);
			}

			if (GooglePlaySavedGamesManager.Instance.AvailableGameSaves.Count > 0) {
				GP_SnapshotMeta meta = GooglePlaySavedGamesManager.Instance.AvailableGameSaves [0];
				// The first entry in the list is loaded; its result arrives in
				// ActionGameSaveLoaded.
				GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(meta.Title);
			} else {
				AndroidMessage.Create("Fail", "Available Game Saves Load failed In Middle (NULL)");
				MainGame2DUI.Instance ().ShowMask (false);
			}
		} else {
			
			AndroidMessage.Create("Fail", "Available Game Saves Load failed In Middle");
			MainGame2DUI.Instance ().ShowMask (false);
		}
	}

	private void ActionGameSaveLoaded(GP_SpanshotLoadResult result) {
		// Hidden before the result is checked, so a failed load leaves no mask.
		MainGame2DUI.Instance ().ShowMask (false);
		//some logging and error checking
		Debug.Log("ActionGameSaveLoaded: " + result.Message);
		if (result.isSuccess) {
			byte[] bytesData = result.Snapshot.bytes;
			UserProfile  up = StaticHelper.ByteArrayToUserProfile (bytesData);
			if (up == null) {
				AndroidMessage.Create ("Notification", "Load save fail.");
			} else {
				// Tweens, movement, coroutines, placed items and emitters are cleared before the
				// loaded profile is applied, saved locally and the game re-initialised.
				LeanTween.pauseAll ();
				LeanTween.cancelAll ();
				ActorController.Instance ().StopMove ();
				ActorController.Instance ().StopALLCoroutines ();
				MainGame2DUI.Instance ().gameItemController.DeleteALLGameObjItem ();
				MainGame2DUI.Instance ().DeleteIcoALLEmitter ();
				StaticHelper.UpdateUserProfile (up);
				SaveDataManager.SaveGame_Now ();
				MainGame2DUI.Instance ().ShowSettingBox(false);
				GameController.Instance ().ReInit ();
			}
		}
	}

	public void DisplaySaved() {
		GooglePlaySavedGamesManager.Instance.ShowSavedGamesUI(currentSaveName, 1, true, true);
	}

	//--------------------------------------
	//  Saving
	//--------------------------------------

	public void UploadSaveToCloud() {
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			MainGame2DUI.Instance ().ShowMask (true);
			StartCoroutine(MakeScreenshotAndSaveGameData());
		} else {
			GooglePlayConnection.Instance.connect();
		}
	}

	//we need to make screen shoot before creation of the save
	private IEnumerator MakeScreenshotAndSaveGameData() {

		//At the end of the frame other wise we will get a black screen shoot
		yield return new WaitForEndOfFrame();

		ifTimeOutCheck = true;

		//we need to keep track of the total play time and pass it to the new save, to keep it synced
		long TotalPlayedTime = 0;


		string description = "Modified data at: " + System.DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");
		byte[] UserProfilebyte = StaticHelper.UserProfileToByteArray ();
		Debug.Log ("UserProfile byte : " + UserProfilebyte.Length);

		//Create Screenshot
		int width = Screen.width/2;
		// Half of each screen dimension read from the origin: on a 1920x1080 screen this copies
		// the 960x540 lower-left region, not a scaled-down whole frame.
		int height = Screen.height/2;
		Texture2D Screenshot = new Texture2D(width, height, TextureFormat.RGB24, false);
		Screenshot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		Screenshot.Apply();

		//creating new save
		GooglePlaySavedGamesManager.Instance.CreateNewSnapshot(currentSaveName, description, Screenshot, StaticHelper.UserProfileToByteArray(), TotalPlayedTime);

		// If ActionGameSaveResult has not cleared the flag by then, the mask is hidden with no
		// message.
		yield return new WaitForSeconds(8.0f);
		if (ifTimeOutCheck) {
			ifTimeOutCheck = false;
			MainGame2DUI.Instance ().ShowMask (false);
		}
	}

	//--------------------------------------
	//  Saving
	//--------------------------------------

	private void ActionGameSaveResult(GP_SpanshotLoadResult result) {
		
		Debug.Log("ActionGameSaveResult: " + result.message);

		//cancel timeout function
		ifTimeOutCheck = false;

		if (result.isSuccess) {

			Debug.Log("Games Saved: " + result.Snapshot.meta.Title);
			AndroidMessage.Create("Game Save Result", "Game Saves Successfully.");

		} else {
			
			Debug.Log ("Games Save Failed");
			AndroidMessage.Create("Game Save Result", "Fail");
		}
		// The mask is hidden on both outcomes.
		MainGame2DUI.Instance ().ShowMask (false);
	}


	private void ActionConflict(GP_SnapshotConflict result) {
		Debug.Log("Conflict Detected: ");
		GP_Snapshot local = result.Snapshot;
		GP_Snapshot remote = result.ConflictingSnapshot;

		//lets take the one that have more progress showing loging of both saves
		GP_Snapshot preferred = local;
		// The newer save by last-modified time wins; on equal times the local one is kept.
		if(local.meta.LastModifiedTimestamp < remote.meta.LastModifiedTimestamp) {
			preferred = remote;
		}

		//resolving conflict
		result.Resolve(preferred);
	}



	//--------------------------------------
	//  GMS Events
	//--------------------------------------

	private void OnPlayerDisconnected() {
	}

	private void OnPlayerConnected() {
		Debug.Log ("Player Connected");
	}

	private void OnConnectionResult(GooglePlayConnectionResult result) {
		Debug.Log(result.code.ToString());
	}

	private void OnChangeState(GPConnectionState connectionState) {
		Debug.Log (connectionState.ToString ());
	}

	private void ActionNewGameSaveRequest() {
	
	}




}
