// Ad-network stand-ins (Unity Ads, the AdMob controller, Heyzap, AppLovin, the native package
// check): a shown ad is logged as [ad] and completes on a later frame, as on a phone. A test may
// set a network's public static `notReady` to true to reach the game's fallbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool notReady;
		static bool initialized;

		/// <summary>
		/// Fixed at true here; Unity Ads reports false on platforms it does not run on.
		/// </summary>
		public static bool isSupported { get { return true; } }

		public static void Initialize (string gameId)
		{
			initialized = true;
			EngineHost.Print ("ad", "Unity Ads started: " + gameId);
		}

		public static bool IsReady ()
		{
			return initialized && !notReady;
		}

		public static void Show (string zoneId, ShowOptions options)
		{
			EngineHost.Print ("ad", "Unity Ads video shown: " + zoneId);
			EngineHost.Later (() => options.resultCallback (IsReady () ? ShowResult.Finished : ShowResult.Failed));
		}
	}
}

public enum GADBannerSize
{
	SMART_BANNER
}

public class GoogleMobileAdBanner
{
	public bool ShowOnLoad = true;

	public bool IsLoaded { get; private set; }

	public bool IsOnScreen { get; private set; }

	internal GoogleMobileAdBanner ()
	{
		EngineHost.Later (() => {
			IsLoaded = true;
			if (ShowOnLoad) {
				Show ();
			}
		});
	}

	public void Show ()
	{
		IsOnScreen = true;
		EngineHost.Print ("ad", "AdMob banner shown");
	}

	public void Hide ()
	{
		IsOnScreen = false;
		EngineHost.Print ("ad", "AdMob banner hidden");
	}
}

public class AndroidAdMobController
{
	public bool IsInited { get; private set; }
	public string BannersUunitId { get; private set; } = string.Empty;
	public string InterstisialUnitId { get; private set; } = string.Empty;
	public string RewardedVideoAdUnitId { get; private set; } = string.Empty;

	public void Init (string adUnitId)
	{
		IsInited = true;
		BannersUunitId = adUnitId;
		EngineHost.Print ("ad", "AdMob started: " + adUnitId);
	}

	public void SetBannersUnitID (string id)
	{
		BannersUunitId = id;
	}

	public void SetInterstisialsUnitID (string id)
	{
		InterstisialUnitId = id;
	}

	public void SetRewardedVideoAdUnitID (string id)
	{
		RewardedVideoAdUnitId = id;
	}

	public GoogleMobileAdBanner CreateAdBanner (TextAnchor anchor, GADBannerSize size)
	{
		EngineHost.Print ("ad", "AdMob banner made: " + anchor + " " + size);
		return new GoogleMobileAdBanner ();
	}

	public void StartInterstitialAd ()
	{
		EngineHost.Print ("ad", "AdMob interstitial shown: " + InterstisialUnitId);
	}
}

public static class GoogleMobileAd
{
	public static bool notReady;
	public static Action<string, int> OnRewarded;
	public static Action OnRewardedVideoLoaded;
	public static Action<int> OnRewardedVideoAdFailedToLoad;
	public static Action OnRewardedVideoAdClosed;

	public static bool IsInited { get; private set; }

	public static void Init ()
	{
		IsInited = true;
	}

	public static void LoadRewardedVideo ()
	{
		EngineHost.Later (() => {
			if (!notReady) {
				OnRewardedVideoLoaded?.Invoke ();
			} else {
				OnRewardedVideoAdFailedToLoad?.Invoke (3);
			}
		});
	}

	/// <summary>
	/// The reward and close always follow, even when notReady is set or nothing was loaded; only
	/// LoadRewardedVideo honours notReady here, unlike the plugin, which shows nothing without a
	/// loaded video.
	/// </summary>
	public static void ShowRewardedVideo ()
	{
		EngineHost.Print ("ad", "AdMob rewarded video shown");
		EngineHost.Later (() => {
			OnRewarded?.Invoke ("coins", 1);
			OnRewardedVideoAdClosed?.Invoke ();
		});
	}
}

