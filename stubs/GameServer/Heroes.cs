// Stand-in for the game server: the hero screen's requests (decks, level-up, reinforce, transcend,
// change, combine, awaken, promote, sell, lock, leader, slots, revive). Each rule is worked out from
// the request, the player's heroes kept in memory and the game data (Character, HeroLevel, PlayerLevel,
// Awakening, AwakeningResource, Promotion, OtherData); costs use the same formulas the client shows
// (fcFormula). A request the account cannot pay for or a hero it may not use is answered with the
// error result the client's handler shows.
using System;
using System.Collections.Generic;
using System.Linq;
using IxlaBex;

namespace GameServer
{
    public partial class Hero
    {
        public byte Transcend;
        public bool Locked;
        /// <summary>fcE_HERO_STATE (None, Expedition).</summary>
        public byte State;
        /// <summary>fcE_HERO_ALIVE_STATE: Revive while a revival runs (no code of this version makes a hero Dead).</summary>
        public fcE_HERO_ALIVE_STATE Alive;
        /// <summary>The time a started revival ends.</summary>
        public DateTime RevivedAt;
        /// <summary>The awakening skill of each step (0: not awakened).</summary>
        public int[] Awakening = new int[3];
        /// <summary>The item keys worn in each slot (weapon, armor, accessory) of each of the two item tabs.</summary>
        public short[][] Worn = { new short[3], new short[3] };
        public byte ItemTab;
    }

    public partial class Player
    {
        /// <summary>How many heroes the player may keep (OtherData StartHeroSlot, grown by ExpandHeroSlotReq).</summary>
        public int HeroSlots;
        /// <summary>Time attack points: an awakening's Material1 is paid in them (sent as GetPlayerExpandableInfoAck time_attack_point).</summary>
        public int TimeAttackPoint;
        /// <summary>A hero's offered awakening skills, kept until one is chosen.</summary>
        public Dictionary<ulong, uint[]> AwakeningOffers = new Dictionary<ulong, uint[]>();
        /// <summary>The hero keys offered for combining two heroes, kept until one is chosen.</summary>
        public Dictionary<(ulong, ulong), ushort[]> CombineOffers = new Dictionary<(ulong, ulong), ushort[]>();
    }

    public partial class Connection
    {
        static readonly Random Dice = new Random();

        Hero FindHero(Player player, ulong id)
        {
            return id == 0 ? null : player.Heroes.Find(h => h.Id == id);
        }

        Dictionary<string, object> CharacterRow(int key)
        {
            return _server.Accounts.Start.Row("Character", key);
        }

        fcE_GRADE_TYPE GradeOf(int key)
        {
            var row = CharacterRow(key);
            return row != null && Enum.TryParse((string)row["Grade"], out fcE_GRADE_TYPE grade) ? grade : fcE_GRADE_TYPE.Normal;
        }

        int Setting(string name, int fallback = 0)
        {
            return _server.Accounts.Start.Setting(name, fallback);
        }

        static int Carats(Player player)
        {
            return player.CaratPurchase + player.CaratReward;
        }

        static bool InAnyDeck(Player player, ulong id)
        {
            return player.Decks.Values.Any(deck => deck.Contains(id));
        }

        /// <summary>Why a hero may not be used up as material or sold (null: it may).</summary>
        string MaterialRefusal(Player player, Hero hero)
        {
            if (hero == null) return "not owned";
            if (hero.Locked) return "locked";
            if (InAnyDeck(player, hero.Id)) return "in a deck";
            if (hero.Id == player.LeaderHeroId) return "the leader";
            return null;
        }

        /// <summary>A hero of this level is mastered (the collection's flag 2); the data's HeroLevel rows go on
        /// for transcended heroes.</summary>
        public const int MasterLevel = 30;

        /// <summary>The highest level a hero may reach: 30, and OtherData TranscendPlusMaxLevel more for each transcendence
        /// (fcCharacterObject.p_iMaxLevel).</summary>
        int MaxLevel(Hero hero)
        {
            return MasterLevel + Setting("TranscendPlusMaxLevel") * hero.Transcend;
        }

        public static HeroInfo HeroInfoOf(Hero hero)
        {
            HeroInfo info = new HeroInfo
            {
                id = hero.Id,
                key = hero.Key,
                level = hero.Level,
                exp = hero.Exp,
                state = hero.State,
                reinforcement = hero.Reinforcement,
                transcend = hero.Transcend,
                item_tap = hero.ItemTab,
                hero_lock = hero.Locked,
            };
            Array.Copy(hero.Worn[hero.ItemTab], info.item, 3);
            Array.Copy(hero.Disarmed[hero.ItemTab], info.unequipcnt, 3);
            Array.Copy(hero.Awakening, info.awakening_skill_key, 3);
            DarkDungeonHeroInfo(hero, info); // DarkDungeon.cs
            DarkRaidHeroInfo(hero, info); // Raids.cs
            return info;
        }

