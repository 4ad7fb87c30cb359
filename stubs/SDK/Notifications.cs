// Stand-in for the notification, toast and push plugins (UM_NotificationController,
// AndroidNotificationManager, GoogleCloudMessageService, OneSignal): each logs what the phone
// would show, with its delay, as [notification] or [toast].
using System;
using UnityEngine;

public class UM_NotificationController
{
	int lastId;

	public int ScheduleLocalNotification (string title, string message, int seconds)
	{
		lastId++;
		EngineHost.Print ("notification", "#" + lastId + " in " + seconds + " s: " + title + ": " + message);
		return lastId;
	}

	public void CancelLocalNotification (int id)
	{
		EngineHost.Print ("notification", "cancelled #" + id);
	}

	public void CancelAllLocalNotifications ()
	{
		EngineHost.Print ("notification", "all cancelled");
	}

	public void ShowNotificationPoup (string title, string message)
	{
		EngineHost.Print ("notification", title + ": " + message);
	}
}

public class AndroidNotificationManager
{
	public void ShowToastNotification (string message)
	{
		EngineHost.Print ("toast", message);
	}
}

public class GoogleCloudMessageService
{
	public void Init ()
	{
		EngineHost.Print ("notification", "cloud messages registered");
	}
}

public class OSNotificationOpenedResult
{
}

public class OneSignal
{
	public enum OSInFocusDisplayOption
	{
		Notification
	}

	public delegate void NotificationOpened (OSNotificationOpenedResult result);

	public static OSInFocusDisplayOption inFocusDisplayType;

	string appId;

	public static OneSignal StartInit (string appId)
	{
		return new OneSignal { appId = appId };
	}

	/// <summary>
	/// The handler is dropped here, so it never runs; the OneSignal SDK calls it when the player
	/// opens a notification.
	/// </summary>
	public OneSignal HandleNotificationOpened (NotificationOpened handler)
	{
		return this;
	}

	public void EndInit ()
	{
		EngineHost.Print ("notification", "push started: " + appId);
	}
}
