using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// A new guest played once through the tutorials (Host against both stand-ins): the prologue (its story
/// cut scene, the tutorial battle on the client, its result) back to the lobby, then the community
/// tutorial the server starts next, with the nickname input's refusals and the new name; then the same
/// guest logs in again and plays on by the tutorials' clicks through the second stage's tutorials (6, 8,
/// 9, 31). The tests read what each step showed.
/// </summary>
public sealed class TutorialFixture : IDisposable
{
    public readonly GameServerProcess Server = new GameServerProcess();
    public readonly PatchWebServer Web = new PatchWebServer();
    public readonly GameHost Game;
    public readonly string Battle, Lobby, Box1, Box2, NameInput, Empty, TooLong, Confirm, Renamed, Next, Summoned, Again;
    public readonly string FirstLog, AgainLog, ChainLog, Gift, Equip;
    public readonly string Prologue = "";

    public TutorialFixture()
    {
        Web.SetVer("server1", Server.VerLine());
        Game = new GameHost(Web);
        using (GameSession game = Game.Start())
        {
            game.Type("wait 200", "send StartSceneObject _ClickAccept", "wait 300",
                "send UI_Login_Root/UIL_Login/GuestLoginButton OnClick", "wait 30", "send MsgBtnOK OnClick");
            Server.WaitFor("-> Packet_ActiveMainSceneAck");
            // The prologue takes the game to the tutorial battle; its story cut scene waits for a touch.
            Battle = game.Screen(150);
            for (int i = 0; i < 20 && !Battle.Contains("LeftText"); i++)
                Battle = game.Screen(30);
            // The script's steps as a new user plays them, until the game is back in the lobby: touch on through
            // each cut scene (Prologue keeps its line and the heroes on the field), tap each skill button it
            // focuses, close the result.
            string screen = Battle;
            for (int i = 0; i < 600 && !screen.Contains("\nMainSceneObject\n"); i++, screen = game.Screen(15))
            {
                Match line = Regex.Match(screen, @"(Left|Right)Text ""[^""]*""");
                if (screen.Contains("TutorialControlPanel\n          Skill_Main"))
                {
                    Prologue += "Skill_Main\n";
                    game.Type("send TutorialControlPanel/Skill_Main OnPress");
                }
                else if (line.Success)
                {
                    Prologue += line.Value + string.Concat(Regex.Matches(screen, @"\n(Hero_\w+)").Select(m => " " + m.Groups[1].Value)) + "\n";
                    game.Type("send fcUIB_Battle_Scenario/Collision OnClick");
                }
                else if (screen.Contains("4BTN_CloseButton"))
                    game.Type("send fcUIB_Battle_Result/Buttons/4BTN_CloseButton OnClick");
            }
            Lobby = game.Screen(150);
            game.Type("send TutorialBtnOK OnClick");
            Box2 = game.Screen();
            Box1 = Lobby;
            game.Type("send TutorialBtnOK OnClick");
            NameInput = game.Screen();
            game.Type("send InputUI/BtnOK OnClick");
            Empty = game.Screen(10);
            game.Type("send MsgBtnOK OnClick", "wait 10", "input InputUI/Input ABCDEFGHIJKLM", "send InputUI/BtnOK OnClick");
            TooLong = game.Screen(10);
            game.Type("send MsgBtnOK OnClick", "wait 10", "input InputUI/Input Aurora", "send InputUI/BtnOK OnClick");
            Confirm = game.Screen(10);
            game.Type("send MsgBtnOK OnClick");
            Server.WaitFor("-> Packet_TutorialChangeNickNameAck");
            Renamed = game.Screen(60);
            game.Type("send TutorialBtnOK OnClick");
            Next = game.Screen(60);
            // The honor summon, with the honor the prologue paid.
            Summoned = SummonTutorialTests.Summon(game, Next);
        }
        FirstLog = Server.Output;
        using (GameSession game = Game.Start())
        {
            game.Type("wait 200", "send StartSceneObject _ClickAccept", "wait 300", "send UI_Login_Root/UIL_Login/ValreVoStart OnClick");
            // The next login counts the day's attendance: its calendar (event scene) comes first.
            Server.WaitFor("-> Packet_PlayerInfoFinishAck", FirstLog.Length);
            game.Type("wait 90", "send UI_Event/UIE_Event/UIE_Event_Attendance/CloseButton OnClick");
            Server.WaitFor("-> Packet_ActiveMainSceneAck", FirstLog.Length);
            LobbyGame.CloseEventPage(game);
            Again = game.Screen(300);
            AgainLog = Server.Output.Substring(FirstLog.Length);
            // On as a new user plays, by the tutorials' clicks alone: the carat and free summons, the deck
            // tutorial (5), the second stage (6) with the team it built, the stage bonus gift (8), whose item
            // notice comes after that battle, the equip tutorial (9) and the second deck tutorial (31).
            int from = Server.Output.Length;
            string screen = SummonTutorialTests.Summon(game, SummonTutorialTests.Summon(game, Again));
            TapUntil(game, screen, @"TutorialControlPanel\n +BattleStartMessage");
            game.Type("send TutorialControlPanel/BattleStartMessage/Panel/MsgBtnOK OnClick");
            GameSession.WaitFor(() => game.Screen(30), @"\n {10}4BTN_CloseButton", 0, 600);
            game.Type("send GlobalUI/FrontUIPanelPanel/FrontUIPanel/fcUIB_Battle_Result/Buttons/4BTN_CloseButton OnClick");
            if (Server.WaitFor(@"   finish: \w+", from).Contains("finish: won"))
            {
                Server.WaitFor("next tutorial 8", from, 60);
                TapUntil(game, game.Screen(150), @"\n +UIM_Mail\n");         // 8's box, the home and mail buttons
                // The gift tab, touched: 8 gives the input back until the gift rows show.
                game.Type("send UIM_Mail/GiftButton OnClick");
                TapUntil(game, game.Screen(), @"TutorialControlPanel\n +TakeItButton");
                game.Type("send TutorialControlPanel/TakeItButton OnClick");
                for (int i = 0; i < 10 && !(Gift = game.Screen()).Contains("\n      EffectNotifyMessage\n"); i++) { }
                game.Type("send EffectNotifyMessage/CloseButton OnClick");
                Equip = game.Screen(150);
                // The equip tutorial (9), then the second deck tutorial (31) on the hero screen.
                TapUntil(game, Equip, @"\n    MessageBox\n");
                game.Type("send MsgBtnOK OnClick");
                TapUntil(game, game.Screen(90), @"TutorialControlPanel\n +HeroMainCloseButton");
                game.Type("send TutorialControlPanel/HeroMainCloseButton OnClick");
                Server.WaitFor("tutorial 31 done", from);
            }
        }
        ChainLog = Server.Output.Substring(FirstLog.Length + AgainLog.Length);
    }

