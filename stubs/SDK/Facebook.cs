// Stand-in for the Facebook plugin (SPFacebook): init and login succeed on a later frame, a
// second Init does nothing; posts and invites are logged as [facebook]; the user's picture is a
// blank texture, there only in the sizes asked for.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FB_Result
{
	public string Error;
}

public enum FB_ProfileImageSize
{
	square,
	large
}

public class FB_UserInfo
{
	HashSet<FB_ProfileImageSize> loaded = new HashSet<FB_ProfileImageSize> ();

	public void LoadProfileImage (FB_ProfileImageSize size)
	{
		loaded.Add (size);
	}

	public Texture2D GetProfileImage (FB_ProfileImageSize size)
	{
		return loaded.Contains (size) ? new Texture2D (50, 50) : null;
	}
}

public class FB_AppRequestResult
{
	public bool IsSucceeded;
	public string ReuqestId;
	public List<string> Recipients = new List<string> ();
}

public class SPFacebook
{
	public static Action OnInitCompleteAction;
	public static Action<bool> OnFocusChangedAction;
	public static Action<FB_Result> OnAuthCompleteAction;
	public static Action<FB_Result> OnUserDataRequestCompleteAction;
	public static Action<FB_Result> OnFriendsDataRequestCompleteAction;
	public static Action<FB_AppRequestResult> OnAppRequestCompleteAction;

	bool initStarted;

	public bool IsInited { get; private set; }

	public bool IsLoggedIn { get; private set; }

	public FB_UserInfo userInfo { get; private set; }

	public List<FB_UserInfo> friendsList { get; private set; } = new List<FB_UserInfo> ();

	public void Init ()
	{
		if (initStarted) {
			return;
		}
		initStarted = true;
		EngineHost.Later (() => {
			IsInited = true;
			OnInitCompleteAction?.Invoke ();
		});
	}

	public void Login ()
	{
		EngineHost.Print ("facebook", "login");
		EngineHost.Later (() => {
			IsLoggedIn = true;
			OnAuthCompleteAction?.Invoke (new FB_Result ());
		});
	}

	public void Logout ()
	{
		IsLoggedIn = false;
		EngineHost.Print ("facebook", "logout");
	}

	public void LoadUserData ()
	{
		EngineHost.Later (() => {
			userInfo = new FB_UserInfo ();
			EngineHost.Print ("facebook", "user data loaded");
			OnUserDataRequestCompleteAction?.Invoke (new FB_Result ());
		});
	}

	/// <summary>
	/// The limit is ignored and friendsList stays empty, whereas the plugin fills it with the
	/// friends it loads.
	/// </summary>
	public void LoadFrientdsInfo (int limit)
	{
		EngineHost.Later (() => OnFriendsDataRequestCompleteAction?.Invoke (new FB_Result ()));
	}

	public void SendInvite (string title, string message, string data, string[] to)
	{
		EngineHost.Print ("facebook", "invite: " + title + " - " + message);
		EngineHost.Later (() => OnAppRequestCompleteAction?.Invoke (new FB_AppRequestResult { IsSucceeded = true, ReuqestId = "1" }));
	}

	public void FeedShare (string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string actionName, string actionLink, string reference)
	{
		EngineHost.Print ("facebook", "feed post: " + linkName + " " + link + " " + linkCaption + " " + linkDescription + " " + picture);
	}
}
