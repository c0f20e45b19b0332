/*
 * Decodes a reset reply into flat fields read in sequence: the account, slot, expedition key,
 * remaining reset seconds and the two carat totals.
 */
using UnityEngine;
using System;

namespace IxlaBex
{
	public class ResetExpeditionAck : PacketBase
	{
		public ulong			account_no;
		public short			slot_no;
		public int				expedition_key;
		public Int64			reset_remain_time_sec;
		public int				result_carat_paid;
		public int				result_carat_reward;
		
		public ResetExpeditionAck()
		{
			type = 0x2F48;	// 12104
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			account_no = (ulong) Deserialize(ref stream, account_no);
			slot_no = (short) Deserialize(ref stream, slot_no);
			expedition_key = (int) Deserialize(ref stream, expedition_key);
			// This is read as a 64-bit value between the key and the carat totals, so changing its
			// type would shift both reads that follow.
			reset_remain_time_sec = (Int64) Deserialize(ref stream, reset_remain_time_sec);
			result_carat_paid = (int)Deserialize(ref stream, result_carat_paid);
			result_carat_reward = (int)Deserialize(ref stream, result_carat_reward);
		}
	}
}