        /// <summary>
        /// Pushed with the player's state at login: the heroes collected (1 owned, 2 mastered at the
        /// highest level) by the data's PlayerIndex, the hero slots and the time-attack buff in force.
        /// </summary>
        void SendHeroState(Player player)
        {
            if (player.HeroSlots == 0)
                player.HeroSlots = Setting("StartHeroSlot", 40);
            CollectionInfoAck collection = new CollectionInfoAck { tmp1 = (long)player.No };
            lock (player)
            {
                foreach (Hero hero in player.Heroes)
                {
                    var row = CharacterRow(hero.Key);
                    int index = row != null ? (int)row["PlayerIndex"] - 1 : -1;
                    if (index >= 0 && index < collection.collection.Length)
                        collection.collection[index] = (byte)Math.Max(collection.collection[index], hero.Level >= MasterLevel ? 2 : 1);
                }
            }
            Send(collection);
            Send(new GetPlayerExpandableInfoAck { tmp1 = (long)player.No, hero_slot = (byte)Math.Min(255, player.HeroSlots), time_attack_point = player.TimeAttackPoint,
                novice_hero_shop_next_day_remain_time = SecondsToNextDay(), // the free draws' daily reset (Shop.cs)
                timeattack_buff_key = (ushort)player.TimeAttackBuffKey, timeattack_buff_time = TimeAttackBuffSeconds(player), // Battle.cs
                is_set_dark_dungeon_defence_deck = DarkDungeonDefenceSet(player) }); // DarkDungeon.cs
        }

        void SendDeck(Player player, byte deckNo)
        {
            Send(new GetHeroDeckAck { tmp1 = player.No, deck_no = deckNo, hero_id = (ulong[])player.Decks[deckNo].Clone() });
        }

        /// <summary>A deck's rule: at least one hero, each owned, none twice, no two of the same hero key (0: fine).</summary>
        byte DeckRefusal(Player player, ulong[] ids)
        {
            var heroes = ids.Where(id => id != 0).Select(id => FindHero(player, id)).ToList();
            if (heroes.Count == 0 || heroes.Any(h => h == null))
                return (byte)SetHeroDeckAck.Result.NO_HERO_IN_DECK;
            if (heroes.Select(h => h.Id).Distinct().Count() != heroes.Count)
                return (byte)SetHeroDeckAck.Result.EQUAL_HERO_IN_DECK;
            if (heroes.Select(h => h.Key).Distinct().Count() != heroes.Count)
                return (byte)SetHeroDeckAck.Result.EQUAL_ADVANCEMENT_HERO_IN_DECK;
            return 0;
        }

        [On(PacketType.Packet_SetHeroDeckReq)]
        void SetHeroDeck(SetHeroDeckReq req)
        {
            Player player = Me;
            if (player == null) return;
            byte result;
            lock (player)
            {
                result = DeckRefusal(player, req.hero_id);
                if (result == 0)
                    player.Decks[player.DeckNo] = (ulong[])req.hero_id.Clone();
            }
            Log("   deck " + player.DeckNo + " <- " + string.Join(",", req.hero_id) + " -> result " + result);
            Send(new SetHeroDeckAck { tmp1 = player.No, result = result });
            if (result == 0)
                SendDeck(player, player.DeckNo);
        }

        [On(PacketType.Packet_SetPvpHeroDeckReq)]
        void SetPvpHeroDeck(SetPvpHeroDeckReq req)
        {
            Player player = Me;
            if (player == null) return;
            byte result;
            lock (player)
            {
                byte refusal = DeckRefusal(player, req.hero_id);
                // The PVP deck's own codes: 10 two of the same hero, 1 any other refusal.
                result = refusal == 0 ? (byte)0 : refusal == (byte)SetHeroDeckAck.Result.NO_HERO_IN_DECK ? (byte)1 : (byte)10;
                if (result == 0)
                    player.Decks[99] = (ulong[])req.hero_id.Clone();
            }
            Log("   PVP deck <- " + string.Join(",", req.hero_id) + " -> result " + result);
            Send(new SetPvpHeroDeckAck { tmp1 = player.No, result = result, hero_id = (ulong[])player.Decks[99].Clone() });
        }

        [On(PacketType.Packet_ChangeHeroDeckReq)]
        void ChangeHeroDeck(ChangeHeroDeckReq req)
        {
            Player player = Me;
            if (player == null) return;
            // The decks a player may use: PlayerLevel MultiDeck of its level.
            var level = _server.Accounts.Start.Row("PlayerLevel", player.Level);
            int decks = level != null ? (int)level["MultiDeck"] : 1;
            byte deckNo = req.deck_no;
            if (deckNo >= decks)
            {
                Log("   deck " + deckNo + " not open at level " + player.Level + " (" + decks + " decks): stays " + player.DeckNo);
                deckNo = player.DeckNo;
            }
            if (!player.Decks.ContainsKey(deckNo))
            {
                player.Decks[deckNo] = new ulong[5];
                SendDeck(player, deckNo);
            }
            player.DeckNo = deckNo;
            Log("   deck -> " + deckNo);
            Send(new ChangeHeroDeckAck { tmp1 = player.No, deck_no = deckNo });
        }

