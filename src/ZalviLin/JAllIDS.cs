namespace ZalviLin
{
	/// <summary>
	/// The game's own ids and addresses. Placeholders: put the real ids here before a release.
	/// </summary>
	public static class JAllIDS
	{
		public const string urlxml = "http://games.example/mobilegames/datagames/game.xml";
		public const string facebookPage = "https://www.facebook.com/YOUR_PAGE";
		public const string youtubesubUrl = "https://www.youtube.com/channel/YOUR_CHANNEL_ID?sub_confirmation=1";
		public const string moregameUrl = "market://search?q=pub:YOUR_PUBLISHER_NAME";
		public const string bannerId = "YOUR_ADMOB_BANNER_ID";
		public const string intId = "YOUR_ADMOB_INTERSTITIAL_ID";
		public const string rewardId = "YOUR_ADMOB_REWARDED_ID";
		public const string heyId = "YOUR_HEYZAP_PUBLISHER_ID";
		public const string unityId = "YOUR_UNITY_ADS_GAME_ID";
		public const string cloudId = "YOUR_ONESIGNAL_APP_ID";
	}
}
