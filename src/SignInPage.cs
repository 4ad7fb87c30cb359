/*
 * Runs the sign-in scene: the Google sign-in, guest and rate paths all end by showing the loading
 * object and loading the Menu scene. The first successful Google sign-in grants a one-time
 * 250-coin bonus, tracked through the JAllCalls flag.
 */
using UnityEngine;

public class SignInPage : MonoBehaviour {
    public GameObject loadingObj;
    public static SignInPage instance;

    void Awake() {
        instance = this;
    }

    public void onSigIn() {
        if (JAllCalls.instance) {
            JAllCalls.instance.SignInGoogle();
        }
    }

    public void OnCallBackSignWithGoogle() {
        // The stored flag makes the bonus one-time; later sign-ins go straight to Menu.
        if (!JAllCalls.IsSignInGoogleCreditGet()) {
            JAllCalls.SetIsSignInGoogleCreditGet("true");
            if (JNotification.instance) {
                JNotification.instance.ToastMessage("Successfully Get 250 Coins for Sign In");
            }
            GameData.SetCoins(GameData.GetCoins() + 250);

        }
        loadingObj.SetActive(true);
        Application.LoadLevel("Menu");
    }

    public void OnGuest() {
        loadingObj.SetActive(true);
        Application.LoadLevel("Menu");
    }

    public void OnRate() {
        bool isRatedBefore = GameData.isRated();
        if (JAllCalls.instance) {
            JAllCalls.instance.OnRate();
        }

        // Reads the rated state before asking JAllCalls to rate. After 2 seconds it either just
        // continues, if already rated, or grants 50000 coins; the method is chosen by name through
        // Invoke.
        Invoke(isRatedBefore ? "OnRateLater" : "CallBackRate", 2);
    }



    void CallBackRate() {
        GameData.SetCoins(GameData.GetCoins() + 50000);
        if (JNotification.instance) {
            JNotification.instance.ToastMessage("Successfully Get 50000 Coins");
        }
        loadingObj.SetActive(true);
        Application.LoadLevel("Menu");
    }

    public void OnRateLater() {
        loadingObj.SetActive(true);
        Application.LoadLevel("Menu");
    }
}