        [On(PacketType.Packet_HeroLevelUpReq)]
        void HeroLevelUp(HeroLevelUpReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero hero = FindHero(player, req.hero_no);
            if (hero == null)
            {
                Log("   no hero " + req.hero_no);
                return;
            }
            fcE_GRADE_TYPE grade = GradeOf(hero.Key);
            int from = hero.Level, to = req.level;
            // Per level: OtherData HeroLevelUp_GoldCost times the grade's HeroLevelUp_HeroGradeConstant_<Grade>,
            // for each level from the next to the wanted one.
            int unit = Setting("HeroLevelUp_GoldCost") * Setting("HeroLevelUp_HeroGradeConstant_" + grade);
            // During the level-up tutorial (24) the client skips the gold check: that level-up is free and
            // completes the tutorial (Tutorial.cs).
            bool tutorial = RunningTutorial(player) == 24;
            long cost = tutorial ? 0 : (long)(to * (to + 1) - from * (from + 1)) / 2 * unit;
            int limit = Setting("HeroLevelUp_LimitHeroGrade", (int)fcE_GRADE_TYPE.Count);
            string refusal = to <= from || to > MaxLevel(hero) ? "level " + to + " out of " + (from + 1) + ".." + MaxLevel(hero)
                : (int)grade > limit ? "grade " + grade + " above " + (fcE_GRADE_TYPE)limit
                : _server.Accounts.Start.Row("HeroLevel", to) == null ? "no HeroLevel row " + to
                : cost > player.Gold ? "not enough gold (" + cost + " > " + player.Gold + ")" : null;
            if (refusal == null)
            {
                player.Gold -= (int)cost;
                hero.Level = (short)to;
                hero.Exp = 0;
            }
            Log("   hero " + hero.Id + " level " + from + " -> " + to + ", cost " + cost + ": " + (refusal ?? "done") + ", gold " + player.Gold);
            // The level and exp as the server keeps them, and the gold after (unchanged on a refusal).
            Send(new UpdateHeroLevelAndExpAck { tmp1 = player.No, id = hero.Id, level = hero.Level, exp = hero.Exp, result_gold = player.Gold });
            if (refusal == null && from < MasterLevel && to >= MasterLevel)
                SendCollection(player); // mastered (Quests.cs)
            if (refusal == null && tutorial)
                CompleteTutorial(player, 24, true);
        }

        [On(PacketType.Packet_SellHeroReq)]
        void SellHero(SellHeroReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero hero = FindHero(player, req.id);
            string refusal = MaterialRefusal(player, hero);
            if (refusal == null)
            {
                player.Gold += fcFormula.SellHero(GradeOf(hero.Key), hero.Level);
                player.Heroes.Remove(hero);
            }
            Log("   sell hero " + req.id + ": " + (refusal ?? "sold") + ", gold " + player.Gold);
            Send(new SellHeroAck { tmp1 = player.No, result = (byte)(refusal == null ? 0 : 1), hero_id = req.id, result_money = (uint)player.Gold });
        }

        [On(PacketType.Packet_HeroLockReq)]
        void HeroLock(HeroLockReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero hero = FindHero(player, req.hero_id);
            if (hero == null)
            {
                Log("   no hero " + req.hero_id);
                return;
            }
            hero.Locked = req.do_lock;
            Log("   hero " + hero.Id + (hero.Locked ? " locked" : " unlocked"));
            Send(new HeroLockAck { tmp1 = player.No, hero_id = hero.Id, do_lock = hero.Locked });
        }

        [On(PacketType.Packet_SetRepresentativeHeroReq)]
        void SetRepresentativeHero(SetRepresentativeHeroReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero hero = FindHero(player, req.hero_no);
            if (hero != null)
                player.LeaderHeroId = hero.Id;
            Log("   leader " + req.hero_no + (hero != null ? "" : ": not owned"));
            Send(new SetRepresentativeHeroAck { tmp1 = player.No, result = (byte)(hero != null ? 0 : 1), hero_no = player.LeaderHeroId });
        }

        [On(PacketType.Packet_ExpandHeroSlotReq)]
        void ExpandHeroSlot(ExpandHeroSlotReq req)
        {
            Player player = Me;
            if (player == null) return;
            if (player.HeroSlots == 0)
                player.HeroSlots = Setting("StartHeroSlot", 40);
            // The price the client's slot panel shows: fcFormula.ExpandSlotNeedGold of the slots held, one more
            // for each further slot; -1 past the last slot.
            long cost = 0;
            for (int slot = player.HeroSlots; slot < player.HeroSlots + req.slot_count; slot++)
            {
                int gold = fcFormula.ExpandSlotNeedGold(slot);
                cost = gold < 0 || cost < 0 ? -1 : cost + gold;
            }
            byte result = (byte)(req.slot_count == 0 || cost < 0 ? 2 : cost > player.Gold ? 1 : 0);
            if (result == 0)
            {
                player.Gold -= (int)cost;
                player.HeroSlots += req.slot_count;
            }
            Log("   expand hero slots by " + req.slot_count + ", cost " + cost + " -> result " + result + ", slots " + player.HeroSlots + ", gold " + player.Gold);
            Send(new ExpandHeroSlotAck { tmp1 = (long)player.No, result = result, result_slot = (byte)Math.Min(255, player.HeroSlots), result_gold = player.Gold });
        }

