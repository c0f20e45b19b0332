// Stand-in for the game server: the dark dungeon. Its season is the server's (DarkDungeonSeasonDays
// of OtherData long; at its end, or on the console line `darkdungeon end`, the next one starts and
// FinishDarkDungeonAck tells the players logged in). A player keeps an
// attack and a defence deck, the buff grades bought with gold (EventBuff rows of the four dark
// dungeon buff types, price Param2 by grade), the dark coins of its defences and its heroes' dark
// dungeon state (dead, resurrected, recovered for carats: OtherData DarkDungeonRevivalCarat1-3,
// DarkDungeonHeroRefreshCarat1-3). An opponent is another player's defence deck, else the monsters of
// the DarkDungeon floor's map. The shop sells the Reward rows of group OtherData DarkDungeonShopGroup
// for dark coins (a row's Param1 is its price).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using IxlaBex;

namespace GameServer
{
    public partial class Hero
    {
        public bool DarkDungeonDead;
        public byte DarkDungeonResurrects;
        public byte DarkDungeonRecoveries;
        /// <summary>The hero's dark dungeon vitality (the game lets a hero below 30 not attack): the share of its HP left at its last fight's end, 0 once fallen, 100 again revived or recovered.</summary>
        public ushort DarkDungeonVitality = 100;
    }

    public partial class Player
    {
        public ulong[] DarkDungeonAttackDeck = new ulong[5];
        public ulong[] DarkDungeonDefenceDeck = new ulong[5];
        public ushort[] DarkDungeonBuff = new ushort[4];
        public int DarkDungeonSeason;
        /// <summary>Dark coins earned by the defence deck, not received yet.</summary>
        public int DefenceCoins;
        public List<DarkDungeonDeckHistoryInfo> DefenceHistory = new List<DarkDungeonDeckHistoryInfo>();
        public List<int> DarkDungeonShopBought = new List<int>();
        /// <summary>The player whose defence this player fights next (0: the monsters).</summary>
        public ulong DarkDungeonOpponent;
        /// <summary>The dark dungeon floors cleared (GetPlayerBattleRecordAck dark_dungeon_clear_stage).</summary>
        public ushort ClearDarkDungeon;
    }

    public partial class Server
    {
        public int DarkDungeonSeason = 1;
        public DateTime DarkDungeonSeasonEnd = DateTime.MinValue;
        Timer _darkDungeonTimer;

        /// <summary>The season's length in seconds and what is left of it; the season's first ask starts its timer.</summary>
        public void DarkDungeonTimes(out int total, out long remain)
        {
            total = Accounts.Start.Setting("DarkDungeonSeasonDays", 7) * 86400;
            lock (this)
            {
                if (DarkDungeonSeasonEnd == DateTime.MinValue)
                {
                    DarkDungeonSeasonEnd = DateTime.UtcNow.AddSeconds(total);
                    int season = DarkDungeonSeason;
                    _darkDungeonTimer?.Dispose();
                    _darkDungeonTimer = new Timer(_ => EndDarkDungeonSeason(season), null, TimeSpan.FromSeconds(total), Timeout.InfiniteTimeSpan);
                }
                remain = Math.Max(0, (long)(DarkDungeonSeasonEnd - DateTime.UtcNow).TotalSeconds);
            }
        }

        /// <summary>
        /// The end of season <paramref name="season"/> (its timer's, or the console's): the next season
        /// starts, and FinishDarkDungeonAck tells the players logged in (the game resets its dark dungeon).
        /// </summary>
        void EndDarkDungeonSeason(int season)
        {
            lock (this)
            {
                if (season != DarkDungeonSeason)
                    return;
                DarkDungeonSeason++;
                DarkDungeonSeasonEnd = DateTime.MinValue;
            }
            Console.WriteLine("GameServer dark dungeon season " + DarkDungeonSeason);
            foreach (Connection connection in Connections())
            {
                try
                {
                    connection.Send(new FinishDarkDungeonAck());
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    // a connection closing now
                }
            }
        }

