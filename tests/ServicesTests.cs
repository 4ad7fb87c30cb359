/*
 * Exercises the store, Google Play games, Facebook, channel subscription, free credit,
 * notifications, analytics and rating. It reads their printed "[billing]", "[games]",
 * "[facebook]", "[notification]" and "[analytics]" lines and the coins they grant. Paid calls the
 * consumed-purchase callback with a successful result for one SKU, as if the store had been paid.
 * The "focus off" and "focus on" commands bracket the time spent away in another app.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Play;

namespace Tests
{
	/// <summary>Purchases, Google Play games, Facebook, free credit, notifications, analytics, rate.</summary>
	public class ServicesTests
	{
		static void Paid (string sku)
		{
			AndroidInAppPurchaseManager.ActionProductConsumed (new BillingResult (true, new GooglePurchaseTemplate { SKU = sku }));
		}

		/// <summary>
		/// The first purchase request only connects to billing. The second reaches the store, which
		/// answers that coinspack1 (item 4) was not paid, so no coins or no-ads flag are granted.
		/// </summary>
		[Fact]
		public void TheStoreAnswersUnpaidAndGrantsNothing ()
		{
			ToMenu ();
			Assert.Contains ("[billing] connect", Do ("call Menu.OnPurchaseItem 4", "wait 0.1"));
			Assert.Contains ("[billing] purchase coinspack1: not paid", Do ("call Menu.OnPurchaseItem 4", "wait 0.1"));
			Assert.Equal (0, Coins);
			Assert.False (JAdController.IsNoAdsPurchased ());
		}

		/// <summary>
		/// Each paid SKU grants its own item: all levels (level 1 opens), all cars (car 18 opens),
		/// 15000 coins with a popup, and no ads.
		/// </summary>
		[Fact]
		public void APaidAnswerGrantsItsItemAndABoughtItemIsNotSoldAgain ()
		{
			ToMenu ();
			Do ("call Menu.OnPurchaseItem 1", "wait 0.1");
			Paid ("unlockalllevels");
			Paid ("unlockallcars");
			Paid ("coinspack1");
			Assert.True (GameData.IsLevelUnLock (1));
			Assert.True (GameData.IsPlayerUnlock (18));
			Assert.Equal (15000, Coins);
			Assert.Equal ("Successfully get coins", PopUpManager.instance.destMTxt.text);
			Paid ("noadspack");
			Assert.True (JAdController.IsNoAdsPurchased ());
			// Asking again for an item already bought only gives a toast. After a fresh Menu load,
			// the first two store buttons are disabled.
			Assert.Contains ("[toast] Already Purchased", Do ("call Menu.OnPurchaseItem 1"));
			Application.LoadLevel ("Menu");
			Do ("wait 0.1");
			Assert.False (GameObject.Find ("StoreItem1").GetComponent<Button> ().interactable);
			Assert.False (GameObject.Find ("StoreItem2").GetComponent<Button> ().interactable);
		}

		/// <summary>
		/// Signing in twice still gives only 250 coins and swaps the button to its sign-out sprite.
		/// A crash at 40.2 later shows on the leaderboard as 40.
		/// </summary>
		[Fact]
		public void GooglePlaySignInGivesCoinsOnceAndTheLeaderboardShowsTheBestDistance ()
		{
			ToMenu ();
			Do ("call Menu.SignInGoogle", "wait 0.1", "call Menu.SignInGoogle", "wait 0.1");
			Assert.Equal (250, Coins);
			Assert.Same (Menu.instance.signOutG, Menu.instance.signGImage.sprite);
			GameData.SetMode (3);
			Do ("call Menu.OnNextAt_PS", "wait 5", "set HR_PlayerHandler.distance 40.2", "call GameManager.OnCrashed", "wait 3");
			string output = Do ("call JAllCalls.ShowLeaderboard", "wait 0.1", "call JAllCalls.ShowAchivements");
			Assert.Contains ("[popup] leaderboard_best_racer  score: 40", output);
			Assert.Contains ("[games] achievements: YOUR_ACHIEVEMENT_ID_4", output);
		}

		/// <summary>
		/// A second Facebook sign-in also adds nothing. The share post is built from the stub's
		/// product name "Game" and a store link for its identifier.
		/// </summary>
		[Fact]
		public void FacebookSignInShareInviteLikeAndUserData ()
		{
			ToMenu ();
			Do ("call Menu.SignInFacebook", "wait 0.1", "call Menu.SignInFacebook", "wait 0.1");
			Assert.Equal (250, Coins);
			Assert.Same (Menu.instance.signOutFb, Menu.instance.signFImage.sprite);
			Assert.Contains ("[facebook] feed post: Game https://play.google.com/store/apps/details?id=com.example.game", Do ("call Menu.OnShare"));
			Assert.Contains ("[facebook] invite: Hello - Play with me", Do ("call JAllCalls.OnInviteFriends"));
			Assert.Contains ("[facebook] user data", Do ("call JAllCalls.GetUserData", "wait 0.1"));
			Assert.NotNull (JAllCalls.instance.GetFbProfileImage ());
			// Liking the page logs a social analytics hit as well as opening the page link.
			string output = Do ("call JAllCalls.LikeFBPage");
			Assert.Contains ("[analytics] social like facebook /Button", output);
			Assert.Contains ("[url] https://www.facebook.com/YOUR_PAGE", output);
		}

		/// <summary>
		/// Four seconds away after tapping subscribe give 1000 coins and hide the button. In a new
		/// install, one second away asks the player to try again, yet the next attempt counts after
		/// only one second, and it grants no coins.
		/// </summary>
		[Fact]
		public void SubscribingGivesCreditButReturningTooSoonAsksAgainUntilTheSecondTime ()
		{
			ToMenu ();
			string output = Do ("call Menu.YouTubeScribeClick", "focus off", "wait 4", "focus on");
			Assert.Equal (1000, Coins);
			Assert.True (JAllCalls.IsSubscribeChannel ());
			Assert.False (Menu.instance.youtubeSubs_LS.activeSelf);
			ToMenu ();
			Assert.Contains ("Must subscribe to channel, Try Again", Do ("call Menu.YouTubeScribeClick", "focus off", "wait 1", "focus on"));
			Assert.False (JAllCalls.IsSubscribeChannel ());
			Do ("call Menu.YouTubeScribeClick", "focus off", "wait 1", "focus on");
			Assert.True (JAllCalls.IsSubscribeChannel ());
			Assert.Equal (0, Coins);
		}

		/// <summary>
		/// Five seconds away from the free-credit video is too short, while 21 s gives 50 coins.
		/// Google sign-in (250) and subscribing (1000) then make 50 + 250 + 1000 = 1300 and disable
		/// both buttons.
		/// </summary>
		[Fact]
		public void TheFreeCreditVideoGivesCoinsAfterTwentySecondsAndCreditedButtonsAreDisabled ()
		{
			ToMenu ();
			JFreeCredit credit = Object.FindObjectsOfType<JFreeCredit> () [0];
			Assert.Contains ("Must watch a video", Do ("click watchBtn", "focus off", "wait 5", "focus on"));
			Do ("click watchBtn", "focus off", "wait 21", "focus on");
			Assert.Equal (50, Coins);
			Assert.True (credit.signInG.interactable);
			Do ("click signInG", "wait 0.1", "click subscribeYT", "focus off", "wait 4", "focus on");
			Assert.Equal (1300, Coins);
			Assert.False (credit.signInG.interactable);
			Assert.False (credit.subscribeYT.interactable);
		}

		/// <summary>
		/// Start schedules a reminder in 18000 s (5 h). Two SetAfterAdsLoadNotification calls
		/// schedule one in 28800 s (8 h) and a VIP reminder as #5 in 136800 s (38 h).
		/// </summary>
		[Fact]
		public void RemindersAreScheduledWithTheirDelays ()
		{
			string output = Start () + Do ("wait 1");
			Assert.Contains ("[notification] push started", output);
			Assert.Contains ("in 18000 s: Game: Are You Ready To Try Something addictive", output);
			output = Do ("call JNotification.SetAfterAdsLoadNotification", "call JNotification.SetAfterAdsLoadNotification");
			Assert.Contains ("in 28800 s: Game: Bonus Car Session", output);
			Assert.Contains ("#5 in 136800 s: Game: VIP Session", output);
			// Everything after the first split piece is one piece, so the VIP reminder is printed
			// only once despite the two calls. Cancelling then removes #5.
			Assert.Single (output.Split ("VIP Session")[1..]);
			Assert.Contains ("[notification] cancelled #5", Do ("call JNotification.CancleLastNotification"));
		}

		/// <summary>
		/// A screen hit is printed under the given name. Rating opens the store page and saves the
		/// rated flag that isRated reads.
		/// </summary>
		[Fact]
		public void AnalyticsHitsAreSentAndRatingOpensTheStore ()
		{
			ToMenu ();
			Assert.Contains ("[analytics] screen menu", Do ("call JAllCalls.SendAnalyticsUserAt menu"));
			Assert.Contains ("[url] market://details?id=com.example.game", Do ("call Menu.OnRate"));
			Assert.True (GameData.isRated ());
		}
	}
}
