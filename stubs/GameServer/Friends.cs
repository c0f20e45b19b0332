// Stand-in for the game server: friends (buddies). Friends are other players of this server: a
// request waits in the other player's received list until accepted or refused (or cancelled by its
// sender); a friendship shows on both sides. Once a day a player may help each friend; the friend
// then takes HelpBuddyHonor honor (up to MaxHonor). A visit shows a friend's deck and heroes.
// Invites (GLOBAL: Facebook) are counted per player.
using System;
using System.Collections.Generic;
using System.Linq;
using IxlaBex;

namespace GameServer
{
    public partial class Player
    {
        public HashSet<ulong> Friends = new HashSet<ulong>();
        /// <summary>Players this player asked to be friends, not yet answered.</summary>
        public HashSet<ulong> FriendRequests = new HashSet<ulong>();
        /// <summary>Friend to the day this player last helped them.</summary>
        public Dictionary<ulong, DateTime> HelpedOn = new Dictionary<ulong, DateTime>();
        /// <summary>Friends whose help this player has not taken yet.</summary>
        public HashSet<ulong> HelpWaiting = new HashSet<ulong>();
        public List<long> Invited = new List<long>();
        public DateTime LastLogout = DateTime.UtcNow;
    }

    public partial class Connection
    {
        /// <summary>The most friends a player may have, and requests one may wait on (fcFriendManager.IsFriendFull: 30).</summary>
        const int MaxFriends = 30;
        const int MaxReceivedRequests = 10;

        /// <summary>The friend last visited on this connection (GetBuddyHeroListReq names none).</summary>
        Player _visited;

        Player PlayerByNo(ulong no)
        {
            return _server.Accounts.Players().Find(o => o.No == no);
        }

        static bool HelpedToday(Player from, ulong to)
        {
            return from.HelpedOn.TryGetValue(to, out DateTime day) && day == DateTime.UtcNow.Date;
        }

        BuddyInfo Buddy(Player me, Player other)
        {
            return new BuddyInfo
            {
                name = Wire.Chars(other.Name, 13),
                account_no = other.No,
                publisher_no = (long)other.No,
                level = (ushort)other.Level,
                image = (ushort)LeaderKey(other),
                is_login = (byte)(_server.ConnectionOf(other.No) != null ? 1 : 0),
                can_get_honor = (byte)(me != null && me.HelpWaiting.Contains(other.No) ? 1 : 0),
                can_help = (byte)(me != null && me.Friends.Contains(other.No) && !HelpedToday(me, other.No) ? 1 : 0),
                last_logout_time = -(long)(DateTime.UtcNow - other.LastLogout).TotalSeconds,
            };
        }

        /// <summary>The friend list, five a packet (sequence 0, 1, ...), and an empty last one (sequence 255).</summary>
        [On(PacketType.Packet_BuddyListReq)]
        void BuddyList()
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            List<Player> friends = _server.Accounts.Players().Where(o => p.Friends.Contains(o.No)).ToList();
            for (int first = 0, sequence = 0; first < friends.Count; first += 5, sequence++)
            {
                BuddyListAck ack = new BuddyListAck { tmp1 = p.No, sequence = (byte)sequence };
                foreach (Player f in friends.Skip(first).Take(5))
                    ack.buddy_data[ack.buddy_count++] = Buddy(p, f);
                Send(ack);
            }
            BuddyListAck last = new BuddyListAck { tmp1 = p.No, sequence = 255 };
            Log("   " + friends.Count + " friends");
            Send(last);
        }

