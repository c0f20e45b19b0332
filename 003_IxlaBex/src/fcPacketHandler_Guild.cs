/*
 * Maps guild packet types to their message classes and builds every guild-related request sent to
 * the server. FindPaketMessage turns a received packet type into a new fcGameMessage subclass,
 * with m_bCloseBox set for most guild replies, or returns null for non-guild types. The request
 * methods each fill one IxlaBex request, pad and encode text fields to fixed lengths, and pass the
 * bytes to fcNetManager.Send. All of them pass true as Send's second argument except
 * Packet_PromoteGuildGradeReq, which passes false. Packet_BuyGuildRaidBuffReq also reads the
 * current raid buff state from fcGuildManager to form the next step.
 */
using System;
using UnityEngine;

/// <summary>
/// 길드 관련 패킷.
/// </summary>
public class fcPacketHandler_Guild : fcPacketHandler {
	public fcPacketHandler_Guild() {}

	//---------------------------------------------------------------------------------------------------
	// Message from Server
	//---------------------------------------------------------------------------------------------------
	public override fcGameMessage FindPaketMessage(IxlaBex.PacketType eType) {
		fcGameMessage pMsg = null;
		// Every guild reply sets bCloseBox to true except the guild tags list, the raid rank info
		// and the raid buff info replies, which keep false.
		bool bCloseBox = false;
		
		switch(eType) {
			case IxlaBex.PacketType.Packet_GetGuildInfoAck				: pMsg = new fcGM_Net_GetGuildInfoAck();				bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_GetGuildMemberListAck			: pMsg = new fcGM_Net_GetGuildMemberListAck();			bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_CreateGuildAck				: pMsg = new fcGM_Net_CreateGuildAck();					bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_GetGuildListAck				: pMsg = new fcGM_Net_GetGuildListAck();				bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_RequestToJoinGuildAck			: pMsg = new fcGM_Net_RequestToJoinGuildAck();			bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_InviteToGuildAck				: pMsg = new fcGM_Net_InviteToGuildAck();				bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_GetRequestsToJoinGuildAck		: pMsg = new fcGM_Net_GetRequestsToJoinGuildAck();		bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_CancelRequestToJoinGuildAck	: pMsg = new fcGM_Net_CancelRequestToJoinGuildAck();	bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_CancelInvitationToGuildAck	: pMsg = new fcGM_Net_CancelInvitationToGuildAck();		bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_AcceptRequestToJoinGuildAck	: pMsg = new fcGM_Net_AcceptRequestToJoinGuildAck();	bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_RejectRequestToJoinGuildAck	: pMsg = new fcGM_Net_RejectRequestToJoinGuildAck();	bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_AcceptInvitationToGuildAck	: pMsg = new fcGM_Net_AcceptInvitationToGuildAck();		bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_RejectInvitationToGuildAck	: pMsg = new fcGM_Net_RejectInvitationToGuildAck();		bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_ExpelFromGuildAck				: pMsg = new fcGM_Net_ExpelFromGuildAck();				bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_PromoteGuildGradeAck			: pMsg = new fcGM_Net_PromoteGuildGradeAck();			bCloseBox = true; break;
			// The Set...Ack packet types for introduction, notice, tags and guild info are handled
			// by classes named Modify..., so searching by the packet name will not find them
			// directly.
			case IxlaBex.PacketType.Packet_SetGuildIntroductionAck		: pMsg = new fcGM_Net_ModifyGuildIntroductionAck();		bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_SetGuildNoticeAck				: pMsg = new fcGM_Net_ModifyGuildNoticeAck();			bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_SetGuildTagsAck				: pMsg = new fcGM_Net_ModifyGuildTagsAck();				bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_HandGuildMasterOverAck		: pMsg = new fcGM_Net_HandGuildMasterOverAck();			bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_LeaveGuildAck					: pMsg = new fcGM_Net_LeaveGuildAck();					bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_GetGuildInfoRequestedToJoinAck	: pMsg = new fcGM_Net_GetGuildInfoRequestedToJoinAck(); bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_GetGuildTagsAck				: pMsg = new fcGM_Net_GetGuildTagsAck();										   break;
			case IxlaBex.PacketType.Packet_SetGuildInfoAck				: pMsg = new fcGM_Net_ModifyGuildInfoAck();				bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_DeleteGuildAck				: pMsg = new fcGM_Net_DeleteGuildAck();					bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_LevelUpGuildAck				: pMsg = new fcGM_Net_LevelUpGuildAck();				bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_GetGuildBuffListAck			: pMsg = new fcGM_Net_GetGuildBuffListAck();			bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_SetGuildBuffAck				: pMsg = new fcGM_Net_SetGuildBuffAck();				bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_ApplyGuildBuffAck				: pMsg = new fcGM_Net_ApplyGuildBuffAck();				bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_GetGuildRankingAck			: pMsg = new fcGM_Net_GetGuildRankingAck();				bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_GetGuildPointAck				: pMsg = new fcGM_Net_GetGuildPointAck();				bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_GuildRaidContinentInfoAck		: pMsg = new fcGM_Net_GuildRaidContinentInfoAck();		bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_NotifyGuildRaidContinentInfoAck: pMsg = new fcGM_Net_NotifyGuildRaidContinentInfoAck(); bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_GetGuildRaidRankInfoAck		: pMsg = new fcGM_Net_GetGuildRaidRankInfoAck();										  break;
			case IxlaBex.PacketType.Packet_GuildRaidInfoAck				: pMsg = new fcGM_Net_GuildRaidInfoAck();				bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_JoinGuildRaidAck				: pMsg = new fcGM_Net_JoinGuildRaidAck();				bCloseBox = true; break;
			case IxlaBex.PacketType.Packet_GuildRaidBuffInfoAck			: pMsg = new fcGM_Net_GuildRaidBuffInfoAck();										  break;
			case IxlaBex.PacketType.Packet_BuyGuildRaidBuffAck			: pMsg = new fcGM_Net_BuyGuildRaidBuffAck();			bCloseBox = true; break;
		}
		
		// For packet types outside this switch, pMsg stays null and is returned without
		// m_bCloseBox being touched.
		if(pMsg != null)
			pMsg.m_bCloseBox = bCloseBox;

		return pMsg;
	}

