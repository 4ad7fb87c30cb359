/*
 * Acts as the central show and hide controller for the ad canvas. Awake stores a static instance
 * and fetches BigAd2017, SmallAd2017 and JMoreGameList from the same GameObject. Each Show method
 * checks a readiness flag from one of those components, plus the show flags that
 * BigAd2017.FetchData copies in. It then calls HideAllToShow, enables its own panel along with
 * canvas_Ads and camera_Ads, and sets isShowing. HideAll turns everything off and clears isShowing
 * 0.25 s later.
 */
using UnityEngine;

public class ZalviLinHandler : MonoBehaviour
{
    public Canvas canvas_Ads;
    public static ZalviLinHandler instance;
    private BigAd2017 _bigAd2017;
    private SmallAd2017 _smallAd2017;
    private JMoreGameList _moreGameList;
    [HideInInspector]
    public bool isShowing;
    [HideInInspector]
    public int showBanner;
    [HideInInspector]
    public int showExit;
    public GameObject exitPage;
    public GameObject bigAd;
    public GameObject smallAd;
    public GameObject camera_Ads;
    public GameObject exitpage2;
    public GameObject freeCreditPage;
    public GameObject[] moreGameContent;
    string JPlusState;

    [HideInInspector]
    public int showMoreGames;

    public GameObject[] exitPageInfoContent;
    /// <summary>
    /// Set by BigAd2017.ShowBigAd to the first big-ad entry's market URL.
    /// </summary>
    public string closeUrl;
    /// <summary>
    /// Counts how many times the big ad has been closed through OnCloseBigAd. Nothing here resets
    /// it.
    /// </summary>
    public int noOfTimeClose;

    void Awake()
    {
        instance = this;
        // GetComponent gives null when a component is absent, and later calls use these fields
        // without checking.
        _bigAd2017 = GetComponent<BigAd2017>();
        _smallAd2017 = GetComponent<SmallAd2017>();
        _moreGameList = GetComponent<JMoreGameList>();
    }

    void Start()
    {

    }

    /// <summary>
    /// The "Show" branch does nothing, and the state is cleared either way.
    /// </summary>
    void CheckJPlusState()
    {
        if (JPlusState == "Show")
        {

        }
        JPlusState = string.Empty;
    }

    void HideGPlus()
    {

    }

    public void ShowExitPage()
    {
        // Needs SetExitPic to have run with an exit holder, and showExit to be nonzero.
        if(_moreGameList.isExitPicReady && showExit != 0)
        {
            HideAllToShow();
            exitPage.SetActive(true);
            canvas_Ads.enabled = true;
            camera_Ads.SetActive(true);
            isShowing = true;
        }
    }

    public void ShowExitPage2()
    {
        if (_moreGameList.isMoreGameReady && showMoreGames != 0)
        {
            HideAllToShow();
            exitpage2.SetActive(true);
            canvas_Ads.enabled = true;
            camera_Ads.SetActive(true);
            isShowing = true;
        }
    }

    void HideBanner()
    {
        if (JAdController.instance)
            JAdController.instance.HideBanner();
    }

    /// <summary>
    /// ShowBigAd runs before the panel is turned on, so only the first ad slot is visible when it
    /// appears.
    /// </summary>
    public void ShowCBigAds()
    {
        if (_bigAd2017.canShow)
        {
            // With no-ads purchased it returns before hiding anything else, so the current panels
            // stay as they are.
            if (JAdController.IsNoAdsPurchased())
            {
                return;
            }
            HideAllToShow();
            _bigAd2017.ShowBigAd();
            bigAd.SetActive(true);
            canvas_Ads.enabled = true;
            camera_Ads.SetActive(true);
            isShowing = true;
        }
    }

