// Stand-in for the Facebook SDK's FB class (with FBResult and the callback delegates): sign-in and
// the social calls are not rebuilt. Init answers on the next frame; nobody is logged in, so Login
// answers a cancelled result and the other calls answer a cancelled or 'not logged in' result,
// unless a test's own call (SetTestUser) sets a user: then Login succeeds for that user and API calls
// answer an empty data list. GetDeepLink answers no link unless a test's own call (SetTestDeepLink)
// sets one.
using System.Collections.Generic;
using UnityEngine;
using Facebook;

public delegate void FacebookDelegate(FBResult result);

public delegate void InitDelegate();

public delegate void HideUnityDelegate(bool isUnityShown);

public class FBResult
{
	readonly string mText;
	readonly string mError;

	public FBResult(string text, string error = null) { mText = text; mError = error; }

	public string Text { get { return mText; } }

	public string Error { get { return mError; } }
}

public static class FB
{
	static bool s_loggedIn = false;
	static string s_userId = "";
	static string s_accessToken = "";
	static string s_testUserId = null;
	static string s_testAccessToken = null;
	static string s_testDeepLink = "";

	public static bool IsLoggedIn { get { return s_loggedIn; } }

	public static string UserId { get { return s_userId; } }

	public static string AccessToken { get { return s_accessToken; } }

	// For tests only: the user a later Login signs in (null: nobody can sign in).
	public static void SetTestUser(string userId, string accessToken)
	{
		s_testUserId = userId;
		s_testAccessToken = accessToken;
		if (userId == null) Logout();
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		// As the SDK's, the init completes on a later frame, not inside this call.
		if (onInitComplete != null) new GameObject("FacebookInit").AddComponent<InitAnswer>().onInitComplete = onInitComplete;
	}

	class InitAnswer : MonoBehaviour
	{
		public InitDelegate onInitComplete;

		void Update()
		{
			Destroy(gameObject);
			onInitComplete();
		}
	}

	public static void ActivateApp() { }

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		if (s_testUserId != null)
		{
			s_loggedIn = true;
			s_userId = s_testUserId;
			s_accessToken = s_testAccessToken ?? "";
			Answer(callback, new FBResult("{\"is_logged_in\":true,\"user_id\":\"" + s_userId + "\",\"access_token\":\"" + s_accessToken + "\"}"));
		}
		else Answer(callback, Cancelled());
	}

	public static void Logout()
	{
		s_loggedIn = false;
		s_userId = "";
		s_accessToken = "";
	}

	// For tests only: the link the app was opened from (a friend's app request), which GetDeepLink
	// answers (none: an empty link).
	public static void SetTestDeepLink(string url)
	{
		s_testDeepLink = url ?? "";
	}

	public static void GetDeepLink(FacebookDelegate callback)
	{
		Answer(callback, new FBResult(s_testDeepLink));
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		if (!s_loggedIn) Answer(callback, new FBResult("", "not logged in"));
		else Answer(callback, new FBResult("{\"data\":[]}"));
	}

	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		if (!s_loggedIn) Answer(callback, new FBResult("", "not logged in"));
		else Answer(callback, Cancelled());
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
	{
		if (!s_loggedIn) Answer(callback, new FBResult("", "not logged in"));
		else Answer(callback, Cancelled());
	}

	static FBResult Cancelled() { return new FBResult("{\"cancelled\":true,\"is_logged_in\":" + (s_loggedIn ? "true" : "false") + "}"); }

	static void Answer(FacebookDelegate callback, FBResult result)
	{
		if (callback != null) callback(result);
	}

	// The bases of the SDK's loader components (the game's Facebook/*Loader.cs derive from them).
	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }
	}

	public abstract class RemoteFacebookLoader : MonoBehaviour
	{
		protected abstract string className { get; }
	}
}
