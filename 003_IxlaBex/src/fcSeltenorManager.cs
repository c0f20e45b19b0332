/*
 * Abstract MonoBehaviour base with empty virtual Init, Login, InitServer and Purchase, plus static
 * user ID and KLSSO strings that subclasses fill. Instance finds a scene object of any subclass on
 * first use and caches it. If none exists, it logs an error, returns null and searches again on
 * the next access.
 */
using UnityEngine;

public abstract class fcSeltenorManager : MonoBehaviour
{
    /// <summary>
    /// Static, so the values are shared across instances and outlive them.
    /// </summary>
    protected static string _userID;                // UserID
    protected static string _klsso;                 // KLSSO

    private static fcSeltenorManager _instance;

	//-------------------------------------------------------
    public string USERID
    {
        get { return _userID; }
    }

    public string KLSSO
    {
        get { return _klsso; }
    }

    public static fcSeltenorManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // FindObjectOfType only finds active objects, and it matches any subclass, such as
                // fcSeltenorAndroid.
                _instance = (fcSeltenorManager)FindObjectOfType(typeof(fcSeltenorManager));
                if (_instance == null)
                {
                    Debug.LogError("Missing GlobalObject, Use for fcSeltenorManager");
                }
            }
            return _instance;
        }
    }

    //-------------------------------------------------------
    protected fcSeltenorManager()
    {
    }

	//-------------------------------------------------------
    public virtual void Init()
    {
    }

    //-------------------------------------------------------
    public virtual void Login()
    {
    }

    public virtual void InitServer(string strServerKey)
    {
    }

    public virtual void Purchase(string strName)
    {
    }
}
