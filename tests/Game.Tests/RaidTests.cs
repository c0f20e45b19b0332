using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The world raid, dark raid and dark dungeon jobs from the mission select (LobbyGame: a new guest kept
// in the lobby); the raid seasons are started and ended by the game server's console lines.
public class RaidTests : IClassFixture<LobbyGame>
{
    const string Missions = "UI_Main/UIM_SelectMission/";
    const string DarkDungeon = Missions + "DarkDungeonPanel/";
    private readonly LobbyGame _game;

    public RaidTests(LobbyGame game)
    {
        _game = game;
    }

    // Opens the mission select's entry of one raid or dungeon; returns the server's output from there.
    string Open(string button, string answer, LobbyGame game = null)
    {
        game ??= _game;
        int from = game.Server.Output.Length;
        System.Threading.Thread.Sleep(1100); // fcUIM_Main takes one click a second (real time)
        game.Session.Type("wait 30", "send UI_Main/UIM_Main/MainBtnStart OnClick", "wait 60", "send " + Missions + button + " OnClick");
        try { return game.Server.WaitFor("-> Packet_" + answer, from); } catch (TimeoutException) { throw new Exception(game.Server.Output.Substring(Math.Max(0, game.Server.Output.Length - 3000)) + game.Session.Output.Substring(Math.Max(0, game.Session.Output.Length - 1500))); }
    }

    /// <summary>On the hero screen (a dark part), the first five heroes of the list (or the list's items given) to the party's five places, and its close button.</summary>
    static string[] PartyOfFive(params int[] items)
    {
        if (items.Length == 0)
            items = new[] { 0, 1, 2, 3, 4 };
        var lines = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 5; i++)
            lines.AddRange(new[] { "send DragHeroList/DragUIPanel/0" + items[i] + "HEROLIST_ITEM_NEW OnClick", "wait 10", "send UI_Main/UIHH_Hero_New/Btn_Party OnClick",
                "wait 10", "send UI_Main/UIHH_Hero_New/DeckPanel/DeckInfo" + (i + 1) + " OnClick", "wait 10" });
        lines.AddRange(new[] { "send UI_Main/UIHH_Hero_New/HeroMainCloseButton OnClick", "wait 20" });
        return lines.ToArray();
    }

    /// <summary>The dark dungeon's defence party: its hero button (RewardBtn) opens the hero screen's defence part; closing it asks to confirm.</summary>
    static void SetDefence(LobbyGame game)
    {
        int from = game.Server.Output.Length;
        game.Session.Type("send " + DarkDungeon + "MainPanel/RewardBtn OnClick", "wait 60");
        game.Session.Type(PartyOfFive());
        game.Session.Type("send GlobalUI/MessageBoxPanel/MessageBox/MsgBtnOK OnClick", "wait 60");
        game.Server.WaitFor("dark dungeon defence deck -> result 0", from);
    }

    /// <summary>The panel's Start while the attack team is not full, and its message's OK: the hero screen's attack part.</summary>
    static void OpenAttackParty(LobbyGame game)
    {
        game.Session.Type("send " + DarkDungeon + "MainPanel/StartBtn OnClick", "wait 20", "send GlobalUI/MessageBoxPanel/MessageBox/MsgBtnOK OnClick", "wait 60");
    }

    /// <summary>From the dark dungeon panel, the same guest logged in again (the option screen's server change); the day's attendance calendar, when it shows, closed.</summary>
    static void LogInAgain(LobbyGame game)
    {
        System.Threading.Thread.Sleep(1100);
        int from = game.Session.Output.Length;
        game.Session.Type("send " + DarkDungeon + "MainPanel/CloseButton OnClick", "wait 30", "send " + Missions + "SelectMissionPanel/HomeButton OnClick", "wait 60",
            "send UI_Main/UIM_Main/MainBtnOption OnClick", "wait 30", "send OptionPanelPanel/OptionPanel/ServerChangeBtn OnClick", "wait 10", "send MsgBtnOK OnClick", "wait 150",
            "send UI_Login_Root/UIL_Login/ValreVoStart OnClick");
        string shown = GameSession.WaitFor(() => game.Screen(10), @"^(EventSceneObject|MainSceneObject)$", 0, 90);
        if (Regex.IsMatch(shown, @"^EventSceneObject$", RegexOptions.Multiline))
            game.Session.Type("send UI_Event/UIE_Event/UIE_Event_Attendance/CloseButton OnClick");
        game.Session.Type("wait 100");
        LobbyGame.CloseEventPage(game.Session, from);
    }

    string Click(string path, string serverPattern, params string[] before)
    {
        return Click(path, serverPattern, _game, before);
    }

    static string Click(string path, string serverPattern, LobbyGame game, params string[] before)
    {
        int from = game.Server.Output.Length;
        game.Session.Type(before);
        game.Session.Type("send " + path + " OnClick");
        return game.Server.WaitFor(serverPattern, from);
    }

    /// <summary>A raid's start button and the start message's OK: the fight, played to its end by the server, and the result's close button.</summary>
    string Fight(string startButton, LobbyGame game = null, Action during = null, string beforeOk = "wait 1")
    {
        game ??= _game;
        int from = game.Server.Output.Length;
        game.Session.Type("send " + startButton + " OnClick", "wait 30", beforeOk, "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK OnClick");
        during?.Invoke();
        string log = game.Server.WaitFor(@"-> Packet_RewardAck", from, 240);
        game.Session.Type("wait 60", "send GlobalUI/FrontUIPanelPanel/FrontUIPanel/fcUIB_Battle_Result/Buttons/4BTN_CloseButton OnClick");
        game.Server.WaitFor(@"-> Packet_FinishBattleAck", from, 60);
        game.Screen(300);
        return log;
    }

    /// <summary>Once the fight has played a blow (its teams are in place), the boss's power-up typed on the console: the battle's raid part shows its fury message.</summary>
    static Action PowerUp(LobbyGame game, string line)
    {
        return () =>
        {
            game.Server.WaitFor("<- Packet_BattleAttackActionEndReq", game.Server.Output.Length, 120);
            game.Server.Command(line);
            GameSession.WaitFor(() => game.Screen(10), @"^    UIB_Battle_Raid\n(.*\n)*?      WorldBossMessage\n", 0, 20);
        };
    }

    [Fact]
    public void AWorldRaidFightCountsItsDamageInTheRankingAndTheSeasonsRewardIsPaidOnceAfterIt()
    {
        // Without a key the season's boss is the data's WorldBossInfo (the Goblin Chief, 2003).
        _game.Server.Command("raid start");
        _game.Server.WaitFor("raid season \\d+: start, boss 2003");
        _game.Level(20);
        Open("Btn_NormalRaid", "GetWorldRaidInfoAck");
        string screen = _game.Screen();
        Assert.Contains("        BossName \"Goblin Chief\"\n", screen);
        Assert.Contains("        RewardRank1 \"1st\"\n", screen);
        Assert.Contains("        BattleCount \"Raid Battle Count 0/5\"\n", screen);
        // Started while the player was in the lobby (its login told a day off): the start's SyncTimeAck makes it now.
        Assert.Contains("      RemainTime \"Starting World Raid\"\n", screen);
        // No reward while the season runs: the game keeps its button off.
        Assert.Contains("        TakeitBtn [button] [disabled]\n", screen);

        // In the fight, `raid powerup`: the boss's fury message.
        string log = Fight(Missions + "RaidPanel/StartBtn", during: PowerUp(_game, "raid powerup"));
        Assert.Matches(@"planet 301 mission 1 \(Raid\)", log);
        // Each blow comes off the season's boss as it lands; its share goes to the game's gauges (RaidInfoAck).
        Assert.Matches(@"-> Packet_SetHeroBattleStatusAck.*\n.*world raid boss HP \d+/[24]000\n.*-> Packet_RaidInfoAck", log);

        // The ranking (its last page, 255, redraws the list): the player first with its damage.
        string ranking = Click(Missions + "RaidPanel/RankingBtn", @"world raid ranking: Tutorial \d+");
        string damage = int.Parse(Regex.Match(ranking, @"world raid ranking: Tutorial (\d+)").Groups[1].Value).ToString("N0");
        Assert.Contains("        Rank \"1\"\n        Name \"LV.20 Tutorial\"\n        Score \"" + damage + "\"\n", _game.Screen());

        int from = _game.Server.Output.Length;
        _game.Server.Command("raid end");
        _game.Server.WaitFor("-> Packet_NotifyFinishWorldRaidAck", from);
        // An ended season takes no fight.
        _game.Session.Type("send " + Missions + "RaidPanel/StartBtn OnClick", "wait 30", "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK OnClick");
        Assert.Contains("      Text \"NO ENTER RAID\"\n", _game.Screen(60));
        _game.Session.Type("send GlobalUI/MessageBoxPanel/MessageBox/MsgBtnOK OnClick", "send " + Missions + "RaidPanel/RewardBtn OnClick", "wait 30");
        Assert.Contains("rank 1 -> result 0, carats 100", Click(Missions + "RaidPanel/RewardPanel/TakeitBtn", "world raid reward"));
        Assert.Contains("result 3", Click(Missions + "RaidPanel/RewardPanel/TakeitBtn", "world raid reward"));
    }

    [Fact]
    public void AWorldRaidBossFelledInTwoFightsEndsItsSeasonAndBoth()
    {
        // A server of its own on a copy of the data whose world boss (the Goblin Chief, 2003) has 600 HP, more than a fight deals.
        string dir = Directory.CreateTempSubdirectory("raiddata").FullName;
        using var me = new LobbyGame(GameServerProcess.OnChangedData(dir, @"(\n2003\tGLOBAL\tGoblin Chief\t\tEpic\tAttacker\t)2000", "${1}600"));
        using LobbyGame other = me.Another();
        me.Server.Command("raid start");
        LobbyGame[] both = { me, other };
        foreach (LobbyGame game in both)
        {
            game.Level(20);
            Open("Btn_NormalRaid", "GetWorldRaidInfoAck", game);
        }
        // Two fights at once, each result closed once both are shown.
        int from = me.Server.Output.Length;
        foreach (LobbyGame game in both)
            game.Session.Type("send " + Missions + "RaidPanel/StartBtn OnClick", "wait 30", "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK OnClick");
        me.Server.WaitFor(@"-> Packet_RewardAck(.*\n)*.*-> Packet_RewardAck", from, 240);
        foreach (LobbyGame game in both)
            game.Session.Type("wait 60", "send GlobalUI/FrontUIPanelPanel/FrontUIPanel/fcUIB_Battle_Result/Buttons/4BTN_CloseButton OnClick");
        string log = me.Server.WaitFor(@"-> Packet_FinishBattleAck(.*\n)*.*-> Packet_FinishBattleAck", from, 60);
        // The fight's start sends the season's boss (the game's gauge); the blow that fells it ends the season as `raid end` does.
        Assert.Matches(@"the fight's boss 2003 at the season's HP 600/600\n(.*\n)*?.*-> Packet_RaidInfoAck", log);
        Assert.Matches(@"world raid boss HP 0/600\n(.*\n)*?GameServer raid season 1: end, boss 2003 HP 0/600\n(.*\n)*?.*-> Packet_NotifyFinishWorldRaidAck", log);
        // The boss falls in both fights: both are won, and their damage is the boss's HP.
        Assert.Equal(2, Regex.Matches(log, "finish: won").Count);
        Match ranking = Regex.Match(Click(Missions + "RaidPanel/RankingBtn", "world raid ranking: .*\n", me, "wait 300"), @"world raid ranking: Tutorial (\d+), Tutorial (\d+)\n");
        Assert.Equal(600, int.Parse(ranking.Groups[1].Value) + int.Parse(ranking.Groups[2].Value));
        // A later fight is refused.
        me.Session.Type("send " + Missions + "RaidPanel/StartBtn OnClick", "wait 30", "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK OnClick");
        Assert.Contains("      Text \"NO ENTER RAID\"\n", me.Screen(60));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void TheDarkRaidsDeckIsSetOnTheHeroScreenItsFightRankedAndItsRewardPaid()
    {
        _game.Server.Command("darkraid start");
        _game.Server.WaitFor("darkraid season \\d+: start, boss 2003");
        _game.Level(20);
        Open("Btn_DarkRaid", "GetDarkRaidInfoAck");
        string screen = _game.Screen();
        Assert.Contains("        WorldBossName \"Goblin Chief\"\n", screen);
        Assert.Contains("        HPLabel \"100%\"\n", screen);

        // The hero screen's dark raid part: a hero to the party's first place; closing it sends the deck.
        _game.Session.Type("send " + Missions + "DarkRaidPanel/HeroBtn OnClick", "wait 60");
        Assert.Contains("      PartyName \"Dark Raid Party\"\n", _game.Screen());
        Assert.Matches(@"dark raid deck [1-9]\d*,0,0,0,0 -> result 0", Click("UI_Main/UIHH_Hero_New/HeroMainCloseButton", @"dark raid deck .*",
            "send DragHeroList/DragUIPanel/00HEROLIST_ITEM_NEW OnClick", "wait 10", "send UI_Main/UIHH_Hero_New/Btn_Party OnClick", "wait 10",
            "send UI_Main/UIHH_Hero_New/DeckPanel/DeckInfo1 OnClick", "wait 10"));

        Assert.Matches(@"planet 302 mission 1 \(DarkRaid\)", Fight(Missions + "DarkRaidPanel/StartBtn"));
        string ranking = Click(Missions + "DarkRaidPanel/RankingBtn", @"dark raid ranking: Tutorial \d+");
        string damage = int.Parse(Regex.Match(ranking, @"dark raid ranking: Tutorial (\d+)").Groups[1].Value).ToString("N0");
        Assert.Contains("        Rank \"1\"\n        Name \"LV.20 Tutorial\"\n        Score \"" + damage + "\"\n", _game.Screen());

        int from = _game.Server.Output.Length;
        _game.Server.Command("darkraid end");
        _game.Server.WaitFor("-> Packet_NotifyFinishDarkRaidAck", from);
        _game.Session.Type("send " + Missions + "DarkRaidPanel/RewardBtn OnClick", "wait 30");
        Assert.Contains("rank 1 -> result 0, dark coins 30", Click(Missions + "DarkRaidPanel/RewardPanel/TakeitBtn", "dark raid reward"));
        Assert.Contains("      Text \"Dark Raid Reward Receive\"\n", _game.Screen());
        _game.Session.Type("send GlobalUI/MessageBoxPanel/MessageBox/MsgBtnOK OnClick");
    }

    [Fact]
    public void ADarkRaidStartedWhileAGuestIsInTheLobbyShowsItTheRaidAlarm()
    {
        using LobbyGame guest = _game.Another();
        // The lobby's package offer closed (the alarm waits for no window to be open).
        GameSession.WaitFor(() => guest.Screen(10), @"^    UIM_PackageShop\n", 0, 30);
        guest.Session.Type("send UI_Main/UIM_Main/UIM_PackageShop/X_Button OnClick", "wait 60");
        int from = guest.Session.Output.Length;
        _game.Server.Command("darkraid start");
        guest.Session.WaitFor(@"type\(12311\)", from); // NotifyStartDarkRaidAck
        // The start marks every player as taking part (DarkRaidPlayerAck): the lobby's alarm shows at once.
        Assert.Contains("    WorldRaidAlarm\n      Raid [button]\n        Label \"Mission Dark Raid\"\n", guest.Screen(120));
    }

    [Fact]
    public void ADarkRaidHeroRestsAfterItsFightsOfTheDayAndTheBossPowersUpInAFight()
    {
        // A guest logged in while the season runs: the login brings it the boss.
        int from = _game.Server.Output.Length;
        _game.Server.Command("darkraid start");
        _game.Server.WaitFor("darkraid season \\d+: start", from);
        using LobbyGame me = _game.Another();
        me.Level(20);
        Open("Btn_DarkRaid", "GetDarkRaidInfoAck", me);
        // The hero screen's dark raid part: the hero's fights out of OtherData DarkRaidBattleCount (3).
        string[] hero = { "send " + Missions + "DarkRaidPanel/HeroBtn OnClick", "wait 60", "send DragHeroList/DragUIPanel/00HEROLIST_ITEM_NEW OnClick", "wait 10" };
        me.Session.Type(hero);
        Assert.Contains("      VitalPercentLabel \"Dark Raid Battle Attend Count 0 3\"\n", me.Screen());
        // Closed, the hero screen sends the deck; the panel is back when it asks for the raid's info.
        string back = "-> Packet_GetDarkRaidInfoAck";
        Click("UI_Main/UIHH_Hero_New/HeroMainCloseButton", back, me,
            "send UI_Main/UIHH_Hero_New/Btn_Party OnClick", "wait 10", "send UI_Main/UIHH_Hero_New/DeckPanel/DeckInfo1 OnClick", "wait 10");

        // In the fight, `darkraid powerup`: the boss's fury message.
        string fought = Fight(Missions + "DarkRaidPanel/StartBtn", me, PowerUp(me, "darkraid powerup"),
            "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/Speed2_Button OnClick"); // twice the speed, kept for the next fights
        string left = Regex.Match(fought, @"HP (\d+)/4000\n", RegexOptions.RightToLeft).Groups[1].Value; // the season's boss after the fight's last blow
        me.Session.Type(hero);
        Assert.Contains("      VitalPercentLabel \"Dark Raid Battle Attend Count 1 3\"\n", me.Screen());
        Click("UI_Main/UIHH_Hero_New/HeroMainCloseButton", back, me);
        from = me.Server.Output.Length;
        // The next fight's boss stands where the season's is, powered up.
        Assert.Contains("the fight's boss 2003 at the season's HP " + left + "/4000\n", Fight(Missions + "DarkRaidPanel/StartBtn", me));
        Fight(Missions + "DarkRaidPanel/StartBtn", me);
        me.Server.WaitFor("dark raid fights of the heroes 3,0,0,0,0 of 3 ", from);

        // At its count the hero rests until the daily reset: its rest time shows and the deck refuses it.
        me.Session.Type(hero);
        Assert.Matches(@"      VitalPercentLabel ""Dark Raid Info Hero Resurrect Remain Time (Hours|Minutes|Seconds) \d+", me.Screen());
        me.Session.Type("send UI_Main/UIHH_Hero_New/HeroMainCloseButton OnClick");
        Assert.Contains("      Text \"Dark Raid Hero Cant Regist Party\"\n", me.Screen());
    }

    [Fact]
    public void TheDarkDungeonSellsBuffsForGoldAndItsShopForDarkCoinsOnce()
    {
        _game.Level(20);
        _game.Chat("@gold 1000");
        _game.Chat("@material 3 50");
        Open("Btn_Dark", "GetDarkDungeon(Season)?InfoAck");
        SetDefence(_game); // the buffs are on once the player's own defence is set

        // A buff's next grade for its price in gold.
        Assert.Contains("SetDarkDungeonBuffAck", Click(DarkDungeon + "BattlePanel/BuffShop/Buff1/BuyBtn0", "-> Packet_SetDarkDungeonBuffAck"));
        string bought = _game.Screen();
        Assert.Contains("      GoldMount \"999\"\n", bought);
        // Its one grade bought, the buff is at its top: the code shows its buy button's disabled cover.
        Assert.Matches(@"          Buff1\n.*\n.*\n            BuyBtn0.*\n            DisableBG\n", bought);

        // The shop: 500 gold for 10 dark coins, then the same reward is sold out.
        Click(DarkDungeon + "MainPanel/RankingBtn", "-> Packet_GetDarkDungeonShopInfoAck");
        _game.Session.Type("wait 30", "send DragDarkShopItemList/DragUIPanel/00DARKSHOPDRAGITEM OnClick", "wait 10");
        Assert.Contains("shop 701 -> result 0", Click("MsgBtnOK", "dark dungeon shop"));
        string screen = _game.Screen();
        Assert.Contains("      GoldMount \"1,499\"\n", screen);
        Assert.Contains("          DarkCoinLabel \"40\"\n", screen);
        _game.Session.Type("send DragDarkShopItemList/DragUIPanel/00DARKSHOPDRAGITEM OnClick", "wait 10", "send MsgBtnOK OnClick");
        _game.Screen(60);
        Assert.Single(Regex.Matches(_game.Server.Output, "dark dungeon shop 701 "));
    }

    [Fact]
    public void TheDarkDungeonsStartIsOffUntilTheDefenceIsSetAndTakesNoClick()
    {
        // A new season: no defence of the player's is set in it.
        _game.Server.Command("darkdungeon end");
        _game.Level(20);
        Open("Btn_Dark", "GetDarkDungeon(Season)?InfoAck");
        string panel = _game.Screen();
        Assert.Contains("        StartBtn [button] [disabled]\n", panel);
        // The current floor under its caption (Count), the floors left (Ranking): the data has one floor.
        Assert.Contains("        Info\n          Count \"1\"\n          Ranking \"0\"\n", panel);
        int from = _game.Session.Output.Length;
        _game.Session.Type("send " + DarkDungeon + "MainPanel/StartBtn OnClick");
        _game.Session.WaitFor("^send: disabled button " + DarkDungeon + "MainPanel/StartBtn$", from);
    }

    [Fact]
    public void AnotherGuestsDefenceIsFoughtAndTheCoinsItEarnsAreCollected()
    {
        // A season of its own: the rival's defence is the only other one set in it.
        _game.Server.Command("darkdungeon end");
        using LobbyGame rival = _game.Another();
        rival.Level(20);
        Open("Btn_Dark", "GetDarkDungeon(Season)?InfoAck", rival);
        SetDefence(rival);

        // The player's own defence first (Start is on only then): an opponent is offered at once, the rival's.
        _game.Level(20);
        Open("Btn_Dark", "GetDarkDungeon(Season)?InfoAck");
        int from = _game.Server.Output.Length;
        SetDefence(_game);
        _game.Server.WaitFor(@"dark dungeon opponent: player \d+", from);
        // The attack team: the start button finds it not full and its message's OK opens the hero screen's attack part.
        _game.Session.Type("send " + DarkDungeon + "MainPanel/StartBtn OnClick", "wait 20");
        Assert.Contains("      Text \"Dark Dungeon Attack Team Not Full\"\n", _game.Screen());
        _game.Session.Type("send GlobalUI/MessageBoxPanel/MessageBox/MsgBtnOK OnClick", "wait 60");
        Assert.Contains("      PartyName \"Dark Dungeon Hero Attack Party\"\n", _game.Screen());
        from = _game.Server.Output.Length;
        _game.Session.Type(PartyOfFive());
        _game.Server.WaitFor("dark dungeon attack deck -> result 0", from);
        _game.Session.Type("send " + DarkDungeon + "MainPanel/BattleReadyBtn OnClick");
        Assert.Contains("          EnemyID \"Lv.20 Tutorial\"\n", _game.Screen());

        // The fight against the rival's defence, left from the battle menu: lost, so the defence earns its coins.
        from = _game.Server.Output.Length;
        _game.Session.Type("send " + DarkDungeon + "MainPanel/StartBtn OnClick", "wait 30", "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK OnClick");
        Assert.Matches(@"planet 303 mission 1 \(DarkDungeon\)", _game.Server.WaitFor(@"-> Packet_SetBattleTeamAck", from, 60));
        _game.Session.Type("wait 60", "send UI_Battle/UIB_Battle/BackMain OnClick", "wait 10",
            "send GlobalUI/FrontUIPanelPanel/FrontUIPanel/fcUIB_Battle_Menu/Button_Giveup OnClick", "wait 10", "send GlobalUI/MessageBoxPanel/MessageBox/MsgBtnOK OnClick");
        _game.Server.WaitFor(@"dark dungeon lost against Tutorial's defence, heroes fallen 0, vitality [\d,]+, the defence earns 5 dark coins", from, 60);

        // The rival's defence part shows the coins; its button takes them.
        Click(DarkDungeon + "MainPanel/DefenseBtn", "-> Packet_GetDarkDungeonDefenceHistoryAck", rival);
        string defence = rival.Screen();
        Assert.Contains("        DarkCoin\n          Label \"5\"\n", defence);
        // Its history: a row of the attacker and the fight's end (the defence won).
        Assert.Matches(@"  DragDefenseList\n    DragUIPanel\n      00DUNGEONDECKINFO\n        Name ""Lv.20 Tutorial""\n(.*\n)*?          Label ""Dark Dungeon Defense Win""\n", defence);
        Click(DarkDungeon + "DefensePanel/CoinRecieveBtn", @"defence coins 5 -> dark coins 5", rival);
        Assert.Contains("        DarkCoin\n          Label \"0\"\n", rival.Screen());
    }

    [Fact]
    public void ADarkDungeonSeasonsEndReachesTheOpenPanelAndItsDefencesAreNoOpponentsInTheNext()
    {
        using LobbyGame rival = _game.Another();
        rival.Level(20);
        Open("Btn_Dark", "GetDarkDungeon(Season)?InfoAck", rival);
        SetDefence(rival);
        Assert.DoesNotContain("Dark Dungeon Battle Need Set Defense Team", rival.Screen());

        // The end, pushed (FinishDarkDungeonAck): the rival's open panel starts the next season without its defence.
        _game.Server.Command("darkdungeon end");
        GameSession.WaitFor(() => rival.Screen(10), @"^          Label ""Dark Dungeon Battle Need Set Defense Team""$", 0, 30);

        // A defence set in the new season meets none of the last one's: the monsters.
        _game.Level(20);
        Open("Btn_Dark", "GetDarkDungeon(Season)?InfoAck");
        int from = _game.Server.Output.Length;
        SetDefence(_game);
        Assert.Contains("dark dungeon opponent: the monsters", _game.Server.WaitFor(@"dark dungeon opponent: .*", from));
    }

    [Fact]
    public void AHeroHurtInADarkDungeonFightKeepsItsVitalityUntilItIsRecoveredForCarats()
    {
        using LobbyGame me = _game.Another();
        // A season of its own: no other guest's defence is set in it, so the opponent is the floor's monsters.
        me.Server.Command("darkdungeon end");
        me.Level(20);
        Open("Btn_Dark", "GetDarkDungeon(Season)?InfoAck", me);
        // Start is on once the player's own defence is set; the attack team has Rico (the leader) first.
        SetDefence(me);
        int from = me.Server.Output.Length;
        OpenAttackParty(me);
        me.Session.Type(PartyOfFive(1, 0, 2, 3, 4));
        me.Server.WaitFor("dark dungeon attack deck -> result 0", from);
        // The server keeps both teams: logged in again, the panel asks for the opponent at once, and its party is the team the login sent.
        LogInAgain(me);
        Assert.Contains("dark dungeon opponent: the monsters", Open("Btn_Dark", "GetDarkDungeonInfoAck", me));

        // The fight against the floor's monsters, left after their first blows (on the first hero): its HP's share stays its vitality.
        string LeftAfterFirstBlows()
        {
            int start = me.Server.Output.Length;
            me.Session.Type("send " + DarkDungeon + "MainPanel/StartBtn OnClick", "wait 30", "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK OnClick");
            me.Server.WaitFor(@"(-> Packet_BattleAttackActionAck[\s\S]*){7}", start, 120);
            me.Session.Type("send UI_Battle/UIB_Battle/BackMain OnClick", "wait 10",
                "send GlobalUI/FrontUIPanelPanel/FrontUIPanel/fcUIB_Battle_Menu/Button_Giveup OnClick", "wait 10", "send GlobalUI/MessageBoxPanel/MessageBox/MsgBtnOK OnClick");
            return me.Server.WaitFor(@"dark dungeon lost", start, 60);
        }
        Assert.Matches(@"dark dungeon lost against the monsters, heroes fallen 0, vitality [1-9]\d?,100,100,100,100", LeftAfterFirstBlows());

        // Tapped on the panel's party (the heroes of this login), it is recovered for DarkDungeonHeroRefreshCarat1 (5) carats; then it is full.
        me.Session.Type("wait 60", "send " + DarkDungeon + "BattlePanel/Party/DeckInfo1 OnClick");
        Assert.Contains("      Text \"Dark Dungeon Hero Recover 100 Rico 5 3\"\n", me.Screen());
        Click("GlobalUI/MessageBoxPanel/MessageBox/MsgBtnOK", @"recover dark dungeon hero \d+ -> done", me);
        Assert.Contains("      CaratMount \"95\"\n", me.Screen());
        me.Session.Type("send " + DarkDungeon + "BattlePanel/Party/DeckInfo1 OnClick");
        Assert.Contains("      Text \"Dark Dungeon Hero No Need Recover\"\n", me.Screen());

        // Hurt again, then left out: the others leave (@heroremove keeps the leader), five new heroes come, and the team, not full after a login, takes them.
        me.Session.Type("send GlobalUI/MessageBoxPanel/MessageBox/MsgBtnOK OnClick", "wait 10");
        LeftAfterFirstBlows();
        me.Session.Type("wait 60");
        me.Chat("@heroremove");
        foreach (int key in new[] { 1002, 1003, 1004, 1005, 1006 })
            me.Chat("@hero " + key);
        LogInAgain(me);
        Open("Btn_Dark", "GetDarkDungeonInfoAck", me);
        from = me.Server.Output.Length;
        OpenAttackParty(me);
        me.Session.Type("send DragHeroList/DragUIPanel/00HEROLIST_ITEM_NEW OnClick");
        Assert.Matches(@"\n      Name ""Lv.1 Rico""\n(.*\n)*      VitalPercentLabel ""[1-9]\d?%""\n", me.Screen());
        me.Session.Type(PartyOfFive(1, 2, 3, 4, 5));
        me.Server.WaitFor("dark dungeon attack deck -> result 0", from);

        // A won fight (auto) clears the data's one floor, and the game knows it as soon as it is back on the panel. Rico, left out,
        // regains OtherData DarkDungeonRecoverVitality (20) up to full, as the game raises him, and the server keeps it for the next login.
        from = me.Server.Output.Length;
        me.Session.Type("send " + DarkDungeon + "MainPanel/StartBtn OnClick", "wait 30",
            "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/AutoSkill_Button OnClick", "wait 5", "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK OnClick");
        Assert.Matches(@"dark dungeon won against the monsters, heroes fallen \d, vitality [\d,]+, left out 100\r?\n", me.Server.WaitFor(@"dark dungeon won against the monsters.*\n", from, 300));
        me.Session.Type("wait 200", "send GlobalUI/FrontUIPanelPanel/FrontUIPanel/fcUIB_Battle_Result/Buttons/4BTN_CloseButton OnClick");
        Assert.Contains("ClearLabel \"Dark Dungeon Battle All Clear\"", me.Screen(200));
    }

    [Fact]
    public void ADarkDungeonFightCountsDownItsTimeAndIsLostWhenItRunsOut()
    {
        // A server of its own on a copy of the data whose fights last 10 s (OtherData DarkDungeonFailTime;
        // the data's own is 300): the floor's monsters, not fought on auto, last longer.
        string dir = Directory.CreateTempSubdirectory("darkdata").FullName;
        using var me = new LobbyGame(GameServerProcess.OnChangedData(dir, @"(\tDarkDungeonFailTime\t)\d+", "${1}10"));
        me.Level(20);
        Open("Btn_Dark", "GetDarkDungeon(Season)?InfoAck", me);
        SetDefence(me); // the game's Start wants it
        int from = me.Server.Output.Length;
        me.Session.Type("send " + DarkDungeon + "MainPanel/StartBtn OnClick", "wait 20", "send GlobalUI/MessageBoxPanel/MessageBox/MsgBtnOK OnClick", "wait 60");
        me.Session.Type(PartyOfFive());
        me.Server.WaitFor("dark dungeon attack deck -> result 0", from);

        // The fight's panel counts down from the server's time (NotifyDarkDungeonBattleInfoAck); at its end the fight is lost.
        me.Session.Type("send " + DarkDungeon + "MainPanel/StartBtn OnClick", "wait 30", "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK OnClick");
        me.Server.WaitFor(@"-> Packet_SetBattleTeamAck", from, 60);
        Assert.Matches(@"\n {6}Time ""0:(10|0\d)""\n", me.Screen());
        me.Server.WaitFor(@"dark dungeon time out", from, 60);
        string screen = me.Screen(60);
        Assert.Contains("\n      Time \"0 : 00\"\n", screen);
        // The retry for OtherData DarkDungeonRetryCarat1 (10) carats: paid, the fight goes on; out of time again, the next costs DarkDungeonRetryCarat2.
        Assert.Contains("TryAgainDesc \"Dark Dungeon Retry Message 10 5 3\"\n", screen);
        Assert.Contains("carats 100/10", Click("GlobalUI/FrontUIPanelPanel/FrontUIPanel/fcUIB_Battle_Result/OKButton", @"revival: .*", me));
        me.Server.WaitFor(@"(dark dungeon time out[\s\S]*){2}", from, 60);
        screen = me.Screen(60);
        Assert.Contains("TryAgainDesc \"Dark Dungeon Retry Message 20 5 2\"\n", screen);
        Assert.Contains("      CaratMount \"90\"\n", screen);
        // Closed, the fight is lost once, however many times its time ran out.
        string log = Click("GlobalUI/FrontUIPanelPanel/FrontUIPanel/fcUIB_Battle_Result/CancelButton", @"dark dungeon lost", me);
        Assert.Contains("dark dungeon lost against the monsters, heroes fallen 0", log);
        Assert.Single(Regex.Matches(me.Server.Output, "dark dungeon lost"));
        Directory.Delete(dir, true);
    }
}
