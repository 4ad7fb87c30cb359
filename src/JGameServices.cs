/*
 * Adapts the Google Play connection and manager singletons for sign-in, achievements, the
 * leaderboard and the +1 button. Start subscribes to connection results, and a successful
 * connection is reported to JAllCalls, which notifies the menus. Showing achievements or the
 * leaderboard first checks the connection and starts sign-in instead when there is none. The +1
 * button exists only after SetGPlus, so ShowGPlus and HideGplus do nothing before that.
 */
using UnityEngine;
using SA.Common.Pattern;

public class JGameServices : MonoBehaviour  {

	public static JGameServices instance;

	#region Leader Board Id

	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	private const string LEADERBOARD_NAME = "leaderboard_best_racer";

	#endregion

	#region
	/// <summary>
	/// Indexed by the number passed to UnlockAchivements, starting at 0 for the first entry.
	/// </summary>
	string[] ACHID = new string[7]{
		"YOUR_ACHIEVEMENT_ID_1",
		"YOUR_ACHIEVEMENT_ID_2",
		"YOUR_ACHIEVEMENT_ID_3",
		"YOUR_ACHIEVEMENT_ID_4",
		"YOUR_ACHIEVEMENT_ID_5",
		"YOUR_ACHIEVEMENT_ID_4",
		"YOUR_ACHIEVEMENT_ID_4"
	};
	#endregion

	AN_PlusButton PlusButton;
	string PlusUrl = string.Empty;
	void Awake(){
		// The +1 button links to this app's store page, built from the package identifier.
		PlusUrl = "https://play.google.com/store/apps/details?id=" + Application.identifier;
		instance = this;
	}
	// Use this for initialization
	void Start () {
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
	}

	void OnDestroy () {
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
	}

	public bool IsConnected()
	{
		if(!GooglePlayConnection.CheckState()) {
			return false;
		}
		return true;
	}

	public void SignIn(){
		Singleton<GooglePlayConnection>.Instance.Connect();
	}

	public void SignOut(){
		Singleton<GooglePlayConnection>.Instance.Disconnect();
	}

	public void ShowAchivements(){
		if(!GooglePlayConnection.CheckState()) {
			SignIn ();
			return;
		}
		Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
	}

	public void UnlockAchivements(int Ach_Index){
		// Indices 7 and above are ignored without any message.
		if (Ach_Index < ACHID.Length) {
            Singleton<GooglePlayManager>.Instance.UnlockAchievementById(ACHID[Ach_Index]);
            }
	}

	public void ResetAllAchivements(){
		Singleton<GooglePlayManager>.Instance.ResetAllAchievements();
	}


	public void ShowLeaderBoard(){
		if(!GooglePlayConnection.CheckState()) {
			SignIn ();
			return;
		}
		// Removing before adding keeps a single handler. If the manager raises the loaded event,
		// the handler shows the player's score in a popup.
		GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
		GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
		Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();

	}

	//Submit Score
	public void SubmitScore(int _score) {
		// Every score goes to LEADERBOARD_ID with an empty tag.
		Singleton<GooglePlayManager>.Instance.SubmitScoreById(LEADERBOARD_ID, _score, string.Empty);
	}
	/// GPLus

	public void SetGPlus(float x,float y){
		// Each call creates a new button that starts hidden until ShowGPlus. The coordinates are
		// truncated to whole pixels from the upper-left.
		PlusButton = new AN_PlusButton(PlusUrl, AN_PlusBtnSize.SIZE_STANDARD, AN_PlusBtnAnnotation.ANNOTATION_BUBBLE);
		PlusButton.SetGravity(TextAnchor.UpperLeft);
		PlusButton.SetPosition((int)x,(int)y);
		PlusButton.Hide();
	}
	public void ShowGPlus(){
		if(PlusButton != null) {
			PlusButton.Show();
		}
	}
	public void HideGplus(){
		if(PlusButton != null) {
			PlusButton.Hide();
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if(result.IsSuccess) {

			if (JAllCalls.instance) {
				JAllCalls.instance.CallBackSignInGoogle ();
			}
			Debug.Log("Connected!");
		} else {

			Debug.Log("Cnnection failed with code: " + result.code.ToString());
		}
	}

	void OnAchivmentsLoaded(GooglePlayResult result) {
		GooglePlayManager.ActionAchievementsLoaded -= OnAchivmentsLoaded;
		if(result.IsSucceeded) {
			foreach(GPAchievement achievement in Singleton<GooglePlayManager>.Instance.Achievements) {
				Debug.Log (achievement.Id);
				Debug.Log (achievement.Name);
				Debug.Log (achievement.Description);
				Debug.Log (achievement.Type);
				Debug.Log (achievement.State);
				Debug.Log (achievement.CurrentSteps);
				Debug.Log (achievement.TotalSteps);
			}
			Debug.Log("Total Achievements:" + Singleton<GooglePlayManager>.Instance.Achievements.Count.ToString());
		} else {
			AN_PoupsProxy.showMessage ("Achievments Loaded error: ", result.Message, AndroidDialogTheme.ThemeDeviceDefaultDark);
		}
	}

	/// <summary>
	/// Unsubscribes itself, then shows either a not-found popup or the current player's all-time
	/// score from the friends collection for LEADERBOARD_ID.
	/// </summary>
	void OnLeaderBoardsLoaded(GooglePlayResult result) {
		GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;

		if(result.IsSucceeded) {
			if(Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID) == null) {
				AN_PoupsProxy.showMessage("Leader boards loaded", LEADERBOARD_ID + " not found in leader boards list", AndroidDialogTheme.ThemeDeviceDefaultDark);
			} else {
				AN_PoupsProxy.showMessage(LEADERBOARD_NAME + "  score",
					Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS).LongScore.ToString(), AndroidDialogTheme.ThemeDeviceDefaultDark);
			}
		} else {
			AN_PoupsProxy.showMessage("Leader-Boards Loaded error: ", result.Message, AndroidDialogTheme.ThemeDeviceDefaultDark);
		}
	}




}
