// Stand-in for the game server: the tutorials. The client keeps the completed ones (GetTutorialInfoAck at
// login, CompleteTutorialAck); the server starts the next lobby tutorial (StartTutorialAck) when its step
// comes: the data's Tutorial rows in order (SequenceNum, then key), the first of those it starts that is not
// completed, once the player has reached its Level. The community tutorial renames the character (TutorialChangeNickNameReq).
// A tutorial done (CompleteTutorialReq) pays its row's RewardGroupKey1 (the prologue's gold and honor);
// the summon tutorials (3 honor, 4 carats, 33 the free summon) are done when their summon is bought
// while they run, and that summon gives their RewardGroupKey1 hero (the one the deck tutorial, 5, puts
// in the deck). A "received" tutorial (11, 23, which the client does not run) comes as its
// StartRewardGroupKey1 (the hero the next one trains), paid and done when its turn comes; the combine
// tutorial (12) is done by its reinforcement, the level-up one (24) by its level-up (Heroes.cs), the first
// collection one (25, which the client starts itself) by the first collection reward paid (Quests.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using IxlaBex;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>The lobby tutorial the server started last (StartTutorialAck; 0: none).</summary>
        public int StartedTutorial;
    }

    public partial class Connection
    {
        /// <summary>The tutorials the server starts (fcTutorialManager.StartTutorial); the others the client checks itself.</summary>
        static readonly HashSet<int> ServerStartedTutorials = new HashSet<int> { 3, 4, 5, 6, 8, 9, 10, 12, 14, 21, 22, 24, 26, 31, 33 };

        /// <summary>Starts the player's next lobby tutorial, if one's step has come (after the prologue, tutorial 2).</summary>
        void SendNextTutorial(Player player)
        {
            int next = 0, received = 0;
            lock (player)
            {
                if (!player.CompletedTutorials.Contains(2))
                    return;
                var row = _server.Accounts.Start.Rows("Tutorial")
                    .OrderBy(r => (int)r["SequenceNum"]).ThenBy(r => (int)r["Key"])
                    .FirstOrDefault(r => (ServerStartedTutorials.Contains((int)r["TutorialIndex"]) || (int)r["StartRewardGroupKey1"] != 0)
                        && !player.CompletedTutorials.Contains((ushort)(int)r["TutorialIndex"]));
                if (row == null || (int)row["Level"] > player.Level)
                    return;
                next = (int)row["TutorialIndex"];
                if (!ServerStartedTutorials.Contains(next))
                    received = (int)row["StartRewardGroupKey1"];
                // The second stage (6, "Well done ... The next stage awaits.") comes once the first mission is cleared.
                if ((int)row["TutorialIndex"] == 6 && player.ClearPlanetKey == 0 && player.ClearStage == 0)
                    return;
                // The first stage all clear (22) comes once the first planet's missions are all cleared.
                if ((int)row["TutorialIndex"] == 22 && player.ClearPlanetKey == 0)
                    return;
                // The level-up ones (23, 24) once a hero is mastered: the hero menu offers the level-up only then.
                if (((int)row["TutorialIndex"] == 23 || (int)row["TutorialIndex"] == 24) && !player.Heroes.Exists(h => h.Level >= MasterLevel))
                    return;
                // The first wanted boss (26) once one has come (a won mission, Battle.cs MakeWanted).
                if ((int)row["TutorialIndex"] == 26 && player.WantedBoss == 0)
                    return;
                player.StartedTutorial = next;
            }
            if (received != 0)
            {
                // A "received" tutorial (11, 23: the hero the next one trains) the client does not run: its
                // StartRewardGroupKey1 paid, done, and the next one started.
                PayRewardGroup(player, received, AddHeroAck.CreateHeroReason.CREATE_HERO_REWARD_TUTORIAL);
                CompleteTutorial(player, (ushort)next, false);
                return;
            }
            Log("   next tutorial " + next);
            Send(new StartTutorialAck { account_no = player.No, tutorial_key = (short)next });
        }

        /// <summary>A tutorial done: kept, its RewardGroupKey1 paid the first time (unless given already), then the next one started.</summary>
        void CompleteTutorial(Player player, ushort key, bool pay)
        {
            bool first;
            lock (player)
            {
                first = !player.CompletedTutorials.Contains(key);
                if (first)
                    player.CompletedTutorials.Add(key);
            }
            Log("   tutorial " + key + " done" + (first ? "" : " (before)"));
            if (first && pay)
                PayRewardGroup(player, TutorialReward(key), AddHeroAck.CreateHeroReason.CREATE_HERO_REWARD_TUTORIAL);
            if (first && key == 2)
                PrologueCleared(player);
            Send(new CompleteTutorialAck { tmp1 = (long)player.No, result = 0, tutorial_key = key });
            SendNextTutorial(player);
            OfferReview(player, key); // Notices.cs
        }

        /// <summary>
        /// A won battle, finished (Battle.cs; the client leaves the battle: a tutorial started earlier would
        /// run in the battle scene): the second stage tutorial (6) is done by the first continent's mission 2
        /// won while it runs (its reward: the hero the next deck tutorial, 31, puts in the team); any other
        /// win may bring a tutorial's step.
        /// </summary>
        public void TutorialMissionWon(Battle battle)
        {
            Player player = battle.Player;
            bool second;
            lock (player)
                second = player.StartedTutorial == 6 && !player.CompletedTutorials.Contains(6);
            if (second && battle.Mode == "Normal" && battle.Mission == 2 && (int)battle.Planet["ContinentIndex"] == 1)
            {
                // The stage's bonus: the equipment of tutorial 7's reward (the client's "received" popup)
                // in the gift box, which the gift tutorial (8) takes out and the equip tutorial (9) puts on.
                _server.SendPresent(player.No, fcE_PRESENT_TYPE.ItemKey, PickReward(TutorialReward(7), "Item"), "Tutorial", "Stage bonus"); // Mail.cs
                CompleteTutorial(player, 6, true);
            }
            else
                SendNextTutorial(player);
        }

        /// <summary>
        /// The prologue counts as the first mission of the first planet: the second stage tutorial (6,
        /// "Well done ... The next stage awaits.") leads to its Stage_2.
        /// </summary>
        void PrologueCleared(Player player)
        {
            int planet = CurrentPlanet(player); // Battle.cs
            lock (player)
            {
                if (player.ClearPlanetKey != 0 || player.ClearStage != 0 || planet == 0)
                    return;
                player.ClearStage = 1;
                player.StageSteps[planet] = 1;
                SendStageSteps(player);
                SendBattleRecord(player);
            }
            Log("   the prologue clears planet " + planet + " mission 1");
        }

        /// <summary>An item present opened (Mail.cs): the gift tutorial (8) is done when it takes out the stage bonus while it runs.</summary>
        public void TutorialPresentOpened(Player player, int itemKey)
        {
            bool gift;
            lock (player)
                gift = player.StartedTutorial == 8 && !player.CompletedTutorials.Contains(8);
            if (gift && itemKey == PickReward(TutorialReward(7), "Item"))
                CompleteTutorial(player, 8, true);
        }

        /// <summary>The lobby tutorial the server started and that is not done yet (0: none).</summary>
        int RunningTutorial(Player player)
        {
            lock (player)
                return player.CompletedTutorials.Contains((ushort)player.StartedTutorial) ? 0 : player.StartedTutorial;
        }

        /// <summary>The Tutorial row's RewardGroupKey1 (0: none).</summary>
        int TutorialReward(int tutorial)
        {
            var row = _server.Accounts.Start.Rows("Tutorial").Find(r => (int)r["TutorialIndex"] == tutorial);
            return row != null ? (int)row["RewardGroupKey1"] : 0;
        }

        /// <summary>
        /// The summon tutorial a shop summon completes: 3 for one bought with honor, 4 with carats, 33 the
        /// novice (free) summon, when the server started it and it is not done yet; else 0.
        /// </summary>
        int SummonTutorial(Player player, string type, bool byHonor)
        {
            int key = type == "NoviceRandomHero" ? 33 : type != "Hero" ? 0 : byHonor ? 3 : 4;
            lock (player)
                return key != 0 && player.StartedTutorial == key && !player.CompletedTutorials.Contains((ushort)key) ? key : 0;
        }

        /// <summary>Pays a Reward group: each of its Groups one reward drawn by Rate (gold, carats, honor, an item, a hero).</summary>
        void PayRewardGroup(Player player, int group, AddHeroAck.CreateHeroReason reason)
        {
            StartData data = _server.Accounts.Start;
            foreach (var part in data.Rows("Reward").Where(r => (int)r["GroupKey"] == group).GroupBy(r => (int)r["Group"]))
            {
                var rows = part.ToList();
                int roll = Random.Shared.Next(Math.Max(1, rows.Sum(r => (int)r["Rate"])));
                var pick = rows.FirstOrDefault(r => (roll -= (int)r["Rate"]) < 0) ?? rows.Last();
                Enum.TryParse((string)pick["RewardType"], out fcE_REWARD_TYPE type);
                int value = (int)pick["RewardKey"];
                Log("   reward group " + group + ": " + type + " " + value);
                if (type == fcE_REWARD_TYPE.Honor)
                {
                    lock (player)
                        player.Honor += (short)value;
                    SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                }
                else if (type == fcE_REWARD_TYPE.Hero)
                    GiveHero(player, value, reason);
                else
                    GiveReward(player, type, value); // Battle.cs: gold, carats, an item
            }
        }

        [On(PacketType.Packet_TutorialChangeNickNameReq)]
        void TutorialChangeNickName(TutorialChangeNickNameReq req)
        {
            Player player = LoggedInPlayer();
            if (player == null)
                return;
            string name = Wire.Decode31(req.name, 12);
            string before = player.Name;
            byte result = 0;
            if (name.Trim().Length == 0 || name.Length > 12)
                result = 20; // WRONG_NICKNAME
            else if (_server.Accounts.Players().Any(p => p != player && p.Name == name))
                result = 1; // ERROR_DUPLICATED_NICKNAME
            else
            {
                int community = _server.Accounts.Start.Setting("UsingCommunityClearTutorialIndex", 14);
                lock (player)
                {
                    player.Name = name;
                    if (!player.CompletedTutorials.Contains((ushort)community))
                        player.CompletedTutorials.Add((ushort)community);
                }
            }
            Log("   nickname " + before + " -> " + name + " result " + result);
            Send(new TutorialChangeNickNameAck { tmp1 = player.No, result = result, before_name = Wire.Chars(before, 13), name = Wire.Chars(result == 0 ? name : before, 13) });
            if (result == 0)
                SendNextTutorial(player);
        }
    }
}
