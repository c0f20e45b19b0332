// Stand-in for the game server: the account jobs beyond the guest login. A Facebook login is an
// account of its own (publisher type GLOBAL, the Facebook user id); the login queue (console line
// `queue N`); the characters of an account (several after `merge`), picked by GetPlayerBasicInfoReq
// and renamed by LoginChangeNickNameReq; the move to a new device (DeviceChangeReq opens the account
// for it, CheckAccountReq with change_device = 1 and the account's publisher number takes it to the
// new device); linking a guest to Facebook (UpgradeAccountReq); deleting the account
// (UnregisterAccountReq); the invite/comeback answer (RecommendPlayerReq; console `comeback N` marks a
// player as coming back) and a Facebook deep link (InvitedFacebookFriendReq).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using IxlaBex;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>GetPlayerBasicInfoAck.is_recommend_done: 0 not yet, 1 done (RecommendPlayerReq), 2 coming back (console `comeback`).</summary>
        public byte Recommend;
        /// <summary>Invited Facebook friends who came in through the invitation's deep link (InvitedFacebookFriendReq).</summary>
        public int InvitesJoined;
    }

    public partial class Account
    {
        /// <summary>The account's other characters (moved in by `merge`); Player is the one picked.</summary>
        public List<Player> OtherCharacters = new List<Player>();
        /// <summary>DeviceChangeReq was accepted: the next CheckAccountReq(change_device = 1) may take it.</summary>
        public bool TransferOpen;
        /// <summary>The invitation numbers of Facebook deep links this account was let in by.</summary>
        public List<ulong> Invitations = new List<ulong>();

        /// <summary>Every character of the account, the picked one first.</summary>
        public List<Player> Characters()
        {
            var list = new List<Player>();
            if (Player != null)
                list.Add(Player);
            list.AddRange(OtherCharacters);
            return list;
        }
    }

    public partial class AccountStore
    {
        public const byte GuestPublisherType = 100;

        /// <summary>The account of a login id, or null (nothing is made).</summary>
        public Account FindByLogin(string loginKey)
        {
            lock (_lock)
            {
                _byLogin.TryGetValue(loginKey, out Account account);
                return account;
            }
        }

        /// <summary>Moves an account to another login id (a new device, a Facebook user).</summary>
        public void Rebind(Account account, string loginKey, byte publisherType)
        {
            lock (_lock)
            {
                _byLogin.Remove(account.LoginId);
                account.LoginId = loginKey;
                account.PublisherType = publisherType;
                _byLogin[loginKey] = account;
            }
        }

        /// <summary>Forgets an account and its characters.</summary>
        public void Forget(Account account)
        {
            lock (_lock)
            {
                _byLogin.Remove(account.LoginId);
                _byPublisherNo.Remove(account.PublisherNo);
            }
        }

        /// <summary>Every character of every account, the picked ones and the others.</summary>
        public List<Player> AllCharacters()
        {
            lock (_lock)
            {
                var players = new List<Player>();
                foreach (Account account in _byLogin.Values)
                    players.AddRange(account.Characters());
                return players;
            }
        }
    }

    public partial class Server
    {
        /// <summary>The places ahead of each new login (0: logins go straight in).</summary>
        public int QueueLength;

        [Command("queue")]
        void Queue(string rest)
        {
            QueueLength = Math.Max(0, int.Parse(rest.Trim()));
            Console.WriteLine("GameServer queue: new logins wait behind " + QueueLength + " (one place a second)");
        }

        [Command("comeback")]
        void Comeback(string rest)
        {
            // comeback <publisher no>: the account's player counts as one coming back (is_recommend_done
            // 2): its next lobby entry asks who brought it back.
            Account account = Accounts.FindByPublisherNo(long.Parse(rest.Trim()));
            if (account == null || account.Player == null)
            {
                Console.WriteLine("GameServer comeback: no such player");
                return;
            }
            account.Player.Recommend = 2;
            Console.WriteLine("GameServer comeback: player " + account.Player.No + " of account " + account.PublisherNo + " comes back");
        }

        [Command("merge")]
        void Merge(string rest)
        {
            // merge <publisher no> <publisher no>: the second account's characters join the first's
            // (as when two servers' accounts become one); the second account is forgotten.
            string[] numbers = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Account into = Accounts.FindByPublisherNo(long.Parse(numbers[0]));
            Account from = Accounts.FindByPublisherNo(long.Parse(numbers[1]));
            if (into == null || from == null || into == from)
            {
                Console.WriteLine("GameServer merge: no such two accounts");
                return;
            }
            if (into.Characters().Count + from.Characters().Count > new GetPlayerListAck().login_player_list.Length)
            {
                Console.WriteLine("GameServer merge: more characters than the player list holds");
                return;
            }
            into.OtherCharacters.AddRange(from.Characters());
            if (into.Player == null && into.OtherCharacters.Count > 0)
            {
                into.Player = into.OtherCharacters[0];
                into.OtherCharacters.RemoveAt(0);
            }
            Accounts.Forget(from);
            Console.WriteLine("GameServer merge: account " + into.PublisherNo + " has " + into.Characters().Count + " characters");
        }
    }

    public partial class Connection
    {
        /// <summary>This connection's login has waited its turn in the queue.</summary>
        bool _letIn;

        /// <summary>
        /// Answers a CheckAccountReq that the plain check does not: a login held in the queue, a
        /// move to this device (change_device = 1), a login of an account open for a move.
        /// </summary>
        bool CheckAccountFirst(CheckAccountReq req)
        {
            if (!_letIn && _server.QueueLength > 0)
            {
                int ahead = _server.QueueLength;
                Log("   queued: " + ahead + " ahead");
                new Thread(() =>
                {
                    try
                    {
                        for (int order = ahead; order > 0; order--)
                        {
                            Send(new WaitInfoAck { order = (ushort)order });
                            Thread.Sleep(1000);
                        }
                        Log("   let in from the queue");
                        _letIn = true;
                        CheckAccount(req);
                    }
                    catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
                    {
                        Log("   left the queue");
                    }
                }) { IsBackground = true }.Start();
                return true;
            }

            string id1 = Wire.Decode31(req.id1, 36);
            string id2 = Wire.Decode31(req.id2, 36);
            if (req.change_device == 1)
            {
                // id1: the account's number (its publisher number) typed on the new device; id2: the
                // new device's id.
                CheckAccountAck ack = new CheckAccountAck { session_id = req.session_id };
                long.TryParse(id1, out long number);
                Account account = _server.Accounts.FindByPublisherNo(number);
                Account there = _server.Accounts.FindByLogin(req.publisher_type + ":" + id2);
                if (account == null)
                    ack.result = 8; // ERROR_TRANSFER_FAILED: no such account
                else if (!account.TransferOpen)
                    ack.result = 7; // ERROR_TRANSFER_NOT_STATE: the old device did not ask for the move
                else if (there != null && there != account && there.Player != null)
                    ack.result = 6; // ERROR_TRANSFER_EXIST_ID: the new device has a character of its own
                else
                {
                    if (there != null && there != account)
                        _server.Accounts.Forget(there);
                    _server.Accounts.Rebind(account, req.publisher_type + ":" + id2, req.publisher_type);
                    account.TransferOpen = false;
                    account.CertifiedKey = (uint)new Random().Next(1, int.MaxValue);
                    ack.publisher_no = account.PublisherNo;
                    ack.certified_key = account.CertifiedKey;
                    ack.account_no = account.AccountNo;
                }
                Log("   move of account " + id1 + " to device " + id2 + " -> result " + ack.result);
                Send(ack);
                return true;
            }

            string loginId = id1.Length > 0 ? id1 : id2;
            Account open = _server.Accounts.FindByLogin(req.publisher_type + ":" + loginId);
            if (open != null && open.TransferOpen)
            {
                Log("   login id " + loginId + ": account " + open.PublisherNo + " is being moved -> result 5");
                Send(new CheckAccountAck { session_id = req.session_id, result = 5 }); // ERROR_TRANSFER_INVALID_ID
                return true;
            }
            return false;
        }

        /// <summary>A platform login (not a guest) carries the platform's user id and its token.</summary>
        void LogPlatformLogin(AccountLoginReq req)
        {
            if (req.publisher_type != AccountStore.GuestPublisherType)
                Log("   platform user " + Wire.Decode31(req.id1, 36) + ", token " + Wire.Text(req.access_token));
        }

        /// <summary>
        /// GetPlayerBasicInfoReq names the character picked (tmp1; 0: the account's one): it becomes
        /// the account's player. A name another character of the account also has must be changed
        /// first (result 200: the client's rename screen).
        /// </summary>
        bool PickCharacter(GetPlayerBasicInfoReq req)
        {
            Player picked = _account.Characters().Find(p => (long)p.No == req.tmp1);
            if (picked != null && picked != _account.Player)
            {
                _account.OtherCharacters.Remove(picked);
                _account.OtherCharacters.Insert(0, _account.Player);
                _account.Player = picked;
            }
            if (_account.Player != null && DuplicateInAccount(_account.Player))
            {
                Log("   character " + _account.Player.No + " \"" + _account.Player.Name + "\": name shared in the account -> result 200");
                Send(new GetPlayerBasicInfoAck { result = 200 });
                return false;
            }
            return true;
        }

        bool DuplicateInAccount(Player player)
        {
            return _account.Characters().Exists(p => p != player && p.Name == player.Name);
        }

        LoginPlayerList ListEntry(Player player)
        {
            return new LoginPlayerList
            {
                account_no = player.No,
                name = Wire.Chars(player.Name, 13),
                leader_hero_key = (ushort)LeaderKey(player),
                level = (ushort)player.Level,
                isDuplicationName = DuplicateInAccount(player),
            };
        }

        [On(PacketType.Packet_LoginChangeNickNameReq)]
        void LoginChangeNickName(LoginChangeNickNameReq req)
        {
            if (!LoggedIn())
                return;
            string name = Wire.Decode31(req.name, 12);
            Player player = _account.Characters().Find(p => p.No == req.select_account_no);
            byte result = 0;
            if (player == null)
                result = 1;
            else if (name.Trim().Length == 0 || name.Length > 12)
                result = 20; // WRONG_NICKNAME
            else if (_server.Accounts.AllCharacters().Exists(p => !_account.Characters().Contains(p) && p.Name == name))
                result = 2; // ERROR_DUPLICATED_NICKNAME: another player has it
            else if (_account.Characters().Exists(p => p != player && p.Name == name))
                result = 3; // ERROR_DUPLICATED_ACCOUNTNICKNAME: another character of this account
            else
                player.Name = name;
            Log("   character " + req.select_account_no + " name " + name + " -> result " + result);
            Send(new LoginChangeNickNameAck { tmp1 = req.select_account_no, result = result });
        }

        [On(PacketType.Packet_DeviceChangeReq)]
        void DeviceChange()
        {
            if (!LoggedIn())
                return;
            _account.TransferOpen = true;
            Log("   account " + _account.PublisherNo + " open for a move to a new device");
            Send(new DeviceChangeAck { account_no = _account.AccountNo, result = 0 });
        }

        [On(PacketType.Packet_UpgradeAccountReq)]
        void UpgradeAccount(UpgradeAccountReq req)
        {
            if (!LoggedIn())
                return;
            string facebookId = Wire.Decode31(req.id, 36);
            string token = Wire.Text(req.access_token);
            string key = (byte)fcE_SERVICE_TYPE.GLOBAL + ":" + facebookId;
            byte result = 0;
            if (_account.PublisherType != AccountStore.GuestPublisherType || facebookId.Length == 0 || token.Length == 0)
                result = 1; // not a guest, or no Facebook user: FB_Upgrade_Account_Fail
            else if (_server.Accounts.FindByLogin(key) != null)
                result = 3; // ERROR_REGIST: that Facebook user has an account already
            else
                _server.Accounts.Rebind(_account, key, (byte)fcE_SERVICE_TYPE.GLOBAL);
            Log("   guest account " + _account.PublisherNo + " to Facebook user " + facebookId + " -> result " + result);
            Send(new UpgradeAccountAck { account_no = _account.AccountNo, result = result });
        }

        [On(PacketType.Packet_UnregisterAccountReq)]
        void UnregisterAccount()
        {
            if (!LoggedIn())
                return;
            _server.Accounts.Forget(_account);
            Log("   account " + _account.PublisherNo + " forgotten");
            Send(new UnregisterAccountAck { account_no = _account.AccountNo, result = 0 });
        }

        /// <summary>
        /// A Facebook deep link's invitation, answered from the record: the inviter is the player whose
        /// app requests went to this account's Facebook user (InviteKakaoBuddyCheckResultReq, Friends.cs).
        /// Counted once for the account (is_success 0: taken, the client forgets the link; also when
        /// counted before); the inviter's invite count (GetPlayerBasicInfoAck total_invite_count, the
        /// invite panel's count and reward marks) goes up by one. No inviter on record: is_success 1
        /// (the client keeps the link).
        /// </summary>
        [On(PacketType.Packet_InvitedFacebookFriendReq)]
        void InvitedFacebookFriend(InvitedFacebookFriendReq req)
        {
            if (!LoggedIn())
                return;
            bool counted = _account.Invitations.Contains(req.invitation_no);
            long facebookId = 0;
            if (_account.PublisherType != AccountStore.GuestPublisherType)
                long.TryParse(_account.LoginId.Substring(_account.LoginId.IndexOf(':') + 1), out facebookId);
            Player inviter = _server.Accounts.Players().Find(p => p != _account.Player && facebookId != 0 && p.Invited.Contains(facebookId));
            byte success = (byte)(counted || inviter != null ? 0 : 1);
            if (!counted && inviter != null)
            {
                _account.Invitations.Add(req.invitation_no);
                lock (inviter)
                    inviter.InvitesJoined++;
            }
            Log("   invitation " + req.invitation_no + (counted ? " (counted before)" : inviter != null ? " counted for " + inviter.Name + " (" + inviter.InvitesJoined + " joined)" : ": nobody invited this user") + " -> is_success " + success);
            Send(new InvitedFacebookFriendAck { is_success = success });
        }
    }
}
