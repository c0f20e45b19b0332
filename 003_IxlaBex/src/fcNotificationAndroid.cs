/*
 * Wraps a Java notification plugin, obtained from the current Unity Android activity, and forwards
 * requests to schedule and cancel notifications to it. Init must run first, because
 * AddNotification and RemoveNotification call through the handle it stores.
 */
using UnityEngine;

public class fcNotificationAndroid : fcNotificationBase
{
    private AndroidJavaObject _notiPlugin;
    public fcNotificationAndroid()
    {
    }

    public void Init()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // 取得Java類別
                using (AndroidJavaClass cls = new AndroidJavaClass("com.valrelio.hog.NotificationPlugin"))
                {
                    // The instance comes from the plugin's static GetInstance, which receives the
                    // activity. Init only logs whether a handle came back and does not stop when
                    // it is null.
                    _notiPlugin = cls.CallStatic<AndroidJavaObject>("GetInstance", jo);
                    fcDebug.Log("Notification Init - " + (_notiPlugin != null), "None");
                }
            }
        }
    }

    public void AddNotification(int iTimeSecond, string strContent, int iIndex)
    {
        // The delay is in seconds and iIndex is the notification ID. The manager passes 100 plus
        // the enum index, so a later cancel can use the same ID.
        _notiPlugin.CallStatic("SetNotification", iTimeSecond, strContent, iIndex);
    }

    public void RemoveNotification(int[] iIndexs)
    {
        _notiPlugin.CallStatic("RemoveNotification", iIndexs);
    }
}