    /// <summary>Clicks what the tutorials ask for (SummonTutorialTests.Tap) until the screen matches; returns it.</summary>
    static string TapUntil(GameSession game, string screen, string pattern)
    {
        for (int i = 0; i < 40 && !Regex.IsMatch(screen, pattern); i++)
            screen = screen.Contains("\n      TutorialBtnOK") || screen.Contains("\n        TutorialControlPanel\n") ? SummonTutorialTests.Tap(game, screen, 120) : game.Screen();
        Assert.Matches(pattern, screen);
        return screen;
    }

    public void Dispose()
    {
        Game.Dispose();
        Web.Dispose();
        Server.Dispose();
    }
}

public class TutorialTests : IClassFixture<TutorialFixture>
{
    readonly TutorialFixture _f;

    public TutorialTests(TutorialFixture fixture)
    {
        _f = fixture;
    }

    [Fact]
    public void ThePrologueRunsItsStepsInOrderThenCompletesAndReturnsToTheLobby()
    {
        // The story cut scene of the tutorial battle (the data's Scenario rows of map 111, stage 1).
        Assert.Contains("TutorialBattleSceneObject", _f.Battle);
        Assert.Contains("LeftText \"The goblins are at the gate. Hold the line!\"", _f.Battle);
        // Every step's cut scene (stages 2-9) in turn, none skipped by the script's fallback clock: the first team
        // falls, the new team of four comes, the guided skill, the chief's skill fells a hero, the second guided
        // skill, the boss phase, the ending.
        Assert.Matches(@"chief!"".*\n.*Rico and Lyra are down!.* Hero_Rico Hero_Lyra\n.*Up, Rico.*"" Hero_Aurelia Hero_Garrick Hero_Rico Hero_Mina\n"
            + @"Skill_Main\n.*club.*\n.*Rico is hit!.*\nSkill_Main\n.*Behind my shield.*\n.*The chief is beaten.*\n.*new heroes", _f.Prologue);
        // The client completes tutorial 2 at the battle's end; the server starts the next one.
        Assert.Contains("<- Packet_CompleteTutorialReq", _f.FirstLog);
        Assert.Contains("   next tutorial 14", _f.FirstLog);
        Assert.True(_f.FirstLog.IndexOf("<- Packet_CompleteTutorialReq", StringComparison.Ordinal)
            < _f.FirstLog.IndexOf("   next tutorial 14", StringComparison.Ordinal), _f.FirstLog);
        Assert.Contains("MainSceneObject", _f.Lobby);
        Assert.DoesNotContain("TutorialBattleSceneObject", _f.Lobby);
    }

