/*
 * Runs the main menu of a vehicle game. It slides UI pages in and out with iTween and tracks the
 * page on show in the string currentPage. The player picks a level and a vehicle, and the menu
 * then loads a highway scene. Each page change pairs a DeTween call on the outgoing page with a
 * delayed Invoke of the incoming Tween method, and that Tween method records its page name so
 * OnShop and HandleBackEvent know what to undo. Coins, unlocks and video counts live in GameData,
 * while ads, sign-in, purchases and reward videos go to JAllCalls and related singletons, whose
 * results come back through the OnCallBack methods, which the editor calls directly.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class Menu : MonoBehaviour
{

    /// <summary>
    /// Public static handle assigned in Awake; each new Menu that wakes overwrites it.
    /// </summary>
    public static Menu instance;

    /// <summary>
    /// The currency bar moves with every page: to local y 450 for the menu and settings, y 0 for
    /// the store, level and vehicle pages, and about 250 when those pages slide out.
    /// </summary>
    public GameObject currenyButton;
    /// <summary>
    /// Holds "Menu", "Settings", "Store", "LevelSelection" or "PlayerSelection", set by the
    /// matching Tween method. The switches in OnShop and HandleBackEvent compare against these
    /// exact strings, so a renamed page must be renamed in all three places.
    /// </summary>
    string currentPage;
    /// <summary>
    /// Page that was showing when the store opened; HandleBackEvent slides it back in when the
    /// store is left.
    /// </summary>
    string lastPage;
    public Text coinText;
    public GameObject bottom_Menu;
    public GameObject title;
    public GameObject settingPage;
    public GameObject shopPage;
    public GameObject bottomStep_Store;
    public GameObject topStore;
    public AudioSource audioSourceBg;

    /// <summary>
    /// TweenPlayerSelection sets its Index parameter to 0 and DeTweenPlayerSelection sets it to 1.
    /// </summary>
    public Animator bgAnim;

    public GameObject levelSelectionPage;
    public GameObject bottom_LS;
    public GameObject top_LS;

    /// <summary>
    /// Level number from the last OnLevelClick; the "Level" reward branch reads it when the video
    /// callback arrives.
    /// </summary>
    int currentLevelClick;

    /// <summary>
    /// Four bars of the vehicle page. TweenPlayerSelection brings each to local 0,0, and
    /// DeTweenPlayerSelection pushes each 256 units off its own side.
    /// </summary>
    public GameObject topBar_PS;
    public GameObject bottomBar_PS;
    public GameObject letBar_PS;
    public GameObject rightBar_PS;
    public GameObject preBtn;
    public GameObject nextBtn;
    /// <summary>
    /// Only one of these two is active at a time; CheckPlayerDetail picks it from
    /// GameData.IsPlayerUnlock.
    /// </summary>
    public GameObject lockPlayerButton;
    public GameObject unlockPlayerButtons;
    public Image maxSpeed_IMG;
    public Image acceleration_IMG;
    public Image handling_IMG;
    public Text priceText;
    public GameObject[] players;
    /// <summary>
    /// Selected vehicle, read from GameData in Awake and stepped between 1 and 18 by the next and
    /// previous buttons. It indexes players, the three stat arrays, price, priceString and
    /// watchCount_Player, so each of them needs an entry at every reachable index.
    /// </summary>
    int playerIndex = 1;
    /// <summary>
    /// Fill fractions for the three stat bars, one per vehicle index (19 entries, indices 0 to 18).
    /// CheckPlayerDetail copies the entry at playerIndex into Image.fillAmount, where 0 is empty
    /// and 1 is full.
    /// </summary>
    float[] maxSpeed = new float[] { 0.5f, 0.6f, 0.77f, 0.82f, 0.72f, 0.8f, 0.84f, 0.88f, 0.9f, 0.67f, 0.6f, 0.82f, 0.77f, 0.8f, 0.95f, 1f, 1f,1f,1f };
    float[] accel = new float[] { 0.5f, 0.82f, 0.72f, 0.8f, 0.84f, 0.88f, 0.9f, 0.67f, 0.6f, 0.6f, 0.77f, 0.82f, 0.77f, 0.8f, 0.95f, 1f, 1f, 1f, 1f };
    float[] handling = new float[] { 0.8f, 0.84f, 0.88f, 0.9f, 0.67f, 0.5f, 0.82f, 0.72f, 0.6f, 0.6f, 0.77f, 0.82f, 0.77f, 0.8f, 0.95f, 1f, 1f, 1f ,1f };
    /// <summary>
    /// Coin cost per vehicle index, charged by OnBuyCarWithCoins; index 0 costs nothing.
    /// </summary>
    int[] price = new int[] { 0, 8000, 18000, 40000, 80000, 120000, 160000, 200000, 220000, 300000, 350000, 400000, 420000, 480000, 490000, 500000, 550000 , 600000, 650000, 6500000, 700000};
    /// <summary>
    /// Display text for the same index as price, written with lakh-style grouping, so 120000
    /// appears as 1,20,000. CheckPlayerDetail shows this text and never formats price itself.
    /// </summary>
    string[] priceString = new string[] {"0", "8,000", "18,000", "40,000", "80,000", "1,20,000" ,
                                        "1,60,000", "2,00,000", "2,20,000", "3,00,000", "3,50,000", "4,00,000", "4,20,000", "4,80,000", "4,90,000", "5,00,000", "5,50,000"
                                        , "6,00,000", "6,50,000", "7,00,000"};
    public Text watchCountText_Player;

    /// <summary>
    /// Videos needed to unlock each level, indexed by level number. OnCallBackVideo unlocks a level
    /// once its stored view count reaches the entry, so level 1 needs 5 views.
    /// </summary>
    [HideInInspector]
    int[] watchCount_Level = new int[] { 0, 5, 10, 3, 3 ,4, 4, 5 , 5 , 6, 6, 7, 7,8,8,9,9,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10};
    /// <summary>
    /// Videos needed per vehicle index, compared against GameData's stored view count for that
    /// vehicle.
    /// </summary>
    [HideInInspector]
    int[] watchCount_Player = new int[] { 0, 3, 3, 3, 3, 4 ,4,5,5,6,6,7,7,8,8,9,9,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10};

    /// <summary>
    /// Tips for the loading page; LoadGame shows one picked at random.
    /// </summary>
    string[] msg = new string[] { "Always choose fastest vehicles to complete on time", "Use of Seat Belt Safety Restraint Saves Lives", "Wearing your seat belt is legally required and for good reason",
                                    "Wear Your Seat Belt While Driving" ,"Upgrade your  vehicle for better performance ", "Rate if you like the game, Rating will help improve the game ", "Follow us on facebook to get new free games",
                                    "Subscribe to our channel for tip and trick for game play" };
    public GameObject exitPage;
    public GameObject loadingPage;
    public Text msgTxt;

    /// <summary>
    /// Static, so it keeps its value across scene loads. LoadGame always picks the sunny highway
    /// while it is 3 or less, and this class only reads it.
    /// </summary>
    public static int seasonCount;

    /// <summary>
    /// Coins granted by the next doubled reward. OnWatchToGetCoins resets it to 500, and each coin
    /// reward in OnCallBackVideo doubles it.
    /// </summary>
    public static int nextRewardPrice;
    /// <summary>
    /// Views counted this session toward the current unlock, reset to 0 when the unlock happens.
    /// The unlock test itself reads GameData's stored count, not this field.
    /// </summary>
    int watchCount;
    /// <summary>
    /// Chooses the OnCallBackVideo branch: "Coins", "DoubleRewardPrice", "Player" or "Level". It is
    /// set before the video is requested and read when the callback comes back.
    /// </summary>
    string rewardType = string.Empty;

    /// <summary>
    /// CheckBgMusic is unrelated; these sprites are swapped onto signGImage and signFImage by the
    /// sign-in callbacks to show whether an account is connected.
    /// </summary>
    public Sprite signOutG;
    public Sprite signInG;
    public Image signGImage;

    public Sprite signOutFb;
    public Sprite signInFb;
    public Image signFImage;


    /// <summary>
    /// Static count of menu starts that ShowAdvanceAd uses to choose between the big ad and the
    /// menu ad.
    /// </summary>
    public static int countSBig;
    /// <summary>
    /// Static count that LoadInAppPopup uses to show its deal popup on alternate calls.
    /// </summary>
    public static int dealShowCount;

    float clicktime;

    /// <summary>
    /// SetAvailablityList shows exactly one of these two objects.
    /// </summary>
    public GameObject freecredit_LS;
    public GameObject youtubeSubs_LS;

    /// <summary>
    /// Returns the required views for a level number with no range check; valid numbers are 0
    /// through 32.
    /// </summary>
    public int GetWatchCountLevel(int count)
    {
        return watchCount_Level[count];
    }

  

    /// <summary>
    /// Runs before Start, so instance, the music volume and playerIndex are ready before any page
    /// tween.
    /// </summary>
    void Awake()
    {
        // Whenever the RCC settings object exists, its controller type is forced to Mobile.
        if (RCC_Settings.instance)
        {
            Debug.Log("Found");
            RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Mobile;
        }

        // Set before anything else in the scene looks it up through the static handle.
        instance = this;
        CheckBgMusic();
        playerIndex = GameData.GetCurrentPlayerNo();

    }

    // Use this for initialization
    void Start()
    {
            // The entry ad is requested before the first page is chosen. A return marked "Com"
            // goes straight to vehicle selection, and any other value opens the main menu.
            ShowAdvanceAd();
            HideBanner();
        if (GameData.GetComeFrom() == "Com")
        {
            TweenPlayerSelection();
        }
        else
        {
            TweenMenu();
        }

        HideBanner();

        // Clears the marker, so a later load of this scene opens on the main menu unless the
        // marker is set again.
        GameData.SetComeFrom(string.Empty);


    }

    public void UpdateCurrency()
    {
        // Concatenating string.Empty turns the coin count into the label text.
        coinText.text = GameData.GetCoins()+string.Empty;
    }

    public void TweenMenu()
    {
        // Recorded before the slide starts so a back or store press during the animation still
        // sees the menu as current.
        currentPage = "Menu";

        // Slides the bottom bar and title in over 0.45 s. DeTweenMenu sends them to y -450 and
        // scale 0 with the same timing.
        iTween.MoveTo(bottom_Menu, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.45, "delay",  0, "easetype", iTween.EaseType.easeOutSine));
        iTween.ScaleTo(title, iTween.Hash("x", 1, "y", 1, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(currenyButton, iTween.Hash("x", 0, "y", 450, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));

    }

    /// <summary>
    /// Leaves the currency bar in place; the incoming page's Tween method moves it.
    /// </summary>
    public void DeTweenMenu()
    {
        iTween.MoveTo(bottom_Menu, iTween.Hash("x", 0, "y", -450, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        iTween.ScaleTo(title, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));

    }

    /// <summary>
    /// The 0.25 s Invoke starts the next page while the menu is still leaving. Invoke finds the
    /// method by its name string, so renaming TweenLevelSelection would break this call without a
    /// compile error.
    /// </summary>
    public void OnNextAtMenu()
    {
        DeTweenMenu();
        Invoke("TweenLevelSelection", 0.25f);
    }


    public void OnSettingClick()
    {
        DeTweenMenu();
        Invoke("TweenSettings", 0.25f);
    }

    /// <summary>
    /// Saves the current page as lastPage and slides it out so HandleBackEvent can return there. A
    /// page name outside the four cases slides nothing out, but the store still opens.
    /// </summary>
    public void OnShop()
    {
        lastPage = currentPage;
        switch (lastPage)
        {
            case "Menu":
                DeTweenMenu();
                break;
            case "LevelSelection":
                DeTweenLevelSelection();
                break;
            case "Settings":
                DeTweenSettings();
                break;
            case "PlayerSelection":
                DeTweenPlayerSelection();
                break;
        }

        Invoke("TweenShop", 0.25f);
    }

    void TweenSettings()
    {
        // Each page Tween asks for an ad tagged with its page name. ShowAd passes the tag and both
        // numbers unchanged to JAllCalls.ShowAdAt.
        StartCoroutine(ShowAd("settings",0.45f,0.45f));
        currentPage = "Settings";
        iTween.MoveTo(settingPage, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(currenyButton, iTween.Hash("x", 0, "y", 450, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
    }

    void DeTweenSettings()
    {
        // Slides the settings page up to local y 1526, off the top of the view.
        iTween.MoveTo(settingPage, iTween.Hash("x", 0, "y", 1526, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
    }

    void TweenShop()
    {
        // The store page, both store bars and the currency bar all move to local 0,0. DeTweenShop
        // sends the page right to x 1526, the bars to y -256 and 256, and the currency bar to y
        // 250.
        StartCoroutine(ShowAd("store", 0.45f, 0.45f));
        currentPage = "Store";
        iTween.MoveTo(shopPage, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(bottomStep_Store, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(topStore, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(currenyButton, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
    }

    void DeTweenShop()
    {
        iTween.MoveTo(shopPage, iTween.Hash("x", 1526, "y", 0, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(bottomStep_Store, iTween.Hash("x", 0, "y", -256, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(topStore, iTween.Hash("x", 0, "y", 256, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(currenyButton, iTween.Hash("x", 0, "y", 250, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
    }



    /// <summary>
    /// Any stored Music value other than exactly "On", including a key that was never set, mutes
    /// the background source.
    /// </summary>
    public void CheckBgMusic()
    {
        if ((PlayerPrefs.GetString("Music") != ("On")))
        {
            audioSourceBg.volume = 0f;
        }
        else
        {
            audioSourceBg.volume = 1f;
        }
    }


    /// <summary>
    /// Schedules a local reminder through JNotification when one exists, then slides the menu back
    /// in if it is the current page.
    /// </summary>
    public void OnClaimDailyReward()
    {
        if (JNotification.instance)
        {
            JNotification.instance.ScheduleLocalNotification("Today Bonus is available Tap to play and claim", 86400, 4444);
        }
        if (currentPage == "Menu")
        {
            TweenMenu();
        }

    }


    /// <summary>
    /// Reached through Invoke from the menu, the back handler and the store return, so it must not
    /// assume which page is leaving.
    /// </summary>
    public void TweenLevelSelection()
    {
        StartCoroutine(ShowAd("levelsel", 0.45f, 0.45f));
        currentPage = "LevelSelection";
        iTween.MoveTo(levelSelectionPage, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        // The bottom bar and currency bar wait 0.45 s, the length of the page slide, so they
        // arrive after the page.
        iTween.MoveTo(bottom_LS, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.45, "delay", 0.45, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(currenyButton, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.45, "delay", 0.45, "easetype", iTween.EaseType.easeOutSine));

    }


    /// <summary>
    /// The order is reversed here: the bars leave at once, and the page leaves to x 2048 after 0.45
    /// s.
    /// </summary>
    public void DeTweenLevelSelection()
    {
        iTween.MoveTo(levelSelectionPage, iTween.Hash("x", 2048, "y", 0, "islocal", true, "time", 0.45, "delay", 0.45, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(bottom_LS, iTween.Hash("x", 0, "y", -250, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(currenyButton, iTween.Hash("x", 0, "y", 250, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));

    }

    /// <summary>
    /// A locked level never opens. It starts the video unlock flow for that level instead. An
    /// unlocked level is passed to GameData.SetMode before the page changes.
    /// </summary>
    public void OnLevelClick(int _levelNo)
    {
        // Stored before the lock check because the "Level" reward branch reads it when the video
        // callback arrives.
        currentLevelClick = _levelNo;
        if (!GameData.IsLevelUnLock(_levelNo))
        {
            OnWatchToUnlockLevel();
            return;
        }

        GameData.SetMode(_levelNo);
        DeTweenLevelSelection();
        Invoke("TweenPlayerSelection", 0.25f);
    }
    void TweenPlayerSelection()
    {
        // Also called from Start on a return marked "Com", so it runs without the level page
        // having been shown. The side bars slide in after 0.25 s, the top and bottom bars at once,
        // and the vehicle display is then rebuilt.
        bgAnim.SetInteger("Index", 0);
        HideBanner();
        StartCoroutine(ShowAd("upgradepage", 0.45f, 0.45f));
        currentPage = "PlayerSelection";
        iTween.MoveTo(letBar_PS, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.45, "delay", 0.25, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(rightBar_PS, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.45, "delay", 0.25, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(bottomBar_PS, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(topBar_PS, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(currenyButton, iTween.Hash("x", 0, "y", 0, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));


        CheckPlayerDetail();

    }
    void DeTweenPlayerSelection()
    {
        bgAnim.SetInteger("Index", 1);
        iTween.MoveTo(letBar_PS, iTween.Hash("x", -256, "y", 0, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(rightBar_PS, iTween.Hash("x", 256, "y", 0, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(bottomBar_PS, iTween.Hash("x", 0, "y", -256, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(topBar_PS, iTween.Hash("x", 0, "y", 256, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        iTween.MoveTo(currenyButton, iTween.Hash("x", 0, "y", 256, "islocal", true, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));


    }

    /// <summary>
    /// Equal coins are enough. With 18000 coins and playerIndex 2, the cost of 18000 leaves 0 and
    /// unlocks the vehicle. The page is then rebuilt so the lock button gives way to the unlocked
    /// buttons.
    /// </summary>
    public void OnBuyCarWithCoins()
    {
        if (GameData.GetCoins() >= price[playerIndex])
        {
            GameData.SetCoins(GameData.GetCoins() - price[playerIndex]);
            GameData.UnlockPlayer(playerIndex);
            UpdateCurrency();
            PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.playerIsUnlock_Succ);
            CheckPlayerDetail();
        }
        else
        {
            PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.insufficentCoins);
        }
    }

    /// <summary>
    /// Rebuilds the vehicle page from playerIndex alone: price text, remaining videos, the active
    /// model, the lock buttons and the stat bars.
    /// </summary>
    public void CheckPlayerDetail()
    {
        priceText.text = priceString[playerIndex];
        // Remaining views are the required count minus the stored views. For index 5, which needs
        // 4, with 1 stored view the label reads 3x.
        int watchVideo = watchCount_Player[playerIndex] - GameData.AlreadyWatchVideo(playerIndex, "Player");
        watchCountText_Player.text = watchVideo +"x";

        // Every model is switched off first so only the selected one shows.
        foreach (GameObject player in players)
        {
            player.SetActive(false);
        }

        players[playerIndex].SetActive(true);
        if (GameData.IsPlayerUnlock(playerIndex))
        {
            lockPlayerButton.SetActive(false);
            unlockPlayerButtons.SetActive(true);
        }
        else
        {
            lockPlayerButton.SetActive(true);
            unlockPlayerButtons.SetActive(false);
        }

        maxSpeed_IMG.fillAmount = maxSpeed[playerIndex];
        acceleration_IMG.fillAmount = accel[playerIndex];
        handling_IMG.fillAmount = handling[playerIndex];
    }


    /// <summary>
    /// Stops at 18, the last index of the stat arrays. OnPrePlayer stops at 1, so stepping never
    /// reaches index 0.
    /// </summary>
    public void OnNextPlayer()
    {
        if (playerIndex < 18)
        {
            playerIndex = playerIndex + 1;
            CheckPlayerDetail();
        }
    }

    public void OnPrePlayer()
    {
        if (playerIndex > 1)
        {
            playerIndex = playerIndex - 1;
            CheckPlayerDetail();
        }
    }





    /// <summary>
    /// Stores the chosen vehicle in GameData before the loading coroutine starts; Awake reads it
    /// back the next time this scene loads.
    /// </summary>
    public void OnNextAt_PS()
    {
        GameData.SetCurrentPlayerNo(playerIndex);
        StartCoroutine(LoadGame());

    }

    /// <summary>
    /// Steps back one page: from the store to lastPage, from settings or level selection to the
    /// menu, and from vehicle selection to level selection. On the menu it does nothing.
    /// </summary>
    public void HandleBackEvent()
    {
        switch (currentPage)
        {
            case "Menu":
                break;
            case "Store":
                // The return page is scheduled before DeTweenShop runs, but the 0.25 s delay still
                // makes the store start leaving first.
                switch (lastPage)
                {
                    case "Menu":
                        Invoke("TweenMenu", 0.25f);
                        break;
                    case "LevelSelection":
                        Invoke("TweenLevelSelection", 0.25f);
                        break;
                    case "PlayerSelection":
                        Invoke("TweenPlayerSelection", 0.25f);
                        break;
                    case "Settings":
                        Invoke("TweenSettings", 0.25f);
                        break;
                }
                DeTweenShop();
                break;
            case "Settings":
                DeTweenSettings();
                Invoke("TweenMenu", 0.25f);
                break;
            case "LevelSelection":
                DeTweenLevelSelection();
                Invoke("TweenMenu", 0.25f);
                break;
            case "PlayerSelection":
                DeTweenPlayerSelection();
                Invoke("TweenLevelSelection", 0.25f);
                break;
        }

    }

    void Update()
    {
        // The escape key toggles the exit page rather than stepping back through pages.
        if (Input.GetKeyDown("escape"))
        {
            HandleExitPage();
        }
    }

    public void OnQuite()
    {
        Application.Quit();
    }

    void HandleExitPage()
    {
        // activeInHierarchy is false when a parent is inactive, so an exit page under a hidden
        // parent counts as hidden and gets shown.
        if (exitPage.activeInHierarchy)
        {
            HideExitPage();
        }
        else
        {
            ShowExitPage();
        }
    }

    public void ShowExitPage()
    {
        // JAllCalls is told before the local exit page appears, and HideExitPage calls its HideAll
        // before hiding the page.
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowExitPage();
        }
        exitPage.SetActive(true);
        
    }
    public void HideExitPage()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.HideAll();
        }
        exitPage.SetActive(false);
    }

    /// <summary>
    /// Shows the loading page with a random tip and asks for a direct ad after 0.25 s. It then
    /// waits another 4 s, 4.25 s in all, before it hides the banner and loads a highway scene by
    /// name. Each scene name must be in the build settings.
    /// </summary>
    IEnumerator LoadGame()
    {
        ShowBanner();
        msgTxt.text = string.Empty + msg[UnityEngine.Random.Range(0, msg.Length)];
        loadingPage.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowDirectAds();
        }
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(3f);
        HideBanner();

        // While seasonCount is 0 to 3, the sunny scene is used. From 4 upward, one of three scenes
        // is picked at random.
        if (seasonCount <= 3)
        {
            Application.LoadLevel("HighwaySunny");
        }
        else
        {
            // The integer overload of Random.Range excludes its maximum, so this yields 0, 1 or 2
            // with equal chance.
            switch (UnityEngine.Random.Range(0, 3))
            {
                case 0:
                    Application.LoadLevel("HighwaySunny");
                    break;
                case 1:
                    Application.LoadLevel("HighwayRainy");
                    break;
                case 2:
                    Application.LoadLevel("HighwayNight");
                    break;
                default:
                    Application.LoadLevel("HighwaySunny");
                    break;
            }
        }


    }

    /// <summary>
    /// Shows a wait popup and requests the video 1 s later. rewardType is set first so the callback
    /// unlocks the vehicle at the current playerIndex.
    /// </summary>
    public void OnWatchToUnlockPlayer()
    {
        rewardType = "Player";
        PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.retry, PopUpManager.TypeOfMessage.pleaseWait);
        Invoke("ShowRewardVideo", 1f);
    }

    /// <summary>
    /// Same flow as the vehicle unlock, for the level stored in currentLevelClick.
    /// </summary>
    public void OnWatchToUnlockLevel()
    {
        Debug.Log("Unlocking by video");
        PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.retry, PopUpManager.TypeOfMessage.pleaseWait);
        rewardType = "Level";
        Invoke("ShowRewardVideo", 1f);
    }

    /// <summary>
    /// In the editor the reward callback runs at once, so reward flows can be tried without an ad
    /// service. Outside the editor this method never calls OnCallBackVideo itself.
    /// </summary>
    public void ShowRewardVideo()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.GiveRewards();
        }
        if (Application.isEditor)
        {
            OnCallBackVideo();
        }
    }

    /// <summary>
    /// Starts a new doubling sequence at 500 and requests the video straight away, with no wait
    /// popup.
    /// </summary>
    public void OnWatchToGetCoins()
    {
        nextRewardPrice = 500;
        rewardType = "Coins";

        if (JAllCalls.instance)
        {
            JAllCalls.instance.GiveRewards();
        }
        if (Application.isEditor)
        {
            OnCallBackVideo();
        }
    }

    public void DoubleRewardPrice()
    {
        // Selects the doubled branch and requests the video after 1.5 s.
        rewardType = "DoubleRewardPrice";
       Invoke("ShowRewardVideo",1.5f);
        if (Application.isEditor)
        {
            OnCallBackVideo();
        }
    }

    /// <summary>
    /// Applies the reward named by rewardType; an unknown or empty value does nothing.
    /// </summary>
    public void OnCallBackVideo()
    {
        switch (rewardType)
        {
            case "Coins":
                // Grants a fixed 500 and doubles nextRewardPrice. After one coins video it is
                // 1000, so a following DoubleRewardPrice grants 1000 and raises it to 2000.
                GameData.SetCoins(GameData.GetCoins() + 500);
                if (JNotification.instance)
                {
                    JNotification.instance.ToastMessage("Successfully Get " + 500 + " Coins");
                }
                nextRewardPrice = nextRewardPrice + nextRewardPrice;
                PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.GetCoins_Succ);
                break;

            case "DoubleRewardPrice":
                if (JAllCalls.instance)
                {
                    JAllCalls.instance.ShowExitPage2();
                }
                // Grants the current nextRewardPrice and then doubles it, so each doubled reward
                // is twice the one before.
                GameData.SetCoins(GameData.GetCoins() + nextRewardPrice);
                if (JNotification.instance)
                {
                    JNotification.instance.ToastMessage("Successfully Get " + nextRewardPrice + " Coins");
                }
                nextRewardPrice = nextRewardPrice + nextRewardPrice;
                PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.GetCoins_Succ);
                break;

            case "Player":
                watchCount = watchCount + 1;
                // Adds one stored view for the vehicle on show. Below the requirement another
                // video is queued 1 s later, so views chain until the unlock. Vehicle 1 needs 3:
                // after the third callback the stored count is 3, the vehicle unlocks and the
                // chain stops.
                GameData.SetAlreadyWatchVideo(playerIndex, GameData.AlreadyWatchVideo(playerIndex, "Player") + 1, "Player");

                if (GameData.AlreadyWatchVideo(playerIndex, "Player") >= watchCount_Player[playerIndex])
                {
                    GameData.UnlockPlayer(playerIndex);
                    PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.playerIsUnlock_Succ);
                    watchCount = 0;
                }
                else
                {
                    Invoke("ShowRewardVideo", 1f);
                }
                CheckPlayerDetail();
                break;

            case "Level":

                watchCount = watchCount + 1;
                // Same chain for currentLevelClick. Level 3 needs 3 stored views; each callback
                // below that queues the next video.
                GameData.SetAlreadyWatchVideo(currentLevelClick, GameData.AlreadyWatchVideo(currentLevelClick, "Level") + 1, "Level");

                if (GameData.AlreadyWatchVideo(currentLevelClick, "Level") >= watchCount_Level[currentLevelClick])
                {
                    GameData.UnLockLevel(currentLevelClick);
                    PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.levelisUnlock_Succ);
                    watchCount = 0;
                }
                else
                {
                    Invoke("ShowRewardVideo", 1f);
                }

                // Refreshes every level button so a new unlock shows without reloading the scene.
                CheckLevelsLock();
                break;
        }
    }

    void CheckLevelsLock()
    {
        // FindObjectsOfType returns only active objects, so level buttons on an inactive page are
        // not refreshed here.
        LevelButton[] LBS = FindObjectsOfType<LevelButton>();
        foreach (LevelButton LB in LBS)
        {
            LB.CheckLocks();
        }
    }

    /// <summary>
    /// Sends the purchase to JAllCalls. In the editor it applies the result at once through
    /// OnCallBackPurchasedItem.
    /// </summary>
    public void OnPurchaseItem(int _itemNo)
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.PurchaseItem(_itemNo);
        }
        if (Application.isEditor)
        {
            OnCallBackPurchasedItem(_itemNo);
        }
    }

    /// <summary>
    /// Item numbers: 1 only reports, 2 unlocks levels 0 to 19, 3 unlocks vehicles 0 to 19, and 4 to
    /// 8 add 15000, 40000, 100000, 200000 or 350000 coins. Any other number is ignored.
    /// </summary>
    public void OnCallBackPurchasedItem(int _itemNo)
    {
        switch (_itemNo)
        {
            case 1:
                if (JNotification.instance)
                {
                    JNotification.instance.ToastMessage("Successfully Disable Ads");
                }
                PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.noAdsPurchased);
                break;
            case 2:
                for (int count = 0; count < 20; count++)
                {
                    GameData.UnLockLevel(count);
                }

                if (JNotification.instance)
                {
                    JNotification.instance.ToastMessage("Successfully Unlock All Levels");
                }
                PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.unlockAllLevelPurchased);
                break;
            case 3:
                for (int count = 0; count < 20; count++)
                {
                    GameData.UnlockPlayer(count);
                }

                if (JNotification.instance)
                {
                    JNotification.instance.ToastMessage("Successfully Unlock All Trains");
                }
                PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.unlockAllPlayerPurchased);
                break;
            case 4:
                GameData.SetCoins(GameData.GetCoins() + 15000);
                if (JNotification.instance)
                {
                    JNotification.instance.ToastMessage("Successfully Get 15,000 Coins");
                }
                PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.purchasedCoins);
                break;
            case 5:
                GameData.SetCoins(GameData.GetCoins() + 40000);
                if (JNotification.instance)
                {
                    JNotification.instance.ToastMessage("Successfully Get 40,000 Coins");
                }
                PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.purchasedCoins);
                break;
            case 6:
                GameData.SetCoins(GameData.GetCoins() + 100000);
                if (JNotification.instance)
                {
                    JNotification.instance.ToastMessage("Successfully Get 1,00,000 Coins");
                }
                PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.purchasedCoins);
                break;
            case 7:
                GameData.SetCoins(GameData.GetCoins() + 200000);
                if (JNotification.instance)
                {
                    JNotification.instance.ToastMessage("Successfully Get 2,00,000 Coins");
                }
                PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.purchasedCoins);
                break;
            case 8:
                GameData.SetCoins(GameData.GetCoins() + 350000);
                if (JNotification.instance)
                {
                    JNotification.instance.ToastMessage("Successfully Get 3,50,000 Coins");
                }
                PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.purchasedCoins);
                break;
            default:
                break;
        }
    }

    public void CallBackInvite()
    {

    }

    public void SignInGoogle()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.SignInGoogle();
        }
    }

    public void SignInFacebook()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.SignInFacebook();

        }
    }

    /// <summary>
    /// One-time bonus of 250 coins. The stored flag is set before the coins are added, so a repeat
    /// callback only updates the sprite. A connected account shows signOutG and otherwise signInG.
    /// Without JAllCalls the sprite is left as it is.
    /// </summary>
    public void OnCallBackSignWithGoogle()
    {
        if (JAllCalls.instance)
        {
            if (JAllCalls.instance.IsConnectedWithGoogle())
            {
                if (!JAllCalls.IsSignInGoogleCreditGet())
                {
                    JAllCalls.SetIsSignInGoogleCreditGet("true");
                    PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.googleloginsucc);
                    if (JNotification.instance)
                    {
                        JNotification.instance.ToastMessage("Successfully Get 250 Coins");
                    }
                    GameData.SetCoins(GameData.GetCoins() + 250);
                }

                signGImage.sprite = signOutG;
            }
            else
            {
                signGImage.sprite = signInG;
            }
        }
    }

    /// <summary>
    /// Same one-time 250-coin rule as the Google callback, but the sprite changes before the bonus,
    /// and a missing JAllCalls resets the sprite to signInFb.
    /// </summary>
    public void OnCallBackSignWithFacebook()
    {
        if (JAllCalls.instance)
        {
            if (JAllCalls.instance.IsConnectedWithFacebook())
            {
                signFImage.sprite = signOutFb;
                if (!JAllCalls.IsSignInFacebookCreditGet())
                {
                    JAllCalls.SetIsSignInFacebookCreditGet("true");
                    PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.facebookloginSucc);
                    if (JNotification.instance)
                    {
                        JNotification.instance.ToastMessage("Successfully Get 250 Coins");
                    }
                    GameData.SetCoins(GameData.GetCoins() + 250);
                }
            }
            else
            {
                signFImage.sprite = signInFb;
            }
        }
        else
        {
            signFImage.sprite = signInFb;
        }
    }

    /// <summary>
    /// Starts Google sign-in only when JAllCalls exists and no account is connected; a connected
    /// account leaves things unchanged. When JAllCalls is absent, JGameServices.instance is used
    /// without a null check, so it must exist then.
    /// </summary>
    public void OnSignIn()
    {

        if (JAllCalls.instance)
        {
            if (!JAllCalls.instance.IsConnectedWithGoogle())
            {
                JAllCalls.instance.SignInGoogle();
            }
        }
        else
        {
            JGameServices.instance.SignOut();
        }

    }

    public void OnRate()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.OnRate();
        }
    }

    public void OnMoreGames()
    {
        if (ZalviLinHandler.instance)
        {
            ZalviLinHandler.instance.ShowMoreGame();
        }
    }

    void ShowExitPage2()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowExitPage2();
        }
    }

    void ShowCBigAd()
    {
        if (ZalviLinHandler.instance)
        {
            ZalviLinHandler.instance.ShowCBigAds();
        }
    }

    public void OnLeaderBoard()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowLeaderboard();
        }
    }

    public void OnAchievements()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowAchivements();
        }
    }

    /// <summary>
    /// countSBig is static and counts menu starts. At 0 and from 4 upward the big ad shows, and at
    /// 1 to 3 the menu ad is requested. So the first visit and every visit from the fifth on get
    /// the big ad.
    /// </summary>
    void ShowAdvanceAd()
    {

        if (countSBig == 0 || countSBig >= 4)
        {
            ShowCBigAd();
        }
        else
        {
            StartCoroutine( ShowAd("menu", 2f, 2.45f));
        }
        countSBig++;

    }

    /// <summary>
    /// The zero wait yields once, so the ad request runs on a later frame rather than inside the
    /// caller.
    /// </summary>
    IEnumerator ShowAd(string at, float xval, float yval)
    {
        yield return new WaitForSeconds(0f);
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowAdAt(at, xval, yval);
        }
    }

    void ShowGPlus()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowGPlus();
        }
    }

    void HideGPlus()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.HideGPlus();
        }
    }

    /// <summary>
    /// The banner calls check JAdController.instance, so they do nothing when no ad controller is
    /// loaded.
    /// </summary>
    void ShowBanner()
    {
        if (JAdController.instance)
        {
            JAdController.instance.ShowBanner();
        }
    }

    void HideBanner()
    {
        if (JAdController.instance)
        {
            JAdController.instance.HideBanner();
        }
    }



    /// <summary>
    /// Goes through JInApp directly, unlike OnPurchaseItem, so this route has no editor call to
    /// OnCallBackPurchasedItem.
    /// </summary>
    public void OnNoAds()
    {
        if (JInApp.instance)
        {
            JInApp.instance.PurchaseItem(1);
        }
    }

    /// <summary>
    /// Same route as OnPurchaseItem: JAllCalls on device, with the callback applied directly in the
    /// editor.
    /// </summary>
    public void PurchaseItem(int ItemNo)
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.PurchaseItem(ItemNo);
        }
        if (Application.isEditor)
        {
            OnCallBackPurchasedItem(ItemNo);
        }
    }

    public void OnVip()
    {
        if (JInApp.instance)
        {
            JInApp.instance.PurchaseItem(5);
        }
    }

    public void OnUnlockVechiclePurchase()
    {
        if (JInApp.instance)
        {
            JInApp.instance.PurchaseItem(2);
        }
    }

    public void OnCoinsPurchase()
    {
        if (JInApp.instance)
        {
            JInApp.instance.PurchaseItem(3);
        }
    }

    /// <summary>
    /// Unlocks vehicle indices 0 to 19, then rebuilds the vehicle page so the shown vehicle
    /// reflects its new state.
    /// </summary>
    public void CallBackUnlockAllPlayerPurchased()
    {
        for (int count = 0; count < 20; count++)
        {
            GameData.UnlockPlayer(count);
        }
        CheckPlayerDetail();
    }

    /// <summary>
    /// Shows the deal popup only when the count is odd. The first call (0) skips and the second
    /// shows, alternating after that, and the static count keeps its value across scene loads.
    /// </summary>
    void LoadInAppPopup()
    {
        if (dealShowCount%2!=0)
        {
            PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.yesNo, PopUpManager.TypeOfMessage.inAppDealAvailable);
        }
        dealShowCount++;
    }

    public void OnShare()
    {
        if (JFacebook.instance)
        {
            JFacebook.instance.PostMsg();
        }
    }

    /// <summary>
    /// The click sound plays before the timing test, so it sounds even when the result is false.
    /// The result is true once 0.35 s have passed since clicktime.
    /// </summary>
    bool IsClickAble()
    {
        OnClick();
        if (Time.time >= clicktime + 0.35f)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Spawns the ButtonClick prefab from Resources at the main camera and marks it
    /// DontDestroyOnLoad so a scene change does not cut the sound. It needs that prefab and a
    /// camera tagged MainCamera.
    /// </summary>
    void OnClick()
    {
         if (PlayerPrefs.GetString("Sound") == "On" )
         {
             GameObject audiosource = Instantiate(Resources.Load("ButtonClick")) as GameObject;
             audiosource.transform.position =Camera.main.transform.position;
             DontDestroyOnLoad(audiosource);
         }
       
    }

    public void YouTubeScribeClick()
    {

        if (JAllCalls.instance)
        {
            JAllCalls.instance.OnYoutubeSubscribeClick();
        }
    }

    /// <summary>
    /// A subscribed channel shows the free credit offer; otherwise the subscribe offer shows
    /// instead.
    /// </summary>
    public void SetAvailablityList()
    {
        if (JAllCalls.IsSubscribeChannel())
        {
            youtubeSubs_LS.SetActive(false);
            freecredit_LS.SetActive(true);
        }
        else
        {
            youtubeSubs_LS.SetActive(true);
            freecredit_LS.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes the two offers, shows the success popup, and updates the coin label 0.8 s later.
    /// </summary>
    public void CallBackOnYouTubeSubscripe()
    {
        SetAvailablityList();
        if (PopUpManager.instance)
        {
            PopUpManager.instance.SetMessage(PopUpManager.TypeOfButton.ok, PopUpManager.TypeOfMessage.youtubsubsSucc);
        }
        Invoke("UpdateCurrency", 0.8f);
    }

    /// <summary>
    /// Requests the free credit flow from JAllCalls when it exists; any coin change reaches the
    /// label only through UpdateCurrency.
    /// </summary>
    public void FreeCredit()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.ShowFreeCredit();
        }
    }



}
