using System;

namespace IxlaBex
{
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 34]-34 06[ 10079]   친구 초대 요청 //

	public class InviteKakaoBuddyReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 tmp1;
		public Int64 buddy_publisher_no;
		#endregion
		public InviteKakaoBuddyReq()
		{
			this.type = 10079;
		}

		/// <summary>
		/// Writes the header, then the body fields in the order listed below; the server reads them
		/// in that order.
		/// </summary>
		public byte[] PacketToByte()
		{
			ByteStream sd = new ByteStream();

			this.Serialize(ref sd);
			this.Serialize(ref sd, this.tmp1);
			this.Serialize(ref sd, this.buddy_publisher_no);

			return sd.Data;
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 34]-34 06[ 10079]   친구 초대 요청 //


	// ----------------- BODY
	//	UINT64			tmp1,			// 94a334	
	//	INT64			buddy_publisher_no,	// 94a340	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 34]-34 06[ 10080]    친구 초대 응답 //

	public class InviteKakaoBuddyAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 tmp1;
		public byte result;
		public Int64 buddy_publisher_no;
		public int remain_count;
		public int next_invite_time_left;
		#endregion
		public InviteKakaoBuddyAck()
		{
			this.type = 10080;
		}

		/// <summary>
		/// Each read takes the current field value only to choose the type, so the field order must
		/// follow the body listing exactly.
		/// </summary>
		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.tmp1 = (UInt64) this.Deserialize(ref sd, this.tmp1);
			this.result = (byte) this.Deserialize(ref sd, this.result);
			this.buddy_publisher_no = (Int64) this.Deserialize(ref sd, this.buddy_publisher_no);
			this.remain_count = (int) this.Deserialize(ref sd, this.remain_count);
			this.next_invite_time_left = (int) this.Deserialize(ref sd, this.next_invite_time_left);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 34]-34 06[ 10080]    친구 초대 응답 //


	// ----------------- BODY
	//	UINT64			tmp1,			// 94e6a0	
	//	BYTE			result,			// 94e6b0	
	//	INT64			buddy_publisher_no,	// 94e6b8	
	//	INT32			remain_count,	// 94e6c0	
	//	INT32			next_invite_time_left,	// 94e6c4	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 34]-34 06[ 10081]   친구 초대 수락 확인 //

	public class InviteKakaoBuddyCheckResultReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 tmp1;
		public Int64 buddy_publisher_no;
		#endregion
		public InviteKakaoBuddyCheckResultReq()
		{
			this.type = 10081;
		}

		public byte[] PacketToByte()
		{
			ByteStream sd = new ByteStream();

			this.Serialize(ref sd);
			this.Serialize(ref sd, this.tmp1);
			this.Serialize(ref sd, this.buddy_publisher_no);

			return sd.Data;
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 34]-34 06[ 10081]   친구 초대 수락 확인 //


	// ----------------- BODY
	//	UINT64			tmp1,			// 94a334	
	//	INT64			buddy_publisher_no,	// 94a340	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 34]-34 06[ 10082]    친구 초대 수락 확인 응답 //

	public class InviteKakaoBuddyCheckResultAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 tmp1;
		public byte result;
		public ushort result_energy;
		public ushort next_energy_update_second;
		public ushort result_stamina;
		public ushort next_stamina_update_second;
		/// <summary>
		/// Unsigned 32-bit, while the energy and stamina fields are 16-bit; changing a type changes
		/// how many bytes each later field takes.
		/// </summary>
		public uint total_invite_count;
		#endregion
		public InviteKakaoBuddyCheckResultAck()
		{
			this.type = 10082;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.tmp1 = (UInt64) this.Deserialize(ref sd, this.tmp1);
			this.result = (byte) this.Deserialize(ref sd, this.result);
			this.result_energy = (ushort) this.Deserialize(ref sd, this.result_energy);
			this.next_energy_update_second = (ushort) this.Deserialize(ref sd, this.next_energy_update_second);
			this.result_stamina = (ushort) this.Deserialize(ref sd, this.result_stamina);
			this.next_stamina_update_second = (ushort) this.Deserialize(ref sd, this.next_stamina_update_second);
			this.total_invite_count = (uint) this.Deserialize(ref sd, this.total_invite_count);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 34]-34 06[ 10082]    친구 초대 수락 확인 응답 //


	// ----------------- BODY
	//	UINT64			tmp1,			// 94e6a0	
	//	BYTE			result,			// 94e6b0	
	//	USHORT			result_energy,	// 94e6b2	
	//	USHORT			next_energy_update_second,	// 94e6b4	
	//	USHORT			result_stamina,	// 94e6b6	
	//	USHORT			next_stamina_update_second,	// 94e6b8	
	//	UINT32			total_invite_count,	// 94e6bc	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 34]-34 06[ 10083]    초대자 목록 조회 요청 //

	public class GetInvitedListReq : PacketBase
	{
		#region PROPERTIES
		#endregion
		public GetInvitedListReq()
		{
			this.type = 10083;
		}

		/// <summary>
		/// The request has no body, so only the header is written.
		/// </summary>
		public byte[] PacketToByte()
		{
			ByteStream sd = new ByteStream();

			this.Serialize(ref sd);

			return sd.Data;
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 34]-34 06[ 10083]    초대자 목록 조회 요청 //


	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 34]-34 06[ 10084]    초대자 목록 조회 응답 //

	public class GetInvitedListAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 tmp1;
		/// <summary>
		/// Always read as 10 slots; invited_count gives how many of them are filled.
		/// </summary>
		public ulong[] invited_list = new ulong[10];
		public byte invited_count;
		public byte sequence;
		#endregion
		public GetInvitedListAck()
		{
			this.type = 10084;
		}

		/// <summary>
		/// The list is read before its count, so the full 10-slot array is consumed whatever the
		/// count is.
		/// </summary>
		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.tmp1 = (UInt64) this.Deserialize(ref sd, this.tmp1);
			this.invited_list = (ulong[]) this.Deserialize(ref sd, this.invited_list);
			this.invited_count = (byte) this.Deserialize(ref sd, this.invited_count);
			this.sequence = (byte) this.Deserialize(ref sd, this.sequence);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 34]-34 06[ 10084]    초대자 목록 조회 응답 //


	// ----------------- BODY
	//	UINT64			tmp1,			// 94e6a0	
	//	UINT64			invited_list[10],	// 94e6b0	
	//	BYTE			invited_count,	// 94e700	
	//	BYTE			sequence,		// 94e702	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 34]-34 06[ 10085]    타워형 듀얼  전체 도움 요청 //

	public class AllGiveHelpBuddyReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort gateway_no;
		#endregion
		public AllGiveHelpBuddyReq()
		{
			this.type = 10085;
		}

		public byte[] PacketToByte()
		{
			ByteStream sd = new ByteStream();

			this.Serialize(ref sd);
			this.Serialize(ref sd, this.account_no);
			this.Serialize(ref sd, this.gateway_no);

			return sd.Data;
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 34]-34 06[ 10085]    타워형 듀얼  전체 도움 요청 //


	// ----------------- BODY
	//	UINT64			account_no,		// 94a334	
	//	USHORT			gateway_no,		// 94a33c	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 34]-34 06[ 10086]    타워 듀얼-전체 도움 요청 응답 //

	public class AllGiveHelpBuddyAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public byte result;
		/// <summary>
		/// The fixed 30-slot array is read in full; buddy_count says how many entries are in use.
		/// </summary>
		public ulong[] buddy_account_no = new ulong[30];
		public byte buddy_count;
		public byte sequence;
		#endregion
		public AllGiveHelpBuddyAck()
		{
			this.type = 10086;
		}

		/// <summary>
		/// sequence comes after the array and count, and it is read even when fewer than 30 buddies
		/// are present.
		/// </summary>
		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.result = (byte) this.Deserialize(ref sd, this.result);
			this.buddy_account_no = (ulong[]) this.Deserialize(ref sd, this.buddy_account_no);
			this.buddy_count = (byte) this.Deserialize(ref sd, this.buddy_count);
			this.sequence = (byte) this.Deserialize(ref sd, this.sequence);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 34]-34 06[ 10086]    타워 듀얼-전체 도움 요청 응답 //


	// ----------------- BODY
	//	UINT64			account_no,		// 94e6a0	
	//	BYTE			result,			// 94e6b0	
	//	UINT64			buddy_account_no[30],	// 94e6b2	
	//	BYTE			buddy_count,	// 94e7a2	
	//	BYTE			sequence,		// 94e7a4	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 34]-34 06[ 10087]    친구의서명 일괄 받기 //

	public class AllReceiveHelpBuddyReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort gateway_no;
		#endregion
		public AllReceiveHelpBuddyReq()
		{
			this.type = 10087;
		}

		public byte[] PacketToByte()
		{
			ByteStream sd = new ByteStream();

			this.Serialize(ref sd);
			this.Serialize(ref sd, this.account_no);
			this.Serialize(ref sd, this.gateway_no);

			return sd.Data;
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 34]-34 06[ 10087]    친구의서명 일괄 받기 //


	// ----------------- BODY
	//	UINT64			account_no,		// 94a334	
	//	USHORT			gateway_no,		// 94a33c	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 34]-34 06[ 10088]    친구의 서명 일괄받기 응답 //

	public class AllReceiveHelpBuddyAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public byte result;
		/// <summary>
		/// Fixed 30 slots, the same as in the give-help reply; only buddy_count entries hold data.
		/// </summary>
		public ulong[] buddy_account_no = new ulong[30];
		public byte buddy_count;
		public ushort result_honor;
		public ushort honor;
		public ushort one_person_honor;
		public byte sequence;
		#endregion
		public AllReceiveHelpBuddyAck()
		{
			this.type = 10088;
		}

		/// <summary>
		/// The three honor fields follow the count in this order; they are all 16-bit, so swapping
		/// two would change no sizes but would mix up their values.
		/// </summary>
		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.result = (byte) this.Deserialize(ref sd, this.result);
			this.buddy_account_no = (ulong[]) this.Deserialize(ref sd, this.buddy_account_no);
			this.buddy_count = (byte) this.Deserialize(ref sd, this.buddy_count);
			this.result_honor = (ushort) this.Deserialize(ref sd, this.result_honor);
			this.honor = (ushort) this.Deserialize(ref sd, this.honor);
			this.one_person_honor = (ushort) this.Deserialize(ref sd, this.one_person_honor);
			this.sequence = (byte) this.Deserialize(ref sd, this.sequence);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 34]-34 06[ 10088]    친구의 서명 일괄받기 응답 //


	// ----------------- BODY
	//	UINT64			account_no,		// 94e6a0	
	//	BYTE			result,			// 94e6b0	
	//	UINT64			buddy_account_no[30],	// 94e6b2	
	//	BYTE			buddy_count,	// 94e7a2	
	//	USHORT			result_honor,	// 94e7a4	
	//	USHORT			honor,			// 94e7a6	
	//	USHORT			one_person_honor,	// 94e7a8	
	//	BYTE			sequence,		// 94e7aa	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 34]-34 06[ 10089]    용사페스 선물 전송 응답 //

	public class SendCaratHeroPresentAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public byte result;
		public byte attach_type;
		#endregion
		public SendCaratHeroPresentAck()
		{
			this.type = 10089;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.result = (byte) this.Deserialize(ref sd, this.result);
			this.attach_type = (byte) this.Deserialize(ref sd, this.attach_type);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 34]-34 06[ 10089]    용사페스 선물 전송 응답 //


	// ----------------- BODY
	//	UINT64			account_no,		// 94e6a0	
	//	BYTE			result,			// 94e6b0	
	//	BYTE			attach_type,	// 94e6b1	

	#endregion
}
