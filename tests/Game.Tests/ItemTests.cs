using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

// The item jobs from the hero screen's inventory (LobbyGame: a new guest kept in the lobby; items
// come from the chat's @item): equip, take off, sell, craft and upgrade, and the trade between two
// guests, with the checks the client makes before it sends.
public class ItemTests : IClassFixture<LobbyGame>
{
    private const string HeroScreen = HeroTests.HeroScreen;
    private readonly LobbyGame _game;

    public ItemTests(LobbyGame game)
    {
        _game = game;
    }

    /// <summary>Opens the hero screen, selects the hero's card and opens the inventory; returns the screen.</summary>
    static string OpenInventory(LobbyGame game, string hero = "Rico")
    {
        string screen = HeroTests.OpenHeroScreen(game);
        game.Session.Type("send " + HeroTests.Card(screen, hero) + " OnClick", "wait 10", "send " + HeroScreen + "/Btn_Item OnClick");
        return game.Screen(40);
    }

    /// <summary>The inventory's cards (DragInventory/DragUIPanel/NNITEMINFO_NEW) whose first stat is this one (a card shows its
    /// item's name cut short, and its stats).</summary>
    static List<string> ItemCards(string screen, string stat)
    {
        var cards = new List<string>();
        foreach (Match card in Regex.Matches(screen, @"^      (\d\dITEMINFO_NEW)\n(?:        .*\n)*?        Desc ""([^\n]*)", RegexOptions.Multiline))
        {
            if (card.Groups[2].Value.TrimEnd('"') == stat)
                cards.Add("DragInventory/DragUIPanel/" + card.Groups[1].Value);
        }
        Assert.True(cards.Count > 0, "no card of " + stat + " in:\n" + screen);
        return cards;
    }

    string Click(string serverPattern, params string[] lines)
    {
        int from = _game.Server.Output.Length;
        _game.Session.Type(lines);
        return _game.Server.WaitFor(serverPattern, from);
    }

    /// <summary>Gives the items (@item KEY each) and lets their notices pass.</summary>
    void Give(int key, int count = 1)
    {
        for (int i = 0; i < count; i++)
            _game.Chat("@item " + key);
        _game.Session.Type("wait 150");
    }

    [Fact]
    public void AnEquippedWeaponRaisesTheHerosAttack()
    {
        Give(4); // Iron Sword, Attack 25
        string screen = OpenInventory(_game);
        string log = Click(@"   equip item \d+ on hero \d+: .*", "send " + ItemCards(screen, "Stat Attack 25")[0] + " OnClick", "wait 10",
            "send " + HeroScreen + "/EquipItem OnClick", "wait 10", "send MsgBtnOK OnClick");

        Assert.Matches(@"equip item \d+ on hero \d+: Weapon of tab 0", log);
        Assert.Contains("Status_Attack \"Attack : 145[009900](+25)\"", _game.Screen(30)); // Rico, Attack 120
    }

    [Fact]
    public void ALegendWeaponIsTakenOffForTheDatasGold()
    {
        _game.Chat("@gold 10000");
        Give(8); // Dawn Blade, Legend: OtherType ItemDisarm 2,000 gold for a weapon
        string screen = OpenInventory(_game, "Mina");
        _game.Session.Type("send " + ItemCards(screen, "Stat Attack 80")[0] + " OnClick", "wait 10", "send " + HeroScreen + "/EquipItem OnClick", "wait 10");
        // An item two grades above the hero asks for the typed keyword.
        Click(@"   equip item \d+ on hero \d+: .*", "input FrontUIPanel/InputUI/Input Confirm", "send FrontUIPanel/InputUI/BtnOK OnClick");

        _game.Session.Type("wait 30", "send " + HeroScreen + "/HeroInfoPanel/Item1 OnPress", "wait 10");
        Assert.Contains("GoldLabel \"2,000\"", _game.Screen(10));
        _game.Session.Type("send Popup_AccessoryOff/MsgBtnConfirm OnClick", "wait 10", "input FrontUIPanel/InputUI/Input Item Disarm Keyword");
        string log = Click(@"   take off slot 0 of hero \d+: .*", "send FrontUIPanel/InputUI/BtnOK OnClick");

        Assert.Matches(@"item \d+ back, gold 8000 \(1 of 3\)", log);
        Assert.Contains("Status_Attack \"Attack : 80\"", _game.Screen(30)); // Mina without the blade

        // The blade keeps its count (AddItemAck unequipcnt): shown when it is put on again, and counted on from there.
        _game.Session.Type("send " + ItemCards(_game.Screen(), "Stat Attack 80")[0] + " OnClick", "wait 10", "send " + HeroScreen + "/EquipItem OnClick", "wait 10");
        Assert.Contains("Item Disarm Count 1 3", _game.Screen(10));
        Click(@"   equip item \d+ on hero \d+: .*", "input FrontUIPanel/InputUI/Input Confirm", "send FrontUIPanel/InputUI/BtnOK OnClick");
        _game.Session.Type("wait 30", "send " + HeroScreen + "/HeroInfoPanel/Item1 OnPress", "wait 10",
            "send Popup_AccessoryOff/MsgBtnConfirm OnClick", "wait 10", "input FrontUIPanel/InputUI/Input Item Disarm Keyword");
        Assert.Matches(@"gold 6000 \(2 of 3\)", Click(@"   take off slot 0 of hero \d+: .*", "send FrontUIPanel/InputUI/BtnOK OnClick"));
    }

