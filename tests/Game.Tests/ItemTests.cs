using System;
using System.Text.RegularExpressions;
using Xunit;

// The item jobs from the hero screen's inventory (LobbyGame: a new guest kept in the lobby; items
// come from the chat's @item): equip, sell, and the checks the client makes before it sends (an
// accessory on a hero never transcended, the trade's level gate).
[TestCaseOrderer("ByName", "Game.Tests")] // levels only go up (@level): the lower gate first
public class ItemTests : IClassFixture<LobbyGame>
{
    private const string Inventory = HeroTests.HeroScreen + "/InventoryPanel";
    private readonly LobbyGame _game;

    public ItemTests(LobbyGame game)
    {
        _game = game;
    }

    /// <summary>Opens the hero screen, selects the hero's card and opens the inventory; returns the screen.</summary>
    private string OpenInventory(string hero)
    {
        string screen = HeroTests.OpenHeroScreen(_game);
        _game.Session.Type("send " + HeroTests.Card(screen, hero) + " OnClick", "wait 10", "send " + HeroTests.HeroScreen + "/Btn_Item OnClick");
        return _game.Screen();
    }

    /// <summary>The inventory's card (DragInventoryNew/DragUIPanel/NNITEMINFOPREFABNEW) showing this item's name.</summary>
    private static string ItemCard(string screen, string name)
    {
        Match card = Regex.Match(screen, @"^      (\d\dITEMINFOPREFABNEW)\n        Name """ + name + @"""", RegexOptions.Multiline);
        Assert.True(card.Success, "no card of " + name + " in:\n" + screen);
        return "DragInventoryNew/DragUIPanel/" + card.Groups[1].Value;
    }

    private string Click(string serverPattern, params string[] lines)
    {
        int from = _game.Server.Output.Length;
        _game.Session.Type(lines);
        return _game.Server.WaitFor(serverPattern, from);
    }

    [Fact]
    public void AnEquippedWeaponRaisesTheHerosAttack()
    {
        _game.Chat("@item 4"); // Iron Sword, Attack 25
        string screen = OpenInventory("Dorn");
        string log = Click(@"   equip item \d+ on hero \d+: .*", "send " + ItemCard(screen, "Iron Sword") + " OnClick", "wait 10",
            "send " + Inventory + "/EquipItem OnClick", "wait 10", "send MsgBtnOK OnClick");

        Assert.Matches(@"equip item \d+ on hero \d+: Weapon of tab 0", log);
        screen = HeroTests.OpenHeroScreen(_game);
        Assert.Matches(@"Name "" Lv\.1 Dorn""\n        Status_Attack ""Attack : 95\[009900\]\(\+25\)""", screen);
    }

    [Fact]
    public void AnAccessoryIsRefusedToAHeroNeverTranscended()
    {
        _game.Chat("@item 3"); // Silver Ring, an accessory
        string screen = OpenInventory("Mina");
        int from = _game.Server.Output.Length;
        _game.Session.Type("send " + ItemCard(screen, "Silver Ring") + " OnClick", "wait 10", "send " + Inventory + "/EquipItem OnClick");

        Assert.Contains("Text \"Item Equipment Accessory No Trancend\"", _game.Screen());
        _game.Session.Type("send MsgBtnOK OnClick");
        Assert.DoesNotContain("EquipItemReq", _game.Server.Output.Substring(from));
    }

    [Fact]
    public void ASoldItemLeavesTheInventoryAndItsGoldComesBack()
    {
        _game.Chat("@gold 1000");
        _game.Chat("@item 2"); // Leather Armor, Normal: fcFormula.SellItem gives 100 gold
        string screen = OpenInventory("Rico");
        string log = Click(@"   sell item \d+: \w+", "send " + ItemCard(screen, "Leather Armor") + " OnClick", "wait 10",
            "send " + Inventory + "/SellItem OnClick", "wait 10", "send MsgBtnOK OnClick");

        Assert.Contains(": sold, gold 1100", log);
        Assert.Contains("GoldMount \"1,100\"", _game.Screen());
        screen = OpenInventory("Rico");
        Assert.DoesNotMatch(@"ITEMINFOPREFABNEW\n        Name ""Leather Armor""", screen);
    }

