/*
 * Decodes a cooldown reset reply: the account number, then the embedded ExpeditionInfo reading its
 * own bytes, then the gold total that follows it.
 */
using UnityEngine;

namespace IxlaBex
{
	public class ResetExpeditionCoolTimeAck : PacketBase
	{
		public ulong			account_no;
		public ExpeditionInfo	expedition_info = new ExpeditionInfo();
        public int              _result_gold;
		
		public ResetExpeditionCoolTimeAck()
		{
			type = 0x2F54;	// 12116
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			account_no = (ulong) Deserialize(ref stream, account_no);
			expedition_info.Deserialize(ref stream);
            _result_gold = (int)Deserialize(ref stream, _result_gold);
		}
	}
}
