// Stand-in for the Facebook SDK's FB class (with FBResult and the callback delegates): sign-in and
// the social calls are not rebuilt. Init answers on the next frame; nobody is logged in, so Login
// answers a cancelled result and the other calls answer a cancelled or 'not logged in' result,
// unless a test's own call (SetTestUser) sets a user and that user's friends: then Login succeeds
// for that user and grants the permissions it asks for; API answers the granted permissions, the
// user's friends as invitable friends (none has installed the game) and an empty data list for any
// other query; AppRequest to chosen friends answers a request sent to those of them who are the
// user's friends (no one chosen, or none of them a friend: cancelled, as the picker closed).
// GetDeepLink answers no link unless a test's own call (SetTestDeepLink) sets one.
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
	static List<string[]> s_testFriends = new List<string[]>();
	static List<string> s_granted = new List<string>();
	static int s_requestNo = 0;

	public static bool IsLoggedIn { get { return s_loggedIn; } }

	public static string UserId { get { return s_userId; } }

	public static string AccessToken { get { return s_accessToken; } }

	// For tests only: the user a later Login signs in (null: nobody can sign in) and that user's
	// friends, each "id:name" (none: no friends).
	public static void SetTestUser(string userId, string accessToken, string[] friends = null)
	{
		s_testUserId = userId;
		s_testAccessToken = accessToken;
		s_testFriends = new List<string[]>();
		foreach (string friend in friends ?? new string[0])
			s_testFriends.Add(friend.Split(new[] { ':' }, 2));
		s_granted.Clear();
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
			foreach (string permission in (scope ?? "").Split(','))
				if (permission.Trim().Length > 0 && !s_granted.Contains(permission.Trim())) s_granted.Add(permission.Trim());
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
		if (!s_loggedIn) { Answer(callback, new FBResult("", "not logged in")); return; }
		List<string> data = new List<string>();
		if (query.EndsWith("/permissions"))
			foreach (string permission in s_granted)
				data.Add("{\"permission\":\"" + permission + "\",\"status\":\"granted\"}");
		else if (query.Contains("invitable_friends"))
			foreach (string[] friend in s_testFriends)
				data.Add("{\"id\":\"" + friend[0] + "\",\"name\":\"" + (friend.Length > 1 ? friend[1] : friend[0])
					+ "\",\"picture\":{\"data\":{\"is_silhouette\":true,\"url\":\"\"}}}");
		Answer(callback, new FBResult("{\"data\":[" + string.Join(",", data) + "]}"));
	}

	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		if (!s_loggedIn) { Answer(callback, new FBResult("", "not logged in")); return; }
		List<string> sent = new List<string>();
		foreach (string id in to ?? new string[0])
			if (s_testFriends.Exists(f => f[0] == id) && (excludeIds == null || System.Array.IndexOf(excludeIds, id) < 0) && !sent.Contains(id))
				sent.Add(id);
		if (sent.Count == 0) Answer(callback, Cancelled());
		else Answer(callback, new FBResult("{\"request\":\"" + (++s_requestNo) + "\",\"to\":[\"" + string.Join("\",\"", sent) + "\"]}"));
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