        [Command("darkdungeon")]
        void DarkDungeonCommand(string rest)
        {
            if (rest.Trim() != "end")
            {
                Console.WriteLine("GameServer darkdungeon end");
                return;
            }
            EndDarkDungeonSeason(DarkDungeonSeason);
        }
    }

    public partial class Connection
    {
        /// <summary>A hero's dark dungeon state in its HeroInfo (Heroes.cs HeroInfoOf).</summary>
        static void DarkDungeonHeroInfo(Hero hero, HeroInfo info)
        {
            info.vitality = hero.DarkDungeonVitality;
            info.dark_dungeon_hero_dead = hero.DarkDungeonDead;
            info.dark_dungeon_resurrect_cnt = hero.DarkDungeonResurrects;
            info.dark_dungeon_recovery_cnt = hero.DarkDungeonRecoveries;
        }

        Player DarkDungeonPlayer()
        {
            Player player = _account.Player;
            lock (player)
            {
                if (player.DarkDungeonSeason != _server.DarkDungeonSeason)
                {
                    // A new season: the cleared floor, buffs, decks, opponents and the dead heroes start again (fcPlayerInfo.ResetDarkDungeon).
                    player.DarkDungeonSeason = _server.DarkDungeonSeason;
                    player.ClearDarkDungeon = 0;
                    player.DarkDungeonBuff = new ushort[4];
                    player.DarkDungeonAttackDeck = new ulong[5];
                    player.DarkDungeonDefenceDeck = new ulong[5];
                    player.DarkDungeonOpponent = 0;
                    player.Heroes.ForEach(h => { h.DarkDungeonDead = false; h.DarkDungeonResurrects = 0; h.DarkDungeonRecoveries = 0; h.DarkDungeonVitality = 100; });
                }
            }
            return player;
        }

        /// <summary>The player's defence deck is set in the season now (an older season's is emptied at its next dark dungeon request).</summary>
        bool DarkDungeonDefenceSet(Player player)
        {
            return player.DarkDungeonSeason == _server.DarkDungeonSeason && Array.Exists(player.DarkDungeonDefenceDeck, id => id != 0);
        }

        DarkDungeonInfo DarkDungeonSeasonInfo()
        {
            _server.DarkDungeonTimes(out int total, out long remain);
            return new DarkDungeonInfo { _season_no = _server.DarkDungeonSeason, _total_time = total, _remain_time = remain, _state = remain > 0 ? 1 : 0 };
        }

