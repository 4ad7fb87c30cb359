/*
 * Runs one play session's end-of-run flow and its menu, reward and ad-bar buttons. On a crash,
 * LevelCompletedByTime adds the run's seconds to the current mode's played time, may unlock a
 * mode, slides in the result panel, pays coins from the player handler's stats and submits the
 * best distance. The result-panel buttons store a pending action in typeOfAction, then show the
 * bonus panel. OnNext_DoublePrice reads that action to load the menu or reload the scene. Every
 * ad, share and store call is skipped when JAllCalls.instance is absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Set in Start, not Awake, so scripts that read it earlier in the same frame can still see
	/// null.
	/// </summary>
	public static GameManager instance;

	public Text distanceTxt,nearOverTxt,highSpeeTxt,totalTxt,wrongWayTxt,distanceCostTxt, nearOverCostTxt, highSpeedCostTxt ,wrongWayCostTxt;

	public GameObject twoWayStuff, oneWayStuff;

	private int nearOver,highSpeed,totalEarning;
	public GameObject gameOverPanel,pausePage;



	private float startTime;
	public GameObject crashObj;


	private int Currentdistance;

	void Start()
	{
		// Start of the run's clock, which LevelCompletedByTime subtracts from Time.time to get the
		// played seconds.
		startTime = Time.time;

		if (RCC_Settings.instance)
		{
			Debug.Log("Found");
			RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Mobile;
		}

		HideBanner ();

		instance = this;


		SetAvailablityList ();

	}

	void Update () {
	
	}

	public void OnCrashed()
	{
		StartCoroutine (LevelCompletedByTime ());
	}
	public void ShowPausePage()
	{

		ShowBanner ();
		ShowAdAt ("levelpas", 0f, 0f);

		if (JAllCalls.instance) {
			JAllCalls.instance.ShowExitPage2 ();
		}
		
	}
	public void HidePausePage()
	{
		HideBanner ();
		HideAllHouseAd ();
	}
	public void OnHomeByPause()
	{
		pausePage.SetActive (true);
		GameData.SetComeFrom (string.Empty);
		StartCoroutine (LoadMenu ());
	}

	void TweenResultPage()
	{
		
		// The banner waits 0.2 s and the panel slide waits 0.25 s, so both follow the ad call.
		ShowAdAt ("levelcom", 0.45f, 0.45f);
		Invoke ("ShowBannerC", 0.2f);
		iTween.MoveTo (gameOverPanel, iTween.Hash ("x", 0, "y", 0,  "islocal", true, "time", 0.45f, "delay", 0.25f, "easetype",
			iTween.EaseType.easeOutSine));
	}


	void DeTweenResultPage()
	{
		ShowCarsh (false);
		// Slides the result panel back to local x -2058, where it started, with no delay, and
		// hides the crash marker.
		iTween.MoveTo (gameOverPanel, iTween.Hash ("x", -2058, "y", 0,  "islocal", true, "time", 0.45f, "delay", 0, "easetype",
			iTween.EaseType.easeOutSine));
	}

	void SetModePanel()
	{
		if (GameData.GetMode () == 2) {
			twoWayStuff.SetActive (true);
			oneWayStuff.SetActive (false);
		} else {
			twoWayStuff.SetActive (false);
			oneWayStuff.SetActive (true);
		}
	}

	public void ShowCarsh(bool val)
	{
		crashObj.SetActive (val);
	}

	void UnlockModes()
	{
		// Unlocks once at least 360 seconds of play have built up in the current mode. Mode 3
		// unlocks level 2 and mode 2 unlocks level 1. For example, 300 stored seconds plus a
		// 75-second run gives 375, which passes.
		if (GameData.GetMode () == 3 && GameData.GetPlayedTime (GameData.GetMode ()) >= 360  && !GameData.IsLevelUnLock (2) ) {
			GameData.UnLockLevel (2);
			if (JNotification.instance) {
				JNotification.instance.ToastMessage ("Successfully Unlock Race Mode");
			}
		}
		if (GameData.GetMode () == 2 && GameData.GetPlayedTime (GameData.GetMode ()) >= 360 && !GameData.IsLevelUnLock (1) ) {
			GameData.UnLockLevel (1);
			if (JNotification.instance) {
				JNotification.instance.ToastMessage ("Successfully Unlock Endless Mode");
			}
		}
	}

	private string[] msg = new string [] {"Always choose fastest vehicles to complete on time","Use of Seat Belt Safety Restraint Saves Lives",
		"Wearing your seat belt is legally required and for good reason","Wear Your Seat Belt While Driving","Upgrade your  vehicle for better performance ",
		"Rate if you like the game, Rating will help improve the game ","Follow us on facebook to get new free games","Subscribe to our channel for tip and trick for game play"};
	IEnumerator LevelCompletedByTime()
	{
		// Time.time is scaled time, and the cast below drops the fraction, so a 75.9 s run adds
		// 75.
		float playedTime = Time.time-startTime;
		GameData.SetPlayedTime (GameData.GetMode (), GameData.GetPlayedTime(GameData.GetMode()) + (int)playedTime);
		UnlockModes ();
		// WaitForSeconds counts scaled time, so a time scale still at 0 from pausing would stall
		// this coroutine at its first wait.
		Time.timeScale = 1;
		TweenResultPage ();
		HR_PlayerHandler playerHandler = FindObjectOfType(typeof(HR_PlayerHandler)) as HR_PlayerHandler;
		SetModePanel ();

		yield return new WaitForSeconds (1.5f);



		// The handler is read after the 1.5 s wait, so the stats shown are its values at that
		// moment.
		distanceTxt.text = playerHandler.distance.ToString ("F2");
		nearOverTxt.text = playerHandler.nearMisses.ToString ("F0");
		highSpeeTxt.text = playerHandler.highSpeedTotal.ToString ("F1");

		// Each stat is multiplied, then floored. For example, distance 12.37 gives 24,
		// highSpeedTotal 4.5 gives 13 and 7 near misses give 21, for a total of 58.
		float distanceCost = Mathf.Floor(playerHandler.distance*2);
		float highSpeedCost = Mathf.Floor(playerHandler.highSpeedTotal*3);
		float nearOverCost = Mathf.Floor((playerHandler.nearMisses*3));
		distanceCostTxt.text = "+" + distanceCost;
		nearOverCostTxt.text = "+" + nearOverCost;
		highSpeedCostTxt.text = "+" + highSpeedCost;
		int totalCost = (int)distanceCost + (int)highSpeedCost + (int)nearOverCost;
		// Kept so the double-earning reward can pay this same amount again.
		totalEarning = totalCost;
		GameData.SetCoins (GameData.GetCoins () + totalCost);
		totalTxt.text = "" + totalCost;


		// The cost lines and the total appear one by one, 0.2 s apart.
		yield return new WaitForSeconds (0.2f);
		distanceCostTxt.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		nearOverCostTxt.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		highSpeedCostTxt.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		totalTxt.gameObject.SetActive (true);

		UnlockAch ();
		// Truncated to whole units before the best-distance check, so 12.9 counts as 12.
		Currentdistance = (int)playerHandler.distance;
		Invoke ("SubmitScore", 0.25f);
	}

	void SubmitScore()
	{
		// Uses <=, so a run that equals the best distance is stored and submitted again.
		if (GameData.GetBestDistance () <= Currentdistance) {
			GameData.SetBestDistance (Currentdistance);
			if (JAllCalls.instance) {
				JAllCalls.instance.SubmitScore (Currentdistance);
			}
		}
	}

	public void ReloadGameByPause()
	{
		HidePausePage ();
		StartCoroutine (ReloadAgain ());
	}
	public void OnRetryAtCom()
	{
		// The pending action that OnNext_DoublePrice reads after the bonus panel closes.
		typeOfAction = "Retry";
		DeTweenResultPage ();
		TweenClaimBonus ();
	}

	public void OnHomeAtCom()
	{
		typeOfAction = "Home";
		DeTweenResultPage ();
		GameData.SetComeFrom (string.Empty);
		TweenClaimBonus ();
	}

	public void OnCarSelection()
	{
		typeOfAction = "Home";
		DeTweenResultPage ();
		// Same as going home, except that ComeFrom is set to "Com" rather than empty.
		GameData.SetComeFrom ("Com");
		TweenClaimBonus ();
	}

	public GameObject doubleEarningPae;

	string typeOfAction ;

	void TweenClaimBonus()
	{

		HideAllHouseAd ();
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowExitPage2 ();
		}
		iTween.ScaleTo (doubleEarningPae, iTween.Hash ("x", 1, "y", 1, "islocal", true, "time", 0.45f, "delay", 0.25f, "easetype",
			iTween.EaseType.easeOutSine));
	}

	void DeTweenClaimBonus()
	{

		iTween.ScaleTo (doubleEarningPae, iTween.Hash ("x", 0, "y", 0, "islocal", true, "time", .45f, "delay", 0, "easetype",
			iTween.EaseType.easeOutSine));
	}

	public void OnNext_DoublePrice()
	{
		DeTweenClaimBonus ();
		// A null or unknown action also goes to the menu, so only "Retry" reloads the level.
		switch (typeOfAction) {
		case "Home":
			StartCoroutine (LoadMenu ());
			break;
		case "Retry":
			StartCoroutine (ReloadAgain ());
			break;
		default:
			StartCoroutine (LoadMenu ());
			break;
		}
	}

	public GameObject loadingpage;
	public Text msgTxt;
	IEnumerator LoadMenu()
	{
		Time.timeScale = 1;

		HideAllHouseAd ();
		loadingpage.SetActive (true);
		ShowBanner ();
			// The int overload of Random.Range excludes its upper bound, so the index stays within
			// msg.
			msgTxt.text = "" + msg [UnityEngine.Random.Range (0, msg.Length)];


		yield return new WaitForSeconds (0.5f);
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowDirectAds ();
		}
		yield return new WaitForSeconds (1f);
		// With the 0.5 s wait above, the scene loads about 4.5 s after the loading page appears.
		yield return new WaitForSeconds (3f);
		Application.LoadLevel ("Menu");
	}

	IEnumerator ReloadAgain()
	{
		Time.timeScale = 1;
		HideAllHouseAd ();
		loadingpage.SetActive (true);
		ShowBanner ();
			msgTxt.text = "" + msg [UnityEngine.Random.Range (0, msg.Length)];

		yield return new WaitForSeconds (.5f);
		if (JAllCalls.instance) {
			JAllCalls.instance.ShowDirectAds ();
		}
		yield return new WaitForSeconds (1f);
		yield return new WaitForSeconds (3f);
		// Reloads the scene that is open now, which restarts the level.
		Application.LoadLevel (Application.loadedLevelName);
	}


	void UnlockAch()
	{
		if (!JAllCalls.instance)
			return;

		// Any of modes 1 to 3 unlocks achievement 3. Player number 5 also unlocks 4, and player
		// number 15 unlocks 5.
		if (GameData.GetMode () == 1) {
			JAllCalls.instance.UnlockAchivments (3);
		} 
		if (GameData.GetMode () == 2) {
			JAllCalls.instance.UnlockAchivments (3);
		} 
		if (GameData.GetMode () == 3) {
			JAllCalls.instance.UnlockAchivments (3);
		}
		if (GameData.GetCurrentPlayerNo () == 5) {
			JAllCalls.instance.UnlockAchivments (4);
		}
		if (GameData.GetCurrentPlayerNo () == 15) {
			JAllCalls.instance.UnlockAchivments (5);
		}
	}

	#region Add Event

	/// <summary>
	/// Records which reward the next video callback should pay. OnCallBackVideo clears it
	/// afterwards, so a repeated callback pays nothing.
	/// </summary>
	string rewardType = string.Empty;
	
	public void  OnWatchToGetCoins()
	{

		rewardType = "Coins";
		ShowRewardVideo ();

	}
	
	public void OnWatchToDoubleEarning()
	{
		rewardType = "DoubleEarning";
		ShowRewardVideo ();
	}

	void ShowRewardVideo()
	{

		if(JAllCalls.instance)
		{
			JAllCalls.instance.GiveRewards();
		}
		
		// In the editor, the callback runs at once so rewards can be tried without a video.
		if(Application.isEditor)
		{
			OnCallBackVideo();		
		}
	}

	public void OnMoreGames()
	{
		if(JAllCalls.instance)
		{
			JAllCalls.instance.ShowMoreGames();
		}
	}
	
	public void OnCallBackVideo()
	{
		switch (rewardType) {
			
		case "DoubleEarning":
			// Adds the stored earning a second time, then continues with the pending home or retry
			// action.
			GameData.SetCoins (GameData.GetCoins() + totalEarning);
			if (JNotification.instance) {
				JNotification.instance.ToastMessage ("Successfully Double You Earning");

			}	
			Debug.Log("Successfully Earning");
			OnNext_DoublePrice ();
			break;
		case "SaveTime":
			// Accepted but pays nothing, and rewardType is still cleared below.
			break;
			
		case "Coins" :
			GameData.SetCoins (GameData.GetCoins() + 500);
			Debug.Log("Successfully Coins");
			if (JNotification.instance) {
				JNotification.instance.ToastMessage ("Successfully Get Coins");

			}
			break;
		}
		
		rewardType = string.Empty;
	}

	
	public void YouTubeScribeClick()
	{
		if(JAllCalls.instance)
		{
			JAllCalls.instance.OnYoutubeSubscribeClick();
		}
	}
	
	
	public GameObject freecredit_LS,youtubeSubs_LS;
	public void  SetAvailablityList()
	{
		// Exactly one of the two items is shown: free credit once subscribed, the subscribe item
		// otherwise.
		if (JAllCalls.IsSubscribeChannel ()) {

			youtubeSubs_LS.SetActive (false);
			freecredit_LS.SetActive (true);
		} else {
			youtubeSubs_LS.SetActive (true);
			freecredit_LS.SetActive (false);
		}
	}
	
	
	public void CallBackOnYouTubeSubscripe()
	{
		
		// Refreshes the two items at once, so the subscribe item is swapped out after success.
		SetAvailablityList ();
		if(PopUpManager.instance)
		{
			
			PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok,PopUpManager.TypeOfMessage.youtubsubsSucc);
		}
		
		Invoke ("UpdateCurrency", 0.8f);
	}
	
	public void FreeCredit()
	{
		if(JAllCalls.instance)
		{
			JAllCalls.instance.ShowFreeCredit();
		}
	}
	
	
	
	public void HideAllHouseAd()
	{
		if(JAllCalls.instance)
		{
			JAllCalls.instance.HideAll();
		}
	}
	
	
	public void HideBanner()
	{
		if(JAllCalls.instance)
		{
			JAllCalls.instance.HideBanner();
		}
	}
	public void ShowBannerC()
	{
		if(JAllCalls.instance)
		{
			JAllCalls.instance.ShowCSmallBanner();
		}
	}
	
	public void ShowBanner()
	{
		if(JAllCalls.instance)
		{
			JAllCalls.instance.ShowBanner();
		}
	}
	public void ShowAdAt(string at,float xval,float yval)
	{
		if(JAllCalls.instance)
		{
			JAllCalls.instance.ShowAdAt(at,xval, yval);
		}
	}
	
	public void ShowGplus()
	{
		if(JAllCalls.instance)
		{
			JAllCalls.instance.ShowGPlus();
		}
	}
	
	public void HideGplus()
	{
		if(JAllCalls.instance)
		{
			JAllCalls.instance.HideGPlus();
		}
	}
	public void Share()
	{
		if(JAllCalls.instance)
		{
			JAllCalls.instance.Share();
		}
	}
	
	public void OnRate()
	{
		if(JAllCalls.instance)
		{
			JAllCalls.instance.OnRate();
		}
	}
	public void OnLikeFb()
	{
		if(JAllCalls.instance)
		{

			JAllCalls.instance.LikeFBPage();
		}
	}
	#endregion


	
}
