using System;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>
/// Two guests on one server (ArenaGame): the first fights in the arena, the second (Rival) is its
/// opponent through its PVP deck (deck 99, the start hero). The season is opened on the server's
/// console (`arena start`), the first guest is set to level 10 (@level) and its arena panel opened.
/// </summary>
public sealed class ArenaGame : IDisposable
{
    public readonly LobbyGame Game = new LobbyGame();
    public readonly LobbyGame Rival;
    public bool SeasonOpen;
    public bool Fought;

    public ArenaGame()
    {
        Rival = Game.Another();
    }

    public void Dispose()
    {
        Rival.Dispose();
        Game.Dispose();
    }
}

// The arena jobs: a fight against another guest's PVP deck (its points and the result panel), the
// rankings of the season's points and the season reward, paid once.
public class ArenaTests : IClassFixture<ArenaGame>
{
    private readonly ArenaGame _arena;
    private readonly LobbyGame _game;

    public ArenaTests(ArenaGame arena)
    {
        _arena = arena;
        _game = arena.Game;
    }

    /// <summary>
    /// The lobby's battle button, then the mission select's arena entry: the arena panel (PVPPanel).
    /// A lobby button takes one click a second, so the popups' X go first.
    /// </summary>
    public static string OpenArena(LobbyGame game)
    {
        game.Session.Type("send UI_Main/UIM_Main/UIM_30caratShop/X_Button OnClick", "send UI_Main/UIM_Main/UIM_PackageShop/X_Button OnClick",
            "send GlobalUI/MessageBoxPanel/MessageBox/MsgBtnOK OnClick", "wait 5");
        Thread.Sleep(1200);
        game.Session.Type("send UI_Main/UIM_Main/MainBtnStart OnClick", "wait 30", "send UI_Main/UIM_SelectMission/PVP OnClick");
        return game.Screen(30);
    }

    private void StartSeason()
    {
        if (_arena.SeasonOpen)
            return;
        int from = _game.Server.Output.Length;
        _game.Server.Command("arena start 60");
        _game.Server.WaitFor(@"arena season \d+ open", from);
        _arena.SeasonOpen = true;
    }

    /// <summary>
    /// The arena panel's start button and the start message's OK: the fight, played to its end by the
    /// server; then the result panel (its screen returned) and its close button, back to the arena panel.
    /// </summary>
    private string Fight(out string log)
    {
        StartSeason();
        _game.Level(10);
        OpenArena(_game);
        int from = _game.Server.Output.Length;
        _game.Session.Type("send UI_Main/UIM_SelectMission/PVPPanel/StartBtn OnClick", "wait 10",
            "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK OnClick");
        log = _game.Server.WaitFor(@"arena (won|lost) against Tutorial: points [+-]\d+ -> \d+, rank \d+", from, 120);
        _arena.Fought = true;
        string screen = _game.Screen(120);
        // Back from the battle: the arena panel asks for the player's rank (GetDeckPvpRankInfoReq).
        from = _game.Server.Output.Length;
        _game.Session.Type("send GlobalUI/FrontUIPanelPanel/FrontUIPanel/fcUIB_Battle_Result/Buttons/4BTN_CloseButton OnClick");
        _game.Server.WaitFor(@"-> Packet_GetDeckPvpRankInfoAck", from, 60);
        return screen;
    }

