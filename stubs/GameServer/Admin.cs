// Stand-in for the game server: the chat's admin commands (a chat line "@command ..." that
// fcGameAdmin sends as AdminCommandReq). Each changes the account kept in memory and pushes the
// updates the client's handlers take: GetPlayerAdditoryInfoAck (information bar: level, exp, honor,
// gold, carats, materials), UpdateEnergyStaminaAck, AddHeroAck / UpdateHeroLevelAndExpAck /
// GetHeroListAck / DeleteHeroAck (hero list), AddItemAck (item list), GetPlayerBattleRecordAck
// (cleared planet, mission, dungeon) and GetTutorialInfoAck (completed tutorials). The client sends
// no answer type of its own (AdminCommandAck has no class), so a command that cannot apply is only
// logged. speed, dd_*, dr_notify and bn* never leave the client; autobattle, die and buff act on a
// running battle, which the lobby has not.
using System;
using System.Collections.Generic;
using System.Linq;
using IxlaBex;
using Cmd = IxlaBex.AdminCommandReq.fcE_ADMIN_COMMAND;

namespace GameServer
{
    public partial class Hero
    {
        public int Exp;
        public ushort Reinforcement;
    }

    public partial class Player
    {
        /// <summary>The seven material counts (fcE_MATERIAL_TYPE order), sent with the information bar.</summary>
        public int[] Materials = new int[7];
        // The battle record (GetPlayerBattleRecordAck): the last cleared normal planet, its grade and
        // cleared missions, the time attack bests, the cleared dungeon stage.
        public ushort ClearPlanetKey;
        public ushort ClearPlanetGrade;
        public ushort ClearStage;
        public uint TimeAttackScore;
        public uint TimeAttackStage;
        public uint TimeAttackKills;
        public ushort ClearDungeon;
    }

    public partial class Connection
    {
        /// <summary>A normal map has ten missions (Planet Stage_1..Stage_10).</summary>
        const int MissionsPerPlanet = 10;

        [On(PacketType.Packet_AdminCommandReq)]
        void AdminCommand(AdminCommandReq req)
        {
            if (!LoggedIn())
                return;
            Player player = _account.Player;
            Cmd command = (Cmd)req.adminType;
            if (player == null)
            {
                Log("   admin " + command + ": no character");
                return;
            }
            StartData data = _server.Accounts.Start;
            string done;
            lock (player)
                done = Admin(player, command, req, data);
            Log("   admin " + command + " " + req.value_int8 + " " + req.value_int16 + " " + req.value_int32 + " -> " + done);
            if (command == Cmd.tutorialclear || command == Cmd.tutorialremove || command == Cmd.level || command == Cmd.exp || command == Cmd.herolevel)
                SendNextTutorial(player); // the next lobby tutorial whose step (or Level) has come (Tutorial.cs)
        }

