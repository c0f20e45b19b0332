// Stand-in for the game server: the lobby's jobs. The free carat mine (ReceiveCarat: the level's
// MineLevelSection carats every OtherData MineRewardCoolTime seconds; the recommend mine: points
// from players who name this one as their recommender, RecommendMinePointPerCarat points a carat up
// to RecommendMineMaxCarat, at most RecommendMineMaxPoint points a day), the latest energy and
// stamina, attendance (one day counted at the first login of a UTC day once the prologue, tutorial 2,
// is played; its reward from the data's Attendance sheet paid in and pushed with the month's rewards),
// the events (console lines event, eventend, eventdungeon, shopevent; pushed at login and when they
// change; an event dungeon's clears counted a season and pushed) and the profile message.
using System;
using System.Collections.Generic;
using IxlaBex;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>When the free carats of the mine can be taken again (MinValue: now).</summary>
        public DateTime NextFreeCarat;
        public int MinePoint;
        public int MineCarat;
        /// <summary>Mine points taken today (UTC), up to RecommendMineMaxPoint.</summary>
        public int MinePointToday;
        public DateTime MineDay;
        public int RecommendedCount;
        public bool RecommendDone;
        public int AttendanceDays;
        public DateTime AttendanceDay;
        public string Message = string.Empty;
        /// <summary>Event dungeon season to the player's clears of it.</summary>
        public Dictionary<long, int> EventDungeonClears = new Dictionary<long, int>();
    }

    public partial class Connection
    {
        /// <summary>
        /// The lobby's state at login, pushed before PlayerInfoFinishAck: a new day's attendance and
        /// the events running now.
        /// </summary>
        void SendLoginNews(Player player)
        {
            SendAttendance(player);
            SendEvents(player);
            SendCollection(player); // Quests.cs
            CheckAchievements(player, false);
        }

        /// <summary>The events running now (the server's, from its console lines), pushed at login.</summary>
        void SendEvents(Player player)
        {
            lock (_server.Events)
            {
                _server.Events.Expire();
                NotifyActiveGameEventListToPlayerAck games = new NotifyActiveGameEventListToPlayerAck { tmp1 = player.No, sequence = 1 };
                foreach (GameEventInfo info in _server.Events.Games)
                {
                    if (games.event_count < games.events.Length)
                        games.events[games.event_count++] = _server.Events.Timed(info);
                }
                Send(games);
                NotifyActiveEventDungeonListToPlayerAck dungeons = new NotifyActiveEventDungeonListToPlayerAck { temp = player.No };
                _server.Events.FillDungeons(dungeons.active_event_dungeons, out dungeons.active_event_dungeon_count);
                Send(dungeons);
                NotifyCompleteEventDungeonCountAck counts = new NotifyCompleteEventDungeonCountAck { temp = player.No };
                for (int i = 0; i < dungeons.active_event_dungeon_count; i++)
                {
                    player.EventDungeonClears.TryGetValue(dungeons.active_event_dungeons[i].season_no, out int count);
                    counts.complete_event_dungeon_counts[counts.complete_event_dungeon_count_count++] = new CompleteEventDungeonCount { planet_no = dungeons.active_event_dungeons[i].planet_no, complete_count = (short)count };
                }
                Send(counts);
                Send(_server.Events.ShopList(player.No));
            }
        }

        /// <summary>A won battle on an open event dungeon: one more clear of its season, pushed.</summary>
        public void CountEventDungeonClear(Player player, int planetKey)
        {
            EventDungeonInfo dungeon;
            lock (_server.Events)
                dungeon = _server.Events.Dungeons.Find(d => d.planet_no == planetKey);
            if (dungeon == null)
                return;
            player.EventDungeonClears.TryGetValue(dungeon.season_no, out int count);
            player.EventDungeonClears[dungeon.season_no] = ++count;
            Log("   event dungeon " + planetKey + " (season " + dungeon.season_no + ") cleared " + count + " times");
            Send(new NotifyCompleteEventDungeonAck { temp = player.No, complete_event_dungeon_count = new CompleteEventDungeonCount { planet_no = (short)planetKey, complete_count = (short)count } });
        }


        /// <summary>Seconds until the mine's free carats can be taken (0: now).</summary>
        static long FreeCaratSeconds(Player player)
        {
            return Math.Max(0, (long)Math.Ceiling((player.NextFreeCarat - DateTime.UtcNow).TotalSeconds));
        }

        [On(PacketType.Packet_ReceiveCaratReq)]
        void ReceiveCarat()
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            StartData data = _server.Accounts.Start;
            ReceiveCaratAck ack = new ReceiveCaratAck { tmp1 = player.No };
            lock (player)
            {
                int carats = MineCarats(data, player.Level);
                if (DateTime.UtcNow < player.NextFreeCarat || carats <= 0)
                {
                    ack.result = 1; // not ready yet
                }
                else
                {
                    player.CaratReward += carats;
                    player.NextFreeCarat = DateTime.UtcNow.AddSeconds(data.Setting("MineRewardCoolTime"));
                }
                ack.result_carat = player.CaratReward;
                ack.next_receive_time = FreeCaratSeconds(player);
                Log("   free carats " + carats + " -> result " + ack.result + ", carats " + player.CaratReward + ", next in " + ack.next_receive_time + " s");
            }
            Send(ack);
        }

        /// <summary>The carats the mine gives at this level (OtherType MineLevelSection: levels Param1-Param2 give Param3).</summary>
        static int MineCarats(StartData data, int level)
        {
            foreach (var row in data.Rows("OtherType"))
            {
                if ((string)row["Type"] == "MineLevelSection" && (int)row["Param1"] <= level && level <= (int)row["Param2"])
                    return (int)row["Param3"];
            }
            return 0;
        }

        [On(PacketType.Packet_RecommendMineInfoReq)]
        void RecommendMineInfo()
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            lock (player)
            {
                Send(new RecommendMineInfoAck
                {
                    tmp1 = player.No,
                    is_clear = MineClear(player),
                    current_point = (ushort)player.MinePoint,
                    current_carat = player.MineCarat,
                    recommanded_count = player.RecommendedCount,
                });
            }
        }

        [On(PacketType.Packet_ReceiveRecommendMineCaratReq)]
        void ReceiveRecommendMineCarat()
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            ReceiveRecommendMineCaratAck ack = new ReceiveRecommendMineCaratAck { tmp1 = player.No };
            lock (player)
            {
                ack.add_carat = player.MineCarat;
                if (player.MineCarat <= 0)
                    ack.result = 1; // nothing mined
                player.CaratReward += player.MineCarat;
                player.MineCarat = 0;
                ack.current_carat = player.CaratReward;
                ack.is_clear = MineClear(player);
            }
            Log("   recommend mine carats " + ack.add_carat + " -> result " + ack.result);
            Send(ack);
        }

        /// <summary>Whether the mine took the day's most points already.</summary>
        bool MineClear(Player player)
        {
            return player.MineDay == DateTime.UtcNow.Date && player.MinePointToday >= _server.Accounts.Start.Setting("RecommendMineMaxPoint");
        }

        /// <summary>
        /// A player names its recommender (another player, by name): the recommender's mine gets the
        /// day's points (RecommendMineMaxPoint at most), a carat each RecommendMinePointPerCarat points
        /// up to RecommendMineMaxCarat. 1: no such player, 3: a recommender was named already.
        /// </summary>
        [On(PacketType.Packet_RecommendPlayerReq)]
        void RecommendPlayer(RecommendPlayerReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            string name = Wire.Decode31(req.name, 12);
            Player recommender = _server.Accounts.Players().Find(p => p != player && p.Name == name);
            RecommendPlayerAck ack = new RecommendPlayerAck { tmp1 = player.No, result_carat = player.CaratReward };
            if (recommender == null)
                ack.result = 1;
            else if (player.RecommendDone || player.Recommend == 1)
            {
                ack.result = 3;
                player.Recommend = 1; // a comeback player (2) who named one before: done, so the prompt does not come back
            }
            else
            {
                player.RecommendDone = true;
                player.Recommend = 1;
                StartData data = _server.Accounts.Start;
                int perCarat = Math.Max(1, data.Setting("RecommendMinePointPerCarat"));
                lock (recommender)
                {
                    if (recommender.MineDay != DateTime.UtcNow.Date)
                    {
                        recommender.MineDay = DateTime.UtcNow.Date;
                        recommender.MinePointToday = 0;
                    }
                    int points = Math.Max(0, data.Setting("RecommendMineMaxPoint") - recommender.MinePointToday);
                    recommender.MinePointToday += points;
                    recommender.RecommendedCount++;
                    int carats = (recommender.MinePoint % perCarat + points) / perCarat;
                    recommender.MinePoint += points;
                    recommender.MineCarat = Math.Min(data.Setting("RecommendMineMaxCarat"), recommender.MineCarat + carats);
                }
                Log("   " + name + " recommended: mine points " + recommender.MinePoint + ", carats " + recommender.MineCarat);
            }
            Log("   recommended by " + name + " -> result " + ack.result);
            Send(ack);
        }

        [On(PacketType.Packet_GetLatestEnergyStaminaReq)]
        void GetLatestEnergyStamina()
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            _server.Accounts.Refill(player, DateTime.UtcNow, out int nextEnergy, out int nextStamina);
            Send(new GetLatestEnergyStaminaAck
            {
                tmp1 = (long)player.No,
                energy = (short)player.Energy,
                stamina = (short)player.Stamina,
                next_energy_update_second = (short)nextEnergy,
                next_stamina_update_second = (short)nextStamina,
            });
        }

        /// <summary>The day's attendance: counted and paid once a UTC day, then shown with the month's rewards (Attendance sheet, Key = day).</summary>
        void SendAttendance(Player player)
        {
            StartData data = _server.Accounts.Start;
            List<Dictionary<string, object>> days = data.Rows("Attendance");
            // Attendance starts once the character has played the prologue (tutorial 2).
            if (days.Count == 0 || player.AttendanceDay == DateTime.UtcNow.Date || !player.CompletedTutorials.Contains(2))
                return;
            lock (player)
            {
                player.AttendanceDay = DateTime.UtcNow.Date;
                player.AttendanceDays = player.AttendanceDays % days.Count + 1;
                Dictionary<string, object> today = data.Row("Attendance", player.AttendanceDays);
                if (today != null)
                    Pay(player, (string)today["PresentType"], (int)today["PresentValue"]);
            }
            CheckAttendanceInfoAck ack = new CheckAttendanceInfoAck { tmp1 = player.No };
            for (int i = 0; i < ack.attendance_data.Length; i++)
            {
                Dictionary<string, object> day = data.Row("Attendance", i + 1);
                ack.attendance_data[i] = new CheckAttendanceData();
                if (day == null)
                    continue;
                ack.attendance_data[i].attendance_type = (byte)Enum.Parse<fcE_PRESENT_TYPE>((string)day["PresentType"]);
                ack.attendance_data[i].attendance_value = (uint)(int)day["PresentValue"];
                ack.attendance_data_count++;
            }
            Log("   attendance day " + player.AttendanceDays);
            SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
            Send(ack);
            Send(new ExtraDataInfoAck { tmp1 = player.No, attendance_count = (byte)player.AttendanceDays });
        }

        /// <summary>Pays a present (PresentType of the data: Gold, Carat, Honor, Stamina, Energy) into the account.</summary>
        static void Pay(Player player, string type, int value)
        {
            switch (type)
            {
                case "Gold": player.Gold += value; break;
                case "Carat": case "CaratReward": player.CaratReward += value; break;
                case "Honor": player.Honor = (short)(player.Honor + value); break;
                case "Stamina": player.Stamina += value; break;
                case "Energy": player.Energy += value; break;
            }
        }

        /// <summary>The profile message: 1 when it is empty or longer than the 32 characters the packet holds.</summary>
        [On(PacketType.Packet_SetPlayerMessageReq)]
        void SetPlayerMessage(SetPlayerMessageReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            string message = Wire.Decode31(req.msg, 32);
            bool tooLong = req.msg.Length > 32 && req.msg[32] != '\0';
            byte result = (byte)(message.Trim().Length == 0 || tooLong ? 1 : 0);
            if (result == 0)
                player.Message = message;
            Log("   message \"" + message + "\" -> result " + result);
            Send(new SetPlayerMessageAck { tmp1 = (long)player.No, result = result });
        }
    }

    /// <summary>
    /// The server's events: game events (the data's GameEvent rows: a category and one reward term,
    /// e.g. more gold or cheaper honor prices), event dungeons (a Planet for a time) and shop events
    /// (a ShopItem with a most-bought count), each until its end time. Times on the wire are the
    /// seconds left (the client adds them to its own clock).
    /// </summary>
    public class ServerEvents
    {
        public readonly List<GameEventInfo> Games = new List<GameEventInfo>();
        public readonly Dictionary<int, DateTime> GameEnds = new Dictionary<int, DateTime>();
        public readonly List<EventDungeonInfo> Dungeons = new List<EventDungeonInfo>();
        public readonly Dictionary<EventDungeonInfo, DateTime> DungeonEnds = new Dictionary<EventDungeonInfo, DateTime>();
        public readonly List<ShopEventInfo> Shops = new List<ShopEventInfo>();
        public readonly Dictionary<ShopEventInfo, DateTime> ShopEnds = new Dictionary<ShopEventInfo, DateTime>();
        public int NextNo = 1;

        public void Expire()
        {
            DateTime now = DateTime.UtcNow;
            Games.RemoveAll(g => GameEnds[g.no] <= now);
            Dungeons.RemoveAll(d => DungeonEnds[d] <= now);
            Shops.RemoveAll(s => ShopEnds[s] <= now);
        }

        static long Left(DateTime end)
        {
            return Math.Max(0, (long)(end - DateTime.UtcNow).TotalSeconds);
        }

        /// <summary>The event with its end as the seconds left.</summary>
        public GameEventInfo Timed(GameEventInfo info)
        {
            info.period_end_time = Left(GameEnds[info.no]);
            return info;
        }

        public void FillDungeons(EventDungeonInfo[] into, out int count)
        {
            count = 0;
            foreach (EventDungeonInfo dungeon in Dungeons)
            {
                if (count == into.Length)
                    break;
                dungeon.finish_time = Left(DungeonEnds[dungeon]);
                into[count++] = dungeon;
            }
        }

        /// <summary>The whole shop event list in one part (sequence 254: starts and ends the list).</summary>
        public NotifyShopEventListAck ShopList(ulong playerNo)
        {
            NotifyShopEventListAck ack = new NotifyShopEventListAck { tmp1 = playerNo, sequence = 254 };
            foreach (ShopEventInfo shop in Shops)
            {
                if (ack.info_cnt == ack.info.Length)
                    break;
                shop.start_time = 0;
                shop.expire_time = Left(ShopEnds[shop]);
                ack.info[ack.info_cnt++] = shop;
            }
            return ack;
        }
    }

    public partial class Server
    {
        public readonly ServerEvents Events = new ServerEvents();

        void PushToAll(Func<Connection, PacketBase> packet)
        {
            foreach (Connection connection in Connections())
            {
                if (connection.Account != null && connection.Account.Player != null)
                    connection.Send(packet(connection));
            }
        }

        /// <summary>`event KEY MINUTES`: starts the data's GameEvent row KEY for MINUTES (pushed to every player).</summary>
        [Command("event")]
        void StartGameEvent(string rest)
        {
            string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var row = Accounts.Start.Row("GameEvent", int.Parse(args[0]));
            if (row == null)
                throw new ArgumentException("no GameEvent row " + args[0]);
            GameEventInfo info = new GameEventInfo { deactivating_hour = 23, deactivating_minute = 59, event_set_count = 1 };
            info.event_sets[0].category = (byte)Enum.Parse<fcE_GAME_EVENT_CATEGORY_TYPE>((string)row["Category"]);
            info.event_sets[0].reward_count = 1;
            info.event_sets[0].rewards[0] = new GameEventTerm
            {
                type = (byte)Enum.Parse<fcE_GAME_EVENT_REWARD_TYPE>((string)row["RewardType"]),
                value = (int)row["RewardValue"],
            };
            lock (Events)
            {
                info.no = Events.NextNo++;
                Events.GameEnds[info.no] = DateTime.UtcNow.AddMinutes(int.Parse(args[1]));
                Events.Games.Add(info);
                Events.Timed(info);
            }
            Console.WriteLine("GameServer event " + info.no + ": " + row["Name"] + " for " + args[1] + " min");
            PushToAll(c => new NotifyGameEventActivatedAck { event_info = info });
        }

        /// <summary>`eventend NO`: ends game event NO (pushed to every player).</summary>
        [Command("eventend")]
        void EndGameEvent(string rest)
        {
            int no = int.Parse(rest.Trim());
            lock (Events)
            {
                if (Events.Games.RemoveAll(g => g.no == no) == 0)
                    throw new ArgumentException("no event " + no);
            }
            Console.WriteLine("GameServer event " + no + " ended");
            PushToAll(c => new NotifyGameEventDeactivatedAck { event_no = no });
        }

        /// <summary>`eventdungeon PLANET MINUTES`: opens the data's Planet PLANET as an event dungeon for MINUTES (pushed to every player).</summary>
        [Command("eventdungeon")]
        void OpenEventDungeon(string rest)
        {
            string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int planet = int.Parse(args[0]);
            if (Accounts.Start.Row("Planet", planet) == null)
                throw new ArgumentException("no Planet row " + planet);
            NotifyActiveEventDungeonListAck ack = new NotifyActiveEventDungeonListAck();
            lock (Events)
            {
                int no = Events.NextNo++;
                EventDungeonInfo dungeon = new EventDungeonInfo { season_no = no, dungeon_no = (byte)(Events.Dungeons.Count + 1), planet_no = (short)planet };
                Events.DungeonEnds[dungeon] = DateTime.UtcNow.AddMinutes(int.Parse(args[1]));
                Events.Dungeons.Add(dungeon);
                Events.FillDungeons(ack.active_event_dungeons, out ack.active_event_dungeon_count);
            }
            Console.WriteLine("GameServer event dungeon: planet " + planet + " for " + args[1] + " min");
            PushToAll(c => ack);
        }

        /// <summary>`shopevent ITEM MINUTES MAXBUY`: puts the data's ShopItem ITEM on a shop event for MINUTES, MAXBUY at most a player (pushed to every player).</summary>
        [Command("shopevent")]
        void StartShopEvent(string rest)
        {
            string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int item = int.Parse(args[0]);
            if (Accounts.Start.Row("ShopItem", item) == null)
                throw new ArgumentException("no ShopItem row " + item);
            lock (Events)
            {
                int no = Events.NextNo++;
                ShopEventInfo shop = new ShopEventInfo { event_no = (ulong)no, product_no = (uint)item, season_no = (uint)no, max_buy_cnt = (uint)int.Parse(args[2]) };
                Events.ShopEnds[shop] = DateTime.UtcNow.AddMinutes(int.Parse(args[1]));
                Events.Shops.Add(shop);
            }
            Console.WriteLine("GameServer shop event: item " + item + " for " + args[1] + " min");
            PushToAll(c => Events.ShopList(c.Account.Player.No));
        }
    }
}