    [Fact]
    public void TheCommunityTutorialShowsItsBoxesAndRenamesTheCharacter()
    {
        Assert.Contains("Text_Left \"Tutorial, you can now chat with other players.\"", _f.Box1);
        Assert.Contains("Text_Left \"Tutorial: Community Open 2.\"", _f.Box2);
        Assert.Contains("Title \"Enter a nickname.\"", _f.NameInput);
        Assert.Contains("Text \"CONFIRM NICKNAME Aurora\"", _f.Confirm);
        Assert.Contains("   nickname Tutorial -> Aurora result 0", _f.FirstLog);
        Assert.Contains("Level \"Lv.1 Aurora\"", _f.Renamed);
        Assert.Contains("Text_Left \"Tutorial: Community Open 3.\"", _f.Renamed);
        // Then the next tutorial in the data's order: the honor summon.
        Assert.Contains("   next tutorial 3", _f.FirstLog);
        Assert.Contains("Text_Left \"Let's summon a new hero with honor.\"", _f.Next);
    }

    [Fact]
    public void TheProloguePaysItsRewardGroupAndTheHonorSummonTutorialSpendsItsHonor()
    {
        // Tutorial 2's RewardGroupKey1 (Reward group 202): the gold its result shows and 100 honor.
        Assert.Contains("   reward group 202: Gold 100", _f.FirstLog);
        Assert.Contains("   reward group 202: Honor 100", _f.FirstLog);
        Assert.Contains("GoldMount \"1,100\"", _f.Lobby);
        Assert.Contains("HonorMount \"100/100\"", _f.Lobby);
        // The honor summon's summon completes tutorial 3; the carat summon comes next.
        Assert.Contains("ShopItem 1 Honor Summon (Hero, 0 carats, 100 honor) -> result 0", _f.FirstLog);
        Assert.Contains("   tutorial 3 done", _f.FirstLog);
        Assert.Contains("Text_Left \"Carats summon stronger heroes.\"", _f.Summoned);
    }

