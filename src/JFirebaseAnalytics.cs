/*
 * Sends analytics through the Manager client. Awake starts tracking and Firebase init when
 * useAnalytics is set, and each public hit method returns early when it is off. Screen views,
 * likes and rewarded video plays are sent as separate hit types.
 */
using UnityEngine;
using SA.Analytics.Google;

public class JFirebaseAnalytics : MonoBehaviour {

	public static JFirebaseAnalytics instance;
	public bool useAnalytics = true;

	private int watchCount = 0;



	void Awake(){

		instance = this;

		if (useAnalytics) {
			Manager.StartTracking ();

			SA.Analytics.Firebase.Analytics.Init ();

		}
	}
	void BuildEvent(){
		Manager.Client.CreateHit (HitType.PAGEVIEW);
		Manager.Client.SetDocumentHostName (string.Empty + Application.identifier);
		Manager.Client.SetDocumentPath ("/home");
		Manager.Client.SetDocumentTitle ("homepage");
		Manager.Client.Send ();
	}

	public void SocialHit(string atPage){
		
		if (!useAnalytics)
			return;

		Manager.Client.SendSocialHit (
			"like",
			"facebook",
			"/"+ atPage
		);
	}

	public void VideoWatched()
	{
		if (!useAnalytics)
			return;
		// watchCount lasts for the component's lifetime and is sent as the event value, so the
		// third watch sends 3.
		watchCount++;
		Manager.Client.SendEventHit(
			"video",
			"play",
			"Reward",
			watchCount,
			false
		);
	}

	public void UserAtPage(string atPage){
		if (!useAnalytics)
			return;
		Manager.Client.SendScreenHit(atPage);
	}
}
