/*
 * Stores and reads the player's saved progress, currencies and settings through Unity's
 * PlayerPrefs, with one static get/set pair per value and no cached state in between. Per-item
 * values use keys built by joining a fixed prefix with a number and sometimes a type string. Int
 * reads return 0 for a missing key unless a default is passed, as for player speed and current
 * player. Unlock and rating flags are stored as the string "true", and a few items count as
 * unlocked without any stored flag.
 */
using UnityEngine;
using UnityEngine.UI;
public static class GameData {
	
	
	public static void SetPlayedTime(int mode ,int time)
	{
		// The key carries the mode number, so mode 2 is stored under "PlayedTimeOfMode2" and each
		// mode keeps its own value.
		PlayerPrefs.SetInt ("PlayedTimeOfMode" + mode, time);
	}
	public static int GetPlayedTime(int mode)
	{
		return PlayerPrefs.GetInt ("PlayedTimeOfMode" + mode);
	}
	public static void SetComeFrom(string _from)
	{
		PlayerPrefs.SetString ("ComeFrom", _from);
	}
	public static string GetComeFrom()
	{
		return PlayerPrefs.GetString ("ComeFrom");
	}
	/// <summary>
	/// Returns the stored watch count for an index and reward type, or 0 if none is stored yet; the
	/// key joins both, so index 1 with type "Coins" reads "WatchNTypeOf1Coins".
	/// </summary>
	public static int AlreadyWatchVideo(int ofIndex, string typeOfReward)
	{
		return PlayerPrefs.GetInt ("WatchNTypeOf" + ofIndex + typeOfReward);
	}
	
	
	/// <summary>
	/// Builds the same key as AlreadyWatchVideo, so the two must keep identical key formats or
	/// saved counts will no longer be found.
	/// </summary>
	public static void SetAlreadyWatchVideo(int ofIndex,int count, string typeOfReward)
	{
		PlayerPrefs.SetInt ("WatchNTypeOf"+ofIndex+typeOfReward, count);
	}
	public static int GetTotalPlayedCount() 
	{
		return PlayerPrefs.GetInt ("TotalPlayedCount");
	}
	public static void SetTotalPlayedCount (int val)
	{
		PlayerPrefs.SetInt ("TotalPlayedCount", val);
	}
	
	/// <summary>
	/// Level 3 counts as unlocked even with nothing stored; any other level needs the exact string
	/// "true" under a key such as "Is5UnLock", which UnLockLevel writes.
	/// </summary>
	public static bool IsLevelUnLock(int lvlNo)
	{
		if (PlayerPrefs.GetString ("Is" + lvlNo + "UnLock") == "true" ||lvlNo == 3) {
			return true; 
		}
		return false;
	}
	
	public static void SetTotalXp (int val)
	{
		PlayerPrefs.SetInt ("TotalXP", val);
		
	}
	
	public static int GetTotalXp()
	{
		return PlayerPrefs.GetInt ("TotalXP");	
	}
	public static void UnLockLevel (int lvlNo)
	{
		PlayerPrefs.SetString ("Is" + lvlNo + "UnLock", "true");
	}
	
	
	public static int GetStarted ()
	{
		return PlayerPrefs.GetInt ("IsStarted");
	}
	/// <summary>
	/// Grants 2 gems only while "IsStarted" is still 0 (never set), then sets it to 1, so later
	/// calls add nothing; the gems go into the same "Gems" key that GetTotalGems and SetGems use.
	/// </summary>
	public static void SetStarted ()
	{
		
		if(PlayerPrefs.GetInt ("IsStarted")==0)
		{
			PlayerPrefs.SetInt("Gems",PlayerPrefs.GetInt("Gems")+2);
		}
		PlayerPrefs.SetInt ("IsStarted", 1);
	}
	public static int GetMode ()
	{
		return PlayerPrefs.GetInt ("Mode");
	}
	public static void SetMode (int val)
	{
		PlayerPrefs.SetInt ("Mode", val);
	}
	
	
	public static int Level ()
	{
		return PlayerPrefs.GetInt ("Level");
	}
	public static void SetLevel (int val)
	{
		PlayerPrefs.SetInt ("Level", val);
	}
	
	public static int GetPlayerSpeed(int PlayerNo )
	{
		// A player with no saved speed reads as 6.
		return PlayerPrefs.GetInt ("Player"+PlayerNo+"Speed",6);
	}
	public static void SetPlayerSpeed(int PlayerNo,int speedvalue)
	{
		PlayerPrefs.SetInt ("Player" + PlayerNo + "Speed", speedvalue);
	}
	
	/// <summary>
	/// Player 1 is unlocked even without a stored flag; others need exactly "true", written by
	/// UnlockPlayer.
	/// </summary>
	public static bool IsPlayerUnlock(int no)
	{
		if (PlayerPrefs.GetString ("IsPlayerUnlock"+no) == "true"||no==1) {
			
			
			return true; 
		}
		return false;
	}
	public static void UnlockPlayer(int no)
	{
		PlayerPrefs.SetString ("IsPlayerUnlock"+no, "true");
	}
	public static int GetCurrentPlayerNo ()
	{
		// Defaults to 1 on a fresh install, which matches the player that IsPlayerUnlock treats as
		// unlocked.
		return PlayerPrefs.GetInt ("CurrentPlayer", 1);
	}
	public static void SetCurrentPlayerNo (int no)
	{
		PlayerPrefs.SetInt ("CurrentPlayer", no);
	}
	/// <summary>
	/// Setter and getter share this exact key spelling, so changing it in one place only would hide
	/// the saved best distance.
	/// </summary>
	public static void SetBestDistance (int val)
	{
		PlayerPrefs.SetInt ("BestDistacne", val);
	}
	public static int GetBestDistance()
	{
		return PlayerPrefs.GetInt ("BestDistacne");
	}
	public static int GetTotalGems ()
	{
		return PlayerPrefs.GetInt ("Gems");
	}
	public static int GetTotalDollar()
	{
		return PlayerPrefs.GetInt ("Dollar");
	}
	public static void SetDollar (int val)
	{
		PlayerPrefs.SetInt ("Dollar", val);
	}
	
	public static void SetGems (int val)
	{
		PlayerPrefs.SetInt("Gems",val);
	}
	
	public static void SetCoins (int val)
	{
		PlayerPrefs.SetInt ("Coins",val);
	}
	public static int GetCoins()
	{
		return PlayerPrefs.GetInt ("Coins");
	}
	/// <summary>
	/// Only the exact string "true" counts; a missing key or any other value given to SetIsRated
	/// reads as not rated.
	/// </summary>
	public static bool isRated()
	{
		if (PlayerPrefs.GetString("IsRated") == "true") {
			return true;
		}
		return false;
	}
	public static void SetIsRated(string val)
	{
		PlayerPrefs.SetString ("IsRated",val);
	}
	
	
}
