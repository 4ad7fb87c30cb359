/*
 * Builds and runs a 30-day reward calendar kept in PlayerPrefs. GainSomethingByTime, which
 * SubTimer.UpdateStuff sends, builds the grid of day cells once and slides the panel in.
 * OnClaimReward then credits the current day's reward and flies that day's cell to middleObj.
 * ClaimedNow advances the stored day, restarts the countdown through StartNextTime and slides the
 * panel away. The one-based day from GetDay indexes rewardsDetails directly and, minus one,
 * indexes subPanelList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyReward : MonoBehaviour
{
	public GameObject panel;
	public GameObject subPanel;

	/// <summary>
	/// Indexed by day numbers 1 to 30, so the grid needs at least 31 entries; it never reads entry
	/// 0.
	/// </summary>
	public DailyRewardVolume[] rewardsDetails;
	/// <summary>
	/// Template that replaces an unlock the player already owns; its volume is multiplied by the
	/// day number.
	/// </summary>
	public DailyRewardVolume defaultRewardDetail;

	public RectTransform scrollerContent;
	public bool adjustScrollerBaseOnDay;

	public int currentDay;
	public GameObject panelParent;

	public Text messageTxt;
	public Text claimedMsg;

	/// <summary>
	/// ClaimedNow is called both by the iTween callback and by SayToVisitAgain, so this flag lets
	/// only the first call run.
	/// </summary>
	bool isClaimed;

	public GameObject middleObj;

	public bool isGain;

	int rewardNTypes=5;

	private bool isLoadedPanel;

	private List<GameObject> subPanelList = new List<GameObject>();

	public float distanceX=140;
	public float distanceY=150;

	public Vector3 panelPostion=new Vector3(-283,-287,0);

	string messageToVisit = "Visit daily to claim your daily rewards "; 

	// Use this for initialization
	void Start ()
	{
	}

	void SetDailyRewardPanel ()
	{
		// 8 rows of 4 give 32 slots, but the inner loop breaks once the count passes 30, so 30
		// cells are made and the last row holds 2.
		int indexValue=0;
		for (int n=0; n<8; n++) {

			// Rows step down from the template: with distanceY 150, row 2 sits 300 below it.
			float y = subPanel.GetComponent<RectTransform> ().localPosition.y + n * (-distanceY);

			for (int i = 0; i < 4; i++) {
				indexValue++;
				if(indexValue>30){
					break;
				}
				 
				// With distanceX 140, column 3 sits 420 to the right of the template.
				float x = subPanel.GetComponent<RectTransform> ().localPosition.x + i*distanceX;



				GameObject subPan = Instantiate (subPanel);
				subPan.transform.SetParent (subPanel.transform.parent.transform);
				subPan.transform.localPosition = subPanel.transform.localPosition;
				subPan.transform.localScale = subPanel.transform.localScale;




				subPan.GetComponent<RectTransform> ().localPosition = new Vector3 (x, y, 0);

				subPan.gameObject.SetActive (true);
				subPanelList.Add (subPan);
			}
		}


		// A container for all the cells, so the whole grid can be placed at panelPostion in one
		// step.
		GameObject daily = new GameObject ();
		daily.name = "Daily Sub Panel";
		daily.transform.SetParent (scrollerContent.transform);
		daily.AddComponent<RectTransform> ();
		daily.GetComponent<RectTransform> ().localEulerAngles = Vector3.zero;
		daily.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		daily.GetComponent<RectTransform> ().sizeDelta = new Vector2 (100, 100);


		int day = 1;

		foreach (GameObject sub in subPanelList) {
			sub.transform.localEulerAngles = Vector3.zero;
			sub.transform.SetParent (daily.transform);
			DailyRewardSP dailySP = sub.GetComponent<DailyRewardSP> ();
	
			// An owned unlock on a day not yet passed is swapped for a default entry, and the swap
			// also changes what OnClaimReward gives. For example, default volume "10" on day 5
			// becomes "50". The volume must parse as an integer, or int.Parse throws.
			if (rewardsDetails [day].rewardAction == DailyRewardVolume.TypeOfAction.unlock 
				&& day >= GetDay () && PlayerPrefs.GetString (rewardsDetails [day].prefValue) == "true") {
				DailyRewardVolume replacement = new DailyRewardVolume ();
				replacement.prefValue = defaultRewardDetail.prefValue;
				replacement.currentNType = defaultRewardDetail.currentNType;
				replacement.rewardAction = defaultRewardDetail.rewardAction;
				rewardsDetails [day] = replacement;
				rewardsDetails [day].volume = (int.Parse (defaultRewardDetail.volume) * day) + string.Empty;
			}

			dailySP.SetReward (day, rewardsDetails [day].volume, rewardsDetails [day].currentNType);

			// Past days show the claimed marker, today runs its animator, and later days show the
			// unclaimed marker.
			if (day < GetDay ()) {
				//CLAIMED

				dailySP.claimedObj.SetActive (true);
			} else if (day == GetDay ()) {
				//NEXT

				dailySP.anim.enabled = true;
			} else if (day > GetDay ()) {
				//UNCLAIMED
				dailySP.unClaimedObj.SetActive (true);
			}
			day++;
		}


		daily.GetComponent<RectTransform> ().anchoredPosition = panelPostion;
		// Scrolls today's row into view at a fixed 150 per row: day 9 gives row 2, so 300.
		scrollerContent.localPosition = new Vector3 (0,GetCurrentDayValue()*150,0);
		panel.SetActive (true);
	}

	// Update is called once per frame
	void Update ()
	{
		if (adjustScrollerBaseOnDay) {
			// Cleared before scrolling, so each setting of the flag scrolls once.
			adjustScrollerBaseOnDay = false;
			scrollerContent.localPosition = new Vector2 (0,GetCurrentDayValue()*150);
		}
	}

	/// <summary>
	/// Gives the row to scroll to. Day 7 gives 1, day 8 gives 1 (8/4 - 1), day 20 gives 4.
	/// </summary>
	int GetCurrentDayValue(){
		int value= (GetDay () / 4);
		if(GetDay()%4 == 0){
			value= GetDay()/4 - 1;
		}
		return value;
	}

	void OnClaimed ()
	{
		// Reparenting the cell under middleObj's parent puts it in the same space as middleObj's
		// local position, which the tween targets.
		subPanelList [GetDay () - 1].transform.parent = (middleObj.transform).transform.parent;
		iTween.MoveTo (subPanelList [GetDay () - 1].gameObject,
			iTween.Hash (
				"x", middleObj.transform.localPosition.x,
				"y", middleObj.transform.localPosition.y,
				"islocal", true,
				"time", 1,
				"delay", 0,
				"easetype", "bounce",
				"onComplete", "AnimateToUP",
				"oncompletetarget", gameObject));

	}

	void AnimateToUP(){
		// Shrinks the grid in 0.2 s. The claimed cell waits 2 s and then rises 20 units, while the
		// coroutine types the message at the same time.
		iTween.ScaleTo (panelParent, iTween.Hash ("x", 0, "y", 0, "z", 0, "time", .2f, "easetype", "linear"));
		iTween.MoveTo (subPanelList [GetDay () - 1].gameObject,
			iTween.Hash (
				"x", middleObj.transform.localPosition.x,
				"y", middleObj.transform.localPosition.y+20,
				"islocal", true,
				"time", 1,
				"delay", 2,
				"easetype", "bounce",
				"onComplete", "ClaimedNow",
				"oncompletetarget", gameObject));

		StartCoroutine (SayToVisitAgain());
	}

	IEnumerator SayToVisitAgain(){
		// Waits only on even steps, and each wait lasts at least one frame.
		for (int n=0; n < messageToVisit.Length; n++) {
			messageTxt.text = messageToVisit.Substring (0, n);
			if(n%2==0){
				yield return new WaitForSeconds(0.001f);
			}
		}
		claimedMsg.text = ("Successfully Claimed");

		yield return new WaitForSeconds (1f);
		ClaimedNow ();
			
	}

	void ClaimedNow(){
		
		if (isClaimed) {
			return;
		}
		isClaimed = true;
		// SetDay wraps 31 back to 1.
		SetDay (GetDay () + 1);
		// Reaches StartNextTime on components of this object, such as SubTimer, which then sets
		// the next countdown.
		SendMessage ("StartNextTime");
		isGain = false;
		Menu.instance.OnClaimDailyReward ();

		if (JNotification.instance) {
			JNotification.instance.ScheduleLocalNotification ("Today Reward is available Tap to play and claim", 24 *60*60, 444);
		}
		UnLoadRewardPanel ();
	}

	void LoadRewardPanel(){
		iTween.MoveTo (gameObject,
			iTween.Hash (
				"x", 0,
				"islocal", true,
				"time", 1,
				"delay", 0,
				"easetype", "bounce"));
	}

	void UnLoadRewardPanel(){
		iTween.MoveTo (gameObject,
			iTween.Hash (
				"x", 1500,
				"islocal", true,
				"time", 1,
				"delay", 0,
				"easetype", "bounce"));
	}

	public void GainSomethingByTime ()
	{
		// Nothing here clears this flag, so the grid is built only once per component.
		if (isLoadedPanel) {
			return;
		}
		isLoadedPanel = true;
		isGain = true;
		SetDailyRewardPanel ();
		LoadRewardPanel ();
	}

	public void OnClaimReward ()
	{
		int day = GetDay ();
		// "give" adds the parsed volume to an integer pref. "unlock" writes "true", the value the
		// grid checks when it swaps owned unlocks.
		switch (rewardsDetails [day].rewardAction) {
		case DailyRewardVolume.TypeOfAction.give:
			PlayerPrefs.SetInt (rewardsDetails [day].prefValue, PlayerPrefs.GetInt (rewardsDetails [day].prefValue) + int.Parse (rewardsDetails [day].volume));
			break;
		case DailyRewardVolume.TypeOfAction.unlock:
			PlayerPrefs.SetString (rewardsDetails [day].prefValue, "true");

			break;
		default:
			break;
		}
		OnClaimed ();
	}

	public static int GetDay ()
	{
		// Returns 1 when the key is absent.
		return PlayerPrefs.GetInt ("GameDay", 1);
	}

	public static void SetDay (int day)
	{
		// Only values above 30 wrap; zero or negative values are stored as given.
		if (day > 30) {

			day = 1;
		}
		PlayerPrefs.SetInt ("GameDay", day);
	}
}
