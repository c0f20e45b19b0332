using System;
using System.Text.RegularExpressions;
using Xunit;

// The hero jobs from the lobby's hero button (LobbyGame: a new guest kept in the lobby): the screen
// fcUIM_Hero_New and its buttons send the requests, the game server stand-in answers them from the
// player's heroes and the data, and the screen shows the result (the hero list and deck are read
// again when the screen opens).
public class HeroTests : IClassFixture<LobbyGame>
{
    public const string HeroScreen = "UI_Main/UIHH_Hero_New";
    private readonly LobbyGame _game;

    public HeroTests(LobbyGame game)
    {
        _game = game;
    }

    /// <summary>Opens the hero screen afresh (closing it first when open) and returns its screen.</summary>
    public static string OpenHeroScreen(LobbyGame game)
    {
        game.Session.Type("send " + HeroScreen + "/HeroMainCloseButton OnClick", "wait 30",
            "send UI_Main/UIM_Main/MainBtnHero OnClick");
        return game.Screen(60);
    }

    /// <summary>
    /// The hero list's card (DragHeroListNew/DragUIPanel/NNHEROLISTITEM) showing this hero's name, the
    /// n-th of them; only cards of heroes outside the deck when <paramref name="outOfDeck"/>.
    /// </summary>
    public static string Card(string screen, string name, int nth = 0, bool outOfDeck = false)
    {
        var cards = new System.Collections.Generic.List<string>();
        foreach (Match card in Regex.Matches(screen, @"^      (\d\dHEROLISTITEM)\n((?:        .*\n)*)", RegexOptions.Multiline))
        {
            string lines = card.Groups[2].Value;
            if (Regex.IsMatch(lines, @"^        Name "" Lv\.\d+ " + name + @"""", RegexOptions.Multiline)
                && !(outOfDeck && lines.Contains("StateText \"Hero State In Party\"")))
                cards.Add(card.Groups[1].Value);
        }
        Assert.True(cards.Count > nth, "no card of " + name + " in:\n" + screen);
        return "DragHeroListNew/DragUIPanel/" + cards[nth];
    }

    /// <summary>Clicks a button and returns the server's output from the click on, once it matches.</summary>
    private string Click(string serverPattern, params string[] lines)
    {
        int from = _game.Server.Output.Length;
        _game.Session.Type(lines);
        return _game.Server.WaitFor(serverPattern, from);
    }

    [Fact]
    public void AHeroPutInTheDeckIsShownInItsSlot()
    {
        string screen = OpenHeroScreen(_game);
        string log = Click(@"   deck \d+ <- .* -> result \d+", "send " + Card(screen, "Lyra") + " OnClick", "wait 10",
            "send " + HeroScreen + "/Btn_Party OnClick", "wait 10", "send " + HeroScreen + "/DeckPanel/DeckInfo5 OnClick");

        Assert.Matches(@"deck 0 <- \d+,\d+,\d+,\d+,[1-9]\d* -> result 0", log);
        Assert.Contains("-> Packet_GetHeroDeckAck", log);
        screen = OpenHeroScreen(_game);
        Assert.Matches(@"      DeckInfo5\n        Icon\n        Level ""Lv\.1""", screen);
        Assert.Matches(@"Name "" Lv\.1 Lyra""\n(?:        .*\n)*?        StateText ""Hero State In Party""", screen);
    }

    [Fact]
    public void TwoOfTheSameHeroInTheDeckAreRefused()
    {
        _game.Chat("@hero 1004");
        string screen = OpenHeroScreen(_game);
        Click(@"   deck \d+ <- .* -> result \d+", "send " + Card(screen, "Kael", 0, true) + " OnClick", "wait 10",
            "send " + HeroScreen + "/Btn_Party OnClick", "wait 10", "send " + HeroScreen + "/DeckPanel/DeckInfo1 OnClick");
        screen = OpenHeroScreen(_game);
        string log = Click(@"   deck \d+ <- .* -> result \d+", "send " + Card(screen, "Kael", 0, true) + " OnClick", "wait 10",
            "send " + HeroScreen + "/Btn_Party OnClick", "wait 10", "send " + HeroScreen + "/DeckPanel/DeckInfo4 OnClick");

        Assert.Contains("-> result 3", log); // EQUAL_ADVANCEMENT_HERO_IN_DECK
        Assert.Contains("Text \"EQUAL ADVANCEMENT HERO IN DECK\"", _game.Screen());
        _game.Session.Type("send MsgBtnOK OnClick");
    }

    [Fact]
    public void ASoldHeroLeavesTheListAndItsGoldComesBack()
    {
        _game.Chat("@gold 5000");
        _game.Chat("@hero 1003");
        string screen = OpenHeroScreen(_game);
        int dorns = Regex.Matches(screen, @"Name "" Lv\.\d+ Dorn""").Count;
        // A Normal hero of level 1 sells for fcFormula.SellHero: 200 gold.
        string log = Click(@"   sell hero \d+: \w+", "send " + Card(screen, "Dorn", dorns - 1) + " OnClick", "wait 10",
            "send " + HeroScreen + "/Btn_Sell OnClick", "wait 10", "send MsgBtnOK OnClick");

        Assert.Contains(": sold, gold 5200", log);
        screen = OpenHeroScreen(_game);
        Assert.Contains("GoldMount \"5,200\"", screen);
        Assert.Equal(dorns - 1, Regex.Matches(screen, @"Name "" Lv\.\d+ Dorn""").Count);
    }

    [Fact]
    public void AHeroSlotIsBoughtWithGoldAndTooLittleGoldIsRefused()
    {
        _game.Chat("@gold 5000");
        string screen = OpenHeroScreen(_game);
        int slots = int.Parse(Regex.Match(screen, @"SlotInfo ""\d+/(\d+)""").Groups[1].Value);
        // A slot's price: fcFormula.ExpandSlotNeedGold(slot - 20).
        int cost = (slots + 1 - 20) * 10 * (slots + 1 - 39);
        string log = Click(@"   expand hero slots by 1, cost \d+ -> result \d+", "send " + HeroScreen + "/Btn_SlotAdd OnClick", "wait 10", "send MsgBtnOK OnClick");
        Assert.Contains("cost " + cost + " -> result 0, slots " + (slots + 1) + ", gold " + (5000 - cost), log);
        screen = OpenHeroScreen(_game);
        Assert.Matches(@"SlotInfo ""\d+/" + (slots + 1) + @"""", screen);

        // With too little gold the client's own check shows its message and sends nothing (the
        // message's OK would open the shop; it is left open).
        _game.Chat("@gold 100");
        int from = _game.Server.Output.Length;
        _game.Session.Type("send " + HeroScreen + "/Btn_SlotAdd OnClick", "wait 10", "send MsgBtnOK OnClick");
        Assert.Contains("Text \"Not Enough Gold", _game.Screen());
        Assert.DoesNotContain("ExpandHeroSlotReq", _game.Server.Output.Substring(from));
    }

    [Fact]
    public void AChosenLeaderIsRegistered()
    {
        string screen = OpenHeroScreen(_game);
        string log = Click(@"   leader \d+", "send " + Card(screen, "Mina") + " OnClick", "wait 10",
            "send " + HeroScreen + "/Btn_ReaderHero OnClick", "wait 10", "send " + HeroScreen + "/Btn_ReaderSelect OnClick");

        Assert.Contains("-> Packet_SetRepresentativeHeroAck", log);
        Assert.Contains("Text \"Success Regist Msg\"", _game.Screen());
        _game.Session.Type("send MsgBtnOK OnClick");
    }

    [Fact]
    public void AReinforcedHeroUsesUpItsMaterialAndGold()
    {
        _game.Chat("@gold 5000");
        _game.Chat("@hero 1005");
        string screen = OpenHeroScreen(_game);
        int lyras = Regex.Matches(screen, @"Name "" Lv\.\d+ Lyra""").Count;
        int points = int.Parse(Regex.Match(screen, @"Name "" Lv\.\d+ Rico""\n(?:        .*\n)*?        Status_UpgradeSuccessPoint ""Upgrade Point : (\d+)/100").Groups[1].Value);
        // Rico (Rare) with a Lyra (Normal) outside the deck: fcFormula.UpgradeGold 1,100 gold, and
        // fcFormula.UpgradeRate 50 % to succeed.
        _game.Session.Type("send " + Card(screen, "Rico") + " OnClick", "wait 10", "send " + HeroScreen + "/Btn_Upgrade OnClick", "wait 10",
            "send " + Card(screen, "Lyra", 0, true) + " OnClick", "wait 10", "send " + HeroScreen + "/Btn_UpgradeStart OnClick");
        Assert.Contains("Text \"Confirm Upgrade 1,100", _game.Screen());
        string log = Click(@"   reinforce \d+ with \d+: \w+, gold \d+", "send MsgBtnOK OnClick");

        Match done = Regex.Match(log, @"reinforce \d+ with \d+: (success|failed), gold 3900");
        Assert.True(done.Success, log);
        screen = OpenHeroScreen(_game);
        Assert.Contains("GoldMount \"3,900\"", screen);
        Assert.Equal(lyras - 1, Regex.Matches(screen, @"Name "" Lv\.\d+ Lyra""").Count);
        Assert.Matches(@"Name "" Lv\.\d+ Rico""\n(?:        .*\n)*?        Status_UpgradeSuccessPoint ""Upgrade Point : " + (points + (done.Groups[1].Value == "success" ? 1 : 0)) + "/100", screen);
    }

    [Fact]
    public void AHeroTranscendedWithItsTwinReachesAHigherLevelCap()
    {
        _game.Chat("@gold 20000");
        _game.Chat("@herolevel 30"); // the deck's heroes, Rico among them
        _game.Chat("@hero 1001");
        string screen = OpenHeroScreen(_game);
        string main = "DragHeroListNew/DragUIPanel/" + Regex.Match(screen, @"^      (\d\dHEROLISTITEM)\n(?:        .*\n)*?        Name "" Lv\.30 Rico""", RegexOptions.Multiline).Groups[1].Value;
        // The manage panel's transcend, the second Rico as material: fcFormula.TranscendGold 10,500 gold.
        _game.Session.Type("send " + main + " OnClick", "wait 10", "send " + HeroScreen + "/Btn_Manage OnClick", "wait 10", "send BtnTranscend OnClick",
            "wait 20", "send " + Card(screen, "Rico", 0, true) + " OnClick", "wait 10", "send " + HeroScreen + "/Btn_TranscendStart OnClick");
        Assert.Contains("Text \"Confirm Transcend", _game.Screen());
        string log = Click(@"   transcend \d+ with \d+: .*", "send MsgBtnOK OnClick");

        Assert.Matches(@"transcend \d+ with \d+: done, gold 9500", log);
        screen = OpenHeroScreen(_game);
        Assert.Contains("GoldMount \"9,500\"", screen);
        Assert.Matches(@"Name "" Lv\.30 Rico""\n(?:        .*\n)*?        Status_Level ""Hero Level DP 33""", screen);
        Assert.Single(Regex.Matches(screen, @"Name "" Lv\.\d+ Rico"""));
    }
}
