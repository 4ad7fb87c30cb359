/*
 * Drives the Heyzap SDK. Initialize starts it with the id from ZalviLin.JAllIDS and installs one
 * incentivized-ad listener. Until then the other public calls return early, and reward requests go
 * to Unity Ads instead. Rewarded shows set the static isForRewarded flag, which the listener reads
 * when an ad completes to decide whether JUnityAds grants a reward. Ads are fetched and shown
 * under the single "post-level" tag.
 */
using UnityEngine;
using Heyzap;

public class JHeyZap : MonoBehaviour {
    public static JHeyZap instance;

    bool isInitialize;

    HZBannerShowOptions showOptions;
    HZShowOptions showOptionsIncentive;

    /// <summary>
    /// Static because the listener below is a field initialiser and can reach only static members.
    /// </summary>
    public static bool isForRewarded;

    /// <summary>
    /// Only a complete result with isForRewarded set grants a reward; the flag is cleared after any
    /// complete result.
    /// </summary>
    HZIncentivizedAd.AdDisplayListener listenerIncentive = delegate (string adState, string adTag) {
        if (adState.Equals("incentivized_result_complete")) {
            if (isForRewarded) {
                JUnityAds.instance.GiveSomeReward ();
            }
            isForRewarded = false;
        }
        if (adState.Equals("incentivized_result_incomplete")){
        }
    };

    void Awake() {
        instance = this;
    }

    public void Initialize() {
        isInitialize = true;
        HeyzapAds.Start(ZalviLin.JAllIDS.heyId, HeyzapAds.FLAG_NO_OPTIONS);
        AddListener();
    }

    void AddListener() {
        HZIncentivizedAd.SetDisplayListener(listenerIncentive);
    }

    public void ShowSuit() {
        HeyzapAds.ShowMediationTestSuite();
    }

    public void ShowFullAd() {
        if (!isInitialize) {
            return;
        }
        HZInterstitialAd.Show();
    }

    public void CreateBanner() {
        if (!isInitialize) {
            return;
        }
        // Only prepares top-position options; nothing appears until ShowBanner passes them to
        // HZBannerAd.
        showOptions = new HZBannerShowOptions();
        showOptions.Position = HZBannerShowOptions.POSITION_TOP;
    }

    public void HideBanner() {
        if (!isInitialize) {
            return;
        }
        HZBannerAd.Hide();
    }

    public void ShowBanner() {
        if (!isInitialize) {
            return;
        }
        HZBannerAd.ShowWithOptions(showOptions);
    }
    public void ShowChartBoost() {
    }

    public void FetchAd() {
        if (!isInitialize) {
            return;
        }
        HZInterstitialAd.Fetch("post-level");
        HZIncentivizedAd.Fetch("post-level");
    }

    void GiveSomeReward() {
        if (!isInitialize) {
            JUnityAds.instance.GiveRewardsByUnity();
            return;
        }
        JUnityAds.instance.GiveSomeReward();
    }

    /// <summary>
    /// Falls back to Unity Ads when Heyzap is not started or has no "post-level" incentivized ad
    /// ready.
    /// </summary>
    public void GiveRewards() {
        if (!isInitialize) {
            JUnityAds.instance.GiveRewardsByUnity();
            return;
        }
        if (HZIncentivizedAd.IsAvailable("post-level")) {
            HZIncentivizedShowOptions hzIncentivizedShowOptions = new HZIncentivizedShowOptions();
            hzIncentivizedShowOptions.Tag = "post-level";
            HZIncentivizedAd.ShowWithOptions(hzIncentivizedShowOptions);
            // The listener reads this flag when the completion event arrives.
            isForRewarded = true;
        }
        else {
            JUnityAds.instance.GiveRewardsByUnity();
        }
    }

    public void ShowVideoAd() {
        if (!isInitialize) {
            JUnityAds.instance.GiveRewardsByUnity();
            return;
        }
        if (HZIncentivizedAd.IsAvailable("post-level")) {
            HZIncentivizedShowOptions hzIncentivizedShowOptions = new HZIncentivizedShowOptions();
            hzIncentivizedShowOptions.Tag = "post-level";
            HZIncentivizedAd.ShowWithOptions(hzIncentivizedShowOptions);
            // The same show as GiveRewards, but with isForRewarded false, so completing this ad
            // grants nothing; with no ad available, nothing happens.
            isForRewarded = false;
        }
    }

    void Update() {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            // Back-button presses are ignored before Initialize.
            if (!isInitialize) {
                return;
            }
            // Called just after the user hits the device's back button.
            // If this method returns true, the back button press has been handled
            // by Heyzap (e.g. closing an ad or returning from the Test Suite)
            // Please do not quit the app if this method returns true.
            if (HeyzapAds.OnBackPressed()) {

                return;
            }

            
        }
    }
}
