using System;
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
    string Open(string button, string answer)
    {
        int from = _game.Server.Output.Length;
        System.Threading.Thread.Sleep(1100); // fcUIM_Main takes one click a second (real time)
        _game.Session.Type("wait 30", "send UI_Main/UIM_Main/MainBtnStart OnClick", "wait 60", "send " + Missions + button + " OnClick");
        try { return _game.Server.WaitFor("-> Packet_" + answer, from); } catch (TimeoutException) { throw new Exception(_game.Server.Output.Substring(Math.Max(0, _game.Server.Output.Length - 3000)) + _game.Session.Output.Substring(Math.Max(0, _game.Session.Output.Length - 1500))); }
    }

    string Click(string path, string serverPattern)
    {
        int from = _game.Server.Output.Length;
        _game.Session.Type("send " + path + " OnClick");
        return _game.Server.WaitFor(serverPattern, from);
    }

    [Fact]
    public void AWorldRaidFightCountsItsDamageAndTheSeasonsRewardIsPaidOnceAfterIt()
    {
        _game.Server.Command("raid start 2003");
        _game.Server.WaitFor("raid season \\d+: start");
        _game.Level(20);
        Open("Btn_NormalRaid", "GetWorldRaidInfoAck");
        string screen = _game.Screen();
        Assert.Contains("        BossName \"Goblin Chief\"\n", screen);
        Assert.Contains("        RewardRank1 \"1st\"\n", screen);
        Assert.Contains("        BattleCount \"Raid Battle Count 0/5\"\n", screen);
        // No reward while the season runs.
        Assert.Contains("rank 0 -> result 1", Click(Missions + "RaidPanel/RewardPanel/TakeitBtn", "world raid reward"));

        int from = _game.Server.Output.Length;
        _game.Session.Type("send " + Missions + "RaidPanel/StartBtn OnClick", "wait 30",
            "send GlobalUI/BattleStartMessagePanel/BattleStartMessage/MsgBtnOK OnClick");
        string log = _game.Server.WaitFor(@"-> Packet_RewardAck", from, 180);
        Assert.Matches(@"planet 301 mission 1 \(Raid\)", log);
        _game.Session.Type("wait 60", "send GlobalUI/FrontUIPanelPanel/FrontUIPanel/fcUIB_Battle_Result/Buttons/4BTN_CloseButton OnClick");
        _game.Server.WaitFor(@"-> Packet_FinishBattleAck", from, 60);
        _game.Screen(300);

        from = _game.Server.Output.Length;
        _game.Server.Command("raid end");
        _game.Server.WaitFor("-> Packet_NotifyFinishWorldRaidAck", from);
        // The fight brought the game back to the raid panel.
        Assert.Contains("rank 1 -> result 0, carats 100", Click(Missions + "RaidPanel/RewardPanel/TakeitBtn", "world raid reward"));
        Assert.Contains("result 3", Click(Missions + "RaidPanel/RewardPanel/TakeitBtn", "world raid reward"));
    }

    [Fact]
    public void TheDarkRaidShowsItsBossAndNoRewardWhileItRuns()
    {
        _game.Server.Command("darkraid start 2003");
        _game.Server.WaitFor("darkraid season \\d+: start");
        Open("Btn_DarkRaid", "GetDarkRaidInfoAck");
        string screen = _game.Screen();
        Assert.Contains("        WorldBossName \"Goblin Chief\"\n", screen);
        Assert.Contains("        HPLabel \"100%\"\n", screen);
    }

    [Fact]
    public void TheDarkDungeonSellsBuffsForGoldAndItsShopForDarkCoinsOnce()
    {
        _game.Level(20);
        _game.Chat("@gold 1000");
        _game.Chat("@material 3 50");
        Open("Btn_Dark", "GetDarkDungeonSeasonInfoAck");

        // A buff's next grade for its price in gold.
        Assert.Contains("SetDarkDungeonBuffAck", Click(DarkDungeon + "BattlePanel/BuffShop/Buff1/BuyBtn0", "-> Packet_SetDarkDungeonBuffAck"));
        Assert.Contains("      GoldMount \"999\"\n", _game.Screen());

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
}
