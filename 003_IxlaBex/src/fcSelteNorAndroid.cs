/*
 * Android implementation of fcSeltenorManager that drives a Java SDK class through static calls.
 * Init creates the class handle only once, because the handle is static and shared, and calls its
 * init. InitServer and Login both need that handle. Login calls the SDK login and then polls every
 * second for a user ID, a token and an error. It either shows a generic error box or passes the
 * user ID to the login UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcSeltenorAndroid : fcSeltenorManager
{
    private static AndroidJavaClass _seltenorClass = null;

    private const string _strPlayerClass = "com.unity3d.player.UnityPlayer";
    private const string _strSeltenorClass = "com.kunlunplugin.hh.hellohero";

    public fcSeltenorAndroid()
    {
    }

    public override void Init()
    {
        // A second Init, from this or another instance, returns without creating another handle.
        if (_seltenorClass != null)
            return;

        _seltenorClass = new AndroidJavaClass(_strSeltenorClass);
        _seltenorClass.CallStatic("init");
    }

    public override void Login()
    {
        StartCoroutine(WaitforLogin());
    }

    public override void InitServer(string strServerKey)
    {
        _seltenorClass.CallStatic("initServer", strServerKey);
    }

    /// <summary>
    /// Intentionally left empty on this platform, like the base method.
    /// </summary>
    public override void Purchase(string strName)
    {
    }

    /// <summary>
    /// The error is checked first, so it wins even when both IDs are also set. The loop keeps
    /// polling until it gets either an error or both values. The values are stored in the base
    /// class's static fields, which USERID and KLSSO read.
    /// </summary>
    IEnumerator WaitforLogin()
    {
        string error = string.Empty;

        _seltenorClass.CallStatic("login");

        while (true)
        {
            // 從Android Java代碼取得userid與klsso
            _userID = _seltenorClass.CallStatic<string>("GetUserID");
            _klsso = _seltenorClass.CallStatic<string>("GetKLSSO");
            error = _seltenorClass.CallStatic<string>("GetError");

            if (!string.IsNullOrEmpty(error))
            {
                // Login處理失敗
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("LOGIN_UNKNOWN_ERROR"),
                    fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
                break;
            }
            else if (string.IsNullOrEmpty(_userID) || string.IsNullOrEmpty(_klsso))
            {
                // One value is still missing, so the coroutine waits a second and asks again.
                yield return new WaitForSeconds(1);
            }
            else
            {
                // 呼叫Login()登入，新帳號不檢查通行證
                fcUIManager.m_LoginUI.SendLogin(_userID, "a", true, false);
                break;
            }
        }
    }
}
