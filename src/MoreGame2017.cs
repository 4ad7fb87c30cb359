/*
 * Builds the promoted-games screen from a given config document. FetchData reads the game count
 * from GameName/noof, then the feature entry, entries mg1 to mg(count-1), and the exit entry. It
 * builds store URLs as market_Link + comId + appId and image URLs as images_Link + appId +
 * appextraname + ".jpg". Images download one at a time into clones of GuiTextuerHolder. Once all
 * have finished, the feature and exit sprites are set and AddToScroller lays out clones of MObj. A
 * failed download leaves its texture null, so that entry gets no sprite or button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using UnityEngine.UI;

public class MoreGame2017 : MonoBehaviour
{
	public static MoreGame2017 instance;

	public int noOfImage;

	public GameObject ContentScorller;

	public GameObject ParentObj;

	public GameObject MObj;

	public List<MoreGameClass> moreGamesList;

	/// <summary>
	/// Slot 0 is never filled; games occupy indices 1 to noOfMoreGames-1.
	/// </summary>
	private GUITexture[] moreGamesTextues;

	private GUITexture exitTexture;

	private GUITexture featureTexture;

	public GameObject GuiTextuerHolder;

	/// <summary>
	/// Overwritten from the noof attribute; because the loops start at 1, noof=5 yields 4 games.
	/// </summary>
	private int noOfMoreGames = 5;

	private string exitMarketUrl;

	private string featureMarketUrl;

	private string url = "http://games.example/mobilegames/datagames/trainsimulatorindiafreegames.xml";

	private string images_Link = "https://images.example/allurl-mg/";

	private string market_Link = "market://details?id=";

	/// <summary>
	/// Index 1 here pairs with moreGamesList[0], as in AddToScroller.
	/// </summary>
	private int moreGameStartingIndex = 1;

	public Image exitSprite;

	public Image featureSprite;

	[HideInInspector]
	public bool isExitPicReady;

	[HideInInspector]
	public bool isFeaturePicReady;

	public bool isMoreGameReady;

	public Sprite[] moreGameSprite;

	/// <summary>
	/// Private and never assigned in this class, so it stays false and AddToScroller uses the
	/// two-column layout.
	/// </summary>
	private bool isPortrait;

	private void Awake()
	{
		instance = this;
	}

	public void Initialize(XmlDocument xmlDoc)
	{
		DontDestroyOnLoad(base.gameObject);
		// Replaced on each Initialize, so entries from an earlier call are dropped.
		moreGamesList = new List<MoreGameClass>();
		StartCoroutine(FetchData(xmlDoc));
	}

	private IEnumerator FetchData(XmlDocument xmlDoc)
	{
		// Only the first matching node is read; a missing node or attribute throws and ends the
		// coroutine before any pictures are set.
		XmlNode node_NoOf = xmlDoc.SelectNodes("GameName/noof")[0];
		string noOf = node_NoOf.Attributes.GetNamedItem("noof").Value;
		noOfMoreGames = int.Parse(noOf);
		XmlNode node_FeatureImage = xmlDoc.SelectNodes("GameName/featureimage")[0];
		string featureImage_name = node_FeatureImage.Attributes.GetNamedItem("appName").Value;
		string featureImage_id = node_FeatureImage.Attributes.GetNamedItem("appId").Value;
		string featureImage_comid = node_FeatureImage.Attributes.GetNamedItem("comId").Value;
		string featureImage_appextraname = node_FeatureImage.Attributes.GetNamedItem("appextraname").Value;
		// Joined with no separator, so any separator between comId and appId must be part of
		// comId.
		string marketUrl_featureImage = market_Link + featureImage_comid + featureImage_id;
		// The clone is parented beside the template and only serves as a holder for the downloaded
		// texture.
		GameObject featureObj = UnityEngine.Object.Instantiate(GuiTextuerHolder);
		featureTexture = featureObj.GetComponent<GUITexture>();
		featureTexture.transform.parent = GuiTextuerHolder.transform.parent.transform;
		featureMarketUrl = marketUrl_featureImage;
		// Waiting on the nested coroutine makes the downloads strictly sequential: feature, then
		// each game, then exit.
		yield return StartCoroutine(LoadTexture(featureTexture, images_Link + featureImage_id + featureImage_appextraname + ".jpg"));
		moreGamesTextues = new GUITexture[noOfMoreGames];
		moreGameSprite = new Sprite[noOfMoreGames];
		for (int i = 1; i < noOfMoreGames; i++)
		{
			XmlNode node = xmlDoc.SelectNodes("GameName/mg" + i)[0];
			string mgName = node.Attributes.GetNamedItem("appName").Value;
			string gamid = node.Attributes.GetNamedItem("appId").Value;
			string comId = node.Attributes.GetNamedItem("comId").Value;
			string appextraname = node.Attributes.GetNamedItem("appextraname").Value;
			string marketUrl = market_Link + comId + gamid;
			GameObject newMoreGui = UnityEngine.Object.Instantiate(GuiTextuerHolder);
			moreGamesTextues[i] = newMoreGui.GetComponent<GUITexture>();
			newMoreGui.transform.parent = GuiTextuerHolder.transform.parent.transform;
			yield return StartCoroutine(LoadTexture(moreGamesTextues[i], images_Link + gamid + appextraname + ".jpg"));
			MoreGameClass mg = new MoreGameClass();
			mg.comId = comId;
			mg.gameId = gamid;
			mg.marketUrl = marketUrl;
			mg.appExtraImageName = appextraname;
			// Added even when the download failed, so moreGamesList[i-1] always lines up with
			// moreGamesTextues[i].
			mg.texture = moreGamesTextues[i].texture as Texture2D;
			moreGamesList.Add(mg);
		}
		XmlNode nodeExit = xmlDoc.SelectNodes("GameName/exitpic")[0];
		string mgName_Exit = nodeExit.Attributes.GetNamedItem("appName").Value;
		string gamid_Exit = nodeExit.Attributes.GetNamedItem("appId").Value;
		string comId_Exit = nodeExit.Attributes.GetNamedItem("comId").Value;
		string extraNameForExitPic = nodeExit.Attributes.GetNamedItem("appextraname").Value;
		string marketUrl_Exit = market_Link + comId_Exit + gamid_Exit;
		GameObject exitObj = UnityEngine.Object.Instantiate(GuiTextuerHolder);
		exitTexture = exitObj.GetComponent<GUITexture>();
		exitTexture.transform.parent = GuiTextuerHolder.transform.parent.transform;
		exitMarketUrl = marketUrl_Exit;
		yield return StartCoroutine(LoadTexture(exitTexture, images_Link + gamid_Exit + extraNameForExitPic + ".jpg"));
		// Runs only after every download has finished, so the Ready flags flip together at the
		// end.
		SetFeaturePic();
		SetExitPic();
		AddToScroller();
	}

	private void SetFeaturePic()
	{
		// Null when the download failed; the feature image then stays unchanged and
		// isFeaturePicReady stays false.
		if (featureTexture.texture)
		{
			isFeaturePicReady = true;
			Sprite newSprite = null;
			ConvertTextureToSprite(featureTexture.texture as Texture2D, out newSprite);
			featureSprite.sprite = newSprite;
			Button button = featureSprite.GetComponent<Button>();
			button.onClick.AddListener(delegate
			{
				OpenUrl(featureMarketUrl);
			});
		}
	}

	private void SetExitPic()
	{
		if (exitTexture.texture)
		{
			isExitPicReady = true;
			Sprite newSprite = null;
			ConvertTextureToSprite(exitTexture.texture as Texture2D, out newSprite);
			exitSprite.sprite = newSprite;
			Button button = exitSprite.GetComponent<Button>();
			button.onClick.AddListener(delegate
			{
				OpenUrl(exitMarketUrl);
			});
		}
	}

	private IEnumerator LoadTexture(GUITexture texture, string imglink)
	{
		WWW www2 = new WWW(imglink);
		yield return www2;
		// On error the target texture is left untouched, which is what the texture checks in the
		// callers test for.
		if (www2.error == null)
		{
			texture.texture = www2.texture;
		}
	}

	private void AddToScroller()
	{
		if (isPortrait)
		{
			// Portrait height is noOfMoreGames * 430, e.g. 5 gives 2150.
			ContentScorller.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, noOfMoreGames * 430);
		}
		else
		{
			// Integer division: noOfMoreGames 5 gives 5/2*340+340 = 1020.
			ContentScorller.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, noOfMoreGames / 2 * 340f + 340f);
		}
		GameObject previousObject = null;
		for (int i = 1; i < noOfMoreGames; i++)
		{
			GameObject newMoreGui = UnityEngine.Object.Instantiate(MObj);
			newMoreGui.name = "MoreGame" + i;
			newMoreGui.transform.parent = MObj.transform.parent;
			newMoreGui.transform.localPosition = MObj.transform.localPosition;
			newMoreGui.transform.localScale = MObj.transform.localScale;
			newMoreGui.SetActive(true);
			Sprite newSprite = null;
			if (moreGamesTextues[i].texture)
			{
				ConvertTextureToSprite(moreGamesTextues[i].texture as Texture2D, out newSprite);
				moreGameSprite[i] = newSprite;
				newMoreGui.GetComponentInChildren<Image>().sprite = newSprite;
				// currentGameUrl is declared inside the loop, so each button's delegate captures
				// its own URL.
				string currentGameUrl = moreGamesList[i - 1].marketUrl;
				if (i == 1)
				{
					// The first game is also handed to SmallAd2017, which must already exist.
					SmallAd2017.instance.SetPics(newSprite, currentGameUrl);
				}
				Button button = newMoreGui.GetComponentInChildren<Image>().GetComponent<Button>();
				button.onClick.AddListener(delegate
				{
					OpenUrl(currentGameUrl);
				});
				isMoreGameReady = true;
			}
			// The first clone keeps the template position. In two columns, even i goes right at
			// x=402 on the same row, and odd i starts a row 320 lower at x=0: i=2 sits at (402,y),
			// i=3 at (0,y-320).
			if (previousObject)
			{
				if (isPortrait)
				{
					newMoreGui.transform.localPosition = (previousObject.transform.localPosition + new Vector3(0f, -320f, 0f));
				}
				else if (i % 2 == 0)
				{
					newMoreGui.transform.localPosition = new Vector3(402f, previousObject.transform.localPosition.y, 0f);
				}
				else
				{
					newMoreGui.transform.localPosition = new Vector3(0f, previousObject.transform.localPosition.y - 320f, 0f);
				}
			}
			previousObject = newMoreGui;
		}
		// Runs after the layout, moving the whole container under the scroll content.
		ParentObj.transform.parent = ContentScorller.transform;
	}

	private void OpenUrl(string _url)
	{
		Application.OpenURL(_url);
	}

	private void ConvertTextureToSprite(Texture2D fromTexture, out Sprite toSprite)
	{
		// Uses the whole texture with a centered pivot.
		Rect r = new Rect(0f, 0f, fromTexture.width, fromTexture.height);
		Vector2 pivot = new Vector2(0.5f, 0.5f);
		toSprite = Sprite.Create(fromTexture, r, pivot);
	}

	private void Update()
	{
	}

	/// <summary>
	/// Loads the image for moreGameStartingIndex into a fresh holder and replaces that array slot.
	/// </summary>
	private IEnumerator CreateMoreGamesStuff()
	{
		GameObject newMoreGui = UnityEngine.Object.Instantiate(GuiTextuerHolder);
		moreGamesTextues[moreGameStartingIndex] = newMoreGui.GetComponent<GUITexture>();
		newMoreGui.transform.parent = GuiTextuerHolder.transform.parent.transform;
		yield return StartCoroutine(LoadTexture(moreGamesTextues[moreGameStartingIndex], images_Link + moreGamesList[moreGameStartingIndex - 1].gameId + moreGamesList[moreGameStartingIndex - 1].appExtraImageName + ".jpg"));
	}

	private void OnPackageCheckResult(AN_PackageCheckResult res)
	{
		if (res.IsSucceeded)
		{
			StartCoroutine(CreateMoreGamesStuff());
		}
		else
		{
		}
		// Unsubscribes after the first result, so each subscription handles a single check.
		AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResult;
	}
}
