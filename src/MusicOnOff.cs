/*
 * Drives a music toggle button: the "Music" preference is stored as "On" or "Off" and the Image on
 * this object shows the matching sprite. On Awake it sets "On" once for a new install, then shows
 * the sprite and lets Menu re-check its background music. A click flips the stored value and goes
 * through the same refresh.
 */
using UnityEngine;
using UnityEngine.UI;
public class MusicOnOff : MonoBehaviour {
	
    public Sprite onTexture, OffTexture;
    // Use this for initialization
    void Awake () {
		
		FirstTimeMusicOn ();
		
		CheckMusic();
     }
    
    
    void FirstTimeMusicOn()
    {
        // The flag is 0 only before the first run, so the default is written once and never
        // overwrites a later choice.
        if (PlayerPrefs.GetInt("OneTimeMusicCheck") == 0)
        {
            Debug.Log("MusicOn");
            PlayerPrefs.SetString("Music", "On");
            PlayerPrefs.SetInt("OneTimeMusicCheck", 1);
        }
    }
    
    void CheckMusic()
    {
        if (PlayerPrefs.GetString("Music") != "On")
        {
            transform.GetComponent<Image>().sprite = OffTexture;
        }
        else
        {
            transform.GetComponent<Image>().sprite = onTexture;
        }
        // Menu may not exist in the current scene, so it is notified only when its instance is
        // set.
        if (Menu.instance)
        {
            Menu.instance.CheckBgMusic();
        }
    }
   public void SwitchMusic()
    {

        // Any value other than "On", including a missing key, counts as off, so this click turns
        // music on; CheckMusic then applies the sprite and notifies Menu.
        if (PlayerPrefs.GetString("Music") != "On")
        {
            transform.GetComponent<Image>().sprite = onTexture;
            PlayerPrefs.SetString("Music", "On");
          
        }
        else
        {
            transform.GetComponent<Image>().sprite = OffTexture;
            PlayerPrefs.SetString("Music", "Off");
           
        }
        CheckMusic();
    }
   
}
