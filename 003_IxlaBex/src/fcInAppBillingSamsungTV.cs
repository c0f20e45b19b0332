/*
 * Implements a backend that does nothing. IsBilling is always false, so the manager shows the
 * not-supported message on a purchase request and returns from CheckPurchase and Consume before
 * reaching here.
 */
using UnityEngine;

public class fcInAppBillingSamsungTV : fcInAppBillingBase
{
    public void Init()
    {
    }    

    public void RequestBuyItem(string strItem, string strPayload)
    {
    }

    public void Enable()
    {
    }

    public void Disable()
    {
    }

    public bool IsBilling()
    {
        return false;
    }

    public void CheckPurchase(fcE_Billing_CheckType eCheckType)
    {
    }

    public void Update()
    {
    }

    public void Consume(int iProductType)
    {
    }

    public string GetPrice(int iProductType)
    {
        return string.Empty;
    }
}
