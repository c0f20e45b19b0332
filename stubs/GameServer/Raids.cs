// Stand-in for the game server: the world raid and the dark raid. Each has a season kept by the
// server (number, started or finished, boss, boss HP); a season starts and ends by console lines:
//   raid start [bossKey] | raid end | raid powerup        the world raid
//   darkraid start [bossKey] | darkraid end | darkraid powerup   the dark raid
// A season's start pushes its boss (RaidInfoAck, DarkRaidBattleInfoAck), its end the finish notice;
// a login while a season runs pushes its boss too.
// A dark raid fight counts for each hero of its deck until the daily reset: a hero rests at OtherData
// DarkRaidBattleCount fights (HeroInfo dark_raid_attend_cnt and time, UpdateHeroResurrectionTimeAck).
// A player's damage, attendances and reward of the season are kept on the player; ranks are the
// players of this server ordered by damage. A raid fight's boss stands at the season's boss's HP left
// and most; each blow comes off the season's boss as it lands (HitRaidBoss; the world raid's gauge
// follows by RaidInfoAck, sent at a world raid fight's start too) and every running fight's boss follows it down,
// the fight adds the damage that came off the season's boss for the player through AddRaidDamage;
// a world raid fight earns the player's guild WorldBossGuildPointRate percent of it (Guild.cs EarnGuildPoints).
// The blow that brings the season's boss to 0 ends the season as `raid end` / `darkraid end` does, and
// the boss of each fight running then falls with it: each ends as won and counts its damage.
// Rewards come from the data: world raid OtherType RaidPrice rows (Param1 carats, Param2 the grade
// key of the RaidGrade row, Param3 the last rank the row pays), dark raid DarkBossReward rows (Param2
// the last rank, Param3 the dark coins).
using System;
using System.Collections.Generic;
using IxlaBex;

namespace GameServer
{
    public class RaidSeason
    {
        public ulong No = 1;
        public bool Started;
        public bool Finished;
        public int BossKey;
        /// <summary>The boss's HP left and its most (the world raid shows it as a percent).</summary>
        public ulong BossHp;
        public ulong BossMaxHp;
        public DateTime Finish;
        /// <summary>The season's running fights (their bosses stand at the season's boss's HP left).</summary>
        public readonly List<Battle> Fights = new List<Battle>();
    }

    public partial class Player
    {
        public ulong WorldRaidSeason;
        public ulong WorldRaidDamage;
        public ushort WorldRaidAttends;
        public bool WorldRaidRewarded;
        public ulong DarkRaidSeason;
        public ulong DarkRaidDamage;
        public ushort DarkRaidAttends;
        public bool DarkRaidRewarded;
        public ulong[] DarkRaidDeck = new ulong[5];
    }

    public partial class Hero
    {
        /// <summary>The hero's dark raid fights, counted until DarkRaidUntil (the next daily reset).</summary>
        public int DarkRaidFights;
        public DateTime DarkRaidUntil;
    }

    public partial class Server
    {
        public readonly RaidSeason WorldRaid = new RaidSeason();
        public readonly RaidSeason DarkRaid = new RaidSeason();

        [Command("raid")]
        void RaidCommand(string rest)
        {
            Season(WorldRaid, rest, "raid");
        }

        [Command("darkraid")]
        void DarkRaidCommand(string rest)
        {
            Season(DarkRaid, rest, "darkraid");
        }

