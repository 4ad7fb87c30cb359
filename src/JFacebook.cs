/*
 * Wraps the SPFacebook singleton for login, user data, friends, invites and feed sharing. Start
 * hooks the init and focus events and begins initialization, and OnDestroy unhooks them. Requests
 * that need a session call SignIn instead when the player is logged out. Each request's result
 * handler is subscribed around the call, and most handlers remove themselves when the result
 * arrives. Login and invite results go back to JAllCalls, and the profile picture is stored in
 * _UserProfileImage.
 */
using UnityEngine;
using SA.Common.Pattern;
using UnityEngine.UI;


public class JFacebook : MonoBehaviour {

	/// <summary>
	/// Set in Awake; JAllCalls reaches this component only through this field.
	/// </summary>
	public static JFacebook instance;

	/// <summary>
	/// Set to true when OnAuth finds a logged-in session.
	/// </summary>
	bool IsAuntificated = false;
	bool IsUserInfoLoaded = false;


	[HideInInspector]
	public Image fbUserImage;
	[HideInInspector]
	public Sprite _UserProfileImage;
	bool IsFrindsInfoLoaded = false;

	string title  = "Hello";
	string message  = "Play with me";
	string status = "Ready";
	string lastResponse = string.Empty;

	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		SPFacebook.OnInitCompleteAction += OnInit;
		SPFacebook.OnFocusChangedAction += OnFocusChanged;
		Singleton<SPFacebook>.Instance.Init();
	}

	void OnDestroy() {
		SPFacebook.OnInitCompleteAction -= OnInit;
		SPFacebook.OnFocusChangedAction -= OnFocusChanged;
	}

	public void SignIn() {
		
		// Removing OnAuth before adding it keeps exactly one subscription, however often SignIn is
		// called. When the SDK is not yet initialized, this call only retries init, and the player
		// must call SignIn again to log in.
		if(Singleton<SPFacebook>.Instance.IsInited) {
			SPFacebook.OnAuthCompleteAction -= OnAuth;
			SPFacebook.OnAuthCompleteAction += OnAuth;
			Singleton<SPFacebook>.Instance.Login();
		} else {
			OnInit();
		}
	}
	public void SignOut() {
		Singleton<SPFacebook>.Instance.Logout();
	}


	public void LoadUserData() {
		
		if(Singleton<SPFacebook>.Instance.IsLoggedIn) {

			SPFacebook.OnUserDataRequestCompleteAction += OnUserDataLoaded;
			Singleton<SPFacebook>.Instance.LoadUserData();
		} else {
			SignIn();
		}
	}

	public void LoadFriendsInfo(int limit) {
		if(Singleton<SPFacebook>.Instance.IsLoggedIn) {
			SPFacebook.OnFriendsDataRequestCompleteAction += OnFriendsDataLoaded;
			Singleton<SPFacebook>.Instance.LoadFrientdsInfo(limit);
		} else {
			SignIn();
		}
	}

	public void GetFriendsList()
	{
		foreach (FB_UserInfo inf in Singleton<SPFacebook>.Instance.friendsList) {
		}
	}
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Also runs as the OnInitCompleteAction handler. It does nothing when already logged in, and
	/// otherwise calls Init on the singleton.
	/// </summary>
	public void OnInit() {
		if(Singleton<SPFacebook>.Instance.IsLoggedIn) {
		} else {
			Singleton<SPFacebook>.Instance.Init();
		}
	}

	void OnAuth(FB_Result result) {


		if (Singleton<SPFacebook>.Instance.IsLoggedIn) {
			IsAuntificated = true;
			if (JAllCalls.instance) {
				JAllCalls.instance.CallBackSignInFacebook ();
			}
		} else {
		}

	}
	/// <summary>
	/// Stops the game clock while the app is unfocused and sets it to 1 on return, regardless of
	/// what timeScale was before.
	/// </summary>
	void OnFocusChanged(bool focus) {
		if(!focus) {
			Time.timeScale = 0f;
		} else {
			Time.timeScale = 1f;
		}
	}


	/// <summary>
	/// Unsubscribes first, so each LoadUserData call receives a single callback. On success, the
	/// large profile texture becomes the sprite that GetFbProfileImage returns.
	/// </summary>
	void OnUserDataLoaded(FB_Result result) {
		SPFacebook.OnUserDataRequestCompleteAction -= OnUserDataLoaded;
		if (result.Error == null) {
			IsUserInfoLoaded = true;

			//can then access via userInfo Property
			Singleton<SPFacebook>.Instance.userInfo.LoadProfileImage (FB_ProfileImageSize.large);

			Texture2D fbImage = Singleton<SPFacebook>.Instance.userInfo.GetProfileImage(FB_ProfileImageSize.large);
			ConvertTextureToSprite (fbImage, out _UserProfileImage);
		} else {

			Debug.Log ("Opps, user data load failed, something was wrong");
		}
	}

	/// <summary>
	/// Starts a square profile-image load for every friend in friendsList.
	/// </summary>
	void OnFriendsDataLoaded(FB_Result res) {
		SPFacebook.OnFriendsDataRequestCompleteAction -= OnFriendsDataLoaded;
		if (res.Error == null) {
			foreach(FB_UserInfo inf in Singleton<SPFacebook>.Instance.friendsList) {
				inf.LoadProfileImage(FB_ProfileImageSize.square);

			}
			IsFrindsInfoLoaded = true;
		} else {
			Debug.Log ("Opps, friends data load failed, something was wrong");
		}
	}

	public void InviteToPlayTheGame() {
		//Send a message invite to player
		Singleton<SPFacebook>.Instance.SendInvite(title,  message, string.Empty, null);
		// Subscribed after SendInvite. The handler removes itself once the result arrives, whether
		// it succeeded or not.
		SPFacebook.OnAppRequestCompleteAction += OnAppRequestCompleteAction;
	}

	private void OnAppRequestCompleteAction(FB_AppRequestResult result) {
		if(result.IsSucceeded) {
			Debug.Log ("App request succeeded");

			Debug.Log ("ReuqetsId: " + result.ReuqestId);
			// Runs once per recipient, so inviting three friends triggers the JAllCalls callback
			// three times.
			foreach(string id in result.Recipients) {
				if (JAllCalls.instance) {
					JAllCalls.instance.CallBackOnInviteSucc ();
				}
			}
		}  else {
		}


		SPFacebook.OnAppRequestCompleteAction -= OnAppRequestCompleteAction;

	}
	/// <summary>
	/// Uses the whole texture with a centred pivot. For example, a 200x200 texture gives Rect(0, 0,
	/// 200, 200) with pivot (0.5, 0.5).
	/// </summary>
	private void ConvertTextureToSprite(Texture2D fromTexture, out Sprite toSprite)
	{
		Rect rect = new Rect(0f, 0f, fromTexture.width, fromTexture.height);
		Vector2 pivot = new Vector2(0.5f, 0.5f);
		toSprite = Sprite.Create(fromTexture, rect, pivot);
	}



	protected string Status {
		get {
			return status;
		} 
		set {
			status = value;
		}
	}

	protected Texture2D LastResponseTexture { get; set; }

	protected string LastResponse {
		get {
			return lastResponse;
		}
		set {
			lastResponse = value;

		}
	}

	public void PostMsg() {
		PostWithAuthCheck();
	}

	/// <summary>
	/// No login check happens here; JAllCalls.Share reaches PostMsg only when logged in. The share
	/// points at this app's store page and takes the feature image from JAdController.fbImageLink.
	/// </summary>
	public void PostWithAuthCheck() {

		SPFacebook face =  Singleton<SPFacebook>.Instance;
		string url = "https://play.google.com/store/apps/details?id=" + Application.identifier;
		face.FeedShare(string.Empty, url, Application.productName, "I thought up a witty tagline about this Game ",
			"Best #androidgames by " + Application.companyName, JAdController.instance.fbImageLink + "feature.jpg", string.Empty, string.Empty, string.Empty);
	}
		
}