public static class AppLovin
{
	public static bool notReady;
	static string listener;

	public static void InitializeSdk ()
	{
		EngineHost.Print ("ad", "AppLovin started");
	}

	/// <summary>
	/// The empty body loads nothing, whereas AppLovin fetches an interstitial here;
	/// HasPreloadedInterstitial depends only on notReady.
	/// </summary>
	public static void PreloadInterstitial ()
	{
	}

	public static void LoadRewardedInterstitial ()
	{
	}

	public static void SetUnityAdListener (string gameObjectName)
	{
		listener = gameObjectName;
	}

	public static bool IsIncentInterstitialReady ()
	{
		return !notReady;
	}

	public static bool HasPreloadedInterstitial ()
	{
		return !notReady;
	}

	public static void ShowRewardedInterstitial ()
	{
		EngineHost.Print ("ad", "AppLovin rewarded video shown");
		EngineHost.Later (() => {
			Answer ("DISPLAYEDREWARDED");
			Answer ("REWARDAPPROVEDINFO");
			EngineHost.Later (() => Answer ("HIDDENREWARDED"));
		});
	}

	public static void ShowInterstitial ()
	{
		EngineHost.Print ("ad", "AppLovin interstitial shown");
	}

	static void Answer (string ev)
	{
		GameObject target = GameObject.Find (listener);
		if (target) {
			target.GetComponent<Component> ().SendMessage ("onAppLovinEventReceived", ev);
		}
	}
}

public class AN_PackageCheckResult
{
	public bool IsSucceeded;
}

public static class AndroidNativeUtility
{
	public static Action<AN_PackageCheckResult> OnPackageCheckResult;
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start (string publisherId, int options)
		{
			EngineHost.Print ("ad", "Heyzap started: " + publisherId);
		}

		public static bool OnBackPressed ()
		{
			return false;
		}

		public static void ShowMediationTestSuite ()
		{
			EngineHost.Print ("ad", "Heyzap test suite shown");
		}
	}

	public class HZShowOptions
	{
		public string Tag;
	}

	public class HZIncentivizedShowOptions : HZShowOptions
	{
	}

	public class HZBannerShowOptions
	{
		public const string POSITION_TOP = "top";
		public string Position;
	}

	public static class HZInterstitialAd
	{
		public static bool notReady;
		static HashSet<string> fetched;

		public static void Fetch (string tag)
		{
			(fetched = fetched ?? new HashSet<string> ()).Add (tag);
		}

		public static bool IsAvailable (string tag)
		{
			return !notReady && fetched != null && fetched.Contains (tag);
		}

		public static void Show ()
		{
			EngineHost.Print ("ad", "Heyzap interstitial shown");
		}
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener (string state, string tag);

		public static bool notReady;
		static AdDisplayListener listener;
		static HashSet<string> fetched;

		public static void SetDisplayListener (AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void Fetch (string tag)
		{
			(fetched = fetched ?? new HashSet<string> ()).Add (tag);
		}

		public static bool IsAvailable (string tag)
		{
			return !notReady && fetched != null && fetched.Contains (tag);
		}

		public static void ShowWithOptions (HZIncentivizedShowOptions options)
		{
			EngineHost.Print ("ad", "Heyzap rewarded video shown: " + options.Tag);
			EngineHost.Later (() => listener?.Invoke ("incentivized_result_complete", options.Tag));
		}
	}

	public static class HZBannerAd
	{
		public static void ShowWithOptions (HZBannerShowOptions options)
		{
			EngineHost.Print ("ad", "Heyzap banner shown: " + options.Position);
		}

		public static void Hide ()
		{
			EngineHost.Print ("ad", "Heyzap banner hidden");
		}
	}
}
