/*
 * Acts as a scene-wide facade that forwards UI actions to the Google Play, Facebook, analytics,
 * ad, in-app purchase and notification singletons. Most calls first check that the target's static
 * instance exists, so a missing component turns the call into a no-op. Awake publishes this
 * component as JAllCalls.instance, so callers can use it only after Awake. Sign-in, purchase and
 * invite results come back through the CallBack methods, which pass them on to Menu, SignInPage or
 * JAdController. The YouTube reward works in two steps: a click records a time and a reward type
 * and opens a URL, and OnApplicationFocus pays out when the player returns.
 */
using UnityEngine;
using System.Collections;

public class JAllCalls : MonoBehaviour {

	/// <summary>
	/// Set in Awake. If several JAllCalls wake up, the last one wins, and other scripts reach the
	/// facade only through this field.
	/// </summary>
	public static JAllCalls instance;

	/// <summary>
	/// Latched on the first InitStore call, before the JInApp check, so the store is initialized at
	/// most once even if JInApp was missing at that moment.
	/// </summary>
	private bool isInitializeStore;
	/// <summary>
	/// Holds "YouTube" while the subscribe link is open outside the app. OnApplicationFocus reads
	/// it and then clears it.
	/// </summary>
	private string freeCreditType = string.Empty;
	/// <summary>
	/// Holds Time.realtimeSinceStartup from when the link was opened. Real time keeps counting even
	/// while timeScale is 0.
	/// </summary>
	private float nativeOutTime;
	/// <summary>
	/// Counts quick returns from the subscribe link. When it is already 1, the next quick return
	/// grants the subscribed flag anyway.
	/// </summary>
	private int subscriptionCount;

	void Awake(){
		instance = this;
	}
	//Sign In with google play
	public void SignInGoogle(){
		//Login WIth Google Play
		if (JGameServices.instance) {
			JGameServices.instance.SignIn ();
		}
	}

	/// <summary>
	/// Reports false when there is no JGameServices, rather than assuming a connection.
	/// </summary>
	public bool IsConnectedWithGoogle(){
		if (JGameServices.instance) {
			return JGameServices.instance.IsConnected ();
		}
		return false;
	}
	/// <summary>
	/// Invoked by JGameServices after a successful connection. It notifies whichever of Menu and
	/// SignInPage has an instance, or both.
	/// </summary>
	public void CallBackSignInGoogle(){

		if (Menu.instance) {
			Menu.instance.OnCallBackSignWithGoogle ();
		}
		if (SignInPage.instance) {
			SignInPage.instance.OnCallBackSignWithGoogle ();
		}
	}


	public void SignOutGoogle(){
		if (JGameServices.instance) {
			JGameServices.instance.SignOut ();
		}
	}
	//Show Leader Board
	public void ShowLeaderboard(){
		if (JGameServices.instance) {
			JGameServices.instance.ShowLeaderBoard ();
		}
	}
	//Show Achivements
	public void ShowAchivements(){
		if (JGameServices.instance) {
			JGameServices.instance.ShowAchivements ();
		}
	}
	//Submit to leaderboard
	public void SubmitScore(int _score){
		if (JGameServices.instance) {
			JGameServices.instance.SubmitScore (_score);
		}
	}

	//Unlock Achivements
	public void UnlockAchivments(int n){
		if (JGameServices.instance) {
			JGameServices.instance.UnlockAchivements (n);
		}
	}

	//Reset all Achivements
	public void ResetAllAchivements(){
		if (JGameServices.instance) {
			JGameServices.instance.ResetAllAchivements ();
		}
	}

	public void ShowGPlus(){
		if (JGameServices.instance) {
			JGameServices.instance.ShowGPlus ();
		}
	}
	public void HideGPlus(){
		if (JGameServices.instance) {
			JGameServices.instance.HideGplus ();
		}
	}
	/// <summary>
	/// Anchors the button at 0.5% of the screen width and 90% of the height. On a 1920x1080 screen
	/// this gives 9.6 and 972.0, which JGameServices truncates to 9 and 972.
	/// </summary>
	public void SetGPlus(){
		float xpos = Screen.width * 0.005f;
		float ypos = Screen.height * 0.9f;
		if (JGameServices.instance) {
			JGameServices.instance.SetGPlus (xpos,ypos);
		}
	}

