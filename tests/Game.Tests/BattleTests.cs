using System;
using System.Text.RegularExpressions;
using Xunit;

// The battles (jobs 41-45) from the lobby of one logged-in guest (LobbyGame): the mission select, the
// battle scene played by the game server stand-in (stubs/GameServer/Battle.cs), the result screen and
// back. The start hero alone wins mission 1 of the first planet and loses mission 2.
public class BattleTests : IClassFixture<LobbyGame>
{
    const string StartButton = "UI_Main/UIM_Main/MainBtnStart";
    const string Stage = "UI_Main/UIM_SelectMission/SelectMissionPanel/Stage_";
    const string EnterOK = "GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK";
    const string Result = "GlobalUI/FrontUIPanelPanel/FrontUIPanel/fcUIB_Battle_Result/";

    readonly LobbyGame _game;

    public BattleTests(LobbyGame game)
    {
        _game = game;
    }

    /// <summary>The mission select (from the lobby's start button unless it is open), a stage's button and OK on the enter message.</summary>
    int Enter(int stage)
    {
        if (!_game.Screen(60).Contains("\n  UIM_SelectMission\n"))
        {
            System.Threading.Thread.Sleep(1100); // fcUIM_Main takes one click a second (real time)
            _game.Session.Type("send " + StartButton + " OnClick");
            _game.Screen(60);
        }
        int from = _game.Server.Output.Length;
        _game.Session.Type("send " + Stage + stage + " OnClick", "wait 30", "send " + EnterOK + " OnClick");
        return from;
    }

    /// <summary>The screen once it shows the result screen's buttons (looked at every second, at most a minute).</summary>
    string ResultScreen()
    {
        string screen = string.Empty;
        for (int i = 0; i < 60 && !Regex.IsMatch(screen, @"\n {10}4BTN_CloseButton"); i++)
            screen = _game.Screen(30);
        return screen;
    }

    /// <summary>Closes the result screen; waits for the lobby's mission select.</summary>
    string Close()
    {
        ResultScreen();
        int from = _game.Server.Output.Length;
        _game.Session.Type("send " + Result + "Buttons/4BTN_CloseButton OnClick");
        _game.Server.WaitFor(@"-> Packet_FinishBattleAck", from, 60);
        return _game.Screen(300);
    }

    [Fact]
    public void AStageStartedFromTheMissionSelectIsPlayedByTheServerToItsResultAndBack()
    {
        int from = Enter(1);
        string log = _game.Server.WaitFor(@"-> Packet_RewardAck", from, 180);

        // The server's battle: the start, the enemy team of the data, the actions and their hit
        // points, the clear record that opens the next mission, the reward and the exp.
        Assert.Matches(@"planet 1 mission 1 \(Normal\), 2 sectors, cost 5 stamina", log);
        Assert.Matches(@"(?s)<- Packet_ActiveBattleReq.*-> Packet_SetBattleTeamAck.*-> Packet_BattleAttackActionAck.*-> Packet_SetHeroBattleStatusAck.*-> Packet_SetPlayerStageInfoAck.*-> Packet_GetPlayerBattleRecordAck.*-> Packet_RewardAck", log);
        string result = ResultScreen();
        Assert.Contains("fcUIB_Battle_Result", result);
        Assert.Contains("Desc \"Gold +100\"", result);

        string lobby = Close();
        Assert.Contains("   finish: won", _game.Server.Output.Substring(from));
        Assert.Matches(@"exp \+1 -> level \d+, exp \d+", _game.Server.Output.Substring(from));
        Assert.Matches(@"Stage_1 \[button\]\n\s+Event\n\s+Background sprite=UI_Planet_NormalClear", lobby);
        Assert.Matches(@"Stage_2 \[button\]\n\s+Event\n\s+Background sprite=UI_Planet_NormalMonster", lobby);
    }

