// Stand-in for the game server: one client connection. The server speaks first with AuthorizeReq:
// tmp1 = 1 on a load-balancer connection (the client answers with CheckAccountReq), tmp1 = 6 on the
// connection the client opens after GetGatewayInfoAck (it answers with AccountLoginReq). Each request
// is answered from the account the login belongs to; requests that need no answer are only logged.
// Each job group's answers are in a file of their own (a part of this class); a method marked
// [On(PacketType.X)] answers request X, its one parameter (if any) the request read as its class.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Reflection;
using IxlaBex;

namespace GameServer
{
    /// <summary>Marks the Connection method that answers a request type.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class OnAttribute : Attribute
    {
        public readonly PacketType Type;
        public OnAttribute(PacketType type) { Type = type; }
    }

    public partial class Connection
    {
        static readonly Dictionary<PacketType, MethodInfo> Handlers = new Dictionary<PacketType, MethodInfo>();

        static Connection()
        {
            foreach (MethodInfo method in typeof(Connection).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                foreach (OnAttribute on in method.GetCustomAttributes<OnAttribute>())
                    Handlers.Add(on.Type, method);
            }
        }

        readonly Server _server;
        readonly TcpClient _client;
        readonly NetworkStream _stream;
        readonly string _name;
        Account _account;

        /// <summary>The logged-in account of this connection (null before AccountLoginReq succeeds).</summary>
        public Account Account { get { return _account; } }

        public Connection(Server server, TcpClient client, int number)
        {
            _server = server;
            _client = client;
            _stream = client.GetStream();
            _name = "#" + number;
        }