	public void SetGPlus(float x,float y){

		if (JGameServices.instance) {
			JGameServices.instance.SetGPlus (x,y);
		}
	}

	//Facebook Calls

	public void InitFacebook(){
		if (JFacebook.instance) {
			JFacebook.instance.OnInit ();
		}
	}

	public void SignInFacebook(){
		if (JFacebook.instance) {
			JFacebook.instance.SignIn ();
		}
	}
	public void SignOutFacebook(){
		if (JFacebook.instance) {
			JFacebook.instance.SignOut ();
		}
	}
	/// <summary>
	/// When the player is not logged in, this only starts the login, and nothing is posted in this
	/// call.
	/// </summary>
	public void Share(){
		if (JFacebook.instance) {
			if (!SA.Common.Pattern.Singleton<SPFacebook>.Instance.IsLoggedIn) {
				JFacebook.instance.SignIn ();
			} else {
				JFacebook.instance.PostMsg ();
			}
		}
	}

	/// <summary>
	/// Returns null until GetUserData has loaded the profile picture, or when there is no
	/// JFacebook.
	/// </summary>
	public Sprite GetFbProfileImage(){
		if (JFacebook.instance) {
			return JFacebook.instance._UserProfileImage;
		}
		return null;
	}
		
	public void GetUserData(){
		if (JFacebook.instance) {
			JFacebook.instance.LoadUserData ();
		}
	}

	public void LoadFriendsApps(){
		if (JFacebook.instance) {
			// Requests friend data with a limit of 5.
			JFacebook.instance.LoadFriendsInfo (5);
		}
	}
	public void GetFriendList(){
		if (JFacebook.instance) {
			JFacebook.instance.GetFriendsList ();
		}
	}

	public void OnInviteFriends(){
		if (JFacebook.instance) {
			JFacebook.instance.InviteToPlayTheGame ();
		}
	}

	/// <summary>
	/// JFacebook calls this once per invite recipient, so Menu.CallBackInvite can run several times
	/// for a single invite.
	/// </summary>
	public void CallBackOnInviteSucc(){
		
		if (Menu.instance) {
			Menu.instance.CallBackInvite ();
		}
	}
	/// <summary>
	/// The analytics hit is sent before the page opens, whether or not the player actually likes
	/// the page.
	/// </summary>
	public void LikeFBPage(){

		if (JFirebaseAnalytics.instance) {
			JFirebaseAnalytics.instance.SocialHit ("Button");
		}
		Application.OpenURL (ZalviLin.JAllIDS.facebookPage);
	}
	/// <summary>
	/// Queries the SPFacebook singleton directly, without the JFacebook.instance check the other
	/// methods use.
	/// </summary>
	public bool IsConnectedWithFacebook(){

		return SA.Common.Pattern.Singleton<SPFacebook>.Instance.IsLoggedIn;
	}


	public void CallBackSignInFacebook(){
		if (Menu.instance) {
			Menu.instance.OnCallBackSignWithFacebook ();
		}
	}

	//Firebase Analytics


	public void SendAnalyticsUserAt(string page){

		if (JFirebaseAnalytics.instance) {
			JFirebaseAnalytics.instance.UserAtPage (page);
		}
	}
	//Google Ads Controller

	public void ShowCSmallBanner(){
		if (ZalviLinHandler.instance) {

			ZalviLinHandler.instance.ShowCBannerAds ();
		}
	}

	public void ShowBigAd(){
		if (ZalviLinHandler.instance) {
			ZalviLinHandler.instance.ShowCBigAds ();
		}
	}
	public void ShowMoreGames(){
		if (ZalviLinHandler.instance) {
			ZalviLinHandler.instance.ShowMoreGame ();
		}
	}

	public void HideAll(){
		if (ZalviLinHandler.instance) {
			ZalviLinHandler.instance.HideAll ();
		}
	}

