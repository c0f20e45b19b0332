using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

// The hero jobs from the lobby's hero button (LobbyGame: a new guest kept in the lobby): the hero
// screen fcUIM_Hero and its panels send the requests, the game server stand-in answers them from the
// player's heroes and the data, and the game's answer handlers show the result on the screen.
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
        // What an earlier job left open (its result box, a message) is closed first.
        string screen = game.Screen(10);
        if (screen.Contains("\n    TutorialBox\n"))
            game.Session.Type("send TutorialBtnOK OnClick", "wait 10");
        if (screen.Contains("\n    MessageBox\n"))
            game.Session.Type("send MsgBtnOK OnClick", "wait 10");
        game.Session.Type("send " + HeroScreen + "/HeroMainCloseButton OnClick", "wait 30",
            "send UI_Main/UIM_Main/MainBtnHero OnClick");
        return game.Screen(60);
    }

    // A hero card shows its class and grade (the data's Class and Grade), level and state, not its name.
    static readonly Dictionary<string, string> Looks = new Dictionary<string, string>
    {
        ["Rico"] = "Fighter Rare", ["Mina"] = "Supporter Rare", ["Dorn"] = "Tanker Normal", ["Kael"] = "Hybrid Epic", ["Lyra"] = "Fighter Normal",
    };

    /// <summary>
    /// The hero list's card (DragHeroList/DragUIPanel/NNHEROLIST_ITEM_NEW) of this hero, the n-th of them;
    /// of that level only when given, of heroes outside the deck only when <paramref name="outOfDeck"/>.
    /// </summary>
    public static string Card(string screen, string hero, int nth = 0, bool outOfDeck = false, int level = 0)
    {
        string[] look = Looks[hero].Split(' ');
        var cards = new List<string>();
        foreach (Match card in Regex.Matches(screen, @"^      (\d\dHEROLIST_ITEM_NEW)\n((?:        .*\n)*)", RegexOptions.Multiline))
        {
            string lines = card.Groups[2].Value;
            if (lines.Contains("Class sprite=UI_Deck_Class_" + look[0] + "Icon\n") && lines.Contains("Grade sprite=UI_Star" + look[1] + "\n")
                && (level == 0 || lines.Contains("Level \" Lv." + level + "\""))
                && !(outOfDeck && lines.Contains("Desc \"Hero State In Party\"")))
                cards.Add(card.Groups[1].Value);
        }
        Assert.True(cards.Count > nth, "no card of " + hero + " in:\n" + screen);
        return "DragHeroList/DragUIPanel/" + cards[nth];
    }

    /// <summary>The manage panel's entry (DragHeroManagerList/DragUIPanel/NNHEROMANAGERITEM) of this label.</summary>
    static string ManageItem(string screen, string label)
    {
        Match item = Regex.Match(screen, @"^      (\d\dHEROMANAGERITEM)\n        Background .*\n        HeroManagerLabel """ + label + @"""", RegexOptions.Multiline);
        Assert.True(item.Success, "no " + label + " in:\n" + screen);
        return "DragHeroManagerList/DragUIPanel/" + item.Groups[1].Value;
    }

    /// <summary>Selects the hero's card and opens the manage panel's entry; returns the screen.</summary>
    string Manage(string card, string label)
    {
        _game.Session.Type("send " + card + " OnClick", "wait 10", "send " + HeroScreen + "/Btn_Manage OnClick");
        _game.Session.Type("send " + ManageItem(_game.Screen(20), label) + " OnClick");
        return _game.Screen(20);
    }

    /// <summary>Types the lines and returns the server's output from then on, once it matches.</summary>
    string Click(string serverPattern, params string[] lines)
    {
        int from = _game.Server.Output.Length;
        _game.Session.Type(lines);
        return _game.Server.WaitFor(serverPattern, from);
    }

    /// <summary>The hero screen's result box (the tutorial box's Text_Right) after its show, closed, and the job's panel left
    /// (the manage button goes back to the list); returns the screen with the result.</summary>
    string Result()
    {
        string screen = _game.Screen(150);
        Assert.True(Regex.IsMatch(screen, @"Text_Right ""[^""]"), "no result in:\n" + screen);
        _game.Session.Type("send TutorialBtnOK OnClick", "wait 10", "send " + HeroScreen + "/Btn_Manage OnClick");
        return screen;
    }

    /// <summary>A new Mina of level 30 and +5 outside the decks: raised in the deck's first slot with the deck's
    /// admin commands, then taken out.</summary>
    void MasteredMinaOutsideTheDecks()
    {
        _game.Chat("@hero 1002");
        string screen = OpenHeroScreen(_game);
        Click(@"   deck 0 <- ", "send " + Card(screen, "Mina", outOfDeck: true, level: 1) + " OnClick", "wait 10",
            "send " + HeroScreen + "/Btn_Party OnClick", "wait 10", "send " + HeroScreen + "/DeckPanel/DeckInfo1 OnClick");
        _game.Chat("@herolevel 30");
        for (int n = 0; n < 5; n++)
            _game.Chat("@heroupgrade");
        screen = OpenHeroScreen(_game);
        Click(@"   deck 0 <- ", "send " + Card(screen, "Mina", level: 30) + " OnClick", "wait 10", "send " + HeroScreen + "/Btn_RemoveParty OnClick");
    }

    [Fact]
    public void AHeroPutInTheDeckIsShownInItsSlotAndTheDeckSwitches()
    {
        _game.Chat("@hero 1005");
        string screen = OpenHeroScreen(_game);
        string log = Click(@"   deck \d+ <- .* -> result \d+", "send " + Card(screen, "Lyra", outOfDeck: true) + " OnClick", "wait 10",
            "send " + HeroScreen + "/Btn_Party OnClick", "wait 10", "send " + HeroScreen + "/DeckPanel/DeckInfo5 OnClick");

        Assert.Matches(@"deck 0 <- \d+,\d+,\d+,\d+,[1-9]\d* -> result 0", log);
        screen = _game.Screen();
        Assert.Matches(@"      DeckInfo5\n        Icon\n        Level ""Lv\.\d+""", screen);
        Assert.Matches(@"Class sprite=UI_Deck_Class_FighterIcon\n        Grade sprite=UI_StarNormal\n(?:        .*\n)*?        Desc ""Hero State In Party""", screen);

        // The second deck opens at PlayerLevel MultiDeck (level 10): ChangeHeroDeckReq, and back.
        _game.Level(10);
        log = Click(@"   deck -> 1", "send " + HeroScreen + "/DeckPanel/NextDeck OnClick");
        Assert.Contains("PartyName \"Party 2\"", _game.Screen());
        Click(@"   deck -> 0", "send " + HeroScreen + "/DeckPanel/PrevDeck OnClick");
    }

    [Fact]
    public void AHeroIsLeveledUpForTheDatasGold()
    {
        _game.Chat("@gold 100000");
        _game.Chat("@herolevel 30"); // a mastered hero opens the level-up
        _game.Chat("@hero 1003");
        string screen = Manage(Card(OpenHeroScreen(_game), "Dorn", outOfDeck: true, level: 1), "Hero Level Up");
        _game.Session.Type("send " + HeroScreen + "/HeroLevelUp/Btn_Right OnClick", "send " + HeroScreen + "/HeroLevelUp/Btn_Right OnClick",
            "wait 5", "send " + HeroScreen + "/HeroLevelUp/BtnCombine OnClick");
        // Levels 2-4 of a Normal hero: OtherData HeroLevelUp_GoldCost 100 x (2 + 3 + 4).
        Assert.Contains("Text \"Confirm Hero Level Up 900 100,000\"", _game.Screen(10));
        string log = Click(@"   hero \d+ level 1 -> 4, cost \d+: .*", "send MsgBtnOK OnClick");

        Assert.Contains("cost 900: done, gold 99100", log);
        Assert.Contains("Text_Right \"Hero Level Up Complete Dorn 4\"", Result());
    }

    [Fact]
    public void AReinforcementAddsALevelOrItsPoints()
    {
        _game.Chat("@gold 100000");
        _game.Chat("@hero 1005");
        string screen = OpenHeroScreen(_game);
        string lyra = Card(screen, "Lyra", outOfDeck: true, level: 1);
        Manage(Card(screen, "Kael"), "Hero Upgrade");
        _game.Session.Type("send " + lyra + " OnClick");
        if (_game.Screen(10).Contains("Text \"Hero Upgrade Not Master\""))
            _game.Session.Type("send MsgBtnOK OnClick");
        _game.Session.Type("wait 5", "send " + HeroScreen + "/HeroUpgrade/Btn_Upgrade OnClick");
        // An Epic hero at +0: fcFormula.UpgradeGold 2,300; a Normal material: 10 %, a failure 10 points (OtherType UpgradeFailed).
        Assert.Contains("Text \"Confirm Upgrade2 1 2,300 100,000\"", _game.Screen(10));
        int from = _game.Server.Output.Length;
        string log = Click(@"   reinforce \d+ with \d+: .*", "send MsgBtnOK OnClick");

        Match done = Regex.Match(log, @": (success, \+1 0|failed, \+0 10)/100, gold 97700");
        Assert.True(done.Success, log);
        _game.Server.WaitFor(@"progress UpgradeHero \+1 ", from); // Sunday's daily quest (DailyQuest 7)
        // The next price is that of the hero's reinforcement level (level x 100 + points, as the game keeps it).
        Assert.Contains(done.Groups[1].Value.StartsWith("success") ? "Description \"Hero Upgrade Desc New 3,680\"" : "Description \"Hero Upgrade Desc New 2,300\"", Result());
        _game.Session.Type("send " + Card(_game.Screen(30), "Kael") + " OnClick");
        Assert.Contains(done.Groups[1].Value.StartsWith("success") ? "Name \"Lv.1 Kael +1\"" : "Status_UpgradeSuccessPoint \"Upgrade Point : 10/100\"", _game.Screen(10));
    }

    [Fact]
    public void HeroupgradeOnTheShownScreenRaisesTheDeckWithNoResult()
    {
        OpenHeroScreen(_game);
        int from = _game.Session.Output.Length;
        Match up = Regex.Match(_game.Chat("@heroupgrade"), @"deck heroes \d+ \+(\d)");
        Assert.True(up.Success);
        // The hero list's push: no result of the screen's own upgrade plays, nothing throws.
        Assert.DoesNotMatch(@"Text_Right ""[^""]", _game.Screen(30));
        Assert.DoesNotContain("Exception", _game.Session.Output.Substring(from));
        Assert.Contains("Upgrade \" +" + up.Groups[1].Value + "\"", OpenHeroScreen(_game));
    }

    [Fact]
    public void AHeroTranscendedWithItsTwinReachesAHigherLevelCap()
    {
        _game.Chat("@gold 100000");
        _game.Chat("@herolevel 30"); // the deck's heroes, Rico among them
        _game.Chat("@hero 1001");
        string screen = OpenHeroScreen(_game);
        string material = Card(screen, "Rico", outOfDeck: true, level: 1);
        Manage(Card(screen, "Rico", level: 30), "Hero Transcend");
        _game.Session.Type("send " + material + " OnClick", "wait 10", "send " + HeroScreen + "/HeroTranscendPanel/BtnTranscend OnClick");
        Assert.Contains("Text \"Confirm Transcend", _game.Screen(10));
        string log = Click(@"   transcend \d+ with \d+: .*", "send MsgBtnOK OnClick");

        // fcFormula.TranscendGold of a Rare hero: 10,500.
        Assert.Matches(@"transcend \d+ with \d+: done, gold 89500", log);
        // The level cap the client shows: 30 + OtherData TranscendPlusMaxLevel 3, as the server keeps it.
        Assert.Matches(@"Text_Right ""Hero Transcend Message .*Rico(?s).*Status_Level ""Hero Level DP 33""", Result());
    }

    [Fact]
    public void AHeroIsChangedIntoAnotherOfItsGrade()
    {
        _game.Chat("@gold 100000");
        _game.Chat("@herolevel 30"); // Rico mastered: a Rico below level 30 can be changed
        _game.Chat("@hero 1001");
        string screen = Manage(Card(OpenHeroScreen(_game), "Rico", outOfDeck: true, level: 1), "Hero Change");
        _game.Session.Type("send " + HeroScreen + "/HeroChange/BtnCombine OnClick");
        // OtherType HeroChangeGold of a Rare hero: 2,000 gold.
        Assert.Contains("Text \"Hero Change Message 2,000", _game.Screen(10));
        string log = Click(@"   change hero \d+: .*", "send MsgBtnOK OnClick");

        Assert.Matches(@"change hero \d+: now 100\d \(\d+\), gold 98000", log);
        Assert.Contains("Text_Right \"Hero Change Result Message", Result());
    }

    [Fact]
    public void TwoHeroesOfLevel30ReinforcedToTheMostAreCombined()
    {
        MasteredMinaOutsideTheDecks();
        MasteredMinaOutsideTheDecks();
        // One more: the deck's heroes stay at +5 at most (fcE_HERO_UPGRADE.Max, as ReinforceHeroReq).
        Assert.Matches(@"(?m)-> deck heroes (\d+ \+[0-5],?)+\r?$", _game.Chat("@heroupgrade"));
        string list = OpenHeroScreen(_game);
        string second = Card(list, "Mina", 1, true, 30);
        Manage(Card(list, "Mina", 0, true, 30), "Hero Combine");
        _game.Session.Type("send " + second + " OnClick", "wait 10", "send " + HeroScreen + "/HeroCombine/BtnCombine OnClick");
        Assert.Contains("Text \"Confirm Combination", _game.Screen(10));
        string log = Click(@"   combine offer \d+ \+ \d+: .*", "send MsgBtnOK OnClick");

        // Four heroes offered; the first one chosen is made.
        Match offer = Regex.Match(log, @"combine offer \d+ \+ \d+: (\d+),\d+,\d+,\d+");
        Assert.True(offer.Success, log);
        log = Click(@"   combine \d+ \+ \d+: .*", "wait 150", "send HeroFusionItem_1/ReceiveBtn OnClick");
        Assert.Matches(@"combine \d+ \+ \d+: made " + offer.Groups[1].Value, log);
        _game.Session.Type("wait 150", "send " + HeroScreen + "/Btn_Manage OnClick");
    }

    [Fact]
    public void AHeroIsAwakenedAndItsSkillChosen()
    {
        _game.Chat("@gold 100000");
        _game.Chat("@material 1 1"); // the AwakeningResource row of an Epic hero's first step: 1,000 gold and one Material2 (the second material)
        Manage(Card(OpenHeroScreen(_game), "Kael"), "Hero Awakening");
        _game.Session.Type("send " + HeroScreen + "/HeroAwakening/Awaken1/BtnAwaken OnClick", "wait 10");
        string log = Click(@"   awakening offer \d+ step 1: .*", "send Popup_MaterialsMessage/MsgBtnOK OnClick");
        Match offer = Regex.Match(log, @"step 1: (\d+),");
        Assert.True(offer.Success, log);

        _game.Session.Type("wait 150", "send " + HeroScreen + "/HeroAwakening/List1 OnClick", "wait 10");
        log = Click(@"   awaken \d+ step 1 skill \d+: .*", "send ConfirmMessageBoxUI/okButton OnClick");
        Assert.Matches(@"skill " + offer.Groups[1].Value + ": done", log);
        _game.Session.Type("wait 150", "send " + HeroScreen + "/Btn_Manage OnClick");
    }

    [Fact]
    public void ARareHeroIsPromotedToItsPromotionKey()
    {
        // OtherData HeroPromotionNeedLevel and the panel's +5.
        MasteredMinaOutsideTheDecks();
        _game.Chat("@material 4 1"); // the Promotion row of a Rare hero: one Material5
        Manage(Card(_game.Screen(), "Mina", outOfDeck: true, level: 30), "Hero Advancement");
        _game.Session.Type("send " + HeroScreen + "/HeroAdvancementPanel/MaterialList/AdvancementList1 OnClick", "wait 10",
            "send " + HeroScreen + "/HeroAdvancementPanel/BtnAdvancement OnClick", "wait 10");
        string log = Click(@"   promote \d+: .*", "send MsgBtnOK OnClick");

        Assert.Matches(@"promote \d+: now 1008", log); // the Character row's PromotionKey: Mina the Saint
        Result();
    }

    [Fact]
    public void ALockedHeroIsNotSoldAndAnUnlockedOneIs()
    {
        _game.Chat("@gold 5000");
        _game.Chat("@hero 1003");
        string screen = OpenHeroScreen(_game);
        Click(@"   hero \d+ locked", "send " + Card(screen, "Dorn", outOfDeck: true, level: 1) + " OnClick", "wait 10",
            "send " + HeroScreen + "/HeroInfoPanel/Btn_UnLock OnClick", "wait 10", "send MsgBtnOK OnClick");
        // The sell button is set when the screen's state is set again (here: the manage panel opened and closed).
        _game.Session.Type("wait 10", "send " + HeroScreen + "/Btn_Manage OnClick", "wait 10", "send " + HeroScreen + "/Btn_Manage OnClick",
            "wait 10", "send " + HeroScreen + "/Btn_Sell OnClick");
        Assert.Contains("Text \"Hero Lock", _game.Screen(10)); // the game's own check: nothing is sent
        _game.Session.Type("send MsgBtnOK OnClick", "wait 5");

        Click(@"   hero \d+ unlocked", "send " + HeroScreen + "/HeroInfoPanel/Btn_Lock OnClick", "wait 10", "send MsgBtnOK OnClick");
        _game.Session.Type("wait 10", "send " + HeroScreen + "/Btn_Sell OnClick", "wait 10", "send MsgBtnOK OnClick", "wait 10");
        // A Normal hero of level 1 sells for fcFormula.SellHero: 200 gold.
        string log = Click(@"   sell hero \d+: \w+", "send MsgBtnOK OnClick");
        Assert.Contains(": sold, gold 5200", log);
    }

    [Fact]
    public void AHeroSlotIsBoughtWithGold()
    {
        _game.Chat("@gold 50000");
        string screen = OpenHeroScreen(_game);
        Match slots = Regex.Match(screen, @"^      (\d\dHEROLIST_ITEM_NEW)\n(?:        .*\n)*?        Desc ""\d+/(\d+)""", RegexOptions.Multiline);
        Assert.True(slots.Success, screen);
        int have = int.Parse(slots.Groups[2].Value);
        // The list's last card opens the slot panel with the price of the next slot (fcFormula.ExpandSlotNeedGold).
        _game.Session.Type("send DragHeroList/DragUIPanel/" + slots.Groups[1].Value + " OnClick");
        int cost = int.Parse(Regex.Match(_game.Screen(10), @"Price ""\[f8e859\]([\d,]+)\[-\]""").Groups[1].Value.Replace(",", ""));
        string log = Click(@"   expand hero slots by 1, cost \d+ -> result \d+", "send AddSlot/MsgBtnOK OnClick");
        Assert.Contains("cost " + cost + " -> result 0, slots " + (have + 1) + ", gold " + (50000 - cost), log);
    }

    [Fact]
    public void AChosenLeaderIsRegistered()
    {
        string screen = OpenHeroScreen(_game);
        string log = Click(@"-> Packet_SetRepresentativeHeroAck", "send " + Card(screen, "Kael") + " OnClick", "wait 10", "send " + HeroScreen + "/HeroInfoPanel/Btn_Reader OnClick");

        Assert.Matches(@"   leader \d+\n", log);
        Assert.Contains("Text \"Success Regist Msg\"", _game.Screen(10));
        _game.Session.Type("send MsgBtnOK OnClick");
    }
}