        /// <summary>
        /// A dark dungeon fight: the attack deck (when set) against the opponent's defence deck, else
        /// the floor's monsters; each hero starts with its vitality's share of its HP. Its end (a lost
        /// fight's once it is left, as a retry fights on): the heroes that fell are dead until revived,
        /// the others keep their HP's share as vitality, and on a win the living heroes that did not
        /// fight regain OtherData DarkDungeonRecoverVitality (as the game, FinishBattleDarkDungeonAck); the
        /// opponent's defence keeps the fight in its history and, when it held, earns OtherData
        /// DarkDungeonDefenceReward dark coins; a win clears the floor. Against a defence the hit points
        /// change as the game's (fcCharacterObject.ComputeTotalStates): the attack team's by OtherData
        /// DarkDungeonHPRate, the defence's by the OtherType DarkDungeonHP row of the floor (Param4; 1 without one).
        /// The fight's time and state go to the game at its start (NotifyDarkDungeonBattleInfoAck).
        /// </summary>
        Battle DarkDungeonBattle(int planetKey, int mission, Fighter[] heroes, List<Fighter[]> waves)
        {
            Player player = DarkDungeonPlayer();
            StartData data = _server.Accounts.Start;
            Player opponent = player.DarkDungeonOpponent != 0 ? _server.Accounts.Players().Find(p => p.No == player.DarkDungeonOpponent) : null;
            if (Array.Exists(player.DarkDungeonAttackDeck, id => id != 0))
                heroes = Battle.DeckHeroes(data, player, player.DarkDungeonAttackDeck);
            foreach (Fighter fighter in heroes)
            {
                Hero hero = fighter != null ? player.Heroes.Find(h => h.Id == fighter.HeroId) : null;
                if (hero != null)
                    fighter.Hp = fighter.MaxHp * hero.DarkDungeonVitality / 100;
            }
            if (opponent != null)
            {
                Fighter[] defence = Battle.DeckHeroes(data, opponent, opponent.DarkDungeonDefenceDeck);
                foreach (Fighter fighter in defence)
                {
                    if (fighter != null)
                        fighter.Team = 1;
                }
                waves = new List<Fighter[]> { defence };
            }
            Battle battle = StartBattle(planetKey, mission, heroes, waves);
            if (opponent != null)
            {
                var floorRate = data.Rows("OtherType").Find(r => (string)r["Type"] == "DarkDungeonHP" && (int)r["Param1"] == player.ClearDarkDungeon + 1);
                DarkDungeonHp(heroes, battle.SettingFloat("DarkDungeonHPRate"));
                DarkDungeonHp(waves[0], floorRate != null ? (float)floorRate["Param4"] : 1f);
            }
            SendDarkDungeonBattleInfo(battle);
            battle.Ended += _darkDungeonResult = b =>
            {
                if (b.Over && !b.Finished)
                    return; // lost: a retry may fight on, the result waits for the fight's end (DarkDungeonLeft)
                _darkDungeonResult = null;
                FinishBattleDarkDungeonAck ack = new FinishBattleDarkDungeonAck { account_no = player.No, is_win = b.Won };
                List<Hero> leftOut;
                lock (player)
                {
                    for (int i = 0; i < b.Heroes.Length && i < ack.hero_no.Length; i++)
                    {
                        Hero hero = b.Heroes[i] != null ? player.Heroes.Find(h => h.Id == b.Heroes[i].HeroId) : null;
                        if (hero == null)
                            continue;
                        hero.DarkDungeonDead = !b.Heroes[i].Live;
                        hero.DarkDungeonVitality = (ushort)(hero.DarkDungeonDead ? 0 : Math.Max(1, b.Heroes[i].Hp * 100 / b.Heroes[i].MaxHp));
                        ack.hero_no[i] = hero.Id;
                        ack.is_dead[i] = hero.DarkDungeonDead;
                        ack.vitality[i] = hero.DarkDungeonVitality;
                    }
                    leftOut = b.Won ? player.Heroes.FindAll(h => !h.DarkDungeonDead && Array.IndexOf(ack.hero_no, h.Id) < 0) : new List<Hero>();
                    leftOut.ForEach(h => h.DarkDungeonVitality = (ushort)Math.Min(100, h.DarkDungeonVitality + data.Setting("DarkDungeonRecoverVitality")));
                    player.DarkDungeonOpponent = 0;
                }
                if (opponent != null)
                {
                    lock (opponent)
                    {
                        if (!b.Won)
                            opponent.DefenceCoins += data.Setting("DarkDungeonDefenceReward");
                        DarkDungeonDeckHistoryInfo history = new DarkDungeonDeckHistoryInfo { _is_win = !b.Won, _nick_name = Wire.Chars(player.Name, 13), _enemy_level = player.Level };
                        for (int i = 0; i < b.Heroes.Length && i < history._mini_hero_info.Length; i++)
                        {
                            if (b.Heroes[i] != null)
                                history._mini_hero_info[i] = new MiniHeroInfo { _id = b.Heroes[i].HeroId, _key = (ushort)b.Heroes[i].Key, _level = b.Heroes[i].Level };
                        }
                        opponent.DefenceHistory.Add(history);
                    }
                }
                Log("   dark dungeon " + (b.Won ? "won" : "lost") + " against " + (opponent != null ? opponent.Name + "'s defence" : "the monsters")
                    + ", heroes fallen " + Array.FindAll(ack.is_dead, dead => dead).Length + ", vitality " + string.Join(",", ack.vitality)
                    + (leftOut.Count > 0 ? ", left out " + string.Join(",", leftOut.ConvertAll(h => h.DarkDungeonVitality)) : "") + (opponent != null && !b.Won ? ", the defence earns " + data.Setting("DarkDungeonDefenceReward") + " dark coins" : ""));
                Send(ack);
            };
            return battle;
        }