	public void ShowExitPage(){
		if (ZalviLinHandler.instance) {
			ZalviLinHandler.instance.ShowExitPage ();
		}
	}

	public void ShowExitPage2(){
		if (ZalviLinHandler.instance) {
			ZalviLinHandler.instance.ShowExitPage2 ();
		}
	}

	/// <summary>
	/// The game is marked as rated as soon as the store page opens; the store sends no
	/// confirmation.
	/// </summary>
	public void OnRate(){
		Application.OpenURL ("market://details?id=" + Application.identifier);
		GameData.SetIsRated ("true");
	}

	/// <summary>
	/// Defers the ad by a random delay between xval and yval seconds. For example, ShowAdAt("menu",
	/// 1, 3) waits anywhere from 1 to 3 seconds.
	/// </summary>
	public void ShowAdAt(string at,float xval,float yval){
		
		StartCoroutine (ShowAd(at,xval,yval));
	}
	public void ShowRewardedAdGoolge(){
		if (JAdController.instance) {
			JAdController.instance.ShowRewardedAdGoolge ();
		}
	}
	public void ShowRewardedAdApplovin(){
		if (JAdController.instance) {
			JAdController.instance.ShowRewardedAdApplovin ();
		}
	}
	public void ShowAfterFailRewardAds(){
		if (JAdController.instance) {
			JAdController.instance.ShowInterstialAppLovin ();
		}
	}
	public void ShowDirectAds(){
		if (JAdController.instance) {
			JAdController.instance.ShowDirectAds ();
		}
	}
	/// <summary>
	/// WaitForSeconds uses scaled time, so the wait stalls while timeScale is 0. The controller is
	/// looked up after the wait, so one destroyed during the delay is skipped.
	/// </summary>
	IEnumerator ShowAd(string at,float xval,float yval){

		yield return new WaitForSeconds (Random.Range(xval,yval));
		if (JAdController.instance) {

			JAdController.instance.ShowAd (at);
		}
	}

	public void ShowBanner(){
		if (JAdController.instance) {

			JAdController.instance.ShowBanner ();
		}
	}
	public void HideBanner(){
		if (JAdController.instance) {

			JAdController.instance.HideBanner ();
		}
	}

	public void GiveRewards(){
		if (JAdController.instance) {

			JAdController.instance.GiveRewards ();
		}
	}

	//Google Store

	public void PurchaseItem(string id){
		if (JInApp.instance) {
			JInApp.instance.PurchaseItem (id);
		}
	}

	/// <summary>
	/// Reads a static flag, but still returns false whenever no controller instance exists.
	/// </summary>
	public bool IsAdsDisable(){
		if (JAdController.instance) {
			return JAdController.IsAdsdisable;
		}
		return false;
	}

	/// <summary>
	/// Checks JInApp's static purchase record first, so an item already owned only produces a
	/// toast. That toast goes to JNotification.instance directly.
	/// </summary>
	public void PurchaseItem(int no){

		if (JInApp.IsProductPurchased (no)) {
			JNotification.instance.ToastMessage ("Already Purchased");
			return;	
		}

		if (JInApp.instance) {
			JInApp.instance.PurchaseItem (no);
		}
	}


	/// <summary>
	/// Item 1 also switches ads off through the ad controller before Menu is told about the
	/// purchase.
	/// </summary>
	public void CallBackItemPurchased(int _itemNo){

		if (_itemNo == 1) {
			if (JAdController.instance) {
				JAdController.instance.NoAdsPurchasedSucc ();
			}
		}
		if (Menu.instance) {
			Menu.instance.OnCallBackPurchasedItem (_itemNo);
		}
	}

	public void InitStore(){
		if (isInitializeStore) {
			return;
		}
		isInitializeStore = true;
		if (JInApp.instance) {
			JInApp.instance.InitializeStore ();
		}
	}
		
	/// Free Credit
	public void ShowFreeCredit(){
		if (ZalviLinHandler.instance) {
			ZalviLinHandler.instance.ShowFreeCredit ();
		}
	}

