/*
 * Loads ad settings from a downloaded XML document, and falls back to the bundled saved_xml when
 * the download reports an error or parsing throws XmlException or NullReferenceException. The
 * document goes to the sibling BigAd2017 and JMoreGameList components, and the first GameName/ads
 * node supplies the placement names, intervals and the init mode. LoadAd and ShowAd turn a
 * placement into a method name for SendMessage on this GameObject, and the Show* receivers
 * throttle by comparing Time.time with the time of the last show. initializeType picks the
 * network: "1" routes to JHeyZap, "-1" blocks banners, rewards and ShowAd, and any other value
 * routes to JGoogleAds or JUnityAds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class JAdController : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened controller.
	/// </summary>
	public static JAdController instance;
	private XmlNode node1;
	/// <summary>
	/// Static switch read by ShowAd and ShowDirectAds; while true, both return without showing
	/// anything.
	/// </summary>
	public static bool IsAdsdisable=false;
	public TextAsset saved_xml;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Slots 0 to 6 hold the placement values and the adc flag; slots 7 and 8 hold the interval
    /// strings parsed into timeToLoad and timeToLoadAdc.
    /// </summary>
    private string[] nodeVal = new string[9]; 
	/// <summary>
	/// Only slots 0 to 2 are filled, and slots 1 and 2 both come from the utime attribute, so
	/// timeToU and timeToAmz end up equal.
	/// </summary>
	private string[] nodeTime = new string[4]; 
    /// <summary>
    /// Compared as a string everywhere, so "0", "1" and "-1" must match the config text exactly.
    /// </summary>
    private string initializeType="0";

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so a new install counts as not purchased
    /// until this stores 1.
    /// </summary>
    public static void SetNoAdsPurchased()
    {
        PlayerPrefs.SetInt("NoAds", 1);
    }

    public static bool IsNoAdsPurchased()
    {
        if (PlayerPrefs.GetInt("NoAds") == 1)
        {
            return true;
        }
        return false;
    }

    public void NoAdsPurchasedSucc()
    {
        SetNoAdsPurchased();
    }

	[HideInInspector]
	public string fbImageLink = "https://images.example/allurl-mg/"; 

	IEnumerator Start()
	{
        // Keeps the controller alive across scene loads, along with its timers and the SendMessage
        // receivers.
        DontDestroyOnLoad(gameObject);
		WWW www = new WWW(ZalviLin.JAllIDS.urlxml);
		yield return www;
		// Stays false unless every step of the remote parse finishes, which selects the bundled
		// fallback below.
		bool isConfigured = false;
		if (www.error == null) {
			try {
				// Only the remote path sets this, so there the first Showad waits timeToLoad
				// seconds after the config loads.
				previousTime = Time.time;
				XmlDocument xmlDoc = new XmlDocument (); // xmlDoc is the new xml document.
				xmlDoc.LoadXml (www.text); // load the file.

				GetComponent<BigAd2017>().Initialize(xmlDoc);
				GetComponent<JMoreGameList>().Initialize(xmlDoc);

				// GetNamedItem returns null for a missing attribute, and reading .Value on it
				// throws the NullReferenceException caught below.
				node1 = xmlDoc.SelectNodes ("GameName/ads") [0];
				nodeVal [0] = node1.Attributes.GetNamedItem ("menu").Value;
				nodeVal [1] = node1.Attributes.GetNamedItem ("levelsel").Value;
				nodeVal [2] = node1.Attributes.GetNamedItem ("levelcom").Value;
				nodeVal [3] = node1.Attributes.GetNamedItem ("levelfail").Value;
				nodeVal [4] = node1.Attributes.GetNamedItem ("levelpas").Value;
				nodeVal [5] = node1.Attributes.GetNamedItem ("gamewin").Value;
				nodeVal [6] = node1.Attributes.GetNamedItem ("adc").Value;
				nodeVal [7] = node1.Attributes.GetNamedItem ("adtime").Value;
				nodeVal [8] = node1.Attributes.GetNamedItem ("adctime").Value;
				upgradepage = node1.Attributes.GetNamedItem ("upgradepage").Value;
				storepage = node1.Attributes.GetNamedItem ("storepage").Value;
				initializeType = node1.Attributes.GetNamedItem("init").Value;
            
				// Seconds, e.g. adtime="45" gives timeToLoad 45.
				timeToLoad = int.Parse (nodeVal [7]);
				timeToLoadAdc = int.Parse (nodeVal [8]);
				nodeTime [0] = node1.Attributes.GetNamedItem ("ctime").Value;
				nodeTime [1] = node1.Attributes.GetNamedItem ("utime").Value;
				nodeTime [2] = node1.Attributes.GetNamedItem ("utime").Value;
				timeToC = int.Parse (nodeTime [0]);
				timeToU = int.Parse (nodeTime [1]);
				timeToAmz = int.Parse (nodeTime [2]);


				// Runs last because InitializeAds inside it reads the initializeType assigned
				// above.
				SetAdsSequenceVal(nodeVal[0],nodeVal[1],nodeVal[2],nodeVal[3],nodeVal[4],nodeVal[5],nodeVal[6]);
				isConfigured = true;
			} catch (XmlException) {
			} catch (System.NullReferenceException) {
			}
        }
        // Unlike the remote path, this parse is not guarded, so the bundled XML must contain every
        // attribute read here.
        if (!isConfigured) {
			XmlDocument xmlDoc = new XmlDocument (); // xmlDoc is the new xml document.
			xmlDoc.LoadXml (saved_xml.text); // load the file.
			GetComponent<BigAd2017>().Initialize(xmlDoc);
			GetComponent<JMoreGameList>().Initialize(xmlDoc);

			node1 = xmlDoc.SelectNodes ("GameName/ads") [0];
			nodeVal [0] = node1.Attributes.GetNamedItem ("menu").Value;
			nodeVal [1] = node1.Attributes.GetNamedItem ("levelsel").Value;
			nodeVal [2] = node1.Attributes.GetNamedItem ("levelcom").Value;
			nodeVal [3] = node1.Attributes.GetNamedItem ("levelfail").Value;
			nodeVal [4] = node1.Attributes.GetNamedItem ("levelpas").Value;
			nodeVal [5] = node1.Attributes.GetNamedItem ("gamewin").Value;
			nodeVal [6] = node1.Attributes.GetNamedItem ("adc").Value;
			nodeVal [7] = node1.Attributes.GetNamedItem ("adtime").Value;
			nodeVal [8] = node1.Attributes.GetNamedItem ("adctime").Value;
			upgradepage = node1.Attributes.GetNamedItem ("upgradepage").Value;
			storepage = node1.Attributes.GetNamedItem ("storepage").Value;
            initializeType = node1.Attributes.GetNamedItem("init").Value;
            
            timeToLoad = int.Parse (nodeVal [7]);
			timeToLoadAdc = int.Parse (nodeVal [8]);
			nodeTime [0] = node1.Attributes.GetNamedItem ("ctime").Value;
			nodeTime [1] = node1.Attributes.GetNamedItem ("utime").Value;
			nodeTime [2] = node1.Attributes.GetNamedItem ("utime").Value;
			timeToC = int.Parse (nodeTime [0]);
			timeToU = int.Parse (nodeTime [1]);
			timeToAmz = int.Parse (nodeTime [2]);


			SetAdsSequenceVal(nodeVal[0],nodeVal[1],nodeVal[2],nodeVal[3],nodeVal[4],nodeVal[5],nodeVal[6]);

        }
	}

    /// <summary>
    /// "0" starts both JUnityAds and JGoogleAds, "1" starts JHeyZap, and any other value, including
    /// "-1", starts nothing.
    /// </summary>
    private void InitializeAds()
    {
        switch (initializeType)
        {
            case "0":
                JUnityAds.instance.Initialize();
                JGoogleAds.instance.InitializeAll();
                break;

            case "1":
                JHeyZap.instance.Initialize();
                break;
        }

    }


	private void SetAdsSequenceVal(string m,string ls,string lc,string lf,string lp,string gw,string adc)
	{
        InitializeAds();

		menu = m;
		levelsel = ls;
		levelcom = lc;
		levelfail = lf;
		levelpas = lp;
		gamewin = gw;
		shouldShowAdcolony = adc;
        StartCoroutine(CreatesAds());

    }


    /// <summary>
    /// Staggered delays: 0.4 s, then the banner; 0.5 s more, then the button position at 0.5% of
    /// the width and 90% of the height (1080x1920 gives 5.4, 1728); then 1 s before a HeyZap fetch.
    /// </summary>
    IEnumerator CreatesAds()
    {
        yield return new WaitForSeconds(0.4f);
        CreateBanner();

        yield return new WaitForSeconds(0.5f);

        float xval = Screen.width * 0.005F;
        float yval = Screen.height * 0.9F;
        JGameServices.instance.SetGPlus(xval, yval);

        yield return new WaitForSeconds(1);
        if (initializeType == "1")
        {
            JHeyZap.instance.FetchAd();
        }
    }


    /// <summary>
    /// Placement value "0" makes LoadAd and ShowAd reach these two empty receivers, so that
    /// placement does nothing.
    /// </summary>
    void menu0(){
	}

	void Show0(){
	}

	/// <summary>
	/// The placement value is used as the method name itself; with RequireReceiver, Unity logs an
	/// error when no component on this GameObject has that method. Unknown keys are ignored.
	/// </summary>
	public void LoadAd(string at){
		switch(at){
		case "menu":
                Debug.Log(menu + "  adfadfadf");
			SendMessage (menu,SendMessageOptions.RequireReceiver);
			break;
		case "levelsel":
			SendMessage (levelsel,SendMessageOptions.RequireReceiver);
			break;
		case "levelcom":
			SendMessage (levelcom,SendMessageOptions.RequireReceiver);
			break;
		case "levelfail":
			SendMessage (levelfail,SendMessageOptions.RequireReceiver);
			break;
		case "levelpas":
			SendMessage (levelpas,SendMessageOptions.RequireReceiver);
			break;
		case "gamewin":
			SendMessage (gamewin,SendMessageOptions.RequireReceiver);
			break;
		case "Null":
			SendMessage ("ad");
			break;
		}
	}

	string upgradepage,storepage;
	/// <summary>
	/// Prefixes "Show" to the placement value, e.g. levelcom="c" calls Showc. DontRequireReceiver
	/// silently ignores names with no matching method.
	/// </summary>
	public void ShowAd(string at){
		if (IsAdsdisable || initializeType == "-1" || IsNoAdsPurchased()) {	
			return;
		}
		switch (at) {
		case "menu":
			SendMessage ("Show" + menu, SendMessageOptions.DontRequireReceiver);
			break;
		case "levelsel":
			SendMessage ("Show" + levelsel, SendMessageOptions.DontRequireReceiver);
			break;
		case "levelcom":
			SendMessage ("Show" + levelcom, SendMessageOptions.DontRequireReceiver);
			break;
		case "levelfail":
			SendMessage ("Show" + levelfail, SendMessageOptions.DontRequireReceiver);
			break;
		case "levelpas":
			SendMessage ("Show" + levelpas, SendMessageOptions.DontRequireReceiver);
			break;
		case "gamewin":
			SendMessage ("Show" + gamewin, SendMessageOptions.DontRequireReceiver);
			break;
		case "upgradepage":
			SendMessage ("Show" + upgradepage, SendMessageOptions.DontRequireReceiver);
			break;
		case "store":
			SendMessage ("Show" + storepage, SendMessageOptions.DontRequireReceiver);
			break;
		}
	}
	public void AddPushWoosh()
	{
		// PlayerPrefs defaults to 0, so OnTimeAdd is set to 1 once, the first time Level reaches 3
		// or more.
		if (PlayerPrefs.GetInt ("Level") >= 3 && PlayerPrefs.GetInt ("OnTimeAdd") <= 0) {
			PlayerPrefs.SetInt ("OnTimeAdd",1);
		}
	}


	void c(){
		LoadChartBoost ();
	}

	void ad(){
		LoadAdmob ();
    }

	void adc(){
		// Exact, case-sensitive string match against the adc attribute.
		if (shouldShowAdcolony == "true") {
			LoadAdColony ();
		}
	}

	/// <summary>
	/// previousTime is shared by Showad, Showadc and ShowChartBoost, previousTimec is used by
	/// Showc, and previousTimeu is shared by Showmv and Showu, so each group throttles its members
	/// together.
	/// </summary>
	private float currentTime, previousTime, previousTimec,previousTimeu; 

	void Showc(){
		// Remaining cooldown: with timeToC 30 and a last show at 100, Time.time 125 leaves 5 and
		// skips, while 131 leaves -1, so it shows and restarts the timer.
		currentTime = timeToC - (Time.time - previousTimec);
		if (currentTime <= 0.0f) {
			
			ShowChartBoost ();
			previousTimec = Time.time;
		}
	}

	void Showmv()
	{
		currentTime = timeToU - (Time.time - previousTimeu);
		if (currentTime <= 0.0f) {
            // Only mode "1" shows here; the timer still resets in other modes. When
            // JHeyZap.instance is missing, Unity's null check sends the call to JUnityAds instead.
            if (initializeType == "1")
            {
                if (JHeyZap.instance)
                {
                    JHeyZap.instance.ShowVideoAd();
                }
                else
                {
                    JUnityAds.instance.ShowAds();
                }
            }
			previousTimeu = Time.time;
		}
	}

	void Showu(){
		currentTime = timeToU - (Time.time - previousTimeu);
		if (currentTime <= 0.0f) {
			if (JUnityAds.instance)
				JUnityAds.instance.ShowAds();
			previousTimeu = Time.time;
		}
	}

	
    private static Dictionary<string, int> eu;
    private static Dictionary<string, int> ew;
    void Showad(){
		currentTime = timeToLoad - (Time.time - previousTime);
		if (currentTime <= 0.0f) {
			ShowAdmob();
			previousTime = Time.time;
		}
	}

	/// <summary>
	/// Seconds. Start overwrites these from the config, and they apply only until it does.
	/// </summary>
	private int timeToLoad = 30,timeToC = 30,timeToU = 30*4,timeToAmz = 10;
	private int timeToLoadAdc = 30*5;
	void Showadc(){
		if (shouldShowAdcolony == "true") {
			currentTime = timeToLoadAdc - (Time.time - previousTime);
			if (currentTime <= 0.0f) {
				ShowAdColony ();
				previousTime = Time.time;
			}
		}
	}
		

	void CreateFullAdmob(){
		}



	void LoadAdmob(){
	}

	string menu,levelsel,levelcom,levelfail,levelpas,gamewin,shouldShowAdcolony;

    /// <summary>
    /// Unlike ShowAd, the rewarded entry points check neither IsAdsdisable nor the no-ads purchase.
    /// </summary>
    public void ShowRewardedAdGoolge()
    {
        if (initializeType == "1")
        {
            JHeyZap.instance.ShowFullAd();
        }
        else
        {
            JGoogleAds.instance.ShowRewardedVideoAd();
        }
    }

    public void ShowRewardedAdApplovin()
    {
        if (initializeType == "1")
        {
            JHeyZap.instance.ShowFullAd();
        }
        else
        {
            JRewardVideoHandler.instance.ShowRewardedAdApplovin();
        }
    }



    /// <summary>
    /// Ignores initializeType and always goes through JRewardVideoHandler.
    /// </summary>
    public void ShowInterstialAppLovin()
    {
        JRewardVideoHandler.instance.ShowInterstitailAdAppLovin();
    }

    /// <summary>
    /// Same guards as ShowAd, but no cooldown timer.
    /// </summary>
    public void ShowDirectAds()
    {
        if (IsAdsdisable || initializeType == "-1" || IsNoAdsPurchased())
        {
            return;
        }
        if (initializeType == "1")
        {
            JHeyZap.instance.ShowFullAd();
        }
        else
        {
            JGoogleAds.instance.ShowInterstitialAd();
        }

    }

    void ShowAdmob(){

        if (initializeType == "1")
        {
            JHeyZap.instance.ShowFullAd();
        }
        else
        {
            JGoogleAds.instance.ShowInterstitialAd();
        }
    }


    void LoadChartBoost(){

		Debug.Log ("Chart B load");
	}

	void ShowChartBoost(){
		// Resets the timer shared with Showad and Showadc, so a show through Showc also delays
		// those.
		previousTime = Time.time;
        if (initializeType == "1")
        {
            JHeyZap.instance.ShowFullAd();
        }
        else
        {
            JGoogleAds.instance.ShowInterstitialAd();
        }
    }

	void LoadAdColony(){
	}

	void ShowAdColony(){
	}


    public void CreateBanner()
    {
        if (initializeType == "-1")
        {
            return;
        }
        if (initializeType == "1")
        {
            JHeyZap.instance.CreateBanner();
        }
        else
        {
            JGoogleAds.instance.CreateBanner();
        }
    }

    public void HideBanner()
    {
        if (initializeType == "-1")
        {
            return;
        }
        if (initializeType == "1")
        {
            JHeyZap.instance.HideBanner();
        }
        else
        {
            JGoogleAds.instance.HideBanner();
        }
    }
	public void ShowBanner()
	{
        if (initializeType == "-1")
        {
            return;
        }
        if (initializeType == "1")
        {
            JHeyZap.instance.ShowBanner();
        }
        else
        {
            JGoogleAds.instance.ShowBanner();
        }
    }

	/// <summary>
	/// Outside mode "1", rewards go to JUnityAds rather than JGoogleAds.
	/// </summary>
	public void GiveRewards(){
        if (initializeType == "-1")
        {
            return;
        }
        if (initializeType == "1")
        {
            JHeyZap.instance.GiveRewards();
        }
        else
        {
            JUnityAds.instance.GiveRewards();
        }
    }
}
