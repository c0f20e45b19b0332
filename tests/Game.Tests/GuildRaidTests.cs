using System;
using System.Text.RegularExpressions;
using Xunit;

// The guild raid (stubs/GameServer/GuildRaid.cs) from the mission select's guild boss button of one
// guest kept in the lobby (LobbyGame): without a guild the panel only tells to join one; with its own
// guild the guest joins the raid of the first map, fights the boss (the server's battle on the boss's
// map 901) and its damage ranks the guild; the attack buff is bought once, as often as the data allows.
[TestCaseOrderer("ByName", "Game.Tests")]
public class GuildRaidTests : IClassFixture<LobbyGame>
{
    const string Missions = "UI_Main/UIM_SelectMission/SelectMissionPanel/";
    const string Raid = "UIM_GuildBossBattle/";
    readonly LobbyGame _game;

    public GuildRaidTests(LobbyGame game)
    {
        _game = game;
    }

    /// <summary>The raid panel's lines of the screen.</summary>
    static string Panel(string screen)
    {
        Match panel = Regex.Match(screen, @"^  UIM_GuildBossBattle\n((?:    .*\n)*)", RegexOptions.Multiline);
        return panel.Success ? panel.Groups[1].Value : string.Empty;
    }

    string OpenRaid()
    {
        // The lobby takes one click a second (real time); the mission select opens first.
        System.Threading.Thread.Sleep(1100);
        _game.Session.Type("send UI_Main/UIM_Main/MainBtnStart OnClick");
        GameSession.WaitFor(() => _game.Screen(10), @"^  UIM_SelectMission$", 0, 60);
        _game.Session.Type("send " + Missions + "Stage_GuildBoss OnClick");
        return Panel(GameSession.WaitFor(() => _game.Screen(60), @"^  UIM_GuildBossBattle$", 0, 60));
    }

    [Fact]
    public void T1_WithoutAGuildThePanelOnlyTellsToJoinOne()
    {
        string panel = OpenRaid();
        Assert.Contains("    LabelBossName \"Goblin Chief\"\n", panel);
        Assert.Contains("    LabelTip \"Guild Raid Join Guild\"\n", panel);
        Assert.DoesNotContain("    StartBtn\n", panel);
        _game.Session.Type("send " + Raid + "CloseBtn OnClick", "send " + Missions + "HomeButton OnClick", "wait 60");
    }

    [Fact]
    public void T2_AGuildJoinsTheRaidAndAFightsDamageRanksTheGuild()
    {
        _game.Level(10);
        _game.Chat("@gold 25000");
        int from = _game.Server.Output.Length;
        _game.Session.Type("send UI_Main/UIM_Main/MainBtnGuild OnClick", "wait 30", "send UI_Main/UIM_Guild/BTN_CreateGuild OnClick", "wait 10",
            "input GlobalUI/FrontUIPanelPanel/FrontUIPanel/InputUI/Input Raiders", "send GlobalUI/FrontUIPanelPanel/FrontUIPanel/InputUI/BtnOK OnClick");
        _game.Server.WaitFor("guild Raiders .* result 0", from);
        _game.Session.Type("wait 30", "send UI_Main/UIM_Guild/BTN_Close OnClick");
        Assert.Contains("    StartBtn\n", OpenRaid());

        // The master's start button joins the raid (after its message), pushed to the guild.
        _game.Session.Type("send " + Raid + "StartBtn OnClick", "wait 10", "send MsgBtnOK OnClick");
        string log = _game.Server.WaitFor("-> Packet_JoinGuildRaidAck", from);
        Assert.Contains("guild Raiders joins the guild boss of continent 1 -> result 0", log);
        Assert.Contains("-> Packet_NotifyGuildScalarAck", log);

        // Then it starts the fight on the boss's map; its damage is the guild's points.
        from = _game.Server.Output.Length;
        _game.Session.Type("send " + Raid + "StartBtn OnClick", "wait 30", "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK OnClick");
        log = _game.Server.WaitFor("-> Packet_RewardAck", from, 180);
        Assert.Contains("planet 901 mission 1 (GuildBossRaid)", log);
        _game.Session.Type("wait 60", "send GlobalUI/FrontUIPanelPanel/FrontUIPanel/fcUIB_Battle_Result/Buttons/4BTN_CloseButton OnClick");
        log = _game.Server.WaitFor("-> Packet_FinishBattleAck", from, 60);
        Match damage = Regex.Match(log, @"guild raid: Raiders \+(\d+) -> (\d+) points");
        string points = damage.Groups[2].Value;
        Assert.NotEqual("0", points);
        // The fight earns the guild GuildBossDamageGuildPointRate (10) percent of its damage in guild points.
        Assert.Contains("guild points: Raiders +" + int.Parse(damage.Groups[1].Value) / 10 + " (guild raid damage", log);
        _game.Screen(300);

        _game.Session.Type("send " + Missions + "Stage_GuildBoss OnClick");
        string panel = Panel(_game.Screen(60));
        Assert.Contains("    LabelJoinGuildCount \"Guild Raid Guild Count 1\"\n", panel);
        Assert.Matches("    Slot1\n(      .*\n)*      Count \"Guild Raid Attack Raid Memeber 1\"\n      Name \"Raiders\"\n      Score \"" + points + "\"\n", panel);
    }

