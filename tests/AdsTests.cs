/*
 * Checks the ad layer end to end by starting a fresh install through Play, running commands and
 * searching the printed "[ad]", "[url]" and "[toast]" lines. A test can point WWW_ROOT at a folder
 * built by Online, whose config carries a chosen init value. Readiness flags such as
 * Advertisement.notReady are set through ToMenu's callback before the first frame, and Coins reads
 * the saved prefs.
 */
using System;
using System.Linq;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Tests.Play;

namespace Tests
{
	/// <summary>The ads config, ads at places, reward videos, house ads and more games.</summary>
	public class AdsTests
	{
		/// <summary>
		/// Without Online, WWW_ROOT names an offline folder that Play never fills, so the fetch
		/// fails and the shipped config starts Unity Ads and an AdMob banner. Init "1" starts
		/// Heyzap instead.
		/// </summary>
		[Fact]
		public void TheShippedConfigOrAFetchedOneStartsTheNetworksItNames ()
		{
			string output = Start () + Do ("wait 2");
			Assert.Contains ("[ad] Unity Ads started", output);
			Assert.Contains ("[ad] AdMob banner made", output);
			Assert.DoesNotContain ("Heyzap started", output);
			output = Start (Online ("1")) + Do ("wait 2");
			Assert.Contains ("[ad] Heyzap started", output);
			Assert.DoesNotContain ("Unity Ads started", output);
			// Replacing the whole fetched config with a bare tag must still start the AdMob banner
			// and print no error.
			output = Start (Online ("0", config => "<GameName>")) + Do ("wait 2");
			Assert.Contains ("[ad] AdMob banner made", output);
			Assert.DoesNotContain ("[error]", output);
		}

		/// <summary>
		/// After 30 s, levelcom shows an AdMob interstitial, and a second call straight away prints
		/// nothing, which shows the time gap. The shop place still shows one at once, and levelpas
		/// gets a Unity Ads video after another 30 s.
		/// </summary>
		[Fact]
		public void EachPlaceShowsWhatTheConfigNamesWithItsTimeGap ()
		{
			ToMenu ();
			Do ("wait 30");
			Assert.Contains ("[ad] AdMob interstitial shown", Do ("call JAdController.ShowAd levelcom"));
			Assert.DoesNotContain ("[ad]", Do ("call JAdController.ShowAd levelcom"));
			Assert.Contains ("[ad] AdMob interstitial shown", Do ("call Menu.OnShop", "wait 1"));
			Assert.Contains ("[ad] Unity Ads video shown", Do ("wait 30", "call JAdController.ShowAd levelpas"));
		}

		[Fact]
		public void NoAdsOrInitMinusOneSkipsEveryAd ()
		{
			// The NoAds pref silences the levelcom and direct ads even 60 s in. With init "-1",
			// the coin video is silent as well and grants nothing.
			ToMenu ();
			PlayerPrefs.SetInt ("NoAds", 1);
			Assert.DoesNotContain ("[ad]", Do ("wait 60", "call JAdController.ShowAd levelcom", "call JAllCalls.ShowDirectAds"));
			ToMenu (Online ("-1"));
			string output = Do ("wait 60", "call JAdController.ShowAd levelcom", "call JAllCalls.ShowDirectAds", "call Menu.OnWatchToGetCoins", "wait 1");
			Assert.DoesNotContain ("[ad]", output);
			Assert.Equal (0, Coins);
		}

		/// <summary>
		/// ToMenu runs notReady before the first frame, so the chosen networks are already unready
		/// when the menu asks for a reward video.
		/// </summary>
		static string Reward (string wwwRoot, Action notReady)
		{
			ToMenu (wwwRoot, notReady);
			return Do ("call Menu.OnWatchToGetCoins", "wait 1");
		}