        static void DarkDungeonHp(Fighter[] team, float rate)
        {
            foreach (Fighter fighter in team)
            {
                if (fighter == null)
                    continue;
                int hp = (int)(fighter.MaxHp * rate);
                fighter.Hp = fighter.Hp * hp / Math.Max(1, fighter.MaxHp);
                fighter.MaxHp = hp;
            }
        }

        /// <summary>The dark dungeon fight's state for the game: buffs, season and fight time left (a whole OtherData DarkDungeonFailTime, at the start and a retry), opponent and retries.</summary>
        void SendDarkDungeonBattleInfo(Battle battle)
        {
            Player player = battle.Player;
            _server.DarkDungeonTimes(out _, out long remain);
            var ack = new NotifyDarkDungeonBattleInfoAck
            {
                account_no = player.No,
                season_remain_time = (uint)remain,
                battle_remain_time = (ushort)_server.Accounts.Start.Setting("DarkDungeonFailTime"),
                is_monster = Array.TrueForAll(battle.Waves[0], f => f == null || f.HeroId == 0), // a defence's fighters are heroes
                dark_dungeon_retry_cnt = (byte)battle.RevivalCount,
            };
            lock (player)
            {
                for (int i = 0; i < ack.buffGrade.Length; i++)
                    ack.buffGrade[i] = (byte)player.DarkDungeonBuff[i];
            }
            Send(ack);
        }

        /// <summary>The result of the dark dungeon fight running (null once counted).</summary>
        Action<Battle> _darkDungeonResult;

        /// <summary>A dark dungeon fight left before its end (the battle menu's exit) or after its loss (no retry) is lost: its result is counted then.</summary>
        void DarkDungeonLeft(Battle battle)
        {
            Action<Battle> result = _darkDungeonResult;
            if (result != null && !battle.Won)
                result(battle);
        }

        /// <summary>The attack and defence decks the server holds, pushed with the player's state at login: the game fills its teams from SetDarkDungeonHeroDeckAck only.</summary>
        void SendDarkDungeonDecks()
        {
            Player player = DarkDungeonPlayer();
            lock (player)
            {
                foreach (bool attack in new[] { true, false })
                {
                    ulong[] deck = attack ? player.DarkDungeonAttackDeck : player.DarkDungeonDefenceDeck;
                    if (Array.Exists(deck, id => id != 0))
                        Send(new SetDarkDungeonHeroDeckAck { account_no = player.No, is_attack_deck = attack, hero_no = (ulong[])deck.Clone(), is_set_dark_dungeon_defence_deck = DarkDungeonDefenceSet(player) });
                }
            }
        }

        [On(PacketType.Packet_GetDarkDungeonSeasonInfoReq)]
        void GetDarkDungeonSeasonInfo()
        {
            if (!LoggedIn())
                return;
            DarkDungeonPlayer();
            DarkDungeonInfo info = DarkDungeonSeasonInfo();
            Send(new GetDarkDungeonSeasonInfoAck { account_no = PlayerNo(), total_time = info._total_time, remain_time = info._remain_time });
        }