    [Fact]
    public void TheBattleScreensSpeedAndAutoTogglesSendTheirNewValue()
    {
        // The toggles flip before the screen reads them (NGUI's order): 2x on, off again; auto on.
        int from = Enter(1);
        from = _game.Server.WaitFor(@"-> Packet_SetBattleTeamAck", from, 120).Length + from;
        _game.Session.Type("send UI_Battle/UIB_Battle/Speed2_Button OnClick", "wait 10", "send UI_Battle/UIB_Battle/Speed2_Button OnClick",
            "wait 10", "send UI_Battle/UIB_Battle/AutoSkill_Button OnClick");
        string log = _game.Server.WaitFor(@"   auto battle (on|off)", from, 30).Replace("\r", "");
        Assert.Matches(@"   speed Speed2\n(.*\n)*.*   speed Speed1\n(.*\n)*.*   auto battle on", log);
        _game.Server.WaitFor(@"-> Packet_RewardAck", from, 180);
        Close();
        _game.Session.Type("send " + Stage + "1 OnClick", "wait 30", "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/AutoSkill_Button OnClick");
        Assert.Matches(@"AutoSkill_Button\n", _game.Screen(10)); // off again, for the other tests
        _game.Session.Type("send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnCancel OnClick");
    }

    [Fact]
    public void APlanetsTenthMissionPaysItsClearRewardOnceAndTheClearedPlanetIsReset()
    {
        // A guest of its own: its hero at level 30, planet 1 cleared (@clear), planet 2 (the last) up to mission 9.
        using LobbyGame guest = _game.Another();
        guest.Chat("@herolevel 30");
        guest.Chat("@clear");
        guest.Chat("@mission 9");
        // A running Gold Rush (GameEvent 1: ADD_GOLD_DROP_RATE 50) adds half to the mission's 100 gold.
        int from = guest.Server.Output.Length;
        guest.Server.Command("event 1 5");
        string no = Regex.Match(guest.Server.WaitFor(@"GameServer event \d+:", from), @"GameServer event (\d+):").Groups[1].Value;
        LobbyTests.Click(guest, StartButton, 60);
        from = guest.Server.Output.Length;
        guest.Session.Type("send " + Stage + "10 OnClick", "wait 30", "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/Speed2_Button OnClick", "send " + EnterOK + " OnClick");
        string log = guest.Server.WaitFor(@"-> Packet_RewardAck", from, 180);
        guest.Server.Command("eventend " + no);
        // Planet 2's PresentType Carat, PresentValue 20; ClearPlanet counted (achievement 3 done).
        Assert.Contains("planet 2 mission 10 (Normal)", log);
        Assert.Contains("planet 2 cleared: Carat +20", log);
        Assert.Matches(@"progress ClearPlanet \+1(.*\n)*.*-> Packet_CompleteAchievementAck", log.Replace("\r", ""));
        string result = GameSession.WaitFor(() => guest.Screen(30), @"\n {10}4BTN_CloseButton", 0, 60);
        Assert.Contains("Desc \"Gold +150\"", result);
        Assert.Equal(120, LobbyTests.Bar(result, "CaratMount"));

        // The planet is cleared: the mission select's reward button resets it to mission 1.
        guest.Session.Type("send " + Result + "Buttons/4BTN_CloseButton OnClick", "wait 300", "send FrontUIPanel/UIM_30caratShop/X_Button OnClick");
        LobbyTests.Lobby(guest);
        string select = LobbyTests.Click(guest, StartButton, 60);
        Assert.Matches(@"Stage_10 \[button\]\n\s+Event\n\s+Background sprite=UI_Planet_NormalClear", select);
        from = guest.Server.Output.Length;
        guest.Session.Type("send UI_Main/UIM_SelectMission/SelectMissionPanel/StageReward OnClick", "wait 20", "send MsgBtnOK OnClick");
        Assert.Contains("grade 0 continent 2 -> stage 0", guest.Server.WaitFor(@"-> Packet_ReSetPlayerStageInfoAck", from, 30));
        Assert.Matches(@"Stage_1 \[button\]\n\s+Event\n\s+Background sprite=UI_Planet_NormalMonster", guest.Screen(30));
    }

