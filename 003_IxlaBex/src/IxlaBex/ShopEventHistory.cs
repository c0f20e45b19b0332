/*
 * Holds a product, event, season and buy-count record for a shop event, filled from a byte stream
 * by Deserialize or copied field by field from another record by DataCopy.
 */
using UnityEngine;

namespace IxlaBex
{
public class ShopEventHistory : SerializedObject
{ 

	public uint product_no;
	public ulong event_no;
	public uint season_no;
	public uint season_buy_cnt;
	

	public void DataCopy(ShopEventHistory original)
	{
		this.product_no = original.product_no;
		this.event_no = original.event_no;
		this.season_no = original.season_no;
		this.season_buy_cnt = original.season_buy_cnt;
	}

	
	public void Deserialize(ref ByteStream stream)
	{
		// The read order is product, event, season, buy count, which differs from the order
		// ShopEventInfo uses.
		product_no = (uint)Deserialize(ref stream, product_no);
		event_no = (ulong)Deserialize(ref stream, event_no);
		season_no = (uint)Deserialize(ref stream, season_no);
		season_buy_cnt = (uint)Deserialize(ref stream, season_buy_cnt);
	}
}
}