        /// <summary>The game keeps a hero's reinforcement as level x 100 + points (fcCharacterObject
        /// p_iUpgradeLevel / p_iUpgradePoint): up to fcE_HERO_UPGRADE.Max levels; a failure adds the OtherType
        /// UpgradeFailed points of the two grades, and 100 points make the next try succeed.</summary>
        [On(PacketType.Packet_ReinforceHeroReq)]
        void ReinforceHero(ReinforceHeroReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero master = FindHero(player, req.master_hero_id), slave = FindHero(player, req.slave_hero_id);
            fcE_GRADE_TYPE grade = master != null ? GradeOf(master.Key) : fcE_GRADE_TYPE.Normal;
            int level = master != null ? master.Reinforcement / 100 : 0, points = master != null ? master.Reinforcement % 100 : 0;
            // During the combine tutorial (12) the client skips the gold check and goes on only after a
            // success: that reinforcement is free, succeeds, and completes the tutorial (Tutorial.cs).
            bool tutorial = RunningTutorial(player) == 12;
            int cost = master != null && !tutorial ? UpgradeGold(grade, level) : 0;
            string refusal = master == null ? "no hero " + req.master_hero_id
                : slave == master ? "the hero itself as material"
                : MaterialRefusal(player, slave) ?? (level >= (int)fcE_HERO_UPGRADE.Max ? "reinforced to the most" : null)
                ?? (cost > player.Gold ? "not enough gold (" + cost + ")" : null);
            bool success = false;
            if (refusal == null)
            {
                // The chance falls with each grade the material stands below the hero.
                int failPoints = UpgradeFailedPoints(grade, GradeOf(slave.Key));
                success = tutorial || points + failPoints >= 100 || Dice.NextDouble() * 100 < fcFormula.UpgradeRate(grade, GradeOf(slave.Key));
                player.Gold -= cost;
                player.Heroes.Remove(slave);
                master.Reinforcement = (ushort)(success ? (level + 1) * 100 : level * 100 + Math.Min(99, points + failPoints));
            }
            Log("   reinforce " + req.master_hero_id + " with " + req.slave_hero_id + ": " + (refusal ?? (success ? "success" : "failed"))
                + ", +" + (master != null ? master.Reinforcement / 100 : 0) + " " + (master != null ? master.Reinforcement % 100 : 0) + "/100, gold " + player.Gold);
            Send(new ReinforceHeroAck
            {
                tmp1 = player.No, result = (byte)(refusal == null ? 0 : 1), success = success, master_hero_id = req.master_hero_id,
                result_reinforcement = master != null ? master.Reinforcement : (ushort)0, slave_hero_id = refusal == null ? req.slave_hero_id : 0,
                result_money = (uint)player.Gold,
            });
            if (tutorial && success)
                CompleteTutorial(player, 12, true); // Tutorial.cs
            if (refusal == null)
                Progress(player, "UpgradeHero", 1); // Quests.cs
        }

        /// <summary>The points a failed reinforcement adds: OtherType UpgradeFailed (Param1 points, Param2 the hero's
        /// grade + 1, Param3 the material's grade + 1).</summary>
        int UpgradeFailedPoints(fcE_GRADE_TYPE grade, fcE_GRADE_TYPE material)
        {
            var row = _server.Accounts.Start.Rows("OtherType").Find(r => (string)r["Type"] == "UpgradeFailed"
                && (int)r["Param2"] == (int)grade + 1 && (int)r["Param3"] == (int)material + 1);
            return row != null && grade != material ? (int)row["Param1"] : 0;
        }

        /// <summary>fcFormula.UpgradeGold of the GLOBAL service, with OtherData HeroUpgradeGoldRate (Float1).</summary>
        int UpgradeGold(fcE_GRADE_TYPE grade, int reinforcement)
        {
            var row = _server.Accounts.Start.Rows("OtherData").Find(r => (string)r["Name"] == "HeroUpgradeGoldRate");
            float rate = row != null ? (float)row["Float1"] : 1f;
            return (int)((1 + (int)grade * 1.2f) * (500 + reinforcement * 300) * rate);
        }

        [On(PacketType.Packet_TranscendHeroReq)]
        void TranscendHero(TranscendHeroReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero hero = FindHero(player, req.transcend_hero_no), material = FindHero(player, req.material_hero_no);
            int cost = hero != null ? fcFormula.TranscendGold(GradeOf(hero.Key)) : 0;
            // The material is a hero of the same key; the hero must be at its highest level.
            string refusal = hero == null ? "no hero " + req.transcend_hero_no
                : material == hero ? "the hero itself as material"
                : MaterialRefusal(player, material) ?? (material.Key != hero.Key ? "material of another hero" : null)
                ?? (hero.Level < MaxLevel(hero) ? "below level " + MaxLevel(hero) : null)
                ?? (hero.Transcend >= OtherTypeValue("MaxTranscendence", GradeOf(hero.Key)) ? "transcended to the most" : null)
                ?? (cost > player.Gold ? "not enough gold (" + cost + ")" : null);
            if (refusal == null)
            {
                player.Gold -= cost;
                player.Heroes.Remove(material);
                hero.Transcend++;
            }
            Log("   transcend " + req.transcend_hero_no + " with " + req.material_hero_no + ": " + (refusal ?? "done") + ", gold " + player.Gold);
            Send(new TranscendHeroAck
            {
                tmp1 = player.No, result = (byte)(refusal == null ? 0 : 1), transcend_hero_no = req.transcend_hero_no, material_hero_no = req.material_hero_no,
                result_transcendence = hero != null ? hero.Transcend : (byte)0, result_gold = (uint)player.Gold, current_hero_exp = hero != null ? (uint)hero.Exp : 0,
            });
        }

