// Stand-in for the game server: guilds. The guilds live in memory beside the accounts; their members
// and join requests are other players of this server. A guild is made by CreateGuildReq (level
// OtherData CreateGuildLevel, gold CreateGuildGold), found by GetGuildListReq, joined by a request the
// master or a staff member accepts (GuildMaxMember members, Int2 more per guild level), run by its
// master (introduction, notice, tags, join settings, level up with the GuildLevel rows' Exp in guild
// points, dissolve) and its staff (GuildMaxStaff of them); buffs are the EventBuff rows with a
// GuildLevel, bought with guild points (GuildPoint) for GuildBuffDuration minutes, used by a member
// once each GuildBuffCooltime minutes (its heroes' stats raised in battle). Guild points are
// earned by the members' play (OtherData StaminaGuildPointRate points a stamina spent on a map, an
// arena win's ArenaGuildPointRate and a world raid fight's WorldBossGuildPointRate percent) and
// the guild raid (GuildBossDamageGuildPointRate percent of the damage, GuildBossKillGuildPoint for the
// boss's fall), up to GuildMaxPoint, and pushed to the member (GetGuildPointAck). Changes are pushed
// to the members logged in (NotifyGuildMemberInfoAck, NotifyGuildScalarAck).
using System;
using System.Collections.Generic;
using System.Linq;
using IxlaBex;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>The player's guild (0: none) and the guild it asked to join (0: none).</summary>
        public long GuildNo;
        public long RequestedGuildNo;
        /// <summary>Guild buff key to the time its effect on this player ends.</summary>
        public Dictionary<int, DateTime> GuildBuffs = new Dictionary<int, DateTime>();
        /// <summary>Guild buff key to the end of its cool-down for this player (OtherData GuildBuffCooltime minutes from a use).</summary>
        public Dictionary<int, DateTime> GuildBuffCooltimes = new Dictionary<int, DateTime>();
    }

    public class Guild
    {
        public long No;
        public string Name;
        public short Level = 1;
        public string Introduction = string.Empty;
        public string Notice = string.Empty;
        public string[] Tags = { "", "", "", "", "" };
        public byte JoinType = 1;
        public short LimitLevel;
        public int Point;
        /// <summary>Member player numbers in joining order, with their grade (0 normal, 1 staff, 2 master) and points.</summary>
        public List<ulong> Members = new List<ulong>();
        public Dictionary<ulong, short> Grades = new Dictionary<ulong, short>();
        public Dictionary<ulong, int> MemberPoints = new Dictionary<ulong, int>();
        /// <summary>Players asking to join, oldest first.</summary>
        public List<ulong> Requests = new List<ulong>();
        /// <summary>Buff key to the time it ends (bought for the guild).</summary>
        public Dictionary<int, DateTime> Buffs = new Dictionary<int, DateTime>();
    }

    public partial class AccountStore
    {
        public readonly List<Guild> Guilds = new List<Guild>();
        long _nextGuildNo = 1;

        public Guild Guild(long no)
        {
            lock (Guilds)
                return no == 0 ? null : Guilds.Find(g => g.No == no);
        }

        public Player FindPlayer(ulong no)
        {
            return Players().Find(p => p.No == no);
        }

        public Guild AddGuild(string name, Player master)
        {
            lock (Guilds)
            {
                if (Guilds.Exists(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase)))
                    return null;
                Guild guild = new Guild { No = _nextGuildNo++, Name = name };
                guild.Members.Add(master.No);
                guild.Grades[master.No] = 2;
                guild.MemberPoints[master.No] = 0;
                Guilds.Add(guild);
                return guild;
            }
        }

        /// <summary>The guilds by points, then level (rank 1 first).</summary>
        public List<Guild> GuildRanking()
        {
            lock (Guilds)
                return Guilds.OrderByDescending(g => g.Point).ThenByDescending(g => g.Level).ThenBy(g => g.No).ToList();
        }
    }

    /// <summary>The client's fcE_GUILD_NOTIFY_TYPE values (ack_type of the guild notices).</summary>
    enum GuildNotify : byte { REJECTED, ADD_MEMBER, EXPEL_MEMBER, QUIT_MEMBER, PROMOTE_MEMBER, CHANGE_INTRODUCTION = 8, CHANGE_NOTICE, DELETED, CHANGE_LEVEL = 12, ADD_BUFF = 15, JOIN_GUILD_RAID = 17 }

    public partial class Connection
    {
        const byte GuildFailed = 1, GuildNameTaken = 2, GuildRequestPending = 4, GuildAlreadyRequested = 6,
            GuildLowLevel = 8, GuildFull = 9, GuildWrongText = 20, GuildInviteOnly = 2;

        Player Me { get { return _account != null ? _account.Player : null; } }

        Guild MyGuild()
        {
            return Me != null ? _server.Accounts.Guild(Me.GuildNo) : null;
        }

        short GradeIn(Guild guild, ulong playerNo)
        {
            lock (guild)
                return guild.Grades.TryGetValue(playerNo, out short grade) ? grade : (short)-1;
        }

        int MaxMembers(Guild guild)
        {
            var row = _server.Accounts.Start.Rows("OtherData").Find(r => (string)r["Name"] == "GuildMaxMember");
            return row == null ? 20 : (int)row["Int1"] + (int)row["Int2"] * (guild.Level - 1);
        }

        GuildPublicInfo PublicInfo(Guild guild)
        {
            Player master;
            lock (guild)
                master = _server.Accounts.FindPlayer(guild.Members.Find(no => guild.Grades[no] == 2));
            return new GuildPublicInfo
            {
                no = guild.No,
                name = Wire.Chars(guild.Name, 25),
                level = guild.Level,
                member_count = (short)guild.Members.Count,
                master_name = Wire.Chars(master != null ? master.Name : string.Empty, 13),
                introduction = Wire.Chars(guild.Introduction, 51),
                join_type = guild.JoinType,
                limit_level = guild.LimitLevel,
                ranking = _server.Accounts.GuildRanking().IndexOf(guild) + 1,
            };
        }

        GuildInfo FullInfo(Guild guild)
        {
            GuildInfo info = new GuildInfo { public_info = PublicInfo(guild), notice = Wire.Chars(guild.Notice, 31), point = guild.Point };
            for (int i = 0; i < 5; i++)
                info.tags[i] = Wire.Chars(guild.Tags[i], 13);
            return info;
        }

        GuildMemberInfo MemberInfo(Guild guild, Player player)
        {
            return new GuildMemberInfo
            {
                account_no = (long)player.No,
                name = Wire.Chars(player.Name, 13),
                level = player.Level,
                grade = GradeIn(guild, player.No),
                is_online = _server.ConnectionOf(player.No) != null,
                point = guild.MemberPoints.TryGetValue(player.No, out int point) ? point : 0,
            };
        }

        /// <summary>Pushes a member change to the guild's members logged in (and to <paramref name="also"/>).</summary>
        void NotifyMembers(Guild guild, Player member, GuildNotify type, Player also = null)
        {
            NotifyGuildMemberInfoAck ack = new NotifyGuildMemberInfoAck
            {
                guild_no = guild.No,
                member_info = MemberInfo(guild, member),
                member_count = (short)guild.Members.Count,
                ack_type = (byte)type,
            };
            List<ulong> to;
            lock (guild)
                to = new List<ulong>(guild.Members);
            if (also != null && !to.Contains(also.No))
                to.Add(also.No);
            // The client takes a member of its own name for itself (it finds its row by name): a
            // player of the same name (the code's placeholder name "Tutorial" until the nickname
            // tutorial) gets the guild's member list again instead of another's leaving.
            foreach (ulong no in to)
            {
                Player other = _server.Accounts.FindPlayer(no);
                bool sameName = no != member.No && other != null && other.Name == member.Name;
                if (sameName && (type == GuildNotify.EXPEL_MEMBER || type == GuildNotify.QUIT_MEMBER))
                    _server.ConnectionOf(no)?.SendMembers(guild);
                else
                    _server.ConnectionOf(no)?.Send(ack);
            }
        }

        static partial void GuildOf(Player player, ref long guild)
        {
            guild = player.GuildNo;
        }

        void NotifyScalar(Guild guild, GuildNotify type, short scalar16, int scalar32, long scalar64)
        {
            NotifyGuildScalarAck ack = new NotifyGuildScalarAck
            {
                guild_no = guild.No, scalar16 = scalar16, scalar32 = scalar32, scalar64 = scalar64, ack_type = (byte)type,
            };
            List<ulong> to;
            lock (guild)
                to = new List<ulong>(guild.Members);
            foreach (ulong no in to)
                _server.ConnectionOf(no)?.Send(ack);
        }

        [On(PacketType.Packet_CreateGuildReq)]
        void CreateGuild(CreateGuildReq req)
        {
            Player me = Me;
            if (me == null)
                return;
            string name = Wire.Decode31(req.guild_name, 24).Trim();
            int level = _server.Accounts.Start.Setting("CreateGuildLevel");
            int gold = _server.Accounts.Start.Setting("CreateGuildGold");
            CreateGuildAck ack = new CreateGuildAck { tmp1 = (long)me.No };
            Guild guild = null;
            lock (me)
            {
                if (me.GuildNo != 0 || me.Level < level || me.Gold < gold)
                    ack.result = GuildFailed;
                else if (me.RequestedGuildNo != 0)
                    ack.result = GuildRequestPending;
                else if (name.Length == 0)
                    ack.result = GuildWrongText;
                else if ((guild = _server.Accounts.AddGuild(name, me)) == null)
                    ack.result = GuildNameTaken;
                else
                {
                    me.Gold -= gold;
                    me.GuildNo = guild.No;
                    ack.guild_no = guild.No;
                }
                ack.result_gold = me.Gold;
            }
            Log("   guild " + name + " (level " + me.Level + "/" + level + ", gold " + me.Gold + "/" + gold + ") -> result " + ack.result
                + (guild != null ? ", guild no " + guild.No : ""));
            Send(ack);
        }

        [On(PacketType.Packet_RegisterGuildPlayerChatReq)]
        void RegisterGuildPlayer()
        {
            if (Me != null)
                Send(new RegisterGuildPlayerAck { guild_no = Me.GuildNo });
        }

        [On(PacketType.Packet_GetGuildListReq)]
        void GetGuildList(GetGuildListReq req)
        {
            if (Me == null)
                return;
            // A page is the next 21 guilds (20 shown, one more tells of a next page) below the last
            // guild number seen, newest first, whose name holds the word; in blocks of 5, then 255.
            string word = Wire.Decode31(req.word, 24).Trim();
            List<Guild> found;
            lock (_server.Accounts.Guilds)
                found = _server.Accounts.Guilds.Where(g => g.No < req.last_guild_no && g.Name.Contains(word, StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(g => g.No).Take(21).ToList();
            Log("   word \"" + word + "\" below " + req.last_guild_no + " -> " + found.Count + " guilds");
            for (int first = 0, sequence = 0; first == 0 || first < found.Count; first += 5, sequence++)
            {
                GetGuildListAck ack = new GetGuildListAck { tmp1 = (long)Me.No, sequence = (byte)sequence };
                for (int i = 0; i < 5 && first + i < found.Count; i++)
                    ack.guild_infos[ack.guild_count++] = PublicInfo(found[first + i]);
                Send(ack);
            }
            Send(new GetGuildListAck { tmp1 = (long)Me.No, sequence = 255 });
        }

        [On(PacketType.Packet_GetGuildInfoReq)]
        void GetGuildInfo(GetGuildInfoReq req)
        {
            if (Me == null)
                return;
            Guild guild = _server.Accounts.Guild(req.guild_no);
            if (guild == null)
            {
                Send(new GetGuildInfoAck { tmp1 = (long)Me.No, result = 1 });
                return;
            }
            Send(new GetGuildInfoAck { tmp1 = (long)Me.No, guild_info = FullInfo(guild) });
            if (guild.No == Me.GuildNo)
                SendTags(guild);
            SendMembers(guild);
        }

        /// <summary>The guild's tags as the option part shows them (the client keeps GetGuildTagsAck's, not the guild info's).</summary>
        void SendTags(Guild guild)
        {
            GetGuildTagsAck ack = new GetGuildTagsAck { tmp1 = (long)Me.No };
            for (int i = 0; i < 5; i++)
                ack.tags[i] = Wire.Chars(guild.Tags[i], 13);
            Send(ack);
        }

        /// <summary>The guild's members in blocks of 5 (sequence 0, 1, ...), then an empty block 255.</summary>
        void SendMembers(Guild guild)
        {
            // The asker's own row goes last: the client takes its grade from the last row of its own name.
            List<Player> members;
            lock (guild)
                members = guild.Members.Select(no => _server.Accounts.FindPlayer(no)).Where(p => p != null).OrderBy(p => p == Me).ToList();
            for (int first = 0, sequence = 0; first == 0 || first < members.Count; first += 5, sequence++)
            {
                GetGuildMemberListAck ack = new GetGuildMemberListAck { tmp1 = (long)Me.No, guild_no = guild.No, sequence = (byte)sequence };
                for (int i = 0; i < 5 && first + i < members.Count; i++)
                    ack.member_infos[ack.member_count++] = MemberInfo(guild, members[first + i]);
                Send(ack);
            }
            Send(new GetGuildMemberListAck { tmp1 = (long)Me.No, guild_no = guild.No, sequence = 255 });
        }

        [On(PacketType.Packet_RequestToJoinGuildReq)]
        void RequestToJoinGuild(RequestToJoinGuildReq req)
        {
            Player me = Me;
            if (me == null)
                return;
            Guild guild = _server.Accounts.Guild(req.guild_no);
            RequestToJoinGuildAck ack = new RequestToJoinGuildAck { tmp1 = (long)me.No };
            if (guild == null || me.GuildNo != 0)
                ack.result = GuildFailed;
            else if (me.RequestedGuildNo != 0)
                ack.result = GuildAlreadyRequested;
            else if (guild.JoinType == 2)
                ack.result = GuildInviteOnly;
            else if (me.Level < guild.LimitLevel)
                ack.result = GuildLowLevel;
            else
            {
                lock (guild)
                    guild.Requests.Add(me.No);
                me.RequestedGuildNo = guild.No;
            }
            Log("   guild " + req.guild_no + " -> result " + ack.result);
            Send(ack);
            if (ack.result != 0)
                return;
            Send(new GetGuildInfoRequestedToJoinAck { tmp1 = (long)me.No, guild_info = FullInfo(guild) });
            PushJoinRequests(guild);
        }

        /// <summary>The master and staff logged in see the guild's join requests at once.</summary>
        void PushJoinRequests(Guild guild)
        {
            List<ulong> managers;
            lock (guild)
                managers = guild.Members.Where(no => guild.Grades[no] > 0).ToList();
            foreach (ulong no in managers)
                _server.ConnectionOf(no)?.SendJoinRequests(guild);
        }

        void SendJoinRequests(Guild guild, byte kind = 0)
        {
            GetRequestsToJoinGuildAck ack = new GetRequestsToJoinGuildAck { tmp1 = (long)PlayerNo(), requests_kind = kind, sequence = 255 };
            List<ulong> requests;
            lock (guild)
                requests = new List<ulong>(guild.Requests);
            foreach (ulong no in requests.Take(ack.requests.Length))
            {
                Player player = _server.Accounts.FindPlayer(no);
                if (player != null)
                    ack.requests[ack.request_count++] = new RequestInfoToJoinGuild { account_no = (long)no, name = Wire.Chars(player.Name, 13), level = player.Level };
            }
            Send(ack);
        }

        [On(PacketType.Packet_GetRequestsToJoinGuildReq)]
        void GetRequestsToJoinGuild(GetRequestsToJoinGuildReq req)
        {
            Guild guild = MyGuild();
            if (guild != null && GradeIn(guild, Me.No) > 0)
                SendJoinRequests(guild, req.requests_kind);
            else if (Me != null)
                Send(new GetRequestsToJoinGuildAck { tmp1 = (long)Me.No, requests_kind = req.requests_kind, sequence = 255 });
        }

        [On(PacketType.Packet_CancelRequestToJoinGuildReq)]
        void CancelRequestToJoinGuild()
        {
            Player me = Me;
            if (me == null)
                return;
            Guild guild = _server.Accounts.Guild(me.RequestedGuildNo);
            if (guild != null)
            {
                lock (guild)
                    guild.Requests.Remove(me.No);
            }
            byte result = (byte)(me.RequestedGuildNo != 0 ? 0 : GuildFailed);
            me.RequestedGuildNo = 0;
            Log("   -> result " + result);
            Send(new CancelRequestToJoinGuildAck { tmp1 = (long)me.No, result = result });
            if (guild != null)
                PushJoinRequests(guild);
        }

        [On(PacketType.Packet_AcceptRequestToJoinGuildReq)]
        void AcceptRequestToJoinGuild(AcceptRequestToJoinGuildReq req)
        {
            AnswerJoinRequest(req.request_account_no, true);
        }

        [On(PacketType.Packet_RejectRequestToJoinGuildReq)]
        void RejectRequestToJoinGuild(RejectRequestToJoinGuildReq req)
        {
            AnswerJoinRequest(req.request_account_no, false);
        }

        void AnswerJoinRequest(long accountNo, bool accept)
        {
            Guild guild = MyGuild();
            if (guild == null)
                return;
            Player player = _server.Accounts.FindPlayer((ulong)accountNo);
            byte result = 0;
            lock (guild)
            {
                if (GradeIn(guild, Me.No) < 1 || player == null || !guild.Requests.Contains(player.No))
                    result = GuildFailed;
                else if (accept && guild.Members.Count >= MaxMembers(guild))
                    result = GuildFull;
                else
                {
                    guild.Requests.Remove(player.No);
                    if (accept)
                    {
                        guild.Members.Add(player.No);
                        guild.Grades[player.No] = 0;
                        guild.MemberPoints[player.No] = 0;
                    }
                }
            }
            Log("   " + (accept ? "accept " : "reject ") + accountNo + " (" + guild.Members.Count + "/" + MaxMembers(guild) + " members) -> result " + result);
            if (accept)
                Send(new AcceptRequestToJoinGuildAck { tmp1 = (long)Me.No, target_account_no = accountNo, result = result });
            else
                Send(new RejectRequestToJoinGuildAck { tmp1 = (long)Me.No, target_account_no = accountNo, result = result });
            if (result != 0)
                return;
            player.RequestedGuildNo = 0;
            if (accept)
                player.GuildNo = guild.No;
            Connection joiner = _server.ConnectionOf(player.No);
            if (joiner != null)
            {
                // The player's request is gone; an accepted one is registered in the guild (its client asks for the guild then).
                joiner.Send(new GetGuildInfoRequestedToJoinAck { tmp1 = (long)player.No });
                if (accept)
                    joiner.Send(new RegisterGuildPlayerAck { guild_no = guild.No });
            }
            NotifyMembers(guild, player, accept ? GuildNotify.ADD_MEMBER : GuildNotify.REJECTED, player);
        }

        [On(PacketType.Packet_ExpelFromGuildReq)]
        void ExpelFromGuild(ExpelFromGuildReq req)
        {
            Guild guild = MyGuild();
            if (guild == null)
                return;
            Player member = _server.Accounts.FindPlayer((ulong)req.member_account_no);
            short mine = GradeIn(guild, Me.No), theirs = member != null ? GradeIn(guild, member.No) : (short)-1;
            // The master expels anyone else, a staff member only normal members.
            byte result = (byte)(theirs >= 0 && mine > theirs && mine >= 1 ? 0 : GuildFailed);
            Log("   member " + req.member_account_no + " (grade " + theirs + ") by grade " + mine + " -> result " + result);
            Send(new ExpelFromGuildAck { tmp1 = (long)Me.No, target_account_no = req.member_account_no, result = result });
            if (result == 0)
                RemoveMember(guild, member, GuildNotify.EXPEL_MEMBER);
        }

        void RemoveMember(Guild guild, Player member, GuildNotify type)
        {
            lock (guild)
            {
                guild.Members.Remove(member.No);
                guild.Grades.Remove(member.No);
                guild.MemberPoints.Remove(member.No);
            }
            member.GuildNo = 0;
            NotifyMembers(guild, member, type, member);
        }

        [On(PacketType.Packet_PromoteGuildGradeReq)]
        void PromoteGuildGrade(PromoteGuildGradeReq req)
        {
            Guild guild = MyGuild();
            if (guild == null)
                return;
            Player member = _server.Accounts.FindPlayer((ulong)req.member_account_no);
            byte result = 0;
            lock (guild)
            {
                short theirs = member != null ? GradeIn(guild, member.No) : (short)-1;
                if (GradeIn(guild, Me.No) != 2 || theirs < 0 || member == Me || req.grade > 2)
                    result = GuildFailed;
                else if (req.grade == 1 && theirs != 1 && guild.Grades.Values.Count(g => g == 1) >= _server.Accounts.Start.Setting("GuildMaxStaff", 2))
                    result = (byte)ResultGuildGrade.MAX_OVER;
                else
                {
                    guild.Grades[member.No] = req.grade;
                    if (req.grade == 2)
                        guild.Grades[Me.No] = 1; // the master hands over and becomes staff
                }
            }
            Log("   member " + req.member_account_no + " to grade " + req.grade + " -> result " + result);
            Send(new PromoteGuildGradeAck { tmp1 = (long)Me.No, result = result });
            if (result != 0)
                return;
            NotifyMembers(guild, member, GuildNotify.PROMOTE_MEMBER);
            if (req.grade == 2)
                NotifyMembers(guild, Me, GuildNotify.PROMOTE_MEMBER);
        }

        [On(PacketType.Packet_LeaveGuildReq)]
        void LeaveGuild()
        {
            Guild guild = MyGuild();
            if (guild == null)
            {
                if (Me != null)
                    Send(new LeaveGuildAck { tmp1 = (long)Me.No, result = GuildFailed });
                return;
            }
            // The master hands the guild over or dissolves it; it does not leave.
            byte result = (byte)(GradeIn(guild, Me.No) == 2 ? GuildFailed : 0);
            Log("   guild " + guild.No + " -> result " + result);
            Send(new LeaveGuildAck { tmp1 = (long)Me.No, result = result });
            if (result == 0)
                RemoveMember(guild, Me, GuildNotify.QUIT_MEMBER);
        }

        /// <summary>The master's guild, or null (and the reason logged).</summary>
        Guild MasterGuild()
        {
            Guild guild = MyGuild();
            if (guild != null && GradeIn(guild, Me.No) == 2)
                return guild;
            Log("   (not a guild master)");
            return null;
        }

        [On(PacketType.Packet_SetGuildIntroductionReq)]
        void SetGuildIntroduction(SetGuildIntroductionReq req)
        {
            Guild guild = MasterGuild();
            string text = Wire.Decode31(req.introduction, 50);
            if (guild != null)
                guild.Introduction = text;
            Log("   \"" + text + "\"");
            Send(new SetGuildIntroductionAck { tmp1 = (long)PlayerNo(), result = (byte)(guild != null ? 0 : GuildFailed) });
            if (guild != null)
                NotifyMembers(guild, Me, GuildNotify.CHANGE_INTRODUCTION);
        }

        [On(PacketType.Packet_SetGuildNoticeReq)]
        void SetGuildNotice(SetGuildNoticeReq req)
        {
            Guild guild = MasterGuild();
            string text = Wire.Decode31(req.notice, 30);
            if (guild != null)
                guild.Notice = text;
            Log("   \"" + text + "\"");
            Send(new SetGuildNoticeAck { tmp1 = (long)PlayerNo(), result = (byte)(guild != null ? 0 : GuildFailed) });
            if (guild != null)
                NotifyMembers(guild, Me, GuildNotify.CHANGE_NOTICE);
        }

        [On(PacketType.Packet_SetGuildTagsReq)]
        void SetGuildTags(SetGuildTagsReq req)
        {
            Guild guild = MasterGuild();
            if (guild != null)
            {
                for (int i = 0; i < 5; i++)
                    guild.Tags[i] = Wire.Decode31(req.tags[i], 12);
                Log("   tags " + string.Join(",", guild.Tags));
            }
            Send(new SetGuildTagsAck { tmp1 = (long)PlayerNo(), result = (byte)(guild != null ? 0 : GuildFailed) });
            if (guild != null)
                SendTags(guild);
        }

        [On(PacketType.Packet_SetGuildInfoReq)]
        void SetGuildInfo(SetGuildInfoReq req)
        {
            Guild guild = MasterGuild();
            if (guild != null)
            {
                guild.JoinType = req.join_type;
                guild.LimitLevel = req.limit_level;
            }
            Log("   join type " + req.join_type + ", level " + req.limit_level);
            Send(new SetGuildInfoAck
            {
                tmp1 = (long)PlayerNo(), result = (byte)(guild != null ? 0 : GuildFailed),
                join_type = guild != null ? guild.JoinType : req.join_type, limit_level = guild != null ? guild.LimitLevel : req.limit_level,
            });
        }

        [On(PacketType.Packet_DeleteGuildReq)]
        void DeleteGuild()
        {
            Guild guild = MasterGuild();
            // 1: members are still in the guild (the master dissolves it alone).
            byte result = (byte)(guild == null ? 2 : guild.Members.Count > 1 ? 1 : 0);
            Log("   -> result " + result);
            Send(new DeleteGuildAck { tmp1 = (long)PlayerNo(), result = result });
            if (result != 0)
                return;
            lock (_server.Accounts.Guilds)
                _server.Accounts.Guilds.Remove(guild);
            Me.GuildNo = 0;
            foreach (ulong no in guild.Requests)
            {
                Player asker = _server.Accounts.FindPlayer(no);
                if (asker == null)
                    continue;
                asker.RequestedGuildNo = 0;
                _server.ConnectionOf(no)?.Send(new NotifyGuildMemberInfoAck
                {
                    guild_no = guild.No, member_info = MemberInfo(guild, asker), ack_type = (byte)GuildNotify.DELETED,
                });
            }
        }

        [On(PacketType.Packet_LevelUpGuildReq)]
        void LevelUpGuild()
        {
            Guild guild = MasterGuild();
            var next = guild != null ? _server.Accounts.Start.Row("GuildLevel", guild.Level + 1) : null;
            byte result = 0;
            if (next == null || guild.Point < (int)next["Exp"])
                result = GuildFailed;
            else
            {
                lock (guild)
                {
                    guild.Point -= (int)next["Exp"];
                    guild.Level++;
                }
            }
            Log("   -> result " + result + (guild != null ? ", level " + guild.Level + ", points " + guild.Point : ""));
            Send(new LevelUpGuildAck { tmp1 = (long)PlayerNo(), result = result, guild_point = guild != null ? guild.Point : 0 });
            if (result == 0)
                NotifyScalar(guild, GuildNotify.CHANGE_LEVEL, 0, guild.Level, 0);
        }

        /// <summary>
        /// Guild points a member earns: added to the guild's (up to OtherData GuildMaxPoint) and the
        /// member's own, and pushed to the member (GetGuildPointAck; the battle's result shows them).
        /// </summary>
        public void EarnGuildPoints(Player player, int points, string why)
        {
            Guild guild = _server.Accounts.Guild(player.GuildNo);
            if (guild == null || points <= 0)
                return;
            lock (guild)
            {
                points = Math.Min(points, Math.Max(0, _server.Accounts.Start.Setting("GuildMaxPoint", int.MaxValue) - guild.Point));
                guild.Point += points;
                guild.MemberPoints[player.No] = guild.MemberPoints.GetValueOrDefault(player.No) + points;
            }
            Log("   guild points: " + guild.Name + " +" + points + " (" + why + ") -> " + guild.Point);
            _server.ConnectionOf(player.No)?.Send(new GetGuildPointAck { tmp1 = (long)player.No, acquire_guild_point = points });
        }

        /// <summary>A member's stamina spent on a map earns StaminaGuildPointRate guild points a stamina.</summary>
        public void EarnStaminaGuildPoints(Player player, int stamina)
        {
            EarnGuildPoints(player, stamina * _server.Accounts.Start.Setting("StaminaGuildPointRate"), "stamina " + stamina);
        }

        GuildBuffInfo BuffInfo(int key, DateTime until)
        {
            int left = Math.Max(0, (int)(until - DateTime.UtcNow).TotalSeconds);
            int cooltime = Me != null ? (int)Math.Max(0, (Me.GuildBuffCooltimes.GetValueOrDefault(key) - DateTime.UtcNow).TotalSeconds) : 0;
            return new GuildBuffInfo { buff_key = (short)key, remain_time_seconds = left, remain_cooltime_seconds = cooltime };
        }

        [On(PacketType.Packet_GetGuildBuffListReq)]
        void GetGuildBuffList()
        {
            Guild guild = MyGuild();
            if (Me == null)
                return;
            GetGuildBuffListAck ack = new GetGuildBuffListAck { tmp1 = (long)Me.No };
            if (guild != null)
            {
                lock (guild)
                {
                    foreach (var buff in guild.Buffs.Where(b => b.Value > DateTime.UtcNow).Take(ack.buffs.Length))
                        ack.buffs[ack.buff_count++] = BuffInfo(buff.Key, buff.Value);
                }
            }
            Send(ack);
        }

        [On(PacketType.Packet_SetGuildBuffReq)]
        void SetGuildBuff(SetGuildBuffReq req)
        {
            // The master buys a shop buff for the guild with guild points.
            Guild guild = MasterGuild();
            var row = _server.Accounts.Start.Row("EventBuff", req.buff_key);
            byte result = 0;
            DateTime until = DateTime.UtcNow;
            if (guild == null || row == null || (int)row["GuildLevel"] <= 0 || (int)row["GuildLevel"] > guild.Level || guild.Point < (int)row["GuildPoint"])
                result = GuildFailed;
            else
            {
                lock (guild)
                {
                    guild.Point -= (int)row["GuildPoint"];
                    until = guild.Buffs[req.buff_key] = DateTime.UtcNow.AddMinutes(_server.Accounts.Start.Setting("GuildBuffDuration", 60));
                }
            }
            Log("   buff " + req.buff_key + " -> result " + result + (guild != null ? ", points " + guild.Point : ""));
            Send(new SetGuildBuffAck { tmp1 = (long)PlayerNo(), result = result, guild_point = guild != null ? guild.Point : 0, buff_info = BuffInfo(req.buff_key, until) });
            if (result == 0)
                NotifyScalar(guild, GuildNotify.ADD_BUFF, 0, req.buff_key, (long)(until - DateTime.UtcNow).TotalSeconds);
        }

        [On(PacketType.Packet_ApplyGuildBuffReq)]
        void ApplyGuildBuff(ApplyGuildBuffReq req)
        {
            // A member takes a buff the guild has bought, for the time it has left, and starts its
            // own cool-down of OtherData GuildBuffCooltime minutes, during which a use is refused.
            Guild guild = MyGuild();
            DateTime until = DateTime.MinValue;
            bool active = guild != null && guild.Buffs.TryGetValue(req.buff_key, out until) && until > DateTime.UtcNow;
            bool cooling = active && Me.GuildBuffCooltimes.GetValueOrDefault(req.buff_key) > DateTime.UtcNow;
            if (active && !cooling)
            {
                Me.GuildBuffs[req.buff_key] = until;
                Me.GuildBuffCooltimes[req.buff_key] = DateTime.UtcNow.AddMinutes(_server.Accounts.Start.Setting("GuildBuffCooltime"));
            }
            Log("   buff " + req.buff_key + " -> " + (!active ? "not bought" : cooling ? "cooling down" : "applied"));
            Send(new ApplyGuildBuffAck { tmp1 = (long)PlayerNo(), result = (byte)(active && !cooling ? 0 : GuildFailed), buff_info = BuffInfo(req.buff_key, until) });
        }

        [On(PacketType.Packet_GetGuildRankingReq)]
        void GetGuildRanking()
        {
            if (Me == null)
                return;
            List<Guild> ranking = _server.Accounts.GuildRanking();
            GetGuildRankingAck ack = new GetGuildRankingAck { tmp1 = (long)Me.No, total_guild_count = ranking.Count };
            foreach (Guild guild in ranking.Take(ack.guild_rankings.Length))
            {
                ack.guild_rankings[ack.guild_ranking_count++] = new GuildRankingInfo
                {
                    guild_no = guild.No, guild_name = Wire.Chars(guild.Name, 25), guild_level = guild.Level,
                    member_count = (short)guild.Members.Count, guild_point = guild.Point,
                };
            }
            Send(ack);
        }
    }
}