    [Fact]
    public void TheDeckTutorialPutsTheSummonedHeroesBesideRicoAndThatTeamWinsTheSecondStage()
    {
        // Tutorial 5: the summoned heroes (3, 4, 33: 6, 7, 8) into slots 4, 3 and 1; Rico (1) stays in slot 2.
        Assert.Contains("deck 0 <- 8,1,7,6,0 -> result 0", _f.ChainLog);
        Assert.Matches(@"tutorial 5 done[\s\S]*planet 1 mission 2 \(Normal\)[\s\S]*finish: won[\s\S]*tutorial 6 done", _f.ChainLog);
        Assert.Contains("deck 0 <- 8,1,7,6,9 -> result 0", _f.ChainLog);
    }

    [Fact]
    public void TheSecondStagesTutorialsComeAsTheirBoxesNumberThem()
    {
        // After 6 (box SecondStage_1): the stage bonus gift (8, _2), the equip tutorial (9, _3), the second deck tutorial (31, _4).
        string after = _f.ChainLog.Substring(_f.ChainLog.IndexOf("tutorial 6 done", StringComparison.Ordinal));
        Assert.Equal(new[] { "8", "9", "31" }, Regex.Matches(after, @"next tutorial (\d+)").Select(m => m.Groups[1].Value).Take(3));
    }

    [Fact]
    public void ANoticeClosedBeforeTheSecondStageShowsAgainAfterItAndTutorial9Follows()
    {
        // The summons' notices were closed before the battle; the gift's item notice still shows after it.
        Assert.Contains("   tutorial 8 done", _f.ChainLog);
        Assert.Matches(@"\n      EffectNotifyMessage\n[\s\S]*Desc ""[^""\n]*Bronze Sword""", _f.Gift);
        Assert.Contains("Text_Left \"Tutorial: SecondStage 3.\"", _f.Equip);
    }

    [Fact]
    public void TheNicknameInputRefusesAnEmptyOrTooLongNameWithoutAsking()
    {
        Assert.Contains("Text \"Enter a nickname.\"", _f.Empty);
        Assert.Contains("Text \"INPUT NICKNAME LIMIT OVER 12\"", _f.TooLong);
        // Only the valid name reached the server.
        Assert.Single(Regex.Matches(_f.FirstLog, "<- Packet_TutorialChangeNickNameReq"));
    }

    [Fact]
    public void TheSameGuestAgainDoesNotReplayFinishedTutorials()
    {
        Assert.Contains("-> Packet_GetTutorialInfoAck", _f.AgainLog);
        Assert.Contains("   next tutorial 4", _f.AgainLog);
        Assert.DoesNotContain("next tutorial 14", _f.AgainLog);
        Assert.DoesNotContain("next tutorial 3", _f.AgainLog);
        Assert.Contains("MainSceneObject", _f.Again);
        Assert.Contains("Level \"Lv.1 Aurora\"", _f.Again);
        Assert.DoesNotContain("TutorialBattle", _f.Again);
        Assert.Contains("Text_Left \"Carats summon stronger heroes.\"", _f.Again);
    }
}

/// <summary>The chat admin command @tutorialclearall (LobbyGame types it at the login) skips every tutorial.</summary>
public class TutorialSkipTests : IClassFixture<LobbyGame>
{
    readonly LobbyGame _game;

    public TutorialSkipTests(LobbyGame game)
    {
        _game = game;
    }

    [Fact]
    public void TutorialClearAllSkipsThePrologueAndTheLobbyTutorials()
    {
        string screen = _game.Session.Screen(300);
        Assert.Contains("MainSceneObject", screen);
        Assert.DoesNotContain("TutorialBattle", screen);
        Assert.DoesNotContain("Text_Left \"", screen);
        Assert.DoesNotContain("next tutorial", _game.Server.Output);
    }
}

/// <summary>
/// The lobby tutorials after the nickname, on a guest kept in the lobby (LobbyGame) that takes them back
/// with @tutorialremove (the server then starts the first one again) and the honor the prologue would pay
/// with @honor: the honor, carat and free summons, each done by its summon, then the deck tutorial.
/// </summary>
public class SummonTutorialTests : IClassFixture<LobbyGame>
{
    readonly LobbyGame _game;

