using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

/// <summary>Two guests kept in the lobby on one server (LobbyGame): the one who makes the guild and another.</summary>
public sealed class GuildGame : IDisposable
{
    public readonly LobbyGame Master;
    public readonly LobbyGame Member;

    public GuildGame()
    {
        Master = new LobbyGame();
        Member = Master.Another();
    }

    public void Dispose()
    {
        Member.Dispose();
        Master.Dispose();
    }
}

/// <summary>Runs a class's tests in the order of their names (the guild tests go on from each other's guild).</summary>
public sealed class ByName : ITestCaseOrderer
{
    public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
    {
        return testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
    }
}

// The guild jobs from the lobby's guild button (MainBtnGuild) with two guests on one server: the first
// makes the guild "Knights", the second finds it, asks to join and is taken in, leaves, asks again and
// takes the request back; then the master sets the introduction and notice, looks at the shop and the
// ranking, and sets a join level on the option part (BTN_GuildOption), then turns join requests off:
// each refuses the other guest.
// Both guests keep the code's placeholder name "Tutorial" (the nickname tutorial is done by
// @tutorialclearall), so the screens take every member row for the player's own: the expel and
// promote buttons, which the screens show only on other players' rows, do not show here.
[TestCaseOrderer("ByName", "Game.Tests")]
public class GuildTests : IClassFixture<GuildGame>
{
    const string InputUI = "GlobalUI/FrontUIPanelPanel/FrontUIPanel/InputUI";
    private readonly GuildGame _game;

    public GuildTests(GuildGame game)
    {
        _game = game;
    }

    static string MessageBox(string screen)
    {
        Match box = Regex.Match(screen, @"^    MessageBox\n((?:      .*\n)*)", RegexOptions.Multiline);
        return box.Success ? box.Groups[1].Value : string.Empty;
    }

    static string Rows(string screen, string list)
    {
        // A list's rows stand under its own root, apart from the screen (its DragUIPanel).
        Match rows = Regex.Match(screen, @"^( +)" + list + @"\n((?:\1  .*\n)*)", RegexOptions.Multiline);
        return rows.Success ? rows.Groups[2].Value : string.Empty;
    }

    static void OpenGuild(LobbyGame game)
    {
        game.Session.Type("send UI_Main/UIM_Main/MainBtnGuild OnClick");
    }

    [Fact]
    public void T1_BelowTheLevelOrTheGoldToCreateTheCreateButtonTellsWhatIsMissing()
    {
        LobbyGame master = _game.Master;
        OpenGuild(master);
        master.Session.Type("wait 30", "send UI_Main/UIM_Guild/BTN_CreateGuild OnClick");
        Assert.Contains("Guild Create Level 10", MessageBox(master.Screen()));
        master.Session.Type("send MsgBtnOK OnClick");

        master.Level(10);
        master.Session.Type("send UI_Main/UIM_Guild/BTN_CreateGuild OnClick");
        Assert.Contains("Guild Create Gold 10000", MessageBox(master.Screen()));
        master.Session.Type("send MsgBtnOK OnClick");
        Assert.DoesNotContain("CreateGuildReq", master.Server.Output);
    }

    [Fact]
    public void T2_AGuildIsCreatedFoundAndItsInfoShown()
    {
        LobbyGame master = _game.Master, member = _game.Member;
        master.Chat("@gold 25000");
        int from = master.Server.Output.Length;
        master.Session.Type("send UI_Main/UIM_Guild/BTN_CreateGuild OnClick", "wait 10",
            "input " + InputUI + "/Input Knights", "send " + InputUI + "/BtnOK OnClick");
        master.Server.WaitFor(@"guild Knights \(level 10/10, gold 15000/10000\) -> result 0, guild no \d+", from);
        master.Server.WaitFor(@"-> Packet_GetGuildMemberListAck", from);
        string screen = master.Screen(60);
        Assert.Contains("      GoldMount \"15,000\"\n", screen);
        Assert.Matches(@"Label_MemberGrade ""Guild Master""", Rows(screen, "DragGuildMemberList"));

        // The other guest's guild screen opens on the search list, which shows the guild.
        member.Level(10);
        OpenGuild(member);
        string rows = Rows(member.Screen(60), "DragSearchGuildList");
        Assert.Contains("Label_MemberName \"Lv.1 Knights\"", rows);
        Assert.Contains("Label_GuildMember \"1 / 50\"", rows);
        // Its visit button shows the guild's info with the join request button.
        member.Session.Type("send DragSearchGuildList/DragUIPanel/00GUILDINFO/BTN_GuildVisit OnClick");
        screen = member.Screen(30);
        Assert.Contains("      BTN_JoinRequest\n", screen);
        Assert.Contains("<- Packet_GetGuildInfoReq", member.Server.Output.Substring(from));
    }

