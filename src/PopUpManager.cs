/*
 * Controls one reusable popup panel, reachable through a static instance set in Awake. A caller
 * picks a button layout and a message type; the public SetMessage shows just that button group,
 * fills the four texts, wires the yes or retry action and scales the panel up with iTween. Button
 * actions forward to Menu or JAllCalls when their instances exist, and most then close the popup.
 * Closing scales the panel back to zero, hides ads through JAllCalls and plays a click sound when
 * the "Sound" preference is "On".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class PopUpManager : MonoBehaviour
{
      
	
	/// <summary>
	/// Set in Awake, so it is null before this object awakes, and the last awakened popup wins if
	/// several exist.
	/// </summary>
	public static PopUpManager instance;
	
	/// <summary>
	/// Chooses which button group SetMessage shows: the ok group, the yes/no group or the single
	/// retry button.
	/// </summary>
	public enum TypeOfButton
	{
		ok,
		yesNo,
		retry
	}
	
	/// <summary>
	/// Chooses the texts and yes/retry action that the private SetMessage applies.
	/// </summary>
	public enum TypeOfMessage
	{
		levelisUnlock_Succ,
		playerIsUnlock_Succ,
		insufficentCoins ,
		GetCoins_Succ ,
		 GetGems_Succ,
		pleaseWait,
		unlockAllLevelPurchased,
		unlockAllPlayerPurchased,
		purchasedCoins,
		noAdsPurchased,
		insufficentGems,
		facebookloginSucc,
		googleloginsucc,
		youtubsubsSucc,inAppDealAvailable,playersalesDeal
	};
	
	
	public GameObject okGroup;
	public GameObject yesNoGroup;
	
	/// <summary>
	/// The message switch puts the heading such as "CONGRATULATIONS!" in destTTxt, the main line in
	/// destMTxt and the follow-up question in destBTxt.
	/// </summary>
	public Text titleTxt;
	public Text destTTxt;
	public Text destMTxt;
	public Text destBTxt;
	
	
	
	public Button okBtn;
	public Button yesBtn;
	public Button noBtn;
	public Button retryBtn;
	
	
	
	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Points the out parameters at the serialized text fields, then fills them for the chosen
	/// message; okBtn and noBtn are never rewired here, so they keep whatever actions they already
	/// have.
	/// </summary>
	void SetMessage(out Text title,out Text desT,out Text desM, out Text desB, TypeOfMessage tm)
	{

		title = titleTxt;
		desT = destTTxt;
		desB = destBTxt;
		desM = destMTxt;
        // Clearing first means each popup's yes and retry buttons run only the action of the
        // current message; without it, listeners from earlier popups would pile up and all fire on
        // one click.
        yesBtn.onClick.RemoveAllListeners();
        retryBtn.onClick.RemoveAllListeners();
		switch (tm) {
			case TypeOfMessage.GetCoins_Succ:
                    title.text = "AWESOME";
                    desM.text = "You just reward some Coins";
                    desT.text = "CONGRATULATIONS!";
			        // The bottom line ends with Menu's current next reward price, appended to the
			        // text.
			        desB.text = "Watch Again to Get Double Coins " + Menu.nextRewardPrice;

                    yesBtn.onClick.AddListener(delegate
                    {
                        OnWatchToGetCoins();
                    });
                    break;
                case TypeOfMessage.facebookloginSucc:
                        title.text = "AWESOME";
                        desM.text = "You just reward 250 coins for first time login";
                        desT.text = "CONGRATULATIONS!";
                        desB.text = "";
                        yesBtn.onClick.AddListener(delegate
                        {
                            OnClosePopUP();


                        });
                        break;
        case TypeOfMessage.googleloginsucc:
                    title.text = "AWESOME";
                    desM.text = "You just reward 250 coins for first time login";
                    desT.text = "CONGRATULATIONS!";
                    desB.text = "";
                    yesBtn.onClick.AddListener(delegate
                    {
                        OnClosePopUP();


                    });
                    break;
                 case TypeOfMessage.youtubsubsSucc:
                    title.text = "AWESOME";
                    desM.text = "You just rewarded some 1,000 coins for subscribing our channel";
                    desT.text = "CONGRATULATIONS!";
                    desB.text = "";
                    yesBtn.onClick.AddListener(delegate
                    {
                        OnClosePopUP();


                    });
                    break;

                case TypeOfMessage.GetGems_Succ:
                    title.text = "AWESOME";
                    desM.text = "You just reward some Gems";
                    desT.text = "CONGRATULATIONS!";
                    desB.text = "Would you like to get some more free GEMS ?";
        
                    yesBtn.onClick.AddListener(delegate
                    {
                        OnWatchToGetGmes();
                    });
                    break;
                    
                 case TypeOfMessage.insufficentCoins:
                    title.text = "OOPS!";
                    desM.text = "You have insufficient Coins";
                    desT.text = "INSUFFICIENT COINS!";
                    desB.text = "Would you like to get some Coins for free or purchase ?";
                    yesBtn.onClick.AddListener(delegate
                    {
                        OnStore();
                    });
                    break;
                 case TypeOfMessage.insufficentGems:
                    title.text = "OOPS!";
                    desM.text = "You have insufficient Gems";
                    desT.text = "INSUFFICIENT GEMS!";
                    desB.text = "Would you like to get some Gems for free or purchase ?";
                    yesBtn.onClick.AddListener(delegate
                    {
                        OnStore();
                    });
                    break;
                    
                case TypeOfMessage.levelisUnlock_Succ:
                    title.text = "AWESOME";
                    desM.text = "You just unlock a new Mode";
                    desT.text = "CONGRATULATIONS!";
                    desB.text = "Would you like to share about this with friends";
                    yesBtn.onClick.AddListener(delegate
                    {
                        OnShare();
                    } );
                    break;
                    
                    
                case TypeOfMessage.playerIsUnlock_Succ:
                    title.text = "AWESOME";
                    desM.text = "You just unlock a new Car";
                    desT.text = "CONGRATULATIONS!";
                    desB.text = "Would you like to share about this with friends";
                    yesBtn.onClick.AddListener(delegate
                    {
                        OnShare();
                    } );
                    break;
                 // Only this case wires the retry button, which asks for a reward video again; it
                 // pairs with the retry button layout.
                 case TypeOfMessage.pleaseWait:
                    title.text = "LOADING";
                    desM.text = "If Video don’t load please click retry\n";
                    desT.text = "PLEASE WAIT!";
                    desB.text = "";
                    retryBtn.onClick.AddListener(delegate
                    {
                        ShowRewardVideo();

                    });

                    break;
                    
                // These purchase confirmations add no yes listener, and the earlier clear leaves
                // yesBtn with no action set from code.
                case TypeOfMessage.unlockAllLevelPurchased:
                    title.text = "AWESOME";
                    desM.text = "You just unlock all Levels";
                    desT.text = "CONGRATULATIONS!";
                    desB.text = "Thanks for purchasing";
                    break;
                    
                case TypeOfMessage.unlockAllPlayerPurchased:
                    title.text = "AWESOME";
                    desM.text = "You just unlock all Cars";
                    desT.text = "CONGRATULATIONS!";
                    desB.text = "Thanks for purchasing";
                    break;
                    
                case TypeOfMessage.purchasedCoins:
                    title.text = "AWESOME";
                    desM.text = "Successfully get coins";
                    desT.text = "CONGRATULATIONS!";
                    desB.text = "Thanks for purchasing";

                    break;
                    
                case TypeOfMessage.noAdsPurchased:
                    title.text = "AWESOME";
                    desM.text = "Successfully purchased No Ads";
                    desT.text = "CONGRATULATIONS!";
                    desB.text = "Thanks for purchasing";
                    break;
                    
                 case TypeOfMessage.inAppDealAvailable:
                    title.text = "LIMITED DEAL";
                    desM.text = "Limited deal available for coins";
                    desT.text = "BEST DEAL FOR YOU!";
                    desB.text = "Would you like to check once ?";

                    yesBtn.onClick.AddListener(delegate {
					OnStore();

                    });
                    break;

            // Yes requests a purchase of item number 3 through OnPurchaseItem.
            case TypeOfMessage.playersalesDeal:
                title.text = "Car PACK";
                desM.text = "Unlock your all Cars";
                desT.text = "USER FAVORITES!";
                desB.text = "Would you like to Purchase it ?";

                yesBtn.onClick.AddListener(delegate {
                    OnPurchaseItem(3);
                });
               
                break;

            }
		
	}
	
	
	
	/// <summary>
	/// Does nothing when JAllCalls has no instance.
	/// </summary>
	void OnPurchaseItem (int _ItemNo)
	{
		if (JAllCalls.instance) {
			JAllCalls.instance.PurchaseItem (_ItemNo);
		}
	}
	
    /// <summary>
    /// Forwards to Menu's OnWatchToGetCoins when Menu exists, then closes the popup either way.
    /// </summary>
    void OnWatchToGetGmes ()
    {
        if (Menu.instance)
        {
            Menu.instance.OnWatchToGetCoins();

        }
        OnClosePopUP();
    }
    
	/// <summary>
	/// Asks Menu to double the reward price, then closes the popup even when Menu is absent.
	/// </summary>
	void OnWatchToGetCoins ()
	{
		
		Debug.Log("Watch At PopUpManager");
       
        if (Menu.instance)
        {
            Menu.instance.DoubleRewardPrice();

        }
        OnClosePopUP();
	}
    
    void OnShare()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.Share();
        }
    }
    
    /// <summary>
    /// Opens Menu's shop when Menu exists, and closes the popup whether or not it does.
    /// </summary>
    void OnStore()
    {
        Debug.Log("PopUp Store");
        if (Menu.instance)
        {
            Menu.instance.OnShop();

        }
        OnClosePopUP();
    }
    
	/// <summary>
	/// Hides all three button choices first, so only the requested one is visible and an unmatched
	/// value leaves none shown.
	/// </summary>
	public void SetMessage(TypeOfButton tB,TypeOfMessage tm)
	{
		okGroup.SetActive (false);
		yesNoGroup.SetActive (false);
		retryBtn.gameObject.SetActive (false);
		
		switch (tB) {
			case TypeOfButton.ok:
			okGroup.SetActive (true);
			break;
			case TypeOfButton.yesNo:
			yesNoGroup.SetActive (true);
			break;
			case TypeOfButton.retry:
			retryBtn.gameObject.SetActive(true);
			break;
			default:
			break;
			
		}


        // Passes the text fields themselves as the out arguments, so they end up referencing the
        // same Text objects they held.
        SetMessage(out titleTxt, out destTTxt,out destMTxt, out destBTxt, tm);
        // Grows the panel to full scale over 0.45 seconds; OnClosePopUP shrinks it back to zero,
        // which is how the panel is hidden.
        iTween.ScaleTo(gameObject,iTween.Hash("x",1,"y",1,"time",0.45,"delay",0,"easetype",iTween.EaseType.easeOutSine));

    }
	
    public void OnClosePopUP()
    {

        // While the game is paused the time-based tween below would not progress, so the panel is
        // snapped to zero scale at once.
        if (Time.timeScale == 0)
        {
            gameObject.transform.localScale = Vector3.zero;
        }

        iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.45, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
        
        HideAllAds();
        // Reads the same "Sound" preference that SoundOnOff writes, and loads and instantiates the
        // "ButtonClick" resource on each close.
        if (PlayerPrefs.GetString("Sound") == "On")
        {
            Instantiate(Resources.Load("ButtonClick"));
        }
    }
    
    void HideAllAds()
    {
        if (JAllCalls.instance)
        {
            JAllCalls.instance.HideAll();

        }
    }
    
    /// <summary>
    /// Public so the retry button's listener can call it; does nothing when JAllCalls has no
    /// instance.
    /// </summary>
    public void ShowRewardVideo()
    {
        

        if (JAllCalls.instance)
        {
            JAllCalls.instance.GiveRewards ();
        }
        
        
    }
    
    void Start()
    {
        
    }
    
    
	/// <summary>
	/// Empty; the popup does no per-frame work.
	/// </summary>
	void Update () {
	
	}
}
