// Stand-in for the Android game-services plug-in (namespace SA.Android.GMS): sign-in
// (GooglePlayConnection), saved games (GooglePlaySavedGamesManager) and leaderboards
// (GooglePlayLeaderboards). Signing in signs in a local player, named after the machine's user.
// Saved games are files under Application.persistentDataPath/SavedGames: <name>.bytes holds the
// data and <name>.txt the description; the cover image is not kept. Events are raised at once,
// on the caller's frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SA.Common.Pattern;
using UnityEngine;

namespace SA.Android.GMS
{
	public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }
	public enum GPConnectionResultCode { SUCCESS, SIGN_IN_REQUIRED }

	public class GooglePlayConnectionResult
	{
		public GPConnectionResultCode code;
	}

	public class GooglePlayConnection : Singleton<GooglePlayConnection>
	{
		public static event Action ActionPlayerConnected;
		public static event Action ActionPlayerDisconnected;
		public static event Action<GPConnectionState> ActionConnectionStateChanged;
		public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

		public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
		public static string playerName = "";

		static GooglePlayConnection()
		{
			// A reset engine is a new process for the plug-in: signed out, no listeners.
			Host.Cleared += () =>
			{
				state = GPConnectionState.STATE_DISCONNECTED; playerName = "";
				ActionPlayerConnected = null; ActionPlayerDisconnected = null;
				ActionConnectionStateChanged = null; ActionConnectionResultReceived = null;
			};
		}

		/// <summary>Signs in the local player.</summary>
		public void Connect()
		{
			if (state == GPConnectionState.STATE_CONNECTED) return;
			playerName = Environment.UserName;
			// This stub goes straight to connected, never through STATE_CONNECTING and never
			// failing, while the real sign-in runs over the network and can fail or ask the
			// player.
			state = GPConnectionState.STATE_CONNECTED;
			Debug.Log("Game services: signed in local player " + playerName);
			if (ActionConnectionStateChanged != null) ActionConnectionStateChanged(state);
			if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult { code = GPConnectionResultCode.SUCCESS });
			if (ActionPlayerConnected != null) ActionPlayerConnected();
		}

		public void connect() { Connect(); }
	}

	public static class GooglePlayLeaderboards
	{
		/// <summary>
		/// This stub only logs, while the real plug-in opens the leaderboard screen.
		/// </summary>
		public static void Show()
		{
			Debug.Log("Game services: leaderboards shown for " + GooglePlayConnection.playerName + " (no scores kept on this machine)");
		}
	}

	public class GooglePlayResult
	{
		public bool isSuccess;
		public string message = "";
	}

	public class GP_SnapshotMeta
	{
		public string Title = "";
		public string Description = "";
		public string CoverImageUrl = "";
		public long LastModifiedTimestamp;
	}

	public class GP_Snapshot
	{
		public byte[] bytes;
		public GP_SnapshotMeta meta;
	}

	public class GP_SpanshotLoadResult
	{
		public bool isSuccess;
		public string message = "";
		public GP_Snapshot Snapshot;
		public string Message { get { return message; } }
	}

	public class GP_SnapshotConflict
	{
		public GP_Snapshot Snapshot;
		public GP_Snapshot ConflictingSnapshot;

		/// <summary>
		/// This stub overwrites the saved files with the chosen snapshot and never raises
		/// ActionConflict, while the real service reports conflicting saves to resolve.
		/// </summary>
		public void Resolve(GP_Snapshot snapshot) { GooglePlaySavedGamesManager.Write(snapshot); }
	}

	public class GooglePlaySavedGamesManager : Singleton<GooglePlaySavedGamesManager>
	{
		public static event Action ActionNewGameSaveRequest;
		public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;
		public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult;
		public static event Action<GP_SnapshotConflict> ActionConflict;
		public static event Action<GooglePlayResult> ActionAvailableGameSavesLoaded;

		public List<GP_SnapshotMeta> AvailableGameSaves = new List<GP_SnapshotMeta>();

		static GooglePlaySavedGamesManager()
		{
			Host.Cleared += () =>
			{
				ActionNewGameSaveRequest = null; ActionGameSaveLoaded = null; ActionGameSaveResult = null;
				ActionConflict = null; ActionAvailableGameSavesLoaded = null;
			};
		}

		static string Folder
		{
			get
			{
				string folder = Path.Combine(Application.persistentDataPath, "SavedGames");
				Directory.CreateDirectory(folder);
				return folder;
			}
		}

		static bool SignedIn { get { return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED; } }

		static GP_SnapshotMeta Meta(string name)
		{
			string file = Path.Combine(Folder, name);
			return new GP_SnapshotMeta
			{
				Title = name,
				Description = File.Exists(file + ".txt") ? File.ReadAllText(file + ".txt") : "",
				LastModifiedTimestamp = new DateTimeOffset(File.GetLastWriteTimeUtc(file + ".bytes")).ToUnixTimeMilliseconds()
			};
		}

		internal static void Write(GP_Snapshot snapshot)
		{
			string file = Path.Combine(Folder, snapshot.meta.Title);
			File.WriteAllBytes(file + ".bytes", snapshot.bytes);
			File.WriteAllText(file + ".txt", snapshot.meta.Description);
		}

		static List<GP_SnapshotMeta> Saves()
		{
			return Directory.GetFiles(Folder, "*.bytes").Select(f => Meta(Path.GetFileNameWithoutExtension(f)))
				.OrderByDescending(m => m.LastModifiedTimestamp).ToList();
		}

		/// <summary>Lists the saved games, newest first.</summary>
		public void LoadAvailableSavedGames()
		{
			if (SignedIn) AvailableGameSaves = Saves();
			var result = new GooglePlayResult { isSuccess = SignedIn, message = SignedIn ? "Saved games listed" : "Not signed in" };
			if (ActionAvailableGameSavesLoaded != null) ActionAvailableGameSavesLoaded(result);
		}

		public void LoadSpanshotByName(string name)
		{
			var result = new GP_SpanshotLoadResult { message = "Not signed in" };
			if (SignedIn && File.Exists(Path.Combine(Folder, name + ".bytes")))
			{
				result.isSuccess = true;
				result.message = "Snapshot loaded";
				result.Snapshot = new GP_Snapshot { bytes = File.ReadAllBytes(Path.Combine(Folder, name + ".bytes")), meta = Meta(name) };
			}
			else if (SignedIn) result.message = "No snapshot named " + name;
			if (ActionGameSaveLoaded != null) ActionGameSaveLoaded(result);
		}

		/// <summary>
		/// The playedTime argument is ignored here, and the result's LastModifiedTimestamp comes
		/// from the file's write time rather than from the service.
		/// </summary>
		public void CreateNewSnapshot(string name, string description, Texture2D coverImage, byte[] data, long playedTime)
		{
			var result = new GP_SpanshotLoadResult { message = "Not signed in" };
			if (SignedIn)
			{
				Write(new GP_Snapshot { bytes = data, meta = new GP_SnapshotMeta { Title = name, Description = description } });
				result.isSuccess = true;
				result.message = "Snapshot saved";
				result.Snapshot = new GP_Snapshot { bytes = data, meta = Meta(name) };
			}
			if (ActionGameSaveResult != null) ActionGameSaveResult(result);
		}

		/// <summary>The saved-games picker: prints the saved games.</summary>
		public void ShowSavedGamesUI(string title, int maxNumberOfSavedGamesToShow, bool allowAddButton, bool allowDelete)
		{
			// This stub only logs, so ActionNewGameSaveRequest is never raised and allowAddButton
			// and allowDelete have no effect, while the real picker is a screen the player acts
			// on.
			Debug.Log("Game services: " + title + ": " + string.Join(", ", Saves().Take(maxNumberOfSavedGamesToShow).Select(m => m.Title + " (" + m.Description + ")")));
		}
	}
}
