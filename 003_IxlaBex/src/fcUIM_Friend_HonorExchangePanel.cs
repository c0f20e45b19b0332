/*
 * Panel with "give all" and "receive all" honor buttons that act on the whole friend list at once.
 * Awake labels both buttons and disables them; they only become usable after UpdateButtonStatus
 * scans fcFriendManager's friend list. Giving sends the bulk packet directly. Receiving first
 * checks the honor cap and asks for confirmation when the total would exceed it. Whichever button
 * sends a request is disabled, until UpdateButtonStatus runs again.
 */
using UnityEngine;

public class fcUIM_Friend_HonorExchangePanel : MonoBehaviour 
{
	private const string _strTitleLabel = "HonorLabel";
	private const string _strBtnSend = "BtnSend";
	private const string _strBtnReceive = "BtnReceive";

	private GameObject	_goGiveHonor;
	private GameObject	_goReceiveHonor;

	public fcUIM_Friend_HonorExchangePanel()
	{}

	void Awake()
	{
		_goGiveHonor    = fcUIEventButtonClick.AddCompoent(gameObject, _strBtnSend);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goGiveHonor, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_HonorExchange_GiveHonorAll"));
		_goReceiveHonor = fcUIEventButtonClick.AddCompoent(gameObject, _strBtnReceive);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goReceiveHonor, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_HonorExchange_ReceiveHonorAll"));

		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, _strTitleLabel, fcSingleton<fcGameText>.Instance.GetText("UI_Label_HonorExchangeTitle"));

		// Both stay disabled until UpdateButtonStatus enables them.
		fcSingleton<fcUIManager>.Instance.EnableButton(_goGiveHonor, false);
		fcSingleton<fcUIManager>.Instance.EnableButton(_goReceiveHonor, false);
	}

	void Start()
	{}

	/// <summary>
	/// Any friend with m_bCanHelp enables giving, and any friend with m_bCanHonor enables
	/// receiving. With one friend of each kind, giving ends up enabled and receiving disabled.
	/// </summary>
	public void UpdateButtonStatus()
	{
		bool bEnableGiveHonor = false;
		bool bEnableRecieveHonor = false;
		fcUIM_Friend_FriendInfoData[] arData = fcSingleton<fcFriendManager>.Instance.GetFriendDataList(fcE_FRIEND_PART.FriendList);
		foreach( fcUIM_Friend_FriendInfoData scData in arData )
		{
			if( scData.m_bCanHelp )
			{
				bEnableGiveHonor = true;
			}
			if( scData.m_bCanHonor )
			{
				bEnableRecieveHonor = true;
			}
		}
		if( bEnableGiveHonor )
		{
			bEnableRecieveHonor = false;	// 서버코드가 줄 것이 있을 경우 받기 불가
		}
		fcSingleton<fcUIManager>.Instance.EnableButton(_goGiveHonor, 	bEnableGiveHonor);
		fcSingleton<fcUIManager>.Instance.EnableButton(_goReceiveHonor, bEnableRecieveHonor);
	}

	/// <summary>
	/// Per-friend points, including the event bonus, times the number of friends with m_bCanHonor.
	/// For example, 10 points and 3 such friends give 30; a non-positive per-friend value logs an
	/// error and returns 0.
	/// </summary>
	private int CalcAllGiveHelpBuddyHonorPoint()
	{
        int iAllPoint = 0;
		int iHelpBuddyHonorPoint = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iHelpBuddyHonorPoint + fcSingleton<fcGameEventManager>.Instance.GetEventExchangeHonorBonus();
        if( iHelpBuddyHonorPoint <= 0 )
		{
            fcDebug.LogError("CalcAllGiveHelpBuddyHonorPoint : invalid HelpBuddyHonorPoint( " + iHelpBuddyHonorPoint + ")", "None");
			return 0;
		}
		
		fcUIM_Friend_FriendInfoData[] arData = fcSingleton<fcFriendManager>.Instance.GetFriendDataList(fcE_FRIEND_PART.FriendList);
		foreach( fcUIM_Friend_FriendInfoData scData in arData )
		{
			if( scData.m_bCanHonor )
			{
				iAllPoint += iHelpBuddyHonorPoint;
			}
		}
		
		return iAllPoint;
	}

	private void Event_Click(string strObjectName)
	{
		if( strObjectName == _strBtnSend )
		{
			// 우호도 보내기
			RequestAllGiveHelpBuddy(fcE_MESSAGEBOX_CONFIRM_TYPE.OK);
		}
		else if( strObjectName == _strBtnReceive )
		{
			if( fcSingleton<fcPlayerInfo>.Instance.p_IsFullHonor)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(
					fcSingleton<fcGameText>.Instance.GetText("UI_Msg_HonorExchange_ReceiveHonorMax"),
					fcE_MESSAGEBOX_TYPE.OK);
				return;
			}

			// With honor 95, a total of 30 and a maximum of 100: 125 exceeds 100, and the message
			// shows 25.
			int iGetPoint = fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor + CalcAllGiveHelpBuddyHonorPoint();
			if( iGetPoint > fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxHonor )
			{
				int iOverValue = iGetPoint - fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxHonor;

				string strMsg = fcSingleton<fcGameText>.Instance.GetText("UI_Msg_HonorExchange_ReceiveHonorOver");
				strMsg = strMsg.Replace("{Value}", iOverValue.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, 
					fcE_MESSAGEBOX_TYPE.OKCANCEL, RequestAllReceiveHelpBuddy);
			}
			else
			{
				RequestAllReceiveHelpBuddy(fcE_MESSAGEBOX_CONFIRM_TYPE.OK);
			}
		}
	}

	private void RequestAllGiveHelpBuddy(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
            // Disables the button before sending so it cannot be pressed again while the request
            // is pending.
            fcSingleton<fcUIManager>.Instance.EnableButton(_goGiveHonor, false);
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_RequestAllGiveHelpBuddy();
		}
	}
	
	private void RequestAllReceiveHelpBuddy(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
            fcSingleton<fcUIManager>.Instance.EnableButton(_goReceiveHonor, false);
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Friend.Packet_RequestAllReceiveHelpBuddy();
		}
	}
}