        public void Season(RaidSeason season, string rest, string name)
        {
            string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string what = words.Length > 0 ? words[0] : string.Empty;
            lock (season)
            {
                if (what == "start")
                {
                    if (season.Started || season.Finished)
                        season.No++;
                    season.Started = true;
                    season.Finished = false;
                    season.Fights.Clear();
                    // Without a key: the boss of the data's WorldBossInfo (WorldDarkBossInfo) row, Param1.
                    var info = Accounts.Start.Rows("OtherType").Find(r => (string)r["Type"] == (season == WorldRaid ? "WorldBossInfo" : "WorldDarkBossInfo"));
                    season.BossKey = words.Length > 1 ? int.Parse(words[1]) : info != null ? (int)info["Param1"] : season.BossKey;
                    var boss = Accounts.Start.Row("Character", season.BossKey);
                    season.BossMaxHp = season.BossHp = boss != null ? (ulong)(int)boss["HP"] : 0;
                    season.Finish = DateTime.UtcNow.AddDays(1);
                }
                else if (what == "end" && season.Started)
                {
                    season.Started = false;
                    season.Finished = true;
                }
                else if (what == "powerup" && season.Started)
                {
                    season.BossMaxHp *= 2;
                    season.BossHp *= 2;
                }
                else
                {
                    Console.WriteLine("GameServer " + name + " start [bossKey] | end | powerup");
                    return;
                }
            }
            // The heroes' dark raid fights start again with a season, as the game's start notice resets them.
            if (season == DarkRaid && what == "start")
                foreach (Player player in Accounts.Players())
                    lock (player)
                        player.Heroes.ForEach(h => h.DarkRaidFights = 0);
            Console.WriteLine("GameServer " + name + " season " + season.No + ": " + what + ", boss " + season.BossKey + " HP " + season.BossHp + "/" + season.BossMaxHp);
            foreach (Connection connection in Connections())
                connection.SeasonChanged(season, what);
        }
    }

    public partial class Connection
    {
        /// <summary>Pushes a season's change to this client.</summary>
        public void SeasonChanged(RaidSeason season, string what)
        {
            if (season == _server.WorldRaid && what == "start")
            {
                SendBoss(season);
                // The next start is now (SyncTimeAck), not the day off the login told: the raid panel reads StartingWorldRaid.
                if (_account != null && _account.Player != null)
                    Send(new SyncTimeAck { tmp1 = PlayerNo(), next_raid_start_time = 0, next_receive_carat_time = FreeCaratSeconds(_account.Player) });
            }
            else if (season == _server.WorldRaid && what == "end")
                Send(new NotifyFinishWorldRaidAck { raid_no = season.No, next_start_time = 86400 });
            else if (season == _server.WorldRaid && what == "powerup")
                Send(new WorldRaidBossPowerUpAck { tmp1 = (long)PlayerNo() });
            else if (season == _server.DarkRaid && what == "start")
            {
                SendBoss(season);
                Send(new NotifyStartDarkRaidAck { dark_raid_no = season.No });
                // Every player takes part (the game's m_bDarkRaidPlayer: the lobby's raid alarm, the Start button).
                Send(new DarkRaidPlayerAck { is_dark_raid = true, dark_raid_no = season.No });
            }
            else if (season == _server.DarkRaid && what == "powerup")
                Send(new DarkRaidBossPowerUpAck { account_no = PlayerNo() });
            else if (season == _server.DarkRaid && what == "end")
                Send(new NotifyFinishDarkRaidAck { dark_raid_no = season.No, next_dark_raid_start_time = 86400 });
        }

        /// <summary>
        /// A season's boss: its key, HP and battle id, the first of the enemy team (Battle.cs MissionWaves,
        /// the raid map's Monster1). The world raid's HP goes as the boss's share of 100, as the game shows it.
        /// </summary>
        void SendBoss(RaidSeason season)
        {
            int battleId = new Fighter { Team = 1, Slot = 0 }.Uid;
            if (season == _server.WorldRaid)
                Send(new RaidInfoAck { tmp1 = (long)PlayerNo(), boss_key = season.BossKey, battle_id = battleId, current_hp = (int)(season.BossMaxHp > 0 ? season.BossHp * 100 / season.BossMaxHp : 0) });
            else
                Send(new DarkRaidBattleInfoAck { account_no = PlayerNo(), dark_raid_boss_key = (ushort)season.BossKey, dark_raid_current_hp = season.BossHp, dark_raid_max_hp = season.BossMaxHp, dark_raid_battle_id = battleId });
        }

