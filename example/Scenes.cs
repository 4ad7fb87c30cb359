// The scenes that the Unity editor would hold, built in code: each scene's objects with their
// scripts and the inspector values that a scene would set. References that a scene would set and
// that are not named here are filled with blank objects, as Unity fills arrays and strings.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Scenes
	{
		/// <summary>A start of the program at its first scene, on the saved prefs.</summary>
		public static void Start ()
		{
			// The host is reset onto the assembly that holds the game's scripts, and the builder
			// is registered before the first scene is loaded by name.
			EngineHost.Reset (typeof (Menu).Assembly);
			EngineHost.SceneBuilder = Build;
			EngineHost.LoadScene ("Splash");
		}

		public static void Build (string name)
		{
			// All three highway names get the same objects; any other name throws
			// ArgumentException.
			switch (name) {
			case "Splash":
				Splash ();
				break;
			case "SignInPage":
				// The Loading object is made inactive under the page, as a hidden child would be
				// in a scene.
				Add<SignInPage> (Obj ("SignInPage"), s => s.loadingObj = Obj ("Loading", s.transform, false));
				break;
			case "Menu":
				MenuScene ();
				break;
			case "HighwaySunny":
			case "HighwayRainy":
			case "HighwayNight":
				Highway ();
				break;
			default:
				throw new ArgumentException ("no scene " + name);
			}
		}

		static void Splash ()
		{
			GameObject splash = Obj ("Splash");
			Add<PrefSetUpManager> (splash);
			Add<SplashLoader> (splash);

			GameObject m = Obj ("Managers");
			Add<JAllCalls> (m);
			// The XML is read from saved_xml.xml beside the program while the scene is built, so a
			// missing file throws here.
			Add<JAdController> (m, a => a.saved_xml = new TextAsset (File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "saved_xml.xml"))));
			GameObject holder = Obj ("GuiTextuerHolder", Obj ("GuiTextuerHolders", m.transform).transform);
			holder.AddComponent<GUITexture> ();
			// Pages made with active false start hidden, as they would in a saved scene, until a
			// script shows them.
			GameObject bigPage = Obj ("BigAd", m.transform, false);
			GameObject bigItem = Obj ("BigAdItem", Obj ("BigAdItems", bigPage.transform).transform, false);
			Picture ("BigAdPicture", bigItem.transform);
			// Add runs this setter before Fill, so the references set here are kept and only the
			// fields still null get blank objects.
			Add<BigAd2017> (m, b => {
				b.GuiTextuerHolder = holder;
				b.MObj = bigItem;
			});
			GameObject smallPage = Obj ("SmallAd", m.transform, false);
			Add<SmallAd2017> (m, s => s.adPic = Picture ("SmallAdPicture", smallPage.transform));
			GameObject exitPage = Obj ("ExitPage", m.transform, false);
			GameObject exitPage2 = Obj ("ExitPage2", m.transform, false);
			GameObject moreGames = Obj ("MoreGames", m.transform, false);
			GameObject moreParent = Obj ("MoreGamesParent", moreGames.transform);
			Add<JMoreGameList> (m, l => {
				l.GuiTextuerHolder = holder;
				l.ContentScorller = Obj ("MoreGamesScroller", moreGames.transform);
				l.ParentObj = moreParent;
				l.MObj = Obj ("MoreGameItem", moreParent.transform, false);
				Picture ("MoreGamePicture", l.MObj.transform);
				l.exitSprite = Picture ("ExitPicture", exitPage.transform);
				l.featureSprite = Picture ("FeaturePicture", exitPage2.transform);
				// Range (1, 4) yields 1 to 4, so four pictures named ExitPic1 to ExitPic4 sit
				// under the second exit page; the download pictures follow the same pattern.
				l.exitPics = Enumerable.Range (1, 4).Select (i => Picture ("ExitPic" + i, exitPage2.transform)).ToArray ();
				l.downloadPics = Enumerable.Range (1, 4).Select (i => Picture ("DownloadPic" + i, exitPage2.transform)).ToArray ();
			});
			Add<ZalviLinHandler> (m, z => {
				z.canvas_Ads = Obj ("AdCanvas", m.transform).AddComponent<Canvas> ();
				// The ad canvas exists from the start but begins disabled.
				z.canvas_Ads.enabled = false;
				z.camera_Ads = Obj ("AdCamera", m.transform, false);
				z.exitPage = exitPage;
				z.bigAd = bigPage;
				z.smallAd = smallPage;
				z.exitpage2 = exitPage2;
				z.freeCreditPage = Obj ("FreeCreditPage", m.transform, false);
				z.moreGameContent = new[] { moreGames };
				z.exitPageInfoContent = new[] { Obj ("ExitInfo", exitPage.transform, false) };
			});
			Add<JGoogleAds> (m);
			Add<JUnityAds> (m);
			Add<JHeyZap> (m);
			Add<JRewardVideoHandler> (m);
			Add<JInApp> (m);
			Add<JFacebook> (m);
			Add<JGameServices> (m);
			Add<JNotification> (m);
			Add<JFirebaseAnalytics> (m);
		}

		static void MenuScene ()
		{
			GameObject root = Obj ("Menu");
			Menu menu = Add<Menu> (root, mn => {
				// Range (0, 19) gives Car0 to Car18: nineteen inactive objects.
				mn.players = Enumerable.Range (0, 19).Select (i => Obj ("Car" + i, root.transform, false)).ToArray ();
				mn.exitPage = Obj ("MenuExitPage", root.transform, false);
				mn.loadingPage = Obj ("LoadingPage", root.transform, false);
			});
			// These Menu fields are not set in the setter above, so they hold the blank objects
			// that Fill made for them, which can only be moved once Add has returned.
			Place (menu.bottom_Menu, 0, -450);
			menu.title.transform.localScale = Vector3.zero;
			Place (menu.currenyButton, 0, 250);
			Place (menu.settingPage, 0, 1526);
			Place (menu.shopPage, 1526, 0);
			Place (menu.bottomStep_Store, 0, -256);
			Place (menu.topStore, 0, 256);
			Place (menu.levelSelectionPage, 2048, 0);
			Place (menu.bottom_LS, 0, -250);
			Place (menu.letBar_PS, -256, 0);
			Place (menu.rightBar_PS, 256, 0);
			Place (menu.bottomBar_PS, 0, -256);
			Place (menu.topBar_PS, 0, 256);
			PopUp ();

			for (int n = 1; n <= 3; n++) {
				int levelNo = n;
				Add<LevelButton> (Obj ("Mode" + n, menu.levelSelectionPage.transform), l => l.levelNo = levelNo);
			}
			GameObject music = Obj ("Music", root.transform);
			music.AddComponent<Image> ();
			Add<MusicOnOff> (music);
			GameObject sound = Obj ("Sound", root.transform);
			sound.AddComponent<Image> ();
			Add<SoundOnOff> (sound);

			for (int n = 1; n <= 10; n++) {
				GameObject idle = Obj ("Idle" + n, root.transform);
				idle.AddComponent<Animator> ().enabled = false;
				Add<JRandomAnimator> (idle);
			}
			DailyRewardScene ();

			JFreeCredit credit = Add<JFreeCredit> (Obj ("FreeCredit", root.transform));
			// The four button fields were made by Fill as blank objects carrying a Button, and are
			// wired here in code the way a scene's saved click listeners would be.
			credit.subscribeYT.onClick.AddListener (credit.OnYoutubeSubscribeBy);
			credit.watchBtn.onClick.AddListener (credit.WatchYouTubeVideo);
			credit.signInG.onClick.AddListener (menu.SignInGoogle);
			credit.signInF.onClick.AddListener (menu.SignInFacebook);
			for (int n = 1; n <= 3; n++) {
				// The listener below runs later, on a click; without this copy every button would
				// see the loop variable's final value, 4, instead of 1, 2 or 3.
				int item = n;
				GameObject store = Obj ("StoreItem" + n, menu.shopPage.transform);
				store.AddComponent<Button> ().onClick.AddListener (() => menu.OnPurchaseItem (item));
				Add<JInAppController> (store, c => c.inAppType = item);
			}
		}

		static void DailyRewardScene ()
		{
			GameObject root = Obj ("DailyReward");
			// The daily reward root is moved to x 1500.
			Place (root, 1500, 0);
			GameObject cell = Obj ("DayCell", Obj ("Grid", root.transform).transform, false);
			Add<DailyRewardSP> (cell, sp => {
				sp.imageType = Enumerable.Range (0, 5).Select (i => Obj ("Icon" + i, cell.transform, false).AddComponent<RawImage> ()).ToArray ();
				sp.claimedObj = Obj ("Claimed", cell.transform, false);
				sp.unClaimedObj = Obj ("Unclaimed", cell.transform, false);
			});
			// anim is not set in the setter, so it is the component that Fill added; it can only
			// be disabled after Add returns.
			cell.GetComponent<DailyRewardSP> ().anim.enabled = false;
			Add<DailyReward> (root, d => {
				d.panel = Obj ("DailyPanel", root.transform, false);
				d.subPanel = cell;
				d.middleObj = Obj ("Middle", Obj ("MiddleParent", root.transform).transform);
				// Range (0, 31) passes days 0 to 30, so entry 0 is Reward (0): coins with volume
				// "0"; day 30 unlocks car 30 / 5 + 1 = 7.
				d.rewardsDetails = Enumerable.Range (0, 31).Select (Reward).ToArray ();
				d.defaultRewardDetail = new DailyRewardVolume { prefValue = "Coins", volume = "100" };
			});
			Add<SubTimer> (root, t => {
				t.prefString = "DailyReward";
				t.dicKeyType = "DailyReward";
				t.keys = new[] { "DailyReward" };
				t.text = "{0}";
				t.updateDelay = 1;
				t.hoursToGo = 24;
				t.minuteToGo = 0;
			});
		}

		/// <summary>Day 5, 15, 25 and 30 unlock a car (2, 4, 6, 7) and day 10 and 20 a mode (1, 2); the others give coins.</summary>
		static DailyRewardVolume Reward (int day)
		{
			switch (day) {
			case 5:
			case 15:
			case 25:
			case 30:
				// Day 15 gives 15 / 5 + 1 = 4, so prefValue is "IsPlayerUnlock4".
				return new DailyRewardVolume { prefValue = "IsPlayerUnlock" + (day / 5 + 1), volume = "1", currentNType = 1, rewardAction = DailyRewardVolume.TypeOfAction.unlock };
			case 10:
			case 20:
				// Day 20 gives 20 / 10 = 2, so prefValue is "Is2UnLock".
				return new DailyRewardVolume { prefValue = "Is" + (day / 10) + "UnLock", volume = "1", currentNType = 2, rewardAction = DailyRewardVolume.TypeOfAction.unlock };
			default:
				// Day 7 gives coins with volume "700".
				return new DailyRewardVolume { prefValue = "Coins", volume = "" + (day * 100) };
			}
		}

		static void Highway ()
		{
			GameManager gm = Add<GameManager> (Obj ("GameManager"));
			// gameOverPanel, like the other GameManager fields used here, is the blank object made
			// by Fill, moved to x -2058 once Add has returned.
			Place (gm.gameOverPanel, -2058, 0);
			gm.doubleEarningPae.transform.localScale = Vector3.zero;
			// The text fields hold components, so their own game objects are the ones switched
			// off.
			foreach (GameObject hidden in new[] { gm.pausePage, gm.crashObj, gm.loadingpage, gm.distanceCostTxt.gameObject, gm.nearOverCostTxt.gameObject, gm.highSpeedCostTxt.gameObject, gm.totalTxt.gameObject }) {
				hidden.SetActive (false);
			}
			Add<HR_PlayerHandler> (Obj ("Player"));
			PopUp ();
		}

		static void PopUp ()
		{
			GameObject root = Obj ("PopUp");
			// The pop-up root starts at zero scale.
			root.transform.localScale = Vector3.zero;
			PopUpManager popUp = Add<PopUpManager> (root, p => {
				p.okGroup = Obj ("OkGroup", root.transform, false);
				p.yesNoGroup = Obj ("YesNoGroup", root.transform, false);
				p.okBtn = Obj ("okBtn", p.okGroup.transform).AddComponent<Button> ();
				p.yesBtn = Obj ("yesBtn", p.yesNoGroup.transform).AddComponent<Button> ();
				p.noBtn = Obj ("noBtn", p.yesNoGroup.transform).AddComponent<Button> ();
				p.retryBtn = Obj ("retryBtn", root.transform, false).AddComponent<Button> ();
			});
			// Both ok and no close the pop-up; yes and retry get no listener here.
			popUp.okBtn.onClick.AddListener (popUp.OnClosePopUP);
			popUp.noBtn.onClick.AddListener (popUp.OnClosePopUP);
		}

		/// <summary>
		/// A null parent leaves the object at the root, and the active flag is applied only after
		/// parenting.
		/// </summary>
		static GameObject Obj (string name, Transform parent = null, bool active = true)
		{
			GameObject go = new GameObject (name);
			go.transform.SetParent (parent);
			go.SetActive (active);
			return go;
		}

		static void Place (GameObject go, float x, float y)
		{
			go.transform.localPosition = new Vector3 (x, y, 0);
		}

		/// <summary>
		/// Each picture also carries a Button, and the Image is what gets returned.
		/// </summary>
		static Image Picture (string name, Transform parent)
		{
			GameObject go = Obj (name, parent);
			go.AddComponent<Button> ();
			return go.AddComponent<Image> ();
		}

		/// <summary>
		/// The order is fixed: AddComponent, then the caller's setter, then Fill for whatever the
		/// setter left null.
		/// </summary>
		static T Add<T> (GameObject go, Action<T> set = null) where T : MonoBehaviour
		{
			T script = go.AddComponent<T> ();
			if (set != null) {
				set (script);
			}
			Fill (script);
			return script;
		}

		/// <summary>Gives each inspector field left empty a blank object, an empty array or an empty text.</summary>
		static void Fill (MonoBehaviour script)
		{
			// Walks from the script's own type up to, but not including, MonoBehaviour, reading at
			// each level only the public instance fields declared there; fields that already hold
			// a value or carry HideInInspector are skipped, and fields of other types, such as
			// numbers, enums and plain classes, keep their defaults.
			for (Type t = script.GetType (); t != typeof (MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					if (f.GetValue (script) != null || f.IsDefined (typeof (HideInInspector))) {
						continue;
					}
					Type type = f.FieldType;
					if (type == typeof (GameObject)) {
						// The blank child is named after the field, so a field named gameOverPanel
						// gets a child called "gameOverPanel" under the script's object.
						f.SetValue (script, Obj (f.Name, script.transform));
					} else if (typeof (Transform).IsAssignableFrom (type)) {
						// A Transform field gets the new child's own transform rather than an
						// added component.
						f.SetValue (script, Obj (f.Name, script.transform).transform);
					} else if (typeof (Component).IsAssignableFrom (type)) {
						// Any other component type is added to a new child made for that field.
						f.SetValue (script, Obj (f.Name, script.transform).AddComponent (type));
					} else if (type == typeof (Sprite)) {
						// Sprites are cut from a 1 x 1 texture with the pivot at the centre.
						f.SetValue (script, Sprite.Create (new Texture2D (1, 1), new Rect (0, 0, 1, 1), new Vector2 (0.5f, 0.5f)));
					} else if (type == typeof (string)) {
						f.SetValue (script, string.Empty);
					} else if (type.IsArray) {
						// An array gets zero elements of its element type, so a GameObject[] field
						// becomes an empty GameObject[].
						f.SetValue (script, Array.CreateInstance (type.GetElementType (), 0));
					}
				}
			}
		}
	}
}