    [Fact]
    public void FightAgainstAnotherGuestsPvpDeckCountsItsPoints()
    {
        string screen = Fight(out string log);
        Assert.Matches(@"<- Packet_StartPVPReq", log);
        Assert.Matches(@"arena: Tutorial \(\d+\) against Tutorial \(\d+\), 1 heroes", log);
        Assert.Matches(@"-> Packet_RealPVPInfoAck", log);
        // The battle screen names both sides; the result panel shows a win's honor and the points won.
        Assert.Contains("      MyName \"Lv.10 Tutorial\"\n      OtherName \"Lv.1 Tutorial\"\n", screen);
        if (Regex.IsMatch(log, "arena won"))
            Assert.Matches(@"Desc ""Honor \+10\nPVPScore 20""", screen);
        // The arena panel: the player's rank and points.
        int points = int.Parse(Regex.Match(log, @"points [+-]\d+ -> (\d+)").Groups[1].Value);
        screen = _game.Screen(30);
        Assert.Matches(@"      Ranking ""1""\n      Score """ + points.ToString("N0") + @"""\n", screen);
    }

    [Fact]
    public void RankingsOfThePointsAndTheSeasonRewardPaidOnce()
    {
        if (!_arena.Fought)
            Fight(out _);
        // The world ranking (GetDeckPvpRankListReq): the season's fighters by points.
        int from = _game.Server.Output.Length;
        _game.Session.Type("send UI_Main/UIM_SelectMission/PVPPanel/RankingBtn OnClick");
        string log = _game.Server.WaitFor(@"arena ranking: Tutorial (\d+)", from);
        string points = int.Parse(Regex.Match(log, @"arena ranking: Tutorial (\d+)").Groups[1].Value).ToString("N0");
        Assert.Contains("        Rank \"1\"\n        Name \"LV.10 Tutorial\"\n        Score \"" + points + "\"\n", _game.Screen(30));
        // The friends' ranking (BuddyArenaRankInfoListReq): the player and its friends (none here), by world rank.
        _game.Session.Type("send UI_Main/UIM_SelectMission/PVPPanel/FriendRankingBtn OnClick");
        Assert.Contains("        Name \"LV.10 Tutorial Arena World Ranking 1\"\n        Score \"" + points + "\"\n", _game.Screen(30));

        // The guild ranking (GetGuildArenaRankInfoReq): the guilds by their fighters' points, once the
        // player has made the guild Knights (the lobby's guild button).
        _game.Chat("@gold 20000");
        from = _game.Server.Output.Length;
        _game.Session.Type("send UI_Main/UIM_SelectMission/PVPPanel/CloseButton OnClick", "wait 30", "send UI_Main/UIM_SelectMission/SelectMissionPanel/HomeButton OnClick",
            "wait 60", "send UI_Main/UIM_Main/MainBtnGuild OnClick", "wait 30",
            "send UI_Main/UIM_Guild/BTN_CreateGuild OnClick", "wait 10", "input GlobalUI/FrontUIPanelPanel/FrontUIPanel/InputUI/Input Knights",
            "send GlobalUI/FrontUIPanelPanel/FrontUIPanel/InputUI/BtnOK OnClick");
        _game.Server.WaitFor(@"guild Knights .* -> result 0", from);
        _game.Session.Type("wait 30", "send UI_Main/UIM_Guild/BTN_Close OnClick", "wait 30");
        OpenArena(_game);
        from = _game.Server.Output.Length;
        _game.Session.Type("send UI_Main/UIM_SelectMission/PVPPanel/GuildRankingBtn OnClick");
        _game.Server.WaitFor(@"guild ranking: Knights " + points.Replace(",", "") + @" \(1\)", from);
        Assert.Contains("        Name \"Knights\"\n        Score \"" + points + " Guild World Raid Participant 1\"\n", _game.Screen(30));

        // The season ends on the server's console while the reward part shows (its button on only then): the
        // player, first of one, takes the reward of the ArenaPrice row its place falls in (the top 100%: 20 carats), once.
        _game.Session.Type("send UI_Main/UIM_SelectMission/PVPPanel/RewardBtn OnClick", "wait 30");
        int carats = int.Parse(Regex.Match(_game.Screen(10), @"CaratMount ""([\d,]+)""").Groups[1].Value.Replace(",", ""));
        from = _game.Server.Output.Length;
        _game.Server.Command("arena end");
        _arena.SeasonOpen = false;
        _game.Server.WaitFor(@"arena season \d+ ended[\s\S]*-> Packet_GetDeckPvpRankInfoAck", from);
        _game.Session.Type("wait 10", "send UI_Main/UIM_SelectMission/PVPPanel/RewardPanel/RewardBtn OnClick");
        Assert.Matches(@"arena reward: rank 1/1 -> result 0, grade 12, 20 carats", _game.Server.WaitFor(@"arena reward: .*", from));
        string screen = _game.Screen(30);
        Assert.Contains("      CaratMount \"" + (carats + 20).ToString("N0") + "\"\n", screen);
        Assert.Contains("        RewardBtn [button] [disabled]\n", screen);
    }
}

// The arena's refusals, on a server of its own with one guest: the level gates of the arena and the
// duel, no opponent with a PVP deck, and a duel asked of a name nobody logged in has.
[TestCaseOrderer("ByName", "Game.Tests")] // levels only go up (@level): the lower gate first
public class ArenaAloneTests : IClassFixture<LobbyGame>
{
    private readonly LobbyGame _game;

    public ArenaAloneTests(LobbyGame game)
    {
        _game = game;
    }

    private string MissionSelect(string button)
    {
        _game.Session.Type("send GlobalUI/MessageBoxPanel/MessageBox/MsgBtnOK OnClick", "wait 5");
        ArenaTests.OpenArena(_game);
        _game.Session.Type("send GlobalUI/MessageBoxPanel/MessageBox/MsgBtnOK OnClick", "wait 5", "send UI_Main/UIM_SelectMission/" + button + " OnClick");
        return _game.Screen(30);
    }

    [Fact]
    public void BelowTheLevelGatesTheArenaAndTheDuelAreRefused()
    {
        _game.Level(7);
        Assert.Contains("      Text \"USE PVP 8\"\n", MissionSelect("PVP"));
        _game.Level(14);
        Assert.Contains("      Text \"USE REAL PVP 15\"\n", MissionSelect("RealPVP"));
    }

    [Fact]
    public void WithNoOtherPlayersPvpDeckThereIsNoOpponent()
    {
        int from = _game.Server.Output.Length;
        _game.Server.Command("arena start 60");
        _game.Server.WaitFor(@"arena season \d+ open", from);
        _game.Level(10);
        MissionSelect("PVP");
        from = _game.Server.Output.Length;
        _game.Session.Type("send UI_Main/UIM_SelectMission/PVPPanel/StartBtn OnClick", "wait 10",
            "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK OnClick");
        _game.Server.WaitFor(@"arena: no opponent with a PVP deck", from);
        Assert.Contains("      Text \"Not Exist PVPEnermy\"\n", _game.Screen(30));
    }

    [Fact]
    public void DuelWithANameNobodyLoggedInHasFindsNoOpponent()
    {
        _game.Level(15);
        Assert.Contains("      InputUI\n        Title \"Enter Real PVP\"\n", MissionSelect("RealPVP"));
        int from = _game.Server.Output.Length;
        _game.Session.Type("input GlobalUI/FrontUIPanelPanel/FrontUIPanel/InputUI/Input Nobody",
            "send GlobalUI/FrontUIPanelPanel/FrontUIPanel/InputUI/BtnOK OnClick");
        _game.Server.WaitFor(@"duel with 'Nobody': not logged in", from);
        Assert.Contains("      Text \"Not Exist PVPEnermy\"\n", _game.Screen(30));
    }
}
