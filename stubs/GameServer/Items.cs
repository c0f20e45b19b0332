// Stand-in for the game server: the hero screen's item requests (equip, unequip, swap tabs, sell,
// craft and upgrade accessories, item pieces) and the trade between two players of this server.
// An equipped item leaves the player's item list: the hero's slot holds its key (HeroInfo.item), as
// the client keeps it. Rules from the request, the player's items and the game data (Item rows,
// OtherType ItemDisarm/ItemDisarmCount/AccessoryMakeGold, OtherData TradeItem*).
using System;
using System.Collections.Generic;
using System.Linq;
using IxlaBex;

namespace GameServer
{
    public partial class Item
    {
        /// <summary>Listed for trade (position 1) until this time.</summary>
        public DateTime TradeUntil;
        public bool Traded { get { return TradeUntil > DateTime.UtcNow; } }
        /// <summary>How often the item was taken off a hero (fcItemObject.m_unEquipCnt, against OtherType ItemDisarmCount).</summary>
        public short Disarmed;
    }

    public partial class Hero
    {
        /// <summary>How often the item in each slot was taken off (of both tabs): the worn item's own count.</summary>
        public short[][] Disarmed = { new short[3], new short[3] };
    }

    public partial class Player
    {
        /// <summary>Item pieces (fcE_ITEM_PIECE_TYPE Unique, Legend).</summary>
        public int[] ItemPieces = new int[2];
    }

    /// <summary>An item one player offers another for gold.</summary>
    public class Trade
    {
        public ulong No;
        public Player Seller;
        public string Buyer;
        public Item Item;
        public int Gold;
    }

    public partial class Server
    {
        public readonly List<Trade> Trades = new List<Trade>();
        public ulong NextTradeNo = 1;
    }

    public partial class Connection
    {
        Dictionary<string, object> ItemRow(int key)
        {
            return _server.Accounts.Start.Row("Item", key);
        }

        static T Parse<T>(object text) where T : struct
        {
            return Enum.TryParse((string)text, out T value) ? value : default(T);
        }

        /// <summary>An OtherType row's Param2 for a grade (Param1 = grade + 1) and, when given, a slot (Param3).</summary>
        int OtherTypeValue(string type, fcE_GRADE_TYPE grade, int slot = -1)
        {
            var row = _server.Accounts.Start.Rows("OtherType").Find(r => (string)r["Type"] == type && (int)r["Param1"] == (int)grade + 1
                && (slot < 0 || (int)r["Param3"] == slot));
            return row != null ? (int)row["Param2"] : 0;
        }

        Item FindItem(Player player, ulong id)
        {
            return id == 0 ? null : player.Items.Find(i => i.Id == id);
        }

        Item NewItem(Player player, int key, AddItemAck.CreateItemReason reason, short disarmed = 0)
        {
            Item item = new Item { Id = player.NextUid++, Key = (short)key, Disarmed = disarmed };
            player.Items.Add(item);
            Send(new AddItemAck { tmp1 = player.No, id = item.Id, key = (uint)key, reason = (byte)reason, unequipcnt = (ushort)disarmed });
            return item;
        }

        /// <summary>The player's items (GetItemListAck: the client's whole list; an item listed for trade at
        /// position 1 with its seconds left).</summary>
        void SendItemList(Player player)
        {
            GetItemListAck items = new GetItemListAck { tmp1 = player.No };
            lock (player)
            {
                for (int i = 0; i < player.Items.Count && i < items.item_info.Length; i++)
                {
                    Item item = player.Items[i];
                    items.item_info[i].id = item.Id;
                    items.item_info[i].key = item.Key;
                    items.item_info[i].unequipcnt = (ushort)item.Disarmed;
                    if (item.Traded)
                    {
                        items.item_info[i].position = 1;
                        items.item_info[i].remain_sec = (uint)(item.TradeUntil - DateTime.UtcNow).TotalSeconds;
                    }
                    items.item_count++;
                }
            }
            Send(items);
        }

        [On(PacketType.Packet_GetItemListReq)]
        void GetItemList(GetItemListReq req)
        {
            Player player = LoggedInPlayer();
            if (player != null)
                SendItemList(player);
        }

