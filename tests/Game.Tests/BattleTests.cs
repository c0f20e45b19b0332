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
    public void TheBattleScreensSpeedAndAutoButtonsAreAnsweredByTheServer()
    {
        int from = Enter(1);
        _game.Server.WaitFor(@"-> Packet_SetBattleTeamAck", from, 120);
        _game.Session.Type("send UI_Battle/UIB_Battle/Speed2_Button OnClick", "wait 30", "send UI_Battle/UIB_Battle/AutoSkill_Button OnClick");
        string log = _game.Server.WaitFor(@"   auto battle (on|off)", from, 30);
        Assert.Matches(@"<- Packet_BattleTimeScaleReq\n.*   speed Speed\d\n.*-> Packet_BattleTimeScaleAck", log.Replace("\r", ""));
        _game.Server.WaitFor(@"-> Packet_RewardAck", from, 180);
        Close();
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
        // The console line opens Planet 401 (MissionType Event, MaxClearCount 3) to every player.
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