    public SummonTutorialTests(LobbyGame game)
    {
        _game = game;
    }

    /// <summary>Clicks what the tutorial asks for: its box's OK, else the control it shows in TutorialControlPanel; returns the screen after.</summary>
    public static string Tap(GameSession game, string screen, int frames = 90)
    {
        Match focus = Regex.Match(screen, @"\n        TutorialControlPanel\n +([^ \n]+)");
        Assert.True(screen.Contains("\n      TutorialBtnOK") || focus.Success, screen);
        game.Type("send " + (screen.Contains("\n      TutorialBtnOK") ? "TutorialBtnOK" : "TutorialControlPanel/" + focus.Groups[1].Value) + " OnClick");
        return game.Screen(frames);
    }

    /// <summary>The summon tutorial's box, the shop's summon it shows (the shop button first when asked), the summon's confirm box and its result.</summary>
    public static string Summon(GameSession game, string screen)
    {
        screen = Tap(game, screen);                          // the box's OK: the shop button, or the summon in the shop
        if (screen.Contains("TutorialControlPanel\n          MainBtnShop"))
            screen = Tap(game, screen, 120);
        Tap(game, screen, 30);                               // the summon: its confirm box
        game.Type("send MsgBtnOK OnClick", "wait 60", "send EffectNotifyMessage/CloseButton OnClick");
        return game.Screen(90);
    }

    [Fact]
    public void EachSummonTutorialIsDoneByItsSummonAndTheDeckTutorialPutsTheirHeroesInTheTeam()
    {
        LobbyGame game = _game;
        game.Chat("@honor 100");
        foreach (int tutorial in new[] { 5, 33, 4 })
            game.Chat("@tutorialremove " + tutorial);
        int from = game.Server.Output.Length;
        game.Chat("@tutorialremove 3", "next tutorial 3");
        string screen = game.Screen(60);
        Assert.Contains("Text_Left \"Let's summon a new hero with honor.\"", screen);

        // The honor summon gives the tutorial's reward hero (Reward group 305: Brann) and completes it.
        screen = Summon(game.Session, screen);
        string log = game.Server.Output.Substring(from);
        Assert.Contains("ShopItem 1 Honor Summon (Hero, 0 carats, 100 honor) -> result 0", log);
        Assert.True(log.IndexOf("-> Packet_AddHeroAck", StringComparison.Ordinal) < log.IndexOf("tutorial 3 done", StringComparison.Ordinal)
            && log.IndexOf("tutorial 3 done", StringComparison.Ordinal) < log.IndexOf("next tutorial 4", StringComparison.Ordinal), log);
        Assert.Contains("Text_Left \"Carats summon stronger heroes.\"", screen);
        screen = Summon(game.Session, screen);
        Assert.Contains("ShopItem 2 Carat Summon (Hero, 30 carats, 0 honor) -> result 0", game.Server.Output.Substring(from));
        Assert.Contains("Text_Left \"Your first summon is free!\"", screen);
        screen = Summon(game.Session, screen);
        // The novice summon's day's free buy: no carats.
        Assert.Contains("ShopItem 7 Novice Summon (NoviceRandomHero, 0 carats, 0 honor) -> result 0, carats 70", game.Server.Output.Substring(from));
        Assert.Contains("tutorial 33 done", game.Server.Output.Substring(from));

        // The deck tutorial: out of the shop, to the hero screen, each summoned hero into the team.
        Assert.Contains("Text_Left \"Put your new hero in the team.\"", screen);
        for (int i = 0; i < 12 && (screen.Contains("\n      TutorialBtnOK") || screen.Contains("\n        TutorialControlPanel\n")); i++)
            screen = Tap(game.Session, screen, 120);
        log = game.Server.WaitFor("tutorial 5 done", from);
        Assert.Matches(@"deck 0 <- [0-9,]+ -> result 0", log);
        Assert.Contains("<- Packet_CompleteTutorialReq", log);
        Assert.Contains("tutorial 5 done", log);
    }

