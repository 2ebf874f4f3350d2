// Stand-in for the local-notification plug-ins of Android (AndroidNotificationManager) and iOS
// (ISN_LocalNotificationsController, ISN_LocalNotification): nothing is delivered; each schedule
// and cancel is printed with Debug.Log, and the pending notifications are kept by id.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using UnityEngine;

public class AndroidNotificationManager : SA.Common.Pattern.Singleton<AndroidNotificationManager>
{
	static int lastId;
	public readonly Dictionary<int, string> pending = new Dictionary<int, string>();

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		int id = ++lastId;
		pending[id] = title + ": " + message;
		Debug.Log("Notification #" + id + " scheduled in " + seconds + " s: " + pending[id]);
		return id;
	}

	/// <summary>
	/// clearFromPrefs is ignored in this stub: nothing is stored, so only the pending entry is
	/// dropped.
	/// </summary>
	public void CancelLocalNotification(int id, bool clearFromPrefs)
	{
		pending.Remove(id);
		Debug.Log("Notification #" + id + " cancelled");
	}

	public void CancelAllLocalNotifications()
	{
		pending.Clear();
		Debug.Log("All notifications cancelled");
	}
}

public class ISN_LocalNotification
{
	static int lastId;
	public int Id;
	public DateTime Date;
	public string Message;
	public bool UseSound;

	public ISN_LocalNotification(DateTime time, string message, bool useSound)
	{
		Id = ++lastId; Date = time; Message = message; UseSound = useSound;
	}

	public void Schedule() { ISN_LocalNotificationsController.Instance.ScheduleNotification(this); }
}

public class ISN_LocalNotificationsController : SA.Common.Pattern.Singleton<ISN_LocalNotificationsController>
{
	public static event Action<Result> OnNotificationScheduleResult;
	public readonly Dictionary<int, ISN_LocalNotification> pending = new Dictionary<int, ISN_LocalNotification>();

	static ISN_LocalNotificationsController()
	{
		// A reset engine is a new process for the plug-in: no listeners.
		Host.Cleared += () => { OnNotificationScheduleResult = null; };
	}

	public void ScheduleNotification(ISN_LocalNotification notification)
	{
		pending[notification.Id] = notification;
		Debug.Log("Notification #" + notification.Id + " scheduled at " + notification.Date + ": " + notification.Message);
		if (OnNotificationScheduleResult != null) OnNotificationScheduleResult(new Result());
	}

	public void CancelLocalNotificationById(int id)
	{
		pending.Remove(id);
		Debug.Log("Notification #" + id + " cancelled");
	}

	public void CancelAllLocalNotifications()
	{
		pending.Clear();
		Debug.Log("All notifications cancelled");
	}
}
