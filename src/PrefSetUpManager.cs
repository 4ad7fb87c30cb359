/*
 * Seeds PlayerPrefs with starting values the first time the game runs, detected by FirstTime being
 * absent or not above zero. Awake sets the level, lives, zeroed counters and sound settings. It
 * writes most timer keys as the current time, so those countdowns are already due. The times are
 * stored with DateTime.ToString, and SubTimer reads them back with Convert.ToDateTime, so both
 * depend on the same culture format.
 */
using System;
using UnityEngine;

public class PrefSetUpManager : MonoBehaviour
{
	#region Unity lifecycle

	private DateTime nextTime;

	void Awake ()
	{
		// Because FirstTime is set to 1 here, later launches skip the whole block.
		if (PlayerPrefs.GetInt ("FirstTime") <= 0) {
			PlayerPrefs.SetInt ("FirstTime", 1);
			PlayerPrefs.SetInt ("Level", 1);

			// One timestamp is reused, so all these keys hold the same moment.
			nextTime = DateTime.Now;
			PlayerPrefs.SetString ("videoDiamondTime", nextTime.ToString ());
			PlayerPrefs.SetString ("videoMovesTime", nextTime.ToString ());
			PlayerPrefs.SetInt ("CurrentLive", 5);
			PlayerPrefs.SetInt ("DiamondVideo", 1);
			PlayerPrefs.SetInt ("videoMoves", 1);
			PlayerPrefs.SetString ("RateTime", nextTime.ToString ());
			PlayerPrefs.SetString ("CurrentLiveTime", nextTime.ToString ());

			PlayerPrefs.SetString ("FreeLootNextTime", nextTime.ToString ());
			PlayerPrefs.SetString ("DailyReward", nextTime.ToString ());
			PlayerPrefs.SetString ("TrainingNextTime", nextTime.ToString ());
			PlayerPrefs.SetString ("FreePowerNextTime", nextTime.ToString ());
			PlayerPrefs.SetString ("FreeCoinsNextTime", nextTime.ToString ());
			PlayerPrefs.SetString ("FreeGemsNextTime", nextTime.ToString ());
			PlayerPrefs.SetString ("DailyChallengeNextTime", nextTime.ToString ());
			PlayerPrefs.SetString ("VipSessionEnd", nextTime.ToString ());
			PlayerPrefs.SetString ("CarSessionEnd", nextTime.ToString ());

			DateTime current;
			TimeSpan timeToGo;


			// Bonus and session timers are staggered from now: Bonus1 is due at once, CarSession
			// after 8 h, Bonus2 after 24 h, VipSession after 38 h, Bonus3 after 48 h and Bonus4
			// after 72 h.
			timeToGo = new TimeSpan (0, 0, 0);
			current = DateTime.Now + timeToGo;
			PlayerPrefs.SetString ("Bonus1NextTime", current.ToString ());

			timeToGo = new TimeSpan (24, 0, 0);
			current = DateTime.Now + timeToGo;
			PlayerPrefs.SetString ("Bonus2NextTime", current.ToString ());

			timeToGo = new TimeSpan (38, 0, 0);
			current = DateTime.Now + timeToGo;
			PlayerPrefs.SetString ("VipSession", current.ToString ());

			timeToGo = new TimeSpan (8, 0, 0);
			current = DateTime.Now + timeToGo;
			PlayerPrefs.SetString ("CarSession", current.ToString ());

			timeToGo = new TimeSpan (48, 0, 0);
			current = DateTime.Now + timeToGo;
			PlayerPrefs.SetString ("Bonus3NextTime", current.ToString ());

			timeToGo = new TimeSpan (72, 0, 0);
			current = DateTime.Now + timeToGo;
			PlayerPrefs.SetString ("Bonus4NextTime", current.ToString ());

			PlayerPrefs.SetInt ("CurrentLives", 4);

			PlayerPrefs.SetInt ("NoOfFreeLoot", 0);
			PlayerPrefs.SetInt ("NoOfDailyLoot", 0);
			PlayerPrefs.SetInt ("NoOfTraining", 0);

			PlayerPrefs.SetInt ("FreeRewardCoins", 0);
			PlayerPrefs.SetInt ("FreeRewardPower", 0);
			PlayerPrefs.SetInt ("FreeRewardGems", 0);

			PlayerPrefs.SetInt ("DailyChallenge", 0);

			PlayerPrefs.SetString ("Sound", "On");
			PlayerPrefs.SetString ("Music", "On");

		}

	}

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	#endregion
}