        /// <summary>The heroes a player can get (Character rows with a PlayerIndex) of a grade, but for one key.</summary>
        List<int> HeroKeysOfGrade(fcE_GRADE_TYPE grade, int except)
        {
            return _server.Accounts.Start.Rows("Character")
                .Where(r => (int)r["PlayerIndex"] > 0 && (int)r["Key"] != except && (string)r["Grade"] == grade.ToString())
                .Select(r => (int)r["Key"]).ToList();
        }

        [On(PacketType.Packet_ChangeHeroReq)]
        void ChangeHero(ChangeHeroReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero hero = FindHero(player, req.change_hero_no);
            fcE_GRADE_TYPE grade = hero != null ? GradeOf(hero.Key) : fcE_GRADE_TYPE.Normal;
            // The OtherType HeroChangeGold row of the grade: gold (Param2), or carats (Param3) from
            // AncientEpic up, as the client's change panel prices it; no row, no change.
            bool byCarat = grade >= fcE_GRADE_TYPE.AncientEpic;
            var price = _server.Accounts.Start.Rows("OtherType").Find(r => (string)r["Type"] == "HeroChangeGold" && (int)r["Param1"] == (int)grade + 1);
            int cost = price == null ? 0 : (int)price[byCarat ? "Param3" : "Param2"];
            List<int> keys = hero != null ? HeroKeysOfGrade(grade, hero.Key) : new List<int>();
            string refusal = hero == null ? "no hero " + req.change_hero_no
                : hero.Locked ? "locked"
                : price == null || cost <= 0 ? "grade " + grade + " cannot be changed"
                : keys.Count == 0 ? "no other hero of grade " + grade
                : (byCarat ? cost > Carats(player) : cost > player.Gold) ? "not enough " + (byCarat ? "carats" : "gold") + " (" + cost + ")" : null;
            Hero changed = null;
            if (refusal == null)
            {
                if (byCarat) SpendCarats(player, cost); else player.Gold -= cost;
                // The hero becomes another of its grade under a new uid, keeping its level and place.
                changed = new Hero { Id = player.NextUid++, Key = (short)keys[Dice.Next(keys.Count)], Level = hero.Level, Exp = hero.Exp };
                player.Heroes[player.Heroes.IndexOf(hero)] = changed;
                foreach (ulong[] deck in player.Decks.Values)
                    for (int i = 0; i < deck.Length; i++)
                        if (deck[i] == hero.Id) deck[i] = changed.Id;
                if (player.LeaderHeroId == hero.Id) player.LeaderHeroId = changed.Id;
            }
            Log("   change hero " + req.change_hero_no + ": " + (refusal ?? "now " + changed.Key + " (" + changed.Id + ")") + ", gold " + player.Gold + ", carats " + Carats(player));
            Send(new ChangeHeroAck
            {
                tmp1 = player.No, result = (byte)(refusal == null ? 0 : 1), change_hero_no = req.change_hero_no,
                result_hero_key = (ushort)(changed != null ? changed.Key : 0), new_hero_no = changed != null ? changed.Id : 0,
                result_gold = (uint)player.Gold, result_carat_purchase = (uint)player.CaratPurchase, result_carat_reward = (uint)player.CaratReward,
            });
        }

        /// <summary>
        /// The combination rule: two heroes of the same grade give one of four heroes of the
        /// next grade (of the same grade when the data has none higher), offered by SetCombineHeroReq
        /// and chosen by CombineHeroReq.
        /// </summary>
        [On(PacketType.Packet_SetCombineHeroReq)]
        void SetCombineHero(SetCombineHeroReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero first = FindHero(player, req.hero_no1), second = FindHero(player, req.hero_no2);
            string refusal = CombineRefusal(player, first, second);
            ushort[] offer = new ushort[4];
            if (refusal == null)
            {
                offer = CombineOffer(first);
                player.CombineOffers[(first.Id, second.Id)] = offer;
            }
            Log("   combine offer " + req.hero_no1 + " + " + req.hero_no2 + ": " + (refusal ?? string.Join(",", offer)));
            Send(new SetCombineHeroAck
            {
                account_no = player.No, result = (byte)(refusal == null ? 0 : 1), hero_no1 = req.hero_no1, hero_no2 = req.hero_no2,
                select_hero_key1 = offer[0], select_hero_key2 = offer[1], select_hero_key3 = offer[2], select_hero_key4 = offer[3],
            });
        }

        /// <summary>Two heroes of one grade, free to use, each of level 30 and reinforced to the most
        /// (fcUIM_Hero.CheckCombination).</summary>
        string CombineRefusal(Player player, Hero first, Hero second)
        {
            return first == null || second == null || first == second ? "two heroes needed"
                : MaterialRefusal(player, first) ?? MaterialRefusal(player, second)
                ?? (GradeOf(first.Key) != GradeOf(second.Key) ? "heroes of two grades" : null)
                ?? (first.Level < 30 || second.Level < 30 || first.Reinforcement / 100 < (int)fcE_HERO_UPGRADE.Max
                    || second.Reinforcement / 100 < (int)fcE_HERO_UPGRADE.Max ? "not level 30 and +" + (int)fcE_HERO_UPGRADE.Max : null);
        }

