/*
 * Decodes the extend-slot reply: after the base part it reads the account number, lets the
 * embedded ExpeditionInfo consume its own bytes, then reads the two carat totals.
 */
using UnityEngine;

namespace IxlaBex
{
	public class ExtendExpeditionSlotAck : PacketBase
	{
		public ulong			account_no;
		public ExpeditionInfo	expedition_info = new ExpeditionInfo();
        public int              _result_carat_paid;
        public int              _result_carat_reward;


		public ExtendExpeditionSlotAck()
		{
			type = 0x2F50;	// 12112
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			account_no = (ulong) Deserialize(ref stream, account_no);
			// The nested object reads from the same stream, so the carat fields are taken from the
			// bytes that follow it.
			expedition_info.Deserialize(ref stream);
			_result_carat_paid = (int) Deserialize(ref stream, _result_carat_paid);
            _result_carat_reward = (int)Deserialize(ref stream, _result_carat_reward);
		}
	}
}
