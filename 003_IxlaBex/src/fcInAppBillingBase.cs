/*
 * Contract for an in-app purchase backend: set it up, enable or disable it, request a purchase
 * with a payload, check, consume and read prices by product index.
 */
using UnityEngine;

public interface fcInAppBillingBase
{
    void Init();
    void RequestBuyItem(string strItem, string strPayload);
    void Enable();
    void Disable();
    bool IsBilling();
    void CheckPurchase(fcE_Billing_CheckType eCheckType);
    void Update();
    void Consume(int iProductType);
    string GetPrice(int iProductType);
}
