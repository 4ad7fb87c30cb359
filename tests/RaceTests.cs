/*
 * Drives a race to its end by setting the player handler's distance, near-miss and high-speed
 * values and then calling the crash handler. It checks the result texts, coins, saved play time
 * and best distance, and the buttons that follow. ToRace and Crash are the shared steps, and the
 * final 60 s wait in ToRace is the play time that a crash adds to mode 3.
 */
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
	/// <summary>The race's result, what follows it, and the pause page.</summary>
	public class RaceTests
	{
		/// <summary>
		/// SetMode(3) must come before OnNextAt_PS so the race starts in mode 3. The closing 60 s
		/// wait is what the first test reads back as 59 to 61 seconds played.
		/// </summary>
		static void ToRace ()
		{
			ToMenu ();
			GameData.SetMode (3);
			Do ("wait 30", "call Menu.OnNextAt_PS", "wait 5", "wait 60");
		}

		/// <summary>
		/// Distance 12.7, 7 near misses and 4.5 high-speed give three distinct earnings. The three
		/// seconds of waiting let the result page tween in.
		/// </summary>
		static string Crash ()
		{
			return Do ("set HR_PlayerHandler.distance 12.7", "set HR_PlayerHandler.nearMisses 7", "set HR_PlayerHandler.highSpeedTotal 4.5", "call GameManager.OnCrashed", "wait 3");
		}

		/// <summary>
		/// The three earnings +25, +21 and +13 add up to 59, and starting from 0 coins that is the
		/// whole balance. The best distance 12.7 is saved and submitted as 12.
		/// </summary>
		[Fact]
		public void ACrashShowsTheEarningsAddsThePlayTimeAndSubmitsTheBestDistance ()
		{
			ToRace ();
			GameData.SetCoins (0);
			string output = Crash ();
			Assert.Equal ("12.70", GameManager.instance.distanceTxt.text);
			Assert.Equal ("+25", GameManager.instance.distanceCostTxt.text);
			Assert.Equal ("+21", GameManager.instance.nearOverCostTxt.text);
			Assert.Equal ("+13", GameManager.instance.highSpeedCostTxt.text);
			Assert.Equal ("59", GameManager.instance.totalTxt.text);
			Assert.True (GameManager.instance.totalTxt.gameObject.activeSelf);
			Assert.Equal (59, Coins);
			Assert.InRange (GameData.GetPlayedTime (3), 59, 61);
			Assert.Equal (12, GameData.GetBestDistance ());
			Assert.Contains ("[games] score submitted to YOUR_LEADERBOARD_ID: 12", output);
			Assert.Contains ("[games] achievement unlocked: YOUR_ACHIEVEMENT_ID_4", output);
			Assert.Equal (0, GameManager.instance.gameOverPanel.transform.localPosition.x);
		}

		/// <summary>
		/// With 300 s already played in mode 3, a crash unlocks mode 2 and prints a toast. After a
		/// reload and a second crash no toast appears, so the unlock is announced only once.
		/// </summary>
		[Fact]
		public void PlayTimeUnlocksTheNextModeOnce ()
		{
			ToRace ();
			GameData.SetPlayedTime (3, 300);
			Assert.Contains ("[toast] Successfully Unlock Race Mode", Crash ());
			Assert.True (GameData.IsLevelUnLock (2));
			Do ("call GameManager.ReloadGameByPause", "wait 5", "wait 10");
			Assert.DoesNotContain ("Successfully Unlock", Crash ());
		}

		/// <summary>
		/// The car-selection button sends the result panel to x -2058 and scales the double-earning
		/// page to 1. The video doubles the 59 earned to 118, then the Menu loads with the
		/// car-selection bar at x 0.
		/// </summary>
		[Fact]
		public void AfterTheRaceTheBonusPageLeadsToCarSelectionAndTheVideoDoublesTheEarning ()
		{
			ToRace ();
			GameData.SetCoins (0);
			Crash ();
			Do ("call GameManager.OnCarSelection", "wait 1");
			Assert.Equal (1, GameManager.instance.doubleEarningPae.transform.localScale.x);
			Assert.Equal (-2058, GameManager.instance.gameOverPanel.transform.localPosition.x);
			string output = Do ("call GameManager.OnWatchToDoubleEarning", "wait 1");
			Assert.Equal (118, Coins);
			Assert.True (GameManager.instance.loadingpage.activeSelf);
			Assert.Contains ("[scene] Menu", Do ("wait 5"));
			Assert.Equal (0, Menu.instance.letBar_PS.transform.localPosition.x);
		}

		/// <summary>
		/// Retry and Home both pass through OnNext_DoublePrice before their scene loads.
		/// </summary>
		[Fact]
		public void RetryReloadsTheRaceAndHomeGoesToTheMenu ()
		{
			ToRace ();
			Crash ();
			Assert.Contains ("[scene] HighwaySunny", Do ("call GameManager.OnRetryAtCom", "wait 1", "call GameManager.OnNext_DoublePrice", "wait 5"));
			Crash ();
			Assert.Contains ("[scene] Menu", Do ("call GameManager.OnHomeAtCom", "wait 1", "call GameManager.OnNext_DoublePrice", "wait 5"));
		}

		/// <summary>
		/// Pausing shows the AdMob banner and resuming hides it. After Home the pause page stays
		/// active until the Menu scene loads.
		/// </summary>
		[Fact]
		public void PauseShowsTheBannerThenResumesRestartsOrGoesHome ()
		{
			ToRace ();
			Assert.Contains ("[ad] AdMob banner shown", Do ("call GameManager.ShowPausePage"));
			Assert.Contains ("[ad] AdMob banner hidden", Do ("call GameManager.HidePausePage"));
			Assert.Contains ("[scene] HighwaySunny", Do ("call GameManager.ReloadGameByPause", "wait 5"));
			Do ("call GameManager.OnHomeByPause");
			Assert.True (GameManager.instance.pausePage.activeSelf);
			Assert.Contains ("[scene] Menu", Do ("wait 5"));
		}
	}
}