        /// <summary>The raid and dark dungeon seasons in the player's PlayerInfoFinishAck; a running season's boss is pushed before it.</summary>
        void SeasonState(Player player, PlayerInfoFinishAck finish)
        {
            RaidSeason raid = _server.WorldRaid, dark = _server.DarkRaid;
            Reset(player);
            if (raid.Started)
                SendBoss(raid);
            if (dark.Started)
                SendBoss(dark);
            finish.raid_season_no = raid.No;
            finish.raid_started = (byte)(raid.Started ? 2 : 0);
            // No start is planned (the console's `raid start` opens one): a day off, as NotifyFinishWorldRaidAck tells; 0 while it runs.
            finish.next_raid_start_time = raid.Started ? 0 : 86400;
            finish.next_raid_finish_time = raid.Started ? (long)(raid.Finish - DateTime.UtcNow).TotalSeconds : 0;
            finish.can_receive_reward = (byte)(raid.Finished && player.WorldRaidDamage > 0 && !player.WorldRaidRewarded ? 1 : 0);
            finish.raid_boss_key = (ushort)raid.BossKey;
            finish.dark_raid_no = dark.No;
            finish.dark_raid_started = (byte)(dark.Started ? DarkRaidState.DARK_RAID_STATE_STARTED : dark.Finished ? DarkRaidState.DARK_RAID_STATE_FINISHED : DarkRaidState.DARK_RAID_STATE_NONE);
            finish.next_dark_raid_finish_time = dark.Started ? (long)(dark.Finish - DateTime.UtcNow).TotalSeconds : 0;
            finish.can_receive_dark_raid_reward = (byte)(dark.Finished && player.DarkRaidDamage > 0 && !player.DarkRaidRewarded ? 1 : 0);
            finish.dark_raid_boss_key = (ushort)dark.BossKey;
            finish.is_dark_raid = dark.Started;
            finish.dark_dungeon_season_no = _server.DarkDungeonSeason;
        }

        /// <summary>A player's raid record starts again with each season.</summary>
        void Reset(Player player)
        {
            lock (player)
            {
                if (player.WorldRaidSeason != _server.WorldRaid.No)
                {
                    player.WorldRaidSeason = _server.WorldRaid.No;
                    player.WorldRaidDamage = 0;
                    player.WorldRaidAttends = 0;
                    player.WorldRaidRewarded = false;
                }
                if (player.DarkRaidSeason != _server.DarkRaid.No)
                {
                    player.DarkRaidSeason = _server.DarkRaid.No;
                    player.DarkRaidDamage = 0;
                    player.DarkRaidAttends = 0;
                    player.DarkRaidRewarded = false;
                }
            }
        }

        /// <summary>
        /// Why a raid fight may not start (Ok when it may): its season is not running, or (the world
        /// raid) the player has fought the season's OtherData WorldBossCount fights.
        /// </summary>
        fcE_START_BATTLE_ACK_TYPE RaidRefusal(Player player, string mode)
        {
            Reset(player);
            if (mode == "Raid" && !_server.WorldRaid.Started)
                return fcE_START_BATTLE_ACK_TYPE.NoRunRaid;
            if (mode == "Raid" && player.WorldRaidAttends >= _server.Accounts.Start.Setting("WorldBossCount"))
                return fcE_START_BATTLE_ACK_TYPE.NoMoreEnterRaid;
            if (mode == "DarkRaid" && !_server.DarkRaid.Started)
                return fcE_START_BATTLE_ACK_TYPE.NoRunDarkRaid;
            // The dark raid fights with its own deck (the hero screen's dark raid part): set, and all the player's heroes.
            if (mode == "DarkRaid" && !Array.Exists(player.DarkRaidDeck, id => id != 0))
                return fcE_START_BATTLE_ACK_TYPE.NoHeroDarkRaidDeck;
            if (mode == "DarkRaid" && Array.Exists(player.DarkRaidDeck, id => id != 0 && !player.Heroes.Exists(h => h.Id == id)))
                return fcE_START_BATTLE_ACK_TYPE.NoExistHeroDarkRaidDeck;
            return fcE_START_BATTLE_ACK_TYPE.Ok;
        }

