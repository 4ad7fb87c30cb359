/*
 * Disables this object's Button at start when PlayerPrefs marks item number inAppType as
 * purchased.
 */
using UnityEngine;
using UnityEngine.UI;

public class JInAppController : MonoBehaviour {

    public int inAppType;

    void Start() {
        if (GetComponent<Button>()) {
            if (JInApp.IsProductPurchased(inAppType)) {
                GetComponent<Button>().interactable = false;
            }
        }
    }

    void Update() {

    }
}