    [Fact]
    public void T3_ATakenGuildNameIsRefused()
    {
        LobbyGame member = _game.Member;
        member.Chat("@gold 20000");
        int from = member.Server.Output.Length;
        member.Session.Type("send UI_Main/UIM_Guild/BTN_CreateGuild OnClick", "wait 10",
            "input " + InputUI + "/Input knights", "send " + InputUI + "/BtnOK OnClick");
        member.Server.WaitFor(@"guild knights .* -> result 2", from);
        Assert.Contains("Guild Create Faile Name", MessageBox(member.Screen()));
        member.Session.Type("send MsgBtnOK OnClick");
    }

    [Fact]
    public void T4_AJoinRequestIsSentSeenByTheMasterAndAccepted()
    {
        LobbyGame master = _game.Master, member = _game.Member;
        int from = master.Server.Output.Length;
        member.Session.Type("send UI_Main/UIM_Guild/BTN_Close OnClick", "wait 10", "send UI_Main/UIM_Main/MainBtnGuild OnClick", "wait 30",
            "send DragSearchGuildList/DragUIPanel/00GUILDINFO/BTN_GuildVisit OnClick", "wait 30",
            "send UI_Main/UIM_Guild/Info/BTN_JoinRequest OnClick", "wait 5", "send MsgBtnOK OnClick");
        master.Server.WaitFor(@"guild \d+ -> result 0\n.*RequestToJoinGuildAck", from);

        // The master's guild info lists the request at once.
        string rows = Rows(master.Screen(), "DragGuildRequestList");
        Assert.Contains("BTN_Accept", rows);
        Assert.Contains("Label_MemberName \"Lv.10 Tutorial\"", rows);

        master.Session.Type("send DragGuildRequestList/DragUIPanel/00GUILDREQUESTLIST/BTN_Accept OnClick");
        master.Server.WaitFor(@"accept \d+ \(2/50 members\) -> result 0", from);
        // The new member is registered in the guild and its client asks for the guild's info.
        master.Server.WaitFor(@"-> Packet_RegisterGuildPlayerChatAck(.|\n)*<- Packet_GetGuildInfoReq", from);
        rows = Rows(member.Screen(60), "DragGuildMemberList");
        Assert.Contains("Label_MemberGrade \"Guild Master\"", rows);
        Assert.Contains("Label_MemberGrade \"Guild Member\"", rows);
    }

    [Fact]
    public void T5_AMemberLeavesTheGuild()
    {
        LobbyGame member = _game.Member;
        int from = member.Server.Output.Length;
        // The member's own row has the leave button; the typed keyword confirms.
        string screen = member.Screen(5);
        string own = Regex.Match(Rows(screen, "DragGuildMemberList"), @"(\d+GUILDMEMBERINFO)\n +BTN_GuildOut").Groups[1].Value;
        Assert.NotEmpty(own);
        member.Session.Type("send DragGuildMemberList/DragUIPanel/" + own + "/BTN_GuildOut OnClick", "wait 5",
            "input " + InputUI + "/Input Guild Out Member", "send " + InputUI + "/BtnOK OnClick");
        member.Server.WaitFor(@"<- Packet_LeaveGuildReq\n.*guild \d+ -> result 0", from);
        Assert.Contains("Guild Leaved Msg", MessageBox(member.Screen(30)));
        member.Session.Type("send MsgBtnOK OnClick");
    }

