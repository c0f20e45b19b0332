/*
 * Drives one row of the join-request list. Awake registers Accept, Refuse and Visit buttons with
 * localized labels, finds the name label and hides the online icon. SetData stores the request and
 * shows it as "Lv.<level> <name>". It must run before any click, because all three button actions
 * read _data. Accept and Refuse send the applicant's account number to the server, and Visit opens
 * the visit screen with a friend-info record built from the request.
 */
using UnityEngine;

public class fcUIM_Guild_Request_Info : MonoBehaviour
{
    //--------------------------------------------------
    const string _strBtnAccept = "BTN_Accept";
    const string _strBtnRefuse = "BTN_Refuse";
    const string _strBtnVisit = "BTN_Visit";

    GameObject _goBtnAccept;
    GameObject _goBtnRefuse;
    GameObject _goBtnVisit;

    UILabel _scName;
    //--------------------------------------------------
    fcUIM_Guild_RequestData _data;
    public fcUIM_Guild_RequestData p_Data
    {
        get { return _data; }
        set { _data = value; }
    }

    UISprite _scLogin;
    void Awake()
    {
        _goBtnAccept = fcUIEventButtonClick.AddCompoent(gameObject, _strBtnAccept);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnAccept, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Accept"));

        _goBtnRefuse = fcUIEventButtonClick.AddCompoent(gameObject, _strBtnRefuse);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnRefuse, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Refuse"));

        _goBtnVisit = fcUIEventButtonClick.AddCompoent(gameObject, _strBtnVisit);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtnVisit, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Friend_Visit"));

        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "Label_MemberName", ref _scName);

        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "Icon_Useron", ref _scLogin);
        // The online icon is hidden because the request data carries no login state.
        fcSingleton<fcUIManager>.Instance.SetActive(_scLogin.gameObject, false);
    }
    void Event_Click(string strName)
    {
        if( strName == _strBtnAccept )
        {
            // The ulong account number is cast to long for the packet; values above long.MaxValue
            // wrap to negative under C#'s default unchecked conversion.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_AcceptRequestToJoinGuildReq((long)_data._ulAccountNo);
        }
        else if (strName == _strBtnRefuse)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_RejectRequestToJoinGuildReq((long)_data._ulAccountNo);
        }
        else if (strName == _strBtnVisit)
        {
            // Only the level and name come from the request; the photo and the login, honor and
            // help flags get fixed empty or false values. m_PrevUI records the Guild UI as the
            // screen the visit came from.
            fcUIM_Friend_FriendInfoData data = new fcUIM_Friend_FriendInfoData();
            data.m_iLevel = _data._iLevel;
            data.m_strName = _data._strName;
            data.m_strPhotoName = string.Empty;
            data.m_bLogin = false;
            data.m_bCanHonor = false;
            data.m_bCanHelp = false;
            data.m_PrevUI = (int)fcE_UI_TYPE.Guild;

            fcUIManager.m_VisitUI.GoToVisit( data );
        }
    }
    public void SetData(object data)
    {
        // The as-cast gives null for any other type, and the next line then throws
        // NullReferenceException. For level 12 the label reads "Lv.12 " followed by the name.
        _data = data as fcUIM_Guild_RequestData;
        _scName.text = "Lv." + _data._iLevel.ToString() + " " + _data._strName;        
    }
}
