// Stand-in for the game server: achievements, the hero collection and the daily/weekly quest.
//
// Progress: other groups' answers count what the account does by calling, inside any Connection
// method,
//     Progress(player, "KillMonster", 3);
// with a quest type of the data (Quest QuestType: KillMonster, ClearPlanet, NewHero, WinPVP, ...;
// DailyQuest QuestType: KillMonster, KillBoss, WinPVP, HelpFriend, GetHero, EnterDungeon,
// UpgradeHero, ...) and the amount. It adds to the account's count of that kind (kept in memory),
// pushes CompleteAchievementAck for each Quest row the count reaches (MaxCount), and, when the kind
// is the day's DailyQuest, counts the day's quest: reaching its MaxCount pays its present and pushes
// WeeklyCompleteAck (the day's key and the week's count of days done); the seventh day of a week
// pays OtherData WeeklyQuestReward carats and pushes WeeklyCompleteAck with key 0.
//
// Achievements (GetPlayerAchievementReq): every Quest row with the count of its kind (NewHero: the
// heroes the account owns, or the NewHero count when higher);
// ReceivePlayerAchievementRewardReq pays a completed one's RewardGold/Honor/Carat once.
// Hero collection: the heroes the account ever owned (CollectionInfoAck: 1 owned, 2 at the
// master level 30); HeroCollectionRewardReq pays a group whose heroes are all mastered, once;
// BuyCollectionHeroReq buys a collected hero again for the price of its grade (OtherType
// CollectionBuyHero: Param1 grade + 1, Param2 0 gold / 1 carats, Param3 the price).
using System;
using System.Collections.Generic;
using System.Linq;
using IxlaBex;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>Quest type to what the account has done of it.</summary>
        public Dictionary<string, int> QuestCounts = new Dictionary<string, int>();
        /// <summary>Quest (achievement) key to the time it was completed.</summary>
        public Dictionary<int, DateTime> AchievementsDone = new Dictionary<int, DateTime>();
        public HashSet<int> AchievementsPaid = new HashSet<int>();
        /// <summary>Character keys of every hero the account has owned.</summary>
        public HashSet<int> CollectedHeroes = new HashSet<int>();
        public HashSet<int> CollectionsPaid = new HashSet<int>();
        /// <summary>The day's quest: its date, progress and whether it is done; the days done this week.</summary>
        public DateTime DailyDay;
        public int DailyValue;
        public bool DailyDone;
        public DateTime WeekStart;
        public int WeekDays;
    }

    public partial class Connection
    {
        /// <summary>
        /// Counts what the account did (a Quest / DailyQuest QuestType) and pushes the achievements
        /// and the day's quest it completes.
        /// </summary>
        public void Progress(Player player, string kind, int amount)
        {
            if (player == null || amount <= 0)
                return;
            lock (player)
            {
                player.QuestCounts.TryGetValue(kind, out int count);
                player.QuestCounts[kind] = count + amount;
            }
            Log("   progress " + kind + " +" + amount + " -> " + player.QuestCounts[kind]);
            CheckAchievements(player, true);
            StartData data = _server.Accounts.Start;
            Dictionary<string, object> today = TodaysQuest(player);
            if (today == null || (string)today["QuestType"] != kind)
                return;
            lock (player)
            {
                if (player.DailyDone)
                    return;
                player.DailyValue += amount;
                if (player.DailyValue < (int)today["MaxCount"])
                    return;
                player.DailyDone = true;
                player.WeekDays++;
                Pay(player, (string)today["PresentType"], (int)today["PresentValue"]);
            }
            Log("   daily quest " + today["Key"] + " done, " + player.WeekDays + " days this week");
            SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
            Send(new WeeklyCompleteAck { tmp1 = player.No, weekly_key = (byte)(int)today["Key"], weekly_count = (byte)player.WeekDays });
            if (player.WeekDays == 7)
            {
                lock (player)
                    player.CaratReward += data.Setting("WeeklyQuestReward");
                SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                Send(new WeeklyCompleteAck { tmp1 = player.No, weekly_key = 0, weekly_count = 7 });
            }
        }

        /// <summary>What the account has done of a quest type.</summary>
        static int QuestCount(Player player, string kind)
        {
            player.QuestCounts.TryGetValue(kind, out int count);
            switch (kind)
            {
                case "NewHero": return Math.Max(count, player.Heroes.Count);
                default: return count;
            }
        }

        /// <summary>Marks the Quest rows the account's counts reach as done, pushing CompleteAchievementAck for each new one.</summary>
        void CheckAchievements(Player player, bool push)
        {
            var completed = new List<int>();
            lock (player)
            {
                Collect(player);
                foreach (var row in _server.Accounts.Start.Rows("Quest"))
                {
                    int key = (int)row["Key"];
                    if (!player.AchievementsDone.ContainsKey(key) && QuestCount(player, (string)row["QuestType"]) >= (int)row["MaxCount"])
                    {
                        player.AchievementsDone[key] = DateTime.UtcNow;
                        completed.Add(key);
                    }
                }
            }
            foreach (int key in push ? completed : new List<int>())
                Send(new CompleteAchievementAck { tmp1 = (long)player.No, key = (ushort)key, complete_time = DateTimeOffset.UtcNow.ToUnixTimeSeconds() });
        }

        [On(PacketType.Packet_GetPlayerAchievementReq)]
        void GetPlayerAchievement()
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            CheckAchievements(player, false);
            var rows = _server.Accounts.Start.Rows("Quest");
            GetPlayerAchievementAck ack = new GetPlayerAchievementAck { tmp1 = (long)player.No, sequence = 100 };
            lock (player)
            {
                for (int i = 0; i < rows.Count && i < ack.achievement_data.Length; i++)
                {
                    int key = (int)rows[i]["Key"];
                    bool done = player.AchievementsDone.TryGetValue(key, out DateTime time);
                    ack.achievement_data[i] = new AchievementInfo
                    {
                        key = (ushort)key,
                        value = (uint)Math.Min(QuestCount(player, (string)rows[i]["QuestType"]), (int)rows[i]["MaxCount"]),
                        complete_time = done ? new DateTimeOffset(time).ToUnixTimeSeconds() : 0,
                        complete_reward = player.AchievementsPaid.Contains(key),
                    };
                    ack.count++;
                }
            }
            Log("   achievements: " + player.AchievementsDone.Count + " of " + rows.Count + " done");
            Send(ack);
        }

        /// <summary>Pays a completed achievement's reward once; otherwise the totals come back unchanged.</summary>
        [On(PacketType.Packet_ReceivePlayerAchievementRewardReq)]
        void ReceivePlayerAchievementReward(ReceivePlayerAchievementRewardReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            int key = req.achievement_key;
            Dictionary<string, object> row = _server.Accounts.Start.Row("Quest", key);
            string result;
            lock (player)
            {
                if (row == null || !player.AchievementsDone.ContainsKey(key))
                    result = "not completed";
                else if (!player.AchievementsPaid.Add(key))
                    result = "paid already";
                else
                {
                    player.Gold += (int)row["RewardGold"];
                    player.Honor = (short)(player.Honor + (int)row["RewardHonor"]);
                    player.CaratReward += (int)row["RewardCarat"];
                    result = "paid";
                }
            }
            Log("   achievement " + key + " reward: " + result);
            Send(new ReceivePlayerAchievementRewardAck
            {
                account_no = player.No,
                achievement_key = (ushort)key,
                result_honor = player.Honor,
                result_gold = player.Gold,
                result_carat_paid = player.CaratPurchase,
                result_carat_reward = player.CaratReward,
            });
        }

        /// <summary>Adds the heroes the account owns now to the heroes it ever owned.</summary>
        static void Collect(Player player)
        {
            foreach (Hero hero in player.Heroes)
                player.CollectedHeroes.Add(hero.Key);
        }

        /// <summary>The collection flags (CollectionInfoAck, by the data's PlayerIndex) and the groups paid (HeroCollectionRewardListAck).</summary>
        void SendCollection(Player player)
        {
            StartData data = _server.Accounts.Start;
            int master = MasterLevel;
            CollectionInfoAck info = new CollectionInfoAck { tmp1 = (long)player.No };
            HeroCollectionRewardListAck paid = new HeroCollectionRewardListAck { tmp1 = player.No };
            lock (player)
            {
                Collect(player);
                foreach (var row in data.Rows("Character"))
                {
                    int index = (int)row["PlayerIndex"] - 1;
                    int key = (int)row["Key"];
                    if (index < 0 || index >= info.collection.Length || !player.CollectedHeroes.Contains(key))
                        continue;
                    info.collection[index] = (byte)(player.Heroes.Exists(h => h.Key == key && h.Level >= master) ? 2 : 1);
                }
                foreach (int key in player.CollectionsPaid)
                    paid.collection_key[paid.collection_count++] = (uint)key;
            }
            Send(info);
            Send(paid);
        }

        /// <summary>Pays a collection group whose heroes are all mastered, once (1: not complete, 2: paid already).</summary>
        [On(PacketType.Packet_HeroCollectionRewardReq)]
        void HeroCollectionReward(HeroCollectionRewardReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            StartData data = _server.Accounts.Start;
            int master = MasterLevel;
            Dictionary<string, object> row = data.Row("HeroCollection", (int)req.collection_key);
            HeroCollectionRewardAck ack = new HeroCollectionRewardAck { tmp1 = player.No, collection_key = req.collection_key };
            bool first;
            lock (player)
            {
                bool complete = row != null && Enumerable.Range(1, 8).Select(i => (int)row["Hero" + i]).Where(k => k != 0)
                    .All(k => player.Heroes.Exists(h => h.Key == k && h.Level >= master));
                if (!complete)
                    ack.result = 1;
                else if (!player.CollectionsPaid.Add((int)req.collection_key))
                    ack.result = 2;
                else
                    Pay(player, (string)row["PresentType"], (int)row["PresentValue"]);
                first = ack.result == 0 && !player.CompletedTutorials.Contains(25);
            }
            Log("   collection " + req.collection_key + " reward -> result " + ack.result);
            if (ack.result == 0)
                SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
            Send(ack);
            // The first collection paid is tutorial 25 (COMPLETED_COLLECTION), which the client's
            // fcTutorial_FirstHeroCollection waits for after taking it.
            if (first)
                CompleteTutorial(player, 25, true); // Tutorial.cs
        }

        /// <summary>
        /// Buys a hero the account has collected again, for its grade's price (OtherType
        /// CollectionBuyHero). 100: no such hero, 101: never collected, 102: no price, 103: not enough.
        /// </summary>
        [On(PacketType.Packet_BuyCollectionHeroReq)]
        void BuyCollectionHero(BuyCollectionHeroReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            StartData data = _server.Accounts.Start;
            Dictionary<string, object> hero = data.Row("Character", req.hero_key);
            Dictionary<string, object> price = hero == null ? null : data.Rows("OtherType").Find(r => (string)r["Type"] == "CollectionBuyHero"
                && (int)r["Param1"] == (int)Enum.Parse<fcE_GRADE_TYPE>((string)hero["Grade"]) + 1);
            BuyCollectionHeroAck ack = new BuyCollectionHeroAck { tmp1 = player.No };
            Hero bought = null;
            lock (player)
            {
                Collect(player);
                int cost = price == null ? 0 : (int)price["Param3"];
                bool carats = price != null && (int)price["Param2"] == 1;
                if (hero == null)
                    ack.result = 100;
                else if (!player.CollectedHeroes.Contains(req.hero_key))
                    ack.result = 101;
                else if (price == null)
                    ack.result = 102;
                else if ((carats ? player.CaratPurchase + player.CaratReward : player.Gold) < cost)
                    ack.result = 103;
                else
                {
                    if (!carats)
                        player.Gold -= cost;
                    else
                    {
                        int fromReward = Math.Min(cost, player.CaratReward);
                        player.CaratReward -= fromReward;
                        player.CaratPurchase -= cost - fromReward;
                    }
                    bought = new Hero { Id = player.NextUid++, Key = (short)req.hero_key };
                    player.Heroes.Add(bought);
                }
            }
            Log("   buy collection hero " + req.hero_key + " -> result " + ack.result);
            if (bought != null)
            {
                Send(new AddHeroAck { tmp1 = player.No, id = bought.Id, key = bought.Key, level = bought.Level, reason = (byte)AddHeroAck.CreateHeroReason.CREATE_HERO_BUY_COLLECTION });
                SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
            }
            Send(ack);
            if (bought != null)
            {
                Progress(player, "GetHero", 1);
            }
        }

        /// <summary>The day's DailyQuest row (Day: 1 Monday .. 7 Sunday, UTC), starting a new day or week as the date moves on.</summary>
        Dictionary<string, object> TodaysQuest(Player player)
        {
            DateTime day = DateTime.UtcNow.Date;
            int weekday = day.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)day.DayOfWeek;
            lock (player)
            {
                if (player.DailyDay != day)
                {
                    player.DailyDay = day;
                    player.DailyValue = 0;
                    player.DailyDone = false;
                }
                if (player.WeekStart != day.AddDays(1 - weekday))
                {
                    player.WeekStart = day.AddDays(1 - weekday);
                    player.WeekDays = 0;
                }
            }
            return _server.Accounts.Start.Rows("DailyQuest").Find(r => (int)r["Day"] == weekday);
        }

        [On(PacketType.Packet_GetWeeklyReq)]
        void GetWeekly()
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            Dictionary<string, object> today = TodaysQuest(player);
            Send(new GetWeeklyAck
            {
                tmp1 = player.No,
                weekly_key = (byte)(today != null ? (int)today["Key"] : 0),
                weekly_value = (uint)player.DailyValue,
                weekly_count = (byte)player.WeekDays,
                weekly_complete = (byte)(player.DailyDone ? 1 : 0),
            });
        }
    }
}
