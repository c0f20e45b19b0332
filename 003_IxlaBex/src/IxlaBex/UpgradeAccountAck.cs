using System;

namespace IxlaBex
{
/// <summary>
/// 페이스북 업그레이드 결과 : B->C
/// </summary>
	public class UpgradeAccountAck : PacketBase
	{
		public UInt64 account_no ;
		public Byte result ;

		public UpgradeAccountAck()
		{
			this.type = 10115;
		}

/// <summary>
/// 페이스북 업그레이드 결과 : B->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			// Header first; account_no and result follow in sender order.
			Deserialize(ref stream);
			// A wrong cast type here would throw when unboxing.
			account_no = (UInt64)Deserialize(ref stream, account_no);
			result = (Byte)Deserialize(ref stream, result);
		}

	}
}