	//---------------------------------------------------------------------------------------------------
	// Message to Server
	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// 길드 생성 요청.
	/// </summary>
	public void Packet_CreateGuildReq(string strGuildName) {
		fcDebug.Log("_NET_SEND_ : Packet_CreateGuildReq" , "None");

		IxlaBex.CreateGuildReq kReqMsg   = new IxlaBex.CreateGuildReq();
		// The name is padded with NUL characters to 25, and 24, one less than the padded length,
		// is passed to EncodeString. PadRight does not shorten a name that is already longer than
		// 25.
		kReqMsg.guild_name				= strGuildName.PadRight(25, (char)0).ToCharArray();	// 25
		fcSingleton<fcNetManager>.Instance.EncodeString(ref kReqMsg.guild_name, 24);	// 24
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	
	/// <summary>
	/// 길드 정보 요청.
	/// </summary>
	public void GetGuildInfoReq(long guild_no) {
		fcDebug.Log("_NET_SEND_ : GetGuildInfoReq" , "None");

		IxlaBex.GetGuildInfoReq kReqMsg = new IxlaBex.GetGuildInfoReq();
		kReqMsg.guild_no = guild_no;
		// The guild number is sent as given. The reply, fcGM_Net_GetGuildInfoAck, stores it as own
		// or visited guild data depending on whether the number matches fcGuildManager's
		// _ulGuildNo.
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}

	/// <summary>
	/// 길드모임 정보 요청
	/// </summary>
	public void Packet_GetGuildListReq(string word, long PageNum) {
		fcDebug.Log("_NET_SEND_ : Packet_GetGuildListReq" , "None");

		IxlaBex.GetGuildListReq kReqMsg	= new IxlaBex.GetGuildListReq();
		// PageNum is written into last_guild_no unchanged. On the reply's first packet, the client
		// calls NextGuildList and clears the stored list.
		kReqMsg.last_guild_no			= PageNum;
		// The search word gets the same 25-character padding and the same EncodeString length of
		// 24 as the guild name.
		kReqMsg.word					= word.PadRight(25, (char)0).ToCharArray();	// 25
		fcSingleton<fcNetManager>.Instance.EncodeString(ref kReqMsg.word, 24);	// 24
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 길드 가입 신청
	/// </summary>
	public void Packet_RequestToJoinGuildReq(long guild_no) {
		fcDebug.Log("_NET_SEND_ : Packet_RequestToJoinGuildReq" , "None");

		IxlaBex.RequestToJoinGuildReq kReqMsg = new IxlaBex.RequestToJoinGuildReq();
		kReqMsg.guild_no = guild_no;
		// The reply, fcGM_Net_RequestToJoinGuildAck, hides the join button on success and maps
		// results 2, 6, 8 and 11 to their own messages.
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 길드원 초대
	/// </summary>
	public void Packet_InviteToGuildReq(string strGuildName) {
		fcDebug.Log("_NET_SEND_ : Packet_InviteToGuildReq" , "None");

		IxlaBex.InviteToGuildReq kReqMsg		= new IxlaBex.InviteToGuildReq();
		// strGuildName is written into invite_name with the same lengths, 25 and 24, as the other
		// guild name fields.
		kReqMsg.invite_name					= strGuildName.PadRight(25, (char)0).ToCharArray();		// 25
		fcSingleton<fcNetManager>.Instance.EncodeString(ref kReqMsg.invite_name, 24);	// 24
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 길드 가입 신청/초대 목록 받기
	/// </summary>
	public void Packet_GetRequestsToJoinGuildReq(byte requests_kind) {
		fcDebug.Log("_NET_SEND_ : Packet_GetRequestsToJoinGuildReq" , "None");

		IxlaBex.GetRequestsToJoinGuildReq kReqMsg = new IxlaBex.GetRequestsToJoinGuildReq();
		// requests_kind is sent unchanged; this method does not check its value.
		kReqMsg.requests_kind = requests_kind;
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 길드 신청 취소
	/// </summary>
	public void Packet_CancelRequestToJoinGuildReq() {
		fcDebug.Log("_NET_SEND_ : Packet_CancelRequestToJoinGuildReq" , "None");

		IxlaBex.CancelRequestToJoinGuildReq kReqMsg = new IxlaBex.CancelRequestToJoinGuildReq();
		// No guild number is sent; the request carries no fields.
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 길드원 초대 취소
	/// </summary>
	public void Packet_CancelInvitationToGuildReq(long invite_account_no) {
		fcDebug.Log("_NET_SEND_ : Packet_CancelInvitationToGuildReq" , "None");

		IxlaBex.CancelInvitationToGuildReq kReqMsg	= new IxlaBex.CancelInvitationToGuildReq();
		kReqMsg.invite_account_no					= invite_account_no;
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 길드 가입 승인
	/// </summary>
	public void Packet_AcceptRequestToJoinGuildReq(long request_account_no) {
		fcDebug.Log("_NET_SEND_ : Packet_AcceptRequestToJoinGuildReq" , "None");

		IxlaBex.AcceptRequestToJoinGuildReq kReqMsg = new IxlaBex.AcceptRequestToJoinGuildReq();
		kReqMsg.request_account_no = request_account_no;
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 길드 가입 거부
	/// </summary>
	public void Packet_RejectRequestToJoinGuildReq(long request_account_no) {
		fcDebug.Log("_NET_SEND_ : Packet_RejectRequestToJoinGuildReq" , "None");

		IxlaBex.RejectRequestToJoinGuildReq kReqMsg	= new IxlaBex.RejectRequestToJoinGuildReq();
		kReqMsg.request_account_no					= request_account_no;
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 초대 수락
	/// </summary>
	public void Packet_AcceptInvitationToGuildReq() {
		fcDebug.Log("_NET_SEND_ : Packet_AcceptInvitationToGuildReq" , "None");

		IxlaBex.AcceptInvitationToGuildReq kReqMsg = new IxlaBex.AcceptInvitationToGuildReq();
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 초대 거부
	/// </summary>
	public void Packet_RejectInvitationToGuildReq() {
		fcDebug.Log("_NET_SEND_ : Packet_RejectInvitationToGuildReq" , "None");

		IxlaBex.RejectInvitationToGuildReq kReqMsg = new IxlaBex.RejectInvitationToGuildReq();
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 추방 신청
	/// </summary>
	public void Packet_ExpelFromGuildReq(long member_account_no) {
		fcDebug.Log("_NET_SEND_ : Packet_ExpelFromGuildReq" , "None");

		IxlaBex.ExpelFromGuildReq kReqMsg	= new IxlaBex.ExpelFromGuildReq();
		kReqMsg.member_account_no			= member_account_no;
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 길드원 직급 변경
	/// </summary>
	public void Packet_PromoteGuildGradeReq(long member_account_no, byte grade) {
		fcDebug.Log("_NET_SEND_ : Packet_PromoteGuildGradeReq" , "None");

		IxlaBex.PromoteGuildGradeReq kReqMsg		= new IxlaBex.PromoteGuildGradeReq();
		kReqMsg.member_account_no				= member_account_no;
		kReqMsg.grade							= grade;
		// This is the only guild request sent with false as Send's second argument.
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), false);
	}

	/// <summary>
	/// 길드 소개 변경 신청
	/// </summary>
	public void Packet_ModifyGuildIntroductionReq(string introduction) {
		fcDebug.Log("_NET_SEND_ : Packet_ModifyGuildIntroductionReq" , "None");

		IxlaBex.SetGuildIntroductionReq kReqMsg		= new IxlaBex.SetGuildIntroductionReq();
		// The introduction is padded to 51 characters and EncodeString is given 50. The notice
		// below uses 31 and 30, and each tag uses 13 and 12.
		kReqMsg.introduction						= introduction.PadRight(51, (char)0).ToCharArray();		// 51
		fcSingleton<fcNetManager>.Instance.EncodeString(ref kReqMsg.introduction, 50);	// 50
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}

	/// <summary>
	/// 길드 공지 변경 신청
	/// </summary>
	public void Packet_ModifyGuildNoticeReq(string notice) {
		fcDebug.Log("_NET_SEND_ : Packet_ModifyGuildNoticeReq" , "None");

		IxlaBex.SetGuildNoticeReq kReqMsg	= new IxlaBex.SetGuildNoticeReq();
		kReqMsg.notice						= notice.PadRight(31, (char)0).ToCharArray();		// 31
		fcSingleton<fcNetManager>.Instance.EncodeString(ref kReqMsg.notice, 30);	// 30
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
		
	/// <summary>
	/// 길드 태그 변경 신청
	/// </summary>
	public void Packet_ModifyGuildTagsReq(string[] tags) {
		fcDebug.Log("_NET_SEND_ : Packet_ModifyGuildTagsReq" , "None");

		IxlaBex.SetGuildTagsReq kReqMsg = new IxlaBex.SetGuildTagsReq();
		// Exactly five tags are written, so tags must hold at least five strings and none of them
		// may be null. A shorter array throws IndexOutOfRangeException, and a null entry throws
		// NullReferenceException on PadRight. kReqMsg.tags is indexed directly, so it must already
		// have five slots.
		for(int i = 0; i < 5; ++i) {	// 5
			kReqMsg.tags[i]	= tags[i].PadRight(13, (char)0).ToCharArray();	// 13
			fcSingleton<fcNetManager>.Instance.EncodeString(ref kReqMsg.tags[i], 12);	// 12
		}
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 길드장 위임 신청
	/// </summary>
	public void Packet_HandGuildMasterOverReq(long member_account_no) {
		fcDebug.Log("_NET_SEND_ : Packet_HandGuildMasterOverReq" , "None");

		IxlaBex.HandGuildMasterOverReq kReqMsg			= new IxlaBex.HandGuildMasterOverReq();
		kReqMsg.member_account_no						= member_account_no;
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 길드 탈퇴 신청
	/// </summary>
	public void Packet_LeaveGuildReq() {
		fcDebug.Log("_NET_SEND_ : Packet_LeaveGuildReq" , "None");

		IxlaBex.LeaveGuildReq kReqMsg = new IxlaBex.LeaveGuildReq();
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}

	/// <summary>
	/// 길드 정보 변경
	/// </summary>
	public void Packet_ModifyGuildInfoReq(int iLevel, fcE_GUILD_JOIN_TYPE eType) {
		fcDebug.Log("_NET_SEND_ : Packet_ModifyGuildInfoReq" , "None");
		
		IxlaBex.SetGuildInfoReq kReqMsg = new IxlaBex.SetGuildInfoReq();
		// The enum value is narrowed to a byte for join_type.
		kReqMsg.join_type   = (byte)eType;
		// The level is narrowed to Int16. In the default unchecked context, values outside -32768
		// to 32767 wrap; for example, 70000 becomes 4464.
		kReqMsg.limit_level = (Int16)iLevel;
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 길드 해체 신청
	/// </summary>
	public void Packet_DeleteGuildReq() {
		fcDebug.Log("_NET_SEND_ : Packet_DeleteGuildReq" , "None");

		IxlaBex.DeleteGuildReq kReqMsg = new IxlaBex.DeleteGuildReq();
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 길드 레벨업 신청
	/// </summary>
	public void Packet_LevelUpGuildReq() {
		fcDebug.Log("_NET_SEND_ : Packet_LevelUpGuildReq" , "None");

		IxlaBex.LevelUpGuildReq kReqMsg = new IxlaBex.LevelUpGuildReq();
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 길드버프정보 요청
	/// </summary>
	public void Packet_GetGuildBuffListReq() {
		fcDebug.Log("_NET_SEND_ : Packet_GetGuildBuffListReq" , "None");

		IxlaBex.GetGuildBuffListReq kReqMsg = new IxlaBex.GetGuildBuffListReq();
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 길드버프 변경
	/// </summary>
	public void Packet_SetGuildBuffReq(int buff_key) {
		fcDebug.Log("_NET_SEND_ : Packet_SetGuildBuffReq" , "None");

		IxlaBex.SetGuildBuffReq kReqMsg = new IxlaBex.SetGuildBuffReq();
		// buff_key is narrowed to Int16, the same way as in Packet_ApplyGuildBuffReq.
		kReqMsg.buff_key  = (Int16)buff_key;
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// 길드버프 적용
	/// </summary>
	public void Packet_ApplyGuildBuffReq(int buff_key) {
		fcDebug.Log("_NET_SEND_ : Packet_ApplyGuildBuffReq" , "None");

		IxlaBex.ApplyGuildBuffReq kReqMsg = new IxlaBex.ApplyGuildBuffReq();
		kReqMsg.buff_key = (Int16)buff_key;
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}

	/// <summary>
	/// 길드 순위 요청
	/// </summary>
	public void Packet_GetGuildRankingReq() {
		fcDebug.Log("_NET_SEND_ : Packet_GetGuildRankingReq" , "None");

		IxlaBex.GetGuildRankingReq kReqMsg = new IxlaBex.GetGuildRankingReq();
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}

	/// <summary>
	/// Packet_GetGuildRaidRankInfoReq
	/// </summary>
	public void Packet_GetGuildRaidRankInfoReq(int iGrade, int iContinent) {
		fcDebug.Log("_NET_SEND_ : Packet_GetGuildRaidRankInfoReq" , "None");
		
		IxlaBex.GetGuildRaidRankInfoReq kReqMsg = new IxlaBex.GetGuildRaidRankInfoReq();
		// Grade and continent are narrowed to UInt16. Unchecked, a negative value such as -1 wraps
		// to 65535.
		kReqMsg.planet_grade = (UInt16)iGrade;
		kReqMsg.planet_index = (UInt16)iContinent;
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}

	 
	/// <summary>
	/// Packet_JoinGuildRaidReq
	/// </summary>
	public void Packet_JoinGuildRaidReq(int planet_grade, int planet_index) {
		fcDebug.Log("_NET_SEND_ : Packet_JoinGuildRaidReq" , "None");
		
		IxlaBex.JoinGuildRaidReq kReqMsg	= new IxlaBex.JoinGuildRaidReq();
		// Uses the same UInt16 narrowing as Packet_GetGuildRaidRankInfoReq.
		kReqMsg.planet_grade			= (UInt16)planet_grade;
		kReqMsg.planet_index    		= (UInt16)planet_index;
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
	
	/// <summary>
	/// Packet_BuyGuildRaidBuffReq
	/// </summary>
	public void Packet_BuyGuildRaidBuffReq(fcE_GuildRaidBuffType eBuffType, int use_carat) {
		fcDebug.Log("_NET_SEND_ : Packet_BuyGuildRaidBuffReq" , "None");
		
		IxlaBex.BuyGuildRaidBuffReq kReqMsg	= new IxlaBex.BuyGuildRaidBuffReq();
		// The buff state is looked up for fcGuildManager's current m_GuildRaidPlanet, not for a
		// planet passed in by the caller.
		fcGuildRaidBuffInfo kBuffInfo		= fcSingleton<fcGuildManager>.Instance.GetGuildRaidBuffInfo(fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet);
		// When no buff info exists for that planet, none of the fields are set here and the
		// request is still sent.
		if(kBuffInfo != null) {
			kReqMsg.planet			= (UInt16)kBuffInfo._iPlanet;
			kReqMsg.grade			= (UInt16)kBuffInfo._iPlanetGrade;
			kReqMsg.season_no		= (UInt32)kBuffInfo._iSeaonNo;
			kReqMsg.buff_type		= (UInt16)eBuffType;
			// Asks for the step after the current one for this buff type; with a stored step of 2,
			// the request carries 3. eBuffType is also the index into _uGuildRaidBuffSteps, so its
			// values must stay within that array.
			kReqMsg.buff_step		= kBuffInfo._uGuildRaidBuffSteps[(int)eBuffType] + 1u;
			kReqMsg.use_carat		= use_carat;
		}
		fcSingleton<fcNetManager>.Instance.Send(kReqMsg.PacketToByte(), true);
	}
}
