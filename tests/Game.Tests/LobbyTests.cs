using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The lobby's jobs (LobbyGame: a new guest kept in the lobby): the free carat mine, energy and
// stamina, options, the pushed events and the event page (the notice and FAQ: ChatTests). Attendance needs a second login of the day.
public class LobbyTests : IClassFixture<LobbyGame>
{
    public const string Options = "OptionPanelPanel/OptionPanel/";
    public const string Mine = "UI_Main/UIM_Main/CaratsPanel/";

    // The same guest again (same GAME_DATA_PATH): the login screen's one start button.
    public static readonly string[] SameGuest = { "wait 200", "send StartSceneObject _ClickAccept", "wait 300",
        "send UI_Login_Root/UIL_Login/ValreVoStart OnClick" };

    private readonly LobbyGame _game;

    public LobbyTests(LobbyGame game)
    {
        _game = game;
    }

    /// <summary>The information bar's value of a label (GoldMount, CaratMount, ...).</summary>
    public static int Bar(string screen, string label)
    {
        MatchCollection found = Regex.Matches(screen, "      " + label + " \"([0-9,]+)\"");
        Assert.True(found.Count > 0, screen);
        return int.Parse(found[found.Count - 1].Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
    }

    /// <summary>Waits until the lobby's main screen is up; returns that screen.</summary>
    public static string Lobby(LobbyGame game)
    {
        return GameSession.WaitFor(() => game.Screen(10), @"^    MainBtnOption\n", 0, 60);
    }

    /// <summary>Clicks (send OnClick) and returns the screen after some frames.</summary>
    public static string Click(LobbyGame game, string path, int frames = 30)
    {
        // fcUIM_Main takes one click a second (real time).
        System.Threading.Thread.Sleep(1100);
        game.Session.Type("send " + path + " OnClick");
        return game.Screen(frames);
    }

    [Fact]
    public void TheFreeCaratMinePaysTheLevelsCaratsOnceAndThenIsNotReady()
    {
        int carats = Bar(Lobby(_game), "CaratMount");
        // The mine opens on the server's RecommendMineInfoAck (no division by zero: the data has
        // RecommendMinePointPerCarat).
        string mine = Click(_game, "UI_Main/UIM_Main/MainBtnProvideCarat");
        Assert.Contains("<- Packet_RecommendMineInfoReq", _game.Server.Output);
        Assert.Contains("      Rate \"0 / 100\"\n", mine);
        Assert.Contains("      Armon_Label \"00:00\"\n", mine);

        int from = _game.Server.Output.Length;
        string paid = Click(_game, Mine + "Armon_Carats");
        // Level 1: OtherType MineLevelSection 1-29 gives 10 carats; the next in MineRewardCoolTime (4 h).
        Assert.Matches(@"free carats 10 -> result 0", _game.Server.WaitFor("free carats", from));
        Assert.Contains("Text \"Provide Carat 10 3 59\"", paid);
        Assert.Equal(carats + 10, Bar(paid, "CaratMount"));
        Assert.Matches(@"Armon_Label ""3h59m""", paid);

        // Not ready yet: the screen's own check shows its message, nothing is paid.
        _game.Session.Type("send MsgBtnOK OnClick");
        from = _game.Server.Output.Length;
        string again = Click(_game, Mine + "Armon_Carats");
        Assert.Contains("Text \"Message Give Carat\"", again);
        Assert.Equal(carats + 10, Bar(again, "CaratMount"));
        Assert.DoesNotContain("ReceiveCaratReq", _game.Server.Output.Substring(from));
        _game.Session.Type("send MsgBtnOK OnClick", "send " + Mine + "CloseButton OnClick");
    }

    [Fact]
    public void EnergyAndStaminaComeFromTheServerWithTheRefillTimer()
    {
        Lobby(_game);
        _game.Chat("@energy 3");
        string screen = _game.Screen(40);
        Assert.Equal(3, Bar(screen, "EnergyMount"));
        // Below the most, the server counts the seconds to the next point (OtherData EnergyTime 300 s).
        Assert.Matches(@"EnergyRefreshTime ""0[0-4]:[0-5][0-9]""", screen);

        // The shop's Resource tab (where "Not Enough Energy" leads) sells energy: ShopItem 6.
        Click(_game, "UI_Main/UIM_Main/MainBtnShop", 20);
        _game.Session.Type("send UIM_Shop/Check_Resource OnClick", "wait 20");
        Assert.Contains("Name \"Energy Refill\"", _game.Screen(10));
        int from = _game.Server.Output.Length;
        _game.Session.Type("send DragShopItemList/DragUIPanel/01SHOPDRAGITEM OnClick", "wait 5", "send MsgBtnOK OnClick");
        _game.Server.WaitFor(@"ShopItem 6 Energy Refill \(Energy, 5 carats, 0 honor\) -> result 0", from);
        screen = _game.Screen(30);
        Assert.Equal(103, Bar(screen, "EnergyMount"));
        _game.Session.Type("send MsgBtnOK OnClick", "send UIM_Shop/CloseButton OnClick", "wait 20");
    }

    [Fact]
    public void TheLobbysTimersFindTheDailyResetAndRaidTimesTheLoginSent()
    {
        Lobby(_game);
        _game.Screen(120);
        // GetPlayerExpandableInfoAck's free-draw reset and PlayerInfoFinishAck's next raid are in the
        // future: the game's one-second timer neither reaches the shop nor the raid alarm's effect.
        Assert.DoesNotContain("fcGameManager.UpdateTimer", _game.Session.Output);
        Assert.DoesNotContain("fcUIC_WorldRaidAlarm", _game.Session.Output);
    }

    [Fact]
    public void AHeroReachingTheTopLevelChangesTheCollectionAtOnce()
    {
        Lobby(_game);
        string log = _game.Chat("@herolevel 30");
        Assert.Contains("-> Packet_CollectionInfoAck", log);
        // One hero mastered: the most honor is StartMaxHonor + IncMaxHonor.
        Assert.Matches(@"HonorMount ""\d+/110""", _game.Screen(20));
    }

    [Fact]
    public void TheProfileMessageIsSetAndAnEmptyOrTooLongOneIsRefused()
    {
        Lobby(_game);
        Click(_game, "UI_Main/UIM_Main/MainBtnOption", 10);
        // Fewer than 2 characters: the panel's own check.
        _game.Session.Type("input " + Options + "TodayMessage x", "send " + Options + "MsgEditBtn OnClick");
        Assert.Contains("Text \"INPUT NICKNAME LIMIT\"", _game.Screen(10));
        _game.Session.Type("send MsgBtnOK OnClick");

        // Longer than the 32 characters the packet holds: the server refuses it, the message goes back.
        int from = _game.Server.Output.Length;
        _game.Session.Type("input " + Options + "TodayMessage " + new string('m', 40), "send " + Options + "MsgEditBtn OnClick");
        Assert.Contains("-> result 1", _game.Server.WaitFor(@"message "".*"" -> result", from));
        Assert.Contains("Text \"Something went wrong. Please try again.\"", _game.Screen(10));
        _game.Session.Type("send MsgBtnOK OnClick");

        from = _game.Server.Output.Length;
        _game.Session.Type("input " + Options + "TodayMessage Hello from the valley", "send " + Options + "MsgEditBtn OnClick");
        Assert.Contains("message \"Hello from the valley\" -> result 0", _game.Server.WaitFor(@"message "".*"" -> result", from));
        Assert.Contains("Text \"Success Regist Msg\"", _game.Screen(10));
        _game.Session.Type("send MsgBtnOK OnClick", "send " + Options + "CloseButton OnClick");
    }

    [Fact]
    public void EventsFromTheServerConsoleArePushedAndShowInTheLobby()
    {
        Assert.DoesNotContain("\n      GameEvent\n", Lobby(_game));
        // The data's GameEvent 1 (Gold Rush): the information bar's event buff mark.
        int from = _game.Server.Output.Length;
        _game.Server.Command("event 1 60");
        _game.Server.WaitFor(@"-> Packet_NotifyGameEventActivatedAck", from);
        Assert.Contains("\n      GameEvent\n", _game.Screen());
        _game.Server.Command("eventdungeon 401 30");
        _game.Server.Command("shopevent 1 60 3");
        _game.Server.WaitFor(@"-> Packet_NotifyShopEventListack", from);
        // The client takes both (NotifyActiveEventDungeonListAck 11506, NotifyShopEventListack 12402).
        _game.Session.WaitFor(@"_NET_RECV_ : type\(11506\)[\s\S]*_NET_RECV_ : type\(12402\)");

        from = _game.Server.Output.Length;
        _game.Server.Command("eventend 1");
        _game.Server.WaitFor(@"-> Packet_NotifyGameEventDeactivatedAck", from);
        Assert.DoesNotContain("\n      GameEvent\n", _game.Screen());
    }

    [Fact]
    public void TheEventPageOpensOnEnteringTheLobby()
    {
        Lobby(_game);
        // ver.txt eventurl_android, through fcUIM_Main._ShowEventWebView and the web view stand-in.
        Assert.Matches(@"WebViewObject.LoadURL: http://web.example/event.html\?platform=A&", _game.Session.Output);
    }

    [Fact]
    public void TheReviewPromptPaysTheDatasRewardOnceAndASecondIsRefused()
    {
        string lobby = Lobby(_game);
        int carats = Bar(lobby, "CaratMount");
        string name = Regex.Match(lobby, @"      Level ""Lv\.\d+ (\w+)""").Groups[1].Value;
        foreach (string paid in new[] { "Carat 10", "taken already: refused" })
        {
            int from = _game.Server.Output.Length;
            _game.Server.Command("review " + name);
            // Shown once the lobby has no box open; OK opens the store page and asks for the reward.
            GameSession.WaitFor(() => _game.Screen(10), "Text \"Review Message\"", 0, 30);
            _game.Session.Type("send MsgBtnOK OnClick");
            Assert.Contains("review reward " + paid, _game.Server.WaitFor("review reward .*", from));
            Assert.Equal(carats + 10, Bar(_game.Screen(), "CaratMount")); // OtherData ReviewReward
        }
        Assert.Contains("WebViewObject.OpenURL: http://store.example/app", _game.Session.Output);
    }
}

// A logout and the login again from the login screen (the day's attendance first), and the options
// kept to the next start: a guest of its own, as these log in again.
public class LobbyLoginAgainTests : IClassFixture<LobbyGame>
{
    private readonly LobbyGame _game;