    [Fact]
    public void ATimeAttackRunIsScoredItsPointsKeptAndItsBuffTaken()
    {
        // A guest of its own at level 10 (OtherData EnterTimeAttackLevel), its hero at level 30.
        using LobbyGame guest = _game.Another();
        guest.Chat("@exp 28500");
        guest.Chat("@herolevel 30");
        LobbyTests.Click(guest, StartButton, 60);
        int from = guest.Server.Output.Length;
        guest.Session.Type("send UI_Main/UIM_SelectMission/TimeAttack OnClick", "wait 30",
            "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/Speed2_Button OnClick", "send " + EnterOK + " OnClick");
        // Map 8: 30 s and 5 s more a wave cleared; the run ends won, its score the time-attack points.
        string log = guest.Server.WaitFor(@"time-attack buff taken", from, 180);
        Assert.Contains("planet 8 mission 1 (TimeAttack)", log);
        Match run = Regex.Match(log, @"time attack: level (\d+), score (\d+), kills \d+ -> points (\d+), buff 3");
        Assert.True(run.Success, log);
        Assert.Equal(run.Groups[2].Value, run.Groups[3].Value);
        Assert.Contains("time-attack buff taken: 3 for ", log);
        // The result offers the buff (EventBuff 3); the battle's panel shows the server's score.
        string result = GameSession.WaitFor(() => guest.Screen(30), @"\n {10}4BTN_CloseButton", 0, 60);
        Assert.Contains("Desc \"Gold drop +20%\"", result);
        Assert.Matches(@"UIB_Battle_TimeAttack\n.*\n.*\n\s+Score ""(\[ffff00\])?" + run.Groups[2].Value, result);

        // The buff taken (AllGoldDrop 20) adds 20% to a battle's gold: mission 1's 100 pays 120, shown and paid.
        int gold = LobbyTests.Bar(result, "GoldMount");
        guest.Session.Type("send " + Result + "Buttons/4BTN_CloseButton OnClick", "wait 300");
        if (!guest.Screen(10).Contains("\n  UIM_SelectMission\n"))
            LobbyTests.Click(guest, StartButton, 60);
        from = guest.Server.Output.Length;
        guest.Session.Type("send " + Stage + "1 OnClick", "wait 30", "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/Speed2_Button OnClick", "send " + EnterOK + " OnClick");
        guest.Server.WaitFor(@"-> Packet_RewardAck", from, 180);
        result = GameSession.WaitFor(() => guest.Screen(30), @"\n {10}4BTN_CloseButton", 0, 60);
        Assert.Contains("Desc \"Gold +120\"", result);
        Assert.Equal(gold + 120, LobbyTests.Bar(result, "GoldMount"));
    }

    [Fact]
    public void AWantedBossComesOnAClearedPlanetAndIsFoughtForItsHero()
    {
        // A guest of its own: both planets cleared (@clear twice), its hero at level 30.
        using LobbyGame guest = _game.Another();
        guest.Chat("@herolevel 30");
        guest.Chat("@clear");
        guest.Chat("@clear");
        LobbyTests.Click(guest, StartButton, 60);
        int from = guest.Server.Output.Length;
        guest.Session.Type("send " + Stage + "1 OnClick", "wait 30", "send " + EnterOK + " OnClick");
        // Planet 2's WantedGroupKey 500: the goblin chief (2003, level 5) on the mission won.
        string log = guest.Server.WaitFor(@"-> Packet_RewardAck", from, 180);
        Assert.Matches(@"wanted boss 2003 on continent 2 \(grade 0\) mission 1, \d+ hp\n.*-> Packet_AddWantedAck", log.Replace("\r", ""));
        // The result shows it after the victory (Wanted_Show); then the mission select its button.
        GameSession.WaitFor(() => guest.Screen(30), @"\n {10}4BTN_CloseButton", 0, 60);
        guest.Session.Type("send " + Result + "Buttons/4BTN_CloseButton OnClick");
        Assert.Contains("WantedDesc \"Show Wanted Goblin Chief\"", guest.Screen(60));
        guest.Session.Type("send " + Result + "Buttons/4BTN_CloseButton OnClick", "wait 300");
        if (!guest.Screen(10).Contains("\n  UIM_SelectMission\n"))
            LobbyTests.Click(guest, StartButton, 60);
        from = guest.Server.Output.Length;
        guest.Session.Type("send UI_Main/UIM_SelectMission/SelectMissionPanel/WantedInfo OnClick", "wait 30", "send " + EnterOK + " OnClick");
        log = guest.Server.WaitFor(@"-> Packet_AddHeroAck", from, 180);
        Assert.Contains("planet 501 mission 2 (Wanted)", log);
        Assert.Matches(@"wanted boss of continent 2 beaten, hero 1003\n.*-> Packet_CompleteWantedAck", log.Replace("\r", ""));
        Assert.Contains("WantedDesc \"Success Wanted Goblin Chief\"", GameSession.WaitFor(() => guest.Screen(30), @"WantedDesc", 0, 60));
    }