        /// <summary>
        /// A raid fight's damage: counted for the player (what its blows took off the season's boss as they
        /// landed, HitRaidBoss), when the season it began in (seasonNo) still runs or ended by its boss's fall.
        /// </summary>
        public void AddRaidDamage(bool darkRaid, ulong damage, ulong seasonNo)
        {
            Player player = _account.Player;
            RaidSeason season = darkRaid ? _server.DarkRaid : _server.WorldRaid;
            if (!(season.Started || season.BossHp == 0) || season.No != seasonNo)
            {
                Log("   raid season " + seasonNo + " is over: the fight's damage does not count");
                return;
            }
            Reset(player);
            lock (player)
            {
                if (darkRaid)
                {
                    player.DarkRaidDamage += damage;
                    player.DarkRaidAttends++;
                }
                else
                {
                    player.WorldRaidDamage += damage;
                    player.WorldRaidAttends++;
                }
            }
            if (!darkRaid)
                EarnGuildPoints(player, (int)((long)damage * _server.Accounts.Start.Setting("WorldBossGuildPointRate") / 100), "world raid damage " + damage); // Guild.cs
        }

        /// <summary>
        /// A raid fight's blow comes off the season's boss as it lands, while the season it began in runs; the world raid's gauge follows.
        /// Each running fight's boss goes down to the season's HP left. The blow that fells the boss ends the season (the console's end).
        /// Returns the HP the blow took off the season's boss.
        /// </summary>
        ulong HitRaidBoss(RaidSeason season, ulong seasonNo, long damage)
        {
            bool fell;
            ulong taken;
            lock (season)
            {
                if (!season.Started || season.No != seasonNo)
                    return 0;
                taken = Math.Min(season.BossHp, (ulong)damage);
                fell = taken > 0 && season.BossHp == taken;
                season.BossHp -= taken;
                season.Fights.ForEach(f => f.Waves[0][0].Hp = Math.Min(f.Waves[0][0].Hp, (int)season.BossHp));
            }
            Log("   " + (season == _server.WorldRaid ? "world" : "dark") + " raid boss HP " + season.BossHp + "/" + season.BossMaxHp);
            if (season == _server.WorldRaid)
                SendBoss(season);
            if (fell)
                _server.Season(season, "end", season == _server.WorldRaid ? "raid" : "darkraid");
            return taken;
        }

        /// <summary>
        /// A battle of StartBattleReq by its map's mode: a world or dark raid counts its damage for the
        /// season; the dark dungeon fights with the attack deck against its opponent (DarkDungeonBattle).
        /// </summary>
        Battle StartModeBattle(int planetKey, int mission, string mode, Fighter[] heroes, List<Fighter[]> waves)
        {
            Player player = _account.Player;
            StartData data = _server.Accounts.Start;
            if (mode == "DarkRaid")
                heroes = Battle.DeckHeroes(data, player, player.DarkRaidDeck);
            if (mode == "DarkDungeon")
                return DarkDungeonBattle(planetKey, mission, heroes, waves);
            Battle battle = StartBattle(planetKey, mission, heroes, waves);
            if (mode == "Raid" || mode == "DarkRaid")
            {
                RaidSeason season = mode == "DarkRaid" ? _server.DarkRaid : _server.WorldRaid;
                ulong seasonNo = season.No;
                // The fight's boss (the first of the enemy team, as SendBoss tells) stands at the season's boss.
                Fighter boss = waves[0][0];
                lock (season)
                {
                    boss.Hp = (int)season.BossHp;
                    boss.MaxHp = (int)season.BossMaxHp;
                    season.Fights.Add(battle);
                }
                Log("   the fight's boss " + boss.Key + " at the season's HP " + boss.Hp + "/" + boss.MaxHp);
                if (mode == "Raid")
                    SendBoss(season); // the game's gauge from the season's boss, not the player's last fight
                ulong taken = 0;
                battle.Dealt += damage => taken += HitRaidBoss(season, seasonNo, damage);
                battle.Ended += b =>
                {
                    lock (season)
                        season.Fights.Remove(b);
                    AddRaidDamage(mode == "DarkRaid", taken, seasonNo);
                };
            }
            if (mode == "DarkRaid")
                battle.Ended += CountDarkRaidFight;
            if (mode == "GuildBossRaid")
                GuildRaidBattle(battle);
            return battle;
        }