        public void Run()
        {
            try
            {
                bool gateway = _server.TakeGatewayTicket();
                Log("connected as " + (gateway ? "gateway" : "load balancer"));
                Send(new AuthorizeReq { tmp1 = (short)(gateway ? 6 : 1) });

                FrameReader reader = new FrameReader();
                byte[] buffer = new byte[0x3000];
                int read;
                while ((read = _stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    reader.Feed(buffer, read);
                    byte[] frame;
                    while ((frame = reader.Next()) != null)
                        Handle(Frames.Unmask(frame));
                }
                Log("closed by the client");
            }
            catch (Exception e)
            {
                Log("closed: " + e.Message + (e.InnerException != null ? " " + e.InnerException : ""));
            }
            finally
            {
                _server.Remove(this);
                _client.Close();
            }
        }

        void Handle(byte[] frame)
        {
            PacketType type = (PacketType)Frames.Type(frame);
            Log("<- " + type);
            if (type == PacketType.Packet_KeepAliveReq || type == PacketType.Packet_DeviceInfoReq)
                return; // nothing is answered
            if (!Handlers.TryGetValue(type, out MethodInfo handler))
            {
                Log("   (no answer for " + type + ")");
                return;
            }
            ParameterInfo[] parameters = handler.GetParameters();
            object[] args = new object[parameters.Length];
            if (parameters.Length > 0)
                args[0] = typeof(Wire).GetMethod("Read").MakeGenericMethod(parameters[0].ParameterType).Invoke(null, new object[] { frame });
            try
            {
                handler.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        [On(PacketType.Packet_CheckAccountReq)]
        void CheckAccount(CheckAccountReq req)
        {
            if (CheckAccountFirst(req))
                return; // queued, a move to a new device, or an account being moved (Account.cs)
            // Guests send their device's MAC address as id1 (empty where the device gives none) and
            // the device id as id2; a platform login sends the platform's user id as id1.
            string id1 = Wire.Decode31(req.id1, 36);
            string id2 = Wire.Decode31(req.id2, 36);
            string loginId = id1.Length > 0 ? id1 : id2;
            CheckAccountAck ack = new CheckAccountAck { session_id = req.session_id };
            if (loginId.Length == 0)
            {
                ack.result = 1; // LOGIN_ID_ERROR: nothing names the user
            }
            else
            {
                Account account = _server.Accounts.Check(req.publisher_type + ":" + loginId, req.publisher_type);
                ack.publisher_no = account.PublisherNo;
                ack.certified_key = account.CertifiedKey;
                ack.account_no = account.AccountNo;
                Log("   login id " + loginId + " (publisher type " + req.publisher_type + ") -> publisher no " + account.PublisherNo);
            }
            Send(ack);
        }

        [On(PacketType.Packet_GetGatewayInfoReq)]
        void GetGatewayInfo(GetGatewayInfoReq req)
        {
            // The gateway is this same server: the client's next connection is taken as a gateway one.
            _server.AddGatewayTicket();
            byte[] ip = _server.Address.GetAddressBytes();
            Send(new GetGatewayInfoAck
            {
                ip = BitConverter.ToUInt32(ip, 0),
                dns = Wire.Chars(_server.Address.ToString(), 66),
                port = (ushort)_server.Port,
            });
        }

        [On(PacketType.Packet_AccountLoginReq)]
        void AccountLogin(AccountLoginReq req)
        {
            Account account = _server.Accounts.FindByPublisherNo(req.publisher_no);
            fcE_LOGIN_ERROR_TYPE result = fcE_LOGIN_ERROR_TYPE.LOGIN_NO_ERROR;
            if (account == null)
                result = fcE_LOGIN_ERROR_TYPE.LOGIN_ID_ERROR;
            else if (req.certified_key != account.CertifiedKey)
                result = fcE_LOGIN_ERROR_TYPE.LOGIN_NOT_AUTH;
            else if (_server.ClientVersion.HasValue && req.client_version != _server.ClientVersion.Value)
                result = fcE_LOGIN_ERROR_TYPE.ERROR_VERSION;
            else if (req.data_version != _server.DataVersion)
                result = fcE_LOGIN_ERROR_TYPE.ERROR_DATAVERSION;
            Log("   publisher no " + req.publisher_no + ", client version " + req.client_version + ", data version "
                + req.data_version + " -> " + result);
            LogPlatformLogin(req);
            if (result == fcE_LOGIN_ERROR_TYPE.LOGIN_NO_ERROR)
            {
                _account = account;
                _server.Add(this);
            }
            Send(new AccountLoginAck
            {
                seltenor_account_no = account != null ? account.AccountNo : 0,
                result = (int)result,
                publisher_type = req.publisher_type,
                publisher_no = req.publisher_no,
                certified_key = account != null ? account.CertifiedKey : 0,
                access_token = req.access_token,
                id1 = req.id1,
                os = req.os,
            });
        }

        [On(PacketType.Packet_GetPlayerListReq)]
        void GetPlayerList()
        {
            if (!LoggedIn())
                return;
            GetPlayerListAck ack = new GetPlayerListAck { account_no = _account.AccountNo };
            foreach (Player player in _account.Characters())
                ack.login_player_list[ack.login_player_list_count++] = ListEntry(player);
            Send(ack);
        }

        [On(PacketType.Packet_GetPlayerBasicInfoReq)]
        void GetPlayerBasicInfo(GetPlayerBasicInfoReq req)
        {
            if (!LoggedIn() || !PickCharacter(req))
                return;
            Player player = _account.Player;
            if (player == null)
            {
                Send(new GetPlayerBasicInfoAck { result = 1 }); // no character yet: the client creates one
                return;
            }
            // The last finished tutorial step: the highest tutorial key completed (0 for none).
            int tutorialStep = 0;
            lock (player)
                player.CompletedTutorials.ForEach(key => tutorialStep = Math.Max(tutorialStep, Math.Min((int)key, 255)));
            Send(new GetPlayerBasicInfoAck
            {
                tmp1 = (long)player.No,
                name = Wire.Chars(player.Name, 13),
                representative_hero_no = player.LeaderHeroId,
                tutorial_done = (byte)(tutorialStep > 0 ? 1 : 0),
                tutorial_step = (byte)tutorialStep,
                is_recommend_done = player.Recommend,
                guild_no = player.GuildNo,
                total_invite_count = (uint)player.Invited.Count,
                event_date_time = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                message = Wire.Chars(player.Message, 33),
            });
            SendPlayerState(player);
        }

        /// <summary>
        /// The player's state, pushed after a successful GetPlayerBasicInfoAck: completed tutorials,
        /// level and money, heroes, decks, items, battle record, the day's shop buys, and PlayerInfoFinishAck last.
        /// </summary>
        void SendPlayerState(Player player)
        {
            lock (player)
                SendTutorials(player);

            SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);

            // Heroes go in blocks of 20, numbered by sequence.
            for (int first = 0, sequence = 0; first == 0 || first < player.Heroes.Count; first += 20, sequence++)
            {
                GetHeroListAck heroes = new GetHeroListAck { tmp1 = player.No, sequence = (byte)sequence };
                for (int i = 0; i < 20 && first + i < player.Heroes.Count; i++)
                {
                    heroes.hero_data[i] = HeroInfoOf(player.Heroes[first + i]);
                    heroes.hero_count++;
                }
                Send(heroes);
            }

            foreach (var deck in player.Decks)
                Send(new GetHeroDeckAck { tmp1 = player.No, deck_no = deck.Key, hero_id = (ulong[])deck.Value.Clone() });

            SendItemList(player); // Items.cs
            SendHeroState(player);
            SendDarkDungeonDecks(); // DarkDungeon.cs
            lock (player)
                SendStageSteps(player);
            lock (player)
                SendBattleRecord(player);
            SendLoginNews(player); // Lobby.cs
            TermProductInfo(); // Shop.cs: the day's free and daily buys left
            PlayerInfoFinishAck finish = new PlayerInfoFinishAck { tmp1 = (long)player.No, next_receive_carat_time = FreeCaratSeconds(player) };
            SeasonState(player, finish);
            ArenaState(player, finish);
            Send(finish);
            SendNextTutorial(player);
        }

        /// <summary>The player's level, exp, honor, gold and carats (the information bar), with the reason they changed.</summary>
        public void SendAdditoryInfo(Player player, GetPlayerAdditoryInfoAck.MakeMoneyReason reason)
        {
            Send(new GetPlayerAdditoryInfoAck
            {
                tmp1 = (long)player.No,
                level = player.Level,
                exp = player.Exp,
                honor = player.Honor,
                game_money = player.Gold,
                cash_money_purchase = player.CaratPurchase,
                cash_money_reward = player.CaratReward,
                reason = (byte)reason,
                deck_no = player.DeckNo,
                buy_dark_coin_cnt = DarkCoinBuysToday(player), // Shop.cs
                remain_dark_coin_buy_time = SecondsToNextDay(),
                material = (int[])player.Materials.Clone(),
            });
        }

        [On(PacketType.Packet_CreatePlayerReq)]
        void CreatePlayer(CreatePlayerReq req)
        {
            if (!LoggedIn())
                return;
            string name = Wire.Decode31(req.name, 12);
            short result = 0;
            if (name.Trim().Length == 0)
                result = 20; // WRONG_NICKNAME
            else if (_server.Accounts.CreatePlayer(_account, name) == null)
                result = 1; // the account has its character already
            Log("   name " + name + " -> result " + result);
            Send(new CreatePlayerAck { tmp1 = (long)_account.AccountNo, result = result });
        }

        [On(PacketType.Packet_RegisterPlayerChatReq)]
        void RegisterPlayerChat(RegisterPlayerChatReq req)
        {
            string language = Wire.Decode31(req.language, 10);
            Send(new RegisterPlayerChatAck { tmp1 = PlayerNo(), language = Wire.Chars(language, 11), room = JoinChatRoom(language) });
        }

        [On(PacketType.Packet_CompleteTutorialReq)]
        void CompleteTutorial(CompleteTutorialReq req)
        {
            Player player = _account != null ? _account.Player : null;
            if (player != null)
                CompleteTutorial(player, (ushort)req.tutorial_key, true); // Tutorial.cs
            else
                Send(new CompleteTutorialAck { result = 1, tutorial_key = (ushort)req.tutorial_key });
        }

        [On(PacketType.Packet_UpdateEnergyStaminaReq)]
        void UpdateEnergyStamina(UpdateEnergyStaminaReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            // The account's values count, not the client's.
            Log("   client energy " + req.client_energy + ", stamina " + req.client_stamina);
            SendEnergyStamina(player);
        }

        /// <summary>The player's energy and stamina now, with the seconds to their next point.</summary>
        public void SendEnergyStamina(Player player)
        {
            _server.Accounts.Refill(player, DateTime.UtcNow, out int nextEnergy, out int nextStamina);
            Log("   energy " + player.Energy + ", stamina " + player.Stamina + ", next in " + nextEnergy + " s / " + nextStamina + " s");
            Send(new UpdateEnergyStaminaAck
            {
                tmp1 = player.No,
                energy = (ushort)player.Energy,
                stamina = (ushort)player.Stamina,
                next_energy_update_second = (ushort)nextEnergy,
                next_stamina_update_second = (ushort)nextStamina,
            });
        }

        [On(PacketType.Packet_ActiveMainSceneReq)]
        void ActiveMainScene()
        {
            Send(new ActiveMainSceneAck { tmp1 = PlayerNo() });
        }

        bool LoggedIn()
        {
            if (_account != null)
                return true;
            Log("   (not logged in: no answer)");
            return false;
        }

        /// <summary>The logged-in account's player, or null (logged).</summary>
        Player LoggedInPlayer()
        {
            if (!LoggedIn())
                return null;
            if (_account.Player == null)
                Log("   (no character: no answer)");
            return _account.Player;
        }

        ulong PlayerNo()
        {
            return _account != null && _account.Player != null ? _account.Player.No : 0;
        }

        static int LeaderKey(Player player)
        {
            Hero leader = player.Heroes.Find(h => h.Id == player.LeaderHeroId);
            return leader != null ? leader.Key : 0;
        }

        /// <summary>Sends a reply or a push to this connection's client (from any thread).</summary>
        public void Send(PacketBase packet)
        {
            byte[] data = Wire.Write(packet);
            lock (_stream)
                _stream.Write(data, 0, data.Length);
            Log("-> " + (PacketType)packet.type + " (" + data.Length + " bytes)");
        }

        public void Log(string text)
        {
            Console.WriteLine("[GameServer " + _name + "] " + text);
        }
    }
}