    [Fact]
    public void TryAgainOnTheResultStartsTheSameMissionAgain()
    {
        int from = Enter(1);
        _game.Server.WaitFor(@"-> Packet_RewardAck", from, 180);
        ResultScreen();
        int again = _game.Server.Output.Length;
        _game.Session.Type("send " + Result + "Buttons/1BTN_TryAgain OnClick");
        string log = _game.Server.WaitFor(@"-> Packet_StartBattleAck", again, 60);
        Assert.Matches(@"(?s)<- Packet_FinishBattleReq.*-> Packet_FinishBattleAck.*<- Packet_StartBattleReq\n.*planet 1 mission 1 ", log.Replace("\r", ""));
        _game.Server.WaitFor(@"-> Packet_RewardAck", again, 180);
        Close();
    }

    [Fact]
    public void ALostBattleEndsInGameOverWithHalfTheExpAndNoClear()
    {
        // Mission 2 opens after mission 1; the start hero alone falls to its three monsters.
        int from = Enter(1);
        _game.Server.WaitFor(@"-> Packet_RewardAck", from, 180);
        Close();
        from = Enter(2);
        string log = _game.Server.WaitFor(@"-> Packet_RewardAck", from, 240);
        Assert.Contains("planet 1 mission 2 ", log);
        Assert.DoesNotContain("-> Packet_GetPlayerBattleRecordAck", log);
        Assert.Contains("fcUIB_Battle_Result", ResultScreen());
        Close();
        Assert.Contains("   finish: lost", _game.Server.Output.Substring(from));
        Assert.Contains("exp +1 ", _game.Server.Output.Substring(from));
    }

    [Fact]
    public void NotEnoughStaminaToStartIsRefusedWithTheStaminaMessage()
    {
        _game.Chat("@stamina 2");
        int from = Enter(1);
        string log = _game.Server.WaitFor(@"-> Packet_NotEnoughEnergyStaminaAck", from, 60);
        Assert.Contains("stamina 2 < 5", log);
        Assert.DoesNotContain("-> Packet_StartBattleAck", log);
        string screen = _game.Screen(30);
        Assert.Contains("Not Enough Stamina", screen);
        // OK leads to the shop's stamina (fcPaymentConfirm.ConfirmStamina); its close button leaves it.
        _game.Session.Type("send MsgBtnOK OnClick", "wait 30");
        Assert.Contains("UIM_Shop", _game.Screen(30));
        _game.Session.Type("send UI_Main/UIM_Shop/CloseButton OnClick", "wait 30");
        _game.Chat("@stamina 52");
    }

