/*
 * Runs the startup screen. Start applies device settings, finds the UI pieces, waits for the
 * cache, initialises managers, queues the version file download and begins a timed slideshow of
 * intro images chosen by service type. When the slideshow ends, _ChangeStart shows the loading
 * texture and sets _eState to LoadVersionText. From then on Update walks the steps: version text,
 * resource path, info and text load, an optional notice, a network check, then resource loading
 * until the global object is initialised and the login scene opens. Notice is a waiting state that
 * only _ClickAccept leaves, and any error text from fcResourceManager sends the flow there with an
 * error panel.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

public class fcStartSceneObject : MonoBehaviour
{
    /// <summary>
    /// The declared order differs from the run order, which is Intro, LoadVersionText, XmlLoad,
    /// InfoLoad, then Notice or CheckNetwork, then Next.
    /// </summary>
    private enum Step_State
    {
        Intro,
        LoadVersionText,
        InfoLoad,
        XmlLoad,
        Notice,
        CheckNetwork,
        Next,
    };

    private GameObject _spriteStart;
    private GameObject _goStartScene;
    private GameObject _spriteIntro;
    private GameObject _spriteIntroScreen;
    private UILabel    _lbLoadingDesc;
    private UISprite   _spBackPan;
    private GameObject _goService;
    private UILabel    _lbTitle;
    private GameObject _goDragPanel;
    private UILabel    _lbContent;
    private UILabel    _lbAcceptText;
    private GameObject _goMessagebox;
    private UILabel    _lbMessage;
    UILabel    _lbContinue;

    private UISlider _slider;

    /// <summary>
    /// Set once an error panel has been shown, so accepting that panel quits the app.
    /// </summary>
    private bool _bNetError = false;

    /// <summary>
    /// Stays false until Start has queued the version download and shown the first intro image;
    /// before then Update only handles resizing.
    /// </summary>
    private bool _bPatchStart = false;

    private List<string> _strIntroList = new List<string>();
    private int _iIntroIndex = 0;

    /// <summary>
    /// Only Update, _ChangeStart, _ClickAccept and _NextScene change this.
    /// </summary>
    Step_State         _eState = Step_State.Intro;
    fcGlobalObject     _globalObject = null;

    // For resize
    int _iPrevWidth = 0;
    int _iPrevHeight = 0;

    IEnumerator Start()
    {
        fcGameManager.Instance.ScreenRotation(false);

        // The lowest quality level, background running, no screen sleep and a 30 fps cap are
        // applied before any loading begins.
        QualitySettings.SetQualityLevel(0);
        
        Application.runInBackground = true;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 30;
        
        fcUserConfig.Instance.LoadOption();

        // In wide mode, every fcScreenRateSize under "UI" is resized and the UI camera rect is set
        // before the panels below are looked up.
        if (fcSingleton<fcUserConfig>.Instance.m_bWideMode)
        {
            GameObject goUI = GameObject.Find("UI");
            if (null != goUI)
            {
                fcScreenRateSize[] ary = goUI.GetComponentsInChildren<fcScreenRateSize>();
                for (int i = 0; i < ary.Length; i++)
                {
                    ary[i].Resize();
                }
                fcSingleton<fcUIManager>.Instance.SetCameraRect(goUI);
            }
        }

        fcGameServiceInfo.ServiceInit();

        Time.timeScale = 1.0f;

        // Each named object is found first and hidden afterwards; GameObject.Find only returns
        // active objects, so these lookups must run before the objects are deactivated.
        _spriteStart = GameObject.Find("StartSprite");
        _spriteStart.SetActive(false);
        
        _spriteIntro = GameObject.Find("IntroSprite");

        _goService = GameObject.Find("Clause");

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goService, "Name", ref _lbTitle);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goService, "Text", ref _lbAcceptText);

        _goService.SetActive(false);

        _goDragPanel = GameObject.Find("DragPanel");
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goDragPanel, "Label", ref _lbContent);

        _goDragPanel.SetActive(false);

        GameObject goLoadingBar = GameObject.Find("LoadingBar");

        _slider = goLoadingBar.GetComponent<UISlider>();
        _slider.value = 0.0f;
        _slider.gameObject.SetActive(false);

        GameObject goLoadingDesc = GameObject.Find("LoadingDesc");
        _lbLoadingDesc = goLoadingDesc.GetComponent<UILabel>();
        _lbLoadingDesc.gameObject.SetActive(false);
        
        UIWidget widget_lab = _lbLoadingDesc.GetComponent<UIWidget>();
        if (widget_lab) {
            // Depth 4 draws the loading text above widgets with a lower depth.
            widget_lab.depth = 4;
        }

        GameObject goLoadingBack = GameObject.Find("SpriteBack");
        _spBackPan = goLoadingBack.GetComponent<UISprite>();
        _spBackPan.gameObject.SetActive(false);

        _goMessagebox = GameObject.Find("StartMessageBox");
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goMessagebox, "Message", ref _lbMessage);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goMessagebox, "Continue", ref _lbContinue);

        _goMessagebox.SetActive(false);
		
        // Yields one frame at a time until Unity's asset cache reports ready; only then are the
        // managers initialised.
        while (!Caching.ready)
        {
            yield return 0;
        }

        fcSingleton<fcGameText>.Instance.Init();
        fcSingleton<fcResourceManager>.Instance.Init();

        fcSingleton<fcNotificationManager>.Instance.Init();

        // Must run after the FindComponent calls above, since it gives the font to the labels they
        // filled in.
        _FontSet();

        // Read VersionInfo
        fcSingleton<fcResourceManager>.Instance.AddDownload(fcSingleton<fcResourceManager>.Instance.p_strVerText, false);
        // Each service type lists its intro images in display order; the first is shown at once
        // below, so the list needs at least one entry.
        switch (fcGameServiceInfo.SERVICE_TYPE)
        {
            case fcE_SERVICE_TYPE.DEV:
                {
                    _strIntroList.Add("Intro_Valrelio.png");
                } break;

            case fcE_SERVICE_TYPE.KAKAO:
                {
                    _strIntroList.Add("Intro_Kakao_Android.png");
                    _strIntroList.Add("Intro_Valrelio.png");
                    _strIntroList.Add("Intro_Desc.png");
                }
                break;

            case fcE_SERVICE_TYPE.VALREVO:
                {
                    _strIntroList.Add("Intro_ValreVo.png");
                    _strIntroList.Add("Intro_Valrelio.png");
                    _strIntroList.Add("Intro_Desc.png");
                } break;
            case fcE_SERVICE_TYPE.GLOBAL:
                {
                    _strIntroList.Add("Intro_Valrelio.png");
                } break;

            case fcE_SERVICE_TYPE.SELTENOR:
                {
                    _strIntroList.Add("Intro_Seltenor.png");
                    _strIntroList.Add("Intro_Valrelio.png");
                } break;

            case fcE_SERVICE_TYPE.LORDATO:
                {
                    _strIntroList.Add("Intro_Valrelio.png");
                } break;

            default:
                break;
        }

        // For KAKAO's three images, the first shows now. _ChangeIntro shows the second at 1 s and
        // the third at 2 s, finds the list finished at 3 s, and schedules _ChangeStart for 4 s.
        _ScreenLoad(_strIntroList[_iIntroIndex++]);
        
        _bPatchStart = true;

        float fInterval = 1.0f;
        Invoke("_ChangeIntro", fInterval);

        // Cached so ResizeUI can detect a later change in screen size.
        _iPrevWidth = Screen.width;
        _iPrevHeight = Screen.height;

        fcSingleton<fcPushMessageAndroid>.Instance.Init();
    }
    
    void _NextScene()
    {
        // Notice does nothing in Update, so parking the state there keeps the Next step from
        // calling GoToLoginScene again on later frames.
        _eState = Step_State.Notice;
        fcGameManager.Instance.GoToLoginScene();
    }

    void ResizeUI()
    {
        // The two named panels are resized only on frames where the screen size differs from the
        // last one seen, and then the new size is stored.
        if (_iPrevWidth != Screen.width || _iPrevHeight != Screen.height)
        {
            GameObject ui = GameObject.Find("Clause_Panel");
            if (null != ui)
            {
                fcScreenRateSize screenSize = ui.GetComponent<fcScreenRateSize>();
                if (null != screenSize)
                {
                    screenSize.Resize();
                }
            }

            ui = GameObject.Find("DragAnchor");
            if (null != ui)
            {
                fcScreenRateSize screenSize = ui.GetComponent<fcScreenRateSize>();
                if (null != screenSize)
                {
                    screenSize.Resize();
                }
            }

            _iPrevWidth = Screen.width;
            _iPrevHeight = Screen.height;
        }
    }
    
    void Update()
    {
        ResizeUI();

        if (!_bPatchStart)
            return;
        
        // Progress is clamped to 1 for the slider; LoadVersionText resets it to 0 after the
        // version file, so later downloads start the bar over.
        _slider.value = Mathf.Min(1.0f, fcSingleton<fcResourceManager>.Instance.p_fLoadingProgress);

        // No error is checked during the intro. Afterwards, any error text from fcResourceManager
        // shows the error panel and parks the flow in Notice until it is accepted.
        if ( _eState != Step_State.Intro )
            if (!_ResourceErrorCheck())
            {
                _eState = Step_State.Notice;
            }
        switch (_eState)
        {
            case Step_State.Intro: break;
            case Step_State.LoadVersionText:
                {
                    // UpdateDownload returns false while downloads are running, so this step
                    // repeats each frame until they finish.
                    if (!fcSingleton<fcResourceManager>.Instance.UpdateDownload())
                        break;

                    string strVersions = fcSingleton<fcResourceManager>.Instance.GetDownText(fcSingleton<fcResourceManager>.Instance.p_strVerText);
                    // An empty version text leaves the version info unchanged, and the flow still
                    // moves on.
                    if (0 < strVersions.Length)
                        fcSingleton<fcResourceManager>.Instance.SetVersionInfo(strVersions);

                    _eState = Step_State.XmlLoad;
                    fcSingleton<fcResourceManager>.Instance.p_fLoadingProgress = 0.0f;
                } break;
            case Step_State.XmlLoad:
                {
                    if (!fcSingleton<fcResourceManager>.Instance.InitResPath())
                        break;

                    _eState = Step_State.InfoLoad;

                } break;

            case Step_State.InfoLoad:
                {
                    // Waits for downloads, then preloads emoticon data and loads game text; if the
                    // text load fails, its error is stored and picked up by the error check on the
                    // next frame.
                    if (!fcSingleton<fcResourceManager>.Instance.UpdateDownload())
                        return;

					fcSingleton<fcGameManager>.Instance.PreloadEmoticonData();
                    
                    string strError = string.Empty;
                    if (!fcSingleton<fcGameText>.Instance.Load(ref strError))
                    {
                        fcSingleton<fcResourceManager>.Instance.p_strError = strError;
                        return;
                    }

                    // When UpdateVersionInfo returns true, a notice is shown with its title, its
                    // text with emoticons and its accept label, and the flow waits in Notice.
                    // Otherwise it goes straight to the network check.
                    if (fcSingleton<fcResourceManager>.Instance.UpdateVersionInfo())
                    {
                        _goDragPanel.SetActive(true);
                        _goService.SetActive(true);
                        _lbTitle.text = fcSingleton<fcResourceManager>.Instance.GetText("Notice_Title");
                        _lbContent.text = fcSingleton<fcUIManager>.Instance.GetEmoticon(fcSingleton<fcResourceManager>.Instance.p_strNotice);
                        _lbAcceptText.text = fcSingleton<fcResourceManager>.Instance.GetText("Notice_OK");
                        
                        _eState = Step_State.Notice;
                    }
                    else
                    {
                        _eState = Step_State.CheckNetwork;
                    }
                } break;
            case Step_State.Notice:    break;
            case Step_State.CheckNetwork:
                {
                    // The resource-load text appears only when p_bCleanCache is set. On a mobile
                    // data connection a download warning is also raised and the flow waits in
                    // Notice; with any other reachability, or without cache cleaning, it goes
                    // straight to Next.
                    if (fcSingleton<fcResourceManager>.Instance.p_bCleanCache)
                    {
                        _lbLoadingDesc.gameObject.SetActive(true);
                        _spBackPan.gameObject.SetActive(true);
                        _lbLoadingDesc.text = fcSingleton<fcResourceManager>.Instance.GetText("Info_ResourceLoad");
                        
                        Debug.Log("internetReachability - " + Application.internetReachability.ToString());
                        if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
                        {
                            _goMessagebox.SetActive(true);

                            _lbMessage.text = fcSingleton<fcResourceManager>.Instance.GetText("Warning_Download");
                            _lbContinue.text = fcSingleton<fcResourceManager>.Instance.GetText("Warning_Continue");
                
                            _eState = Step_State.Notice;
                            break;
                        }
                    }

                    _eState = Step_State.Next;

                } break;
            case Step_State.Next:
                {
                    fcDebug.Log("[fcStartSceneObject] update state Next", "None");
                    // StartResourceLoad is called on each frame until it returns true.
                    if (!fcSingleton<fcResourceManager>.Instance.StartResourceLoad())
                        break;

                    // On the first frame after it succeeds, fcGlobalObject is added to the
                    // "GlobalObject" object; later frames wait for its p_bInit before leaving for
                    // the login scene.
                    if (null == _globalObject)
                    {
                        GameObject goGlobalObject = GameObject.Find("GlobalObject");
                        _globalObject = goGlobalObject.AddComponent<fcGlobalObject>();
                    }
                    else if (_globalObject.p_bInit)
                    {
                        _NextScene();
                    }
                } break;
        }
    }   

    void _ChangeIntro()
    {
        // Shows the next intro image and reschedules itself each second; after the last image it
        // schedules _ChangeStart one second later.
        if (_iIntroIndex < _strIntroList.Count)
        {
            _ScreenLoad(_strIntroList[_iIntroIndex++]);
            Invoke("_ChangeIntro", 1.0f);
        }
        else
        {
            Invoke("_ChangeStart", 1.0f);
        }
    }

    void _ChangeStart()
    {
        //Switch From Intro to Start Screen

        Texture2D texture = fcSingleton<fcResourceManager>.Instance.Load("LoadingTexture.png", typeof(Texture2D)) as Texture2D;
        // If the loading texture can't be loaded, nothing is rescheduled and the flow stays in
        // Intro.
        if (null == texture)
        {
            return;
        }

        // Any earlier start texture is destroyed before a new one is created, so repeated calls
        // don't stack textures.
        if (_goStartScene != null)
        {
            Destroy(_goStartScene);
            _goStartScene = null;
        }

        _goStartScene = fcSingleton<fcUIManager>.Instance.CreateTexture(_spriteStart, texture, false);
        UIWidget widget = _goStartScene.GetComponent<UIWidget>();
        if (null != widget)
        {
            // The texture is stretched to the full screen size at unit scale.
            widget.width = (int)fcSingleton<fcUIManager>.Instance.GetFullScreenSize().x;
            widget.height = (int)fcSingleton<fcUIManager>.Instance.GetFullScreenSize().y;
            _goStartScene.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        _spriteIntro.gameObject.SetActive(false);
        _slider.gameObject.SetActive(true);

        // Entering LoadVersionText here is what lets Update begin the download steps.
        _eState = Step_State.LoadVersionText;
    }

    void _ClickAccept()
    {
        // The service panel is checked first; it carries notices and error texts, while the
        // message box carries the server-check and mobile-data warnings.
        if (_goService.activeInHierarchy)
        {
            // When a client update is required and quit is set, the store link is opened and the
            // app quits.
            if (fcSingleton<fcResourceManager>.Instance.p_bIsUpdateClient && fcSingleton<fcResourceManager>.Instance.p_bQuit)
            {
                WebViewObject.OpenURL(fcSingleton<fcResourceManager>.Instance.p_strAppStoreLink);

                Application.Quit();
            }
            else if (fcSingleton<fcResourceManager>.Instance.p_bQuit)
            {
                // With quit set but no update needed, the notice is swapped for a server-check
                // message box; accepting that box then quits through the message-box branch below.
                _goDragPanel.SetActive(false);
                _goService.SetActive(false);

                _goMessagebox.SetActive(true);
                _lbMessage.text = fcSingleton<fcResourceManager>.Instance.GetText("Server_Check");
                _lbContinue.text = fcSingleton<fcResourceManager>.Instance.GetText("Notice_OK");

                _eState = Step_State.Notice;
            }
            else if (_bNetError)
            {
                    // After an error panel, accepting quits the app.
                    Application.Quit();
            }
            else
            {
                // A plain notice is dismissed, and the flow resumes at the network check.
                _goDragPanel.SetActive(false);
                _goService.SetActive(false);
                _eState = Step_State.CheckNetwork;
            }
        }
        else if (_goMessagebox.activeInHierarchy)
        {
            if (fcSingleton<fcResourceManager>.Instance.p_bQuit)
            {
                Application.Quit();
            }
            else
            {
                // Continuing past the mobile-data warning skips the check and goes straight to
                // Next.
                _goMessagebox.SetActive(false);
                _eState = Step_State.Next;
            }
        }
    }

    private bool _ResourceErrorCheck()
    {
        // The error text is cleared once it is copied to the panel, so the panel is filled once
        // per error rather than on every frame.
        if (0 < fcSingleton<fcResourceManager>.Instance.p_strError.Length)
        {
            _goDragPanel.SetActive(true);
            _goService.SetActive(true);
            _lbTitle.text = fcSingleton<fcResourceManager>.Instance.GetText("Init_Error");
            _lbContent.text = fcSingleton<fcResourceManager>.Instance.p_strError;
            _lbAcceptText.text = fcSingleton<fcResourceManager>.Instance.GetText("Notice_OK");
            _bNetError = true;

            fcSingleton<fcResourceManager>.Instance.p_strError = string.Empty;

            return false;
        }

        return true;
    }

    void _FontSet()
    {
        GameObject goFont25 = fcSingleton<fcResourceManager>.Instance.LoadPrefab("__Font_25");
        UIFont bmf = goFont25.GetComponent<UIFont>();
        _lbTitle.bitmapFont = bmf;
        _lbContent.bitmapFont = bmf;
        _lbMessage.bitmapFont = bmf;
        _lbContinue.bitmapFont = bmf;
        _lbLoadingDesc.bitmapFont = bmf;
        _lbAcceptText.bitmapFont = bmf;
        _lbAcceptText.color = Color.white;
    }

    //texture load
    bool _ScreenLoad(string strTextureName)
    {
        // Loads the named image and replaces any previous intro screen with it; if the image can't
        // be loaded, it returns false and leaves the screen unchanged.
        Texture2D texture = fcSingleton<fcResourceManager>.Instance.Load(strTextureName, typeof(Texture2D)) as Texture2D;
        if (null == texture)
        {
            return false;
        }

        if (_spriteIntroScreen != null)
        {
            Destroy(_spriteIntroScreen);
            _spriteIntroScreen = null;
        }

        _spriteIntroScreen = fcSingleton<fcUIManager>.Instance.CreateTexture(_spriteIntro, texture, false);

        _spriteIntroScreen.transform.localPosition = Vector3.zero;

        UIWidget widget = _spriteIntroScreen.GetComponent<UIWidget>();
        if (null != widget)
        {
            Vector3 vScreenSize = fcSingleton<fcUIManager>.Instance.GetFullScreenSize();
            widget.width = (int)vScreenSize.x;
            widget.height = (int)vScreenSize.y;
            _spriteIntroScreen.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        else
        {
            widget.width = (int)fcSingleton<fcUIManager>.Instance.GetFullScreenSize().x;
            widget.height = (int)fcSingleton<fcUIManager>.Instance.GetFullScreenSize().y;
        }


        return true;
    }
}
