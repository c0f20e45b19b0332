using System;
using System.Text.RegularExpressions;
using Xunit;

// Achievements, the hero collection and the daily/weekly quest from the lobby's buttons (LobbyGame: a
// new guest kept in the lobby, with the data's five start heroes).
public class QuestTests : IClassFixture<LobbyGame>
{
    private const string Collection = "UI_Main/UIM_Collection/";

    private readonly LobbyGame _game;

    public QuestTests(LobbyGame game)
    {
        _game = game;
    }

    /// <summary>Back in the lobby (closes the collection screen when a test left it open).</summary>
    private string Lobby()
    {
        _game.Session.Type("send " + Collection + "CloseButton OnClick", "send UI_Main/UIM_Main/DailyQuest/CloseButton OnClick", "wait 10");
        return LobbyTests.Lobby(_game);
    }

    [Fact]
    public void AnAchievementDoneIsListedWithItsProgressAndPaysItsRewardOnce()
    {
        string lobby = Lobby();
        int gold = LobbyTests.Bar(lobby, "GoldMount"), carats = LobbyTests.Bar(lobby, "CaratMount");
        // Quest rows against what the account has: five heroes reach NewHero level 1 (3), not level 2 (6).
        string list = LobbyTests.Click(_game, "UI_Main/UIM_Main/MainBtnAchievement", 60);
        Assert.Matches(@"00ACHIEVEMENTDRAGITEM\n.*\n.*\n.*\n.*RewardValue ""200""\n\s+Title ""LV.1 Quest Name New Hero 3""\n\s+progress ""3 / 3""\n.*\n\s+RecieveBtn", list);
        Assert.Matches(@"Title ""LV.2 Quest Name New Hero 6""\n\s+progress ""5 / 6""", list);

        int from = _game.Server.Output.Length;
        string paid = LobbyTests.Click(_game, "DragHeroCollection/DragUIPanel/00ACHIEVEMENTDRAGITEM/RecieveBtn");
        Assert.Contains("achievement 4 reward: paid", _game.Server.WaitFor("achievement 4 reward", from));
        // Quest 4: 200 gold, 10 honor, 5 carats.
        Assert.Contains("Text \"Carat Obtain 5\"", paid);
        Assert.Equal(gold + 200, LobbyTests.Bar(paid, "GoldMount"));
        Assert.Equal(carats + 5, LobbyTests.Bar(paid, "CaratMount"));

        // Taken: the list (all achievements) shows it done, its progress label off, with no button to take it again.
        _game.Session.Type("send MsgBtnOK OnClick", "send " + Collection + "Achievement/AchievementAllShow OnClick");
        string all = _game.Screen();
        Assert.Matches(@"Title ""LV.1 Quest Name New Hero 3""\n\s+progress ""3 / 3""\n\s+ProgressLabel\n\s+ProgressBar", all);
    }

    [Fact]
    public void ACollectionHeroIsBoughtForItsPriceAndCompletesAnAchievement()
    {
        Lobby();
        _game.Chat("@cash 100");
        LobbyTests.Click(_game, "UI_Main/UIM_Main/MainBtnHeroCollection", 30);
        _game.Session.Type("send " + Collection + "HeroCollection/BtnStage OnClick", "wait 10",
            "send DragHeroCollection/DragUIPanel/00HEROCOLLECTIONINFO OnClick", "wait 30",
            "send DragHeroCollection/DragUIPanel/00HEROCOLLECTIONINFO/HeroList/HeroItem OnClick", "wait 30",
            "send FrontUIPanel/HeroPreview/HeroBuyBtn OnClick");
        // Rico (Rare): OtherType CollectionBuyHero for grade Rare, 100 carats.
        Assert.Matches(@"Text "".*100.*""", _game.Screen(10));
        int from = _game.Server.Output.Length;
        _game.Session.Type("send MsgBtnOK OnClick");
        string log = _game.Server.WaitFor(@"-> Packet_CompleteAchievementAck", from);
        Assert.Contains("buy collection hero 1001 -> result 0", log);
        Assert.Contains("-> Packet_AddHeroAck", log);
        Assert.Equal(0, LobbyTests.Bar(_game.Screen(), "CaratMount"));

        // Not enough carats now: the screen's own check (its message), no request.
        from = _game.Server.Output.Length;
        _game.Session.Type("send MsgBtnOK OnClick", "send DragHeroCollection/DragUIPanel/00HEROCOLLECTIONINFO/HeroList/HeroItem OnClick", "wait 30",
            "send FrontUIPanel/HeroPreview/HeroBuyBtn OnClick");
        Assert.Matches(@"(?i)Text ""[^""]*not ?enough ?carat", _game.Screen(10));
        Assert.DoesNotContain("BuyCollectionHeroReq", _game.Server.Output.Substring(from));
        _game.Session.Type("send MsgBtnOK OnClick", "send FrontUIPanel/HeroPreview/PreviewCloseButton OnClick");
    }