	/// <summary>
	/// Only the exact string "true" counts; any other stored value, or no value at all, reads as
	/// false.
	/// </summary>
	public static bool IsSubscribeChannel(){

		if (PlayerPrefs.GetString ("IsSubscribeChannel") == "true") {
			return true;
		}
		return false;
	}
	public static void SetIsSubscribeChannelTo(string _val){
		PlayerPrefs.SetString ("IsSubscribeChannel", _val);
	}
	public static bool IsSignInGoogleCreditGet()
	{
		if (PlayerPrefs.GetString ("IsSignInGoogleCreditGet") == "true")
			return true;
		return false;
	}

	public static void SetIsSignInGoogleCreditGet(string _val)
	{
		PlayerPrefs.SetString ("IsSignInGoogleCreditGet", _val);
	}

	public static bool IsSignInFacebookCreditGet()
	{
		if (PlayerPrefs.GetString ("IsSignInFacebookCreditGet") == "true")
			return true;
		return false;
	}

	public static void SetIsSignInFacebookCreditGet(string _val)
	{
		PlayerPrefs.SetString ("IsSignInFacebookCreditGet", _val);
	}

	public void OnYoutubeSubscribeBy()
	{
		nativeOutTime = Time.realtimeSinceStartup;
		freeCreditType = "YouTube";
		Application.OpenURL (ZalviLin.JAllIDS.youtubesubUrl);
	}

	/// <summary>
	/// Does the same steps as OnYoutubeSubscribeBy: the timestamp and type are recorded before the
	/// app loses focus.
	/// </summary>
	public void OnYoutubeSubscribeClick()
	{
		
		nativeOutTime = Time.realtimeSinceStartup;
		freeCreditType = "YouTube";
		Application.OpenURL (ZalviLin.JAllIDS.youtubesubUrl);
	}

	/// <summary>
	/// On regaining focus, the reward is paid if at least 3 real seconds have passed since the link
	/// opened. For example, leaving at 10.0 and returning at 14.2 pays 1000 coins, while returning
	/// at 11.5 only shows the retry toast.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		if (focus) {
			switch (freeCreditType) {
			case "YouTube":
				if (Time.realtimeSinceStartup >= nativeOutTime + 3f) {
					nativeOutTime = Time.realtimeSinceStartup;
					SetIsSubscribeChannelTo ("true");
					if (JNotification.instance) {
						JNotification.instance.ToastMessage ("You just rewarded 1,000 coins for subscribing our channel");
					}
					GameData.SetCoins (GameData.GetCoins () + 1000);
					if (Menu.instance) {
						Menu.instance.CallBackOnYouTubeSubscripe ();
					}
					if (GameManager.instance) {
						GameManager.instance.CallBackOnYouTubeSubscripe ();
					}
					freeCreditType = string.Empty;
				} else {
					// The first quick return only moves the count from 0 to 1. The second finds 1,
					// grants the flag through SetSubscriptionOnOverCount, resets the count to 0,
					// and then increments it back to 1.
					if (subscriptionCount >= 1) {
						SetSubscriptionOnOverCount ();
						subscriptionCount = 0;
					}
					subscriptionCount++;
					if (JNotification.instance) {
						JNotification.instance.ToastMessage ("Must subscribe to channel, Try Again");
					}
				}
				break;
			}
			// Cleared on every focus gain, so a later focus event without a new click never pays.
			// After a failed attempt, the player has to open the link again.
			freeCreditType = string.Empty;
		}
	}

	/// <summary>
	/// Marks the channel as subscribed and notifies Menu and GameManager, but adds no coins and
	/// shows no reward toast.
	/// </summary>
	void SetSubscriptionOnOverCount()
	{
		SetIsSubscribeChannelTo ("true");
		if (Menu.instance) {
			Menu.instance.CallBackOnYouTubeSubscripe ();
		}
		if (GameManager.instance) {
			GameManager.instance.CallBackOnYouTubeSubscripe ();
		}
	}

	public void ToastMessage(string msg){
		if (JNotification.instance) {
			JNotification.instance.ToastMessage (msg);
		}
	}
}
