/*
 * Plays the menus of a fresh install through Play's helpers, then checks saved prefs, the printed
 * scene, url and ad lines, and the texts, flags and positions of menu objects. Page tweens are
 * checked by waiting about a second after a call and then reading localPosition. A value of 0
 * marks a page that has moved in, and 1526 or 1500 marks one that has been sent back.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
	/// <summary>Start, sign-in page, menu pages, modes, cars, free coins, popups, sound, daily reward.</summary>
	public class GameTests
	{
		/// <summary>
		/// Five seconds into a first run, Sound and Music are set to On and DailyReward holds a
		/// timestamp. The SignInPage scene has also loaded.
		/// </summary>
		[Fact]
		public void FirstStartSetsPrefsAndOpensTheSignInPage ()
		{
			Start ();
			string output = Do ("wait 5");
			Assert.Equal ("On", PlayerPrefs.GetString ("Sound"));
			Assert.Equal ("On", PlayerPrefs.GetString ("Music"));
			Assert.NotEqual ("", PlayerPrefs.GetString ("DailyReward"));
			Assert.Contains ("[scene] SignInPage", output);
		}

		/// <summary>
		/// Restart keeps the prefs that Start wiped, so the saved 250-coin sign-in credit is what
		/// sends the second run straight to the Menu scene.
		/// </summary>
		[Fact]
		public void ANextStartGoesToTheMenuOnceTheSignInCreditWasGiven ()
		{
			Start ();
			Do ("wait 5", "call SignInPage.onSigIn", "wait 3");
			Restart ();
			Assert.Contains ("[scene] Menu", Do ("wait 5"));
			Assert.Equal (250, Coins);
		}

		/// <summary>
		/// A Google sign-in after onSigIn gives exactly 250 coins and opens the Menu.
		/// </summary>
		[Fact]
		public void GoogleSignInOnTheSignInPageGivesCoinsOnceAndOpensTheMenu ()
		{
			Start ();
			string output = Do ("wait 5", "call SignInPage.onSigIn", "wait 1", "call Menu.SignInGoogle", "wait 1");
			Assert.Equal (250, Coins);
			Assert.Contains ("[scene] Menu", output);
		}

		/// <summary>
		/// The store link is printed at once, but coins are still 0 at 1.5 s. By 2.5 s the 50000
		/// coins and the Menu have arrived, so the grant waits about two seconds.
		/// </summary>
		[Fact]
		public void RatingOnTheSignInPageOpensTheStoreAndGivesCoinsAfterTwoSeconds ()
		{
			Start ();
			string output = Do ("wait 5", "call SignInPage.OnRate", "wait 1.5");
			Assert.Contains ("[url] market://details?id=", output);
			Assert.Equal (0, Coins);
			Assert.Contains ("[scene] Menu", Do ("wait 1"));
			Assert.Equal (50000, Coins);
		}

		/// <summary>
		/// Opening Shop over Settings and pressing Back once returns only the shop (x 1526) and
		/// leaves Settings at y 0. A second Back sends Settings to 1526 and brings the bottom menu
		/// back to 0.
		/// </summary>
		[Fact]
		public void MenuPagesTweenInAndBackAndTheBackKeyTogglesTheExitPage ()
		{
			ToMenu ();
			Do ("call Menu.OnSettingClick", "wait 1");
			Assert.Equal (0, Menu.instance.settingPage.transform.localPosition.y);
			Do ("call Menu.OnShop", "wait 1", "call Menu.HandleBackEvent", "wait 1");
			Assert.Equal (0, Menu.instance.settingPage.transform.localPosition.y);
			Assert.Equal (1526, Menu.instance.shopPage.transform.localPosition.x);
			Do ("call Menu.HandleBackEvent", "wait 1");
			Assert.Equal (1526, Menu.instance.settingPage.transform.localPosition.y);
			Assert.Equal (0, Menu.instance.bottom_Menu.transform.localPosition.y);
			// Escape opens the exit page and a second Escape closes it. OnQuite then reaches
			// Application.Quit, which the stub records in EngineHost.Quitted.
			Do ("key escape", "wait 0.1");
			Assert.True (Menu.instance.exitPage.activeSelf);
			Do ("key escape", "wait 0.1");
			Assert.False (Menu.instance.exitPage.activeSelf);
			Do ("call Menu.OnQuite");
			Assert.True (EngineHost.Quitted);
		}

		/// <summary>
		/// Mode 1 starts locked, with 0 minutes played and five videos needed.
		/// </summary>
		[Fact]
		public void AnOpenModeGoesToCarSelectionAndALockedOneOpensAfterVideos ()
		{
			ToMenu ();
			Do ("call Menu.OnNextAtMenu", "wait 1");
			LevelButton mode1 = GameObject.Find ("Mode1").GetComponent<LevelButton> ();
			Assert.Equal ("TOTAL TIME 0MIN", mode1.msgTxt.text);
			Assert.Equal ("5X", mode1.watchCountTxt.text);
			Assert.True (mode1.lockObj.activeSelf);
			// Splitting on the ad line gives one more piece than it has matches, so "Length - 1"
			// counts the videos. Level 1 unlocks only once all five have played within the 12 s
			// wait.
			Assert.Equal (5, Do ("click Mode1", "wait 12").Split ("Unity Ads video shown").Length - 1);
			Assert.True (GameData.IsLevelUnLock (1));
			Assert.False (mode1.lockObj.activeSelf);
			// Mode 3 is already open, so clicking it sets the mode and tweens the car-selection
			// bar to x 0.
			Do ("click Mode3", "wait 1");
			Assert.Equal (3, GameData.GetMode ());
			Assert.Equal (0, Menu.instance.letBar_PS.transform.localPosition.x);
		}

		/// <summary>
		/// Car 2 costs exactly 18000, so buying it leaves 0 coins and unlocks it. Car 3, tried with
		/// 0 coins, fails with the OOPS popup.
		/// </summary>
		[Fact]
		public void BuyingACarTakesItsPriceAndUnlocksIt ()
		{
			ToMenu ();
			GameData.SetCoins (18000);
			Do ("call Menu.OnNextPlayer");
			Assert.Equal ("18,000", Menu.instance.priceText.text);
			Assert.Equal (0.77f, Menu.instance.maxSpeed_IMG.fillAmount);
			Assert.True (Menu.instance.lockPlayerButton.activeSelf);
			Do ("call Menu.OnBuyCarWithCoins");
			Assert.Equal (0, Coins);
			Assert.True (GameData.IsPlayerUnlock (2));
			Assert.True (Menu.instance.unlockPlayerButtons.activeSelf);
			Do ("call Menu.OnNextPlayer", "call Menu.OnBuyCarWithCoins");
			Assert.False (GameData.IsPlayerUnlock (3));
			Assert.Equal ("OOPS!", PopUpManager.instance.titleTxt.text);
			GameData.SetCoins (650000);
			// Fifteen more steps from car 3 reach car 18 (3 + 15). Its 650000 price is shown
			// grouped as "6,50,000", and buying it with exactly that leaves 0.
			Do (Enumerable.Repeat ("call Menu.OnNextPlayer", 15).ToArray ());
			Assert.Equal ("6,50,000", Menu.instance.priceText.text);
			Do ("call Menu.OnBuyCarWithCoins");
			Assert.True (GameData.IsPlayerUnlock (18));
			Assert.Equal (0, Coins);
		}

		/// <summary>
		/// Car 2 needs three Unity Ads videos within 8 s. Play then shows the loading page, keeps
		/// car 2 as current and loads HighwaySunny about five seconds later.
		/// </summary>
		[Fact]
		public void CarVideosUnlockTheCarAndPlayLoadsAHighway ()
		{
			ToMenu ();
			Assert.Equal (3, Do ("call Menu.OnNextPlayer", "call Menu.OnWatchToUnlockPlayer", "wait 8").Split ("Unity Ads video shown").Length - 1);
			Assert.True (GameData.IsPlayerUnlock (2));
			Do ("call Menu.OnNextAt_PS", "wait 0.5");
			Assert.True (Menu.instance.loadingPage.activeSelf);
			Assert.Equal (2, GameData.GetCurrentPlayerNo ());
			Assert.Contains ("[scene] HighwaySunny", Do ("wait 5"));
		}

		/// <summary>
		/// The first video gives 500 coins and offers 1000 more. Accepting it brings the total to
		/// 500 + 1000 = 1500.
		/// </summary>
		[Fact]
		public void FreeCoinsByVideoThenTheOfferDoubles ()
		{
			ToMenu ();
			Do ("call Menu.OnWatchToGetCoins", "wait 0.1");
			Assert.Equal (500, Coins);
			Assert.Equal ("Watch Again to Get Double Coins 1000", PopUpManager.instance.destBTxt.text);
			Do ("click yesBtn", "wait 2");
			Assert.Equal (1500, Coins);
		}

		/// <summary>
		/// The popup is shown by scaling it to 1 and hidden by scaling it to 0. Closing it with ok
		/// also hides the big house ad that init "0" put up.
		/// </summary>
		[Fact]
		public void APopupShowsItsMessageAndClosingHidesItAndTheHouseAds ()
		{
			ToMenu (Online ("0"));
			Assert.True (ZalviLinHandler.instance.bigAd.activeSelf);
			PopUpManager.instance.SetMessage (PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.noAdsPurchased);
			Do ("wait 0.5");
			Assert.Equal ("Successfully purchased No Ads", PopUpManager.instance.destMTxt.text);
			Assert.True (PopUpManager.instance.okGroup.activeSelf);
			Assert.False (PopUpManager.instance.yesNoGroup.activeSelf);
			Assert.Equal (1, PopUpManager.instance.transform.localScale.x);
			Do ("click okBtn", "wait 0.5");
			Assert.Equal (0, PopUpManager.instance.transform.localScale.x);
			Assert.False (ZalviLinHandler.instance.bigAd.activeSelf);
		}

		/// <summary>
		/// Each switch saves Off and swaps the icon, and muting music sets the background source's
		/// volume to 0. Switching music back restores volume 1 and the on sprite.
		/// </summary>
		[Fact]
		public void MusicAndSoundSwitchesAreSavedAndSwapTheirIcons ()
		{
			ToMenu ();
			MusicOnOff music = Object.FindObjectsOfType<MusicOnOff> () [0];
			Do ("call MusicOnOff.SwitchMusic", "call SoundOnOff.SwitchSound");
			Assert.Equal ("Off", PlayerPrefs.GetString ("Music"));
			Assert.Equal ("Off", PlayerPrefs.GetString ("Sound"));
			Assert.Equal (0, Menu.instance.audioSourceBg.volume);
			Assert.Same (music.OffTexture, music.GetComponent<UnityEngine.UI.Image> ().sprite);
			Do ("call MusicOnOff.SwitchMusic");
			Assert.Equal (1, Menu.instance.audioSourceBg.volume);
			Assert.Same (music.onTexture, music.GetComponent<UnityEngine.UI.Image> ().sprite);
		}

		/// <summary>
		/// Two seconds into the menu, the daily reward page sits at x 0 with 30 day slots. Claiming
		/// day 1 gives 100 coins, moves the day to 2 and hides the page at x 1500.
		/// </summary>
		[Fact]
		public void TheDailyRewardIsShownWhenDueAndItsClaimGivesTheDayAndRestartsTheTimer ()
		{
			ToMenu ();
			Do ("wait 2");
			Assert.Equal (0, GameObject.Find ("DailyReward").transform.localPosition.x);
			Assert.Equal (30, Object.FindObjectsOfType<DailyRewardSP> ().Length);
			string output = Do ("call DailyReward.OnClaimReward", "wait 6");
			Assert.Equal (100, Coins);
			Assert.Equal (2, DailyReward.GetDay ());
			// The next claim time is pushed past 23 hours ahead, and a reminder is scheduled 86400
			// s (24 h) later.
			Assert.True (System.Convert.ToDateTime (PlayerPrefs.GetString ("DailyReward")) > System.DateTime.Now.AddHours (23));
			Assert.Contains ("in 86400 s: Game: Today Reward is available", output);
			Assert.Equal (1500, GameObject.Find ("DailyReward").transform.localPosition.x);
		}
	}
}