        /// <summary>A hero's dark raid fights and the seconds until they reset (HeroInfo; Heroes.cs HeroInfoOf).</summary>
        static void DarkRaidHeroInfo(Hero hero, HeroInfo info)
        {
            if (DateTime.UtcNow >= hero.DarkRaidUntil)
                return;
            info.dark_raid_attend_cnt = hero.DarkRaidFights;
            info.time = (long)(hero.DarkRaidUntil - DateTime.UtcNow).TotalSeconds;
        }

        /// <summary>A dark raid fight counts for each hero that fought it until the daily reset; the counts are pushed.</summary>
        void CountDarkRaidFight(Battle battle)
        {
            Player player = battle.Player;
            UpdateHeroResurrectionTimeAck ack = new UpdateHeroResurrectionTimeAck { account_no = player.No, resurrection_time = (ulong)SecondsToNextDay() };
            lock (player)
            {
                for (int slot = 0; slot < 5; slot++)
                {
                    Hero hero = battle.Heroes[slot] != null ? FindHero(player, battle.Heroes[slot].HeroId) : null;
                    if (hero == null)
                        continue;
                    if (DateTime.UtcNow >= hero.DarkRaidUntil)
                        hero.DarkRaidFights = 0;
                    hero.DarkRaidFights++;
                    hero.DarkRaidUntil = DateTime.UtcNow.Date.AddDays(1);
                    ack.hero_no[slot] = hero.Id;
                    ack.dark_raid_attend_cnt[slot] = hero.DarkRaidFights;
                }
            }
            Log("   dark raid fights of the heroes " + string.Join(",", ack.dark_raid_attend_cnt) + " of " + Setting("DarkRaidBattleCount") + " until the daily reset");
            Send(ack);
        }

        /// <summary>The players of this server with damage in the season, best first.</summary>
        List<Player> Ranking(bool darkRaid)
        {
            List<Player> players = _server.Accounts.Players();
            players.ForEach(Reset);
            players.RemoveAll(p => (darkRaid ? p.DarkRaidDamage : p.WorldRaidDamage) == 0);
            players.Sort((a, b) => (darkRaid ? b.DarkRaidDamage : b.WorldRaidDamage).CompareTo(darkRaid ? a.DarkRaidDamage : a.WorldRaidDamage));
            return players;
        }

        [On(PacketType.Packet_GetWorldRaidInfoReq)]
        void GetWorldRaidInfo()
        {
            if (!LoggedIn())
                return;
            Player player = _account.Player;
            List<Player> ranking = Ranking(false);
            RaidSeason season = _server.WorldRaid;
            Send(new GetWorldRaidInfoAck
            {
                tmp1 = (long)player.No,
                boss_hp = (byte)(season.BossMaxHp > 0 ? season.BossHp * 100 / season.BossMaxHp : 0),
                total_participant = (uint)ranking.Count,
                player_rank = (uint)(ranking.IndexOf(player) + 1),
                damage = player.WorldRaidDamage,
                rewarded = (byte)(player.WorldRaidRewarded ? 1 : 0),
                attend_count = player.WorldRaidAttends,
                grade_participant = ranking.Count,
                total_player_rank = ranking.IndexOf(player) + 1,
                raid_grade = 1,
                raid_season_no = season.No,
            });
        }