    /// <summary>
    /// Level 2 starts the level-up tutorial (10); once it is done the server gives tutorial 11's hero
    /// (Reward group 311) and starts the combine tutorial (12), which trains Harold (Character 239) with
    /// it: its reinforcement, free and sure, completes it. Then a wanted boss brings the first wanted boss
    /// tutorial (26), the last the server starts, done by its box's OK.
    /// </summary>
    [Fact]
    public void TheCombineTutorialTrainsHaroldWithTheHeroTutorial11GivesAndAWantedBossBringsTutorial26()
    {
        LobbyGame game = _game;
        game.Chat("@hero 239");
        foreach (int tutorial in new[] { 10, 11, 12 })
            game.Chat("@tutorialremove " + tutorial);
        int from = game.Server.Output.Length;
        game.Chat("@level", "next tutorial 10");
        string screen = game.Screen(60);
        Assert.Contains("Text_Left \"Tutorial: LevelUp2.\"", screen);
        // Each box's OK, focused control or message box (the upgrade's confirm, the review offer) in turn,
        // until the tutorial is done and its last box closed.
        for (int i = 0; i < 30 && (!game.Server.Output.Substring(from).Contains("tutorial 12 done")
            || screen.Contains("\n    MessageBox\n") || screen.Contains("\n      TutorialBtnOK")); i++)
        {
            if (screen.Contains("\n    MessageBox\n"))
            {
                // The review offer declined: its carats would change the summon test's count.
                game.Session.Type(screen.Contains("Text \"Review Message\"") ? "send MsgBtnCancel OnClick" : "send MsgBtnOK OnClick");
                screen = game.Screen(90);
            }
            else if (screen.Contains("\n      TutorialBtnOK") || screen.Contains("\n        TutorialControlPanel\n"))
                screen = Tap(game.Session, screen, 120);
            else
                screen = game.Screen(30);
        }
        string log = game.Server.WaitFor("tutorial 12 done", from);
        Assert.Matches(@"reward group 311: Hero 1005[\s\S]*tutorial 11 done[\s\S]*next tutorial 12[\s\S]*reinforce \d+ with \d+: success", log);
        game.Session.Type("send " + HeroTests.HeroScreen + "/HeroMainCloseButton OnClick", "wait 60");

        // The first wanted boss tutorial (26) once a wanted boss has come (as in BattleTests' wanted boss), at
        // that battle's close; no planet-clear notice (the planets cleared by @clear are first clears) holds it.
        foreach (string line in new[] { "@tutorialremove 26", "@herolevel 30", "@clear", "@clear" })
            game.Chat(line);
        LobbyTests.Click(game, "UI_Main/UIM_Main/MainBtnStart", 60);
        from = game.Server.Output.Length;
        game.Session.Type("send UI_Main/UIM_SelectMission/SelectMissionPanel/Stage_1 OnClick", "wait 30",
            "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK OnClick");
        game.Server.WaitFor(@"-> Packet_AddWantedAck", from, 180);
        const string close = "send GlobalUI/FrontUIPanelPanel/FrontUIPanel/fcUIB_Battle_Result/Buttons/4BTN_CloseButton OnClick";
        GameSession.WaitFor(() => game.Screen(30), @"\n {10}4BTN_CloseButton", 0, 60);
        game.Session.Type(close, "wait 60", close);      // the result, then its wanted boss
        screen = GameSession.WaitFor(() => game.Screen(30), "Text_Left \"Tutorial: FirstWantedMonster.\"", 0, 60);
        Tap(game.Session, screen);
        Assert.Contains("next tutorial 26", game.Server.WaitFor("tutorial 26 done", from));
    }
}