    [Fact]
    public void T3_TheAttackBuffIsBoughtOnlyAsOftenAsTheDataAllows()
    {
        int from = _game.Server.Output.Length;
        _game.Session.Type("send " + Raid + "Buff/BuyBtn OnClick", "wait 10");
        Assert.Contains("Guild Boss Battle Buy Buff Message 10 10", _game.Screen(10));
        _game.Session.Type("send MsgBtnOK OnClick");
        Assert.Contains("step 1, 10 carats -> result 0, bought 1/1", _game.Server.WaitFor("guild raid buff: .*", from));

        // GuildBossRaid_BuyBuffCount is 1: the game turns the button off.
        Assert.Contains("    Buff\n      BuyBtn [button] [disabled]\n", _game.Screen(10));
    }

    [Fact]
    public void T4_PlayEarnsGuildPointsThatBuyABuff()
    {
        // A stage's stamina earns StaminaGuildPointRate (500) guild points a stamina; the result shows them.
        _game.Session.Type("send " + Raid + "CloseBtn OnClick", "wait 10", "send " + Missions + "Stage_1 OnClick", "wait 30",
            "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK OnClick");
        int from = _game.Server.Output.Length;
        Assert.Contains("guild points: Raiders +2500 (stamina 5)", _game.Server.WaitFor(@"guild points: .*", from));
        _game.Server.WaitFor("-> Packet_RewardAck", from, 180);
        string result = GameSession.WaitFor(() => _game.Screen(30), @"4BTN_CloseButton", 0, 60);
        Assert.Contains("Guild Point + 2500", result);
        _game.Session.Type("send GlobalUI/FrontUIPanelPanel/FrontUIPanel/fcUIB_Battle_Result/Buttons/4BTN_CloseButton OnClick", "wait 300",
            "send " + Missions + "HomeButton OnClick", "wait 60", "send UI_Main/UIM_Main/MainBtnGuild OnClick", "wait 60");

        // The master buys a shop buff with the points, then applies it.
        _game.Session.Type("send UI_Main/UIM_Guild/BTN_GuildShop OnClick", "wait 40");
        string shop = _game.Screen(10);
        Assert.Matches(@"00GUILDBUFFLIST\n(?:.*\n)*? +Label_Desc ""Attack \+10%""", shop);
        _game.Session.Type("send DragGuildShopBuffList/DragUIPanel/00GUILDBUFFLIST OnClick", "wait 10", "send MsgBtnOK OnClick");
        Assert.Matches(@"buff 1 -> result 0, points \d+", _game.Server.WaitFor(@"buff 1 -> result \d+.*", from));
        _game.Session.Type("wait 30", "send DragGuildShopBuffList/DragUIPanel/00GUILDBUFFLIST OnClick", "wait 10", "send MsgBtnOK OnClick");
        Assert.Contains("buff 1 -> applied", _game.Server.WaitFor(@"buff 1 -> applied", from));

        // The use starts the player's cool-down (GuildBuffCooltime): the row shows it and takes no use.
        Assert.Matches(@"00GUILDBUFFLIST\n +BG sprite=UI_GuildShopBG02\n(?:.*\n)*? +Label_State ""Guild Shop Remain Cool Time Minutes \d+ Seconds \d+""", _game.Screen(30));
        _game.Session.Type("send DragGuildShopBuffList/DragUIPanel/00GUILDBUFFLIST OnClick", "wait 10", "send MsgBtnOK OnClick");
        _game.Screen(30);
        Assert.Single(Regex.Matches(_game.Server.Output.Substring(from), "<- Packet_ApplyGuildBuffReq"));
    }

    [Fact]
    public void T5_AWorldRaidFightEarnsGuildPoints()
    {
        // A member's world raid fight earns the guild WorldBossGuildPointRate (10) percent of its damage.
        _game.Server.Command("raid start");
        _game.Session.Type("send UI_Main/UIM_Guild/BTN_Close OnClick", "wait 60");
        System.Threading.Thread.Sleep(1100);
        int from = _game.Server.Output.Length;
        _game.Session.Type("send UI_Main/UIM_Main/MainBtnStart OnClick", "wait 60", "send UI_Main/UIM_SelectMission/Btn_NormalRaid OnClick", "wait 30",
            "send UI_Main/UIM_SelectMission/RaidPanel/StartBtn OnClick", "wait 30", "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK OnClick");
        string log = _game.Server.WaitFor(@"guild points: Raiders \+\d+ \(world raid damage \d+\)", from, 240);
        Match earned = Regex.Match(log, @"guild points: Raiders \+(\d+) \(world raid damage (\d+)\)");
        Assert.Equal(int.Parse(earned.Groups[2].Value) / 10, int.Parse(earned.Groups[1].Value));
        // The guild buff used before (Attack +10%) raised the fighting hero's attack.
        Match buffed = Regex.Match(log, @"guild buff 1 \(Attack 10\): hero \d+ attack (\d+) -> (\d+)");
        Assert.Equal(int.Parse(buffed.Groups[1].Value) * 110 / 100, int.Parse(buffed.Groups[2].Value));
        Assert.Contains("-> Packet_GetGuildPointAck", _game.Server.WaitFor("-> Packet_GetGuildPointAck", from));
    }
}
