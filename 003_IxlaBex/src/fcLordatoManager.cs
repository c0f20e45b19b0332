/*
 * Abstract base component for a login and payment layer. User ID, user key, error text and the
 * payment callback name are static, so every subclass and instance shares them. Instance finds
 * whichever subclass is in the scene on first use and caches it. The virtual Init, Login, Logout,
 * Purchase and relogin do nothing here, and a flag records whether SMS or internet payment is
 * selected.
 */
using UnityEngine;

public abstract class fcLordatoManager : MonoBehaviour
{
    static protected string _userID       = string.Empty;
    static protected string _userKey      = string.Empty;
    static protected string _Error        = string.Empty;

    //결과를 받아가는 클래스 이름
    static protected string _storeCallbackURL         = string.Empty;
    static public    string PayCallbackURL            { set { _storeCallbackURL = value; } get { return _storeCallbackURL; } }

    public virtual  string USERID   { get { return _userID;     } }
    public virtual  string USERKEY  { get { return _userKey;    } }
    public virtual  string ERROR     { get { return _Error;      } }


    protected fcLordatoManager() {}

    //---------------------------------------------------//
    
    private static fcLordatoManager _instance;
    public static fcLordatoManager Instance
    {
        get
        {
            // Searches the scene only while nothing is cached. If no instance exists, it logs an
            // error and returns null, and the search repeats on the next access.
            if ( _instance == null )
            {
                _instance   = FindObjectOfType(typeof(fcLordatoManager)) as fcLordatoManager;
                if ( _instance == null )
                {
                    Debug.LogError("Missing GlobalObject, Use for fcLordatoManager");
                }
            }

            return _instance;
        }
    }
    //-----------------------------------------------------//
        

    bool _usePaymentInternet = true;
    //통신사 결재 사용

    public void UsePayment_SMS() 
    { 
        // Internet payment is the default until this is called.
        _usePaymentInternet = false; 
    }


    //인터넷 결재 사용
    public void UsePayment_INTERNET() 
    { 
        _usePaymentInternet = true;
    }
    
    //---------------------------------------------------//
    
    //초기화.....
    public virtual void Init()
    {
    }

    //로그인..
    public virtual void Login()
    {
    }

    //로그아웃...
    public virtual void Logout()
    {        
    }

    //구매...
    public virtual void Purchase(string strPayload, int iProductType)
    {        
    }
    
    public virtual void relogin()
    {
    }
}