    [Fact]
    public void T5b_AJoinRequestTakenBackLeavesTheMastersList()
    {
        LobbyGame master = _game.Master, member = _game.Member;
        int from = master.Server.Output.Length;
        member.Session.Type("wait 30", "send UI_Main/UIM_Main/MainBtnGuild OnClick", "wait 30",
            "send DragSearchGuildList/DragUIPanel/00GUILDINFO/BTN_GuildVisit OnClick", "wait 30",
            "send UI_Main/UIM_Guild/Info/BTN_JoinRequest OnClick", "wait 5", "send MsgBtnOK OnClick");
        master.Server.WaitFor(@"guild \d+ -> result 0\n.*RequestToJoinGuildAck", from);
        Assert.Contains("BTN_Accept", Rows(master.Screen(), "DragGuildRequestList"));

        // The member takes it back (the guild screen's request part, after the visit and the search):
        // the master's list is pushed again, without it.
        from = master.Server.Output.Length;
        member.Session.Type("wait 10", "send UI_Main/UIM_Guild/BTN_Close OnClick", "wait 20", "send UI_Main/UIM_Guild/BTN_Close OnClick", "wait 20",
            "send UI_Main/UIM_Guild/BTN_RequestCancel OnClick");
        master.Server.WaitFor(@"<- Packet_CancelRequestToJoinGuildReq\n.*-> result 0(.|\n)*-> Packet_GetRequestsToJoinGuildAck", from);
        Assert.DoesNotContain("BTN_Accept", Rows(master.Screen(), "DragGuildRequestList"));
        member.Session.Type("wait 10", "send UI_Main/UIM_Guild/BTN_Close OnClick", "wait 10");
    }

    [Fact]
    public void T6_TheMasterSetsTheIntroductionAndNotice()
    {
        LobbyGame master = _game.Master;
        int from = master.Server.Output.Length;
        master.Session.Type("send UI_Main/UIM_Guild/BTN_GuildInfo OnClick", "wait 10",
            "input UI_Main/UIM_Guild/Info/Label_GuildDesc We fight together", "send UI_Main/UIM_Guild/Info/BTN_GuildDescModify OnClick");
        master.Server.WaitFor("\"We fight together\"", from);
        Assert.Contains("Success Regist Msg", MessageBox(master.Screen()));
        master.Session.Type("send MsgBtnOK OnClick",
            "input UI_Main/UIM_Guild/Info/Label_GuildNotice Raid at nine", "send UI_Main/UIM_Guild/Info/BTN_GuildNoticeModify OnClick");
        master.Server.WaitFor("\"Raid at nine\"", from);
        master.Session.Type("wait 10", "send MsgBtnOK OnClick");
        Assert.Contains("-> Packet_SetGuildNoticeAck", master.Server.Output.Substring(from));
    }

    [Fact]
    public void T7_TheShopListsTheGuildBuffsAndTheRankingListsTheGuild()
    {
        LobbyGame master = _game.Master;
        int from = master.Server.Output.Length;
        // The shop lists the data's guild buffs (EventBuff rows with a GuildLevel); a new guild has
        // no guild points to buy one.
        master.Session.Type("send UI_Main/UIM_Guild/BTN_GuildShop OnClick");
        master.Server.WaitFor(@"-> Packet_GetGuildBuffListAck", from);
        string screen = master.Screen(30), rows = Rows(screen, "DragGuildShopBuffList");
        Assert.Matches(@"\d+GUILDBUFFLIST", rows);
        Assert.DoesNotContain("Guild Shop No List", screen);   // the "no list" label is off beside the buffs
        string item = Regex.Match(rows, @"(\d+GUILDBUFFLIST)").Groups[1].Value;
        master.Session.Type("send DragGuildShopBuffList/DragUIPanel/" + item + " OnClick");
        Assert.Contains("Guild Not Enough Guild Point", MessageBox(master.Screen()));
        master.Session.Type("send MsgBtnOK OnClick");

        // The ranking ranks every guild of the server by points.
        master.Session.Type("send UI_Main/UIM_Guild/BTN_GuildRanking OnClick");
        master.Server.WaitFor(@"-> Packet_GetGuildRankingAck", from);
        Assert.Contains("Knights", Rows(master.Screen(30), "DragGuildRankingList"));
    }