        [On(PacketType.Packet_GetDarkDungeonInfoReq)]
        void GetDarkDungeonInfo(GetDarkDungeonInfoReq req)
        {
            if (!LoggedIn())
                return;
            Player player = DarkDungeonPlayer();
            GetDarkDungeonInfoAck ack = new GetDarkDungeonInfoAck { account_no = player.No, dark_dungeon_info = DarkDungeonSeasonInfo() };
            lock (player)
            {
                int cost = _server.Accounts.Start.Setting("DarkDungeonRematchingGold");
                if (req.is_rematching && player.Gold >= cost)
                {
                    player.Gold -= cost;
                    player.DarkDungeonOpponent = 0;
                }
                // The next opponent: another player with a defence deck set this season (the one fought
                // before until a rematch), else the monsters.
                Player opponent = _server.Accounts.Players().Find(p => p.No == player.DarkDungeonOpponent)
                    ?? _server.Accounts.Players().Find(p => p != player && DarkDungeonDefenceSet(p));
                player.DarkDungeonOpponent = opponent != null ? opponent.No : 0;
                ack.is_monster = opponent == null;
                if (opponent != null)
                {
                    ack.level = opponent.Level;
                    ack.leaderID = opponent.LeaderHeroId;
                    ack.nick_name = Wire.Chars(opponent.Name, 13);
                    for (int i = 0; i < 5; i++)
                    {
                        Hero hero = opponent.Heroes.Find(h => h.Id == opponent.DarkDungeonDefenceDeck[i] && h.Id != 0);
                        if (hero != null)
                            ack.mini_hero_info[i] = new MiniHeroInfo { _id = hero.Id, _key = (ushort)hero.Key, _level = hero.Level };
                    }
                }
                ack.buffGrade = (ushort[])player.DarkDungeonBuff.Clone();
                ack.result_gold = player.Gold;
            }
            Log("   dark dungeon opponent: " + (ack.is_monster ? "the monsters" : "player " + player.DarkDungeonOpponent));
            Send(ack);
        }

        [On(PacketType.Packet_SetDarkDungeonHeroDeckReq)]
        void SetDarkDungeonHeroDeck(SetDarkDungeonHeroDeckReq req)
        {
            if (!LoggedIn())
                return;
            Player player = DarkDungeonPlayer();
            SetDarkDungeonHeroDeckAck ack = new SetDarkDungeonHeroDeckAck { account_no = player.No, is_attack_deck = req.is_attack_deck };
            lock (player)
            {
                var keys = new List<int>();
                foreach (ulong id in req.hero_no)
                {
                    Hero hero = player.Heroes.Find(h => h.Id == id);
                    if (id == 0)
                        continue;
                    if (hero == null)
                        ack.result = 2; // not the player's hero
                    else if (keys.Contains(hero.Key))
                        ack.result = (byte)fcE_RESULTCODE.SAME_HERO;
                    else if (req.is_attack_deck && hero.DarkDungeonDead)
                        ack.result = 3; // a dead hero can't attack until resurrected
                    else
                        keys.Add(hero.Key);
                }
                if (ack.result == 0)
                {
                    if (req.is_attack_deck)
                        player.DarkDungeonAttackDeck = (ulong[])req.hero_no.Clone();
                    else
                        player.DarkDungeonDefenceDeck = (ulong[])req.hero_no.Clone();
                }
                ack.hero_no = (ulong[])(req.is_attack_deck ? player.DarkDungeonAttackDeck : player.DarkDungeonDefenceDeck).Clone();
                ack.is_set_dark_dungeon_defence_deck = Array.Exists(player.DarkDungeonDefenceDeck, id => id != 0);
            }
            Log("   dark dungeon " + (req.is_attack_deck ? "attack" : "defence") + " deck -> result " + ack.result);
            Send(ack);
        }

