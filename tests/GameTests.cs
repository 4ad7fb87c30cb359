using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
	public class GameTests
	{
		[Fact]
		public void FirstStartSetsPrefsAndOpensTheSignInPage ()
		{
			Start ();
			string output = Do ("wait 5");
			Assert.Equal ("On", PlayerPrefs.GetString ("Sound"));
			Assert.Equal ("On", PlayerPrefs.GetString ("Music"));
			Assert.NotEqual ("", PlayerPrefs.GetString ("DailyReward"));
			Assert.Contains ("[scene] SignInPage", output);
		}
	}
}