        int ItemSlots(Player player)
        {
            var level = _server.Accounts.Start.Row("PlayerLevel", player.Level);
            return level != null ? (int)level["ItemSlot"] : 0;
        }

        [On(PacketType.Packet_EquipItemReq)]
        void EquipItem(EquipItemReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero hero = FindHero(player, req.hero_id);
            Item item = FindItem(player, req.item_id);
            var row = item != null ? ItemRow(item.Key) : null;
            fcE_ITEM_TYPE pos = row != null ? Parse<fcE_ITEM_TYPE>(row["ItemType"]) : fcE_ITEM_TYPE.Max;
            // An accessory goes only on a hero transcended at least once.
            string refusal = hero == null ? "no hero " + req.hero_id
                : item == null || row == null ? "no item " + req.item_id
                : item.Traded ? "listed for trade"
                : pos == fcE_ITEM_TYPE.Accessory && hero.Transcend == 0 ? "an accessory needs a transcended hero" : null;
            if (refusal == null)
            {
                // The item worn before in that slot is replaced (gone); the slot keeps the item's take-off count.
                hero.Worn[hero.ItemTab][(int)pos] = item.Key;
                hero.Disarmed[hero.ItemTab][(int)pos] = item.Disarmed;
                player.Items.Remove(item);
            }
            Log("   equip item " + req.item_id + " on hero " + req.hero_id + ": " + (refusal ?? pos + " of tab " + hero.ItemTab));
            // A refusal names no item, so the client equips nothing.
            Send(new EquipItemAck
            {
                tmp1 = player.No, item_id = refusal == null ? req.item_id : 0, hero_id = req.hero_id,
                pos = (byte)(refusal == null ? (int)pos : 0), item_tap = hero != null ? hero.ItemTab : (byte)0,
            });
        }

        [On(PacketType.Packet_UnEquipItemReq)]
        void UnEquipItem(UnEquipItemReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero hero = FindHero(player, req.hero_no);
            int key = hero != null && req.pos < 3 ? hero.Worn[hero.ItemTab][req.pos] : 0;
            var row = key != 0 ? ItemRow(key) : null;
            fcE_GRADE_TYPE grade = row != null ? Parse<fcE_GRADE_TYPE>(row["Grade"]) : fcE_GRADE_TYPE.Normal;
            // The cost and how often an item may be taken off: OtherType ItemDisarm / ItemDisarmCount of its grade and slot.
            int cost = OtherTypeValue("ItemDisarm", grade, req.pos);
            int most = OtherTypeValue("ItemDisarmCount", grade, req.pos);
            string refusal = hero == null ? "no hero " + req.hero_no
                : row == null ? "nothing worn in slot " + req.pos
                : cost <= 0 ? "cannot be taken off"
                : hero.Disarmed[hero.ItemTab][req.pos] >= most ? "taken off " + most + " times already"
                : cost > player.Gold ? "not enough gold (" + cost + ")"
                : player.Items.Count >= ItemSlots(player) ? "no free item slot" : null;
            if (refusal != null)
            {
                Log("   take off slot " + req.pos + " of hero " + req.hero_no + ": " + refusal);
                if (hero != null)
                    Send(new SwapItemSlotAck { tmp1 = player.No, hero_no = hero.Id, item_tap = hero.ItemTab, items = (short[])hero.Worn[hero.ItemTab].Clone(), unequipcnt = (short[])hero.Disarmed[hero.ItemTab].Clone() });
                SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                return;
            }
            player.Gold -= cost;
            short count = (short)(hero.Disarmed[hero.ItemTab][req.pos] + 1);
            hero.Worn[hero.ItemTab][req.pos] = 0;
            hero.Disarmed[hero.ItemTab][req.pos] = 0;
            Item item = NewItem(player, key, AddItemAck.CreateItemReason.CREATE_ITEM_UNEQUIP, count);
            Log("   take off slot " + req.pos + " of hero " + req.hero_no + ": item " + item.Id + " back, gold " + player.Gold + " (" + count + " of " + most + ")");
            Send(new UnEquipItemAck { account_no = player.No, hero_no = hero.Id, result_gold = player.Gold, pos = req.pos });
        }