        [On(PacketType.Packet_SetDarkDungeonBuffReq)]
        void SetDarkDungeonBuff(SetDarkDungeonBuffReq req)
        {
            if (!LoggedIn() || req.buff_type >= 4)
                return;
            Player player = DarkDungeonPlayer();
            string type = ((fcE_EVENTBUFF_TYPE)(26 + req.buff_type)).ToString();
            var grades = _server.Accounts.Start.Rows("EventBuff").FindAll(r => (string)r["BuffType"] == type);
            grades.Sort((a, b) => ((int)a["Param2"]).CompareTo((int)b["Param2"]));
            lock (player)
            {
                int grade = player.DarkDungeonBuff[req.buff_type];
                // The next grade for its price in gold; at the last grade or short of gold nothing changes.
                if (grade < grades.Count && player.Gold >= (int)grades[grade]["Param2"])
                {
                    player.Gold -= (int)grades[grade]["Param2"];
                    player.DarkDungeonBuff[req.buff_type]++;
                }
                Send(new SetDarkDungeonBuffAck { account_no = player.No, buff_type = req.buff_type, buff_grade = player.DarkDungeonBuff[req.buff_type], result_gold = player.Gold });
            }
        }

        [On(PacketType.Packet_GetDarkDungeonDefenceHistoryReq)]
        void GetDarkDungeonDefenceHistory()
        {
            if (!LoggedIn())
                return;
            Player player = DarkDungeonPlayer();
            GetDarkDungeonDefenceHistoryAck ack = new GetDarkDungeonDefenceHistoryAck { account_no = player.No };
            lock (player)
            {
                ack.defence_coin = player.DefenceCoins;
                for (int i = 0; i < player.DefenceHistory.Count && i < ack.dark_dungeon_deck_history_info.Length; i++)
                    ack.dark_dungeon_deck_history_info[i] = player.DefenceHistory[player.DefenceHistory.Count - 1 - i];
            }
            Send(ack);
        }

        [On(PacketType.Packet_ReceiveDarkDungeonDefenceCoinReq)]
        void ReceiveDarkDungeonDefenceCoin()
        {
            if (!LoggedIn())
                return;
            Player player = DarkDungeonPlayer();
            lock (player)
            {
                Log("   defence coins " + player.DefenceCoins + " -> dark coins " + (player.Materials[(int)fcE_MATERIAL_TYPE.DARK_COIN] + player.DefenceCoins));
                player.Materials[(int)fcE_MATERIAL_TYPE.DARK_COIN] += player.DefenceCoins;
                player.DefenceCoins = 0;
                Send(new ReceiveDarkDungeonDefenceCoinAck { account_no = player.No, result_defence_coin = player.Materials[(int)fcE_MATERIAL_TYPE.DARK_COIN] });
            }
        }

        List<Dictionary<string, object>> DarkDungeonShop()
        {
            int group = _server.Accounts.Start.Setting("DarkDungeonShopGroup");
            return _server.Accounts.Start.Rows("Reward").FindAll(r => (int)r["GroupKey"] == group);
        }

        static byte PresentType(string rewardType)
        {
            return Enum.TryParse(rewardType, out fcE_PRESENT_TYPE type) ? (byte)type : (byte)fcE_PRESENT_TYPE.Unknown;
        }

        [On(PacketType.Packet_GetDarkDungeonShopInfoReq)]
        void GetDarkDungeonShopInfo()
        {
            if (!LoggedIn())
                return;
            Player player = DarkDungeonPlayer();
            GetDarkDungeonShopInfoAck ack = new GetDarkDungeonShopInfoAck { account_no = player.No };
            foreach (var row in DarkDungeonShop())
            {
                if (ack.dark_dungeon_shop_reward_cnt >= ack.dark_dungeon_shop_reward.Length)
                    break;
                ack.dark_dungeon_shop_reward[ack.dark_dungeon_shop_reward_cnt++] = new DarkDungeonShopReward
                {
                    seq_no = (int)row["Key"],
                    price = (ushort)(int)row["Param1"],
                    attach_type = PresentType((string)row["RewardType"]),
                    attach_value = (int)row["RewardKey"],
                    is_sold_out = player.DarkDungeonShopBought.Contains((int)row["Key"]),
                };
            }
            Send(ack);
        }