    [Fact]
    public void T8_AJoinLevelOrRequestsTurnedOffOnTheOptionPartRefuseAGuest()
    {
        LobbyGame master = _game.Master, member = _game.Member;
        int from = master.Server.Output.Length;
        master.Session.Type("send UI_Main/UIM_Guild/BTN_GuildOption OnClick", "wait 20",
            "input UI_Main/UIM_Guild/Option/LevelInput 20", "send UI_Main/UIM_Guild/Option/BTN_LevelModify OnClick");
        master.Server.WaitFor(@"join type \d+, level 20\n.*-> Packet_SetGuildInfoAck", from);

        // The level 10 guest's join request is refused with result 8 and the game's message.
        member.Session.Type("wait 30", "send UI_Main/UIM_Main/MainBtnGuild OnClick", "wait 30",
            "send DragSearchGuildList/DragUIPanel/00GUILDINFO/BTN_GuildVisit OnClick", "wait 30",
            "send UI_Main/UIM_Guild/Info/BTN_JoinRequest OnClick", "wait 5", "send MsgBtnOK OnClick");
        member.Server.WaitFor(@"<- Packet_RequestToJoinGuildReq\n.*guild \d+ -> result 8", from);
        Assert.Contains("Guild Join Level", MessageBox(member.Screen()));

        // Join requests turned off (the switch's second click gives join type 2) refuse it with 2.
        master.Session.Type("send UI_Main/UIM_Guild/Option/Off OnClick", "wait 5", "send UI_Main/UIM_Guild/Option/Off OnClick", "wait 5",
            "send UI_Main/UIM_Guild/Option/BTN_LevelModify OnClick");
        master.Server.WaitFor(@"join type 2, level 20", from);
        member.Session.Type("send MsgBtnOK OnClick", "wait 10", "send UI_Main/UIM_Guild/Info/BTN_JoinRequest OnClick", "wait 5", "send MsgBtnOK OnClick");
        member.Server.WaitFor(@"guild \d+ -> result 2", from);
        Assert.Contains("Guild Join Request Faile", MessageBox(member.Screen()));
    }
}

/// <summary>Two guests on a server whose guilds hold one member (a copy of the game data with GuildMaxMember 1).</summary>
public sealed class FullGuildGame : IDisposable
{
    public readonly GameServerProcess Server;
    public readonly LobbyGame Master;
    public readonly LobbyGame Member;
    private readonly string _dir = Directory.CreateTempSubdirectory("guilddata").FullName;

    public FullGuildGame()
    {
        Master = new LobbyGame(GameServerProcess.OnChangedData(_dir, @"(\tGuildMaxMember\t)\d+\t\d+", "${1}1\t0"));
        Server = Master.Server;
        Member = Master.Another();
    }

    public void Dispose()
    {
        Member.Dispose();
        Master.Dispose();
        try { Directory.Delete(_dir, true); } catch (IOException) { }
    }
}

// A full guild (GuildMaxMember members; Int2 more a guild level) takes no one more: the master's accept
// is answered 9 and the screen says the guild is full.
public class FullGuildTests : IClassFixture<FullGuildGame>
{
    private readonly FullGuildGame _game;

    public FullGuildTests(FullGuildGame game)
    {
        _game = game;
    }

    [Fact]
    public void AFullGuildRefusesToTakeARequestIn()
    {
        LobbyGame master = _game.Master, member = _game.Member;
        const string InputUI = "GlobalUI/FrontUIPanelPanel/FrontUIPanel/InputUI";
        master.Level(10);
        master.Chat("@gold 20000");
        member.Level(10);
        int from = _game.Server.Output.Length;
        master.Session.Type("send UI_Main/UIM_Main/MainBtnGuild OnClick", "wait 30", "send UI_Main/UIM_Guild/BTN_CreateGuild OnClick", "wait 10",
            "input " + InputUI + "/Input Solo", "send " + InputUI + "/BtnOK OnClick");
        _game.Server.WaitFor(@"guild Solo .* -> result 0", from);
        member.Session.Type("send UI_Main/UIM_Main/MainBtnGuild OnClick", "wait 30",
            "send DragSearchGuildList/DragUIPanel/00GUILDINFO/BTN_GuildVisit OnClick", "wait 30",
            "send UI_Main/UIM_Guild/Info/BTN_JoinRequest OnClick", "wait 5", "send MsgBtnOK OnClick");
        _game.Server.WaitFor(@"-> Packet_GetRequestsToJoinGuildAck", from);

        master.Session.Type("wait 10", "send DragGuildRequestList/DragUIPanel/00GUILDREQUESTLIST/BTN_Accept OnClick");
        _game.Server.WaitFor(@"accept \d+ \(1/1 members\) -> result 9", from);
        Assert.Contains("Guild Join Request Faile Max", Regex.Match(master.Screen(), @"^    MessageBox\n((?:      .*\n)*)", RegexOptions.Multiline).Value);
    }
}
