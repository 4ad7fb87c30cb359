/*
 * Builds the big full-screen ad from a config XmlDocument. Initialize parses the "GameName/noof"
 * node for the ad count and flags, copies the banner, exit and more-games flags into
 * ZalviLinHandler.instance, and turns each "bigAdToShow" node into a JMoreGameClass entry.
 * CreateBigAd then downloads one image per entry in sequence into cloned GUITexture holders.
 * AddImages clones MObj once per slot, turns each loaded texture into a sprite and wires its
 * button to that entry's market URL. The call order is Initialize → FetchData →
 * StarCheckingUnInStallGames → CreateBigAd → AddImages, and ShowBigAd needs AddImages to have run
 * first.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class BigAd2017 : MonoBehaviour
{
    /// <summary>
    /// Becomes true once AddImages gives at least one clone a sprite. ZalviLinHandler.ShowCBigAds
    /// will not show the ad until then.
    /// </summary>
    [HideInInspector]
    public bool canShow;
    private GUITexture[] moreGamesTextues;
    public GameObject GuiTextuerHolder;
    public List<JMoreGameClass> fetchedList;
    public string playMod;
    /// <summary>
    /// Static, and set only when the XML value is exactly "1". Nothing here sets it back to false.
    /// </summary>
    public static bool showInvalid;
    public bool canclickable;
    /// <summary>
    /// Static, so it is shared by every instance and lasts for the whole run. OnClickAble opens the
    /// store only while it is still zero.
    /// </summary>
    public static int noOfClickDone;
    public GameObject MObj;
    public GameObject[] allAdsPic;
    public int currentUrlNo;
    private int _PackCheckCount;
    private bool isGameAlreadyInsatll;

    private string images_Link = "https://promo.example/allurl-mg/";
    private string market_Link = "market://details?id=";

    /// <summary>
    /// The default of 6 is replaced by the noOfBigAd attribute. AddImages makes this many clones,
    /// whatever the number of entries.
    /// </summary>
    public int maxCount = 6;
    private List<JMoreGameClass> _UnInstalledList = new List<JMoreGameClass>();

    public void Initialize(XmlDocument xmlDoc)
    {
        // Keeps this object, and the coroutines started on it, alive across scene loads.
        DontDestroyOnLoad(gameObject);
        this.fetchedList = new List<JMoreGameClass>();
        StartCoroutine(FetchData(xmlDoc));
    }

    private System.Collections.IEnumerator FetchData(XmlDocument xmlDoc)
    {
        // Only the first noof node is read. Each GetNamedItem(...).Value expects its attribute to
        // be present on the node.
        XmlNode node_NoOf = xmlDoc.SelectNodes("GameName/noof")[0];
        string noOf = node_NoOf.Attributes.GetNamedItem("noOfBigAd").Value;
        string canclickable_ = node_NoOf.Attributes.GetNamedItem("canclickable").Value;
        string canshowinvalid = node_NoOf.Attributes.GetNamedItem("canshowinvalid").Value;
        string showExit = node_NoOf.Attributes.GetNamedItem("showexit").Value;
        string showbanner = node_NoOf.Attributes.GetNamedItem("showbanner").Value;
        string showmoregames = node_NoOf.Attributes.GetNamedItem("showmoregames").Value;
        // int.Parse throws on text that is not a number. The handler treats any nonzero value as
        // enabled.
        ZalviLinHandler.instance.showBanner = int.Parse(showbanner);
        ZalviLinHandler.instance.showExit = int.Parse(showExit);
        ZalviLinHandler.instance.showMoreGames = int.Parse(showmoregames);
        // Only the exact string "1" turns the flag on. Any other value leaves the field as it was.
        if (canshowinvalid == "1")
        {
            showInvalid = true;
        }
        maxCount = int.Parse(noOf);
        if (canclickable_ == "1")
        {
            canclickable = true;
        }
        moreGamesTextues = new GUITexture[maxCount];
        for (int i = 0; i < maxCount; i++)
        {
            // Takes the i-th bigAdToShow node on each pass, so the XML needs at least maxCount
            // such nodes.
            XmlNode node = xmlDoc.SelectNodes("GameName/bigAdToShow")[i];
            string appName = node.Attributes.GetNamedItem("appName").Value;
            string shouldUse = node.Attributes.GetNamedItem("shouldUse").Value;
            string gameId = node.Attributes.GetNamedItem("appId").Value;
            string comId = node.Attributes.GetNamedItem("comId").Value;
            string marketUrl = node.Attributes.GetNamedItem("url").Value;
            // The texture stays null. Downloaded images are stored in the GUITexture array
            // instead, by the same index.
            JMoreGameClass game = new JMoreGameClass
            {
                comId = comId,
                gameId = gameId,
                marketUrl = marketUrl,
                texture = null,
            };
            this.fetchedList.Add(game);
        }
        // The download chain starts before this coroutine's only yield, so that yield just ends
        // FetchData.
        StarCheckingUnInStallGames();
        yield return new WaitForSeconds(0);
    }

    private System.Collections.IEnumerator CreateBigAd()
    {
        // The array is sized to the entry list, so index i here matches _UnInstalledList[i] in
        // AddImages.
        this.moreGamesTextues = new GUITexture[this._UnInstalledList.Count];
        for (int i = 0; i < this._UnInstalledList.Count; i++)
        {
            GameObject newMoreGui = Instantiate(this.GuiTextuerHolder);
            this.moreGamesTextues[i] = newMoreGui.GetComponent<GUITexture>();
            newMoreGui.transform.parent = this.GuiTextuerHolder.transform.parent.transform;
            // Waiting on the nested coroutine makes the downloads run one after another. Each
            // download first tries gameId + "BigAd" + playMod + ".jpg", then gameId + ".jpg". With
            // 3 entries that is 3 to 6 requests in sequence, and AddImages runs only after the
            // last one.
            yield return StartCoroutine(LoadTextureSpecial(
                this.moreGamesTextues[i],
                images_Link + this._UnInstalledList[i].gameId + "BigAd" + playMod + ".jpg",
                images_Link + this._UnInstalledList[i].gameId + ".jpg")
            );
        }
        AddImages();
    }

    /// <summary>
    /// Because the counter is static and only goes up, the store page opens at most once per run,
    /// and only when canclickable was enabled from the XML.
    /// </summary>
    public void OnClickAble()
    {
        if (canclickable)
        {
            if (noOfClickDone == 0)
            {
                Application.OpenURL(ZalviLin.JAllIDS.moregameUrl);
                noOfClickDone++;
            }
        }
    }

    private void AddImages()
    {
        #region Big Ad Related Work
        GameObject lastObj = null;
        // There are maxCount slots even when fewer textures loaded. Slots past the texture count
        // get no sprite and no listener.
        allAdsPic = new GameObject[maxCount];
        for (int i = 0; i < maxCount; i++)
        {
            GameObject MObj_cop = Instantiate(MObj);
            MObj_cop.name = "MoreGame" + i;
            MObj_cop.transform.parent = MObj.transform.parent;
            MObj_cop.transform.localPosition = MObj.transform.localPosition;
            MObj_cop.transform.localScale = MObj.transform.localScale;
            // GetComponentInChildren also searches the clone itself, so this zeroes the first
            // RectTransform found on the clone or under it.
            MObj_cop.GetComponentInChildren<RectTransform>().sizeDelta = Vector2.zero;
            allAdsPic[i] = MObj_cop;
            Sprite toSprite = null;
            // The bounds check covers maxCount being larger than the entry count. A null texture
            // means both downloads failed, so that slot is skipped.
            if (i < this.moreGamesTextues.Length && this.moreGamesTextues[i].texture)
            {
                ConvertTextureToSprite(this.moreGamesTextues[i].texture as Texture2D, out toSprite);
                MObj_cop.GetComponentInChildren<UnityEngine.UI.Image>().sprite = toSprite;
                UnityEngine.UI.Button button = MObj_cop.GetComponentInChildren<UnityEngine.UI.Image>().GetComponent<UnityEngine.UI.Button>();
                // A fresh local is made on each pass, so each button's lambda captures its own
                // entry's URL.
                var urlon = this._UnInstalledList[i].marketUrl;

                button.onClick.AddListener(() => { OpenUrl(urlon); });
                this.canShow = true;
            }
            lastObj = MObj_cop;
        }
        #endregion
    }

    public void ShowBigAd()
    {
        // The loop starts at 1, so every slot but the first is hidden. Slot 0 is then shown.
        for (int i = 1; i < allAdsPic.Length; i++)
        {
            allAdsPic[i].SetActive(false);
        }
        currentUrlNo = 0;
        allAdsPic[currentUrlNo].SetActive(true);
        // ZalviLinHandler.OnCloseBigAd opens this URL on the first close.
        ZalviLinHandler.instance.closeUrl = _UnInstalledList[currentUrlNo].marketUrl;
    }

    /// <summary>
    /// Builds the sprite from the whole texture with a centred pivot. There is no null check here;
    /// AddImages checks the texture before calling.
    /// </summary>
    private void ConvertTextureToSprite(Texture2D fromTexture, out Sprite toSprite)
    {
        Rect rectAnimation = new Rect(0, 0, fromTexture.width, fromTexture.height);
        Vector2 spritePivot = new Vector2(0.5f, 0.5f);
        toSprite = Sprite.Create(fromTexture, rectAnimation, spritePivot);
    }

    private void OpenUrl(string _url)
    {
        Application.OpenURL(_url);
    }

    /// <summary>
    /// The second URL is requested only if the first request reports an error. If both fail, the
    /// GUITexture keeps its old texture.
    /// </summary>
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

    private void StarCheckingUnInStallGames()
    {
        // This assigns the same list object, not a copy. A Clear() on _UnInstalledList therefore
        // also empties fetchedList.
        _UnInstalledList = fetchedList;
        StartCoroutine(CreateBigAd());
    }

    /// <summary>
    /// Rebuilds the list with only the first entry of JMoreGameList.instance._UnInstalledList, so
    /// that list must not be empty. It then reruns CreateBigAd, which makes a new set of holders
    /// and MObj clones.
    /// </summary>
    public void CallBackFinishWork()
    {
        if (_UnInstalledList.Count > 0)
            _UnInstalledList.Clear();
        _UnInstalledList = new List<JMoreGameClass>();
        _UnInstalledList.Add(JMoreGameList.instance._UnInstalledList[0]);
        StartCoroutine(CreateBigAd());
    }

    /// <summary>
    /// Records one package-check result and counts it, then schedules StarCheckingUnInStallGames
    /// 0.15 s later. It unsubscribes itself, so it handles a single result per subscription.
    /// </summary>
    void OnPackageCheckResult(AN_PackageCheckResult res)
    {
        if (res.IsSucceeded)
        {
            isGameAlreadyInsatll = true;
        }
        _PackCheckCount++;
        Invoke("StarCheckingUnInStallGames", 0.15f);
        AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResult;
    }
}