        [On(PacketType.Packet_BuyDarkDungeonShopRewardReq)]
        void BuyDarkDungeonShopReward(BuyDarkDungeonShopRewardReq req)
        {
            if (!LoggedIn())
                return;
            Player player = DarkDungeonPlayer();
            var row = DarkDungeonShop().Find(r => (int)r["Key"] == req.seq_no);
            BuyDarkDungeonShopRewardAck ack = new BuyDarkDungeonShopRewardAck { account_no = player.No, seq_no = req.seq_no };
            lock (player)
            {
                int coins = player.Materials[(int)fcE_MATERIAL_TYPE.DARK_COIN];
                if (row == null || player.DarkDungeonShopBought.Contains(req.seq_no))
                    ack.result = 1; // no such reward, or sold out
                else if (coins < (int)row["Param1"])
                    ack.result = 2; // not enough dark coins
                else
                {
                    player.Materials[(int)fcE_MATERIAL_TYPE.DARK_COIN] -= (int)row["Param1"];
                    player.DarkDungeonShopBought.Add(req.seq_no);
                    Enum.TryParse((string)row["RewardType"], out fcE_REWARD_TYPE type);
                    GiveReward(player, type, (int)row["RewardKey"]);
                }
                ack.result_dark_coin = player.Materials[(int)fcE_MATERIAL_TYPE.DARK_COIN];
            }
            Log("   dark dungeon shop " + req.seq_no + " -> result " + ack.result);
            Send(ack);
        }

        /// <summary>A dark dungeon hero's revival (resurrect) or refresh (recovery) for carats, dearer each time.</summary>
        bool PayDarkDungeonCarats(Player player, string setting, int times)
        {
            return SpendCarats(player, _server.Accounts.Start.Setting(setting + Math.Min(times + 1, 3)));
        }

        [On(PacketType.Packet_ResurrectDarkDungeonHeroReq)]
        void ResurrectDarkDungeonHero(ResurrectDarkDungeonHeroReq req)
        {
            if (!LoggedIn())
                return;
            Player player = DarkDungeonPlayer();
            lock (player)
            {
                Hero hero = player.Heroes.Find(h => h.Id == req.hero_no);
                bool done = hero != null && hero.DarkDungeonDead && PayDarkDungeonCarats(player, "DarkDungeonRevivalCarat", hero.DarkDungeonResurrects);
                if (done)
                {
                    hero.DarkDungeonDead = false;
                    hero.DarkDungeonVitality = 100;
                    hero.DarkDungeonResurrects++;
                }
                Log("   resurrect dark dungeon hero " + req.hero_no + " -> " + (done ? "done" : "refused"));
                Send(new ResurrectDarkDungeonHeroAck
                {
                    account_no = player.No,
                    hero_no = done ? req.hero_no : 0,
                    result_carat_paid = player.CaratPurchase,
                    result_carat_reward = player.CaratReward,
                    resurrect_cnt = hero != null ? hero.DarkDungeonResurrects : (byte)0,
                });
            }
        }

        [On(PacketType.Packet_RecoveryDarkDungeonHeroReq)]
        void RecoveryDarkDungeonHero(RecoveryDarkDungeonHeroReq req)
        {
            if (!LoggedIn())
                return;
            Player player = DarkDungeonPlayer();
            lock (player)
            {
                Hero hero = player.Heroes.Find(h => h.Id == req.hero_no);
                bool done = hero != null && PayDarkDungeonCarats(player, "DarkDungeonHeroRefreshCarat", hero.DarkDungeonRecoveries);
                if (done)
                {
                    hero.DarkDungeonVitality = 100;
                    hero.DarkDungeonRecoveries++;
                }
                Log("   recover dark dungeon hero " + req.hero_no + " -> " + (done ? "done" : "refused"));
                Send(new RecoveryDarkDungeonHeroAck
                {
                    account_no = player.No,
                    hero_no = done ? req.hero_no : 0,
                    result_carat_paid = player.CaratPurchase,
                    result_carat_reward = player.CaratReward,
                    recovery_cnt = hero != null ? hero.DarkDungeonRecoveries : (byte)0,
                });
            }
        }
    }
}
