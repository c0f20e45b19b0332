using System;
using Xunit;

// The expedition from the mission select's Expedition button (LobbyGame: a new guest kept in the
// lobby): the hero screen's expedition part, its slots from the server (slot 1 open at level 5, its
// map drawn from the data's Expedition sheet), a party of five heroes not in a deck, the start, the
// quick return for carats and the reward.
public class ExpeditionTests : IClassFixture<LobbyGame>
{
    const string Expedition = "UI_Main/UIHH_Hero_New/HeroExpedition/";
    private readonly LobbyGame _game;

    public ExpeditionTests(LobbyGame game)
    {
        _game = game;
    }

    string Click(string path, string serverPattern, params string[] before)
    {
        int from = _game.Server.Output.Length;
        _game.Session.Type(before);
        _game.Session.Type("send " + path + " OnClick");
        return _game.Server.WaitFor(serverPattern, from);
    }

    static string Hero(int i)
    {
        return "send DragHeroList/DragUIPanel/0" + i + "HEROLIST_ITEM_NEW OnClick";
    }

    [Fact]
    public void AnExpeditionOfFiveHeroesIsStartedReturnedForCaratsAndRewarded()
    {
        _game.Level(5);
        _game.Chat("@hero 1006"); // a fifth hero outside the deck (the start hero Rico is in it)
        System.Threading.Thread.Sleep(1100); // fcUIM_Main takes one click a second (real time)
        string log = Click("UI_Main/UIM_SelectMission/Expedition", @"expedition slot 0 reset: map \d+ \(free\)",
            "send UI_Main/UIM_Main/UIM_30caratShop/X_Button OnClick", "send UI_Main/UIM_Main/UIM_PackageShop/X_Button OnClick", "wait 30",
            "send UI_Main/UIM_Main/MainBtnStart OnClick", "wait 60");
        Assert.Contains("expedition slots: EST_ABLE, EST_UNABLE, EST_UNABLE, EST_UNABLE, EST_UNABLE, EST_UNABLE", log);
        string screen = _game.Screen(60);
        Assert.Matches(@"        Desc ""Expedition Map Name Valley (Patrol|Hunt)""\n", screen);

        // Two heroes are too few: the game keeps Start off.
        _game.Session.Type(Hero(0), "wait 10", Hero(2), "wait 10");
        Assert.Contains("      BTN1 [button] [disabled]\n", _game.Screen());

        // Five (the list's second card is the deck's Rico): started, for the map's Time in minutes.
        _game.Session.Type(Hero(3), "wait 10", Hero(4), "wait 10", Hero(5), "wait 10",
            "send " + Expedition + "BTN1 OnClick", "wait 20");
        log = Click("GlobalUI/MessageBoxPanel/MessageBox/MsgBtnOK", @"expedition slot 0 start -> result .*");
        Assert.Matches(@"start -> result 0, map \d+ for (60|120) minutes", log);

        // Back at once for carats (1 + the minutes left x ExpeditionReturnCostCaratPerMin), then the reward.
        log = Click("GlobalUI/MessageBoxPanel/MessageBox/MsgBtnOK", @"expedition slot 0 complete: .*", "wait 30", "send " + Expedition + "BTN3 OnClick", "wait 20");
        Assert.Matches(@"complete: returned for (30|60) carats", log);
        log = Click("GlobalUI/MessageBoxPanel/MessageBox/MsgBtnOK", @"expedition slot 0 reward: .*", "wait 30", "send " + Expedition + "BTN3 OnClick", "wait 20");
        Assert.Matches(@"reward: Gold 100", log);
        Assert.Contains("      Text \"Expedition Get Reward Message\"\n", _game.Screen());
    }
}