        [On(PacketType.Packet_SwapItemSlotReq)]
        void SwapItemSlot(SwapItemSlotReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero hero = FindHero(player, req.hero_no);
            if (hero == null) return;
            // The second item tab opens at transcendence 2.
            if (hero.ItemTab == 1 || hero.Transcend >= 2)
                hero.ItemTab = (byte)(1 - hero.ItemTab);
            Log("   hero " + hero.Id + " item tab " + hero.ItemTab);
            Send(new SwapItemSlotAck
            {
                tmp1 = player.No, hero_no = hero.Id, item_tap = hero.ItemTab,
                items = (short[])hero.Worn[hero.ItemTab].Clone(), unequipcnt = (short[])hero.Disarmed[hero.ItemTab].Clone(),
            });
        }

        [On(PacketType.Packet_SellItemReq)]
        void SellItem(SellItemReq req)
        {
            Player player = Me;
            if (player == null) return;
            Item item = FindItem(player, req.item_id);
            var row = item != null ? ItemRow(item.Key) : null;
            string refusal = row == null ? "no item " + req.item_id : item.Traded ? "listed for trade" : null;
            if (refusal == null)
            {
                player.Gold += fcFormula.SellItem(Parse<fcE_GRADE_TYPE>(row["Grade"]));
                player.Items.Remove(item);
            }
            Log("   sell item " + req.item_id + ": " + (refusal ?? "sold") + ", gold " + player.Gold);
            Send(new SellItemAck { tmp1 = player.No, result = (byte)(refusal == null ? 0 : 1), item_id = req.item_id, result_money = (uint)player.Gold });
        }

        /// <summary>
        /// The six items a craft uses (all owned, none listed for trade, none twice, one grade) and its
        /// cost, OtherType AccessoryMakeGold of their grade.
        /// </summary>
        string CraftRefusal(Player player, ulong[] ids, out List<Item> items, out fcE_GRADE_TYPE grade, out int cost)
        {
            items = ids.Select(id => FindItem(player, id)).ToList();
            grade = fcE_GRADE_TYPE.Normal;
            cost = 0;
            if (items.Any(i => i == null) || ids.Distinct().Count() != ids.Length) return "six owned items needed";
            if (items.Any(i => i.Traded)) return "an item listed for trade";
            var grades = items.Select(i => Parse<fcE_GRADE_TYPE>(ItemRow(i.Key)["Grade"])).Distinct().ToList();
            if (grades.Count != 1) return "items of several grades";
            grade = grades[0];
            cost = OtherTypeValue("AccessoryMakeGold", grade);
            if (cost > player.Gold) return "not enough gold (" + cost + ")";
            return null;
        }

        List<int> ItemKeys(fcE_GRADE_TYPE grade, string itemType)
        {
            return _server.Accounts.Start.Rows("Item").Where(r => (string)r["Grade"] == grade.ToString() && (itemType == null || (string)r["ItemType"] == itemType))
                .Select(r => (int)r["Key"]).ToList();
        }

        /// <summary>Uses up the six items and the gold, and gives the new item (0: none).</summary>
        Item Craft(Player player, List<Item> items, int cost, int key)
        {
            player.Gold -= cost;
            foreach (Item used in items)
                player.Items.Remove(used);
            Item made = new Item { Id = player.NextUid++, Key = (short)key };
            player.Items.Add(made);
            return made;
        }

        [On(PacketType.Packet_CombineItemReq)]
        void CombineItem(CombineItemReq req)
        {
            Player player = Me;
            if (player == null) return;
            // Six items of a grade make an accessory of that grade.
            string refusal = CraftRefusal(player, req.items, out List<Item> items, out fcE_GRADE_TYPE grade, out int cost);
            List<int> keys = ItemKeys(grade, "Accessory");
            if (refusal == null && keys.Count == 0) refusal = "no " + grade + " accessory";
            Item made = refusal == null ? Craft(player, items, cost, keys[Dice.Next(keys.Count)]) : null;
            Log("   combine items " + string.Join(",", req.items) + ": " + (refusal ?? "made " + made.Key + " (" + made.Id + ")") + ", gold " + player.Gold);
            Send(new CombineItemAck
            {
                tmp1 = player.No, result = (byte)(refusal == null ? 0 : 1), result_gold = (uint)player.Gold,
                new_item_id = made != null ? made.Id : 0, new_item_key = (uint)(made != null ? made.Key : 0), items = (ulong[])req.items.Clone(),
            });
        }

