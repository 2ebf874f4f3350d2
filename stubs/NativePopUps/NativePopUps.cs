// Stand-in for the native pop-up plug-ins (AndroidMessage, IOSNativePopUpManager): nothing is
// shown; each message is printed with Debug.Log.
using UnityEngine;

public class AndroidMessage
{
	public static void Create(string title, string message)
	{
		Debug.Log("Pop-up: " + title + ": " + message);
	}
}

public class IOSNativePopUpManager
{
	public static void showMessage(string title, string message)
	{
		Debug.Log("Pop-up: " + title + ": " + message);
	}
}
