/*
 * Runs Google Play purchases through the GoogleIAB plugin and reports their results to the game
 * server. Starting a purchase sets that product's flag in an int array, which is also saved to a
 * binary file so that an unfinished purchase is remembered after a restart. Later, an inventory
 * query checks the owned purchases and their payloads and sends a result packet. The query can be
 * started by a shop click, by returning to the game, at login when any flag is set, or by a retry
 * timer. Consuming a purchase clears its flag. Enable must subscribe the purchase handlers, and
 * Update must run every frame for retries to fire.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System;

public class fcInAppBillingAndroid : fcInAppBillingBase
{
    /// <summary>
    /// Records how the last purchase failed. When the next inventory query finds no purchases, it
    /// uses this to decide between reporting a cancel and offering a retry.
    /// </summary>
    private enum Billing_State
    {
        Normal = 0,
        Cancel = 1,
        Fail = 2,
    }

    /// <summary>
    /// Holds the realtimeSinceStartup value of the last click-triggered check and drives the 3
    /// second throttle in CheckPurchase.
    /// </summary>
    private float _fLastCheckTime = 0.0f;
    private Billing_State _eBillingState;
    /// <summary>
    /// Counts the retries the user accepted. It is sent to the server as "Try count - N" when the
    /// user finally declines.
    /// </summary>
    private int _iTryCount;
    /// <summary>
    /// While set, Update counts _fUpdateTime down and runs one inventory query when it drops below
    /// zero.
    /// </summary>
    private bool _bUpdate;
    private float _fUpdateTime;
    /// <summary>
    /// Holds one entry per carat shop item, using the same index as GetCaratshopItemKeyName. 1
    /// means a purchase was started and not yet consumed, and 0 means clear.
    /// </summary>
    private int[] _iCheckCheck;
    private int _iSKUCount;
    /// <summary>
    /// Every public entry point and most handlers check this before doing anything.
    /// </summary>
    private bool _bCanBilling = true;
    /// <summary>
    /// Holds the last purchase or query error, which is sent to the server if the user declines a
    /// retry.
    /// </summary>
    private string _strFailedError = string.Empty;
    private string _strCheckCheck = "checkcheck";

    public void Init()
    {
        string strPublicKey = string.Empty;        
        if (fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.KAKAO)
        {
            strPublicKey = "YOUR_KAKAO_BILLING_PUBLIC_KEY";
        }
        else if (fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.VALREVO)
        {
            strPublicKey = "YOUR_VALREVO_BILLING_PUBLIC_KEY";
        }
        else if (fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.GLOBAL)
        {
            strPublicKey = "YOUR_GLOBAL_BILLING_PUBLIC_KEY";
        }

        GoogleIAB.init(strPublicKey);   
        
        // The flag array length and the file layout both follow the row count of the carat shop
        // table.
        _iSKUCount = fcSingleton<fcDataManager>.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.CaratShopItem].Count;
        _iCheckCheck = new int[_iSKUCount]; 

        try
        {     
            // The file holds _iSKUCount Int32 values in index order. If it is shorter than that,
            // for example after the table grew, ReadInt32 throws. The exception is caught below,
            // and the entries that were not read stay 0.
            if (File.Exists(fcSingleton<fcResourceManager>.Instance.p_fromFilelocalPath + _strCheckCheck))
            {
                using (FileStream fileStream = new FileStream(fcSingleton<fcResourceManager>.Instance.p_fromFilelocalPath + _strCheckCheck, FileMode.Open))
                {
                    using (BinaryReader binaryReader = new BinaryReader(fileStream))
                    {
                        for (int i = 0; i < _iSKUCount; i++)
                        {
                             _iCheckCheck[i] = binaryReader.ReadInt32();
                        }                        

                        binaryReader.Close();
                    }
                    fileStream.Close();
                }

                string strWrite = "Read File - ";
                for (int i = 0; i < _iSKUCount; i++)
                {
                    if (i > 0)
                         strWrite += ",";
                    strWrite += _iCheckCheck[i].ToString();
                }
                fcDebug.Log(strWrite);
            }
        }
        catch(Exception e) 
        {
            // A read failure is only logged, so start-up continues with whatever flags were read.
            fcDebug.Log(e.ToString());
        }     
        
        // Only the support events are subscribed here. The inventory, purchase and consume
        // handlers are attached by Enable.
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
    }
    
    public bool IsBilling()
    {
        return _bCanBilling;
    }
    
    public void RequestBuyItem(string strItem, string strPayload)
    {
        if(!_bCanBilling)
            return;

        fcDebug.Log("RequestBuyItem - " + strItem + "," + strPayload);
        // Marks a purchase as in flight, so a later CheckPurchase(Active_Game) runs exactly one
        // inventory query.
        fcSingleton<fcInAppBillingManager>.Instance.p_bSendPurchase = true;
        _iTryCount = 0;
        _strFailedError = string.Empty;
        _eBillingState = Billing_State.Normal;

        // The flag is set and written to disk before the store dialog opens. If the purchase is
        // interrupted, the Login_Game check will query again at the next start.
        _SetCheckCheck(strItem, 1);

        // The developer payload becomes "serverName,payload", for example "S1,12345". Both readers
        // of the payload require exactly two comma-separated parts, so neither part may contain a
        // comma.
        GoogleIAB.purchaseProduct(strItem, fcSingleton<fcPlayerInfo>.Instance.m_strServerName + "," + strPayload);       
    }

    public void Enable()
    {
        fcDebug.Log("fcInAppBillingAndroid - Enable");
        // Disable removes the same nine handlers; removing a delegate that was never added does
        // nothing.
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    public void Disable()
    {
        fcDebug.Log("fcInAppBillingAndroid - Disable");
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }
    
    public void CheckPurchase(fcE_Billing_CheckType eCheckType)
    {
        if(!_bCanBilling)
            return;

        if(eCheckType == fcE_Billing_CheckType.Click_Cash)
        {
            // For example, with clicks at 10.0s and 11.5s, the second click is ignored because 1.5
            // is less than 3.0.
            if((Time.realtimeSinceStartup - _fLastCheckTime) < 3.0f)
                return;

            _fLastCheckTime = Time.realtimeSinceStartup;
            _CheckPurchase();
        }
        else if(eCheckType == fcE_Billing_CheckType.Active_Game)
        {            
            if(fcSingleton<fcInAppBillingManager>.Instance.p_bSendPurchase)
            {   
                // The flag is cleared before querying, so repeated activations query only once per
                // purchase.
                fcSingleton<fcInAppBillingManager>.Instance.p_bSendPurchase = false;                
                _CheckPurchase();                
            }
        }
        else if(eCheckType == fcE_Billing_CheckType.Login_Game)
        {
            // At login, the query runs only if at least one product is still flagged from an
            // earlier session.
            bool bCheck = false;
            for (int i = 0; i < _iSKUCount; i++)
            {
                if (_iCheckCheck[i] == 1)
                {
                    bCheck = true;
                    break;
                }
            }

            if (bCheck)
            {
                _CheckPurchase();                
            }
        }
    }
    
    private void _CheckPurchase()
    {
        if(!_bCanBilling)
            return;
            
        fcDebug.Log("Billing - CheckPurchase");        
        string strSkus = string.Empty;

        for (int i = 0; i < _iSKUCount; ++i)
        {
            if (strSkus.Length > 0)
            {
                strSkus += ",";
            }

            strSkus += fcSingleton<fcDataManager>.Instance.GetCaratshopItemKeyName(i);
        }

        // The key names are joined and then split again, giving an array in index order. A key
        // name that contains a comma would be split into two entries.
        string[] strParam = strSkus.Split(',');
        fcDebug.Log("Billing - skus" + strParam);
        GoogleIAB.queryInventory(strParam);
    }

    private void billingSupportedEvent()
    {
        fcDebug.Log("billingSupportedEvent");
        _bCanBilling = true;
    }

    private void billingNotSupportedEvent(string error)
    {
        fcDebug.Log("billingNotSupportedEvent: " + error);
    }

    private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        fcDebug.Log("queryInventorySucceededEvent");
        // An empty inventory is acted on only if purchaseFailedEvent left a Cancel or Fail state.
        // In the Normal state nothing happens.
        if (purchases.Count == 0)
        {
            ulong uiKey = fcSingleton<fcInAppBillingManager>.Instance.p_uiKey;
            if (_eBillingState == Billing_State.Cancel)
            {
                // Reports the cancel to the server with code 2. It then clears the flag at the
                // index given by the manager's p_usProductType, so that product type must be a
                // valid index into the flag array.
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_Purchase.Packet_PurchaseStoreItemResultReq(uiKey, fcSingleton<fcInAppBillingManager>.Instance.p_usProductType, string.Empty, "User canceled", 2);
                _eBillingState = Billing_State.Normal;
                fcDebug.Log("queryInventorySucceededEvent Packet_PurchaseStoreItemResultReq - cancel");
                _iCheckCheck[fcSingleton<fcInAppBillingManager>.Instance.p_usProductType] = 0;
                _WriteCheckCheck();
            }
            else if (_eBillingState == Billing_State.Fail)
            {
                // The user's answer goes to _IsRePurchase. The state stays Fail, so a retried
                // query that still finds nothing asks again.
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_TryAgain_Purchase"),
                                                                    fcE_MESSAGEBOX_TYPE.OKCANCEL, _IsRePurchase);
                fcDebug.Log("queryInventorySucceededEvent Packet_PurchaseStoreItemResultReq - fail");
            }
        }
        else
        {
            bool bOtherServer = false;
            string strServer = string.Empty;
            foreach (GooglePurchase purchase in purchases)
            {
                // A purchase in any state other than Purchased is consumed without being reported.
                if (purchase.purchaseState != GooglePurchase.GooglePurchaseState.Purchased)
                {
                    fcDebug.Log("==== consumeProduct - " + purchase.productId);
                    GoogleIAB.consumeProduct(purchase.productId);
                    continue;
                }

                // A payload that does not split into exactly two parts is also consumed without
                // being reported.
                string[] strPayload = purchase.developerPayload.Split(',');
                if (strPayload.Length != 2)
                {
                    fcDebug.Log("==== payload size - " + strPayload.Length.ToString());
                    GoogleIAB.consumeProduct(purchase.productId);
                    continue;
                }

                string strServerName = strPayload[0];
                // A purchase made under a different non-empty server name is left unconsumed and
                // skipped, and only the last such name is shown to the user. An empty server name
                // counts as the current server.
                if (strServerName.Length > 0 && strServerName != fcSingleton<fcPlayerInfo>.Instance.m_strServerName)
                {
                    strServer = strServerName;
                    bOtherServer = true;
                    continue;
                }

                // The purchase is reported but not consumed here. Consume, or the payload check
                // inside _SendSuccessPurchase, does that later.
                _SendSuccessPurchase(purchase);
            }

            if (bOtherServer)
            {
                string strMessage = fcSingleton<fcGameText>.Instance.GetText("Shop_NotConsume");
                strMessage = strMessage.Replace("{Server}", strServer);
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OK, null);
            }
            // The state is reset only when purchases were found. In the empty-inventory Fail case
            // it stays Fail.
            _eBillingState = Billing_State.Normal;
        }
    }

    private void queryInventoryFailedEvent(string error)
    {
        // A failed query stores its error and offers the same retry prompt as a failed purchase.
        _strFailedError = error;
        fcDebug.Log("queryInventoryFailedEvent: " + error);
        fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_TryAgain_Purchase"),
                                                            fcE_MESSAGEBOX_TYPE.OKCANCEL, _IsRePurchase);
    }

    private void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        fcDebug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
    }

    private void purchaseSucceededEvent(GooglePurchase purchase)
    {
        fcDebug.Log("purchaseSucceededEvent: " + purchase);
        // Clearing the in-flight flag stops a later Active_Game check from querying again for this
        // purchase.
        fcSingleton<fcInAppBillingManager>.Instance.p_bSendPurchase = false;
        _SendSuccessPurchase(purchase);
    }

    private void purchaseFailedEvent(string error)
    {
        if (!_bCanBilling)
            return;

        fcDebug.Log("purchaseFailedEvent: " + error);
        _strFailedError = error;
        // A cancel is recognised only by this substring in the error text. Any other error counts
        // as Fail.
        if (error.Contains("User canceled"))
        {
            _eBillingState = Billing_State.Cancel;
        }
        else
        {
            _eBillingState = Billing_State.Fail;
        }
        // This queries only if p_bSendPurchase is still true. queryInventorySucceededEvent then
        // acts on the state set here.
        CheckPurchase(fcE_Billing_CheckType.Active_Game);
    }

    private void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        // Clears the product's flag and rewrites the file before refreshing the carat shop UI.
        _SetCheckCheck(purchase.productId, 0);
        fcDebug.Log("consumePurchaseSucceededEvent : " + purchase.productId);
        fcUIManager.m_ShopUI.ChangeBuyType(fcE_SHOPITEM_CATEGORY.Carat);
    }

    private void consumePurchaseFailedEvent(string error)
    {
        fcDebug.Log("consumePurchaseFailedEvent: " + error);
    }

    private void _SendSuccessPurchase(GooglePurchase purchase)
    {
        fcDebug.Log("Enter _SendSuccessPurchase");
        // The in-flight flag is cleared even when one of the checks below returns early.
        fcSingleton<fcInAppBillingManager>.Instance.p_bSendPurchase = false;
        if (purchase.purchaseState != GooglePurchase.GooglePurchaseState.Purchased)
        {
            fcDebug.Log("consumePurchaseSucceededEvent purchaseState : " + purchase.purchaseState.ToString());
            return;
        }

        int iProductType = -1;
        // The loop has no break, so if two table keys matched, the last index would win.
        for (int i = 0; i < _iSKUCount; i++)
        {
            if (purchase.productId == fcSingleton<fcDataManager>.Instance.GetCaratshopItemKeyName(i))
            {
                iProductType = i;
            }
        }

        if (iProductType == -1)
        {
            fcDebug.Log("consumePurchaseSucceededEvent productType : -1");
            return;
        }

        // The payload is checked again because purchaseSucceededEvent reaches this method without
        // passing through the inventory filter.
        string[] strPayload = purchase.developerPayload.Split(',');
        if (strPayload.Length != 2)
        {
            fcDebug.Log("==== payload size - " + strPayload.Length.ToString());
            GoogleIAB.consumeProduct(purchase.productId);
            return;
        }

        string strKey = strPayload[1];
        // For payload "S1,12345" the key is 12345. uint.Parse throws if the second part is not an
        // unsigned 32-bit number.
        uint uiKey = uint.Parse(strKey);
        fcDebug.Log("_SendSuccessPurchase purchase.productType : " + iProductType);

        IxlaBex.PurchaseStoreItemResultReq packet = new IxlaBex.PurchaseStoreItemResultReq();
        packet.key = uiKey;
        packet.product_type = (byte)iProductType;
        // The ASCII bytes of originalJson are Base64-encoded, and the result and the order id are
        // padded with NUL characters to 10241 and 65 chars. PadRight never truncates, so longer
        // strings keep their length.
        string strSignature = Convert.ToBase64String(Encoding.ASCII.GetBytes(purchase.originalJson));
        packet.signature = strSignature.PadRight(10241, '\0').ToCharArray();
        packet.result = 0;
        packet.store_type = 1;
        packet.order_id = purchase.orderId.PadRight(65, '\0').ToCharArray();
        fcSingleton<fcNetManager>.Instance.Send(packet.PacketToByte(), false);

        _eBillingState = Billing_State.Normal;
        fcDebug.Log("_SendSuccessPurchase - Packet_PurchaseStoreItemResultReq - " + purchase.productId);
    }

    /// <summary>
    /// On OK, starts a 3 second timer and shows the processing box, and Update then runs a fresh
    /// query. On CANCEL, reports failure code 1 with the stored error and try count, and shows the
    /// failure message with {Value} replaced by "0".
    /// </summary>
    private void _IsRePurchase(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            if (!_bCanBilling)
                return;

            _iTryCount++;
            _fUpdateTime = 3.0f;
            _bUpdate = true;
            fcSingleton<fcInAppBillingManager>.Instance.ShowProcess();
        }
        else if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL)
        {
            fcDebug.Log("_IsRePurchase - Packet_PurchaseStoreItemResultReq fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL ");
            string strTryCount = "Try count - " + _iTryCount.ToString();
            ulong uiKey = fcSingleton<fcInAppBillingManager>.Instance.p_uiKey;
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Purchase.Packet_PurchaseStoreItemResultReq(uiKey, fcSingleton<fcInAppBillingManager>.Instance.p_usProductType, _strFailedError, strTryCount, 1);
            string strMessage = fcSingleton<fcGameText>.Instance.GetText("Shop_FailedBuy");
            strMessage = strMessage.Replace("{Value}", "0");
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OK, null);
            _eBillingState = Billing_State.Normal;
        }
    }

    /// <summary>
    /// Subtracts frame time from the retry countdown. At 60 fps, 3.0 seconds is about 180 frames,
    /// after which exactly one query runs and the timer stops.
    /// </summary>
    public void Update()
    {
        if (!_bCanBilling)
            return;

        if (!_bUpdate)
            return;

        _fUpdateTime -= Time.deltaTime;
        if (_fUpdateTime < 0.0f)
        {
            _bUpdate = false;
            _CheckPurchase();
        }
    }

    /// <summary>
    /// Maps the index to its store key and asks the plugin to consume it. On success,
    /// consumePurchaseSucceededEvent clears that product's flag.
    /// </summary>
    public void Consume(int iProductType)
    {
        if (!_bCanBilling)
            return;

        string strItem = fcSingleton<fcDataManager>.Instance.GetCaratshopItemKeyName(iProductType);
        fcDebug.Log("[fcInAppBillingAndroid] Consume : " + iProductType);
        GoogleIAB.consumeProduct(strItem);
    }

    public string GetPrice(int iProductType)
    {
        return fcSingleton<fcDataManager>.Instance.GetCaratShopItemPrice(iProductType);
    }

    private void _WriteCheckCheck()
    {
        // FileMode.Create truncates the file, so it always ends up holding exactly _iSKUCount
        // Int32 values in index order, which is the layout Init reads back. Exceptions here are
        // not caught.
        using (FileStream fileStream = new FileStream(fcSingleton<fcResourceManager>.Instance.p_fromFilelocalPath + _strCheckCheck, FileMode.Create))
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(fileStream))
            {
                for (int i = 0; i < _iSKUCount; i++)
                {
                    binaryWriter.Write(_iCheckCheck[i]);
                }

                binaryWriter.Close();
            }
            fileStream.Close();

            string strWrite = "Write File - ";
            for (int i = 0; i < _iSKUCount; i++)
            {
                if (i > 0)
                    strWrite += ",";
                strWrite += _iCheckCheck[i].ToString();
            }
            fcDebug.Log(strWrite);
        }
    }

    /// <summary>
    /// Finds the table index of the store id. An unknown id leaves the flags unchanged and writes
    /// nothing.
    /// </summary>
    private void _SetCheckCheck(string strItem, int iSet)
    {
        int iIndex = -1;
        fcDebug.Log("_SetCheckCheck strItem : " + strItem + " iSet : " + iSet);
        for (int i = 0; i < _iSKUCount; i++)
        {
            if (strItem == fcSingleton<fcDataManager>.Instance.GetCaratshopItemKeyName(i))
            {
                iIndex = i;
            }
        }

        if (iIndex == -1)
            return;

        _iCheckCheck[iIndex] = iSet;
        _WriteCheckCheck();
        fcDebug.Log("Set File - " + iIndex.ToString() + "=" + _iCheckCheck[iIndex].ToString());
    }
}