    [Fact]
    public void ASoldItemPaysItsGold()
    {
        _game.Chat("@gold 1000");
        Give(2); // Leather Armor, Normal: fcFormula.SellItem 100 gold
        string screen = OpenInventory(_game);
        string log = Click(@"   sell item \d+: .*", "send " + ItemCards(screen, "Stat Defense 8")[0] + " OnClick", "wait 10",
            "send " + HeroScreen + "/SellItem OnClick", "wait 10", "send MsgBtnOK OnClick");

        Assert.Matches(@"sell item \d+: sold, gold 1100", log);
    }

    /// <summary>Six items (Bronze Swords when not given) in the crafting panel's slots for one of its makes; returns the server's log.</summary>
    string Craft(string menuButton, string serverPattern, int key = 1, string stat = "Stat Attack 10", string price = "500")
    {
        _game.Chat("@gold 10000");
        Give(key, 6); // by default the Bronze Sword, Normal (PromotionKey 4, the Iron Sword)
        OpenInventory(_game);
        _game.Session.Type("send " + HeroScreen + "/Btn_Accessory OnClick", "wait 20", "send " + HeroScreen + "/AccessoryPanel/" + menuButton + " OnClick");
        foreach (string card in ItemCards(_game.Screen(20), stat).GetRange(0, 6))
            _game.Session.Type("send " + card + " OnClick", "wait 5");
        _game.Session.Type("send " + HeroScreen + "/AccessoryPanel/MakingStartBtn OnClick");
        // OtherType AccessoryMakeGold of the items' grade (Normal: 500 gold).
        Assert.Contains(" " + price + "\"", Regex.Match(_game.Screen(10), @"Text ""[^""]*""").Value);
        string log = Click(serverPattern, "send MsgBtnOK OnClick");
        if (_game.Screen(150).Contains("      EffectNotifyMessage\n"))
            _game.Session.Type("send EffectNotifyMessage/CloseButton OnClick");
        return log;
    }

    [Fact]
    public void SixItemsCraftAnAccessory()
    {
        string log = Craft("Btn_AccessoryMake", @"   combine items [\d,]+: .*");
        Assert.Matches(@"made 6 \(\d+\), gold 9500", log); // the Normal accessory, Copper Ring
    }

    [Fact]
    public void SixItemsUpgradeToTheFirstOnesPromotionKey()
    {
        string log = Craft("Btn_ItemEvolution", @"   promote items [\d,]+: .*");
        Assert.Matches(@"made 4 \(\d+\), gold 9500", log); // Iron Sword
    }

    [Fact]
    public void SixEpicItemsMakeAUniquePiece()
    {
        // Mithril Swords (Epic), as the panel takes them; OtherType AccessoryMakeGold of Epic: 3,000 gold.
        string log = Craft("Btn_UniqueItemPieceMake", @"   items [\d,]+ to a piece: .*", 9, "Stat Attack 40", "3,000");
        Assert.Matches(@"pieces 1,0, gold 7000", log);
    }

