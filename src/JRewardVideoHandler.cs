/*
 * Wraps AppLovin: the SDK is set up in Awake, and an interstitial and a rewarded ad are preloaded
 * in Start. SDK events arrive as strings through the Unity listener named after this GameObject.
 * When either ad is not ready, the request passes to a JAllCalls fallback.
 */
using UnityEngine;

public class JRewardVideoHandler : MonoBehaviour {

    public static JRewardVideoHandler instance;

    bool isLoaded;

    void Awake() {
        instance = this;
        AppLovin.InitializeSdk();
    }

    void Start() {
        AppLovin.PreloadInterstitial();
        AppLovin.LoadRewardedInterstitial();
        // Registers this GameObject's name as the target for SDK event messages.
        AppLovin.SetUnityAdListener(gameObject.name);
    }

    public void ShowRewardedAdApplovin() {
        if (AppLovin.IsIncentInterstitialReady()) {
            AppLovin.ShowRewardedInterstitial();
        }
        else {
            if (JAllCalls.instance) {
                JAllCalls.instance.ShowRewardedAdGoolge();
            }
        }
    }

    public void ShowInterstitailAdAppLovin() {
        if (AppLovin.HasPreloadedInterstitial()) {
            AppLovin.ShowInterstitial();
        }
        else {
            if (JAllCalls.instance) {
                JAllCalls.instance.ShowDirectAds();
            }
        }
    }
    void onAppLovinEventReceived(string ev) {
        // Tests use Contains, so REWARDAPPROVEDINFO is checked before the shorter REWARDAPPROVED;
        // both grant a reward.
        if (ev.Contains("REWARDAPPROVEDINFO")) {
            if (JUnityAds.instance) {
                JUnityAds.instance.GiveSomeReward();
            }
        }
        else if (ev.Contains("LOADEDREWARDED")) {
        }
        else if (ev.Contains("LOADREWARDEDFAILED")) {
            // A failed load or a hidden ad requests a fresh rewarded ad at once.
            AppLovin.LoadRewardedInterstitial();
        }
        else if (ev.Contains("HIDDENREWARDED")) {
            AppLovin.LoadRewardedInterstitial();
        }
        else if (ev.Contains("REWARDAPPROVED")) {
            if (JUnityAds.instance) {
                JUnityAds.instance.GiveSomeReward();
            }
        }
        else if (ev.Contains("DISPLAYEDREWARDED")) {
        }
    }
    void Update() {

    }
}
