// Stand-in for the game server: the arena (PVP). A season is the server's: the console line
// `arena start [minutes]` opens one (pushed to the logged-in clients as the season's times),
// `arena end` closes it and ranks its fighters for the season reward. StartPVPReq fights another
// account's PVP deck (deck 99) in the server's battle (Battle.cs), its heroes' HP scaled by OtherData
// PVPHpRate; the result moves the points (OtherData ArenaWinScore / ArenaLoseScore / ArenaDrawScore
// from ArenaStartScore). Rankings are the accounts' points; the season reward (OtherType ArenaPrice
// rows, by the top percent of the last season's ranking) is paid once. A win earns the player's guild
// ArenaGuildPointRate percent of its points (Guild.cs EarnGuildPoints). A duel request by name
// (RequestPVPReq) reaches the named player when logged in.
using System;
using System.Collections.Generic;
using System.Linq;
using IxlaBex;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>The season this player fought in (0: none) and its points, wins and losses.</summary>
        public int ArenaSeason;
        public int ArenaScore;
        public int ArenaWin;
        public int ArenaLost;
        /// <summary>The last season's place (0: not ranked), out of how many, points, wins and losses.</summary>
        public int PrevArenaRank;
        public int PrevArenaCount;
        public int PrevArenaScore;
        public int PrevArenaWin;
        public int PrevArenaLost;
        /// <summary>The season whose reward was paid (0: none).</summary>
        public int ArenaRewardSeason;
        /// <summary>The last season's grade (fcE_PVP_GRADE, 255 none).</summary>
        public byte ArenaGrade = 255;
    }

    public partial class Server
    {
        public int ArenaSeasonNo;
        public bool ArenaOpen;
        /// <summary>The season's start and end (before the first season: a week on, so the client counts down to it).</summary>
        public DateTime ArenaStart = DateTime.UtcNow.AddDays(7);
        public DateTime ArenaEnd = DateTime.UtcNow.AddDays(14);

        [Command("arena")]
        void Arena(string rest)
        {
            string[] parts = rest.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int minutes = 60;
            if (parts.Length == 0 || (parts[0] != "start" && parts[0] != "end") || (parts.Length > 1 && !int.TryParse(parts[1], out minutes)))
            {
                Console.WriteLine("arena start [minutes] | arena end");
                return;
            }
            lock (Accounts)
            {
                if (parts[0] == "start")
                {
                    ArenaSeasonNo++;
                    ArenaOpen = true;
                    ArenaStart = DateTime.UtcNow;
                    ArenaEnd = ArenaStart.AddMinutes(minutes);
                }
                else
                {
                    if (!ArenaOpen)
                    {
                        Console.WriteLine("GameServer: no arena season running");
                        return;
                    }
                    ArenaOpen = false;
                    ArenaStart = DateTime.UtcNow.AddDays(7);
                    ArenaEnd = ArenaStart.AddDays(7);
                    List<Player> ranked = ArenaRanking();
                    foreach (Player player in Accounts.Players())
                    {
                        lock (player)
                        {
                            player.PrevArenaRank = ranked.IndexOf(player) + 1;
                            player.PrevArenaCount = ranked.Count;
                            player.PrevArenaScore = player.PrevArenaRank > 0 ? player.ArenaScore : 0;
                            player.PrevArenaWin = player.PrevArenaRank > 0 ? player.ArenaWin : 0;
                            player.PrevArenaLost = player.PrevArenaRank > 0 ? player.ArenaLost : 0;
                        }
                    }
                }
            }
            PushToAll(new NotifyFinishWorldArenaAck
            {
                next_season_no = (uint)ArenaSeasonNo,
                next_start_time = (long)(ArenaStart - DateTime.UtcNow).TotalSeconds,
                next_finish_time = (long)(ArenaEnd - DateTime.UtcNow).TotalSeconds,
            }, "arena season " + ArenaSeasonNo + (ArenaOpen ? " open for " + minutes + " minutes" : " ended"));
        }

        /// <summary>The fighters of the season running (or last ended), best first: points, then wins.</summary>
        public List<Player> ArenaRanking()
        {
            return Accounts.Players().Where(p => p.ArenaSeason == ArenaSeasonNo && ArenaSeasonNo > 0)
                .OrderByDescending(p => p.ArenaScore).ThenByDescending(p => p.ArenaWin).ThenBy(p => p.No).ToList();
        }
    }

    public partial class Connection
    {
        /// <summary>The arena fight running: the opponent, whether its result was counted, whether it is a duel (no points).</summary>
        Player _arenaOpponent;
        bool _arenaCounted;
        bool _duel;

        /// <summary>PlayerInfoFinishAck's arena fields: the season, its times (seconds from now) and the reward.</summary>
        void ArenaState(Player player, PlayerInfoFinishAck finish)
        {
            finish.arena_season_no = _server.ArenaSeasonNo;
            finish.next_arena_start_time = (long)(_server.ArenaStart - DateTime.UtcNow).TotalSeconds;
            finish.next_arena_finish_time = (long)(_server.ArenaEnd - DateTime.UtcNow).TotalSeconds;
            finish.arena_started = (byte)(_server.ArenaOpen ? 2 : 0);
            finish.can_receive_arena_reward = (byte)(CanTakeArenaReward(player) ? 1 : 0);
        }

        bool CanTakeArenaReward(Player player)
        {
            return !_server.ArenaOpen && player.PrevArenaRank > 0 && player.ArenaRewardSeason != _server.ArenaSeasonNo;
        }

        [On(PacketType.Packet_StartPVPReq)]
        void StartPVP(StartPVPReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            StartData data = _server.Accounts.Start;
            var planet = data.Row("Planet", req.planet);
            var ack = new StartBattleAck { planet = req.planet, mission = 1 };
            if (planet == null || (string)planet["MissionType"] != "PVP")
            {
                ack.result = (byte)fcE_START_BATTLE_ACK_TYPE.NoDungeon;
                Send(ack);
                return;
            }
            if (player.Level < data.Setting("EnterPVPLevel") || !_server.ArenaOpen)
            {
                Log("   arena: level " + player.Level + ", season " + (_server.ArenaOpen ? "open" : "closed") + " -> refused");
                ack.result = (byte)fcE_START_BATTLE_ACK_TYPE.NoDungeon;
                Send(ack);
                return;
            }
            // The opponent: another player with a PVP deck, the nearest in points first.
            int score = ArenaScore(player);
            Player opponent = _server.Accounts.Players()
                .Where(p => p != player && p.Decks.TryGetValue(99, out ulong[] d) && d.Any(id => id != 0))
                .OrderBy(p => Math.Abs(ArenaScore(p) - score)).ThenBy(p => p.No).FirstOrDefault();
            if (opponent == null)
            {
                Log("   arena: no opponent with a PVP deck");
                Send(new SearchPvpEnemyAck { tmp1 = player.No, result = 3 });
                return;
            }
            Send(new SearchPvpEnemyAck { tmp1 = player.No, result = 0 });
            Fight(player, opponent, req.planet, true);
        }

        /// <summary>Starts the fight of the player's PVP deck against the opponent's (RealPVPInfoAck names the opponent); an arena fight counts its points.</summary>
        void Fight(Player player, Player opponent, int planetKey, bool counted)
        {
            StartData data = _server.Accounts.Start;
            player.Decks.TryGetValue(99, out ulong[] deck);
            var heroes = Battle.DeckHeroes(data, player, deck ?? new ulong[5]);
            var enemies = OpponentTeam(data, opponent);
            var info = new RealPVPInfoAck { level = opponent.Level, name = Wire.Chars(opponent.Name, 13), leader_character_key = LeaderKey(opponent), tmp1 = (long)opponent.No };
            for (int slot = 0; slot < 5; slot++)
                info.hero_key[slot] = enemies[slot] != null ? enemies[slot].Key : 0;
            Send(info);
            Battle battle = StartBattle(planetKey, 1, heroes, new List<Fighter[]> { enemies });
            _arenaOpponent = opponent;
            _arenaCounted = !counted;
            _duel = !counted;
            if (counted)
                battle.Ended += b => ArenaResult(b, b.Won ? 1 : -1);
            Log("   " + (counted ? "arena" : "duel") + ": " + player.Name + " (" + ArenaScore(player) + ") against " + opponent.Name + " (" + ArenaScore(opponent) + "), "
                + enemies.Count(e => e != null) + " heroes");
            Send(new StartBattleAck { planet = (ushort)planetKey, mission = 1 });
        }

        /// <summary>The opponent's PVP deck as an enemy team (team 1), its hit points scaled by OtherData PVPHpRate.</summary>
        static Fighter[] OpponentTeam(StartData data, Player opponent)
        {
            var row = data.Rows("OtherData").Find(r => (string)r["Name"] == "PVPHpRate");
            float rate = row != null ? (float)row["Float1"] : 1f;
            var team = new Fighter[5];
            lock (opponent)
            {
                ulong[] deck = opponent.Decks[99];
                for (int slot = 0; slot < 5; slot++)
                {
                    Hero hero = opponent.Heroes.Find(h => h.Id == deck[slot] && deck[slot] != 0);
                    team[slot] = hero != null ? Battle.Fighter(data, hero.Key, hero.Level, slot, 1) : null;
                    if (team[slot] == null)
                        continue;
                    team[slot].HeroId = hero.Id;
                    team[slot].MaxHp = Math.Max(1, (int)(team[slot].MaxHp * rate));
                    team[slot].Hp = team[slot].MaxHp;
                }
            }
            return team;
        }

        int ArenaScore(Player player)
        {
            return player.ArenaSeason == _server.ArenaSeasonNo ? player.ArenaScore : _server.Accounts.Start.Setting("ArenaStartScore");
        }

        /// <summary>A fight's points (1 won, -1 lost, 0 drawn) and a win's honor: counted once a fight; ResultPvpScoreAck tells the battle's result panel the points won or lost.</summary>
        void ArenaResult(Battle battle, int result)
        {
            Player player = battle.Player;
            StartData data = _server.Accounts.Start;
            int change;
            lock (player)
            {
                if (_arenaCounted || battle != Battle)
                    return;
                _arenaCounted = true;
                if (player.ArenaSeason != _server.ArenaSeasonNo)
                {
                    player.ArenaSeason = _server.ArenaSeasonNo;
                    player.ArenaScore = data.Setting("ArenaStartScore");
                    player.ArenaWin = 0;
                    player.ArenaLost = 0;
                }
                change = result > 0 ? data.Setting("ArenaWinScore") : result < 0 ? -data.Setting("ArenaLoseScore") : data.Setting("ArenaDrawScore");
                player.ArenaScore = Math.Max(0, player.ArenaScore + change);
                // A win's honor: the Honor rows of the arena mission's reward group.
                int group = data.Rows("MonsterTeam").Where(r => (int)r["PlanetKey"] == battle.PlanetKey && (int)r["Mission"] == battle.Mission)
                    .Select(r => (int)r["RewardKey"]).FirstOrDefault();
                if (result > 0)
                    player.Honor += (short)data.Rows("Reward").Where(r => (int)r["GroupKey"] == group && (string)r["RewardType"] == "Honor").Sum(r => (int)r["RewardKey"]);
                if (result > 0)
                    player.ArenaWin++;
                else if (result < 0)
                    player.ArenaLost++;
            }
            int rank = _server.ArenaRanking().IndexOf(player) + 1;
            Log("   arena " + (result > 0 ? "won" : result < 0 ? "lost" : "drawn") + " against " + (_arenaOpponent != null ? _arenaOpponent.Name : "?")
                + ": points " + (change >= 0 ? "+" : "") + change + " -> " + player.ArenaScore + ", rank " + rank);
            Send(new ResultPvpScoreAck { tmp1 = player.No, score = change });
            if (result > 0)
            {
                SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                Progress(player, "WinPVP", 1);
                EarnGuildPoints(player, change * data.Setting("ArenaGuildPointRate") / 100, "arena points " + change); // Guild.cs
            }
        }

        [On(PacketType.Packet_DrawArenaReq)]
        void DrawArena()
        {
            // The battle screen's draw (its time ran out): the fight stops and counts as drawn.
            Battle battle = Battle;
            if (battle == null || _arenaOpponent == null || battle.Planet == null || (string)battle.Planet["MissionType"] != "PVP")
            {
                Log("   (no arena fight)");
                return;
            }
            ArenaResult(battle, 0);
            battle.Finish();
        }

        [On(PacketType.Packet_RealPVPCancelReq)]
        void RealPVPCancel()
        {
            Log("   real-time PVP entry cancelled");
            Battle?.Finish();
        }

        [On(PacketType.Packet_RequestPVPReq)]
        void RequestPVP(RequestPVPReq req)
        {
            // A duel asked of a player by name. The named player logged in to this server: the
            // duel is fought at once against that player's PVP deck on the arena map, with no
            // points (RequestPVPAck would send the client to the named player's other server;
            // this stand-in is one server). Not logged in or below the level: no opponent.
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            StartData data = _server.Accounts.Start;
            string name = Wire.Text(req.to_name);
            Player other = _server.Accounts.Players().Find(p => p.Name == name && p != player);
            bool online = other != null && _server.ConnectionOf(other.No) != null && other.Decks.ContainsKey(99);
            var map = data.Rows("Planet").Find(r => (string)r["MissionType"] == "PVP");
            if (player.Level < data.Setting("EnterRealPVPLevel") || !online || map == null)
            {
                Log("   duel with '" + name + "': " + (!online ? "not logged in" : "level " + player.Level + " too low"));
                Send(new SearchPvpEnemyAck { tmp1 = player.No, result = 3 });
                return;
            }
            Fight(player, other, (int)map["Key"], false);
        }

        [On(PacketType.Packet_RequestPVPCancelReq)]
        void RequestPVPCancel()
        {
            // The asker gave up waiting: a duel not yet begun stops.
            Battle battle = Battle;
            Log("   duel request cancelled" + (battle != null && _duel ? ", its fight stopped" : ""));
            if (battle != null && _duel)
            {
                battle.Finish();
                Battle = null;
            }
        }

        DecPvpRankInfo RankInfo(Player player, int rank, int score)
        {
            return new DecPvpRankInfo
            {
                rank = (byte)Math.Min(rank, 255),
                arena_rank = (uint)rank,
                level = (ushort)player.Level,
                image = (ushort)LeaderKey(player),
                name = Wire.Chars(player.Name, 13),
                rating = (uint)score,
                guild_info = MiniGuildOf(player),
            };
        }

        /// <summary>A guild as a ranking row names it (empty for none).</summary>
        MiniGuildInfo MiniGuild(Guild guild)
        {
            if (guild == null)
                return new MiniGuildInfo();
            return new MiniGuildInfo { guild_no = guild.No, guild_name = Wire.Chars(guild.Name, 25), guild_ranking = _server.Accounts.GuildRanking().IndexOf(guild) + 1 };
        }

        MiniGuildInfo MiniGuildOf(Player player)
        {
            return MiniGuild(_server.Accounts.Guild(player.GuildNo));
        }

        /// <summary>
        /// The guilds of this server ranked by the sum of their members' scores among the fighters
        /// (a guild with none is not ranked), best first, into rows (only the player's own guild:
        /// mine); returns the rows filled.
        /// </summary>
        byte GuildRanking(List<Player> fighters, Func<Player, long> score, bool mine, GuildWorldRaidRankInfo[] rows)
        {
            List<Guild> guilds;
            lock (_server.Accounts.Guilds)
                guilds = new List<Guild>(_server.Accounts.Guilds);
            var ranked = guilds.Select(g =>
            {
                List<Player> members;
                lock (g)
                    members = fighters.Where(p => g.Members.Contains(p.No)).ToList();
                return (guild: g, total: members.Sum(score), count: members.Count);
            }).Where(r => r.count > 0).OrderByDescending(r => r.total).ThenBy(r => r.guild.No).ToList();
            byte filled = 0;
            for (int i = 0; i < ranked.Count && filled < rows.Length; i++)
            {
                if (mine && ranked[i].guild.No != Me.GuildNo)
                    continue;
                rows[filled++] = new GuildWorldRaidRankInfo
                {
                    rank = (uint)(i + 1),
                    rating = (uint)ranked[i].total,
                    participant = (byte)ranked[i].count,
                    guild_info = MiniGuild(ranked[i].guild),
                };
            }
            Log("   guild ranking: " + string.Join(", ", ranked.Select(r => r.guild.Name + " " + r.total + " (" + r.count + ")")) + (mine ? ", own guild only" : ""));
            return filled;
        }

        [On(PacketType.Packet_GetDeckPvpRankListReq)]
        void GetDeckPvpRankList()
        {
            if (!LoggedIn())
                return;
            List<Player> ranked = _server.ArenaRanking();
            // The list goes in blocks of 20; the last block is numbered 255.
            for (int first = 0; first == 0 || first < ranked.Count; first += 20)
            {
                var ack = new GetDeckPvpRankListAck { tmp1 = PlayerNo(), sequence = (byte)(first + 20 >= ranked.Count ? 255 : first / 20) };
                for (int i = 0; i < 20 && first + i < ranked.Count; i++)
                {
                    ack.pvp_rank_data[i] = RankInfo(ranked[first + i], first + i + 1, ranked[first + i].ArenaScore);
                    ack.pvp_rank_data_count++;
                }
                Send(ack);
            }
            Log("   arena ranking: " + string.Join(", ", ranked.Select(p => p.Name + " " + p.ArenaScore)));
        }

        [On(PacketType.Packet_GetDeckPvpRankInfoReq)]
        void GetDeckPvpRankInfo()
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            List<Player> ranked = _server.ArenaRanking();
            bool fought = player.ArenaSeason == _server.ArenaSeasonNo && _server.ArenaSeasonNo > 0;
            Send(new GetDeckPvpRankInfoAck
            {
                tmp1 = player.No,
                total_participant = (uint)ranked.Count,
                rank = (uint)(ranked.IndexOf(player) + 1),
                rating = (ushort)ArenaScore(player),
                win = (uint)(fought ? player.ArenaWin : 0),
                lost = (uint)(fought ? player.ArenaLost : 0),
                prev_rank = (uint)player.PrevArenaRank,
                prev_rating = (ushort)player.PrevArenaScore,
                prev_participant = (uint)player.PrevArenaCount,
                can_receive_arena_reward = (byte)(CanTakeArenaReward(player) ? 1 : 0),
                prev_win = (uint)player.PrevArenaWin,
                prev_lost = (uint)player.PrevArenaLost,
                arena_season_no = _server.ArenaSeasonNo,
            });
        }

        [On(PacketType.Packet_BuddyArenaRankInfoListReq)]
        void BuddyArenaRankInfoList()
        {
            // The friends' ranking: the player and its friends among the season's fighters, by
            // their world rank.
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            List<Player> ranked = _server.ArenaRanking();
            var ack = new BuddyArenaRankInfoListAck { account_no = player.No };
            foreach (Player p in ranked.Where(p => p == player || player.Friends.Contains(p.No)).Take(ack.buddy_pvp_rank_data.Length))
            {
                ack.buddy_pvp_rank_data[ack.buddy_pvp_rank_data_count] = RankInfo(p, ranked.IndexOf(p) + 1, p.ArenaScore);
                ack.buddy_pvp_rank_data_count++;
            }
            Send(ack);
        }

        [On(PacketType.Packet_GetGuildArenaRankInfoReq)]
        void GetGuildArenaRankInfo(GetGuildArenaRankInfoReq req)
        {
            // The guilds by their members' points of the season (type 1, as the arena panel asks
            // for it: the player's own guild).
            if (!LoggedIn())
                return;
            var ack = new GetGuildArenaRankInfoAck { tmp1 = (long)PlayerNo(), result = 0, guild_arena_data_type = req.guild_arena_data_type };
            ack.guild_arena_data_count = GuildRanking(_server.ArenaRanking(), p => p.ArenaScore, req.guild_arena_data_type == 1, ack.guild_arena_data);
            Send(ack);
        }

        [On(PacketType.Packet_ArenaRewardReq)]
        void ArenaReward()
        {
            // The last season's reward by the player's place: the first ArenaPrice row whose top
            // percent (Param2) takes it in, Param1 carats; paid once a season.
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            var ack = new ArenaRewardAck { account_no = player.No };
            lock (player)
            {
                if (_server.ArenaOpen || _server.ArenaSeasonNo == 0)
                    ack.result = 1;
                else if (player.PrevArenaRank == 0)
                    ack.result = 2;
                else if (player.ArenaRewardSeason == _server.ArenaSeasonNo)
                    ack.result = 3;
                else
                {
                    int percent = (player.PrevArenaRank * 100 + player.PrevArenaCount - 1) / player.PrevArenaCount;
                    var rows = _server.Accounts.Start.Rows("OtherType").Where(r => (string)r["Type"] == "ArenaPrice").OrderBy(r => (int)r["Key"]).ToList();
                    int grade = rows.FindIndex(r => (int)r["Param2"] >= percent);
                    if (grade < 0)
                        ack.result = 2;
                    else
                    {
                        ack.carat = (int)rows[grade]["Param1"];
                        ack.arena_grade = (byte)grade;
                        player.ArenaGrade = (byte)grade;
                        player.ArenaRewardSeason = _server.ArenaSeasonNo;
                        player.CaratReward += ack.carat;
                    }
                }
            }
            Log("   arena reward: rank " + player.PrevArenaRank + "/" + player.PrevArenaCount + " -> result " + ack.result
                + (ack.result == 0 ? ", grade " + (ack.arena_grade + 1) + ", " + ack.carat + " carats" : ""));
            Send(ack);
            if (ack.result == 0)
                SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
        }
    }
}
