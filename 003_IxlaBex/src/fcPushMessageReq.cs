/*
 * A persistent MonoBehaviour that polls the Java GCM helper for a device token and reports it to
 * the game server. GetTokenPushserver sets up the Java handles and starts a coroutine that asks
 * for the registration ID every five seconds. Once a non-empty value arrives, the coroutine builds
 * a DeviceInfoReq, sends it through the net manager and destroys its own game object. Any
 * exception while polling also destroys the object. The handles are static fields, so they are
 * shared by every instance and released in OnDestroy.
 */
using System;
using System.Collections;
using IxlaBex;
using UnityEngine;

public class fcPushMessageReq : MonoBehaviour
    {

        public static AndroidJavaClass cls_UnityPlayer;
        static AndroidJavaObject obj_Activity;
    private static AndroidJavaClass _curClass;

        /// <summary>
        /// Written as one byte into the packet's os field. Unknow (128) marks a fallback
        /// identifier.
        /// </summary>
        private enum fcPushOS
        {
            Android,
            IOS,
            Unknow = 128
        }

        void Awake()
        {
            // Keeps polling alive across scene loads until a token is sent.
            DontDestroyOnLoad(this.gameObject);
        }

        void Start()
        {
        }

        /// <summary>
        /// Also runs after the coroutine calls Destroy, which releases the static handles.
        /// </summary>
        void OnDestroy()
        {
            if (_curClass != null) _curClass.Dispose();
            if (obj_Activity != null) obj_Activity.Dispose();
            if (cls_UnityPlayer != null) cls_UnityPlayer.Dispose();
        }

        /// <summary>
        /// The coroutine keeps using _curClass and obj_Activity; these handles are released in
        /// OnDestroy.
        /// </summary>
        void GetTokenPushserver()
        {
            // Both handles must be set before StartCoroutine, because the coroutine's first pass
            // runs synchronously inside that call.
            cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            {
                obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                {
                    string strSenderID = "YOUR_GCM_SENDER_ID";

                    _curClass = new AndroidJavaClass("com.valrelio.GCM.GCMActive");
                    {
                        StartCoroutine(GCM_WaitforDeviceToken());
                    }
                }
            }
        }

        IEnumerator GCM_WaitforDeviceToken()
        {
            while (true)
            {
                try
                {
                    fcDebug.Log("-----------------------------GCM_WaitforDeviceToken", "None");

                    fcDebug.Log("_curClass = " + _curClass, "None");
                    fcDebug.Log("obj_Activity = " + obj_Activity, "None");
                    string strToken = _curClass.CallStatic<string>("GetRegID", obj_Activity);
                    fcDebug.Log("token = " + strToken, "None");
                    // An empty token means registration has not finished, so the loop waits five
                    // seconds. A null token would throw here and end in the catch.
                    if (strToken.Length > 0)
                    {
                        fcDebug.Log("-----------------------------IxlaBex.DeviceInfoReq", "None");
                        DeviceInfoReq DeviceRecord = new DeviceInfoReq();
                        // These two strings are failure markers from the Java side. In that case
                        // the device's unique identifier is sent instead, with os set to Unknow.
                        if (strToken.CompareTo("UnsupportedOperationException") != 0 && strToken.CompareTo("GCMregisterException") != 0 ) 
                        {
                            // PadRight fills the string with NUL characters up to 257 but never
                            // shortens it. A 152-character token, for example, gets 105 NULs
                            // added.
                            DeviceRecord.device_id = strToken.PadRight(257, '\0').ToCharArray();
                            DeviceRecord.os = (byte)fcPushOS.Android;
                        }
                        else
                        {
                            DeviceRecord.device_id = SystemInfo.deviceUniqueIdentifier.PadRight(257, '\0').ToCharArray();
                            DeviceRecord.os = (byte)fcPushOS.Unknow;
                        }
                        DeviceRecord.udid = fcGetPhoneStatus.GetMacAddress().PadRight(37, '\0').ToCharArray();
                        DeviceRecord.service_id = 0;
                        fcSingleton<fcNetManager>.Instance.EncodeString(ref DeviceRecord.device_id, 256);
                        fcSingleton<fcNetManager>.Instance.Send(DeviceRecord.PacketToByte(), false);

                        // Destroy takes effect at the end of the frame, so break is what stops
                        // further polling.
                        Destroy(this.gameObject);

                        break;
                    }
                }
                catch
                {
                    Destroy(this.gameObject);
                    break;
                }
                // The wait sits outside the try because C# does not allow yield return inside a
                // try block that has a catch.
                yield return new WaitForSeconds(5);
            }
        }
    }
