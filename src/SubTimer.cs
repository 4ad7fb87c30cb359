/*
 * Shows a countdown to a time stored in PlayerPrefs under prefString. Initialize registers one
 * formatter under dicKeyType. Every updateDelay seconds of unscaled time, UpdateLabel runs each
 * entry named in keys and writes the formatted text into whichever labels are set. When the time
 * has passed, the formatter sends GainSomethingByTime to this object. If shouldContinuToNextTime
 * is set, it first pushes the target forward; StartNextTime does the same push when DailyReward
 * sends it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SubTimer : MonoBehaviour
{
	public delegate string lootWord ();
	public Dictionary<string, lootWord> lootWords = new Dictionary<string, lootWord> ();

	public TextMesh[] timeText;
    public Text timeTextUI;
    public GUIText timeTextGui;
	public string emptyText = string.Empty;
	public string prefString;
	public string dicKeyType;
	bool initialized;

	public float updateDelay;
	public bool isbyValue;
	public string text;

	public string[] keys;

	public bool isDone = true;

	public int minuteToGo=30;
	float lastTime;
	public bool shouldContinuToNextTime;

	public int secondsToGo;
	public int hoursToGo;

	void Start ()
	{
	}

	void Awake(){
		// Dictionary.Add throws on a duplicate key, so this flag keeps the entry from being added
		// twice.
		if (!initialized) {
			Initialize();} 

	}

	void Initialize ()
	{
// add all custom lootwords here

		lootWords.Add (dicKeyType, () => {
			var diff = (Convert.ToDateTime (PlayerPrefs.GetString (prefString)) - DateTime.Now);


			// Without a restart the stored time stays in the past, so the message is sent on every
			// refresh; DailyReward's load guard absorbs the repeats.
			if (diff.TotalSeconds <= 0) {

				if (shouldContinuToNextTime) {

					Debug.Log ("Sala yah ku update hora");

					TimeSpan timeToGo = new TimeSpan (hoursToGo, minuteToGo, secondsToGo);
					DateTime current = DateTime.Now + timeToGo;
					PlayerPrefs.SetString (prefString, current.ToString ());
					UpdateStuff ();
				} else {



					UpdateStuff ();
				}

				return emptyText;
			}
			// Only whole days show here: 1 day 5 h reads "1 Days".
			if (diff.Days > 0) {
				return diff.Days + " Days";
			}
			// 1 h 5 m 3 s shows "01:05:03".
			return string.Format ("{0:00}:{1:00}:{2:00}",diff.Hours,diff.Minutes,diff.Seconds);
		});

		initialized = true;
	}

	void StartNextTime(){
		TimeSpan timeToGo = new TimeSpan (hoursToGo, minuteToGo, secondsToGo);
		DateTime current = DateTime.Now + timeToGo;
		PlayerPrefs.SetString (prefString, current.ToString ());
	}

	void UpdateLabel ()
	{
		object[] o = new object[keys.Length];
		for (int i = 0; i < keys.Length; i++) {

			if (lootWords.ContainsKey (keys [i])) {
				o [i] = lootWords [keys [i]] ();
			} else {
				o [i] = emptyText;
			}
		}
		if (timeText.Length > 0) {
			for (int k = 0; k < timeText.Length; k++) {
				timeText[k].text = string.Format (text, o);
			}
		}
        if (timeTextGui)
        {
            timeTextGui.text = string.Format(text, o);
        }

        if (timeTextUI)
        {
            timeTextUI.text = string.Format(text, o);
        }
	}

	void Update ()
	{
		if (updateDelay <= 0) {
			return;
		}
		if (lastTime + updateDelay > Time.unscaledTime) {
			/* we do not need an update yet */
			return;
		}

		lastTime = Time.unscaledTime;

		UpdateLabel ();
	}

	void UpdateStuff(){
		SendMessage ("GainSomethingByTime",SendMessageOptions.DontRequireReceiver);

	}
}
