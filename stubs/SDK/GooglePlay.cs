// Stand-in for the Google Play games plugin: sign-in succeeds on a later frame; submitted scores
// and unlocked achievements are kept in memory, and the leaderboard shows the best score. What
// the phone would show is logged as [games] or [popup].
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayConnectionResult
{
	public bool IsSuccess;
	public int code;
}

public class GooglePlayConnection
{
	public static Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
	static bool connected;

	public static bool CheckState ()
	{
		return connected;
	}

	public void Connect ()
	{
		EngineHost.Print ("games", "sign-in");
		EngineHost.Later (() => {
			connected = true;
			ActionConnectionResultReceived?.Invoke (new GooglePlayConnectionResult { IsSuccess = true });
		});
	}

	public void Disconnect ()
	{
		connected = false;
		EngineHost.Print ("games", "signed out");
	}
}

public class GooglePlayResult
{
	public bool IsSucceeded;
	public string Message = string.Empty;
}

public enum GPBoardTimeSpan
{
	ALL_TIME
}

public enum GPCollectionType
{
	FRIENDS
}

public class GPScore
{
	public long LongScore;
}

public class GPLeaderBoard
{
	internal GPScore best = new GPScore ();

	/// <summary>
	/// Span and collection are ignored, and the one score object holds the best score ever
	/// submitted, whereas Google Play keeps a player's score per time span and collection.
	/// </summary>
	public GPScore GetCurrentPlayerScore (GPBoardTimeSpan span, GPCollectionType collection)
	{
		return best;
	}
}

public class GPAchievement
{
	public string Id, Name, Description;
	public int Type, State, CurrentSteps, TotalSteps;
}

public class GooglePlayManager
{
	public static Action<GooglePlayResult> ActionLeaderboardsLoaded;
	public static Action<GooglePlayResult> ActionAchievementsLoaded;

	public List<GPAchievement> Achievements = new List<GPAchievement> ();
	Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard> ();

	public void ShowAchievementsUI ()
	{
		EngineHost.Print ("games", "achievements: " + string.Join (", ", Achievements.ConvertAll (a => a.Id)));
	}

	public void ShowLeaderBoardsUI ()
	{
		EngineHost.Print ("games", "leaderboards");
		EngineHost.Later (() => ActionLeaderboardsLoaded?.Invoke (new GooglePlayResult { IsSucceeded = true }));
	}

	public void UnlockAchievementById (string id)
	{
		if (!Achievements.Exists (a => a.Id == id)) {
			Achievements.Add (new GPAchievement { Id = id, Name = id });
			EngineHost.Print ("games", "achievement unlocked: " + id);
		}
	}

	public void ResetAllAchievements ()
	{
		Achievements.Clear ();
	}

	public void SubmitScoreById (string leaderboardId, long score, string tag)
	{
		GPLeaderBoard board = GetLeaderBoard (leaderboardId) ?? (boards [leaderboardId] = new GPLeaderBoard ());
		board.best.LongScore = Math.Max (board.best.LongScore, score);
		EngineHost.Print ("games", "score submitted to " + leaderboardId + ": " + score);
	}

	public GPLeaderBoard GetLeaderBoard (string leaderboardId)
	{
		GPLeaderBoard board;
		return boards.TryGetValue (leaderboardId, out board) ? board : null;
	}
}

public enum AN_PlusBtnSize
{
	SIZE_STANDARD
}

public enum AN_PlusBtnAnnotation
{
	ANNOTATION_BUBBLE
}

public class AN_PlusButton
{
	string url;

	public AN_PlusButton (string url, AN_PlusBtnSize size, AN_PlusBtnAnnotation annotation)
	{
		this.url = url;
	}

	public void SetGravity (TextAnchor gravity)
	{
	}

	public void SetPosition (int x, int y)
	{
	}

	public void Show ()
	{
		EngineHost.Print ("games", "+1 button shown: " + url);
	}

	public void Hide ()
	{
	}
}

public enum AndroidDialogTheme
{
	ThemeDeviceDefaultDark
}

public static class AN_PoupsProxy
{
	public static void showMessage (string title, string message, AndroidDialogTheme theme)
	{
		EngineHost.Print ("popup", title + ": " + message);
	}
}
