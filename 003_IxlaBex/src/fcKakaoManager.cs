/*
 * Keeps Kakao login state as one shared instance: flags for a login in progress, login completion,
 * info retrieval and a click, plus a token, all exposed as read-write properties that other code
 * sets directly. Only Reset and ReturnKakaoLoginUI change this state, and both clear the
 * completion and click flags. The other methods only write a log line.
 */
using UnityEngine;

public class fcKakaoManager : fcSingleton<fcKakaoManager>
{
    private bool _bLoginExe = false;
    public bool p_bLoginExe
    {
        get { return _bLoginExe; }
        set { _bLoginExe = value; }
    }
    private bool _bLoginComplete = false;
    public bool p_bLoginComplete
    {
        get { return _bLoginComplete; }
        set { _bLoginComplete = value; }
    }
    private bool _bLoginGetInfo = false;
    public bool p_bLoginGetInfo
    {
        get { return _bLoginGetInfo; }
        set { _bLoginGetInfo = value; }
    }
    private bool _bKakaoTolkLink = false;
    
    private string _strKakaoToken = string.Empty;
    public string p_strKakaoToken
    {
        get { return _strKakaoToken; }
        set { _strKakaoToken = value; }
    }
    private bool _bKakaoClick = false;
    public bool p_bKakaoClick
    {
        get { return _bKakaoClick; }
        set { _bKakaoClick = value; }
    }



    /// <summary>
    /// Clears the completion, info and click flags and the player's publisher ID. It leaves
    /// p_bLoginExe and p_strKakaoToken unchanged, so callers must clear those separately if they
    /// need a full reset.
    /// </summary>
    public void Reset()
    {
        _bLoginComplete = false;
        _bLoginGetInfo = false;
        fcPlayerInfo.Instance.m_strPublisherID = string.Empty;

        _bKakaoClick = false;
    }


    public void Init()
    {
        Debug.Log("fcKakaoManager.Init()");
        if (fcGameServiceInfo.SERVICE_TYPE != fcE_SERVICE_TYPE.KAKAO)
        {
            return;
        }                 
    }

    void onInitComplete()
    {
        Debug.Log("fcKakaoManager.onInitComplete()");                
    }



    public void Login()
    {   
        
    }

    public void LocalUser()
    {
        Debug.Log("fcKakaoManager.LocalUser()");
    }

    public void Logout()
    {
        Debug.Log("fcKakaoManager.Logout()");                
    }



    public void Unregister()
    {
        Debug.Log("fcKakaoManager.Unregister()");
    }



    public void Relogin()
    {
        Debug.Log("fcKakaoManager.Relogin()");        
    }



    #region KakaoFriends
    
    public void ReqFriends()
    {
        Debug.Log("fcKakaoManager.ReqFriends()");        
    }



    #endregion



    #region KakaoMessage

    private string _sentMessageUserId = string.Empty;
    public const string VALRELIO_SEPARATOR = "valrelio_separator";
    public const string VALRELIO_COMMA = "valrelio_comma";

    /// <summary>
    /// Only writes the ID and message to the log, in full, and sends nothing.
    /// </summary>
    public void SendKakaoMessage(string strID, string strMessage)
    {
        Debug.Log("fcKakaoManager.SendKakaoMessage( " + strID + ", " + strMessage + " )");        
    }

    #endregion

    /// <summary>
    /// Unlike Reset, this sets p_bLoginGetInfo to true and keeps the player's publisher ID. Code
    /// that reads these flags therefore sees a different state after this call than after Reset,
    /// although completion and click are cleared in both.
    /// </summary>
    public void ReturnKakaoLoginUI()
    {
        Debug.Log("fcKakaoManager.ReturnKakaoLoginUI()");
        _bLoginComplete = false;
        _bLoginGetInfo = true;
        _bKakaoClick = false;
    }
}
