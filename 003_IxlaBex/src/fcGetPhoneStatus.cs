/*
 * Wraps device queries. The identifier comes straight from Unity, and the OS SDK level is read
 * through raw JNI. The MAC address, clipboard and installed-package checks are forwarded to a Java
 * helper class. _GetClass builds that Java class lazily and captures the current Android activity
 * on first use. Each helper call then passes that activity as its first argument.
 */
using UnityEngine;
using System;

public static class fcGetPhoneStatus
{
    /// <summary>
    /// Cached after the first lookup; _Activity is filled at the same moment and reused by every
    /// later call.
    /// </summary>
    static AndroidJavaClass _AndroidClass = null;
    static AndroidJavaObject _Activity;

    public static string GetUUID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    static AndroidJavaClass _GetClass()
    {
        if(null != _AndroidClass)
            return _AndroidClass;
        // The UnityPlayer handle is disposed when this block ends; only the activity read from it
        // is kept.
        using(AndroidJavaClass cs = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            _Activity = cs.GetStatic<AndroidJavaObject>("currentActivity");
            _AndroidClass = new AndroidJavaClass("com.valrelio.hh.PhoneStatus");
        }
        return _AndroidClass;
    }

    public static string GetMacAddress()
    {
        AndroidJavaClass csStatus = _GetClass();
        string strMac = string.Empty;
        if (null == csStatus)
            return strMac;

        return  csStatus.CallStatic<string>("GetMacAddress", new object[]{_Activity});
    }

    public static void SetClipboard(string strText)
    {
        AndroidJavaClass csStatus = _GetClass();
        if (null == csStatus)
            return;
        csStatus.CallStatic("SetClipboard", new object[] { _Activity, strText });
    }

    public static string GetClipboard()
    {
        AndroidJavaClass csStatus = _GetClass();
        string str = string.Empty;
        if (null == csStatus)
            return str;

        return csStatus.CallStatic<string>("GetClipboard", new object[]{_Activity});
    }

    public static bool IsInstalled(string strNeedPackage)
    {
        AndroidJavaClass csStatus = _GetClass();
        if (null == csStatus)
            return false;
        return csStatus.CallStatic<bool>("IsInstalled",new object[]{_Activity, strNeedPackage});
    }

    public static long GetOSVersion()
    {
        IntPtr buildClass = AndroidJNI.FindClass("android/os/Build$VERSION");
        IntPtr fieldID = AndroidJNI.GetStaticFieldID(buildClass, "SDK_INT", "I");
        // SDK_INT is a Java int widened to long, so a device reporting level 30 returns 30.
        long sdk = AndroidJNI.GetStaticIntField(buildClass, fieldID);
        return sdk;
    }

}
