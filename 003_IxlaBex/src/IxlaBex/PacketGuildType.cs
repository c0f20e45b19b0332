/*
 * Defines the guild and guild-raid messages as PacketBase subclasses, and each constructor fixes
 * the message's numeric type code. Request classes build bytes in PacketToByte: they create a new
 * ByteStream, call the base Serialize with no field, write each field in a fixed order, and return
 * stream.Data. Acknowledgement classes run the same steps in reverse in ByteToPacket: they wrap
 * the received array in a ByteStream, call the base Deserialize first, then read each field back
 * and cast every returned value to that field's type. The order of calls in these methods is the
 * byte layout, so reordering, adding or retyping a field changes what is read or written after it.
 * Arrays and nested info objects are allocated up front at fixed sizes and are always read in
 * full, whatever any count field holds.
 */
using System;

namespace IxlaBex
{
	/// <summary>
	/// Parses the reply with type code 11805: a long, then five fixed-size tag slots.
	/// </summary>
	public class GetGuildTagsAck : PacketBase
	{
		/// <summary>
		/// Unnamed leading value, read right after the base call in most packets here; every later
		/// field's position depends on it staying a long.
		/// </summary>
		public long tmp1;
		/// <summary>
		/// Five rows that the constructor fills with 13-char arrays. ByteToPacket loops to the
		/// literal 5, so replacing this with a shorter outer array makes that loop throw
		/// IndexOutOfRangeException.
		/// </summary>
		public char[][] tags = new char[5][];

		public GetGuildTagsAck ()
		{
			this.type = 11805;

			// Gives every slot its own 13-char array, so no element is null when ByteToPacket
			// passes it to Deserialize.
			for (int i = 0; i < 5; ++i) {
				tags [i] = new char[13];
			}
		}

