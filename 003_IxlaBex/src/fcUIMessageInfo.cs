/*
 * Holds one message box's settings: its type (OK by default), a confirm callback, a close time,
 * the message and original message text, and two flags.
 */
using UnityEngine;

public class fcUIMessageInfo
{
    public fcE_MESSAGEBOX_TYPE m_eType       = fcE_MESSAGEBOX_TYPE.OK;
    public Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> m_Handler = null;
    public float m_fCloseTime = 0.0f;
    public string m_strMsg = "";
    public string m_strOriginalMsg = "";
    public bool m_bNetDisconnect = false;
    public bool m_isShowShopBuyCountResetTime = false;
}