    [Fact]
    public void TheLastClearsOfAMissionAreListedFromEveryPlayersClears()
    {
        int from = Enter(1);
        _game.Server.WaitFor(@"-> Packet_RewardAck", from, 180);
        Close();
        from = _game.Server.Output.Length;
        _game.Session.Type("send " + Stage + "1 OnClick", "wait 30", "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/LastClearButton OnClick");
        string log = _game.Server.WaitFor(@"-> Packet_NormalClearHistoryAck", from, 60);
        Assert.Matches(@"grade 0 continent 1 mission 1: [1-3] clears", log);
        string screen = _game.Screen(30);
        Assert.Contains("Popup_LastClear", screen);
        Assert.Contains("\"Tutorial\"", screen);
        _game.Session.Type("send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnCancel OnClick");
    }

    [Fact]
    public void AnOpenEventDungeonIsEnteredFromItsListAndItsClearsAreCounted()
    {
        // The console line opens Planet 401 (MissionType Event, MaxClearCount 3) to every player; the
        // event dungeon takes players from OtherData SpecialDungeonLevel 5.
        _game.Level(5);
        _game.Server.Command("eventdungeon 401 30");
        _game.Session.WaitFor(@"_NET_RECV_ : type\(11506\)");
        if (!_game.Screen(60).Contains("\n  UIM_SelectMission\n"))
        {
            System.Threading.Thread.Sleep(1100); // fcUIM_Main takes one click a second (real time)
            _game.Session.Type("send " + StartButton + " OnClick");
        }
        _game.Session.Type("wait 60", "send UI_Main/UIM_SelectMission/EventDungeon OnClick");
        Assert.Matches(@"Event Dungeon""\n.*\n        RewardText ""x 50""\n[\s\S]*progress ""0/3""", _game.Screen(60));

        int from = _game.Server.Output.Length;
        _game.Session.Type("send DragEventDungeonList/DragUIPanel/00EVENTDUNGEONITEM OnClick", "wait 30", "send " + EnterOK + " OnClick");
        string log = _game.Server.WaitFor(@"-> Packet_NotifyCompleteEventDungeonAck", from, 180);
        Assert.Contains("planet 401 mission 1 (Event), 1 sectors, cost 6 stamina", log);
        Assert.Matches(@"event dungeon 401 \(season \d+\) cleared 1 times", log);
        Assert.Contains("Desc \"Carat +50\"", ResultScreen());
        // Back to the list, which counts the clear.
        Assert.Contains("progress \"1/3\"", Close());
        _game.Session.Type("send UI_Main/UIM_SelectMission/EventDungeonPanel/CloseButton OnClick");
    }

    [Fact]
    public void TheEventDungeonOpensAtTheDatasSpecialDungeonLevel()
    {
        // A new guest (level 1) is refused below OtherData SpecialDungeonLevel 5; at level 5 the event dungeons' panel opens.
        using LobbyGame guest = _game.Another();
        LobbyTests.Click(guest, StartButton, 60);
        guest.Session.Type("send UI_Main/UIM_SelectMission/EventDungeon OnClick");
        string below = guest.Screen(10);
        Assert.Contains("Text \"ENTER SPECIALDUNGEON LEVEL 5\"", below);
        Assert.DoesNotContain("\n    EventDungeonPanel\n", below);
        guest.Session.Type("send MsgBtnOK OnClick");
        guest.Chat("@exp 3000");
        guest.Session.Type("send UI_Main/UIM_SelectMission/EventDungeon OnClick");
        Assert.Contains("\n    EventDungeonPanel\n", guest.Screen(30));
    }

    [Fact]
    public void TheMissionSelectsHomeButtonAsksForNews()
    {
        if (!_game.Screen(60).Contains("\n  UIM_SelectMission\n"))
            _game.Session.Type("send " + StartButton + " OnClick");
        int from = _game.Server.Output.Length;
        _game.Session.Type("wait 60", "send UI_Main/UIM_SelectMission/SelectMissionPanel/HomeButton OnClick");
        string log = _game.Server.WaitFor(@"-> Packet_RefreshMessageAck", from, 60);
        Assert.Contains("<- Packet_RefreshMessageReq", log);
        Assert.Contains("UIM_Main", _game.Screen(60));
    }
}
