/*
 * Starts GCM registration through a Java helper class, passing a sender ID and the current
 * activity. It exposes the helper so the registration ID can be polled afterwards. GetRegID
 * depends on Init having set both handles.
 */
using UnityEngine;

public class fcPushMessageAndroid : fcSingleton<fcPushMessageAndroid>
{
    
	public AndroidJavaClass cls_UnityPlayer;
    AndroidJavaObject obj_Activity;
    private AndroidJavaClass _curClass;
	public fcPushMessageAndroid()
	{
	}
    public AndroidJavaClass p_curClass { get { return _curClass; } }

	public void Init()
	{
		// The Java handles are kept in the fields for
		// GetRegID to use later.
		cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		{
            obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            {
                string strSenderID = "YOUR_GCM_SENDER_ID";

                // registGCM receives the sender ID and the activity, in that order, as its static
                // arguments.
                object[] _objs = new object[2];
                _objs[0] = strSenderID;
                _objs[1] = obj_Activity;
		
                _curClass = new AndroidJavaClass("com.valrelio.GCM.GCMActive");
                {
                    _curClass.CallStatic("registGCM", _objs);
                }
            }
		}
	}
        /// <summary>
        /// Returns whatever the Java side reports. fcPushMessageReq treats an empty string as not
        /// ready yet and two exception names as failure.
        /// </summary>
        public string GetRegID()
        {
            return p_curClass.CallStatic<string>("GetRegID", obj_Activity);
        }
}
