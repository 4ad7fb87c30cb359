/*
 * Drives a sound toggle button the same way music is handled: "Sound" is stored as "On" or "Off",
 * and the Image on this object shows the matching sprite. Awake writes "On" once for a new install
 * and then shows the sprite. PopUpManager reads this same preference to decide whether to play its
 * click sound.
 */
using UnityEngine;
using UnityEngine.UI;
public class SoundOnOff : MonoBehaviour {
 
    public Sprite onTexture, OffTexture;
    // Use this for initialization
    void Awake () {
        FirstTimeSoundOn();
        CheckSound();
    }
    
  
    
    void FirstTimeSoundOn()
    {
        // The flag is 0 only on the first run, so the default "On" is written once and later
        // choices are kept.
        if (PlayerPrefs.GetInt("OneTimeSoundCheck") == 0)
        {
            Debug.Log("SoundOn");
            PlayerPrefs.SetString("Sound", "On");
            PlayerPrefs.SetInt("OneTimeSoundCheck", 1);
        }
    }
    
    void CheckSound()
    {
        if (PlayerPrefs.GetString("Sound") != "On")
        {
            transform.GetComponent<Image>().sprite = OffTexture;
        }
        else
        {
            transform.GetComponent<Image>().sprite = onTexture;
        }
    }

    public void SwitchSound()
    {


        // Any value other than "On", including a missing key, counts as off, so the click turns
        // sound on; unlike the music toggle, nothing else is notified.
        if (PlayerPrefs.GetString("Sound") != "On")
        {
            transform.GetComponent<Image>().sprite = onTexture;
            Debug.Log("On");
            PlayerPrefs.SetString("Sound", "On");
        }
        else
        {
            transform.GetComponent<Image>().sprite = OffTexture;
           
            PlayerPrefs.SetString("Sound", "Off");
            Debug.Log("Off");
        }
    }
}
