/*
 * Makes a menu level tile clickable and sets its lock state. Start adds a Button at runtime that
 * forwards clicks to Menu.instance. CheckLocks runs 0.25 s later to show the played minutes, the
 * videos still to watch and either the lock or the play visuals.
 */
using UnityEngine.UI;
using UnityEngine;

public class LevelButton : MonoBehaviour {

	public int levelNo;

	public GameObject lockObj,playObj,lockStep;
	public Text msgTxt , watchCountTxt;

	void Start () {

		Button b = gameObject.AddComponent<Button> ();
		b.onClick.AddListener(()=>{
			OnPlay();
		});
		Invoke ("CheckLocks", 0.25f);

	}

	public void CheckLocks()
	{
			Debug.Log(""+levelNo+" "+gameObject.name+" Watch Count "+Menu.instance.GetWatchCountLevel(levelNo));

			// Videos still needed: the level's required count minus those already watched. For
			// example, 3 required and 1 watched shows "2X".
			int toWatch = Menu.instance.GetWatchCountLevel(levelNo) - GameData.AlreadyWatchVideo(levelNo,"Level");
			
			msgTxt.text = "TOTAL TIME " +(GameData.GetPlayedTime (levelNo)/ 60) + "MIN";
			watchCountTxt.text = toWatch + "X";
			if (GameData.IsLevelUnLock(levelNo)) {
				lockStep.SetActive(false);
				lockObj.SetActive (false);
				playObj.SetActive (true);
			} else {
				lockStep.SetActive(true);
				playObj.SetActive (false);
				lockObj.SetActive(true);
			}

	}
	private void OnPlay()
	{
		Menu.instance.OnLevelClick (levelNo);
	}
	public void OnClick()
	{
	}
	
	void Update () {
	
	}
}