    public LobbyLoginAgainTests(LobbyGame game)
    {
        _game = game;
    }

    [Fact]
    public void AfterALogoutTheLoginScreenLogsTheSameCharacterInAgainAndTheSettingsAreKeptToTheNextStart()
    {
        LobbyTests.Lobby(_game);
        // A level 1 player back from the mission select: the 30-carat offer, its close kept on the device.
        LobbyTests.Click(_game, "UI_Main/UIM_Main/MainBtnStart", 60);
        _game.Session.Type("send UI_Main/UIM_SelectMission/SelectMissionPanel/HomeButton OnClick");
        Assert.Contains("      UIM_30caratShop\n", LobbyTests.Lobby(_game));
        _game.Session.Type("send GlobalUI/FrontUIPanelPanel/FrontUIPanel/UIM_30caratShop/X_Button OnClick");
        string options = LobbyTests.Click(_game, "UI_Main/UIM_Main/MainBtnOption", 10);
        Assert.DoesNotContain("      30 [on]", options);
        _game.Session.Type("send " + LobbyTests.Options + "30 OnClick", "send " + LobbyTests.Options + "CustomerCenter1 OnClick",
            "send " + LobbyTests.Options + "CloseButton OnClick");
        LobbyTests.Click(_game, "UI_Main/UIM_Main/MainBtnOption", 10);
        _game.Session.Type("send " + LobbyTests.Options + "ServerChangeBtn OnClick", "wait 10", "send MsgBtnOK OnClick");
        // Logout: back to the login screen's server list, the connection closed.
        string login = _game.Screen(150);
        Assert.Contains("\nLoginSceneObject\n", login);
        Assert.Contains("  DragSelectServer\n", login);
        Assert.Contains("WebViewObject.OpenURL: http://web.example/support.html", _game.Session.Output);
        _game.Server.WaitFor("closed by the client");

        // Logging in again from the login screen: the same character, and the day's attendance first.
        int gold = LobbyTests.Bar(_game.Session.Output, "GoldMount");
        int from = _game.Server.Output.Length;
        _game.Session.Type("send UI_Login_Root/UIL_Login/ValreVoStart OnClick");
        string log = _game.Server.WaitFor(@"-> Packet_PlayerInfoFinishAck", from, 90);
        Assert.DoesNotContain("CreatePlayerReq", log);
        Assert.Contains("   attendance day 1\n", log);
        string calendar = _game.Screen(100);
        Assert.Contains("\nEventSceneObject\n", calendar);
        // Day 1 of the Attendance sheet: 500 gold, paid in; day 2 shows 5 carats.
        Assert.Matches(@"      Item1\n        Gift sprite=UI_Gift_Gold\n        Count ""500""\n", calendar);
        Assert.Matches(@"      Item2\n        Gift sprite=UI_Gift_Carat\n        Select\n        Count ""5""\n", calendar);
        Assert.Equal(gold + 500, LobbyTests.Bar(calendar, "GoldMount"));
        from = _game.Server.Output.Length;
        _game.Session.Type("send UI_Event/UIE_Event/UIE_Event_Attendance/CloseButton OnClick");
        _game.Server.WaitFor(@"-> Packet_ActiveMainSceneAck", from, 60);
        _game.Session.Dispose();
        // The quit sends OnApplicationQuit: the reminders written to the device (fcNotificationManager).
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(_game.Host.DataPath, "NotificationInfo.dat")));

        // The next start (same device): the same character, the settings read back.
        from = _game.Server.Output.Length;
        using GameSession again = _game.Host.Start();
        again.Type(LobbyTests.SameGuest);
        _game.Server.WaitFor(@"-> Packet_ActiveMainSceneAck", from, 90);
        LobbyGame.CloseEventPage(again);
        System.Threading.Thread.Sleep(1100);
        again.Type("send UI_Main/UIM_Main/MainBtnOption OnClick");
        string kept = again.Screen(20);
        Assert.Contains("\nMainSceneObject\n", kept);
        Assert.Contains("      30 [on]\n", kept);
        again.Type("send " + LobbyTests.Options + "CloseButton OnClick", "wait 40", "send UI_Main/UIM_Main/MainBtnStart OnClick", "wait 60",
            "send UI_Main/UIM_SelectMission/SelectMissionPanel/HomeButton OnClick");
        Assert.DoesNotContain("UIM_30caratShop", again.Screen(60));
    }
}