        /// <summary>Runs one admin command on the player and pushes its updates; returns what it did (for the log).</summary>
        string Admin(Player player, Cmd command, AdminCommandReq req, StartData data)
        {
            int maxLevel = data.Rows("PlayerLevel").Select(r => (int)r["Key"]).DefaultIfEmpty(1).Max();
            switch (command)
            {
                case Cmd.level:
                    // One level up (the client sends no value), within the data's levels.
                    player.Level = (short)Math.Min(player.Level + 1, maxLevel);
                    player.Exp = 0;
                    SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                    SendEnergyStamina(player);
                    return "level " + player.Level;
                case Cmd.exp:
                    // Exp is counted within the level; PlayerLevel Exp is what the next level needs.
                    player.Exp = Math.Max(0, player.Exp + req.value_int32);
                    while (player.Level < maxLevel && player.Exp >= (int)data.Row("PlayerLevel", player.Level)["Exp"])
                    {
                        player.Exp -= (int)data.Row("PlayerLevel", player.Level)["Exp"];
                        player.Level++;
                    }
                    SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                    return "level " + player.Level + ", exp " + player.Exp;
                case Cmd.energy:
                    player.Energy = Math.Max(0, req.value_int32);
                    player.EnergyFrom = DateTime.UtcNow;
                    SendEnergyStamina(player);
                    return "energy " + player.Energy;
                case Cmd.stamina:
                    player.Stamina = Math.Max(0, req.value_int32);
                    player.StaminaFrom = DateTime.UtcNow;
                    SendEnergyStamina(player);
                    return "stamina " + player.Stamina;
                case Cmd.honor:
                    player.Honor = Math.Max((short)0, req.value_int16);
                    SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                    return "honor " + player.Honor;
                case Cmd.gold:
                    player.Gold = Math.Max(0, req.value_int32);
                    SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                    return "gold " + player.Gold;
                case Cmd.cash:
                    // The free (reward) carats; bought ones stay as they are.
                    player.CaratReward = Math.Max(0, req.value_int32);
                    SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                    return "carats " + (player.CaratPurchase + player.CaratReward);
                case Cmd.hero:
                    return AdminAddHero(player, req.value_int16, data);
                case Cmd.herolevel:
                    // Every hero of the current deck.
                    int maxHeroLevel = data.Rows("HeroLevel").Select(r => (int)r["Key"]).DefaultIfEmpty(1).Max();
                    List<Hero> deck = DeckHeroes(player);
                    foreach (Hero hero in deck)
                    {
                        hero.Level = (short)Math.Clamp((int)req.value_int8, 1, maxHeroLevel);
                        hero.Exp = 0;
                        SendHeroLevel(player, hero);
                    }
                    SendCollection(player); // the heroes mastered (Quests.cs)
                    return "deck heroes " + string.Join(",", deck.Select(h => h.Id + " level " + h.Level));
                case Cmd.heroexp:
                {
                    // The client sends the hero uid's low byte.
                    Hero hero = player.Heroes.Find(h => (byte)h.Id == req.value_int8);
                    if (hero == null)
                        return "no hero " + req.value_int8;
                    hero.Exp = Math.Max(0, hero.Exp + req.value_int32);
                    int maxLevelOfHeroes = data.Rows("HeroLevel").Select(r => (int)r["Key"]).DefaultIfEmpty(1).Max();
                    while (hero.Level < maxLevelOfHeroes && hero.Exp >= (int)data.Row("HeroLevel", hero.Level)["Exp"])
                    {
                        hero.Exp -= (int)data.Row("HeroLevel", hero.Level)["Exp"];
                        hero.Level++;
                    }
                    SendHeroLevel(player, hero);
                    return "hero " + hero.Id + " level " + hero.Level + ", exp " + hero.Exp;
                }
                case Cmd.heroupgrade:
                    // One reinforcement level (level x 100 + points, as the game keeps it) for every hero of the current deck,
                    // up to fcE_HERO_UPGRADE.Max as ReinforceHeroReq; pushed as the hero list (GetHeroListAck), not as
                    // ReinforceHeroAck, which the client takes as the result of the hero screen's own upgrade.
                    GetHeroListAck upgraded = new GetHeroListAck { tmp1 = player.No };
                    foreach (Hero hero in DeckHeroes(player))
                    {
                        hero.Reinforcement = (ushort)(Math.Min(hero.Reinforcement / 100 + 1, (int)fcE_HERO_UPGRADE.Max) * 100);
                        upgraded.hero_data[upgraded.hero_count++] = HeroInfoOf(hero);
                    }
                    Send(upgraded);
                    return "deck heroes " + string.Join(",", DeckHeroes(player).Select(h => h.Id + " +" + h.Reinforcement / 100));
                case Cmd.item:
                {
                    if (data.Row("Item", req.value_int16) == null)
                        return "no item " + req.value_int16 + " in the data";
                    Item item = new Item { Id = player.NextUid++, Key = req.value_int16 };
                    player.Items.Add(item);
                    Send(new AddItemAck { tmp1 = player.No, id = item.Id, key = (uint)item.Key, reason = (byte)AddItemAck.CreateItemReason.CREATE_ITEM_ADMIN });
                    return "item " + item.Key + " id " + item.Id;
                }
                case Cmd.material:
                    if (req.value_int8 >= player.Materials.Length)
                        return "no material " + req.value_int8;
                    player.Materials[req.value_int8] = Math.Max(0, (int)req.value_int16);
                    SendAdditoryInfo(player, GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_DEFAULT);
                    return "material " + req.value_int8 + " = " + player.Materials[req.value_int8];
                case Cmd.heroremove:
                {
                    // Every hero that stands in no deck and is not the leader.
                    List<Hero> removed = player.Heroes.FindAll(h => h.Id != player.LeaderHeroId && !player.Decks.Values.Any(d => d.Contains(h.Id)));
                    foreach (Hero hero in removed)
                    {
                        player.Heroes.Remove(hero);
                        player.Items.ForEach(i => { if (i.HeroId == hero.Id) i.HeroId = 0; });
                        Send(new DeleteHeroAck { tmp1 = player.No, id = hero.Id });
                    }
                    return "removed " + removed.Count + " heroes";
                }
                case Cmd.clear:
                    return AdminClear(player, data);
                case Cmd.planet:
                {
                    if (NormalPlanet(data, req.value_int16) == null)
                        return "no normal planet " + req.value_int16;
                    player.ClearPlanetKey = (ushort)req.value_int16;
                    player.ClearStage = (ushort)Math.Clamp(req.value_int32, 0, MissionsPerPlanet);
                    return SendBattleRecord(player);
                }
                case Cmd.mission:
                    if (player.ClearPlanetKey == 0)
                        return "no planet";
                    player.ClearStage = (ushort)Math.Clamp((int)req.value_int16, 0, MissionsPerPlanet);
                    // The planet played now shows as many missions cleared (its stage step), as battles count them.
                    if (NormalPlanet(data, CurrentPlanet(player)) != null)
                        player.StageSteps[CurrentPlanet(player)] = player.ClearStage;
                    SendStageSteps(player);
                    return SendBattleRecord(player);
                case Cmd.tscore:
                    player.TimeAttackScore = (uint)Math.Max(0, req.value_int32);
                    return SendBattleRecord(player);
                case Cmd.tlevel:
                    player.TimeAttackStage = (uint)Math.Max(0, req.value_int32);
                    return SendBattleRecord(player);
                case Cmd.tkill:
                    player.TimeAttackKills = (uint)Math.Max(0, req.value_int32);
                    return SendBattleRecord(player);
                case Cmd.dungeon:
                    player.ClearDungeon = (ushort)Math.Max((short)0, req.value_int16);
                    return SendBattleRecord(player);
                case Cmd.tutorialclearall:
                    foreach (var row in data.Rows("Tutorial"))
                    {
                        if (!player.CompletedTutorials.Contains((ushort)(int)row["Key"]))
                            player.CompletedTutorials.Add((ushort)(int)row["Key"]);
                    }
                    return SendTutorials(player);
                case Cmd.tutorialreset:
                    player.CompletedTutorials.Clear();
                    return SendTutorials(player);
                case Cmd.tutorialclear:
                    if (data.Row("Tutorial", req.value_int16) == null)
                        return "no tutorial " + req.value_int16;
                    if (!player.CompletedTutorials.Contains((ushort)req.value_int16))
                        player.CompletedTutorials.Add((ushort)req.value_int16);
                    return SendTutorials(player);
                case Cmd.tutorialremove:
                    player.CompletedTutorials.Remove((ushort)req.value_int16);
                    return SendTutorials(player);
                default:
                    return "nothing to do in the lobby";
            }
        }

