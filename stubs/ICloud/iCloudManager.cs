// Stand-in for the iCloud key-value plug-in (iCloudManager, iCloudData): each key's bytes are kept
// in a file under Application.persistentDataPath/iCloud. Events are raised at once, on the
// caller's frame.
using System;
using System.IO;
using SA.Common.Models;
using UnityEngine;

public class iCloudData
{
	public string key;
	public byte[] bytesValue;
	public bool IsEmpty { get { return bytesValue == null || bytesValue.Length == 0; } }
}

public class iCloudManager : SA.Common.Pattern.Singleton<iCloudManager>
{
	public static event Action<Result> OnCloudInitAction;
	public static event Action<iCloudData> OnCloudDataReceivedAction;

	static iCloudManager()
	{
		// A reset engine is a new process for the plug-in: no listeners.
		Host.Cleared += () => { OnCloudInitAction = null; OnCloudDataReceivedAction = null; };
	}

	static string FilePath(string key)
	{
		string folder = Path.Combine(Application.persistentDataPath, "iCloud");
		Directory.CreateDirectory(folder);
		return Path.Combine(folder, key);
	}

	public void setData(string key, byte[] val)
	{
		File.WriteAllBytes(FilePath(key), val);
	}

	public void requestDataForKey(string key)
	{
		var data = new iCloudData { key = key, bytesValue = File.Exists(FilePath(key)) ? File.ReadAllBytes(FilePath(key)) : null };
		if (OnCloudDataReceivedAction != null) OnCloudDataReceivedAction(data);
	}
}