    [Fact]
    public void TheTradeIsRefusedBelowItsLevel()
    {
        Give(10); // Sun Blade, a Legend item that can be traded
        string screen = OpenInventory(_game);
        _game.Session.Type("send " + ItemCards(screen, "Stat Attack 60")[0] + " OnClick", "wait 10", "send " + HeroScreen + "/InventoryPanel/TradeItem OnClick");
        Assert.Contains("Text \"Trade Item Level 10\"", _game.Screen(10)); // OtherData TradeItemPlayerLevel
        _game.Session.Type("send MsgBtnOK OnClick");
    }

    [Fact]
    public void AnItemIsTradedBetweenTwoGuests()
    {
        using LobbyGame buyer = _game.Another();
        // The buyer takes a name of its own: the community tutorial's nickname, started at its next login.
        buyer.Chat("@tutorialremove 14");
        buyer.Level(10);
        int from = _game.Server.Output.Length;
        buyer.Session.Type("quit");
        using GameSession again = buyer.Host.Start();
        again.Type("wait 200", "send StartSceneObject _ClickAccept", "wait 300", "send UI_Login_Root/UIL_Login/ValreVoStart OnClick");
        _game.Server.WaitFor(@"next tutorial 14", from, 90);
        again.Type("wait 60", "send UI_Event/UIE_Event/UIE_Event_Attendance/CloseButton OnClick");
        LobbyGame.CloseEventPage(again);
        again.Type("wait 200", "send TutorialBtnOK OnClick", "wait 10",
            "send TutorialBtnOK OnClick", "wait 20", "input InputUI/Input Bob", "send InputUI/BtnOK OnClick", "wait 10", "send MsgBtnOK OnClick");
        _game.Server.WaitFor(@"nickname Tutorial -> Bob result 0", from);
        again.Type("wait 30", "send TutorialBtnOK OnClick");

        _game.Level(10);
        _game.Chat("@gold 1000");
        Give(10, 2);
        string screen = OpenInventory(_game);
        List<string> blades = ItemCards(screen, "Stat Attack 60");
        foreach (string blade in blades.GetRange(0, 2))
        {
            _game.Session.Type("send " + blade + " OnClick", "wait 10", "send " + HeroScreen + "/InventoryPanel/TradeItem OnClick", "wait 20",
                "input FrontUIPanel/TradeItemPanel/InputTradeID Bob", "input FrontUIPanel/TradeItemPanel/InputTradePrice 500",
                "send FrontUIPanel/TradeItemPanel/BTN_Confirm OnClick", "wait 10");
            Assert.Matches(@"list item \d+ for Bob at 500 gold .* -> result 0", Click(@"   list item \d+ .*", "send MsgBtnOK OnClick"));
            _game.Session.Type("wait 20");
        }

        // The buyer's mail lists both with the seller and the time left (ItemExchangeInfo as the game reads it).
        again.Type("send MainBtnPost OnClick", "wait 30", "send UIM_Mail/TradeButton OnClick");
        string list = again.Screen(60);
        Assert.Equal(2, Regex.Matches(list, @"Label_Title ""Trade Item Title Tutorial [^""]*Hours 2\d").Count);
        from = _game.Server.Output.Length;
        again.Type("send DragGiftList/DragUIPanel/00TRADEITEMINFO/BTN_Confirm OnClick", "wait 10", "send MsgBtnOK OnClick");
        Assert.Matches(@"buy trade \d+: bought for 500, gold \d+", _game.Server.WaitFor(@"   buy trade \d+: .*", from));
        from = _game.Server.Output.Length;
        // The other one (its card keeps its name) is refused: the item goes back to the seller.
        string other = Regex.Match(again.Screen(30), @"^      (\d\dTRADEITEMINFO)$", RegexOptions.Multiline).Groups[1].Value;
        again.Type("send DragGiftList/DragUIPanel/" + other + "/BTN_Close OnClick", "wait 10", "send MsgBtnOK OnClick");
        Assert.Contains("item back to Tutorial", _game.Server.WaitFor(@"   refuse trade \d+: .*", from));

        // The seller: the price less OtherData TradeItemCommission 10 %.
        _game.Session.Type("send " + HeroScreen + "/HeroMainCloseButton OnClick");
        Assert.Contains("GoldMount \"1,450\"", _game.Screen(30));
        again.Type("quit");
    }
}
