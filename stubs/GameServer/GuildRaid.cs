// Stand-in for the game server: the guild raid. Every normal map whose GuildBossGroupKey is set
// (Planet rows) has a guild boss running (the Reward row of that group: RewardKey the boss, Param2
// its OtherType GuildBossInfo row, whose Param3 is the boss's map, MissionType GuildBossRaid). A
// guild's master or staff joins one (JoinGuildRaidReq; OtherData GuildBossAttendCoolTime hours
// until the guild may join another), which is pushed to the members (NotifyGuildScalarAck
// JOIN_GUILD_RAID); their fights on the boss's map (StartBattleReq) add their damage to the
// guild's raid points, ranked among the guilds of this server (GetGuildRaidRankInfoReq). A member
// buys the attack buff for the raid (BuyGuildRaidBuffReq: GuildBossRaid_BuyBuffCaratCost carats,
// at most GuildBossRaid_BuyBuffCount times); each step adds GuildBossRaid_DamageBuffPlusValue
// percent to the damage of the player's fights (GuildRaidBuffInfoAck). A fight earns the guild points
// (Guild.cs EarnGuildPoints): GuildBossDamageGuildPointRate percent of its damage, GuildBossKillGuildPoint
// more for the blow that fells the boss.
using System;
using System.Collections.Generic;
using System.Linq;
using IxlaBex;

namespace GameServer
{
    /// <summary>A guild boss of one map: its HP, and each guild's points and fighters.</summary>
    public class GuildRaid
    {
        public int Grade;
        public int Index;
        public int BossKey;
        public int Hp;
        public int MaxHp;
        public Dictionary<long, int> Points = new Dictionary<long, int>();
        public Dictionary<long, HashSet<ulong>> Fighters = new Dictionary<long, HashSet<ulong>>();
    }

    public partial class Player
    {
        /// <summary>The attack buffs bought for each guild raid.</summary>
        public Dictionary<GuildRaid, uint> GuildRaidBuffs = new Dictionary<GuildRaid, uint>();
    }

    public partial class Server
    {
        readonly Dictionary<int, GuildRaid> _guildRaids = new Dictionary<int, GuildRaid>();
        /// <summary>Guild number to the raid it joined and the time it may join another.</summary>
        public readonly Dictionary<long, (GuildRaid Raid, DateTime CoolUntil)> GuildRaidJoins = new Dictionary<long, (GuildRaid, DateTime)>();

        /// <summary>The guild boss of a map by its grade and continent (null: no boss there).</summary>
        public GuildRaid GuildRaidOf(int grade, int index)
        {
            lock (_guildRaids)
            {
                if (_guildRaids.TryGetValue(grade * 1000 + index, out GuildRaid raid))
                    return raid;
                StartData data = Accounts.Start;
                var planet = data.Rows("Planet").Find(r => (string)r["MissionType"] == "Normal" && (int)r["MissionGrade"] == grade && (int)r["ContinentIndex"] == index);
                if (planet == null || (int)planet["GuildBossGroupKey"] == 0)
                    return null;
                var boss = data.Rows("Reward").Find(r => (int)r["GroupKey"] == (int)planet["GuildBossGroupKey"]);
                var character = boss != null ? data.Row("Character", (int)boss["RewardKey"]) : null;
                if (character == null)
                    return null;
                raid = new GuildRaid { Grade = grade, Index = index, BossKey = (int)boss["RewardKey"] };
                raid.Hp = raid.MaxHp = (int)character["HP"] * 100;
                _guildRaids[grade * 1000 + index] = raid;
                return raid;
            }
        }

        public List<GuildRaid> GuildRaids()
        {
            var raids = new List<GuildRaid>();
            foreach (var planet in Accounts.Start.Rows("Planet").Where(r => (string)r["MissionType"] == "Normal" && (int)r["GuildBossGroupKey"] != 0))
            {
                GuildRaid raid = GuildRaidOf((int)planet["MissionGrade"], (int)planet["ContinentIndex"]);
                if (raid != null)
                    raids.Add(raid);
            }
            return raids;
        }
    }

    public partial class Connection
    {
        /// <summary>The guild bosses of the maps (state running, no guardian guild).</summary>
        void SendGuildRaidContinents()
        {
            var ack = new GuildRaidContinentInfoAck { tmp1 = PlayerNo(), done_sending = 1 };
            List<GuildRaid> raids = _server.GuildRaids();
            for (int i = 0; i < raids.Count && i < ack.guild_raid_continent_infos.Length; i++)
            {
                ack.guild_raid_continent_infos[i] = new GuildRaidContinentInfo
                {
                    state = (byte)(raids[i].Hp > 0 ? 1 : 2),
                    continent_grade = (ushort)raids[i].Grade,
                    continent = (ushort)raids[i].Index,
                    end_remain_sec = 86400,
                    season_no = 1,
                };
            }
            Send(ack);
        }