        [On(PacketType.Packet_PromotionItemReq)]
        void PromotionItem(PromotionItemReq req)
        {
            Player player = Me;
            if (player == null) return;
            // The first item's PromotionKey is the item made.
            string refusal = CraftRefusal(player, req.items, out List<Item> items, out fcE_GRADE_TYPE grade, out int cost);
            int key = refusal == null ? (int)ItemRow(items[0].Key)["PromotionKey"] : 0;
            if (refusal == null && (key == 0 || ItemRow(key) == null)) refusal = "no PromotionKey";
            Item made = refusal == null ? Craft(player, items, cost, key) : null;
            Log("   promote items " + string.Join(",", req.items) + ": " + (refusal ?? "made " + made.Key + " (" + made.Id + ")") + ", gold " + player.Gold);
            Send(new PromotionItemAck
            {
                account_no = player.No, result = (byte)(refusal == null ? 0 : 1), result_gold = (uint)player.Gold,
                new_item_id = made != null ? made.Id : 0, new_item_key = (uint)(made != null ? made.Key : 0), items = (ulong[])req.items.Clone(),
            });
        }

        [On(PacketType.Packet_RandomPromotionItemReq)]
        void RandomPromotionItem(RandomPromotionItemReq req)
        {
            Player player = Me;
            if (player == null) return;
            // An item of the next grade and the first item's type.
            string refusal = CraftRefusal(player, req.items, out List<Item> items, out fcE_GRADE_TYPE grade, out int cost);
            List<int> keys = refusal == null ? ItemKeys(grade + 1, (string)ItemRow(items[0].Key)["ItemType"]) : new List<int>();
            if (refusal == null && keys.Count == 0) refusal = "no item of grade " + (grade + 1);
            Item made = refusal == null ? Craft(player, items, cost, keys[Dice.Next(keys.Count)]) : null;
            Log("   random promote items " + string.Join(",", req.items) + ": " + (refusal ?? "made " + made.Key + " (" + made.Id + ")") + ", gold " + player.Gold);
            Send(new RandomPromotionItemAck
            {
                account_no = player.No, result = (byte)(refusal == null ? 0 : 1), result_gold = (uint)player.Gold,
                new_item_id = made != null ? made.Id : 0, new_item_key = (uint)(made != null ? made.Key : 0), items = (ulong[])req.items.Clone(),
            });
        }

        [On(PacketType.Packet_ChangeItemPieceReq)]
        void ChangeItemPiece(ChangeItemPieceReq req)
        {
            Player player = Me;
            if (player == null) return;
            // Six Epic (Unique) items become one Unique (Legend) piece, as the crafting panel takes them.
            string refusal = CraftRefusal(player, req.items, out List<Item> items, out fcE_GRADE_TYPE grade, out int cost);
            int type = grade == fcE_GRADE_TYPE.Epic ? (int)fcE_ITEM_PIECE_TYPE.Unique : grade == fcE_GRADE_TYPE.Unique ? (int)fcE_ITEM_PIECE_TYPE.Legend : -1;
            if (refusal == null && type < 0) refusal = "pieces only of Epic or Unique items";
            if (refusal == null)
            {
                player.Gold -= cost;
                foreach (Item used in items)
                    player.Items.Remove(used);
                player.ItemPieces[type]++;
            }
            Log("   items " + string.Join(",", req.items) + " to a piece: " + (refusal ?? "pieces " + string.Join(",", player.ItemPieces)) + ", gold " + player.Gold);
            Send(new ChangeItemPieceAck
            {
                account_no = player.No, result = (byte)(refusal == null ? 0 : 1), item_piece_type = Math.Max(0, type),
                result_item_piece_count = (uint)player.ItemPieces[Math.Max(0, type)], result_gold = (uint)player.Gold, items = (ulong[])req.items.Clone(),
            });
        }

