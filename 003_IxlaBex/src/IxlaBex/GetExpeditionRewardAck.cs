/*
 * Decodes the reward reply: the account number, then the embedded ExpeditionInfo, then the reward
 * type and reward value arrays.
 */
using UnityEngine;

namespace IxlaBex
{
	public class GetExpeditionRewardAck : PacketBase
	{
		public ulong			account_no;
		public ExpeditionInfo	expedition_info = new ExpeditionInfo();
		public int[]			reward_type = new int[3];
		public int[]			reward_value = new int[3];
		
		public GetExpeditionRewardAck()
		{
			type = 0x2F4E;	// 12110
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			account_no = (ulong) Deserialize(ref stream, account_no);
			expedition_info.Deserialize(ref stream);
			// Both arrays go in with length three and are replaced by whatever the base
			// Deserialize returns for them.
			reward_type = (int[])Deserialize(ref stream, reward_type);
			reward_value = (int[])Deserialize(ref stream, reward_value);
		}
	}
}