        [On(PacketType.Packet_GetWorldRaidRankInfoReq)]
        void GetWorldRaidRankInfo(GetWorldRaidRankInfoReq req)
        {
            if (!LoggedIn())
                return;
            // Pages of 20 numbered from 0 (page 0 clears the client's list), then an empty page 255
            // (the client redraws on it).
            List<Player> ranking = Ranking(false);
            for (int first = 0; first < ranking.Count || first == 0; first += 20)
            {
                GetWorldRaidRankInfoAck ack = new GetWorldRaidRankInfoAck { tmp1 = (long)PlayerNo(), kind_rank_info = req.kind_rank_info, sequence = (byte)(first / 20) };
                for (int i = first; i < ranking.Count && i < first + 20; i++)
                {
                    ack.raid_data[i - first] = new WorldRaidRankInfo
                    {
                        rank = (byte)Math.Min(i + 1, 255),
                        level = (ushort)ranking[i].Level,
                        image = (ushort)LeaderKey(ranking[i]),
                        name = Wire.Chars(ranking[i].Name, 13),
                        damage = ranking[i].WorldRaidDamage,
                        guild_info = MiniGuildOf(ranking[i]),
                    };
                    ack.raid_data_count++;
                }
                Send(ack);
            }
            Send(new GetWorldRaidRankInfoAck { tmp1 = (long)PlayerNo(), kind_rank_info = req.kind_rank_info, sequence = 255 });
            Log("   world raid ranking: " + string.Join(", ", ranking.ConvertAll(p => p.Name + " " + p.WorldRaidDamage)));
        }

        [On(PacketType.Packet_RequestWorldRaidRewardReq)]
        void RequestWorldRaidReward()
        {
            if (!LoggedIn())
                return;
            Player player = _account.Player;
            RequestWorldRaidRewardAck ack = new RequestWorldRaidRewardAck { tmp1 = (long)player.No };
            int rank = Ranking(false).IndexOf(player) + 1;
            lock (player)
            {
                if (!_server.WorldRaid.Finished)
                    ack.result = 1; // the season is still on
                else if (rank == 0)
                    ack.result = 2; // WorldraidNotParticipation
                else if (player.WorldRaidRewarded)
                    ack.result = 3; // AlreadyReward
                else
                {
                    var row = _server.Accounts.Start.Rows("OtherType").Find(r => (string)r["Type"] == "RaidPrice" && rank <= (int)r["Param3"]);
                    if (row == null)
                        ack.result = 100; // NotFoundRewardList
                    else
                    {
                        player.WorldRaidRewarded = true;
                        ack.carat = (int)row["Param1"];
                        player.CaratReward += ack.carat;
                    }
                }
                ack.result_carat = (uint)player.CaratReward;
            }
            Log("   world raid reward: rank " + rank + " -> result " + ack.result + ", carats " + ack.carat);
            Send(ack);
        }

        [On(PacketType.Packet_GetGuildWorldRaidRankInfoReq)]
        void GetGuildWorldRaidRankInfo(GetGuildWorldRaidRankInfoReq req)
        {
            // The guilds by their members' world raid damage (type 1: the player's own guild).
            if (!LoggedIn())
                return;
            GetGuildWorldRaidRankInfoAck ack = new GetGuildWorldRaidRankInfoAck { tmp1 = (long)PlayerNo(), guild_raid_data_type = req.guild_raid_data_type };
            ack.guild_raid_data_count = GuildRanking(Ranking(false), p => (long)p.WorldRaidDamage, req.guild_raid_data_type == 1, ack.guild_raid_data);
            Send(ack);
        }

        [On(PacketType.Packet_GetDarkRaidInfoReq)]
        void GetDarkRaidInfo()
        {
            if (!LoggedIn())
                return;
            Player player = _account.Player;
            RaidSeason season = _server.DarkRaid;
            List<Player> ranking = Ranking(true);
            Send(new GetDarkRaidInfoAck
            {
                account_no = player.No,
                dark_raid_boss_hp = season.BossHp,
                dark_raid_boss_max_hp = season.BossMaxHp,
                player_rank = ranking.IndexOf(player) + 1,
                damage = player.DarkRaidDamage,
                // The client reads it as "the reward can be taken" (its reward button on).
                rewarded = (byte)(season.Finished && player.DarkRaidDamage > 0 && !player.DarkRaidRewarded ? 1 : 0),
                attend_count = player.DarkRaidAttends,
                last_winner_name = Wire.Chars(ranking.Count > 0 ? ranking[0].Name : string.Empty, 13),
                season_remain_time = season.Started ? (long)(season.Finish - DateTime.UtcNow).TotalSeconds : 0,
                is_dark_raid = season.Started,
            });
        }