        [On(PacketType.Packet_RequestCombineItemPieceReq)]
        void RequestCombineItemPiece(RequestCombineItemPieceReq req)
        {
            Player player = Me;
            if (player == null) return;
            // Ten pieces make an item of the pieces' grade.
            int type = req.item_piece_type;
            fcE_GRADE_TYPE grade = type == (int)fcE_ITEM_PIECE_TYPE.Legend ? fcE_GRADE_TYPE.Legend : fcE_GRADE_TYPE.Unique;
            List<int> keys = ItemKeys(grade, null);
            string refusal = type < 0 || type >= player.ItemPieces.Length ? "no piece type " + type
                : player.ItemPieces[type] < 10 ? "not enough pieces (" + player.ItemPieces[type] + " of 10)"
                : player.Items.Count >= ItemSlots(player) ? "no free item slot"
                : keys.Count == 0 ? "no " + grade + " item" : null;
            if (refusal == null)
                player.ItemPieces[type] -= 10;
            Log("   combine pieces " + type + ": " + (refusal ?? "pieces " + player.ItemPieces[type]));
            Send(new ResponseCombineItemPieceAck { tmp1 = player.No, result = (byte)(refusal == null ? 0 : 1), item_piece_type = type, result_piece_count = (uint)(type >= 0 && type < 2 ? player.ItemPieces[type] : 0) });
            if (refusal == null)
                NewItem(player, keys[Dice.Next(keys.Count)], AddItemAck.CreateItemReason.CREATE_ITEM_PIECE_COMBINE);
        }

        // ---- trade between two players of this server ----

        [On(PacketType.Packet_RegisterSellItemReq)]
        void RegisterSellItem(RegisterSellItemReq req)
        {
            Player player = Me;
            if (player == null) return;
            string buyer = Wire.Decode31(req.name, 12);
            Item item = FindItem(player, req.item_no);
            Player other = _server.Accounts.Players().Find(p => p.Name == buyer && p != player);
            // The level gate (OtherData TradeItemPlayerLevel) holds for both, the price lies within
            // TradeItemMinGold..TradeItemMaxGold, and a listing lasts a day.
            int gate = Setting("TradeItemPlayerLevel");
            int result = other == null ? (int)RegisterSellItemAck.registerSellItemResult.REGISTER_SELL_ITEM_RESULT_ERROR_NOT_EXISTS_TRADE_NO
                : item == null || item.Traded || player.Level < gate || other.Level < gate
                  || req.gold < Setting("TradeItemMinGold") || req.gold > Setting("TradeItemMaxGold", int.MaxValue) ? 2 : 0;
            uint seconds = 24 * 60 * 60;
            if (result == 0)
            {
                item.TradeUntil = DateTime.UtcNow.AddSeconds(seconds);
                lock (_server.Trades)
                    _server.Trades.Add(new Trade { No = _server.NextTradeNo++, Seller = player, Buyer = buyer, Item = item, Gold = (int)req.gold });
            }
            Log("   list item " + req.item_no + " for " + buyer + " at " + req.gold + " gold (levels " + player.Level + "/" + (other != null ? other.Level : 0) + ", gate " + gate + ") -> result " + result);
            Send(new RegisterSellItemAck { tmp1 = player.No, result = result, item_no = req.item_no, position = (byte)(result == 0 ? 1 : 0), remain_sec = result == 0 ? seconds : 0 });
        }

        [On(PacketType.Packet_RegisterCancelItemReq)]
        void RegisterCancelItem(RegisterCancelItemReq req)
        {
            Player player = Me;
            if (player == null) return;
            Trade trade;
            lock (_server.Trades)
            {
                trade = _server.Trades.Find(t => t.Seller == player && t.Item.Id == req.item_no);
                if (trade != null)
                    _server.Trades.Remove(trade);
            }
            if (trade != null)
                trade.Item.TradeUntil = DateTime.MinValue;
            Log("   cancel listing of item " + req.item_no + ": " + (trade != null ? "done" : "not listed"));
            Send(new RegisterCancelItemAck { tmp1 = player.No, result = trade != null ? 0 : 1, item_no = req.item_no, position = 0 });
        }