        /// <summary>The requests this player sent.</summary>
        [On(PacketType.Packet_GetBuddyRequestListReq)]
        void GetBuddyRequestList()
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            GetBuddyRequestListAck ack = new GetBuddyRequestListAck { tmp1 = p.No };
            foreach (Player o in _server.Accounts.Players().Where(o => p.FriendRequests.Contains(o.No)).Take(10))
                ack.buddy_data[ack.buddy_count++] = Buddy(p, o);
            Log("   " + ack.buddy_count + " requests sent");
            Send(ack);
        }

        /// <summary>The requests other players sent this player.</summary>
        [On(PacketType.Packet_GetBuddyReceiveListReq)]
        void GetBuddyReceiveList()
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            GetBuddyReceiveListAck ack = new GetBuddyReceiveListAck { tmp1 = p.No };
            foreach (Player o in _server.Accounts.Players().Where(o => o.FriendRequests.Contains(p.No)).Take(10))
                ack.buddy_data[ack.buddy_count++] = Buddy(p, o);
            Log("   " + ack.buddy_count + " requests received");
            Send(ack);
        }

        /// <summary>A player by name (account_no 0: no such player).</summary>
        [On(PacketType.Packet_SearchBuddyReq)]
        void SearchBuddy(SearchBuddyReq req)
        {
            if (LoggedInPlayer() == null)
                return;
            string name = Wire.Decode31(req.search_name, 12).Trim();
            Player found = FindPlayer(name);
            Log("   search " + name + " -> " + (found != null ? "player " + found.No : "none"));
            Send(new SearchBuddyAck { tmp1 = _account.Player.No, search_data = found != null ? Buddy(_account.Player, found) : new BuddyInfo() });
        }

        [On(PacketType.Packet_RequestBuddyReq)]
        void RequestBuddy(RequestBuddyReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            string name = Wire.Text(req.buddy_name).Trim();
            Player other = FindPlayer(name);
            byte result;
            lock (_server.Accounts)
            {
                if (other == null || other == p)
                    result = 3; // no such player
                else if (p.Friends.Contains(other.No))
                    result = 9; // friends already
                else if (p.FriendRequests.Contains(other.No))
                    result = 8; // asked already
                else if (p.Friends.Count >= MaxFriends)
                    result = 1; // own list full
                else if (other.Friends.Count >= MaxFriends)
                    result = 4; // the other's list full
                else if (_server.Accounts.Players().Count(o => o.FriendRequests.Contains(other.No)) >= MaxReceivedRequests)
                    result = 5; // the other has too many requests waiting
                else
                {
                    result = 0;
                    p.FriendRequests.Add(other.No);
                }
            }
            Log("   request " + name + " -> result " + result);
            Send(new RequestBuddyAck { tmp1 = p.No, result = result, buddy_name = Wire.Chars(name, 13) });
        }

        [On(PacketType.Packet_AcceptBuddyReq)]
        void AcceptBuddy(AcceptBuddyReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            Player other = PlayerByNo(req.buddy_account_no);
            byte result;
            lock (_server.Accounts)
            {
                if (other == null || !other.FriendRequests.Contains(p.No))
                    result = 2; // no such request
                else if (p.Friends.Count >= MaxFriends)
                    result = 1;
                else if (other.Friends.Count >= MaxFriends)
                    result = 10;
                else
                {
                    result = 0;
                    other.FriendRequests.Remove(p.No);
                    p.FriendRequests.Remove(other.No);
                    p.Friends.Add(other.No);
                    other.Friends.Add(p.No);
                }
            }
            Log("   accept " + req.buddy_account_no + " -> result " + result);
            Send(new AcceptBuddyAck { tmp1 = p.No, result = result, buddy_account_no = req.buddy_account_no });
        }

        [On(PacketType.Packet_RefuseBuddyReq)]
        void RefuseBuddy(RefuseBuddyReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            Player other = PlayerByNo(req.buddy_account_no);
            byte result;
            lock (_server.Accounts)
                result = (byte)(other != null && other.FriendRequests.Remove(p.No) ? 0 : 1);
            Log("   refuse " + req.buddy_account_no + " -> result " + result);
            Send(new RefuseBuddyAck { tmp1 = p.No, result = result, buddy_account_no = req.buddy_account_no });
        }

        [On(PacketType.Packet_CancelBuddyRequestReq)]
        void CancelBuddyRequest(CancelBuddyRequestReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            byte result;
            lock (_server.Accounts)
                result = (byte)(p.FriendRequests.Remove(req.buddy_account_no) ? 0 : 1);
            Log("   cancel request to " + req.buddy_account_no + " -> result " + result);
            Send(new CancelBuddyRequestAck { tmp1 = p.No, result = result, buddy_account_no = req.buddy_account_no });
        }

        [On(PacketType.Packet_DeleteBuddyReq)]
        void DeleteBuddy(DeleteBuddyReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            Player other = PlayerByNo(req.buddy_account_no);
            byte result;
            lock (_server.Accounts)
            {
                result = (byte)(p.Friends.Remove(req.buddy_account_no) ? 0 : 1);
                if (other != null)
                {
                    other.Friends.Remove(p.No);
                    other.HelpWaiting.Remove(p.No);
                }
                p.HelpWaiting.Remove(req.buddy_account_no);
            }
            Log("   delete friend " + req.buddy_account_no + " -> result " + result);
            Send(new DeleteBuddyAck { tmp1 = p.No, result = result, buddy_account_no = req.buddy_account_no });
        }

        // ---- honor help ----

        /// <summary>Helps a friend (once a day each): the friend may then take HelpBuddyHonor honor.</summary>
        bool Help(Player p, ulong friendNo)
        {
            Player friend = PlayerByNo(friendNo);
            lock (_server.Accounts)
            {
                if (friend == null || !p.Friends.Contains(friendNo) || HelpedToday(p, friendNo))
                    return false;
                p.HelpedOn[friendNo] = DateTime.UtcNow.Date;
                friend.HelpWaiting.Add(p.No);
                return true;
            }
        }

        /// <summary>Takes a friend's help: the honor it gives, up to MaxHonor (-1: no help waiting).</summary>
        int TakeHelp(Player p, ulong friendNo)
        {
            int honor = _server.Accounts.Start.Setting("HelpBuddyHonor");
            int max = _server.Accounts.Start.Setting("MaxHonor");
            lock (_server.Accounts)
            {
                if (!p.HelpWaiting.Remove(friendNo))
                    return -1;
                int gained = Math.Max(0, Math.Min(honor, max - p.Honor));
                p.Honor += (short)gained;
                return gained;
            }
        }

        [On(PacketType.Packet_HelpBuddyReq)]
        void HelpBuddy(HelpBuddyReq req)
        {
            if (LoggedInPlayer() == null)
                return;
            byte result = (byte)(Help(_account.Player, req.buddy_account_no) ? 0 : 1); // 1: not a friend, or helped today already
            Log("   help " + req.buddy_account_no + " -> result " + result);
            Send(new HelpBuddyAck { tmp1 = _account.Player.No, result = result, buddy_account_no = req.buddy_account_no });
            if (result == 0)
                Progress(_account.Player, "HelpFriend", 1); // Quests.cs
        }

        [On(PacketType.Packet_ReceiveBuddyHelpReq)]
        void ReceiveBuddyHelp(ReceiveBuddyHelpReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            int gained = TakeHelp(p, req.buddy_account_no);
            Log("   take help of " + req.buddy_account_no + " -> " + (gained < 0 ? "none waiting" : "+" + gained + " honor, " + p.Honor));
            Send(new ReceiveBuddyHelpAck { tmp1 = p.No, result = (byte)(gained < 0 ? 1 : 0), buddy_account_no = req.buddy_account_no, result_honor = (ushort)Math.Max(0, gained), honor = (ushort)p.Honor });
        }

        [On(PacketType.Packet_AllGiveHelpBuddyReq)]
        void AllGiveHelpBuddy()
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            AllGiveHelpBuddyAck ack = new AllGiveHelpBuddyAck { account_no = p.No, sequence = 255 };
            foreach (ulong friend in p.Friends.ToList())
            {
                if (ack.buddy_count < ack.buddy_account_no.Length && Help(p, friend))
                    ack.buddy_account_no[ack.buddy_count++] = friend;
            }
            ack.result = (byte)(ack.buddy_count > 0 ? 0 : 1);
            Log("   helped " + ack.buddy_count + " friends");
            Send(ack);
            Progress(p, "HelpFriend", ack.buddy_count); // Quests.cs
        }

        [On(PacketType.Packet_AllReceiveHelpBuddyReq)]
        void AllReceiveHelpBuddy()
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            AllReceiveHelpBuddyAck ack = new AllReceiveHelpBuddyAck { account_no = p.No, sequence = 255, one_person_honor = (ushort)_server.Accounts.Start.Setting("HelpBuddyHonor") };
            int total = 0;
            foreach (ulong friend in p.HelpWaiting.ToList())
            {
                if (ack.buddy_count >= ack.buddy_account_no.Length)
                    break;
                int gained = TakeHelp(p, friend);
                if (gained < 0)
                    continue;
                total += gained;
                ack.buddy_account_no[ack.buddy_count++] = friend;
            }
            ack.result = (byte)(ack.buddy_count > 0 ? 0 : 1);
            ack.result_honor = (ushort)total;
            ack.honor = (ushort)p.Honor;
            Log("   took help of " + ack.buddy_count + " friends: +" + total + " honor, " + p.Honor);
            Send(ack);
        }

        // ---- visits ----

        /// <summary>A player's level, leader and deck (deck 0's heroes by key).</summary>
        [On(PacketType.Packet_VisitBuddyReq)]
        void VisitBuddy(VisitBuddyReq req)
        {
            if (LoggedInPlayer() == null)
                return;
            string name = Wire.Text(req.buddy_name).Trim();
            Player other = FindPlayer(name);
            _visited = other;
            VisitBuddyAck ack = new VisitBuddyAck { tmp1 = _account.Player.No };
            if (other != null)
            {
                lock (other)
                {
                    ack.level = (ushort)other.Level;
                    ack.representative_key = (ushort)LeaderKey(other);
                    other.Decks.TryGetValue(other.DeckNo, out ulong[] deck);
                    ushort[] slots = new ushort[5];
                    for (int i = 0; deck != null && i < 5; i++)
                    {
                        Hero hero = other.Heroes.Find(h => h.Id == deck[i]);
                        slots[i] = (ushort)(hero != null ? hero.Key : 0);
                    }
                    ack.slot_0 = slots[0]; ack.slot_1 = slots[1]; ack.slot_2 = slots[2]; ack.slot_3 = slots[3]; ack.slot_4 = slots[4];
                }
            }
            Log("   visit " + name + " -> " + (other != null ? "level " + other.Level + ", " + other.Heroes.Count + " heroes" : "no such player"));
            Send(ack);
        }

        /// <summary>The heroes of the player last visited, twenty a packet (sequence 0, 1, ...), then an empty last one (sequence 255).</summary>
        [On(PacketType.Packet_GetBuddyHeroListReq)]
        void GetBuddyHeroList()
        {
            if (LoggedInPlayer() == null)
                return;
            Player other = _visited;
            List<Hero> heroes;
            if (other == null)
                heroes = new List<Hero>();
            else
                lock (other)
                    heroes = new List<Hero>(other.Heroes);
            int sequence = 0;
            for (int first = 0; first < heroes.Count; first += 20, sequence++)
            {
                GetBuddyHeroListAck ack = new GetBuddyHeroListAck { tmp1 = _account.Player.No, sequence = (byte)sequence };
                foreach (Hero hero in heroes.Skip(first).Take(20))
                {
                    ack.hero_data[ack.hero_count].id = hero.Id;
                    ack.hero_data[ack.hero_count].key = hero.Key;
                    ack.hero_data[ack.hero_count].level = hero.Level;
                    ack.hero_count++;
                }
                Send(ack);
            }
            Log("   " + heroes.Count + " heroes of " + (other != null ? other.Name : "nobody"));
            Send(new GetBuddyHeroListAck { tmp1 = _account.Player.No, sequence = 255 });
        }

        // ---- invites ----

        /// <summary>An invite the platform (Facebook under GLOBAL) sent: counted once per invited user.</summary>
        [On(PacketType.Packet_InviteKakaoBuddyCheckResultReq)]
        void InviteKakaoBuddyCheckResult(InviteKakaoBuddyCheckResultReq req)
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            byte result = 0;
            lock (p)
            {
                if (p.Invited.Contains(req.buddy_publisher_no))
                    result = 1; // invited already
                else
                    p.Invited.Add(req.buddy_publisher_no);
            }
            Log("   invited " + req.buddy_publisher_no + " -> result " + result + ", " + p.Invited.Count + " invited");
            Send(new InviteKakaoBuddyCheckResultAck { tmp1 = p.No, result = result, result_energy = (ushort)p.Energy, result_stamina = (ushort)p.Stamina, total_invite_count = (uint)p.Invited.Count });
        }

        [On(PacketType.Packet_GetInvitedListReq)]
        void GetInvitedList()
        {
            Player p = LoggedInPlayer();
            if (p == null)
                return;
            GetInvitedListAck ack = new GetInvitedListAck { tmp1 = p.No, sequence = 255 };
            lock (p)
            {
                foreach (long no in p.Invited.Take(ack.invited_list.Length))
                    ack.invited_list[ack.invited_count++] = (ulong)no;
            }
            Log("   " + ack.invited_count + " invited");
            Send(ack);
        }
    }
}
