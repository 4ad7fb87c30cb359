/*
 * Drives the free-credit panel. Start and each focus gain disable buttons whose one-time reward is
 * already recorded in the JAllCalls PlayerPrefs flags. The subscribe and video buttons record the
 * time and a reward type, then open an external URL. When the app regains focus,
 * OnApplicationFocus pays coins if the player was away long enough, clears the type and rechecks
 * the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class JFreeCredit : MonoBehaviour {

	public Button subscribeYT;
	public Button signInG;
	public Button signInF;
	public Button watchBtn;
	string freeCreditType = string.Empty;
	float nativeOutTime;
	/// <summary>
	/// Counts failed returns from the subscribe link. After one failure, the next return always
	/// pays.
	/// </summary>
	int subscriptionCount;

	string[] youTubeVideoUrl = new string[]{ "https://www.youtube.com/watch?v=VIDEO_ID_1", 
		"https://www.youtube.com/watch?v=VIDEO_ID_2",
		"https://www.youtube.com/watch?v=VIDEO_ID_1",
		"https://www.youtube.com/watch?v=VIDEO_ID_3",
		"https://www.youtube.com/watch?v=VIDEO_ID_4",
		"https://www.youtube.com/watch?v=VIDEO_ID_5",
		"https://www.youtube.com/watch?v=VIDEO_ID_6",
		"https://www.youtube.com/watch?v=VIDEO_ID_7",
	};
	// Use this for initialization
	void Start () {
		CheckCreditStuff ();
	}

	public void CheckCreditStuff()
	{
		if (JAllCalls.IsSignInFacebookCreditGet ())
			signInF.interactable = false;
		if (JAllCalls.IsSignInGoogleCreditGet ())
			signInG.interactable = false;
		if (JAllCalls.IsSubscribeChannel ()) 
			subscribeYT.interactable = false;
	}
		
	public void OnYoutubeSubscribeBy()
	{
		freeCreditType = "YouTube";
		nativeOutTime = Time.realtimeSinceStartup;
		Application.OpenURL (ZalviLin.JAllIDS.youtubesubUrl);
	}

	public void WatchYouTubeVideo(){
		nativeOutTime = Time.realtimeSinceStartup;
		freeCreditType = "YouTubeVideo";
		// Random.Range with int bounds excludes the upper bound, so any index from 0 to Length-1
		// can be picked.
		Application.OpenURL (youTubeVideoUrl[Random.Range(0,youTubeVideoUrl.Length)]);
	}

	void OnApplicationFocus(bool focus)
	{
		if (focus) {
			switch (freeCreditType) {
			case "YouTube":
			        // Pays after 3 real seconds away, or after one earlier failed return. For
			        // example, being away 2 seconds and then 1 second pays on the second return,
			        // with the full 1000 coins.
			        if (Time.realtimeSinceStartup >= nativeOutTime + 3f || subscriptionCount >= 1) {
				        	nativeOutTime = Time.realtimeSinceStartup;
					        JAllCalls.SetIsSubscribeChannelTo ("true");
				        	if (JNotification.instance) {
						        JNotification.instance.ToastMessage ("You just rewarded 1,000 coins for subscribing our channel");
					        }
					        GameData.SetCoins (GameData.GetCoins () + 1000);

					        if (Menu.instance) {
						        Menu.instance.CallBackOnYouTubeSubscripe ();
					        }
					        freeCreditType = string.Empty;
				        } else {
					        subscriptionCount++;
					        if (JNotification.instance) {
						        JNotification.instance.ToastMessage ("Must subscribe to channel, Try Again");
					        }
				        }
				        break;
                    case "YouTubeVideo":
				        // The video reward needs 20 seconds away. Leaving at 30.0 and returning at
				        // 48.0 gives nothing, while returning at 50.0 gives 50 coins. No flag is
				        // stored for this reward, and there is no attempt counter.
				        if (Time.realtimeSinceStartup >= nativeOutTime + 20f) {
					        nativeOutTime = Time.realtimeSinceStartup;
					        if (JNotification.instance) {
						        JNotification.instance.ToastMessage ("You just rewarded 50 coins for subscribing our channel");
					        }
					        GameData.SetCoins (GameData.GetCoins () + 50);
                            if (Menu.instance)
                                Menu.instance.UpdateCurrency();
					        freeCreditType = string.Empty;
                        } else {
					        if (JNotification.instance) {
						        JNotification.instance.ToastMessage ("Must watch a video, Try again");
					        }
				        }
				        break;
			}
			freeCreditType = string.Empty;
            // Rechecking after every focus gain disables the subscribe button as soon as its flag
            // is stored.
            CheckCreditStuff();
        }
	}

	// Update is called once per frame
	void Update () {
		
	}
}
