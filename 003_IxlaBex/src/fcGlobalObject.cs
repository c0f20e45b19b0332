/*
 * Persistent root object that initializes the game once and then updates the shared managers each
 * frame in a fixed order. It measures its own real-time delta, which scenes read through
 * p_GlobalObject. It downloads queued images one at a time for the drag item components that asked
 * for them. It also runs a self-rescheduling garbage collection check started by UpdateMemory and
 * reacts to pause and resume for notifications and pending purchases. Finally, it can open an exit
 * ad web view whose flag makes the next resume quit the app.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class fcGlobalObject : MonoBehaviour
{
	/// <summary>
	/// 10485760 bytes is 10 MB (10 * 1024 * 1024), the same value _UpdateGCCollect uses as a
	/// literal.
	/// </summary>
	private const long CALL_GC_COLLECT_MEMORY_LIMIT = 10485760L;

	/// <summary>
	/// Matches the 5 second reschedule in _UpdateGCCollect.
	/// </summary>
	private const float CALL_GC_COLLECT_TIME_INTERVAL = 5f;

	private bool _bInit;

	private float _fStartRealTime;

	/// <summary>
	/// Seconds between the last two Update calls, taken from realtimeSinceStartup, so
	/// Time.timeScale does not affect it.
	/// </summary>
	private float _fDeltaTime;

	private bool _bPurchaseInvoke;

	/// <summary>
	/// Pending downloads as URL and requesting-object pairs, consumed by UpdateLoadImage.
	/// </summary>
	private Queue<KeyValuePair<string, GameObject>> _queueImageUrl = new Queue<KeyValuePair<string, GameObject>>();

	private bool _bImageLoading;

	private WWW _CurImageLoad;

	private GameObject _CallImageObject;

	private bool _bQuitOnMsgBox;

	private bool _bSelectedAdExitUrl;

	private int _iUpdateMemoryCnt;

	private long _lPreGcTotalMemory;

	private int _iGcCollectSkipCount;

	private bool _bOpenExitAdURL;

	private static fcGlobalObject _Instance;

	public bool p_bInit
	{
		get
		{
			return this._bInit;
		}
	}

	public float p_fDeltaTime
	{
		get
		{
			return this._fDeltaTime;
		}
	}

	public static fcGlobalObject p_GlobalObject
	{
		get
		{
			return fcGlobalObject._Instance;
		}
	}

	public Queue<KeyValuePair<string, GameObject>> p_queueImageUrl
	{
		get
		{
			return this._queueImageUrl;
		}
	}

	public bool p_bImageLoading
	{
		get
		{
			return this._bImageLoading;
		}
		set
		{
			this._bImageLoading = value;
		}
	}

	public bool p_bQuitOnMsgBox
	{
		get
		{
			return this._bQuitOnMsgBox;
		}
		set
		{
			this._bQuitOnMsgBox = value;
		}
	}

	public bool p_SelectedAdExitUrl
	{
		get
		{
			return this._bSelectedAdExitUrl;
		}
		set
		{
			this._bSelectedAdExitUrl = value;
		}
	}

	private void Awake()
	{
		Shader.EnableKeyword("UNITY_ANDROID");
	}

	private void Start()
	{
		// Seeding the timer here keeps the first Update delta from spanning the whole startup.
		this._fStartRealTime = Time.realtimeSinceStartup;
		fcSingleton<fcCutSceneManager>.Instance.LoadData();
		// The first instance becomes the singleton and initializes everything, while a later copy
		// logs an error and destroys its own object. If GameInit fails the app quits and _bInit
		// stays false.
		if (fcGlobalObject._Instance == null)
		{
			fcGlobalObject._Instance = this;
			if (!fcSingleton<fcGameManager>.Instance.GameInit())
			{
				Application.Quit();
				return;
			}
			g_EffectManager.m_bInit = true;
			GameObject gameObject = fcSingleton<fcResourceManager>.Instance.LoadPrefab("GlobalUI");
			if (gameObject)
			{
				GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(gameObject);
				gameObject2.name = gameObject.name;
			}
			fcSingleton<fcUIManager>.Instance.Init();
			fcSingleton<fcInAppBillingManager>.Instance.Init();
			fcSingleton<fcInAppBillingManager>.Instance.Enable();
			fcSingleton<fcFriendManager>.Instance.Init();
			fcSingleton<fcSoundManager>.Instance.Init();
			fcSingleton<fcSoundManager>.Instance.PlaySound("Main");
			base.gameObject.AddComponent<MATModule>();
			// Keeps this object, and with it the managers' update loop, alive across scene loads.
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		}
		else
		{
			fcDebug.LogError("fcGlobalObject Start() call again!!!", "None");
			if (fcGlobalObject._Instance != this)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
		this._bInit = true;
	}

	private void Update()
	{
		this._fDeltaTime = Time.realtimeSinceStartup - this._fStartRealTime;
		this._fStartRealTime = Time.realtimeSinceStartup;
		// The managers are updated in this order on every frame, after the delta is computed.
		fcSingleton<fcGameManager>.Instance.UpdateTimer();
		fcSingleton<fcGameMessageManager>.Instance.Update();
		fcSingleton<fcNetManager>.Instance.Update();
		fcSingleton<fcUIManager>.Instance.Update();
		fcSingleton<fcTutorialManager>.Instance.Update();
		fcSingleton<fcInAppBillingManager>.Instance.Update();
		this.UpdateLoadImage();
		fcSingleton<fcGuildManager>.Instance.Update();
	}

	private void OnApplicationQuit()
	{
		fcSingleton<fcGameManager>.Instance.GameExit(false);
		fcSingleton<fcNotificationManager>.Instance.SetNotificationList();
	}

	private void OnLevelWasLoaded()
	{
		fcSingleton<fcUIManager>.Instance.CloseMessageBox();
	}

	private void OnApplicationPause(bool bPause)
	{
		if (bPause)
		{
			fcSingleton<fcNotificationManager>.Instance.SetNotificationList();
		}
		else if (fcSingleton<fcWebViewManager>.Instance.p_bAdExitUrl)
		{
			// Resuming after the exit ad web view was opened quits instead of returning to the
			// game.
			fcDebug.Log("OnApplicationPause() : quit application enabled AdExitURL.", "None");
			Application.Quit();
		}
		else
		{
			fcSingleton<fcNotificationManager>.Instance.RemoveNotification();
			// If a purchase is still being sent on resume, the process UI shows and the purchase
			// is rechecked four seconds later. _bPurchaseInvoke blocks a second pending check from
			// repeated resumes until CheckPurchase clears it.
			if (fcSingleton<fcInAppBillingManager>.Instance.p_bSendPurchase && !this._bPurchaseInvoke)
			{
				Debug.Log("Billing - ShowProcess");
				fcSingleton<fcInAppBillingManager>.Instance.ShowProcess();
				base.Invoke("CheckPurchase", 4f);
				this._bPurchaseInvoke = true;
			}
		}
	}

	private void OnEnable()
	{
		fcSingleton<fcInAppBillingManager>.Instance.Enable();
	}

	private void OnDisable()
	{
		fcSingleton<fcInAppBillingManager>.Instance.Disable();
	}

	private void CheckPurchase()
	{
		this._bPurchaseInvoke = false;
		fcSingleton<fcInAppBillingManager>.Instance.CheckPurchase(fcE_Billing_CheckType.Active_Game);
	}

	public static DateTime ConvertDateTime(long time)
	{
		return DateTime.Now.AddSeconds((double)((float)time));
	}

	private void UpdateLoadImage()
	{
		// Turning p_bImageLoading off drops the current download, its target and the whole queue.
		if (!this._bImageLoading)
		{
			this._CurImageLoad = null;
			this._CallImageObject = null;
			this._queueImageUrl.Clear();
			return;
		}
		// Only one download runs at a time; the next URL is dequeued only after the current one
		// finishes.
		if (this._CurImageLoad == null)
		{
			if (this._queueImageUrl.Count == 0)
			{
				return;
			}
			KeyValuePair<string, GameObject> keyValuePair = this._queueImageUrl.Dequeue();
			this._CurImageLoad = new WWW(keyValuePair.Key);
			this._CallImageObject = keyValuePair.Value;
		}
		else
		{
			if (!this._bImageLoading)
			{
				this._CurImageLoad = null;
				this._CallImageObject = null;
				this._queueImageUrl.Clear();
				return;
			}
			if (this._CurImageLoad.isDone)
			{
				// A destroyed target compares equal to null in Unity, so its texture is dropped.
				// Targets without the drag item component are ignored too.
				if (this._CallImageObject != null)
				{
					fcUIM_Friend_Invite_Facebook_DragItem component = this._CallImageObject.GetComponent<fcUIM_Friend_Invite_Facebook_DragItem>();
					if (component != null)
					{
						component.SetPhoto(this._CurImageLoad.texture);
					}
				}
				this._CurImageLoad = null;
				this._CallImageObject = null;
			}
		}
	}

	public void AddImageInfo(string strUrl, GameObject go)
	{
		this._queueImageUrl.Enqueue(new KeyValuePair<string, GameObject>(strUrl, go));
	}

	public void UpdateMemory()
	{
		// Starts the check chain after two seconds, and each _UpdateGCCollect run schedules the
		// next one five seconds later.
		this._iUpdateMemoryCnt = 0;
		base.Invoke("_UpdateGCCollect", 2f);
	}

	private void _UpdateGCCollect()
	{
		this._iUpdateMemoryCnt++;
		long totalMemory = GC.GetTotalMemory(false);
		// Growth since the last baseline. For example, a baseline of 20 MB and 31 MB now gives 11
		// MB, over the 10 MB limit, so a collection runs and the baseline becomes the
		// post-collection total.
		long num = totalMemory - this._lPreGcTotalMemory;
		if (10485760L < num)
		{
			this._lPreGcTotalMemory = totalMemory;
			this._iGcCollectSkipCount = 0;
			GC.Collect();
			this._lPreGcTotalMemory = GC.GetTotalMemory(false);
			fcDebug.Log(string.Concat(new string[]
			{
				"!!!!!!!!!!!!!!!!! GC Collect : Memory(",
				((float)totalMemory / 1048576f).ToString(),
				"MB) Result(",
				((float)this._lPreGcTotalMemory / 1048576f).ToString(),
				") !!!!!!!!!!!!!!!!!!!!"
			}), "None");
		}
		else
		{
			this._iGcCollectSkipCount++;
			// After ten skipped checks in a row the baseline drops to 0. Each later check then
			// compares the absolute total with 10 MB until a collection resets the skip count.
			if (10 <= this._iGcCollectSkipCount)
			{
				this._lPreGcTotalMemory = 0L;
			}
			fcDebug.Log(string.Concat(new string[]
			{
				"!!!!!!!!!!!!!!!!! GC Collect Skip : Memory(",
				((float)totalMemory / 1048576f).ToString(),
				"MB), SkipCount(",
				this._iGcCollectSkipCount.ToString(),
				") !!!!!!!!!!!!!!!!!!!!"
			}), "None");
		}
		base.Invoke("_UpdateGCCollect", 5f);
	}

	public bool ShowExitWebView()
	{
		if (fcSingleton<fcResourceManager>.Instance.p_strExitAdURL.Length == 0)
		{
			return false;
		}
		bool flag = false;
		string s = string.Empty;
		// The stored value is read as a tick count, and while it is later than now the exit ad is
		// suppressed.
		if (fcGameConfig.Get("OneDayExitAdUrl", ref s))
		{
			double num = double.Parse(s);
			flag = (DateTime.Now.Ticks < num);
		}
		if (flag)
		{
			return false;
		}
		if (!fcSingleton<fcWebViewManager>.Instance.IsCreate())
		{
			fcSingleton<fcWebViewManager>.Instance.CreateWebView(0f, 0f, 0f, 0f);
		}
		// Setting this flag makes OnApplicationPause quit the app on the next resume.
		fcSingleton<fcWebViewManager>.Instance.p_bAdExitUrl = true;
		fcSingleton<fcWebViewManager>.Instance.LoadURL(fcSingleton<fcResourceManager>.Instance.p_strExitAdURL, true);
		fcSingleton<fcWebViewManager>.Instance.ShowView(true, true);
		return true;
	}
}