        [On(PacketType.Packet_GetDarkRaidRankInfoReq)]
        void GetDarkRaidRankInfo()
        {
            if (!LoggedIn())
                return;
            // Pages of 20, then an empty page 255 (the client builds its rows on it).
            List<Player> ranking = Ranking(true);
            for (int first = 0; first < ranking.Count; first += 20)
            {
                GetDarkRaidRankInfoAck ack = new GetDarkRaidRankInfoAck { account_no = PlayerNo(), sequence = (byte)(first / 20) };
                for (int i = first; i < ranking.Count && i < first + 20; i++)
                {
                    ack.dark_raid_data[i - first] = new DarkRaidRankInfo
                    {
                        rank = (byte)Math.Min(i + 1, 255),
                        level = (ushort)ranking[i].Level,
                        image = (ushort)LeaderKey(ranking[i]),
                        name = Wire.Chars(ranking[i].Name, 13),
                        damage = ranking[i].DarkRaidDamage,
                    };
                    ack.dark_raid_data_count++;
                }
                Send(ack);
            }
            Send(new GetDarkRaidRankInfoAck { account_no = PlayerNo(), sequence = 255 });
            Log("   dark raid ranking: " + string.Join(", ", ranking.ConvertAll(p => p.Name + " " + p.DarkRaidDamage)));
        }

        [On(PacketType.Packet_RequestDarkRaidRewardReq)]
        void RequestDarkRaidReward()
        {
            if (!LoggedIn())
                return;
            Player player = _account.Player;
            RequestDarkRaidRewardAck ack = new RequestDarkRaidRewardAck { account_no = player.No, dark_raid_reward_grade = -1 };
            int rank = Ranking(true).IndexOf(player) + 1;
            lock (player)
            {
                if (_server.DarkRaid.Started)
                    ack.result = 1; // the raid is still on
                else if (rank == 0)
                    ack.result = 2; // not attended
                else if (player.DarkRaidRewarded)
                    ack.result = 3; // AlreadyReward
                else
                {
                    var rows = _server.Accounts.Start.Rows("OtherType").FindAll(r => (string)r["Type"] == "DarkBossReward");
                    rows.Sort((a, b) => ((int)a["Param1"]).CompareTo((int)b["Param1"]));
                    var row = rows.Find(r => rank <= (int)r["Param2"]);
                    if (row == null)
                        ack.result = 8; // no reward for this rank
                    else
                    {
                        player.DarkRaidRewarded = true;
                        ack.material_value = (int)row["Param3"];
                        ack.dark_raid_reward_grade = (sbyte)((int)row["Param1"] - 1);
                        player.Materials[(int)fcE_MATERIAL_TYPE.DARK_COIN] += ack.material_value;
                    }
                }
                ack.result_material_value = player.Materials[(int)fcE_MATERIAL_TYPE.DARK_COIN];
            }
            Log("   dark raid reward: rank " + rank + " -> result " + ack.result + ", dark coins " + ack.material_value);
            Send(ack);
        }

        [On(PacketType.Packet_SetDarkRaidHeroDeckReq)]
        void SetDarkRaidHeroDeck(SetDarkRaidHeroDeckReq req)
        {
            if (!LoggedIn())
                return;
            Player player = _account.Player;
            SetDarkRaidHeroDeckAck ack = new SetDarkRaidHeroDeckAck { account_no = player.No };
            lock (player)
            {
                // Every hero of the deck must be the player's own.
                if (Array.Exists(req.hero_no, id => id != 0 && !player.Heroes.Exists(h => h.Id == id)))
                    ack.result = 1;
                else
                    player.DarkRaidDeck = (ulong[])req.hero_no.Clone();
                ack.hero_no = (ulong[])player.DarkRaidDeck.Clone();
            }
            Log("   dark raid deck " + string.Join(",", ack.hero_no) + " -> result " + ack.result);
            Send(ack);
        }
    }
}
