/*
 * Shows one promoted-game picture whose button opens a store URL. SetPics enables it and records
 * the length of JMoreGameList.instance._UnInstalledList. Close then picks a random index below
 * that length, swaps in JMoreGameList's sprite at that index, and rebinds the button to that
 * entry's marketUrl; a null sprite leaves everything unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SmallAd2017 : MonoBehaviour
{
	public static SmallAd2017 instance;

	[HideInInspector]
	public bool canShow;

	public Image adPic;

	private int currentMoreGameCount;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
	}

	public void SetPics(Sprite newSprite, string urlToOpen)
	{
		canShow = true;
		adPic.sprite = newSprite;
		Button button = adPic.GetComponent<Button>();
		button.onClick.AddListener(delegate
		{
			OpenUrl(urlToOpen);
		});
		currentMoreGameCount = JMoreGameList.instance._UnInstalledList.Count;
	}

	private void OpenUrl(string _url)
	{
		Application.OpenURL(_url);
	}

	public void Close()
	{
		DeTween();
	}

	public void DeTween()
	{
		GetANewPic();
	}

	private void GetANewPic()
	{
		if (!canShow)
		{
			return;
		}
		// The integer Range excludes its upper bound, and a count of 0 always gives 0.
		int i = UnityEngine.Random.Range(0, currentMoreGameCount);
		if (!(JMoreGameList.instance.moreGameSprite[i] == null))
		{
			adPic.sprite = JMoreGameList.instance.moreGameSprite[i];
			Button button = adPic.GetComponent<Button>();
			// Clearing first leaves exactly one URL per click, which also removes the listener
			// added by SetPics.
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(delegate
			{
				OpenUrl(JMoreGameList.instance._UnInstalledList[i].marketUrl);
			});
		}
	}
}
