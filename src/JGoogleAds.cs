/*
 * Wraps the AdMob plugin's banner, interstitial and rewarded-video calls behind one scene object,
 * reachable through the static instance set in Awake. InitializeAll reads the unit ids from
 * ZalviLin.JAllIDS and starts GoogleMobileAd if needed. It then gives each id to the
 * AndroidAdMobController singleton, which is initialised by whichever Init call runs first and
 * otherwise only has its unit id replaced. The rewarded flow runs on events: load results set
 * isRewardedAvailable, failures and closes schedule a reload through Invoke, and a granted reward
 * goes to JUnityAds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class JGoogleAds : MonoBehaviour {
    public static JGoogleAds instance = null;

    /// <summary>
    /// Backing store for registerdBanners, shared by all instances and created by the getter on
    /// first access.
    /// </summary>
    private static Dictionary<string, GoogleMobileAdBanner> _refisterdBanners;

    GoogleMobileAdBanner banner;

    string BannersUnitId = string.Empty;
    public bool isRewardedAvailable;

    #region Banner
    public GADBannerSize size = GADBannerSize.SMART_BANNER;
    public TextAnchor anchor = TextAnchor.LowerCenter;
    #endregion
    #region Interstisial


    string InterstitialUnitId = string.Empty;
    #endregion
    #region Rewarded

    string RewardedUnitId = string.Empty;
    #endregion

    public void Awake() {
        instance = this;
    }

    public void
InitializeAll() {
        // The rewarded id is not read here; InitializeRewardedVideo reads its own.
        BannersUnitId = ZalviLin.JAllIDS.bannerId;
        InterstitialUnitId = ZalviLin.JAllIDS.intId;

        if (!GoogleMobileAd.IsInited) {
            GoogleMobileAd.Init();
        }

        // Each of the three checks the controller's IsInited; one that finds it false passes its
        // own unit id to Init, otherwise it only swaps in a differing id.
        InitBanner();
        InitializeInterstisial();
        InitializeRewardedVideo();
    }

    public void InitBanner() {
        if (SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.IsInited) {
            // The setter runs only when the stored id differs, so repeated calls with the same id
            // change nothing.
            if (!SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.BannersUunitId.Equals(BannersUnitId)) {
                SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.SetBannersUnitID(BannersUnitId);
            }
        }
        else {
            SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.Init(BannersUnitId);
        }
    }

    public void CreateBanner() {
        if (banner == null) {
            banner = SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.CreateAdBanner(anchor, size);
            // The key is "banner_" plus the GameObject name, e.g. an object named AdManager
            // registers as "banner_AdManager"; a second object with that name replaces this entry.
            registerdBanners[sceneBannerId] = banner;
            // Stops the new banner from appearing by itself once loaded; ShowBanner shows it
            // later.
            banner.ShowOnLoad = false;

        }
    }

    public void ShowBanner() {
        if (banner == null) {
            banner = SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.CreateAdBanner(anchor, size);
            registerdBanners[sceneBannerId] = banner;
        }


        // Shows only a loaded banner that is not already on screen; while the banner is still
        // loading, this call shows nothing.
        if (banner != null && banner.IsLoaded && !banner.IsOnScreen) {
            banner.Show();
        } 
    }

    public void HideBanner() {
        // A loaded banner is hidden directly; a banner still loading has ShowOnLoad cleared
        // instead, so it stays hidden when loading finishes.
        if (banner != null && banner.IsLoaded) {
            if (banner.IsOnScreen) {
                banner.Hide();
            }
        }
        else {
            if (banner != null) {
                banner.ShowOnLoad = false;
            }
        }
    }

    public static Dictionary<string, GoogleMobileAdBanner> registerdBanners {
        get {
            if (_refisterdBanners == null) {
                _refisterdBanners = new Dictionary<string, GoogleMobileAdBanner>();
            }
            return _refisterdBanners;
        }
    }

    public string sceneBannerId {
        get {
            return "banner_" + gameObject.name;
        }
    }

    public void InitializeInterstisial() {
        if (SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.IsInited) {
            if (!SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.InterstisialUnitId.Equals(InterstitialUnitId)) {
                SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.SetInterstisialsUnitID(InterstitialUnitId);
            }
        }
        else {
            SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.Init(InterstitialUnitId);
        }
    }

    public void ShowInterstitialAd() {
        SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.StartInterstitialAd();
    }

    public void InitializeRewardedVideo() {
        // Reading the rewarded id here lets this method be called on its own.
        RewardedUnitId = ZalviLin.JAllIDS.rewardId;
        if (SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.IsInited) {
            if (!SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.RewardedVideoAdUnitId.Equals(RewardedUnitId)) {
                SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.SetRewardedVideoAdUnitID(RewardedUnitId);
            }
        }
        else {
            SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.Init(RewardedUnitId);
        }

        // Subscribes to the plugin's static rewarded events before the load below, so its result
        // reaches these handlers.
        GoogleMobileAd.OnRewardedVideoAdFailedToLoad += OnHandleFailedToLoad;
        GoogleMobileAd.OnRewarded += HanldeOnRewarded;
        GoogleMobileAd.OnRewardedVideoLoaded += HandleOnRewardedVideoLoaded;
        GoogleMobileAd.OnRewardedVideoAdClosed += HandleOnRewardedVideoAdClosed;

        GoogleMobileAd.LoadRewardedVideo();
    }

    void OnHandleFailedToLoad(int n) {
        isRewardedAvailable = false;
        // Retries after half a second; LoadRewardedVideo is found by name, so renaming that method
        // stops the retry without a compiler error.
        Invoke("LoadRewardedVideo", 0.5f);
    }

    /// <summary>
    /// Falls back to a JUnityAds on this same GameObject when the static instance is not set.
    /// </summary>
    void HanldeOnRewarded(string it, int count) {
        if (JUnityAds.instance) {
            JUnityAds.instance.GiveSomeReward();
        }
        else {
            GetComponent<JUnityAds>().GiveSomeReward();
        }
    }
    void HandleOnRewardedVideoLoaded() {
        isRewardedAvailable = true;
    }
    void HandleOnRewardedVideoAdClosed() {
        Invoke("LoadRewardedVideo", 0.25f);
    }

    public void ShowRewardedVideoAd() {
        // With no loaded video, the user gets a toast and JAllCalls is asked for its fallback.
        if (isRewardedAvailable) {
            GoogleMobileAd.ShowRewardedVideo();
        }
        else {
            if (JNotification.instance) {
                JNotification.instance.ToastMessage("Rewarded Video Unavailable");
            }

            if (JAllCalls.instance) {
                JAllCalls.instance.ShowAfterFailRewardAds();
            }
        }
    }

    public void LoadRewardedVideo() {
        GoogleMobileAd.LoadRewardedVideo();
    }
}