    /// <summary>
    /// Unlike HideAllToShow, this also stops the small-ad tween and closes the free-credit page,
    /// and it does not hide the banner.
    /// </summary>
    public void HideAll()
    {
        CheckJPlusState();
        HideMoreGame();
        smallAd.SetActive(false);
        _smallAd2017.DeTween();
        bigAd.SetActive(false);
        exitPage.SetActive(false);
        exitpage2.SetActive(false);
        camera_Ads.SetActive(false);
        canvas_Ads.enabled = false;
        freeCreditPage.SetActive(false);
        // Because of the 0.25 s delay, isShowing stays true for a short time after the panels are
        // hidden.
        this.Invoke("ResetIsShowing", 0.25f);
    }

    public void ShowFreeCredit()
    {
        freeCreditPage.SetActive(true);
        canvas_Ads.enabled = true;
        camera_Ads.SetActive(true);
        isShowing = true;
    }

    void ResetIsShowing()
    {
        isShowing = false;
    }

    /// <summary>
    /// Clears everything before a Show method turns its own panel on. It leaves freeCreditPage and
    /// isShowing as they are.
    /// </summary>
    public void HideAllToShow()
    {
        HideBanner();
        HideMoreGame();
        smallAd.SetActive(false);
        bigAd.SetActive(false);
        exitPage.SetActive(false);
        exitpage2.SetActive(false);
        camera_Ads.SetActive(false);
        canvas_Ads.enabled = false;
        HideGPlus();
    }

    public void HideMoreGame()
    {
        for (int i = 0; i < this.moreGameContent.Length; i++)
        {
            this.moreGameContent[i].SetActive(false);
        }
    }

    public void OpenAppStore()
    {
        Application.OpenURL(ZalviLin.JAllIDS.moregameUrl);
    }

    /// <summary>
    /// Decides the toggle from the first element's state, so exitPageInfoContent needs at least one
    /// element.
    /// </summary>
    public void OnShowInfoExitPage()
    {
        if (this.exitPageInfoContent[0].activeInHierarchy)
            SetInfoContentVisibilityTo(false);
        else
            SetInfoContentVisibilityTo(true);
    }

    void SetInfoContentVisibilityTo(bool val)
    {
        foreach (GameObject go in this.exitPageInfoContent)
        {
            go.SetActive(val);
        }
    }

    /// <summary>
    /// If the list is not ready or more-games is turned off, it opens the store URL instead.
    /// </summary>
    public void ShowMoreGame()
    {
        if (_moreGameList.isMoreGameReady && showMoreGames != 0)
        {
            HideAllToShow();
            for (int i = 0; i < this.moreGameContent.Length; i++)
            {
                moreGameContent[i].SetActive(true);
            }
            canvas_Ads.enabled = true;
            camera_Ads.SetActive(true);
            isShowing = true;
        }
        else
        {
            Application.OpenURL(ZalviLin.JAllIDS.moregameUrl);
        }
    }

    /// <summary>
    /// Unlike the other Show methods, this does not set isShowing.
    /// </summary>
    public void ShowCBannerAds()
    {
        if (_smallAd2017.canShow && showBanner != 0)
        {
            if (JAdController.IsNoAdsPurchased())
            {
                return;
            }
            HideAllToShow();
            smallAd.SetActive(true);
            canvas_Ads.enabled = true;
            camera_Ads.SetActive(true);
        }
    }

    /// <summary>
    /// On the first close, when canclickable is on, it opens closeUrl and keeps the ad up. Later
    /// closes hide everything.
    /// </summary>
    public void OnCloseBigAd()
    {
        if (this.noOfTimeClose < 1 && this._bigAd2017.canclickable)
        {
            this.noOfTimeClose++;
            OpenUrl(this.closeUrl);
            return;
        }
        HideAll();
    }

    private void OpenUrl(string _url)
    {
        Application.OpenURL(_url);
    }


    /// <summary>
    /// Both known types set the same anchored position, and any other string leaves it unchanged.
    /// </summary>
    public void ChangePositionOfCBanner(string type)
    {
        switch (type)
        {
            case "Fail":
                _smallAd2017.adPic.GetComponent<RectTransform>().anchoredPosition = new Vector3(115, -47f, 0f);
                break;
            case "Com":
                _smallAd2017.adPic.GetComponent<RectTransform>().anchoredPosition = new Vector3(115, -47f, 0f);
                break;
        }
    }
}
