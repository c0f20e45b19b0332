/*
 * Starts app-tracking measurement once per process. The first Start finds or creates a shared
 * MobileAppTracker object, then initializes the binding. It marks returning users and measures a
 * session. Each resume from pause measures another session.
 */
using System;
using UnityEngine;
using System.Xml.Schema;
using System.Xml.Serialization;
public class MATModule : MonoBehaviour
{
    // MAT SDK변수
    static GameObject _mobileAppTracker = null;
    private String _MAT_ADVERTISER_ID = "YOUR_MAT_ADVERTISER_ID";        // Required: Replace with your MAT Advertiser Id
    private String _MAT_CONVERSION_KEY = "YOUR_MAT_CONVERSION_KEY";       // Required: Replace with your MAT Conversion Key
    private String _MAT_PACKAGE_NAME = "com.valrelio.globalHH";          // Required: Replace with your MAT package names.

    void Start()
    {
         // The static field outlives this component, so a later MATModule skips initialization
         // once any instance has run.
         if (null != _mobileAppTracker) 
            return;
        _mobileAppTracker = GameObject.Find("MobileAppTracker");
        if(null == _mobileAppTracker)
        {
            _mobileAppTracker = new GameObject("MobileAppTracker");
            _mobileAppTracker.AddComponent<MATDelegate>();
            _mobileAppTracker.AddComponent<MATBinding>();
        }

		MATBinding.Init(_MAT_ADVERTISER_ID, _MAT_CONVERSION_KEY);
        // A user counts as existing when the first-install flag in the user config is false.
        MATBinding.SetExistingUser(!fcSingleton<fcUserConfig>.Instance.m_bFirstInstalled);
        MATBinding.MeasureSession();
        fcDebug.Log("MATModule Started() ["+DateTime.Now+"]");
    }

    void OnApplicationPause(bool bPause)
    {
        // Before any Start has run, resuming measures nothing.
        if(null == _mobileAppTracker) 
            return;
        if(false == bPause)
        {
            MATBinding.MeasureSession();
            fcDebug.Log("MATModule Resume : [" + DateTime.Now + "]");
        }
    }

    void Update()
    {
    }
}