		/// <summary>
		/// Fills this object in place from a received byte array and returns nothing; callers read
		/// the public fields afterwards.
		/// </summary>
		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			// The call without a field runs before any field is read, so whatever it consumes sits
			// ahead of tmp1 in the data.
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			for (int i = 0; i < 5; ++i) {
				// Each slot is passed in as currently allocated and replaced by the returned value
				// cast to char[]; the slots are read in order 0 to 4.
				this.tags [i] = (char[])this.Deserialize (ref stream, this.tags [i]);
			}
			
		}
	}
	/// <summary>
	/// Request 11806: carries a guild name in a 25-char array, written after tmp1 and tmp2.
	/// </summary>
	public class CreateGuildReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		/// <summary>
		/// Public and replaceable: Serialize receives whatever array this field holds when
		/// PacketToByte runs, which is 25 chars unless reassigned.
		/// </summary>
		public char[] guild_name = new char[25];

		public CreateGuildReq ()
		{
			this.type = 11806;
		}

		/// <summary>
		/// Creates a fresh stream on each call, so repeated calls produce separate byte arrays
		/// built from the current field values.
		/// </summary>
		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			// Writes the base portion first; the fields follow in exactly the order of the calls
			// below, and that order is the layout a receiver must expect.
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			this.Serialize (ref stream, this.guild_name);
			
			// Hands back the bytes accumulated by the calls above.
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11807 to the create request: tmp1, a guild number, a one-byte result and an int gold
	/// amount, read in that order.
	/// </summary>
	public class CreateGuildAck : PacketBase
	{
		public long tmp1;
		public long guild_no;
		public Byte result;
		public int result_gold;

		public CreateGuildAck ()
		{
			this.type = 11807;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.guild_no = (long)this.Deserialize (ref stream, this.guild_no);
			// Each read passes the field's current value and casts the returned value back to that
			// field's own type, so changing a field's type also means changing its cast.
			this.result = (Byte)this.Deserialize (ref stream, this.result);
			this.result_gold = (int)this.Deserialize (ref stream, this.result_gold);
			
		}
	}
	
	/// <summary>
	/// Request 11808: a 25-char search word and last_guild_no, written after tmp1 and tmp2.
	/// </summary>
	public class GetGuildListReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		public char[] word = new char[25];
		/// <summary>
		/// Written last, after the word array.
		/// </summary>
		public long last_guild_no;

		public GetGuildListReq ()
		{
			this.type = 11808;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			this.Serialize (ref stream, this.word);
			this.Serialize (ref stream, this.last_guild_no);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11809: a count byte, five GuildPublicInfo slots, then a sequence byte.
	/// </summary>
	public class GetGuildListAck : PacketBase
	{
		public long tmp1;
		/// <summary>
		/// Read before the entries but not used to limit them: with guild_count 2 the loop still
		/// reads entries 0 through 4, and any entry beyond the count holds whatever bytes occupy
		/// that slot.
		/// </summary>
		public byte guild_count;
		/// <summary>
		/// Five entries created by the constructor. ByteToPacket calls Deserialize on each element,
		/// so a null element would throw NullReferenceException.
		/// </summary>
		public GuildPublicInfo[] guild_infos = new GuildPublicInfo[5];
		public byte sequence;

		public GetGuildListAck ()
		{
			this.type = 11809;
			
			for (int i = 0; i < this.guild_infos.Length; ++i) {
				this.guild_infos [i] = new GuildPublicInfo ();
			}
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.guild_count = (byte)this.Deserialize (ref stream, this.guild_count);
			for (int i = 0; i < 5; ++i) {
				// Each entry reads itself from the same stream passed by reference, continuing
				// after the previous entry; sequence is read only after all five.
				this.guild_infos [i].Deserialize (ref stream);
			}
			this.sequence = (byte)this.Deserialize (ref stream, this.sequence);
			
		}
	}
	
	/// <summary>
	/// Request 11810: names the target guild by guild_no after tmp1 and tmp2.
	/// </summary>
	public class RequestToJoinGuildReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		public long guild_no;

		public RequestToJoinGuildReq ()
		{
			this.type = 11810;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			this.Serialize (ref stream, this.guild_no);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11811: a one-byte result followed by an int guild_join_limit_min.
	/// </summary>
	public class RequestToJoinGuildAck : PacketBase
	{
		public long tmp1;
		public Byte result;
		public int guild_join_limit_min;

		public RequestToJoinGuildAck ()
		{
			this.type = 11811;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (Byte)this.Deserialize (ref stream, this.result);
			this.guild_join_limit_min = (int)this.Deserialize (ref stream, this.guild_join_limit_min);
			
		}
	}
	
	/// <summary>
	/// Request 11812: the invitee is named by a 13-char array, the same length as each tag slot.
	/// </summary>
	public class InviteToGuildReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		public char[] invite_name = new char[13];

		public InviteToGuildReq ()
		{
			this.type = 11812;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			this.Serialize (ref stream, this.invite_name);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11813: only tmp1 and a result byte.
	/// </summary>
	public class InviteToGuildAck : PacketBase
	{
		public long tmp1;
		public Byte result;

		public InviteToGuildAck ()
		{
			this.type = 11813;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (Byte)this.Deserialize (ref stream, this.result);
			
		}
	}
	
	/// <summary>
	/// Request 11816: carries only tmp1 and tmp2. The codes 11816 to 11819 appear here before the
	/// 11814/11815 pair further down, so class order does not follow code order.
	/// </summary>
	public class CancelRequestToJoinGuildReq : PacketBase
	{
		public long tmp1;
		public short tmp2;

		public CancelRequestToJoinGuildReq ()
		{
			this.type = 11816;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11817: tmp1 and a result byte.
	/// </summary>
	public class CancelRequestToJoinGuildAck : PacketBase
	{
		public long tmp1;
		public Byte result;

		public CancelRequestToJoinGuildAck ()
		{
			this.type = 11817;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (Byte)this.Deserialize (ref stream, this.result);
			
		}
	}
	
	/// <summary>
	/// Request 11818: identifies the invitation by invite_account_no.
	/// </summary>
	public class CancelInvitationToGuildReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		public long invite_account_no;

		public CancelInvitationToGuildReq ()
		{
			this.type = 11818;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			this.Serialize (ref stream, this.invite_account_no);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11819: tmp1 and a result byte.
	/// </summary>
	public class CancelInvitationToGuildAck : PacketBase
	{
		public long tmp1;
		public Byte result;

		public CancelInvitationToGuildAck ()
		{
			this.type = 11819;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (Byte)this.Deserialize (ref stream, this.result);
			
		}
	}
	
	/// <summary>
	/// Request 11814: requests_kind is one byte written after tmp1 and tmp2.
	/// </summary>
	public class GetRequestsToJoinGuildReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		public Byte requests_kind;

		public GetRequestsToJoinGuildReq ()
		{
			this.type = 11814;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			this.Serialize (ref stream, this.requests_kind);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11815: a kind byte, a count byte, ten RequestInfoToJoinGuild slots and a sequence
	/// byte.
	/// </summary>
	public class GetRequestsToJoinGuildAck : PacketBase
	{
		public long tmp1;
		public byte requests_kind;
		public byte request_count;
		public RequestInfoToJoinGuild[] requests = new RequestInfoToJoinGuild[10];
		public byte sequence;

		/// <summary>
		/// Fills the array before setting type; the two steps do not depend on each other.
		/// </summary>
		public GetRequestsToJoinGuildAck ()
		{
			for (int i = 0; i < requests.Length; ++i) {
				this.requests [i] = new RequestInfoToJoinGuild ();
			}
			this.type = 11815;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.requests_kind = (byte)this.Deserialize (ref stream, this.requests_kind);
			// As in the guild list reply, request_count does not bound the loop: a count of 3
			// still reads slots 0 through 9 before sequence.
			this.request_count = (byte)this.Deserialize (ref stream, this.request_count);
			for (int i = 0; i < 10; ++i) {
				this.requests [i].Deserialize (ref stream);
			}
			this.sequence = (byte)this.Deserialize (ref stream, this.sequence);
			
		}
	}
	
	/// <summary>
	/// Request 11820: accepts one join request, named by the requester's account number.
	/// </summary>
	public class AcceptRequestToJoinGuildReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		public long request_account_no;

		public AcceptRequestToJoinGuildReq ()
		{
			this.type = 11820;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			this.Serialize (ref stream, this.request_account_no);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11821: target_account_no comes before result, unlike the replies that read result
	/// right after tmp1.
	/// </summary>
	public class AcceptRequestToJoinGuildAck : PacketBase
	{
		public long tmp1;
		public long target_account_no;
		public byte result;

		public AcceptRequestToJoinGuildAck ()
		{
			this.type = 11821;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.target_account_no = (long)this.Deserialize (ref stream, this.target_account_no);
			this.result = (byte)this.Deserialize (ref stream, this.result);
			
		}
	}
	
	/// <summary>
	/// Request 11822: same layout as the accept request, with its own type code.
	/// </summary>
	public class RejectRequestToJoinGuildReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		public long request_account_no;

		public RejectRequestToJoinGuildReq ()
		{
			this.type = 11822;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			this.Serialize (ref stream, this.request_account_no);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11823: same layout as the accept reply: target account, then result.
	/// </summary>
	public class RejectRequestToJoinGuildAck : PacketBase
	{
		public long tmp1;
		public long target_account_no;
		public byte result;

		public RejectRequestToJoinGuildAck ()
		{
			this.type = 11823;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.target_account_no = (long)this.Deserialize (ref stream, this.target_account_no);
			this.result = (byte)this.Deserialize (ref stream, this.result);
			
		}
	}
	
	/// <summary>
	/// Request 11824: tmp1 and tmp2 only.
	/// </summary>
	public class AcceptInvitationToGuildReq : PacketBase
	{
		public long tmp1;
		public short tmp2;

		public AcceptInvitationToGuildReq ()
		{
			this.type = 11824;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11825: tmp1 and a result byte.
	/// </summary>
	public class AcceptInvitationToGuildAck : PacketBase
	{
		public long tmp1;
		public Byte result;

		public AcceptInvitationToGuildAck ()
		{
			this.type = 11825;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (Byte)this.Deserialize (ref stream, this.result);
			
		}
	}
	
	/// <summary>
	/// Request 11826: tmp1 and tmp2 only.
	/// </summary>
	public class RejectInvitationToGuildReq : PacketBase
	{
		public long tmp1;
		public short tmp2;

		public RejectInvitationToGuildReq ()
		{
			this.type = 11826;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11827: tmp1 and a result byte.
	/// </summary>
	public class RejectInvitationToGuildAck : PacketBase
	{
		public long tmp1;
		public byte result;

		public RejectInvitationToGuildAck ()
		{
			this.type = 11827;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (byte)this.Deserialize (ref stream, this.result);
			
		}
	}
	
	/// <summary>
	/// Request 11828: the member to expel is named by member_account_no.
	/// </summary>
	public class ExpelFromGuildReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		public long member_account_no;

		public ExpelFromGuildReq ()
		{
			this.type = 11828;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			this.Serialize (ref stream, this.member_account_no);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11829: target account, then result.
	/// </summary>
	public class ExpelFromGuildAck : PacketBase
	{
		public long tmp1;
		public long target_account_no;
		public Byte result;

		public ExpelFromGuildAck ()
		{
			this.type = 11829;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.target_account_no = (long)this.Deserialize (ref stream, this.target_account_no);
			this.result = (Byte)this.Deserialize (ref stream, this.result);
			
		}
	}
	
	/// <summary>
	/// Request 11830: a grade byte written after the member's account number.
	/// </summary>
	public class PromoteGuildGradeReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		public long member_account_no;
		public byte grade;

		public PromoteGuildGradeReq ()
		{
			this.type = 11830;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			this.Serialize (ref stream, this.member_account_no);
			this.Serialize (ref stream, this.grade);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11831. Byte and byte are the same System.Byte type, so the mixed spellings in this
	/// file make no difference to what is read.
	/// </summary>
	public class PromoteGuildGradeAck : PacketBase
	{
		public long tmp1;
		public Byte result;

		public PromoteGuildGradeAck ()
		{
			this.type = 11831;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (byte)this.Deserialize (ref stream, this.result);
			
		}
	}
	
	/// <summary>
	/// Request 11832: the introduction text is a 51-char array.
	/// </summary>
	public class SetGuildIntroductionReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		public char[] introduction = new char[51];

		public SetGuildIntroductionReq ()
		{
			this.type = 11832;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			this.Serialize (ref stream, this.introduction);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11833: tmp1 and a result byte.
	/// </summary>
	public class SetGuildIntroductionAck : PacketBase
	{
		public long tmp1;
		public Byte result;

		public SetGuildIntroductionAck ()
		{
			this.type = 11833;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (Byte)this.Deserialize (ref stream, this.result);
			
		}
	}
	
	/// <summary>
	/// Request 11834: the notice is a 31-char array.
	/// </summary>
	public class SetGuildNoticeReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		public char[] notice = new char[31];

		public SetGuildNoticeReq ()
		{
			this.type = 11834;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			this.Serialize (ref stream, this.notice);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11835: tmp1 and a result byte.
	/// </summary>
	public class SetGuildNoticeAck : PacketBase
	{
		public long tmp1;
		public byte result;

		public SetGuildNoticeAck ()
		{
			this.type = 11835;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (byte)this.Deserialize (ref stream, this.result);
			
		}
	}
	
	/// <summary>
	/// Request 11836: sends five 13-char tag slots after tmp1 and tmp2.
	/// </summary>
	public class SetGuildTagsReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		public char[][] tags = new char[5][];

		public SetGuildTagsReq ()
		{
			this.type = 11836;
			
			// Sized by tags.Length here, while PacketToByte loops to the literal 5; the two agree
			// only while tags keeps exactly five slots.
			for (int i = 0; i < this.tags.Length; ++i) {
				tags [i] = new char[13];
			}
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			// Writes slots 0 to 4 in order, each as whatever array it holds at the time.
			for (int i = 0; i < 5; ++i) {
				this.Serialize (ref stream, this.tags [i]);
			}
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11837: tmp1 and a result byte.
	/// </summary>
	public class SetGuildTagsAck : PacketBase
	{
		public long tmp1;
		public Byte result;

		public SetGuildTagsAck ()
		{
			this.type = 11837;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (Byte)this.Deserialize (ref stream, this.result);
			
		}
	}
	
	/// <summary>
	/// Request 11838: a join_type byte, then a short limit_level.
	/// </summary>
	public class SetGuildInfoReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		public Byte join_type;
		public short limit_level;

		public SetGuildInfoReq ()
		{
			this.type = 11838;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			this.Serialize (ref stream, this.join_type);
			this.Serialize (ref stream, this.limit_level);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11839: after result it repeats join_type and limit_level in the same order as the
	/// request.
	/// </summary>
	public class SetGuildInfoAck : PacketBase
	{
		public long tmp1;
		public Byte result;
		public Byte join_type;
		public short limit_level;

		public SetGuildInfoAck ()
		{
			this.type = 11839;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (Byte)this.Deserialize (ref stream, this.result);
			this.join_type = (Byte)this.Deserialize (ref stream, this.join_type);
			this.limit_level = (short)this.Deserialize (ref stream, this.limit_level);
			
		}
	}
	
	/// <summary>
	/// Request 11840: the receiving member is named by member_account_no.
	/// </summary>
	public class HandGuildMasterOverReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		public long member_account_no;

		public HandGuildMasterOverReq ()
		{
			this.type = 11840;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			this.Serialize (ref stream, this.member_account_no);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11841: tmp1 and a result byte.
	/// </summary>
	public class HandGuildMasterOverAck : PacketBase
	{
		public long tmp1;
		public Byte result;

		public HandGuildMasterOverAck ()
		{
			this.type = 11841;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (Byte)this.Deserialize (ref stream, this.result);
			
		}
	}
	
	/// <summary>
	/// Request 11842: tmp1 and tmp2 only.
	/// </summary>
	public class LeaveGuildReq : PacketBase
	{
		public long tmp1;
		public short tmp2;

		public LeaveGuildReq ()
		{
			this.type = 11842;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11843: tmp1 and a result byte.
	/// </summary>
	public class LeaveGuildAck : PacketBase
	{
		public long tmp1;
		public Byte result;

		public LeaveGuildAck ()
		{
			this.type = 11843;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (Byte)this.Deserialize (ref stream, this.result);
			
		}
	}
	
	/// <summary>
	/// Request 11844: tmp1 and tmp2 only.
	/// </summary>
	public class DeleteGuildReq : PacketBase
	{
		public long tmp1;
		public short tmp2;

		public DeleteGuildReq ()
		{
			this.type = 11844;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11845: result, then a 25-char guild name, the same length as the name in the create
	/// request.
	/// </summary>
	public class DeleteGuildAck : PacketBase
	{
		public long tmp1;
		public Byte result;
		public char[] guild_name = new char[25];

		public DeleteGuildAck ()
		{
			this.type = 11845;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (Byte)this.Deserialize (ref stream, this.result);
			// The preallocated 25-char array is passed in and replaced by the returned array.
			this.guild_name = (char[])this.Deserialize (ref stream, this.guild_name);
			
		}
	}
	
	/// <summary>
	/// Request 11846: tmp1 and tmp2 only.
	/// </summary>
	public class LevelUpGuildReq : PacketBase
	{
		public long tmp1;
		public short tmp2;

		public LevelUpGuildReq ()
		{
			this.type = 11846;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11847: result, then an int guild_point.
	/// </summary>
	public class LevelUpGuildAck : PacketBase
	{
		public long tmp1;
		public Byte result;
		public int guild_point;

		public LevelUpGuildAck ()
		{
			this.type = 11847;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (Byte)this.Deserialize (ref stream, this.result);
			this.guild_point = (int)this.Deserialize (ref stream, this.guild_point);
			
		}
	}
	
	/// <summary>
	/// Request 11848: tmp1 and tmp2 only.
	/// </summary>
	public class GetGuildBuffListReq : PacketBase
	{
		public long tmp1;
		public short tmp2;

		public GetGuildBuffListReq ()
		{
			this.type = 11848;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11849: an int count, then thirty GuildBuffInfo slots.
	/// </summary>
	public class GetGuildBuffListAck : PacketBase
	{
		public long tmp1;
		/// <summary>
		/// An int here, unlike the byte counts of the other lists; it is read before the entries
		/// but does not bound the thirty reads.
		/// </summary>
		public int buff_count;
		public GuildBuffInfo[] buffs = new GuildBuffInfo[30];

		public GetGuildBuffListAck ()
		{
			this.type = 11849;
			
			// The literal 30 matches the array size above; the bound in ByteToPacket uses the same
			// literal, so all three must change together.
			for (int i = 0; i < 30; ++i) {
				buffs [i] = new GuildBuffInfo ();
			}
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.buff_count = (int)this.Deserialize (ref stream, this.buff_count);
			for (int i = 0; i < 30; ++i) {
				this.buffs [i].Deserialize (ref stream);
			}
			
		}
	}
	
	/// <summary>
	/// Request 11850: names the buff by a short buff_key.
	/// </summary>
	public class SetGuildBuffReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		public short buff_key;

		public SetGuildBuffReq ()
		{
			this.type = 11850;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			this.Serialize (ref stream, this.buff_key);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11851: result, then guild_point, then one nested buff entry read last.
	/// </summary>
	public class SetGuildBuffAck : PacketBase
	{
		public long tmp1;
		public Byte result;
		public int guild_point;
		/// <summary>
		/// Created at declaration, so it exists before ByteToPacket calls Deserialize on it; every
		/// call to ByteToPacket reuses this same instance.
		/// </summary>
		public GuildBuffInfo buff_info = new GuildBuffInfo ();

		public SetGuildBuffAck ()
		{
			this.type = 11851;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (Byte)this.Deserialize (ref stream, this.result);
			this.guild_point = (int)this.Deserialize (ref stream, this.guild_point);
			this.buff_info.Deserialize (ref stream);
			
		}
	}
	
	/// <summary>
	/// Request 11852: same layout as the set-buff request, with its own code.
	/// </summary>
	public class ApplyGuildBuffReq : PacketBase
	{
		public long tmp1;
		public short tmp2;
		public short buff_key;

		public ApplyGuildBuffReq ()
		{
			this.type = 11852;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			this.Serialize (ref stream, this.buff_key);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11853: result, then one nested buff entry.
	/// </summary>
	public class ApplyGuildBuffAck : PacketBase
	{
		public long tmp1;
		public Byte result;
		public GuildBuffInfo buff_info = new GuildBuffInfo ();

		public ApplyGuildBuffAck ()
		{
			this.type = 11853;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.result = (Byte)this.Deserialize (ref stream, this.result);
			this.buff_info.Deserialize (ref stream);
			
		}
	}
	
	/// <summary>
	/// Reply 11854: carries acquire_guild_point after tmp1. From this point codes pair with an odd
	/// request and an even reply, for example 11855 and 11856.
	/// </summary>
	public class GetGuildPointAck : PacketBase
	{
		public long tmp1;
		public int acquire_guild_point;

		public GetGuildPointAck ()
		{
			this.type = 11854;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			this.acquire_guild_point = (int)this.Deserialize (ref stream, this.acquire_guild_point);
			
		}
	}
	
	/// <summary>
	/// Request 11855: tmp1 and tmp2 only.
	/// </summary>
	public class GetGuildRankingReq : PacketBase
	{
		public long tmp1;
		public short tmp2;

		public GetGuildRankingReq ()
		{
			this.type = 11855;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.tmp1);
			this.Serialize (ref stream, this.tmp2);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11856: an int count, fifty GuildRankingInfo slots, then total_guild_count.
	/// </summary>
	public class GetGuildRankingAck : PacketBase
	{
		public long tmp1;
		public int guild_ranking_count;
		public GuildRankingInfo[] guild_rankings = new GuildRankingInfo[50];
		public int total_guild_count;

		public GetGuildRankingAck ()
		{
			this.type = 11856;
			
			for (int i = 0; i < 50; ++i) {
				guild_rankings [i] = new GuildRankingInfo ();
			}
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (long)this.Deserialize (ref stream, this.tmp1);
			// Not used as the loop bound: a count of 12 still reads all fifty slots, and
			// total_guild_count is taken from the bytes after the fiftieth slot.
			this.guild_ranking_count = (int)this.Deserialize (ref stream, this.guild_ranking_count);
			for (int i = 0; i < 50; ++i) {
				this.guild_rankings [i].Deserialize (ref stream);
			}
			this.total_guild_count = (int)this.Deserialize (ref stream, this.total_guild_count);
			
		}
	}
	
	/// <summary>
	/// Reply 11858: ten continent entries, then a done_sending byte.
	/// </summary>
	public class GuildRaidContinentInfoAck : PacketBase
	{
		/// <summary>
		/// Unsigned here, unlike the signed tmp1 in the other packets; the cast below has to stay
		/// ulong to match.
		/// </summary>
		public ulong tmp1;
		public GuildRaidContinentInfo[] guild_raid_continent_infos = new GuildRaidContinentInfo[10];
		public byte done_sending;

		public GuildRaidContinentInfoAck ()
		{
			this.type = 11858;
			for (int i = 0; i < 10; ++i) {
				this.guild_raid_continent_infos [i] = new GuildRaidContinentInfo ();
			}
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.tmp1 = (ulong)this.Deserialize (ref stream, this.tmp1);
			for (int i = 0; i < 10; ++i) {
				this.guild_raid_continent_infos [i].Deserialize (ref stream);
			}
			// Read only after all ten entries; its values are not interpreted in this class.
			this.done_sending = (byte)this.Deserialize (ref stream, this.done_sending);
			
		}
	}
	
	/// <summary>
	/// Reply 11859: has no tmp1; the base call is followed directly by a single continent entry.
	/// </summary>
	public class NotifyGuildRaidContinentInfoAck : PacketBase
	{
		public GuildRaidContinentInfo guild_raid_continent_info = new GuildRaidContinentInfo ();

		public NotifyGuildRaidContinentInfoAck ()
		{
			this.type = 11859;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.guild_raid_continent_info.Deserialize (ref stream);
			
		}
	}
	
	/// <summary>
	/// Reply 11860: account_no takes the leading place instead of tmp1, followed by three ushort
	/// fields and three ints in declared order.
	/// </summary>
	public class GuildRaidInfoAck : PacketBase
	{
		public long account_no;
		public ushort planet_grade;
		public ushort planet_index;
		public ushort boss_key;
		public int boss_hp;
		public int boss_max_hp;
		public int boss_battle_id;

		public GuildRaidInfoAck ()
		{
			this.type = 11860;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.account_no = (long)this.Deserialize (ref stream, this.account_no);
			this.planet_grade = (ushort)this.Deserialize (ref stream, this.planet_grade);
			this.planet_index = (ushort)this.Deserialize (ref stream, this.planet_index);
			this.boss_key = (ushort)this.Deserialize (ref stream, this.boss_key);
			this.boss_hp = (int)this.Deserialize (ref stream, this.boss_hp);
			this.boss_max_hp = (int)this.Deserialize (ref stream, this.boss_max_hp);
			this.boss_battle_id = (int)this.Deserialize (ref stream, this.boss_battle_id);
			
		}
	}
	
	/// <summary>
	/// Request 11861: writes account, gateway, grade and index in that order, with no tmp fields.
	/// </summary>
	public class GetGuildRaidRankInfoReq : PacketBase
	{
		public long account_no;
		public ushort gateway_no;
		public ushort planet_grade;
		public ushort planet_index;

		public GetGuildRaidRankInfoReq ()
		{
			this.type = 11861;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.account_no);
			this.Serialize (ref stream, this.gateway_no);
			this.Serialize (ref stream, this.planet_grade);
			this.Serialize (ref stream, this.planet_index);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11862: eleven scalar fields, then exactly three GuildRaidRankInfo entries with no
	/// count field.
	/// </summary>
	public class GetGuildRaidRankInfoAck : PacketBase
	{
		public long account_no;
		public ushort planet_grade;
		public ushort planet_index;
		public ushort boss_key;
		public int boss_hp;
		public int boss_max_hp;
		public int attend_guild_cnt;
		public int raid_rank;
		public int raid_score;
		public int attend_member_cnt;
		public int total_rank;
		public int damage_increase_rate;
		/// <summary>
		/// The constructor fills all three slots and ByteToPacket reads them with the literal bound
		/// 3.
		/// </summary>
		public GuildRaidRankInfo[] guild_raid_rank_infos = new GuildRaidRankInfo[3];

		public GetGuildRaidRankInfoAck ()
		{
			this.type = 11862;
			for (int i = 0; i < 3; ++i) {
				this.guild_raid_rank_infos [i] = new GuildRaidRankInfo ();
			}
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.account_no = (long)this.Deserialize (ref stream, this.account_no);
			this.planet_grade = (ushort)this.Deserialize (ref stream, this.planet_grade);
			this.planet_index = (ushort)this.Deserialize (ref stream, this.planet_index);
			this.boss_key = (ushort)this.Deserialize (ref stream, this.boss_key);
			this.boss_hp = (int)this.Deserialize (ref stream, this.boss_hp);
			this.boss_max_hp = (int)this.Deserialize (ref stream, this.boss_max_hp);
			this.attend_guild_cnt = (int)this.Deserialize (ref stream, this.attend_guild_cnt);
			this.raid_rank = (int)this.Deserialize (ref stream, this.raid_rank);
			this.raid_score = (int)this.Deserialize (ref stream, this.raid_score);
			this.attend_member_cnt = (int)this.Deserialize (ref stream, this.attend_member_cnt);
			this.total_rank = (int)this.Deserialize (ref stream, this.total_rank);
			this.damage_increase_rate = (int)this.Deserialize (ref stream, this.damage_increase_rate);
			for (int i = 0; i < 3; ++i) {
				this.guild_raid_rank_infos [i].Deserialize (ref stream);
			}
			
		}
	}
	
	/// <summary>
	/// Request 11866: writes account and gateway, then planet index and grade.
	/// </summary>
	public class JoinGuildRaidReq : PacketBase
	{
		public long account_no;
		public ushort gateway_no;
		public ushort planet_index;
		public ushort planet_grade;

		public JoinGuildRaidReq ()
		{
			this.type = 11866;
		}

		public byte[] PacketToByte ()
		{
			ByteStream stream = new ByteStream ();
			this.Serialize (ref stream);
			this.Serialize (ref stream, this.account_no);
			this.Serialize (ref stream, this.gateway_no);
			// Index is written before grade, the reverse of GetGuildRaidRankInfoReq; the byte
			// layout follows the call order, not the order of the field declarations.
			this.Serialize (ref stream, this.planet_index);
			this.Serialize (ref stream, this.planet_grade);
			
			return stream.Data;
		}
	}
	
	/// <summary>
	/// Reply 11867: account_no, then a ushort result.
	/// </summary>
	public class JoinGuildRaidAck : PacketBase
	{
		/// <summary>
		/// The members take C# default values 0 to 3 in declared order; nothing here converts
		/// result to this enum, so a comparison needs a cast such as (EnterResult)result.
		/// </summary>
		public enum EnterResult { NORMAL, ALREADY_PERFECT, COOL_TIME, GUARDIAN }
		public long account_no;
		/// <summary>
		/// Read as a ushort, which is wider than the byte results used in the other replies.
		/// </summary>
		public ushort result;

		public JoinGuildRaidAck ()
		{
			this.type = 11867;
		}

		public void ByteToPacket (byte[] data)
		{
			ByteStream stream = new ByteStream (data);
			this.Deserialize (ref stream);
			this.account_no = (long)this.Deserialize (ref stream, this.account_no);
			this.result = (ushort)this.Deserialize (ref stream, this.result);
			
		}
	}
}