        [On(PacketType.Packet_RegisterItemListReq)]
        void RegisterItemList(RegisterItemListReq req)
        {
            Player player = Me;
            if (player == null) return;
            // The items offered to this player, after the last trade number it has seen.
            RegisterItemListAck ack = new RegisterItemListAck { tmp1 = player.No };
            lock (_server.Trades)
            {
                foreach (Trade trade in _server.Trades.Where(t => t.Buyer == player.Name && t.No > req.last_trade_no && t.Item.Traded).Take(RegisterItemListAck.RESULT_MAX_COUNT))
                {
                    ack.trade_data[ack.trade_count++] = new ItemExchangeInfo
                    {
                        trade_no = trade.No, item_no = trade.Item.Id, item_key = (ushort)trade.Item.Key, gold = (uint)trade.Gold,
                        sender_name = Wire.Chars(trade.Seller.Name, 13), remain_time = (int)(trade.Item.TradeUntil - DateTime.UtcNow).TotalSeconds,
                    };
                }
            }
            Log("   trades offered to " + player.Name + ": " + ack.trade_count);
            Send(ack);
        }

        Trade TakeTrade(Player player, ulong tradeNo)
        {
            lock (_server.Trades)
            {
                Trade trade = _server.Trades.Find(t => t.No == tradeNo && t.Buyer == player.Name && t.Item.Traded);
                if (trade != null)
                    _server.Trades.Remove(trade);
                return trade;
            }
        }

        [On(PacketType.Packet_AcceptBuyItemReq)]
        void AcceptBuyItem(AcceptBuyItemReq req)
        {
            Player player = Me;
            if (player == null) return;
            Trade trade;
            lock (_server.Trades)
                trade = _server.Trades.Find(t => t.No == req.trade_no && t.Buyer == player.Name && t.Item.Traded);
            string refusal = trade == null ? "no trade " + req.trade_no
                : player.Level < Setting("TradeItemPlayerLevel") ? "below level " + Setting("TradeItemPlayerLevel")
                : trade.Gold > player.Gold ? "not enough gold (" + trade.Gold + ")"
                : player.Items.Count >= ItemSlots(player) ? "no free item slot" : null;
            if (refusal == null && TakeTrade(player, req.trade_no) == null)
                refusal = "taken back";
            if (refusal == null)
            {
                // The buyer pays; the seller gets the price less OtherData TradeItemCommission percent.
                int paid = trade.Gold - trade.Gold * Setting("TradeItemCommission") / 100;
                player.Gold -= trade.Gold;
                lock (trade.Seller)
                {
                    trade.Seller.Items.Remove(trade.Item);
                    trade.Seller.Gold += paid;
                }
                Connection seller = _server.ConnectionOf(trade.Seller.No);
                if (seller != null)
                {
                    seller.Send(new DeleteItemAck { tmp1 = trade.Seller.No, id = trade.Item.Id });
                    seller.SendAdditoryInfo(trade.Seller, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                }
                NewItem(player, trade.Item.Key, AddItemAck.CreateItemReason.CREATE_ITEM_TRADE, trade.Item.Disarmed);
            }
            Log("   buy trade " + req.trade_no + ": " + (refusal ?? "bought for " + trade.Gold) + ", gold " + player.Gold);
            Send(new AcceptBuyItemAck { tmp1 = player.No, result = refusal == null ? 0 : 1, trade_no = req.trade_no, result_gold = (uint)player.Gold });
        }

        [On(PacketType.Packet_RejectBuyItemReq)]
        void RejectBuyItem(RejectBuyItemReq req)
        {
            Player player = Me;
            if (player == null) return;
            Trade trade = TakeTrade(player, req.trade_no);
            if (trade != null)
            {
                trade.Item.TradeUntil = DateTime.MinValue;
                Connection seller = _server.ConnectionOf(trade.Seller.No);
                if (seller != null)
                    seller.Send(new RegisterCancelItemAck { tmp1 = trade.Seller.No, result = 0, item_no = trade.Item.Id, position = 0 });
            }
            Log("   refuse trade " + req.trade_no + ": " + (trade != null ? "item back to " + trade.Seller.Name : "no trade"));
            Send(new RejectBuyItemAck { tmp1 = player.No, result = trade != null ? 0 : 1, trade_no = req.trade_no });
        }
    }
}
