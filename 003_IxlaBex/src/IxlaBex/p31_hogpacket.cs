/*
 * Defines wire messages for hero promotion and combining, transcendence, the item inventory, item
 * trading, the gateway lookup, the account check and shop actions. Each message is a PacketBase
 * subclass that sets its numeric type in its constructor. Request classes (suffix Req) are filled
 * by the caller and turned into bytes by PacketToByte. Reply classes (suffix Ack) are built with
 * defaults and filled from a received buffer by ByteToPacket. Both directions first make the
 * argument-less base Serialize or Deserialize call, then handle fields one at a time in a fixed
 * order that must match the peer exactly. Where a Req and an Ack share a name, the Ack's type is
 * one above, e.g. 10363 and 10364.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// Reply to a random hero promotion. It has no PacketToByte, so it is only ever filled from
	/// received bytes.
	/// </summary>
	public class RandomPromotionHeroAck : PacketBase
	{
		/// <summary>
		/// The sole member gets value 0 under C# enum numbering, so compare the byte result against
		/// (byte)RANDOM_PROMOTION_RESULT_SUCCESS.
		/// </summary>
		public enum randomPromotionResult { RANDOM_PROMOTION_RESULT_SUCCESS }
		public ulong account_no;
		public byte result;
		public ulong hero_no;
		public ulong new_hero_no;
		public ushort new_hero_key;
		public byte reuslt_material_no;
		public int result_material_value;

		public RandomPromotionHeroAck ()
		{
			type = 10362;
		}

		/// <summary>
		/// Reads the base portion, then account_no, result, hero_no, new_hero_no, new_hero_key,
		/// reuslt_material_no and result_material_value. Each call passes the field's current value
		/// and casts the returned object back to the field's type. Because the stream is shared by
		/// ref, moving one read shifts every read after it.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			// Handles the PacketBase portion before any field. Every request's PacketToByte makes
			// the matching Serialize call first.
			Deserialize( ref INs );
			account_no = (ulong)Deserialize( ref INs, account_no );
			result = (byte)Deserialize( ref INs, result );
			hero_no = (ulong)Deserialize( ref INs, hero_no );
			new_hero_no = (ulong)Deserialize( ref INs, new_hero_no );
			new_hero_key = (ushort)Deserialize( ref INs, new_hero_key );
			reuslt_material_no = (byte)Deserialize( ref INs, reuslt_material_no );
			result_material_value = (int)Deserialize( ref INs, result_material_value );
		}
	}

	/// <summary>
	/// Request naming two heroes by number. The caller sets the fields, then calls PacketToByte.
	/// </summary>
	public class SetCombineHeroReq : PacketBase
	{
		public ulong account_no;
		public uint gateway_no;
		public ulong hero_no1;
		public ulong hero_no2;

		public SetCombineHeroReq()
		{
			type = 10363;
		}

		/// <summary>
		/// Writes the base portion, then account_no, gateway_no, hero_no1 and hero_no2, and returns
		/// the stream's Data. The fields are read at call time, so set them all before calling.
		/// </summary>
		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, account_no );
			Serialize( ref OUTs, gateway_no );
			Serialize( ref OUTs, hero_no1 );
			Serialize( ref OUTs, hero_no2 );
		
			return OUTs.Data;		
		}
	}

	public class SetCombineHeroAck : PacketBase
	{
		/// <summary>
		/// The only member, value 0, is the success code for the byte result.
		/// </summary>
		public enum setCombineResult { SET_COMBINE_RESULT_SUCCESS }
		public ulong account_no;
		public byte result;
		public ulong hero_no1;
		public ulong hero_no2;
		public ushort select_hero_key1;
		public ushort select_hero_key2;
		public ushort select_hero_key3;
		public ushort select_hero_key4;

		public SetCombineHeroAck()
		{
			type = 10364;
		}

		/// <summary>
		/// After the two hero numbers, the reply carries four ushort keys, read into
		/// select_hero_key1 through select_hero_key4 in that order.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			account_no = (ulong)Deserialize( ref INs, account_no );
			result = (byte)Deserialize( ref INs, result );
			hero_no1 = (ulong)Deserialize( ref INs, hero_no1 );
			hero_no2 = (ulong)Deserialize( ref INs, hero_no2 );
			select_hero_key1 = (ushort)Deserialize( ref INs, select_hero_key1 );
			select_hero_key2 = (ushort)Deserialize( ref INs, select_hero_key2 );
			select_hero_key3 = (ushort)Deserialize( ref INs, select_hero_key3 );
			select_hero_key4 = (ushort)Deserialize( ref INs, select_hero_key4 );
		}
	}

	/// <summary>
	/// Request naming the hero to transcend and a material given as a byte number and an int value.
	/// </summary>
	public class TranscendItemHeroReq : PacketBase
	{
		public ulong account_no;
		public uint gateway_no;
		public ulong transcend_hero_no;
		public byte material_no;
		public int material_value;

		public TranscendItemHeroReq()
		{
			type = 10365;
		}

		/// <summary>
		/// The order after gateway_no is transcend_hero_no, material_no, material_value. Each goes
		/// out as its declared type.
		/// </summary>
		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, account_no );
			Serialize( ref OUTs, gateway_no );
			Serialize( ref OUTs, transcend_hero_no );
			Serialize( ref OUTs, material_no );
			Serialize( ref OUTs, material_value );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Reply to a transcend request, echoing the hero and material and returning the transcendence
	/// outcome and the hero's exp.
	/// </summary>
	public class TranscendItemHeroAck : PacketBase
	{
		/// <summary>
		/// Declared as a byte constant rather than an enum, so it compares with result without a
		/// cast.
		/// </summary>
		public const byte TRANSCEND_RESULT_SUCCESS = 0;
		public ulong account_no;
		public byte result;
		public ulong hero_no;
		public byte material_no;
		public int material_value;
		public int result_material;
		public byte result_transcendence;
		public uint currnet_hero_exp;

		public TranscendItemHeroAck()
		{
			type = 10366;
		}

		/// <summary>
		/// Order after result: hero_no, material_no, material_value, result_transcendence,
		/// currnet_hero_exp.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			account_no = (ulong)Deserialize( ref INs, account_no );
			result = (byte)Deserialize( ref INs, result );
			hero_no = (ulong)Deserialize( ref INs, hero_no );
			material_no = (byte)Deserialize( ref INs, material_no );
			material_value = (int)Deserialize( ref INs, material_value );
			result_transcendence = (byte)Deserialize( ref INs, result_transcendence );
			currnet_hero_exp = (uint)Deserialize( ref INs, currnet_hero_exp );
		}
	}

	/// <summary>
	/// Item-list request. Its payload after the base part is only tmp1 and tmp2.
	/// </summary>
	public class GetItemListReq : PacketBase
	{
		public ulong tmp1;
		public uint tmp2;

		public GetItemListReq()
		{
			type = 11201;//请求物品列表
		}

		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, tmp1 );
			Serialize( ref OUTs, tmp2 );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Item-list reply with a fixed array of item records followed by a count.
	/// </summary>
	public class GetItemListAck : PacketBase
	{
		public ulong tmp1;
		/// <summary>
		/// Fixed capacity of 50. The constructor fills every slot, so ByteToPacket can call
		/// Deserialize on each element directly.
		/// </summary>
		public ItemInfo[] item_info = new ItemInfo[50];
		public byte item_count;

		public GetItemListAck()
		{
			type = 11202;//应答物品列表
		
			// Creates all 50 ItemInfo objects up front. ByteToPacket refills these same objects,
			// so a second call overwrites earlier contents instead of allocating.
			for( int i = 0; i < 50; i++ ) {
				item_info[i] = new ItemInfo();
			}

		}

		/// <summary>
		/// Reads tmp1, then all 50 ItemInfo records, then item_count. The count arrives after the
		/// array, so it cannot bound the loop. With item_count 3, the loop still reads 50 records
		/// before it reaches the count.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (ulong)Deserialize( ref INs, tmp1 );
			for (int g = 0; g < 50; g++)
				item_info[g].Deserialize( ref INs );
			item_count = (byte)Deserialize( ref INs, item_count );
		}
	}

	/// <summary>
	/// Notice that an item was added: its id, key, creation reason, position, exchange timer, state
	/// and unequip count.
	/// </summary>
	public class AddItemAck : PacketBase
	{
		/// <summary>
		/// Values 0 through 16 all fit the byte reason field; cast reason to this enum to read it.
		/// EMPTY aliases CREATE_ITEM_UNKNOWN, both 0, so ToString on 0 may yield either name.
		/// </summary>
		public enum CreateItemReason
		{
			CREATE_ITEM_UNKNOWN = 0,
			CREATE_ITEM_ADMIN = 1,
			CREATE_ITEM_DEFAULT = 2,
			CREATE_ITEM_REWARD_TUTORIAL = 3,			
			CREATE_ITEM_REWARD_WORLD_RAID = 4,
			CREATE_ITEM_REWARD_MISSION = 5,
			CREATE_ITEM_PURCHASE_HONOR = 6,
			CREATE_ITEM_PURCHASE_GOLD = 7,
			CREATE_ITEM_PURCHASE_CARAT = 8,
			CREATE_ITEM_OPEN_PRESENT = 9,
			CREATE_ITEM_COMBINE = 10,
			CREATE_ITEM_PIECE_COMBINE = 11,
			CREATE_ITEM_PIECE = 12,
			CREATE_ITEM_REWARD_DUNGEON = 13,
			CREATE_ITEM_TRADE = 14,
			CREATE_ITEM_UNEQUIP = 15,
			CREATE_ITEM_PROMOTION = 16,
			EMPTY = CREATE_ITEM_UNKNOWN,
		};

		public ulong tmp1;
		public ulong id;
		public uint key;
		public byte reason;
		public byte position;
		public int exchange_sec;
		public ushort state;
		public ushort unequipcnt;

		public AddItemAck()
		{
			type = 11203;//추가물품소식
		}

		/// <summary>
		/// Wire order: tmp1, id, key (uint), reason and position (bytes), exchange_sec (int), then
		/// state and unequipcnt (ushorts).
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (ulong)Deserialize( ref INs, tmp1 );
			id = (ulong)Deserialize( ref INs, id );
			key = (uint)Deserialize( ref INs, key );
			reason = (byte)Deserialize( ref INs, reason );
			position = (byte)Deserialize( ref INs, position );
			exchange_sec = (int)Deserialize( ref INs, exchange_sec );
			state = (ushort)Deserialize( ref INs, state );
			unequipcnt = (ushort)Deserialize( ref INs, unequipcnt );
		}
	}

	/// <summary>
	/// Removal notice carrying only tmp1 and the removed item's id.
	/// </summary>
	public class DeleteItemAck : PacketBase
	{
		public ulong tmp1;
		public ulong id;

		public DeleteItemAck()
		{
			type = 11204;
		}

		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (ulong)Deserialize( ref INs, tmp1 );
			id = (ulong)Deserialize( ref INs, id );
		}
	}

	/// <summary>
	/// Asks to equip the item item_id onto the hero hero_id.
	/// </summary>
	public class EquipItemReq : PacketBase
	{
		public ulong tmp1;
		public uint tmp2;
		public ulong item_id;
		public ulong hero_id;

		public EquipItemReq()
		{
			type = 11205;//물품장비요청
		}

		/// <summary>
		/// Writes tmp1, tmp2, item_id, then hero_id. Both ids are ulong, so swapping them still
		/// compiles but sends them reversed.
		/// </summary>
		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, tmp1 );
			Serialize( ref OUTs, tmp2 );
			Serialize( ref OUTs, item_id );
			Serialize( ref OUTs, hero_id );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Equip result echoing both ids plus two byte values, pos and item_tap.
	/// </summary>
	public class EquipItemAck : PacketBase
	{
		public ulong tmp1;
		public ulong item_id;
		public ulong hero_id;
		public byte pos;
		public byte item_tap;

		public EquipItemAck()
		{
			type = 11206;//물품장비응답
		}

		/// <summary>
		/// Order: tmp1, item_id, hero_id, pos, item_tap.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (ulong)Deserialize( ref INs, tmp1 );
			item_id = (ulong)Deserialize( ref INs, item_id );
			hero_id = (ulong)Deserialize( ref INs, hero_id );
			pos = (byte)Deserialize( ref INs, pos );
			item_tap = (byte)Deserialize( ref INs, item_tap );
		}
	}

	/// <summary>
	/// Asks to sell one item, identified by item_id.
	/// </summary>
	public class SellItemReq : PacketBase
	{
		public ulong tmp1;
		public uint tmp2;
		public ulong item_id;

		public SellItemReq()
		{
			type = 11207;
		}

		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, tmp1 );
			Serialize( ref OUTs, tmp2 );
			Serialize( ref OUTs, item_id );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Sell result. The enum's only member, SUCCESS, equals 0.
	/// </summary>
	public class SellItemAck : PacketBase
	{
		public enum sellItemResult { SUCCESS }
		public ulong tmp1;
		public byte result;
		public ulong item_id;
		public uint result_money;

		public SellItemAck()
		{
			type = 11208;
		}

		/// <summary>
		/// Reads result before item_id, then result_money as a uint.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (ulong)Deserialize( ref INs, tmp1 );
			result = (byte)Deserialize( ref INs, result );
			item_id = (ulong)Deserialize( ref INs, item_id );
			result_money = (uint)Deserialize( ref INs, result_money );
		}
	}

	/// <summary>
	/// Combine request carrying six item ids and a gold amount.
	/// </summary>
	public class CombineItemReq : PacketBase
	{
		public ulong tmp1;
		public uint tmp2;
		/// <summary>
		/// Allocated at length 6 and passed to Serialize as a whole. Assigning a different array
		/// changes what Serialize receives.
		/// </summary>
		public ulong[] items = new ulong[6];
		public int gold;

		public CombineItemReq()
		{
			type = 11209;
		}

		/// <summary>
		/// Order: tmp1, tmp2, the items array, then gold as an int.
		/// </summary>
		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, tmp1 );
			Serialize( ref OUTs, tmp2 );
			Serialize( ref OUTs, items );
			Serialize( ref OUTs, gold );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Combine result with the new item's id and key and the updated gold.
	/// </summary>
	public class CombineItemAck : PacketBase
	{
		public enum combineResult { COMBINE_RESULT_SUCCESS }
		public ulong tmp1;
		public byte result;
		public uint result_gold;
		public ulong new_item_id;
		public uint new_item_key;
		public ulong[] items = new ulong[6];

		public CombineItemAck()
		{
			type = 11210;
		}

		/// <summary>
		/// Wire order differs from declaration order. items comes right after result, before
		/// result_gold, new_item_id and new_item_key. The array Deserialize returns is assigned
		/// back to items.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (ulong)Deserialize( ref INs, tmp1 );
			result = (byte)Deserialize( ref INs, result );
			items = (ulong[])Deserialize( ref INs, items );
			result_gold = (uint)Deserialize( ref INs, result_gold );
			new_item_id = (ulong)Deserialize( ref INs, new_item_id );
			new_item_key = (uint)Deserialize( ref INs, new_item_key );
		}
	}

	/// <summary>
	/// Notice of item piece counts.
	/// </summary>
	public class NotifyItemPieceInfoAck : PacketBase
	{
		public ulong tmp1;
		/// <summary>
		/// Two counters. The read loop is bound to this array's Length, so its size sets how many
		/// uint values are read.
		/// </summary>
		public uint[] item_piece_count = new uint[2];

		public NotifyItemPieceInfoAck()
		{
			type = 11211;
		}

		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (ulong)Deserialize( ref INs, tmp1 );
			
			// Reads each counter in place by index, so the array allocated here is kept rather
			// than replaced.
			for( int i = 0; i < item_piece_count.Length; i++ ) {
				item_piece_count[i] = (uint)Deserialize (ref INs, item_piece_count[i]);	 
			}
		}
	}

	/// <summary>
	/// Asks to combine pieces of one piece type, sent as an int.
	/// </summary>
	public class RequestCombineItemPieceReq : PacketBase
	{
		public ulong tmp1;
		public uint tmp2;
		public int item_piece_type;

		public RequestCombineItemPieceReq()
		{
			type = 11212;
		}

		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, tmp1 );
			Serialize( ref OUTs, tmp2 );
			Serialize( ref OUTs, item_piece_type );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Reply to RequestCombineItemPieceReq despite the different name; 11213 is one above 11212.
	/// </summary>
	public class ResponseCombineItemPieceAck : PacketBase
	{
		public enum responseCombineResult { RESPONSE_COMBINE_RESULT_SUCCESS }
		public ulong tmp1;
		public byte result;
		public int item_piece_type;
		public uint result_piece_count;

		public ResponseCombineItemPieceAck()
		{
			type = 11213;
		}

		/// <summary>
		/// Order: tmp1, result, item_piece_type, result_piece_count.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (ulong)Deserialize( ref INs, tmp1 );
			result = (byte)Deserialize( ref INs, result );
			item_piece_type = (int)Deserialize( ref INs, item_piece_type );
			result_piece_count = (uint)Deserialize( ref INs, result_piece_count );
		}
	}

	/// <summary>
	/// Slot-swap request naming only the hero.
	/// </summary>
	public class SwapItemSlotReq : PacketBase
	{
		public ulong tmp1;
		public uint tmp2;
		public ulong hero_no;

		public SwapItemSlotReq()
		{
			type = 11214;//交換아이템슬롯요청
		}

		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, tmp1 );
			Serialize( ref OUTs, tmp2 );
			Serialize( ref OUTs, hero_no );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Slot-swap result: the hero, a byte item_tap, and two short arrays.
	/// </summary>
	public class SwapItemSlotAck : PacketBase
	{
		public ulong tmp1;
		public ulong hero_no;
		public byte item_tap;
		/// <summary>
		/// Three entries each for items and unequipcnt. Both arrays are reassigned from what
		/// Deserialize returns.
		/// </summary>
		public short[] items = new short[3];
		public short[] unequipcnt = new short[3];

		public SwapItemSlotAck()
		{
			type = 11215;//交換아이템슬롯확인
		}

		/// <summary>
		/// items is read in full before unequipcnt.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (ulong)Deserialize( ref INs, tmp1 );
			hero_no = (ulong)Deserialize( ref INs, hero_no );
			item_tap = (byte)Deserialize( ref INs, item_tap );
			items = (short[])Deserialize( ref INs, items );
			unequipcnt = (short[])Deserialize( ref INs, unequipcnt );
		}
	}

	/// <summary>
	/// Trade-list request. It sits in the 103xx type range with the hero messages, not the 112xx
	/// item range.
	/// </summary>
	public class RegisterItemListReq : PacketBase
	{
		public ulong tmp1;
		public uint tmp2;
		/// <summary>
		/// The last trade number, sent after tmp1 and tmp2.
		/// </summary>
		public ulong last_trade_no;

		public RegisterItemListReq()
		{
			type = 10337;//거래물품요청
		}

		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, tmp1 );
			Serialize( ref OUTs, tmp2 );
			Serialize( ref OUTs, last_trade_no );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Trade-list reply with a fixed array of trade records followed by a count.
	/// </summary>
	public class RegisterItemListAck : PacketBase
	{
		/// <summary>
		/// Equals the 11 used for trade_data and the read loop. Both use the literal, so changing
		/// this constant alone changes neither.
		/// </summary>
		public const int RESULT_MAX_COUNT = 11;
		public ulong tmp1;
		public ItemExchangeInfo[] trade_data = new ItemExchangeInfo [11];
		public byte trade_count;

		public RegisterItemListAck()
		{
			type = 10338;//거래물품응답
		}

		/// <summary>
		/// Reads tmp1, then 11 ItemExchangeInfo records, then trade_count. The count follows the
		/// array, so all 11 records are always read.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (ulong)Deserialize( ref INs, tmp1 );
		
			// Unlike GetItemListAck, each slot gets a new object on every call. References held
			// from an earlier call keep the old data.
			for (int j = 0; j < 11; j++) {
				trade_data[j] = new ItemExchangeInfo();
				trade_data[j].Deserialize( ref INs );
			}
			trade_count = (byte)Deserialize( ref INs, trade_count );
		}
	}

	/// <summary>
	/// Asks to list an item for trade with a price and a name.
	/// </summary>
	public class RegisterSellItemReq : PacketBase
	{
		public ulong tmp1;
		public uint tmp2;
		public ulong item_no;
		public uint gold;
		/// <summary>
		/// Fixed-length character array allocated here. Fill it in place to keep the length
		/// Serialize receives.
		/// </summary>
		public char[] name = new char[13];

		public RegisterSellItemReq()
		{
			type = 10339;//거래물품등록요청
		}

		/// <summary>
		/// name is written before gold even though gold is declared first. The wire order is
		/// item_no, name, gold.
		/// </summary>
		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, tmp1 );
			Serialize( ref OUTs, tmp2 );
			Serialize( ref OUTs, item_no );
			Serialize( ref OUTs, name );
			Serialize( ref OUTs, gold );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Listing result, with result as an int rather than a byte.
	/// </summary>
	public class RegisterSellItemAck : PacketBase
	{
		/// <summary>
		/// OK is 0 and ERROR_NOT_EXISTS_TRADE_NO is 1, by declaration order.
		/// </summary>
		public enum registerSellItemResult { REGISTER_SELL_ITEM_RESULT_OK, REGISTER_SELL_ITEM_RESULT_ERROR_NOT_EXISTS_TRADE_NO }
		public ulong tmp1;
		public int result;
		public ulong item_no;
		public byte position;
		public uint remain_sec;

		public RegisterSellItemAck()
		{
			type = 10340;//거래물품등록응답
		}

		/// <summary>
		/// Order: tmp1, result, item_no, position, remain_sec.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (ulong)Deserialize( ref INs, tmp1 );
			result = (int)Deserialize( ref INs, result );
			item_no = (ulong)Deserialize( ref INs, item_no );
			position = (byte)Deserialize( ref INs, position );
			remain_sec = (uint)Deserialize( ref INs, remain_sec );
		}
	}

	/// <summary>
	/// Asks to withdraw a listed item by item_no.
	/// </summary>
	public class RegisterCancelItemReq : PacketBase
	{
		public ulong tmp1;
		public uint tmp2;
		public ulong item_no;

		public RegisterCancelItemReq()
		{
			type = 10341;
		}

		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, tmp1 );
			Serialize( ref OUTs, tmp2 );
			Serialize( ref OUTs, item_no );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Withdrawal result. Its only enum member, REGISTER_CANCEL_ITEM_RESULT_OK, equals 0.
	/// </summary>
	public class RegisterCancelItemAck : PacketBase
	{
		public enum registerCancelItemResult { REGISTER_CANCEL_ITEM_RESULT_OK }
		public ulong tmp1;
		public int result;
		public ulong item_no;
		public byte position;

		public RegisterCancelItemAck()
		{
			type = 10342;
		}

		/// <summary>
		/// Order: tmp1, result (int), item_no, position (byte).
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (ulong)Deserialize( ref INs, tmp1 );
			result = (int)Deserialize( ref INs, result );
			item_no = (ulong)Deserialize( ref INs, item_no );
			position = (byte)Deserialize( ref INs, position );
		}
	}

	/// <summary>
	/// Accepts the trade identified by trade_no.
	/// </summary>
	public class AcceptBuyItemReq : PacketBase
	{
		public ulong tmp1;
		public uint tmp2;
		public ulong trade_no;

		public AcceptBuyItemReq()
		{
			type = 10343;
		}

		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, tmp1 );
			Serialize( ref OUTs, tmp2 );
			Serialize( ref OUTs, trade_no );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Acceptance result with the resulting gold.
	/// </summary>
	public class AcceptBuyItemAck : PacketBase
	{
		public enum acceptBuyItemResult { ACCEPT_BUY_ITEM_RESULT_SUCCESS }
		public ulong tmp1;
		public int result;
		public ulong trade_no;
		public uint result_gold;

		public AcceptBuyItemAck()
		{
			type = 10344;
		}

		/// <summary>
		/// Order: tmp1, result, trade_no, result_gold.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (ulong)Deserialize( ref INs, tmp1 );
			result = (int)Deserialize( ref INs, result );
			trade_no = (ulong)Deserialize( ref INs, trade_no );
			result_gold = (uint)Deserialize( ref INs, result_gold );
		}
	}

	/// <summary>
	/// Rejects the trade identified by trade_no.
	/// </summary>
	public class RejectBuyItemReq : PacketBase
	{
		public ulong tmp1;
		public uint tmp2;
		public ulong trade_no;

		public RejectBuyItemReq()
		{
			type = 10345;
		}

		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, tmp1 );
			Serialize( ref OUTs, tmp2 );
			Serialize( ref OUTs, trade_no );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Rejection result with the echoed trade_no.
	/// </summary>
	public class RejectBuyItemAck : PacketBase
	{
		public enum rejectBuyItemResult { REJECT_BUY_ITEM_RESULT_SUCCESS }
		public ulong tmp1;
		public int result;
		public ulong trade_no;

		public RejectBuyItemAck()
		{
			type = 10346;
		}

		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (ulong)Deserialize( ref INs, tmp1 );
			result = (int)Deserialize( ref INs, result );
			trade_no = (ulong)Deserialize( ref INs, trade_no );
		}
	}
	/// <summary>
	/// Asks to take off the item in slot pos from hero hero_no.
	/// </summary>
	public class UnEquipItemReq : PacketBase
	{
		public ulong account_no;
		/// <summary>
		/// Declared int, unlike the uint gateway_no in the other requests. It is handed to
		/// Serialize as an int.
		/// </summary>
		public int gateway_no;
		public ulong hero_no;
		public byte pos;

		public UnEquipItemReq()
		{
			type = 11216;
		}

		/// <summary>
		/// Order: account_no, gateway_no, hero_no, then the byte pos.
		/// </summary>
		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, account_no );
			Serialize( ref OUTs, gateway_no );
			Serialize( ref OUTs, hero_no );
			Serialize( ref OUTs, pos );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Unequip reply. It has no result field; the outcome is carried by result_gold and the echoed
	/// pos.
	/// </summary>
	public class UnEquipItemAck : PacketBase
	{
		public ulong account_no;
		public ulong hero_no;
		public int result_gold;
		public byte pos;

		public UnEquipItemAck()
		{
			type = 11217;
		}

		/// <summary>
		/// result_gold is read as a signed int here, while other replies use uint for gold.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			account_no = (ulong)Deserialize( ref INs, account_no );
			hero_no = (ulong)Deserialize( ref INs, hero_no );
			result_gold = (int)Deserialize( ref INs, result_gold );
			pos = (byte)Deserialize( ref INs, pos );
		}
	}
	/// <summary>
	/// Same field types and order as CombineItemReq, but with account_no and gateway_no in place of
	/// tmp1 and tmp2.
	/// </summary>
	public class PromotionItemReq : PacketBase
	{
		public ulong account_no;
		public uint gateway_no;
		public ulong[] items = new ulong[6];
		public int gold;

		public PromotionItemReq()
		{
			type = 11218;
		}

		/// <summary>
		/// Order: account_no, gateway_no, six-item array, gold.
		/// </summary>
		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, account_no );
			Serialize( ref OUTs, gateway_no );
			Serialize( ref OUTs, items );
			Serialize( ref OUTs, gold );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Promotion result, laid out like CombineItemAck.
	/// </summary>
	public class PromotionItemAck : PacketBase
	{
		public ulong account_no;
		public byte result;
		public uint result_gold;
		public ulong new_item_id;
		public uint new_item_key;
		public ulong[] items = new ulong[6];

		public PromotionItemAck()
		{
			type = 11219;
		}

		/// <summary>
		/// items follows result and precedes result_gold, new_item_id and new_item_key. The read
		/// order differs from declaration order.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			account_no = (ulong)Deserialize( ref INs, account_no );
			result = (byte)Deserialize( ref INs, result );
			items = (ulong[])Deserialize( ref INs, items );
			result_gold = (uint)Deserialize( ref INs, result_gold );
			new_item_id = (ulong)Deserialize( ref INs, new_item_id );
			new_item_key = (uint)Deserialize( ref INs, new_item_key );
		}
	}

	/// <summary>
	/// Random-promotion request with the same layout as PromotionItemReq, under type 11220.
	/// </summary>
	public class RandomPromotionItemReq : PacketBase
	{
		public ulong account_no;
		public uint gateway_no;
		public ulong[] items = new ulong[6];
		public int gold;

		public RandomPromotionItemReq()
		{
			type = 11220;
		}

		/// <summary>
		/// Order: account_no, gateway_no, six-item array, gold.
		/// </summary>
		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, account_no );
			Serialize( ref OUTs, gateway_no );
			Serialize( ref OUTs, items );
			Serialize( ref OUTs, gold );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Random-promotion result with the same layout as PromotionItemAck.
	/// </summary>
	public class RandomPromotionItemAck : PacketBase
	{
		public ulong account_no;
		public byte result;
		public uint result_gold;
		public ulong new_item_id;
		public uint new_item_key;
		public ulong[] items = new ulong[6];

		public RandomPromotionItemAck()
		{
			type = 11221;
		}

		/// <summary>
		/// As in PromotionItemAck, items is read right after result.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			account_no = (ulong)Deserialize( ref INs, account_no );
			result = (byte)Deserialize( ref INs, result );
			items = (ulong[])Deserialize( ref INs, items );
			result_gold = (uint)Deserialize( ref INs, result_gold );
			new_item_id = (ulong)Deserialize( ref INs, new_item_id );
			new_item_key = (uint)Deserialize( ref INs, new_item_key );
		}
	}

	/// <summary>
	/// Asks to turn six items into pieces.
	/// </summary>
	public class ChangeItemPieceReq : PacketBase
	{
		public ulong account_no;
		public uint gateway_no;
		public ulong[] items = new ulong[6];
		/// <summary>
		/// Declared uint here, where the other six-item requests use int. Serialize receives a
		/// uint.
		/// </summary>
		public uint gold;

		public ChangeItemPieceReq()
		{
			type = 11222;
		}

		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, account_no );
			Serialize( ref OUTs, gateway_no );
			Serialize( ref OUTs, items );
			Serialize( ref OUTs, gold );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Piece-exchange result with the piece type, new piece count and gold.
	/// </summary>
	public class ChangeItemPieceAck : PacketBase
	{
		public ulong account_no;
		public byte result;
		public int item_piece_type;
		public uint result_item_piece_count;
		public uint result_gold;
		public ulong[] items = new ulong[6];

		public ChangeItemPieceAck()
		{
			type = 11223;
		}

		/// <summary>
		/// Order: account_no, result, items, item_piece_type, result_item_piece_count, result_gold.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			account_no = (ulong)Deserialize( ref INs, account_no );
			result = (byte)Deserialize( ref INs, result );
			items = (ulong[])Deserialize( ref INs, items );
			item_piece_type = (int)Deserialize( ref INs, item_piece_type );
			result_item_piece_count = (uint)Deserialize( ref INs, result_item_piece_count );
			result_gold = (uint)Deserialize( ref INs, result_gold );
		}
	}

	/// <summary>
	/// Gateway lookup request, type 19003.
	/// </summary>
	public class GetGatewayInfoReq : PacketBase
	{
		/// <summary>
		/// Both publisher numbers are signed long, while account numbers elsewhere are ulong.
		/// </summary>
		public long publisher_no;
		public long publisher_no2;
		public byte new_gateway;

		public GetGatewayInfoReq()
		{
			type = 19003;//게이트웨이정보요청
		}

		/// <summary>
		/// Order: publisher_no, publisher_no2, then the byte new_gateway.
		/// </summary>
		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, publisher_no );
			Serialize( ref OUTs, publisher_no2 );
			Serialize( ref OUTs, new_gateway );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Gateway lookup reply: a numeric ip, a host name character array and a port.
	/// </summary>
	public class GetGatewayInfoAck : PacketBase
	{
		public uint ip;
		/// <summary>
		/// 66-character array. Deserialize's return value replaces it, so its length after a read
		/// comes from that call.
		/// </summary>
		public char[] dns = new char[66];
		public ushort port;

		public GetGatewayInfoAck()
		{
			type = 19004;//게이트웨이정보응답
		}

		/// <summary>
		/// Order: ip, dns, port.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			ip = (uint)Deserialize( ref INs, ip );
			dns = (char[])Deserialize( ref INs, dns );
			port = (ushort)Deserialize( ref INs, port );
		}
	}

	/// <summary>
	/// Reply carrying one ushort, order. No request class in this group shares its type 19005.
	/// </summary>
	public class WaitInfoAck : PacketBase
	{
		public ushort order;

		public WaitInfoAck()
		{
			type = 19005;
		}

		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			order = (ushort)Deserialize( ref INs, order );
		}
	}

	/// <summary>
	/// Account check request holding three id strings, two encoded forms, a load balancer number, a
	/// session id, a device-change flag and a language string.
	/// </summary>
	public class CheckAccountReq : PacketBase
	{
		public byte publisher_type;
		/// <summary>
		/// Each character array is allocated at its own fixed length (37, 49 or 33). Fill them in
		/// place so Serialize receives those lengths.
		/// </summary>
		public char[] id1 = new char[37];
		public char[] id1_encode = new char[49];
		public char[] id2 = new char[37];
		public char[] id2_encode = new char[49];
		public char[] id3 = new char[49];
		public ushort loadbalancer_no;
		public uint session_id;
		public byte change_device;
		public char[] system_language = new char[33];

		public CheckAccountReq()
		{
			type = 19006;
		}

		/// <summary>
		/// Order: publisher_type, id1, id1_encode, id2, id2_encode, id3, loadbalancer_no,
		/// session_id, change_device, system_language.
		/// </summary>
		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, publisher_type );
			Serialize( ref OUTs, id1 );
			Serialize( ref OUTs, id1_encode );
			Serialize( ref OUTs, id2 );
			Serialize( ref OUTs, id2_encode );
			Serialize( ref OUTs, id3 );
			Serialize( ref OUTs, loadbalancer_no );
			Serialize( ref OUTs, session_id );
			Serialize( ref OUTs, change_device );
			Serialize( ref OUTs, system_language );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Account check reply.
	/// </summary>
	public class CheckAccountAck : PacketBase
	{
		public byte result;
		public uint certified_key;
		public long publisher_no;
		public uint session_id;
		public ulong account_no;

		public CheckAccountAck()
		{
			type = 19007;//계정검색
		}

		/// <summary>
		/// Order: result, certified_key, publisher_no (signed long), session_id, account_no.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			result = (byte)Deserialize( ref INs, result );
			certified_key = (uint)Deserialize( ref INs, certified_key );
			publisher_no = (long)Deserialize( ref INs, publisher_no );
			session_id = (uint)Deserialize( ref INs, session_id );
			account_no = (ulong)Deserialize( ref INs, account_no );
		}
	}

	/// <summary>
	/// Shop purchase request, type 11401.
	/// </summary>
	public class PurchaseShopItemReq : PacketBase
	{
		/// <summary>
		/// long and short here, while item requests use ulong and uint for their first two fields.
		/// Serialize receives these narrower or signed types.
		/// </summary>
		public long tmp1;
		public short tmp2;
		public ushort product_type;
		public int carat;
		public int honor;
		public byte bonus_hero_count;

		public PurchaseShopItemReq()
		{
			type = 11401;//구매商店물품
		}

		/// <summary>
		/// Order: tmp1, tmp2, product_type, carat, honor, bonus_hero_count.
		/// </summary>
		public byte[] PacketToByte()
		{
			ByteStream OUTs = new ByteStream();
		
			Serialize( ref OUTs );
			Serialize( ref OUTs, tmp1 );
			Serialize( ref OUTs, tmp2 );
			Serialize( ref OUTs, product_type );
			Serialize( ref OUTs, carat );
			Serialize( ref OUTs, honor );
			Serialize( ref OUTs, bonus_hero_count );
		
			return OUTs.Data;		
		}
	}

	/// <summary>
	/// Gold and carat exchange reply, type 11402. Carats are reported as separate purchase and
	/// reward counts.
	/// </summary>
	public class ExchangeGoldCaratAck : PacketBase
	{
		public long tmp1;
		public byte result;
		public uint result_gold;
		public int result_carat_purchase;
		public int result_carat_reward;

		public ExchangeGoldCaratAck()
		{
			type = 11402;
		}

		/// <summary>
		/// Order: tmp1, result, result_gold, result_carat_purchase, result_carat_reward.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (long)Deserialize( ref INs, tmp1 );
			result = (byte)Deserialize( ref INs, result );
			result_gold = (uint)Deserialize( ref INs, result_gold );
			result_carat_purchase = (int)Deserialize( ref INs, result_carat_purchase );
			result_carat_reward = (int)Deserialize( ref INs, result_carat_reward );
		}
	}

	/// <summary>
	/// Energy charge reply, type 11404.
	/// </summary>
	public class ChargeEnergyAck : PacketBase
	{
		public long tmp1;
		public byte result;
		public ushort energy;
		public ushort next_energy_update_second;
		public int carat_purchase;
		public int carat_reward;
		public ushort result_honor;

		public ChargeEnergyAck()
		{
			type = 11404;
		}

		/// <summary>
		/// Order: tmp1, result, energy, next_energy_update_second, carat_purchase, carat_reward,
		/// result_honor.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (long)Deserialize( ref INs, tmp1 );
			result = (byte)Deserialize( ref INs, result );
			energy = (ushort)Deserialize( ref INs, energy );
			next_energy_update_second = (ushort)Deserialize( ref INs, next_energy_update_second );
			carat_purchase = (int)Deserialize( ref INs, carat_purchase );
			carat_reward = (int)Deserialize( ref INs, carat_reward );
			result_honor = (ushort)Deserialize( ref INs, result_honor );
		}
	}

	/// <summary>
	/// Same field types and order as ChargeEnergyAck, with stamina in place of energy, under type
	/// 11405.
	/// </summary>
	public class ChargeStaminaAck : PacketBase
	{
		public long tmp1;
		public byte result;
		public ushort stamina;
		public ushort next_stamina_update_second;
		public int carat_purchase;
		public int carat_reward;
		public ushort result_honor;

		public ChargeStaminaAck()
		{
			type = 11405;
		}

		/// <summary>
		/// Order: tmp1, result, stamina, next_stamina_update_second, carat_purchase, carat_reward,
		/// result_honor.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (long)Deserialize( ref INs, tmp1 );
			result = (byte)Deserialize( ref INs, result );
			stamina = (ushort)Deserialize( ref INs, stamina );
			next_stamina_update_second = (ushort)Deserialize( ref INs, next_stamina_update_second );
			carat_purchase = (int)Deserialize( ref INs, carat_purchase );
			carat_reward = (int)Deserialize( ref INs, carat_reward );
			result_honor = (ushort)Deserialize( ref INs, result_honor );
		}
	}

	/// <summary>
	/// Reply with a uint expire_time and the two carat counts, type 11406.
	/// </summary>
	public class ExtendSpeed4XAck : PacketBase
	{
		public long tmp1;
		public byte result;
		public uint expire_time;
		public int carat_purchase;
		public int carat_reward;

		public ExtendSpeed4XAck()
		{
			type = 11406;
		}

		/// <summary>
		/// Order: tmp1, result, expire_time, carat_purchase, carat_reward.
		/// </summary>
		public void ByteToPacket( byte[] data )
		{ 		
			ByteStream INs = new ByteStream( data );
		
			Deserialize( ref INs );
			tmp1 = (long)Deserialize( ref INs, tmp1 );
			result = (byte)Deserialize( ref INs, result );
			expire_time = (uint)Deserialize( ref INs, expire_time );
			carat_purchase = (int)Deserialize( ref INs, carat_purchase );
			carat_reward = (int)Deserialize( ref INs, carat_reward );
		}
	}
}