        string AdminAddHero(Player player, short key, StartData data)
        {
            // Only the player's kind of heroes (a PlayerIndex in the collection), not monsters.
            var row = data.Row("Character", key);
            if (row == null || (int)row["PlayerIndex"] <= 0)
                return "no hero " + key + " in the data";
            Hero hero = new Hero { Id = player.NextUid++, Key = key };
            player.Heroes.Add(hero);
            Send(new AddHeroAck { tmp1 = player.No, id = hero.Id, key = hero.Key, level = hero.Level, reason = (byte)AddHeroAck.CreateHeroReason.CREATE_HERO_ADMIN });
            return "hero " + key + " id " + hero.Id;
        }

        /// <summary>
        /// Clears the normal planet played now: its missions left counted cleared one by one as
        /// won battles count them (Battle.cs ClearMission), so the record moves on to the next
        /// planet; no clear reward is paid.
        /// </summary>
        string AdminClear(Player player, StartData data)
        {
            int planet = CurrentPlanet(player);
            if (NormalPlanet(data, planet) == null)
                return player.ClearPlanetKey != 0 ? "the last planet is cleared" : "no normal planet";
            for (int mission = player.ClearStage + 1; mission <= MissionsPerPlanet; mission++)
                ClearMission(player, planet, mission);
            SendStageSteps(player);
            return SendBattleRecord(player);
        }

        static Dictionary<string, object> NormalPlanet(StartData data, int key)
        {
            var row = data.Row("Planet", key);
            return row != null && (string)row["MissionType"] == "Normal" && key != data.Setting("TutorialKey") ? row : null;
        }

        List<Hero> DeckHeroes(Player player)
        {
            player.Decks.TryGetValue(player.DeckNo, out ulong[] ids);
            return player.Heroes.FindAll(h => ids != null && ids.Contains(h.Id));
        }

        void SendHeroLevel(Player player, Hero hero)
        {
            Send(new UpdateHeroLevelAndExpAck { tmp1 = player.No, id = hero.Id, level = hero.Level, exp = hero.Exp, result_gold = player.Gold });
        }

        /// <summary>The player's battle record (also part of the state sent at login).</summary>
        string SendBattleRecord(Player player)
        {
            Send(new GetPlayerBattleRecordAck
            {
                tmp1 = (long)player.No,
                normal_clear_planet_key = player.ClearPlanetKey,
                normal_current_grade = player.ClearPlanetGrade,
                normal_clear_stage = player.ClearStage,
                timeattack_max_score = player.TimeAttackScore,
                timeattack_max_clear_stage = player.TimeAttackStage,
                timeattack_max_kill_count = player.TimeAttackKills,
                caronic_dungeon_clear_stage = player.ClearDungeon,
                dark_dungeon_clear_stage = player.ClearDarkDungeon,
            });
            return "planet " + player.ClearPlanetKey + " missions " + player.ClearStage + ", dungeon " + player.ClearDungeon
                + ", time attack " + player.TimeAttackScore + "/" + player.TimeAttackStage + "/" + player.TimeAttackKills;
        }

        /// <summary>The completed tutorials (also part of the state sent at login).</summary>
        string SendTutorials(Player player)
        {
            GetTutorialInfoAck tutorials = new GetTutorialInfoAck { account_no = player.No };
            for (int i = 0; i < player.CompletedTutorials.Count && i < tutorials.tutorial_index.Length; i++)
                tutorials.tutorial_index[i] = player.CompletedTutorials[i];
            Send(tutorials);
            return player.CompletedTutorials.Count + " tutorials done";
        }
    }
}
