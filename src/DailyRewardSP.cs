/*
 * Fills one calendar cell with its day label, amount text and the icon picked by currentNType.
 * That index must fall inside imageType, and other icons are left as they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardSP : MonoBehaviour {

	public Text dayTxt;
	public Text volumeTxt;
	public RawImage[] imageType;

	public Animator anim;

	public GameObject claimedObj;
	public GameObject unClaimedObj;

	public void SetReward(int day,string volume,int currentNType){
		
		this.dayTxt.text = "DAY " + day;

		imageType [currentNType].gameObject.SetActive (true);


		this.volumeTxt.text = string.Empty + volume;

	}


}