		/// <summary>
		/// Each case turns off one more network, which traces the fallback order Unity Ads,
		/// AppLovin, AdMob. With all three off, a toast and an interstitial appear and no coins are
		/// given.
		/// </summary>
		[Fact]
		public void ARewardComesThroughTheFirstReadyNetwork ()
		{
			Assert.Contains ("[ad] Heyzap rewarded video shown", Reward (Online ("1"), null));
			Assert.Equal (500, Coins);
			Assert.Contains ("[ad] AppLovin rewarded video shown", Reward (null, () => Advertisement.notReady = true));
			Assert.Equal (500, Coins);
			Assert.Contains ("[ad] AdMob rewarded video shown", Reward (null, () => Advertisement.notReady = AppLovin.notReady = true));
			Assert.Equal (500, Coins);
			string output = Reward (null, () => Advertisement.notReady = AppLovin.notReady = GoogleMobileAd.notReady = true);
			Assert.Contains ("[toast] Rewarded Video Unavailable", output);
			Assert.Contains ("[ad] AdMob interstitial shown", output);
			Assert.Equal (0, Coins);
			// On Heyzap, an unready interstitial does not matter. An unready incentivized ad
			// starts Unity Ads and gives no coins, and the next request gets a Unity Ads video and
			// 500.
			Assert.Contains ("[ad] Heyzap rewarded video shown", Reward (Online ("1"), () => HZInterstitialAd.notReady = true));
			Assert.Equal (500, Coins);
			Assert.Contains ("[ad] Unity Ads started", Reward (Online ("1"), () => HZIncentivizedAd.notReady = true));
			Assert.Equal (0, Coins);
			Assert.Contains ("[ad] Unity Ads video shown", Do ("call Menu.OnWatchToGetCoins", "wait 1"));
			Assert.Equal (500, Coins);
		}

		[Fact]
		public void HouseAdsShowAndClosingTheBigAdOpensItsStorePageOnce ()
		{
			// With init "0", the big house ad shows. Closing it opens game1's store link, and a
			// second close prints nothing.
			ToMenu (Online ("0"));
			Do ("wait 2");
			Assert.True (ZalviLinHandler.instance.bigAd.activeSelf);
			Assert.Contains ("[url] market://details?id=com.example.game1", Do ("call ZalviLinHandler.OnCloseBigAd"));
			Assert.DoesNotContain ("[url]", Do ("call ZalviLinHandler.OnCloseBigAd"));
			Assert.False (ZalviLinHandler.instance.bigAd.activeSelf);
			Do ("call Menu.OnMoreGames");
			Assert.True (GameObject.Find ("MoreGames"));
			// The four more-games pictures are the ones Online wrote. Escape opens the exit page,
			// whose picture links to game3.
			Assert.Equal (4, JMoreGameList.instance.moreGameSprite.Length);
			Do ("key escape", "wait 0.1");
			Assert.True (ZalviLinHandler.instance.exitPage.activeSelf);
			Assert.Contains ("[url] market://details?id=com.example.game3", Do ("click ExitPicture"));
			// Raising noOfBigAd to 2 and adding a game4 bigAdToShow entry makes the fetched list
			// game1 then game4.
			ToMenu (Online ("0", config => config.Replace ("noOfBigAd=\"1\"", "noOfBigAd=\"2\"")
				.Replace ("<featureimage", "<bigAdToShow appName=\"Game Four\" shouldUse=\"1\" appId=\"game4\" comId=\"com.example.\" url=\"market://details?id=com.example.game4\" />\n<featureimage")));
			Assert.Equal (new[] { "game1", "game4" }, UnityEngine.Object.FindObjectsOfType<BigAd2017> () [0].fetchedList.Select (game => game.gameId));
		}

		/// <summary>
		/// Offline, there are no pictures, so More games falls back to the publisher search link
		/// and the big ad stays hidden.
		/// </summary>
		[Fact]
		public void WithNoPicturesMoreGamesOpensTheStore ()
		{
			ToMenu ();
			Assert.Contains ("[url] market://search?q=pub:YOUR_PUBLISHER_NAME", Do ("wait 3", "call Menu.OnMoreGames"));
			Assert.False (ZalviLinHandler.instance.bigAd.activeSelf);
		}
	}
}
