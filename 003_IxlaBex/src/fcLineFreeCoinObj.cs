/*
 * Creates the LineFreeCoinPlugin Java object through Unity's Android bridge, keeps it in a static
 * field, and calls its LineInit method.
 */
using UnityEngine;

public class fcLineFreeCoinObj
{
    private const string strLineFreeCoinClassName  = "com.valrelio.linefreecoin.LineFreeCoinPlugin";
    
    public fcLineFreeCoinObj()
    {
    }

    static AndroidJavaObject _LineFreeObj = null;
    //=====================================================================        
    public static void LineInit()
    {
        _LineFreeObj = new AndroidJavaObject(strLineFreeCoinClassName);
        _LineFreeObj.Call("LineInit");
    }
}