    [Fact]
    public void TheDailyQuestPanelShowsTheDaysQuestAndTheWeeksProgress()
    {
        Lobby();
        string panel = LobbyTests.Click(_game, "UI_Main/UIM_Main/MainBtnDailyQuest", 30);
        Assert.Contains("<- Packet_GetWeeklyReq", _game.Server.Output);
        // The weekly reward (OtherData WeeklyQuestReward 50 carats) after seven days' quests; none done yet.
        Assert.Matches(@"Title ""Weekly Quest Title2""\n\s+RewardValue ""50""\n\s+ProgressBar\n\s+progress ""0/7""", panel);
        // The day's DailyQuest row (Day 1 Monday .. 7 Sunday, UTC) with its quest's achievement icon
        // and nothing done of it.
        int day = DateTime.UtcNow.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)DateTime.UtcNow.DayOfWeek;
        int[] maxCount = { 20, 3, 2, 5, 1, 2, 1 };
        string[] icon = { "KillMonster", "KillBoss", "WinPVP", "HelpFriend", "NewHero", "ClearDungeon", "MasterHero" };
        Assert.Matches(@"02DAILYQUESTITEM\n(.*\n){2}\s+Icon sprite=UI_Achieve_" + icon[day - 1] + @"\n.*\n\s+Title ""Daily Quest Name [\w ]+""\n.*\n\s+ProgressBar\n\s+progress ""0/" + maxCount[day - 1] + @"""", panel);
    }

    [Fact]
    public void AWonBattleCountsTheMonstersItFoughtTowardsTheAchievements()
    {
        // A guest of its own (the day's quest of the others stays untouched): mission 1, two monsters.
        using LobbyGame guest = _game.Another();
        LobbyTests.Click(guest, "UI_Main/UIM_Main/MainBtnStart", 60);
        int from = guest.Server.Output.Length;
        guest.Session.Type("send UI_Main/UIM_SelectMission/SelectMissionPanel/Stage_1 OnClick", "wait 30",
            "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK OnClick");
        Assert.Contains("progress KillMonster +2 -> 2", guest.Server.WaitFor(@"progress KillMonster", from, 180));
        GameSession.WaitFor(() => guest.Screen(30), @"\n {10}4BTN_CloseButton", 0, 60);
        guest.Session.Type("send GlobalUI/FrontUIPanelPanel/FrontUIPanel/fcUIB_Battle_Result/Buttons/4BTN_CloseButton OnClick", "wait 300",
            "send UI_Main/UIM_SelectMission/SelectMissionPanel/HomeButton OnClick");
        LobbyTests.Lobby(guest);
        // Quest 1 (KillMonster, MaxCount 10) shows the count.
        string list = LobbyTests.Click(guest, "UI_Main/UIM_Main/MainBtnAchievement", 60);
        Assert.Matches(@"Title ""LV.1 Quest Name Kill Monster 10""\n\s+progress ""2 / 10""", list);
    }
}

// A hero mastered counts in the collection the client is sent at login: a guest of its own that logs in again.
public class QuestLoginAgainTests : IClassFixture<LobbyGame>
{
    private const string Collection = "UI_Main/UIM_Collection/";

    private readonly LobbyGame _game;

    public QuestLoginAgainTests(LobbyGame game)
    {
        _game = game;
    }

    [Fact]
    public void ACompletedCollectionGroupPaysItsRewardOnceAndAnIncompleteOneDoesNot()
    {
        LobbyTests.Lobby(_game);
        // The deck's hero (Rico, 1001) to the highest level: mastered, the "Valley Leader" group (1001 only) complete.
        _game.Chat("@herolevel 30");
        using GameSession again = _game.StartAgain();
        int gold = LobbyTests.Bar(GameSession.WaitFor(() => again.Screen(10), @"^    MainBtnOption\n", 0, 60), "GoldMount");

        System.Threading.Thread.Sleep(1100);
        again.Type("send UI_Main/UIM_Main/MainBtnHeroCollection OnClick", "wait 30", "send " + Collection + "HeroCollection/BtnClass OnClick", "wait 30");
        // The first group, "Valley Friends" (1001-1003): not all mastered.
        int from = _game.Server.Output.Length;
        again.Type("send DragGroupHeroList/DragUIPanel/00GROUPHEROITEM OnClick", "wait 10",
            "send " + Collection + "HeroCollection/HeroCollection_ClassTab/RewardBtn OnClick");
        Assert.Contains("Text \"MASTER HERO DESC2\"", again.Screen(10));
        Assert.DoesNotContain("HeroCollectionRewardReq", _game.Server.Output.Substring(from));

        again.Type("send MsgBtnOK OnClick", "send DragGroupHeroList/DragUIPanel/02GROUPHEROITEM OnClick", "wait 10");
        Assert.Contains("        Title \"Valley Leader\"\n", again.Screen(10));
        again.Type("send " + Collection + "HeroCollection/HeroCollection_ClassTab/RewardBtn OnClick");
        Assert.Contains("collection 1901 reward -> result 0", _game.Server.WaitFor(@"collection \d+ reward", from));
        string paid = again.Screen(20);
        Assert.Contains("Text \"Gift Receive\"", paid);
        Assert.Equal(gold + 3000, LobbyTests.Bar(paid, "GoldMount"));
        // Paid: the group shows complete.
        Assert.Matches(@"RewardMoney ""3000""\n\s+CompleteIcon\n", paid);
    }
}
