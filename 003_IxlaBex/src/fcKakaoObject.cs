/*
 * Registers itself as the static instance on Start and initialises the Kakao manager. Each frame,
 * once the global object, a non-zero level and the login UI all exist, a pending Kakao login flag
 * in the Dungeon level sends one login. The flag is cleared first so the login is sent only once.
 * _ReLogin and _Quit are message-box callbacks.
 */
using UnityEngine;

public class fcKakaoObject : MonoBehaviour
{
    private static fcKakaoObject _instance;
    public static fcKakaoObject Instance
    {
        get { return _instance; }
    }

    void Start()
    {
        fcDebug.Log("fcKakaoObject.Start()");
        // Instance stays null until this Start has run.
        _instance = this;

        fcSingleton<fcKakaoManager>.Instance.Init();
    }

    void Update()
    {
        if(fcGlobalObject.p_GlobalObject == null )
            return;
        if(Application.loadedLevel == 0)
            return;
        if(fcUIManager.m_LoginUI == null)
            return;

        if(Application.loadedLevel == (int)fcE_LEVEL.Dungeon && fcSingleton<fcKakaoManager>.Instance.p_bLoginExe == true)
        {
            fcSingleton<fcKakaoManager>.Instance.p_bLoginExe = false;
            fcUIManager.m_LoginUI.SendLogin(fcSingleton<fcPlayerInfo>.Instance.m_strPublisherID, "a", true, false);
        }
    }

    void _ReLogin(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            fcSingleton<fcKakaoManager>.Instance.Relogin();
        }
        else if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL)
        {
            fcSingleton<fcGameManager>.Instance.GameExit(true);            
        }
    }

    void _Quit(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            Application.Quit();
        }
    }
}