        [On(PacketType.Packet_GetGuildRaidRankInfoReq)]
        void GetGuildRaidRankInfo(GetGuildRaidRankInfoReq req)
        {
            if (!LoggedIn())
                return;
            SendGuildRaidContinents();
            Guild guild = MyGuild();
            if (guild != null && _server.GuildRaidJoins.TryGetValue(guild.No, out var join))
            {
                Send(new NotifyGuildScalarAck { guild_no = guild.No, scalar16 = (short)join.Raid.Grade, scalar32 = join.Raid.Index, scalar64 = (long)Math.Max(0, (join.CoolUntil - DateTime.UtcNow).TotalSeconds), ack_type = (byte)GuildNotify.JOIN_GUILD_RAID });
                SendGuildRaidBuff(join.Raid);
            }
            GuildRaid raid = _server.GuildRaidOf(req.planet_grade, req.planet_index);
            if (raid == null)
            {
                Log("   no guild boss on grade " + req.planet_grade + " continent " + req.planet_index);
                return;
            }
            SendGuildRaidRank(raid);
        }

        /// <summary>The attack buffs the player bought for its guild's raid.</summary>
        void SendGuildRaidBuff(GuildRaid raid)
        {
            var buff = new GuildRaidBuffInfoAck { tmp1 = PlayerNo(), grade = (ushort)raid.Grade, planet = (ushort)raid.Index, season_no = 1 };
            lock (Me)
                buff.buff_step[0] = buff.buy_cnt[0] = Me.GuildRaidBuffs.GetValueOrDefault(raid);
            Send(buff);
        }

        /// <summary>The guilds of a guild boss by their points (the best three and the player's own).</summary>
        void SendGuildRaidRank(GuildRaid raid)
        {
            Guild mine = MyGuild();
            var ack = new GetGuildRaidRankInfoAck { account_no = (long)PlayerNo(), planet_grade = (ushort)raid.Grade, planet_index = (ushort)raid.Index };
            List<KeyValuePair<long, int>> ranking;
            lock (raid)
            {
                ack.boss_key = (ushort)raid.BossKey;
                ack.boss_hp = raid.Hp;
                ack.boss_max_hp = raid.MaxHp;
                ranking = raid.Points.OrderByDescending(p => p.Value).ToList();
                ack.attend_guild_cnt = ranking.Count;
                for (int i = 0; i < ranking.Count && i < ack.guild_raid_rank_infos.Length; i++)
                {
                    Guild guild = _server.Accounts.Guild(ranking[i].Key);
                    ack.guild_raid_rank_infos[i] = new GuildRaidRankInfo
                    {
                        score = ranking[i].Value,
                        guild_level = guild != null ? guild.Level : 0,
                        attend_member_cnt = raid.Fighters[ranking[i].Key].Count,
                        total_rank = i + 1,
                        guild_info = new MiniGuildInfo { guild_no = ranking[i].Key, guild_name = Wire.Chars(guild != null ? guild.Name : string.Empty, 25), guild_ranking = i + 1 },
                    };
                }
                ack.damage_increase_rate = DamageBuff(raid);
                if (mine != null && raid.Points.TryGetValue(mine.No, out int points))
                {
                    ack.raid_rank = ack.total_rank = ranking.FindIndex(p => p.Key == mine.No) + 1;
                    ack.raid_score = points;
                    ack.attend_member_cnt = raid.Fighters[mine.No].Count;
                }
            }
            Send(ack);
        }

        [On(PacketType.Packet_JoinGuildRaidReq)]
        void JoinGuildRaid(JoinGuildRaidReq req)
        {
            if (!LoggedIn())
                return;
            Guild guild = MyGuild();
            GuildRaid raid = _server.GuildRaidOf(req.planet_grade, req.planet_index);
            var ack = new JoinGuildRaidAck { account_no = (long)PlayerNo() };
            int hours = _server.Accounts.Start.Setting("GuildBossAttendCoolTime");
            lock (_server.GuildRaidJoins)
            {
                _server.GuildRaidJoins.TryGetValue(guild != null ? guild.No : 0, out var join);
                if (guild == null || GradeIn(guild, Me.No) == 0 || raid == null)
                {
                    Log("   guild raid: no guild, not its master or staff, or no boss there");
                    return;
                }
                if (raid.Hp <= 0)
                    ack.result = (ushort)JoinGuildRaidAck.EnterResult.ALREADY_PERFECT;
                else if (join.Raid != null && DateTime.UtcNow < join.CoolUntil)
                    ack.result = (ushort)JoinGuildRaidAck.EnterResult.COOL_TIME;
                else
                {
                    join = (raid, DateTime.UtcNow.AddHours(hours));
                    _server.GuildRaidJoins[guild.No] = join;
                }
            }
            Log("   guild " + guild.Name + " joins the guild boss of continent " + raid.Index + " -> result " + ack.result);
            if (ack.result == 0)
            {
                NotifyScalar(guild, GuildNotify.JOIN_GUILD_RAID, (short)raid.Grade, raid.Index, hours * 3600L);
                SendGuildRaidBuff(raid);
            }
            Send(ack);
        }