        /// <summary>Four heroes of the grade above the hero's (of its own grade when the data has none higher), drawn
        /// at random, a hero again when there are fewer (the result panel shows four, fcUIM_Hero_Combine_ResultPanel).</summary>
        ushort[] CombineOffer(Hero hero)
        {
            fcE_GRADE_TYPE grade = GradeOf(hero.Key);
            List<int> keys = grade + 1 < fcE_GRADE_TYPE.Count ? HeroKeysOfGrade(grade + 1, 0) : new List<int>();
            if (keys.Count == 0)
                keys = HeroKeysOfGrade(grade, 0);
            ushort[] offer = new ushort[4];
            keys = keys.OrderBy(k => Dice.Next()).ToList();
            for (int i = 0; i < offer.Length && keys.Count > 0; i++)
                offer[i] = (ushort)keys[i % keys.Count];
            return offer;
        }

        [On(PacketType.Packet_CombineHeroReq)]
        void CombineHero(CombineHeroReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero first = FindHero(player, req.first_hero_no), second = FindHero(player, req.second_hero_no);
            // The hero chosen from SetCombineHeroReq's offer; with none chosen (the combine screen
            // that asks for no offer) the first of a new offer.
            player.CombineOffers.TryGetValue((req.first_hero_no, req.second_hero_no), out ushort[] offer);
            string refusal = CombineRefusal(player, first, second)
                ?? (req.select_hero_Key != 0 && (offer == null || !offer.Contains(req.select_hero_Key)) ? "hero " + req.select_hero_Key + " not offered" : null);
            ushort key = req.select_hero_Key != 0 || refusal != null ? req.select_hero_Key : CombineOffer(first)[0];
            if (refusal == null && key == 0)
                refusal = "no hero to make";
            Hero made = null;
            if (refusal == null)
            {
                player.CombineOffers.Remove((first.Id, second.Id));
                player.Heroes.Remove(first);
                player.Heroes.Remove(second);
                made = new Hero { Id = player.NextUid++, Key = (short)key };
                player.Heroes.Add(made);
            }
            Log("   combine " + req.first_hero_no + " + " + req.second_hero_no + ": " + (refusal ?? "made " + made.Key + " (" + made.Id + ")"));
            Send(new CombineHeroAck
            {
                tmp1 = (long)player.No, result = (byte)(refusal == null ? 0 : 1), new_hero_no = made != null ? made.Id : 0,
                new_hero_key = (ushort)(made != null ? made.Key : 0), first_hero_no = req.first_hero_no, second_hero_no = req.second_hero_no,
            });
        }

        [On(PacketType.Packet_HeroAwakeningRandomReq)]
        void HeroAwakeningRandom(HeroAwakeningRandomReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero hero = FindHero(player, req.hero_id);
            var data = _server.Accounts.Start;
            fcE_GRADE_TYPE grade = hero != null ? GradeOf(hero.Key) : fcE_GRADE_TYPE.Normal;
            // The cost: the AwakeningResource row of the hero's grade and the step; the skills: the
            // Awakening rows of the hero's AwakeningGroupKey and the step, SkillKey..SkillKeyEnd.
            var cost = data.Rows("AwakeningResource").Find(r => (string)r["HeroGrade"] == grade.ToString() && (int)r["AwakeningStep"] == req.step);
            int group = hero != null ? (int)CharacterRow(hero.Key)["AwakeningGroupKey"] : 0;
            var skills = data.Rows("Awakening").Where(r => (int)r["GroupKey"] == group && (int)r["AwakeningStep"] == req.step)
                .SelectMany(r => Enumerable.Range((int)r["SkillKey"], (int)r["SkillKeyEnd"] - (int)r["SkillKey"] + 1)).Distinct().ToList();
            int[] need = new int[7];
            for (int i = 0; cost != null && i < 6; i++)
                need[i] = (int)cost["Material" + (i + 1)];
            string refusal = hero == null ? "no hero " + req.hero_id
                : req.step < 1 || req.step > Setting("AwakeningStep", 3) || hero.Awakening[req.step - 1] != 0 || (req.step > 1 && hero.Awakening[req.step - 2] == 0) ? "step " + req.step + " not next"
                : cost == null || skills.Count == 0 ? "no awakening data for " + grade + " step " + req.step
                : (int)cost["Gold"] > player.Gold ? "not enough gold (" + cost["Gold"] + ")"
                : (int)cost["Carat"] > Carats(player) ? "not enough carats (" + cost["Carat"] + ")"
                : need[0] > player.TimeAttackPoint || Enumerable.Range(1, 6).Any(i => need[i] > player.Materials[i]) ? "not enough materials (" + string.Join(",", need) + ")" : null;
            uint[] offer = new uint[4];
            if (refusal == null)
            {
                player.Gold -= (int)cost["Gold"];
                SpendCarats(player, (int)cost["Carat"]);
                player.TimeAttackPoint -= need[0];
                for (int i = 1; i < 7; i++)
                    player.Materials[i] -= need[i];
                skills = skills.OrderBy(k => Dice.Next()).Take(4).ToList();
                for (int i = 0; i < skills.Count; i++)
                    offer[i] = (uint)skills[i];
                player.AwakeningOffers[hero.Id] = offer;
            }
            Log("   awakening offer " + req.hero_id + " step " + req.step + ": " + (refusal ?? string.Join(",", offer)) + ", gold " + player.Gold);
            Send(new HeroAwakeningRandomAck
            {
                tmp1 = player.No, result = (byte)(refusal == null ? 0 : 1), hero_id = req.hero_id, step = req.step, random_skill_key = offer,
                result_gold = (uint)player.Gold, result_carat_purchase = player.CaratPurchase, result_carat_reward = player.CaratReward,
                result_material = (int[])player.Materials.Clone(),
            });
        }