    [Fact]
    public void ATradeBelowTheTradeLevelIsRefused()
    {
        _game.Level(5);
        _game.Chat("@item 9"); // Mithril Sword, Epic: tradeable
        string screen = OpenInventory("Rico");
        int from = _game.Server.Output.Length;
        _game.Session.Type("send " + ItemCard(screen, "Mithril Sword") + " OnClick", "wait 10", "send " + Inventory + "/TradeItem OnClick");

        // OtherData TradeItemPlayerLevel
        Assert.Contains("Text \"Trade Item Level 10\"", _game.Screen());
        _game.Session.Type("send MsgBtnOK OnClick");
        Assert.DoesNotContain("RegisterSellItemReq", _game.Server.Output.Substring(from));
    }

    [Fact]
    public void AnItemOfferedToNoSuchPlayerIsRefused()
    {
        _game.Level(10);
        _game.Chat("@item 9"); // Mithril Sword, Epic: tradeable
        string screen = OpenInventory("Rico");
        _game.Session.Type("send " + ItemCard(screen, "Mithril Sword") + " OnClick", "wait 10", "send " + Inventory + "/TradeItem OnClick", "wait 10",
            "input FrontUIPanel/TradeItemPanel/InputTradeID Nobody", "input FrontUIPanel/TradeItemPanel/InputTradePrice 500",
            "send FrontUIPanel/TradeItemPanel/BTN_Confirm OnClick");
        Assert.Contains("Text \"Trade Item Message Nobody", _game.Screen());
        string log = Click(@"   list item \d+ for Nobody at 500 gold .* -> result \d+", "send MsgBtnOK OnClick");

        Assert.Matches(@"list item \d+ for Nobody at 500 gold \(levels 10/0, gate 10\) -> result 1", log); // REGISTER_SELL_ITEM_RESULT_ERROR_NOT_EXISTS_TRADE_NO
        Assert.Contains("Text \"Trade Item Not Exist ID\"", _game.Screen());
        _game.Session.Type("send MsgBtnOK OnClick");
    }

    [Fact]
    public void SixItemsOfAGradeAreCraftedIntoAnAccessory()
    {
        _game.Chat("@gold 1000");
        _game.Chat("@item 6 1"); // six Bronze Swords (Normal)
        string screen = OpenInventory("Rico");
        _game.Session.Type("send " + HeroTests.HeroScreen + "/Btn_Accessory OnClick", "wait 20");
        foreach (Match card in Regex.Matches(screen, @"^      (\d\dITEMINFOPREFABNEW)\n        Name ""Bronze Sword""", RegexOptions.Multiline))
            _game.Session.Type("send DragInventoryNew/DragUIPanel/" + card.Groups[1].Value + " OnClick", "wait 5");
        _game.Session.Type("send " + HeroTests.HeroScreen + "/AccessoryPanel/MakingStartBtn OnClick");
        // OtherType AccessoryMakeGold of Normal items: 500 gold.
        Assert.Contains("Text \"Accessory Make Start {ItemName} 500\"", _game.Screen());
        string log = Click(@"   combine items [\d,]+: .*", "send MsgBtnOK OnClick");

        Assert.Matches(@"combine items \d+,\d+,\d+,\d+,\d+,\d+: made 6 \(\d+\), gold 500", log); // Copper Ring, the Normal accessory
        Assert.Contains("GoldMount \"500\"", _game.Screen(60));
        screen = OpenInventory("Rico");
        Assert.Matches(@"ITEMINFOPREFABNEW\n        Name ""Copper Ring""", screen);
        Assert.DoesNotMatch(@"ITEMINFOPREFABNEW\n        Name ""Bronze Sword""", screen);
    }
}