        /// <summary>A guild boss fight: its damage counts for the player's guild in the raid it joined.</summary>
        void GuildRaidBattle(Battle battle)
        {
            Guild guild = MyGuild();
            if (guild == null || !_server.GuildRaidJoins.TryGetValue(guild.No, out var join))
                return;
            GuildRaid raid = join.Raid;
            ulong playerNo = Me.No;
            battle.Ended += b =>
            {
                int damage = (int)(b.DamageDealt * (100 + DamageBuff(raid)) / 100);
                bool killed;
                lock (raid)
                {
                    raid.Points[guild.No] = raid.Points.GetValueOrDefault(guild.No) + damage;
                    if (!raid.Fighters.ContainsKey(guild.No))
                        raid.Fighters[guild.No] = new HashSet<ulong>();
                    raid.Fighters[guild.No].Add(playerNo);
                    killed = raid.Hp > 0 && raid.Hp <= damage;
                    raid.Hp = Math.Max(0, raid.Hp - damage);
                    Log("   guild raid: " + guild.Name + " +" + damage + " -> " + raid.Points[guild.No] + " points, boss HP " + raid.Hp + "/" + raid.MaxHp);
                }
                StartData data = _server.Accounts.Start;
                EarnGuildPoints(b.Player, (int)((long)damage * data.Setting("GuildBossDamageGuildPointRate") / 100) + (killed ? data.Setting("GuildBossKillGuildPoint") : 0),
                    "guild raid damage " + damage + (killed ? ", the boss fell" : ""));
                Send(new GuildRaidInfoAck { account_no = (long)playerNo, planet_grade = (ushort)raid.Grade, planet_index = (ushort)raid.Index, boss_key = (ushort)raid.BossKey, boss_hp = raid.Hp, boss_max_hp = raid.MaxHp });
                SendGuildRaidRank(raid);
            };
        }

        /// <summary>The player's damage bonus in percent from the attack buffs bought for a raid.</summary>
        int DamageBuff(GuildRaid raid)
        {
            var row = _server.Accounts.Start.Rows("OtherData").Find(r => (string)r["Name"] == "GuildBossRaid_DamageBuffPlusValue");
            lock (Me)
                return (int)((row != null ? (float)row["Float1"] : 0f) * Me.GuildRaidBuffs.GetValueOrDefault(raid));
        }

        [On(PacketType.Packet_BuyGuildRaidBuffReq)]
        void BuyGuildRaidBuff(BuyGuildRaidBuffReq req)
        {
            if (!LoggedIn())
                return;
            Player player = Me;
            Guild guild = MyGuild();
            StartData data = _server.Accounts.Start;
            int cost = data.Setting("GuildBossRaid_BuyBuffCaratCost"), most = data.Setting("GuildBossRaid_BuyBuffCount");
            (GuildRaid Raid, DateTime CoolUntil) join = default;
            if (guild != null)
                lock (_server.GuildRaidJoins)
                    _server.GuildRaidJoins.TryGetValue(guild.No, out join);
            var ack = new BuyGuildRaidBuffAck { tmp1 = PlayerNo(), grade = req.grade, planet = req.planet, season_no = req.season_no };
            lock (player)
            {
                uint bought = join.Raid != null ? player.GuildRaidBuffs.GetValueOrDefault(join.Raid) : 0;
                if (join.Raid == null || join.Raid.Grade != req.grade || join.Raid.Index != req.planet || req.buff_type != 0)
                    ack.result = 1; // no raid of the player's guild there
                else if (bought >= most)
                    ack.result = 104; // bought as often as the data allows
                else if (req.use_carat != cost || !SpendCarats(player, cost))
                    ack.result = 102; // too few carats
                else
                    player.GuildRaidBuffs[join.Raid] = ++bought;
                ack.buff_step[0] = ack.buy_cnt[0] = bought;
                ack.carat_purchase = player.CaratPurchase;
                ack.carat_reward = player.CaratReward;
            }
            Log("   guild raid buff: step " + req.buff_step + ", " + req.use_carat + " carats -> result " + ack.result + ", bought " + ack.buy_cnt[0] + "/" + most);
            Send(ack);
        }
    }
}
