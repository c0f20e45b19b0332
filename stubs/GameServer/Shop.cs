// Stand-in for the game server: the shop. Products of the data's ShopItem sheet are bought with
// carats (Cash) or honor (PurchaseShopItemReq: no reply of its own; what the product gives comes as
// AddHeroAck, AddItemAck, ExchangeGoldCaratAck, ChargeStaminaAck, ... and GetPlayerAdditoryInfoAck);
// carats for real money (CaratShopItem) only after the store's paid purchase comes back with
// PurchaseStoreItemResultReq; the legend-hero random shop; coupons; the nickname ticket; the
// purchase history; dark coins.
// Carats are spent from the reward carats first, then from the bought ones.
using System;
using System.Collections.Generic;
using System.Linq;
using IxlaBex;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>Real-money purchases: when, and the carats they gave (the purchase history).</summary>
        public List<(DateTime Time, int Carats)> CaratPurchases = new List<(DateTime, int)>();
        /// <summary>Store purchases asked for (PurchaseStoreItemAck's key) and not yet paid: key to product type.</summary>
        public Dictionary<ulong, byte> PendingStorePurchases = new Dictionary<ulong, byte>();
        public HashSet<string> UsedCoupons = new HashSet<string>();
        /// <summary>ShopItem key to the times it was bought today (for DailyBuyCount / Term products).</summary>
        public Dictionary<int, int> ShopBuyCounts = new Dictionary<int, int>();
        public DateTime ShopBuyDay = DateTime.UtcNow.Date;
        /// <summary>Legend-hero random shop per ShopItem key: its heroes, sold flags, buys and resets.</summary>
        public Dictionary<int, LegendShop> LegendShops = new Dictionary<int, LegendShop>();
        /// <summary>Dark coins bought on DarkCoinDay (UTC); a new day starts at 0 (DarkCoinBuysToday).</summary>
        public int DarkCoinBuys;
        public DateTime DarkCoinDay = DateTime.UtcNow.Date;
    }

    public class LegendShop
    {
        public List<(ushort Key, bool Sold)> Heroes = new List<(ushort, bool)>();
        public int Buys;
        public int Resets;
        public DateTime Until;
    }

    public partial class Connection
    {
        /// <summary>The coupon codes this server knows (16 letters and digits, as GLOBAL's input asks): each puts its present in the gift box once per account (README "Shop").</summary>
        static readonly Dictionary<string, (fcE_PRESENT_TYPE What, int Amount)> Coupons = new Dictionary<string, (fcE_PRESENT_TYPE, int)>
        {
            { "WELCOME050CARATS", (fcE_PRESENT_TYPE.Carat, 50) },
            { "GOLDRUSH00005000", (fcE_PRESENT_TYPE.Gold, 5000) },
        };

        const int DarkCoinMaterial = (int)fcE_MATERIAL_TYPE.DARK_COIN;

        /// <summary>Takes carats, the reward ones first; false (nothing taken) when the player has too few.</summary>
        static bool SpendCarats(Player p, int carats)
        {
            if (carats < 0 || p.CaratReward + p.CaratPurchase < carats)
                return false;
            int fromReward = Math.Min(p.CaratReward, carats);
            p.CaratReward -= fromReward;
            p.CaratPurchase -= carats - fromReward;
            return true;
        }

        [On(PacketType.Packet_PurchaseShopItemReq)]
        void PurchaseShopItem(PurchaseShopItemReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            var row = _server.Accounts.Start.Row("ShopItem", req.product_type);
            if (row == null)
            {
                Log("   no ShopItem " + req.product_type);
                SendAdditoryInfo(p, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                return;
            }
            string type = (string)row["Type"];
            int param1 = (int)row["Param1"];
            int cash = (int)row["Cash"], honor = (int)row["Honor"];
            // A running Honor Sale (game event HONOR_PRICE_DISCOUNT) takes its percent off, as the shop shows (fcUIM_Shop_DragItemInfo).
            int discount = EventValue(fcE_GAME_EVENT_REWARD_TYPE.HONOR_PRICE_DISCOUNT);
            if (discount > 0)
                honor = honor * (100 - discount) / 100;
            if (type == "LegendRandomHero")
                cash = LegendHeroCost(p, req.product_type);
            byte result = 0;
            lock (p)
            {
                ResetShopDay(p);
                int daily = (int)row["DailyBuyCount"];
                p.ShopBuyCounts.TryGetValue(req.product_type, out int bought);
                if (bought < (int)row["FreeBuyCount"])
                    cash = 0; // the day's free buys (the novice summon)
                if (daily > 0 && bought >= daily)
                    result = 3; // bought the most a day
                else if (p.Honor < honor)
                    result = 2; // not enough honor
                else if (Carats(p) < cash)
                    result = 1; // not enough carats
                else if (type == "LegendRandomHero" && !CanBuyLegendHero(p, req.product_type))
                    result = 102;
                if (result == 0)
                {
                    SpendCarats(p, cash);
                    p.Honor -= (short)honor;
                    p.ShopBuyCounts[req.product_type] = bought + 1;
                }
            }
            Log("   ShopItem " + req.product_type + " " + row["Name"] + " (" + type + ", " + cash + " carats, " + honor
                + " honor) -> result " + result + ", carats " + Carats(p) + ", honor " + p.Honor + ", gold " + p.Gold);
            if (result != 0)
            {
                SendShopFailure(p, type, result);
                return;
            }
            bool byHonor = honor > 0;
            switch (type)
            {
                case "Hero": case "HeroSummon": case "HeroAttacker": case "HeroDefender": case "HeroSupporter": case "HeroHyrid": case "NoviceRandomHero":
                    // A summon tutorial's summon gives its tutorial's reward hero and completes it (Tutorial.cs).
                    int tutorial = SummonTutorial(p, type, byHonor);
                    int heroKey = tutorial != 0 ? PickReward(TutorialReward(tutorial), "Hero") : PickHero(param1, type);
                    SendAdditoryInfo(p, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                    var reason = byHonor ? AddHeroAck.CreateHeroReason.CREATE_HERO_PURCHASE_HONOR : cash == 0 ? AddHeroAck.CreateHeroReason.CREATE_HERO_PURCHASE_FREE : AddHeroAck.CreateHeroReason.CREATE_HERO_PURCHASE_CARAT;
                    if (!GiveHeroesWithBonus(p, heroKey, param1, type, reason)) // Notices.cs: a hero event's more heroes
                        GiveHero(p, heroKey, reason);
                    if (tutorial != 0)
                        CompleteTutorial(p, (ushort)tutorial, false);
                    break;
                case "LegendRandomHero":
                    ushort legendKey = BuyLegendHero(p, req.product_type);
                    SendAdditoryInfo(p, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                    GiveHero(p, legendKey, AddHeroAck.CreateHeroReason.CREATE_HERO_LEGEND_HERO_RANDOMSHOP);
                    SendLegendShop(p, req.product_type, 0, legendKey);
                    break;
                case "Gold":
                    lock (p)
                        p.Gold += param1;
                    Send(new ExchangeGoldCaratAck { tmp1 = (long)p.No, result_gold = (uint)p.Gold, result_carat_purchase = p.CaratPurchase, result_carat_reward = p.CaratReward });
                    break;
                case "Stamina":
                case "Energy":
                    lock (p)
                    {
                        if (type == "Stamina") p.Stamina += param1; else p.Energy += param1;
                    }
                    // The seconds to the next point (0 at or above the level's most): the client's refill timer starts from them.
                    _server.Accounts.Refill(p, DateTime.UtcNow, out int nextEnergy, out int nextStamina);
                    if (type == "Stamina")
                        Send(new ChargeStaminaAck { tmp1 = (long)p.No, stamina = (ushort)p.Stamina, next_stamina_update_second = (ushort)nextStamina, carat_purchase = p.CaratPurchase, carat_reward = p.CaratReward, result_honor = (ushort)p.Honor });
                    else
                        Send(new ChargeEnergyAck { tmp1 = (long)p.No, energy = (ushort)p.Energy, next_energy_update_second = (ushort)nextEnergy, carat_purchase = p.CaratPurchase, carat_reward = p.CaratReward, result_honor = (ushort)p.Honor });
                    break;
                case "Speed4X":
                    Send(new ExtendSpeed4XAck { tmp1 = (long)p.No, expire_time = (uint)param1, carat_purchase = p.CaratPurchase, carat_reward = p.CaratReward });
                    break;
                case "EXP": case "EXP100": case "EXP200": case "EXP400":
                    byte expType = (byte)Array.IndexOf(new[] { "EXP", "EXP100", "EXP200", "EXP400" }, type);
                    Send(new ExtendExtraExpAck { tmp1 = (long)p.No, exp_type = expType, expire_time = (uint)param1, carat_purchase = p.CaratPurchase, carat_reward = p.CaratReward });
                    break;
                case "Item":
                    int itemKey = PickReward(param1, "Item");
                    SendAdditoryInfo(p, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                    GiveItem(p, itemKey, byHonor ? AddItemAck.CreateItemReason.CREATE_ITEM_PURCHASE_HONOR : AddItemAck.CreateItemReason.CREATE_ITEM_PURCHASE_CARAT);
                    break;
                default:
                    SendAdditoryInfo(p, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                    break;
            }
            if ((int)row["DailyBuyCount"] > 0 || (int)row["Term"] > 0 || (int)row["FreeBuyCount"] > 0)
                TermProductInfo();
        }

        /// <summary>A refused purchase: the reply of the product's kind carries the result (its message shows); others get the unchanged values.</summary>
        void SendShopFailure(Player p, string type, byte result)
        {
            switch (type)
            {
                case "Gold": Send(new ExchangeGoldCaratAck { tmp1 = (long)p.No, result = result, result_gold = (uint)p.Gold }); break;
                case "Stamina": Send(new ChargeStaminaAck { tmp1 = (long)p.No, result = result }); break;
                case "Energy": Send(new ChargeEnergyAck { tmp1 = (long)p.No, result = result }); break;
                case "Speed4X": Send(new ExtendSpeed4XAck { tmp1 = (long)p.No, result = result }); break;
                case "EXP": case "EXP100": case "EXP200": case "EXP400": Send(new ExtendExtraExpAck { tmp1 = (long)p.No, result = result }); break;
                default: SendAdditoryInfo(p, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT); break;
            }
        }

        static void ResetShopDay(Player p)
        {
            if (p.ShopBuyDay != DateTime.UtcNow.Date)
            {
                p.ShopBuyDay = DateTime.UtcNow.Date;
                p.ShopBuyCounts.Clear();
            }
        }

        /// <summary>
        /// A reward key of a Reward group (GroupKey), drawn by the rows' Rate. A HeroGrade row (for
        /// kind "Hero") stands for any player hero (Character PlayerIndex above 0) of that grade; a
        /// summon of a class (HeroAttacker, ...) keeps to heroes of that class.
        /// </summary>
        int PickReward(int group, string kind, string heroClass = null)
        {
            var rows = _server.Accounts.Start.Rows("Reward").Where(r => (int)r["GroupKey"] == group).ToList();
            if (rows.Count == 0)
                return 0;
            int total = rows.Sum(r => Math.Max(1, (int)r["Rate"]));
            int roll = Random.Shared.Next(total);
            var pick = rows.Last();
            foreach (var r in rows)
            {
                roll -= Math.Max(1, (int)r["Rate"]);
                if (roll < 0) { pick = r; break; }
            }
            if (kind == "Hero" && (string)pick["RewardType"] == "HeroGrade")
            {
                string grade = Enum.GetName(typeof(fcE_GRADE_TYPE), (int)pick["RewardKey"]);
                var heroes = _server.Accounts.Start.Rows("Character")
                    .Where(c => (int)c["PlayerIndex"] > 0 && (string)c["Grade"] == grade && (heroClass == null || (string)c["Class"] == heroClass)).ToList();
                return heroes.Count > 0 ? (int)heroes[Random.Shared.Next(heroes.Count)]["Key"] : 0;
            }
            return (int)pick["RewardKey"];
        }

        int PickHero(int group, string type)
        {
            string heroClass = type switch { "HeroAttacker" => "Attacker", "HeroDefender" => "Defender", "HeroSupporter" => "Supporter", "HeroHyrid" => "Hybrid", _ => null };
            return PickReward(group, "Hero", heroClass);
        }

        /// <summary>Adds a hero to the player and tells the client (AddHeroAck with the reason); counts GetHero (Quests.cs).</summary>
        public void GiveHero(Player p, int key, AddHeroAck.CreateHeroReason reason)
        {
            if (key == 0)
                return;
            Hero hero;
            lock (p)
            {
                hero = new Hero { Id = p.NextUid++, Key = (short)key };
                p.Heroes.Add(hero);
            }
            Send(new AddHeroAck { tmp1 = p.No, id = hero.Id, key = hero.Key, level = hero.Level, reason = (byte)reason });
            Progress(p, "GetHero", 1);
        }

        /// <summary>Adds an item to the player and tells the client (AddItemAck with the reason).</summary>
        public void GiveItem(Player p, int key, AddItemAck.CreateItemReason reason)
        {
            if (key == 0)
                return;
            Item item;
            lock (p)
            {
                item = new Item { Id = p.NextUid++, Key = (short)key };
                p.Items.Add(item);
            }
            Send(new AddItemAck { tmp1 = p.No, id = item.Id, key = (uint)item.Key, reason = (byte)reason });
        }

        // ---- carats for real money ----

        [On(PacketType.Packet_PurchaseStoreItemReq)]
        void PurchaseStoreItem(PurchaseStoreItemReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            var row = _server.Accounts.Start.Row("CaratShopItem", req.product_type + 1);
            if (row == null)
            {
                Log("   no CaratShopItem " + (req.product_type + 1));
                Send(new PurchaseStoreItemResultAck { tmp1 = (long)p.No, result = 21, product_type = req.product_type });
                return;
            }
            ulong key = (ulong)Random.Shared.Next(1, int.MaxValue);
            lock (p)
                p.PendingStorePurchases[key] = req.product_type;
            Log("   CaratShopItem " + row["Name"] + " -> purchase key " + key + " (waits for the store)");
            Send(new PurchaseStoreItemAck { account_no = p.No, key = key, product_type = req.product_type, product_name = Wire.Chars((string)row["Name"], 17) });
        }

        /// <summary>
        /// The store's answer. Only a paid purchase (result 0) of a key this server gave, with the
        /// store's order id and signature, credits the product's carats; anything else credits nothing.
        /// </summary>
        [On(PacketType.Packet_PurchaseStoreItemResultReq)]
        void PurchaseStoreItemResult(PurchaseStoreItemResultReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            string orderId = Wire.Text(req.order_id);
            string signature = Wire.Text(req.signature);
            byte result;
            int carats = 0;
            lock (p)
            {
                bool known = p.PendingStorePurchases.TryGetValue(req.key, out byte productType) && productType == req.product_type;
                if (req.result != 0)
                    result = req.result; // the store did not take the money
                else if (!known)
                    result = 21; // no such purchase asked for
                else if (orderId.Length == 0 || signature.Length == 0)
                    result = 24; // no proof of payment
                else
                {
                    result = 0;
                    carats = (int)_server.Accounts.Start.Row("CaratShopItem", req.product_type + 1)["CaratCount"];
                    p.CaratPurchase += carats;
                    p.CaratPurchases.Add((DateTime.UtcNow, carats));
                }
                p.PendingStorePurchases.Remove(req.key);
            }
            Log("   purchase key " + req.key + ", order " + orderId + ", store result " + req.result + " -> result " + result + ", +" + carats + " carats");
            if (req.result != 0)
                return; // the client closed its box itself; nothing to answer
            if (result == 0)
                SendAdditoryInfo(p, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_BUY_STORE);
            Send(new PurchaseStoreItemResultAck { tmp1 = (long)p.No, result = result, product_type = req.product_type, product_buy_cnt = p.CaratPurchases.Count });
        }

        [On(PacketType.Packet_PurchaseListReq)]
        void PurchaseList()
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            PurchaseListAck ack = new PurchaseListAck { tmp1 = p.No };
            lock (p)
            {
                // The latest five, newest first; a date is an offset in seconds from now (fcGlobalObject.ConvertDateTime).
                foreach (var purchase in Enumerable.Reverse(p.CaratPurchases).Take(5))
                    ack.purchaseInfo[ack.count++] = new PurchaseInfo { date = unchecked((ulong)(long)-(DateTime.UtcNow - purchase.Time).TotalSeconds), carat = purchase.Carats };
            }
            Log("   " + ack.count + " purchases");
            Send(ack);
        }

        // ---- legend-hero random shop ----

        /// <summary>The shop of a LegendRandomHero product: five Legend player heroes (PlayerIndex above 0) drawn anew each day or on a reset.</summary>
        LegendShop LegendShopOf(Player p, int productKey, bool renew = false)
        {
            if (!p.LegendShops.TryGetValue(productKey, out LegendShop shop) || shop.Until <= DateTime.UtcNow || renew)
            {
                var legends = _server.Accounts.Start.Rows("Character").Where(c => (string)c["Grade"] == "Legend" && (int)c["PlayerIndex"] > 0).Select(c => (ushort)(int)c["Key"]).ToList();
                LegendShop fresh = new LegendShop { Until = DateTime.UtcNow.Date.AddDays(1) };
                if (shop != null && renew)
                {
                    fresh.Buys = shop.Buys;
                    fresh.Resets = shop.Resets;
                    fresh.Until = shop.Until;
                }
                for (int i = 0; i < 5 && legends.Count > 0; i++)
                    fresh.Heroes.Add((legends[Random.Shared.Next(legends.Count)], false));
                p.LegendShops[productKey] = shop = fresh;
            }
            return shop;
        }

        bool CanBuyLegendHero(Player p, int productKey)
        {
            LegendShop shop = LegendShopOf(p, productKey);
            return shop.Buys < _server.Accounts.Start.Setting("LegendRandomHeroBuyCount") && shop.Heroes.Any(h => !h.Sold);
        }

        /// <summary>The carats of the next buy (OtherType LegendRandomHeroBuyCost: Param1 the buy, Param2 the cost).</summary>
        int LegendHeroCost(Player p, int productKey)
        {
            int next;
            lock (p)
                next = LegendShopOf(p, productKey).Buys + 1;
            var cost = _server.Accounts.Start.Rows("OtherType").Find(r => (string)r["Type"] == "LegendRandomHeroBuyCost" && (int)r["Param1"] == next);
            return cost != null ? (int)cost["Param2"] : int.MaxValue;
        }

        ushort BuyLegendHero(Player p, int productKey)
        {
            lock (p)
            {
                LegendShop shop = LegendShopOf(p, productKey);
                var unsold = Enumerable.Range(0, shop.Heroes.Count).Where(i => !shop.Heroes[i].Sold).ToList();
                int slot = unsold[Random.Shared.Next(unsold.Count)];
                shop.Heroes[slot] = (shop.Heroes[slot].Key, true);
                shop.Buys++;
                return shop.Heroes[slot].Key;
            }
        }

        LegendRandomShopInfo LegendShopInfo(LegendShop shop)
        {
            LegendRandomShopInfo info = new LegendRandomShopInfo
            {
                next_update_time = (long)(shop.Until - DateTime.UtcNow).TotalSeconds,
                buy_cnt = (ushort)shop.Buys,
                reset_cnt = (ushort)(shop.Resets + 1),
            };
            for (int i = 0; i < info.hero_info.Length; i++)
                info.hero_info[i] = i < shop.Heroes.Count ? new LegendRandomShopHeroInfo { hero_key = shop.Heroes[i].Key, sold_out = (ushort)(shop.Heroes[i].Sold ? 1 : 0) } : new LegendRandomShopHeroInfo();
            return info;
        }

        void SendLegendShop(Player p, int productKey, byte result, ushort boughtKey)
        {
            LegendRandomShopInfo info;
            lock (p)
                info = LegendShopInfo(LegendShopOf(p, productKey));
            Send(new GetLegendHeroRandomShopAck { tmp1 = p.No, result = result, product_key = (ushort)productKey, purchase_hero_key = boughtKey, player_random_shop_info = info });
        }

        [On(PacketType.Packet_GetLegendHeroRandomShopReq)]
        void GetLegendHeroRandomShop(GetLegendHeroRandomShopReq req)
        {
            if (LoggedInPlayer() == null)
                return;
            var row = _server.Accounts.Start.Row("ShopItem", req.product_key);
            byte result = row != null && (string)row["Type"] == "LegendRandomHero" ? (byte)0 : (byte)101;
            Log("   legend shop " + req.product_key + " -> result " + result);
            SendLegendShop(_account.Player, req.product_key, result, 0);
        }

        /// <summary>Draws the shop's heroes anew for reset_cnt x LegendRandomHeroResetCaratPlus carats.</summary>
        [On(PacketType.Packet_ResetLegendHeroRandomShopReq)]
        void ResetLegendHeroRandomShop(ResetLegendHeroRandomShopReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            ResetLegendHeroRandomShopAck ack = new ResetLegendHeroRandomShopAck { tmp1 = p.No, product_type = req.product_type };
            lock (p)
            {
                LegendShop shop = LegendShopOf(p, req.product_type);
                int cost = (shop.Resets + 1) * _server.Accounts.Start.Setting("LegendRandomHeroResetCaratPlus");
                if (shop.Buys >= _server.Accounts.Start.Setting("LegendRandomHeroBuyCount"))
                    ack.result = 102;
                else if (!SpendCarats(p, cost))
                    ack.result = 1;
                else
                {
                    shop = LegendShopOf(p, req.product_type, true);
                    shop.Resets++;
                }
                ack.player_random_shop_info = LegendShopInfo(shop);
                ack.carat_purchase = p.CaratPurchase;
                ack.carat_reward = p.CaratReward;
                Log("   legend shop " + req.product_type + " reset for " + cost + " carats -> result " + ack.result);
            }
            Send(ack);
        }

        /// <summary>The products bought today that have a daily count or a term: their buys and the seconds to the next day.</summary>
        [On(PacketType.Packet_TermProductInfoReq)]
        void TermProductInfo()
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            TermProductInfoAck ack = new TermProductInfoAck { tmp1 = p.No, sequence = 255 };
            long toNextDay = (long)(DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow).TotalSeconds;
            ack.next_day_remain_sec = toNextDay;
            lock (p)
            {
                ResetShopDay(p);
                foreach (var bought in p.ShopBuyCounts)
                {
                    var row = _server.Accounts.Start.Row("ShopItem", bought.Key);
                    if (row == null || ((int)row["DailyBuyCount"] == 0 && (int)row["Term"] == 0 && (int)row["FreeBuyCount"] == 0) || ack.term_product_info_count >= ack.term_product_info.Length)
                        continue;
                    ack.term_product_info[ack.term_product_info_count++] = new TermProductionInfo { product_no = bought.Key, buy_cnt = (uint)bought.Value, remain_time = Math.Min(toNextDay, (int)row["Term"]) };
                }
            }
            Send(ack);
        }

        // ---- coupons, nickname, dark coins ----

        [On(PacketType.Packet_ApplyCouponReq)]
        void ApplyCoupon(ApplyCouponReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            string code = Wire.Decode31(req.serial_no, 16).Trim().ToUpperInvariant();
            fcE_COUPON_RESULT result;
            lock (p)
            {
                if (!Coupons.ContainsKey(code))
                    result = fcE_COUPON_RESULT.NotExist;
                else if (!p.UsedCoupons.Add(code))
                    result = fcE_COUPON_RESULT.Used;
                else
                    result = fcE_COUPON_RESULT.Success;
            }
            Log("   coupon " + code + " -> " + result);
            if (result == fcE_COUPON_RESULT.Success)
            {
                var reward = Coupons[code];
                _server.SendPresent(p.No, reward.What, reward.Amount, "Shop", "Coupon " + code);
            }
            Send(new ApplyCouponAck { tmp1 = p.No, result = (byte)result });
        }

        /// <summary>The nickname ticket: a free name (no other player has it) for the Nickname product's carats.</summary>
        [On(PacketType.Packet_ChangeNickNameReq)]
        void ChangeNickName(ChangeNickNameReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            string name = Wire.Decode31(req.name, 12).Trim();
            var ticket = _server.Accounts.Start.Rows("ShopItem").Find(r => (string)r["Type"] == "Nickname");
            int cost = ticket != null ? (int)ticket["Cash"] : 0;
            byte result = 0;
            bool taken = _server.Accounts.Players().Any(o => o != p && string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));
            lock (p)
            {
                if (name.Length == 0)
                    result = 20; // WRONG_NICKNAME
                else if (taken)
                    result = 1; // ERROR_DUPLICATED_NICKNAME
                else if (!SpendCarats(p, cost))
                    result = 2;
                else
                    p.Name = name;
            }
            Log("   nickname " + name + " for " + cost + " carats -> result " + result);
            Send(new ChangeNickNameAck { tmp1 = p.No, result = result, result_carat_purchase = p.CaratPurchase, result_carat_reward = p.CaratReward });
        }

        /// <summary>Dark coins (material DARK_COIN) for carats: the buy's cost from OtherType DarkCoinBuy, at most DarkCoinMaximumNumber buys a day.</summary>
        [On(PacketType.Packet_BuyDarkCoinReq)]
        void BuyDarkCoin(BuyDarkCoinReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            StartData data = _server.Accounts.Start;
            BuyDarkCoinAck ack = new BuyDarkCoinAck { tmp1 = p.No, material_no = DarkCoinMaterial };
            lock (p)
            {
                int step = DarkCoinBuysToday(p) + 1;
                var cost = data.Rows("OtherType").Find(r => (string)r["Type"] == "DarkCoinBuy" && (int)r["Param1"] == step);
                if (p.DarkCoinBuys >= data.Setting("DarkCoinMaximumNumber"))
                    ack.result = 1;
                else if (cost == null || req.step != step || req.use_carat != (int)cost["Param2"])
                    ack.result = 3;
                else if (!SpendCarats(p, (int)cost["Param2"]))
                    ack.result = 2;
                else
                {
                    p.DarkCoinBuys = step;
                    p.Materials[DarkCoinMaterial] += data.Setting("DarkCoinBuyQuantity");
                }
                ack.material_value = p.Materials[DarkCoinMaterial];
                ack.result_buy_count = p.DarkCoinBuys;
                ack.remain_time = SecondsToNextDay();
                ack.result_carat_purchase = p.CaratPurchase;
                ack.result_carat_reward = p.CaratReward;
            }
            Log("   dark coin buy " + req.step + " for " + req.use_carat + " carats -> result " + ack.result + ", dark coins " + ack.material_value);
            Send(ack);
        }

        /// <summary>The dark coin buys of today (UTC): a new day starts again at 0.</summary>
        static int DarkCoinBuysToday(Player p)
        {
            if (p.DarkCoinDay != DateTime.UtcNow.Date)
            {
                p.DarkCoinDay = DateTime.UtcNow.Date;
                p.DarkCoinBuys = 0;
            }
            return p.DarkCoinBuys;
        }

        /// <summary>The seconds to the next UTC day (the daily counts' reset).</summary>
        static long SecondsToNextDay()
        {
            return (long)(DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow).TotalSeconds;
        }
    }
}
