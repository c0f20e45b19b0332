// Stand-in for the web view plug-in's WebViewObject (with this game's own members LoadURL(string,
// bool), AddCloseButton, AddOneDayButton, SetVisibilityOneDay and static OpenURL): there is no
// browser here. It keeps what it is told (page, margins, visibility, buttons) and logs the pages it
// would open; CallFromJS hands a page message to the Init callback, as the page would; Close is its close button.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string msg);

	Callback mCallback;
	string mUrl;
	bool mOpenLinks;
	bool mVisible;
	bool mOneDayVisible;
	int mLeft, mTop, mRight, mBottom;
	string mCloseButtonText;
	string mOneDayButtonText;

	// Opens the address in the device's browser (here: logged).
	public static void OpenURL(string url)
	{
		Debug.Log("WebViewObject.OpenURL: " + url);
	}

	public void Init(Callback cb = null) { mCallback = cb; }

	public void LoadURL(string url, bool openLinks)
	{
		mUrl = url;
		mOpenLinks = openLinks;
		Debug.Log("WebViewObject.LoadURL: " + url);
	}

	public void EvaluateJS(string js) { }

	public void SetMargins(int left, int top, int right, int bottom)
	{
		mLeft = left; mTop = top; mRight = right; mBottom = bottom;
	}

	public void SetVisibility(bool visible) { mVisible = visible; }

	public void SetVisibilityOneDay(bool visible) { mOneDayVisible = visible; }

	public void AddCloseButton(string text, int width, int height) { mCloseButtonText = text; }

	public void AddOneDayButton(string text, int width, int height) { mOneDayButtonText = text; }

	// The close button AddCloseButton put over the page (the plug-in's own), and the page's end with its
	// object: a page that goes away gives NGUI back the input the game turned off to show it
	// (fcWebViewManager.ShowView; no code of the game turns it back on).
	public void Close()
	{
		if (mVisible) UICamera.useInput = true;
		mVisible = false;
		mOneDayVisible = false;
	}

	void OnDestroy() { Close(); }

	// A message from the page (e.g. "clicked"), passed to the Init callback.
	public void CallFromJS(string message)
	{
		if (mCallback != null) mCallback(message);
	}
}
