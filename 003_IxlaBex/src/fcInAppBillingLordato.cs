/*
 * Handles billing for the LORDATO service type by passing the payload, together with the product
 * type stored by the manager, to fcLordatoManager. Billing counts as available only while that
 * manager's USERKEY is non-empty, and the other lifecycle methods do nothing.
 */
using UnityEngine;

public class fcInAppBillingLordato : fcInAppBillingBase
{
    public void Init()
    {
    }

    public void LoadPrefab()
    {
    }

    public void RequestBuyItem(string strItem, string strPayload)
    {
        fcLordatoManager.Instance.Purchase(strPayload, fcSingleton<fcInAppBillingManager>.Instance.p_usProductType);
    }

    public void Enable()
    {
    }

    public void Disable()
    {
    }

    public bool IsBilling()
    {
        if(!string.IsNullOrEmpty(fcLordatoManager.Instance.USERKEY))
            return true;
        return false;
    }

    public string GetPrice(int iProductType)
    {
        return fcSingleton<fcDataManager>.Instance.GetCaratShopItemPrice(iProductType);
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
}
