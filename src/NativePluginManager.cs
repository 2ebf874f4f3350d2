using UnityEngine;
using SA.Android.GMS;

/// <summary>
/// The native game services the settings bar opens: the leaderboards of the Android game
/// services, signing the player in first when needed. Other platforms have none.
/// </summary>
public class NativePluginManager {

	static NativePluginManager instance;

	public static NativePluginManager GetInstance() {
		if (instance == null) {
			instance = new NativePluginManager();
		}
		return instance;
	}

	public void ShowLeaderboard() {
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}

		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			GooglePlayLeaderboards.Show();
		} else {
			// The leaderboards open once the sign-in has answered.
			GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
			GooglePlayConnection.Instance.Connect();
		}
	}

	void OnPlayerConnected() {
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		GooglePlayLeaderboards.Show();
	}
}
