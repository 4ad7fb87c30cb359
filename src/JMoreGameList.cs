/*
 * Builds the more-games content from the same kind of config XML: a feature image, an exit image
 * and the numbered "mg" entries. FetchData parses the nodes and starts the feature and exit
 * downloads without waiting on them. It then runs CreateMoreGames, which waits 2 s, downloads each
 * entry's image in turn, then applies the feature and exit sprites and fills the scroll view. That
 * same pass also hands sprites to SmallAd2017 and to the exit-page-2 slots. The ready flags set
 * along the way are what ZalviLinHandler checks before showing the panels, and the static instance
 * is read by BigAd2017.CallBackFinishWork.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Holds one promoted app: marketUrl comes from the "url" attribute, gameId from "appId", comId
/// from "comId" and appExtraImageName from "appextraname". Image URLs are built from gameId and
/// appExtraImageName.
/// </summary>
public class JMoreGameClass
{
    public string marketUrl;
    public string gameId;
    public string comId;
    public string appExtraImageName;
    public Texture2D texture;
    public UnityEngine.UI.Button button;
    public string url;
};

public class JMoreGameList : MonoBehaviour
{
    public static JMoreGameList instance;
    private GUITexture[] moreGamesTextues;
    public Sprite[] moreGameSprite;
    public GameObject GuiTextuerHolder;
    /// <summary>
    /// Replaced by the noof attribute. The parse loop starts at 1, so it reads mg1 through
    /// mg(noof-1). For example, noof = 5 reads mg1 to mg4, giving 4 entries.
    /// </summary>
    private int noOfMoreGames = 5;
    private string images_Link = "https://promo.example/allurl-mg/";
    private string market_Link = "market://details?id=";
    private List<JMoreGameClass> fetchedList = new List<JMoreGameClass>();
    private JMoreGameClass fetchedFeatureGame = new JMoreGameClass();
    private JMoreGameClass fetchedExitGame = new JMoreGameClass();
    private int moreGameStartingIndex = 1;
    /// <summary>
    /// Public because BigAd2017.CallBackFinishWork reads its element 0. After
    /// StarCheckingUnInStallGames it is the same object as fetchedList.
    /// </summary>
    public List<JMoreGameClass> _UnInstalledList = new List<JMoreGameClass>();
    private int _PackCheckCount;
    private GUITexture exitTexture;
    private GUITexture featureTexture;
    private string exitMarketUrl;
    private string featureMarketUrl;
    
    private bool isFeatureGameAlreadyInsatll;
    private bool isExitGameAlreadyInsatll;

    [HideInInspector]
    public bool isExitPicReady;
    [HideInInspector]
    public bool isFeaturePicReady;
    public bool isMoreGameReady;

    public UnityEngine.UI.Image exitSprite;
    public UnityEngine.UI.Image featureSprite;

    private bool isPortrait;

    public GameObject ContentScorller;
    public GameObject ParentObj;
    public GameObject MObj;

    public UnityEngine.UI.Image[] exitPics;
    public UnityEngine.UI.Image[] downloadPics;

    void Awake()
    {
        // Set on every Awake, so if there are several instances, the last one to wake wins.
        instance = this;
    }

    public void Initialize(XmlDocument xmlDoc)
    {
        StartCoroutine(FetchData(xmlDoc));
    }

    private System.Collections.IEnumerator FetchData(XmlDocument xmlDoc)
    {
        // Yields once, so the parsing runs on a later frame and not inside the Initialize call.
        yield return new WaitForSeconds(0);
        XmlNode node_NoOf = xmlDoc.SelectNodes("GameName/noof")[0];
        string noOf = node_NoOf.Attributes.GetNamedItem("noof").Value;
        noOfMoreGames = int.Parse(noOf);


        XmlNode node_FeatureImage = xmlDoc.SelectNodes("GameName/featureimage")[0];
        string featureImage_name = node_FeatureImage.Attributes.GetNamedItem("appName").Value;
        string featureImage_id = node_FeatureImage.Attributes.GetNamedItem("appId").Value;
        string featureImage_comid = node_FeatureImage.Attributes.GetNamedItem("comId").Value;
        string featureImage_appextraname = node_FeatureImage.Attributes.GetNamedItem("appextraname").Value;
        string marketUrl_featureImage = node_FeatureImage.Attributes.GetNamedItem("url").Value;
        this.fetchedFeatureGame = new JMoreGameClass
        {
            comId = featureImage_comid,
            gameId = featureImage_id,
            marketUrl = marketUrl_featureImage,
            appExtraImageName = featureImage_appextraname,
            texture = null
        };
        // Started without waiting, so the feature download runs alongside the rest of the parsing
        // and the more-games downloads.
        StartCoroutine(CreateFeatureImage());

        XmlNode nodeExit = xmlDoc.SelectNodes("GameName/exitpic")[0];
        string mgName_Exit = nodeExit.Attributes.GetNamedItem("appName").Value;
        string gamid_Exit = nodeExit.Attributes.GetNamedItem("appId").Value;
        string comId_Exit = nodeExit.Attributes.GetNamedItem("comId").Value;
        string extraNameForExitPic = nodeExit.Attributes.GetNamedItem("appextraname").Value;
        string marketUrl_Exit = nodeExit.Attributes.GetNamedItem("url").Value;
        this.fetchedExitGame = new JMoreGameClass
        {
            comId = comId_Exit,
            gameId = gamid_Exit,
            marketUrl = marketUrl_Exit,
            appExtraImageName = extraNameForExitPic,
            texture = null,
        };
        StartCoroutine(CreateExitImage());

        moreGamesTextues = new GUITexture[noOfMoreGames];
        for (int i = 1; i < noOfMoreGames; i++)
        {
            // Each entry comes from a node named "mg" followed by its number, and every number up
            // to noof-1 must exist.
            XmlNode node = xmlDoc.SelectNodes("GameName/mg" + (i))[0];
            string appName = node.Attributes.GetNamedItem("appName").Value;
            string gameId = node.Attributes.GetNamedItem("appId").Value;
            string comId = node.Attributes.GetNamedItem("comId").Value;
            string appExtraImageName = node.Attributes.GetNamedItem("appextraname").Value;
            string marketUrl = node.Attributes.GetNamedItem("url").Value;
            JMoreGameClass game = new JMoreGameClass
            {
                comId = comId,
                gameId = gameId,
                marketUrl = marketUrl,
                appExtraImageName = appExtraImageName,
                texture = null,
            };
            fetchedList.Add(game);
        }
        StarCheckingUnInStallGames();
    }

    void StarCheckingUnInStallGames()
    {
        // Shares the list object rather than copying it, so both fields hold the same entries.
        _UnInstalledList = fetchedList;
        StartCoroutine(CreateMoreGames());
    }

    void ConvertTextureToSprite(Texture2D fromTexture, out Sprite toSprite)
    {
        if (fromTexture != null)
        {
            Rect rectAnimation = new Rect(0, 0, fromTexture.width, fromTexture.height);
            Vector2 spritePivot = new Vector2(0.5f, 0.5f);
            toSprite = Sprite.Create(fromTexture, rectAnimation, spritePivot);
        }
        else
        {
            toSprite = null;
        }
    }

    /// <summary>
    /// Makes a single attempt. On error the GUITexture keeps no new texture, and AddToScroller then
    /// skips that slot.
    /// </summary>
    private System.Collections.IEnumerator LoadTexture(GUITexture texture, string imglink)
    {
        WWW www2 = new WWW(imglink);
        yield return www2;
        if (www2.error == null)
        {
            texture.texture = www2.texture;
        }
    }

    private System.Collections.IEnumerator LoadTextureSpecial(GUITexture texture, string imglink, string imglink2)
    {
        WWW www2 = new WWW(imglink);
        yield return www2;
        if (www2.error == null)
        {
            texture.texture = www2.texture;
        }
        else
        {
            www2 = new WWW(imglink2);
            yield return www2;
            if (www2.error == null)
            {
                texture.texture = www2.texture;
            }
        }
    }

    private System.Collections.IEnumerator CreateMoreGames()
    {
        // Waits 2 seconds before building holders, during which the feature and exit downloads can
        // make progress.
        yield return new WaitForSeconds(2f);
        this.moreGamesTextues = new GUITexture[this._UnInstalledList.Count];
        for (int i = 0; i < this._UnInstalledList.Count; i++)
        {
            GameObject newMoreGui = Instantiate(this.GuiTextuerHolder);
            this.moreGamesTextues[i] = newMoreGui.GetComponent<GUITexture>();
            newMoreGui.transform.parent = this.GuiTextuerHolder.transform.parent.transform;
            // Downloads run one at a time. Each image name is gameId + appExtraImageName + ".jpg",
            // and the GUITexture at index i belongs to entry i.
            yield return StartCoroutine(LoadTexture(
                 this.moreGamesTextues[i],
                images_Link + _UnInstalledList[i].gameId + _UnInstalledList[i].appExtraImageName + ".jpg"));
        }

        yield return new WaitForSeconds(0f);
        // The "already installed" flags are set only by the package-check handlers. When one is
        // set, entry 0 becomes the feature game and entry 1 the exit game, and their images are
        // reloaded. That needs at least one or two entries.
        if (isFeatureGameAlreadyInsatll)
        {
            fetchedFeatureGame = _UnInstalledList[0];
            yield return StartCoroutine(CreateFeatureImage());
        }
        if (isExitGameAlreadyInsatll)
        {
            fetchedExitGame = _UnInstalledList[1];
            yield return StartCoroutine(CreateExitImage());
        }

        yield return new WaitForSeconds(0f);
        // If a feature or exit download started in FetchData has not finished yet, its texture is
        // still null. ConvertTextureToSprite then gives a null sprite, although the ready flag is
        // still set.
        SetFeaturePic();
        SetExitPic();
        AddToScroller();

    }

    /// <summary>
    /// A failed check, read as the package not being there, adds fetchedList[_PackCheckCount] to
    /// the list. The index then advances and the check loop is scheduled again 0.1 s later. It
    /// unsubscribes after each result.
    /// </summary>
    void OnPackageCheckResultMoreGames(AN_PackageCheckResult res)
    {
        if (res.IsSucceeded)
        {
        }
        else
        {
            this._UnInstalledList.Add(this.fetchedList[this._PackCheckCount]);
        }
        this._PackCheckCount++;
        this.Invoke("StarCheckingUnInStallGames", 0.1f);
        AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResultMoreGames;
    }

    private System.Collections.IEnumerator CreateFeatureImage()
    {
        GameObject featureObj = Instantiate(this.GuiTextuerHolder);
        featureTexture = featureObj.GetComponent<GUITexture>();
        featureTexture.transform.parent = this.GuiTextuerHolder.transform.parent.transform;
        // This copy of the URL is stored, but the button listener reads
        // fetchedFeatureGame.marketUrl when it is clicked. A later swap in CreateMoreGames
        // therefore changes where the button leads.
        featureMarketUrl = this.fetchedFeatureGame.marketUrl;
        // Tries gameId + "feature.jpg" first, then gameId + appExtraImageName + ".jpg".
        yield return StartCoroutine(LoadTextureSpecial(
            featureTexture,
            this.images_Link + this.fetchedFeatureGame.gameId + "feature.jpg",
            this.images_Link + this.fetchedFeatureGame.gameId + fetchedFeatureGame.appExtraImageName + ".jpg"));
    }

    /// <summary>
    /// On success it only marks the game as installed, so CreateMoreGames swaps in entry 0.
    /// Otherwise it starts the feature image download.
    /// </summary>
    void OnPackageCheckResultFeature(AN_PackageCheckResult res)
    {
        if (res.IsSucceeded)
        {
            this.isFeatureGameAlreadyInsatll = true;
        }
        else
        {
            StartCoroutine(CreateFeatureImage());
        }
        AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResultFeature;
    }

    private System.Collections.IEnumerator CreateExitImage()
    {
        GameObject exitObj = Instantiate(this.GuiTextuerHolder);
        exitTexture = exitObj.GetComponent<GUITexture>();
        exitTexture.transform.parent = this.GuiTextuerHolder.transform.parent.transform;
        exitMarketUrl = this.fetchedExitGame.marketUrl;
        yield return StartCoroutine(LoadTextureSpecial(
             exitTexture,
                             images_Link + this.fetchedExitGame.gameId + "exitpic.jpg",
            images_Link + this.fetchedExitGame.gameId + fetchedExitGame.appExtraImageName + ".jpg"));

    }

    /// <summary>
    /// Works like the feature handler, but sets the flag that makes CreateMoreGames use entry 1 as
    /// the exit game.
    /// </summary>
    void OnPackageCheckResultExit(AN_PackageCheckResult res)
    {
        if (res.IsSucceeded)
        {
            this.isExitGameAlreadyInsatll = true;
        }
        else
        {
            StartCoroutine(CreateExitImage());
        }
        AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResultExit;
    }

    void SetFeaturePic()
    {

        // Tests only that the GUITexture holder exists, not that its texture loaded. Each call
        // adds one more click listener to the same button.
        if (featureTexture)
        {
            this.isFeaturePicReady = true;
            Sprite mySprite;
            ConvertTextureToSprite(featureTexture.texture as Texture2D, out mySprite);
            featureSprite.sprite = mySprite;
            UnityEngine.UI.Button button = featureSprite.GetComponent<UnityEngine.UI.Button>();
            button.onClick.AddListener(delegate
            {
                OpenUrl(fetchedFeatureGame.marketUrl);
            });
        }
    }

    /// <summary>
    /// Works like SetFeaturePic, but for the exit image. The listener reads
    /// fetchedExitGame.marketUrl when it is clicked.
    /// </summary>
    void SetExitPic()
    {
        if (exitTexture)
        {
            this.isExitPicReady = true;
            Sprite mySprite;
            ConvertTextureToSprite(exitTexture.texture as Texture2D, out mySprite);
            exitSprite.sprite = mySprite;
            UnityEngine.UI.Button button = exitSprite.GetComponent<UnityEngine.UI.Button>();
            button.onClick.AddListener(delegate
            {
                OpenUrl(fetchedExitGame.marketUrl);
            });
        }
    }

    void AddToScroller()
    {
        if (isPortrait)
        {
            // Portrait height is 430 per entry, for example 5 entries give 2150.
            this.ContentScorller.GetComponent<RectTransform>().sizeDelta =
                new Vector2(0f, this._UnInstalledList.Count * 430);
        }
        else
        {
            // Landscape height uses integer division, Count / 2 * 340 + 680. For example 5 entries
            // give 2 * 340 + 680 = 1360.
            this.ContentScorller.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, _UnInstalledList.Count / 2 * 340f + 680f);
        }
        GameObject lastObj = null;
        moreGameSprite = new Sprite[_UnInstalledList.Count];
        // The loop is 1-based, so i-1 indexes the lists and the clones are named MoreGame1,
        // MoreGame2 and so on. moreGamesTextues has the same length as the list, so i-1 stays in
        // range.
        for (int i = 1; i <= this._UnInstalledList.Count; i++)
        {
            GameObject MObj_cop = Instantiate(this.MObj);
            MObj_cop.name = "MoreGame" + i;
            MObj_cop.transform.parent = this.MObj.transform.parent;
            MObj_cop.transform.localPosition = this.MObj.transform.localPosition;
            MObj_cop.transform.localScale = this.MObj.transform.localScale;
            MObj_cop.SetActive(true);
            Sprite toSprite = null;
            // Slots whose download failed still get a clone and a place in the layout, but no
            // sprite, no button listener and no exit-page slot.
            if (this.moreGamesTextues[i - 1].texture)
            {
                ConvertTextureToSprite(this.moreGamesTextues[i - 1].texture as Texture2D, out toSprite);
                this.moreGameSprite[i - 1] = toSprite;
                MObj_cop.GetComponentInChildren<UnityEngine.UI.Image>().sprite = toSprite;
                var urlon = this._UnInstalledList[i - 1].marketUrl;
                // SmallAd2017 gets the first entry's sprite and URL only if that entry's image
                // loaded.
                if (i == 1)
                {
                    SmallAd2017.instance.SetPics(toSprite, urlon);
                }

                UnityEngine.UI.Button button = MObj_cop.GetComponentInChildren<UnityEngine.UI.Image>().GetComponent<UnityEngine.UI.Button>();
                // Only entries 0 to 3 reach the exit page; SetExitPage2Pics ignores higher
                // indexes.
                SetExitPage2Pics(i - 1, toSprite, urlon);
                button.onClick.AddListener(() => { OpenUrl(urlon); });
                this.isMoreGameReady = true;
            }

            // The first clone keeps the template's position. In portrait, each next clone sits 320
            // lower. In landscape, even i goes right (x = 402) on the same row, and odd i starts a
            // new row at x = 0, 320 lower. For example, i = 2 is at (402, y1) and i = 3 is at (0,
            // y1 - 320).
            if (lastObj != null)
            {
                if (isPortrait)
                {
                    MObj_cop.transform.localPosition = lastObj.transform.localPosition + new Vector3(0, -320, 0);
                }
                else
                {
                    if (i % 2 == 0)
                    {
                        MObj_cop.transform.localPosition = new Vector3(402f, lastObj.transform.localPosition.y, 0);
                    }
                    else
                    {
                        MObj_cop.transform.localPosition = new Vector3(0f, lastObj.transform.localPosition.y - 320, 0);
                    }
                }
            }
            lastObj = MObj_cop;
        }
        // Moves the template's parent under the scroll content after all the clones have been
        // placed beside the template.
        this.ParentObj.transform.parent = this.ContentScorller.transform;
    }

    /// <summary>
    /// exitPics and downloadPics each need at least four elements. Both buttons open the same URL,
    /// and each call adds more listeners.
    /// </summary>
    public void SetExitPage2Pics(int currentPic, Sprite newSprite, string urlToOpen)
    {
        if (currentPic > 3)
            return;

        this.exitPics[currentPic].sprite = newSprite;
        UnityEngine.UI.Button button = this.exitPics[currentPic].GetComponent<UnityEngine.UI.Button>();
        UnityEngine.UI.Button button2 = this.downloadPics[currentPic].GetComponent<UnityEngine.UI.Button>();
        button.onClick.AddListener(() => { OpenUrl(urlToOpen); });
        button2.onClick.AddListener(() => { OpenUrl(urlToOpen); });
        return;
    }

    void OpenUrl(string _url)
    {
        Application.OpenURL(_url);
    }
}