        [On(PacketType.Packet_HeroAwakeningSelectReq)]
        void HeroAwakeningSelect(HeroAwakeningSelectReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero hero = FindHero(player, req.hero_id);
            uint[] offer = null;
            if (hero != null)
                player.AwakeningOffers.TryGetValue(hero.Id, out offer);
            int step = hero != null ? Array.IndexOf(hero.Awakening, 0) + 1 : 0;
            string refusal = hero == null ? "no hero " + req.hero_id
                : offer == null || req.skill_key == 0 || !offer.Contains(req.skill_key) ? "skill " + req.skill_key + " not offered"
                : step < 1 ? "awakened fully" : null;
            if (refusal == null)
            {
                hero.Awakening[step - 1] = (int)req.skill_key;
                player.AwakeningOffers.Remove(hero.Id);
            }
            Log("   awaken " + req.hero_id + " step " + step + " skill " + req.skill_key + ": " + (refusal ?? "done"));
            Send(new HeroAwakeningSelectAck { tmp1 = player.No, result = (byte)(refusal == null ? 0 : 1), hero_id = req.hero_id, step = (byte)Math.Max(0, step), skill_key = req.skill_key });
        }

        /// <summary>
        /// The promotion rules: the hero's grade must be at least OtherData HeroPromotionNeedGrade and
        /// below HeroPromotionLimitGrade, its level at least HeroPromotionNeedLevel, and the Promotion
        /// row of its grade and type names the material count; the new key is the Character row's
        /// PromotionKey (PromotionHeroReq) or a random hero of the next grade (RandomPromotionHeroReq).
        /// </summary>
        string PromotionRefusal(Player player, Hero hero, int type, int materialNo, out int need)
        {
            need = 0;
            if (hero == null) return "no hero";
            fcE_GRADE_TYPE grade = GradeOf(hero.Key);
            var row = _server.Accounts.Start.Rows("Promotion").Find(r => (string)r["HeroGrade"] == grade.ToString() && (int)r["PromotionType"] == type);
            if (row != null && materialNo >= 4 && materialNo < 7)
                need = (int)row["Material" + (materialNo + 1)];
            if ((int)grade < Setting("HeroPromotionNeedGrade") || (int)grade >= Setting("HeroPromotionLimitGrade", (int)fcE_GRADE_TYPE.Count)) return "grade " + grade + " cannot be promoted";
            if (hero.Level < Setting("HeroPromotionNeedLevel")) return "below level " + Setting("HeroPromotionNeedLevel");
            if (row == null || need == 0) return "no Promotion row for " + grade + " type " + type;
            if (player.Materials[materialNo] < need) return "not enough material " + (materialNo + 1) + " (" + need + ")";
            return null;
        }

        [On(PacketType.Packet_PromotionHeroReq)]
        void PromotionHero(PromotionHeroReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero hero = FindHero(player, req.hero_no);
            const int material = (int)fcE_AWAKENING_MATERAIL_TYPE.Material5;
            string refusal = PromotionRefusal(player, hero, 1, material, out int need);
            int next = hero != null ? (int)CharacterRow(hero.Key)["PromotionKey"] : 0;
            if (refusal == null && (next == 0 || CharacterRow(next) == null))
                refusal = "no PromotionKey";
            if (refusal == null)
            {
                player.Materials[material] -= need;
                hero.Key = (short)next;
            }
            Log("   promote " + req.hero_no + ": " + (refusal ?? "now " + next));
            // The client puts new_hero_data in place of the hero (the same uid, the new key).
            Send(new PromotionHeroAck
            {
                account_no = player.No, result = (byte)(refusal == null ? 0 : 1), hero_no = req.hero_no, reuslt_material_no = material,
                result_material_value = player.Materials[material], new_hero_data = hero != null ? HeroInfoOf(hero) : null,
            });
        }

