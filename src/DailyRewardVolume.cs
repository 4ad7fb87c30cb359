/*
 * One reward: a pref key, an amount as integer text, an icon index, and whether to give or unlock.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DailyRewardVolume{

	public enum TypeOfAction {
		give=0,
		unlock=1,
	}
		
	public string prefValue;
	public string volume;
	public int currentNType;

	public TypeOfAction rewardAction;
}
