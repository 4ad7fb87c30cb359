/*
 * Checks rules beneath the game flow. Image effects are driven by reflection and judged by the
 * material that the stub Graphics.Blit keeps, idle animators are counted, and GameData and
 * DailyReward defaults, wraps and pref formats are read right after a fresh install. A SubTimer is
 * built by hand on an inactive object so its fields can be filled in first.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Tests.Play;

namespace Tests
{
	/// <summary>Image effects, the random idle animation, and the rules that the game rests on.</summary>
	public class RulesTests
	{
		/// <summary>
		/// OnRenderImage is not public, so it is invoked by reflection with two render textures.
		/// Only Vortex has its angle, radius and centre values checked.
		/// </summary>
		[Fact]
		public void ImageEffectsBlitTheirMaterialWithAngleCentreAndRadius ()
		{
			Start ();
			foreach (Type effect in new[] { typeof (Twirl), typeof (Vortex), typeof (SepiaTone) }) {
				ImageEffectBase component = (ImageEffectBase)new GameObject ("Camera").AddComponent (effect);
				effect.GetMethod ("OnRenderImage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (component, new object[] { new RenderTexture (), new RenderTexture () });
				Assert.NotNull (Graphics.lastMaterial);
				if (component is Vortex) {
					Assert.Equal (50, Graphics.lastMaterial.GetFloat ("_Angle"));
					Assert.Equal (0.4f, Graphics.lastMaterial.GetFloat ("_RadiusX"));
					Assert.Equal (0.5f, Graphics.lastMaterial.GetFloat ("_CenterY"));
				}
			}
		}

		/// <summary>
		/// Each idle animator is switched on at random, so the count is only held to a wide band of
		/// 2 to 8.
		/// </summary>
		[Fact]
		public void AboutHalfTheIdleAnimatorsAreSwitchedOn ()
		{
			ToMenu ();
			int on = UnityEngine.Object.FindObjectsOfType<JRandomAnimator> ().Count (a => a.GetComponent<Animator> ().enabled);
			Assert.InRange (on, 2, 8);
		}

		/// <summary>
		/// From a fresh install, mode 3 and car 1 are open and mode 1 and car 2 are locked. Car 4's
		/// speed is 6, and car 1 is current.
		/// </summary>
		[Fact]
		public void GameDataDefaults ()
		{
			Start ();
			Assert.True (GameData.IsLevelUnLock (3));
			Assert.False (GameData.IsLevelUnLock (1));
			Assert.True (GameData.IsPlayerUnlock (1));
			Assert.False (GameData.IsPlayerUnlock (2));
			Assert.Equal (6, GameData.GetPlayerSpeed (4));
			Assert.Equal (1, GameData.GetCurrentPlayerNo ());
			// GameData does not read "True" as rated, nor "yes" under Is1UnLock as unlocked, so
			// only the values it saves itself count.
			GameData.SetIsRated ("True");
			Assert.False (GameData.isRated ());
			PlayerPrefs.SetString ("Is1UnLock", "yes");
			Assert.False (GameData.IsLevelUnLock (1));
		}

		[Fact]
		public void TheDayWrapsAfterThirtyAndAnOwnedUnlockBecomesCoins ()
		{
			// Day 31 reads back as day 1, so the days run from 1 to 30 and then wrap.
			DailyReward.SetDay (31);
			Assert.Equal (1, DailyReward.GetDay ());
			// Day 5 and owning car 2 are set before the first frame, so the reward page is built
			// with them.
			ToMenu (null, () => {
				DailyReward.SetDay (5);
				GameData.UnlockPlayer (2);
			});
			Do ("wait 2");
			// The fifth slot (index 4) shows DAY 5 with 500 and is animated. Claiming it gives 500
			// coins because car 2 is already owned, and it moves the day on to 6.
			DailyRewardSP fifth = UnityEngine.Object.FindObjectsOfType<DailyRewardSP> () [4];
			Assert.Equal ("DAY 5", fifth.dayTxt.text);
			Assert.Equal ("500", fifth.volumeTxt.text);
			Assert.True (fifth.anim.enabled);
			Do ("call DailyReward.OnClaimReward", "wait 6");
			Assert.Equal (500, Coins);
			Assert.Equal (6, DailyReward.GetDay ());
		}

		/// <summary>
		/// The Bonus time fell due a second ago. The object stays inactive while its fields are
		/// filled and is only then switched on.
		/// </summary>
		[Fact]
		public void ATimerThatContinuesRestartsWhenItsTimeIsUp ()
		{
			Start ();
			PlayerPrefs.SetString ("Bonus", DateTime.Now.AddSeconds (-1).ToString ());
			GameObject go = new GameObject ("Timer");
			go.SetActive (false);
			SubTimer timer = go.AddComponent<SubTimer> ();
			timer.prefString = timer.dicKeyType = "Bonus";
			timer.keys = new[] { "Bonus" };
			timer.text = "{0}";
			timer.timeText = new TextMesh[0];
			timer.updateDelay = 1;
			timer.shouldContinuToNextTime = true;
			timer.hoursToGo = 2;
			go.SetActive (true);
			// After 1.1 s the 1 s update delay has passed once, and because
			// shouldContinuToNextTime is set, the saved time moves past 2 hours ahead.
			Do ("wait 1.1");
			Assert.True (Convert.ToDateTime (PlayerPrefs.GetString ("Bonus")) > DateTime.Now.AddHours (2));
		}

		/// <summary>
		/// One reward video grants 500 coins. Calling OnCallBackVideo again without a new request
		/// leaves the total at 500.
		/// </summary>
		[Fact]
		public void ARepeatedRewardCallbackWithNoNewRequestGrantsNothing ()
		{
			ToMenu ();
			GameData.SetMode (3);
			Do ("call Menu.OnNextAt_PS", "wait 5", "call GameManager.OnWatchToGetCoins", "wait 0.1");
			Assert.Equal (500, Coins);
			GameManager.instance.OnCallBackVideo ();
			Assert.Equal (500, Coins);
		}
	}
}