        [On(PacketType.Packet_RandomPromotionHeroReq)]
        void RandomPromotionHero(RandomPromotionHeroReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero hero = FindHero(player, req.hero_no);
            const int material = (int)fcE_AWAKENING_MATERAIL_TYPE.Material6;
            string refusal = PromotionRefusal(player, hero, 2, material, out int need);
            List<int> keys = hero != null ? HeroKeysOfGrade(GradeOf(hero.Key) + 1, 0) : new List<int>();
            if (refusal == null && keys.Count == 0)
                refusal = "no hero of the next grade";
            Hero made = null;
            if (refusal == null)
            {
                player.Materials[material] -= need;
                made = new Hero { Id = player.NextUid++, Key = (short)keys[Dice.Next(keys.Count)], Level = hero.Level, Exp = hero.Exp };
                player.Heroes[player.Heroes.IndexOf(hero)] = made;
                foreach (ulong[] deck in player.Decks.Values)
                    for (int i = 0; i < deck.Length; i++)
                        if (deck[i] == hero.Id) deck[i] = made.Id;
                if (player.LeaderHeroId == hero.Id) player.LeaderHeroId = made.Id;
            }
            Log("   random promote " + req.hero_no + ": " + (refusal ?? "now " + made.Key + " (" + made.Id + ")"));
            Send(new RandomPromotionHeroAck
            {
                account_no = player.No, result = (byte)(refusal == null ? 0 : 1), hero_no = req.hero_no, new_hero_no = made != null ? made.Id : 0,
                new_hero_key = (ushort)(made != null ? made.Key : 0), reuslt_material_no = material, result_material_value = player.Materials[material],
            });
        }

        [On(PacketType.Packet_TranscendItemHeroReq)]
        void TranscendItemHero(TranscendItemHeroReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero hero = FindHero(player, req.transcend_hero_no);
            const int material = (int)fcE_AWAKENING_MATERAIL_TYPE.Material7;
            string refusal = PromotionRefusal(player, hero, 3, material, out int need);
            if (refusal == null && (int)GradeOf(hero.Key) >= Setting("HeroTranscendItemLimitGrade", (int)fcE_GRADE_TYPE.Count))
                refusal = "grade above HeroTranscendItemLimitGrade";
            if (refusal == null)
            {
                player.Materials[material] -= need;
                hero.Transcend++;
            }
            Log("   transcend " + req.transcend_hero_no + " with material 7: " + (refusal ?? "transcendence " + hero.Transcend));
            Send(new TranscendItemHeroAck
            {
                account_no = player.No, result = (byte)(refusal == null ? 0 : 1), hero_no = req.transcend_hero_no, material_no = material,
                material_value = need, result_material = player.Materials[material], result_transcendence = hero != null ? hero.Transcend : (byte)0,
                currnet_hero_exp = hero != null ? (uint)hero.Exp : 0,
            });
        }

        [On(PacketType.Packet_ResurrectHeroReq)]
        void ResurrectHero(ResurrectHeroReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero hero = FindHero(player, req.hero_id);
            var type = (fcE_HERO_REVIVE_MONEY_TYPE)req.money_type;
            // Gold: fcFormula.ReviveGold of the hero, and the revival takes OtherData ReviveTime
            // seconds per level; carats: OtherData ReviveCarat, at once; free: ReviveTime seconds per level.
            int cost = hero == null ? 0 : type == fcE_HERO_REVIVE_MONEY_TYPE.Gold ? fcFormula.ReviveGold(hero.Level, GradeOf(hero.Key))
                : type == fcE_HERO_REVIVE_MONEY_TYPE.Cash ? Setting("ReviveCarat", 10) : 0;
            string refusal = hero == null ? "no hero " + req.hero_id
                : hero.Alive != fcE_HERO_ALIVE_STATE.Dead ? "not dead"
                : (type == fcE_HERO_REVIVE_MONEY_TYPE.Cash ? cost > Carats(player) : cost > player.Gold) ? "not enough " + type : null;
            uint seconds = 0;
            if (refusal == null)
            {
                if (type == fcE_HERO_REVIVE_MONEY_TYPE.Cash) SpendCarats(player, cost); else player.Gold -= cost;
                seconds = type == fcE_HERO_REVIVE_MONEY_TYPE.Cash ? 0 : (uint)(Setting("ReviveTime") * hero.Level);
                hero.RevivedAt = DateTime.UtcNow.AddSeconds(seconds);
                hero.Alive = seconds > 0 ? fcE_HERO_ALIVE_STATE.Revive : fcE_HERO_ALIVE_STATE.Alive;
                SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
            }
            Log("   revive " + req.hero_id + " by " + type + " " + cost + ": " + (refusal ?? hero.Alive + ", " + seconds + " s") + ", gold " + player.Gold);
            Send(new ResurrectHeroAck { tmp1 = player.No, hero_id = req.hero_id, state = hero != null ? hero.State : (byte)0, resurrection_time = seconds, result_gold = (uint)player.Gold });
        }

        [On(PacketType.Packet_CompleteResurrectionReq)]
        void CompleteResurrection(CompleteResurrectionReq req)
        {
            Player player = Me;
            if (player == null) return;
            Hero hero = FindHero(player, req.hero_id);
            if (hero == null) return;
            uint left = (uint)Math.Max(0, Math.Ceiling((hero.RevivedAt - DateTime.UtcNow).TotalSeconds));
            if (hero.Alive == fcE_HERO_ALIVE_STATE.Revive && left == 0)
                hero.Alive = fcE_HERO_ALIVE_STATE.Alive;
            Log("   revival of " + req.hero_id + ": " + hero.Alive + ", " + left + " s left");
            Send(new CompleteResurrectionAck { tmp1 = player.No, hero_id = req.hero_id, resurrection_time = left });
        }
    }
}
