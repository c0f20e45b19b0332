/*
 * Holds one purchase history row. fcHistoryInfo carries a timestamp and a carat count, and the
 * item component turns them into a localized line with a rebuy button. SetData is fed by the drag
 * panel. The rebuy click asks for confirmation and, on OK, opens the shop scene on the carat
 * category.
 */
using UnityEngine;
using System;

public class fcHistoryInfo
{
    public DateTime m_dtTime;
	/// <summary>
	/// Carat count of the purchase; SetData also uses it to look up the matching carat shop item.
	/// </summary>
	public int m_iParam = 0;
}


public class fcUIM_History_DragItem : MonoBehaviour 
{
    const string _ReBuyButton = "Re_BuyButton";
    private UILabel _scText = null;
    private fcHistoryInfo _fcHistoryInfo = new fcHistoryInfo();
    void Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Text", ref _scText, false);
        GameObject buyButton = fcUIEventButtonClick.AddCompoent(gameObject, _ReBuyButton);
        fcSingleton<fcUIManager>.Instance.SetUILabel(buyButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Shop_ReBuy"));
        BoxCollider box_collider = buyButton.GetComponent<BoxCollider>();
        if (box_collider != null)
        {
            // Only the z of the collider centre changes, to -15; x and y are kept.
            Vector3 center = box_collider.center;
            center.z = -15.0f;
            box_collider.center = center;
        }
    }

    public void SetData(fcHistoryInfo info)
    {
        string str = string.Empty;
        _fcHistoryInfo = info;
		fcDataInfoCaratShopItem data = fcSingleton<fcDataManager>.Instance.GetCaratShopItemByCaratCount(info.m_iParam);
		// For a pension item the count is shown with its day count. For example, m_iParam 300 and
		// m_iParam1 30 give "[300 X 30" followed by the day label and "]". Any other item, or no
		// match, shows the bare count.
		if( data != null && data.m_eCaratEventType == fcE_Carat_Event_Type.Pension )
		{
			str = "[" + info.m_iParam.ToString() + " X " + data.m_iParam1.ToString() + fcSingleton<fcGameText>.Instance.GetText("UI_Label_Pension_Day") + "]";
		}
		else
		{
			str= _fcHistoryInfo.m_iParam.ToString();
		}

        string result = fcSingleton<fcGameText>.Instance.GetText("Shop_PurchaseHistory");
        result = result.Replace("{n}", str);
        // Date and time parts are not zero-padded. For example, hour 9, minute 5 and second 7
        // produce "9:5:7".
        result = result.Replace("{Y/M/D}", _fcHistoryInfo.m_dtTime.Year.ToString() + "/" + _fcHistoryInfo.m_dtTime.Month.ToString()
                                             + "/" + _fcHistoryInfo.m_dtTime.Day.ToString());
        result = result.Replace("{H:M:S}", _fcHistoryInfo.m_dtTime.Hour.ToString() + ":" + _fcHistoryInfo.m_dtTime.Minute.ToString()
                                             + ":" + _fcHistoryInfo.m_dtTime.Second.ToString());

        _scText.text = result;
    }

    /// <summary>
    /// Pads a one-character string with a leading zero, so "7" becomes "07". An empty string gives
    /// "0", and longer strings are returned unchanged.
    /// </summary>
    public string ConvertDateTime(string Date)
    {
        if (Date.Length < 2)
        {
            return "0" + Date;
        }

        return Date;
    }

    void Event_Click(string strName)
    {
        if (strName == _ReBuyButton)
        {
            // When billing is unavailable the click is ignored without any message.
            if (!fcSingleton<fcInAppBillingManager>.Instance.p_bUseBilling)
            {
                return;
            }

            string result = fcSingleton<fcGameText>.Instance.GetText("Shop_ConfirmBuy");
            // {Value} is removed and {Item} receives the rebuy label in quotes, with the carat
            // count put in place of its {n}.
            result = result.Replace("{Value}", string.Empty);

            string result2 = fcSingleton<fcGameText>.Instance.GetText("Shop_ReBuy_Carat");
            result2 = result2.Replace("{n}", _fcHistoryInfo.m_iParam.ToString());

            result = result.Replace("{Item}", "\"" + result2 + "\" ");

            fcSingleton<fcUIManager>.Instance.ShowMessageBox(result, fcE_MESSAGEBOX_TYPE.OKCANCEL, BuyCarat);
        }
    }

    /// <summary>
    /// The callback does not buy anything itself. OK switches to scene 1 on the carat shop
    /// category, and Cancel does nothing.
    /// </summary>
    void BuyCarat(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene(1, (int)fcE_SHOPITEM_CATEGORY.Carat);
        }
    }
}
