/*
 * Chooses a billing backend by service type and forwards shop requests to it. It also keeps the
 * key and product type of the current purchase for the backends' callbacks to read. Init must run
 * first. Until it does, or for SELTENOR, which gets no backend, the calls do nothing and GetPrice
 * returns an empty string. fcBillingItemInfo only bundles a carat count, a price and a sprite
 * name.
 */
using UnityEngine;
using System;

public class fcBillingItemInfo
{
    public int m_iCaratCount;
    public int m_iPrice;
    public string m_strSpriteName;

    public fcBillingItemInfo(int iCaratCount, int iPrice, string strSpName)
    {   
        m_iCaratCount = iCaratCount;
        m_iPrice = iPrice;
        m_strSpriteName = strSpName;
    }
}

public class fcInAppBillingManager : fcSingleton<fcInAppBillingManager>
{
    private fcInAppBillingBase _billing = null;

    /// <summary>
    /// Set by RequestBuyItem. The Android backend reads it when reporting cancels and declined
    /// retries.
    /// </summary>
    private UInt64 _uiKey = 0;
    public UInt64 p_uiKey
    {   
        get { return _uiKey; }
        set { _uiKey = value; }
    }

    /// <summary>
    /// The Android backend also uses this value as an index into its per-product flag array.
    /// </summary>
    private byte _usProductType = 0;
    public byte p_usProductType
    {
        get { return _usProductType; }
        set { _usProductType = value; }
    }

    private bool _bUseBilling = true;
    public bool p_bUseBilling
    {
        get { return _bUseBilling; }
    }

    /// <summary>
    /// The Android backend sets this when a purchase starts and clears it when a result arrives or
    /// an Active_Game check runs.
    /// </summary>
    private bool _bSendPurchase = false;
    public bool p_bSendPurchase
    {
        get { return _bSendPurchase; }
        set { _bSendPurchase = value; }
    }

    /// <summary>
    /// Counts down only while positive. For example, a value of 1.0 set by a caller reaches zero or
    /// below after about a second of frames and then stops. The default of -1 never counts.
    /// </summary>
    private float _fLimitTime = -1.0f;
    public float p_fLimitTime
    {
        get { return _fLimitTime; }
        set { _fLimitTime = value; }
    }

    public void Init()
    { 
        if(_bUseBilling == false)
            return;

        if(_billing == null) 
        {
            // SELTENOR leaves _billing null, so every forwarding method below returns without
            // effect.
            if (fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.SELTENOR)
            {
            }
            else if(fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.LORDATO)
            {
                _billing = new fcInAppBillingLordato();
            }
            else
            {
                _billing = new fcInAppBillingAndroid();
            }
        }

        if(_billing!= null)
        {
            _billing.Init();
        }
    }

    public void RequestBuyItem(UInt64 uiKey, byte usProductType, string strPayload, string strProductID)
    {
        if(_billing != null)
        {
            // When billing is unavailable, the key and product type are not stored and the user is
            // told billing is not supported.
            if(!_billing.IsBilling())
            {
                fcDebug.Log("Not support billing");
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_Not_Support_Billing"),
                                                                    fcE_MESSAGEBOX_TYPE.OK, null);
                return;
            }

            // These are stored before forwarding so the backend's asynchronous callbacks can read
            // them through the singleton.
            _uiKey = uiKey;
            _usProductType = usProductType;            
            _billing.RequestBuyItem(strProductID, strPayload);
        }
    }

    public void Enable()
    {
        if(_billing != null)
        {
            _billing.Enable();
        }
    }

    public void Disable()
    {
        if(_billing != null)
        {
            _billing.Disable();
        }
    }

    public void CheckPurchase(fcE_Billing_CheckType eType)
    {
        if(_billing == null)
            return;

        if(!_billing.IsBilling())
            return;

        _billing.CheckPurchase(eType);
    }

    public void ShowProcess()
    {
        // Shows the processing box with no buttons and a 5.0 argument.
        fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Processing"), 
                                                                    fcE_MESSAGEBOX_TYPE.NONE, null, 5.0f);
    }

    public void Update()
    {        
        if(_fLimitTime > 0.0f)
            _fLimitTime -= Time.deltaTime;

        if(_billing == null)
            return;

        _billing.Update();
    }

    public void Consume(int iProductType)
    {
        if(_billing == null)
            return;

        if(!_billing.IsBilling())
            return;

        _billing.Consume(iProductType);
    }

    public string GetPrice(int iProductType)
    {
        if(_billing == null)
            return string.Empty;

        return _billing.GetPrice(iProductType);
    }
}
