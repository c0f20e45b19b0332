/*
 * Drives the lobby shop through a running game client and checks both the client's screens and the
 * game server's log. Each test notes the length of the server output first. It then waits for a
 * log line after that offset, so lines from earlier tests cannot satisfy it. The class fixture
 * shares one guest across tests, so each test sets the carats it needs by chat and closes the shop
 * when done. Tests that need a new account, whose first shop visit differs, take a second game
 * from Another. The paid purchase builds its own server, web server and host, so its startup hook
 * runs in that process only.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

// The shop jobs from the lobby (MainBtnShop): a guest kept in the lobby (LobbyGame), its carats and
// honor set with the chat's admin commands; the game server stand-in charges the data's ShopItem
// prices and gives what they sell.
public class ShopTests : IClassFixture<LobbyGame>
{
    /// <summary>
    /// Rows are reached under this path by a two-digit index followed by SHOPDRAGITEM, such as
    /// 01SHOPDRAGITEM.
    /// </summary>
    const string Item = "DragShopItemList/DragUIPanel/";
    readonly LobbyGame _game;

    public ShopTests(LobbyGame game)
    {
        _game = game;
    }

    /// <summary>Opens the shop on a tab (Check_Hero, Check_CaratShop, Check_Etc, ...).</summary>
    void OpenShop(string tab)
    {
        // The wait steps give the game frames to open each panel before the next click.
        _game.Session.Type("wait 30", "send MainBtnShop OnClick", "wait 20", "send UIM_Shop/" + tab + " OnClick", "wait 20");
    }

    void CloseShop()
    {
        // OK is sent to a message box first; then the shop's close button is pressed.
        _game.Session.Type("send MsgBtnOK OnClick", "wait 5", "send UIM_Shop/CloseButton OnClick", "wait 20");
    }

    static string Field(string screen, string name)
    {
        // A line such as `    CaratMount "70"` gives 70; the value is returned without quotes, or
        // null when no line starts with the name.
        Match m = Regex.Match(screen, "^ *" + name + " \"([^\"]*)\"", RegexOptions.Multiline);
        return m.Success ? m.Groups[1].Value : null;
    }

    [Fact]
    public void ACaratSummonCostsTheRowsCaratsAndGivesAHero()
    {
        // Starting from 100 carats, row 01 costs 30 carats, which leaves 70.
        _game.Chat("@cash 100");
        OpenShop("Check_Hero");
        // The offset is taken before the click, so WaitFor reads only this purchase's lines.
        int from = _game.Server.Output.Length;
        _game.Session.Type("send " + Item + "01SHOPDRAGITEM OnClick", "wait 10");
        Assert.Contains("Carat Summon", _game.Screen(5));
        _game.Session.Type("send MsgBtnOK OnClick");
        // WaitFor returns the log from the offset up to the matching line, so the ShopItem line is
        // checked inside it.
        string log = _game.Server.WaitFor(@"-> Packet_AddHeroAck", from);
        Assert.Contains("ShopItem 2 Carat Summon (Hero, 30 carats, 0 honor) -> result 0, carats 70", log);
        Assert.Equal("70", Field(_game.Screen(30), "CaratMount"));
        CloseShop();
    }

    [Fact]
    public void TooFewCaratsRefuseAGoldPackAndEnoughBuyIt()
    {
        // Five carats is less than the pack's 10, and the message shows both numbers: needed 10,
        // held 5.
        _game.Chat("@cash 5");
        _game.Chat("@gold 1000");
        OpenShop("Check_CashShop");
        int from = _game.Server.Output.Length;
        _game.Session.Type("send " + Item + "00SHOPDRAGITEM OnClick", "wait 10");
        Assert.Contains("Text \"Not Enough Carat 10 5\"", _game.Screen(5));
        _game.Session.Type("send MsgBtnCancel OnClick", "wait 5");
        // Cancelling the message sends no purchase request to the server.
        Assert.DoesNotContain("PurchaseShopItemReq", _game.Server.Output.Substring(from));

        // With 40 carats the pack costs 10, leaving 30; gold goes from 1000 to 11,000, so the pack
        // gives 10,000.
        _game.Chat("@cash 40");
        from = _game.Server.Output.Length;
        // The tab is clicked again to reload the rows before the second attempt.
        _game.Session.Type("send UIM_Shop/Check_CashShop OnClick", "wait 20", "send " + Item + "00SHOPDRAGITEM OnClick", "wait 10", "send MsgBtnOK OnClick");
        string log = _game.Server.WaitFor(@"-> Packet_ExchangeGoldCaratAck", from);
        Assert.Contains("ShopItem 3 Gold Pack (Gold, 10 carats, 0 honor) -> result 0, carats 30", log);
        string screen = _game.Screen(30);
        Assert.Equal("11,000", Field(screen, "GoldMount"));
        Assert.Equal("30", Field(screen, "CaratMount"));
        CloseShop();
    }

    [Fact]
    public void ATakenFreeSummonShowsTheTimeToItsReset()
    {
        // Row 03 is the free novice summon; once it is taken, its description counts down to the
        // reset, for example 5h 30m.
        OpenShop("Check_Hero");
        int from = _game.Server.Output.Length;
        _game.Session.Type("send " + Item + "03SHOPDRAGITEM OnClick", "wait 10", "send MsgBtnOK OnClick");
        _game.Server.WaitFor(@"-> Packet_TermProductInfoAck", from);
        Assert.Matches(@"Desc ""Novice Hero Random Reset Desc \d+[hms]( \d+[ms])?""", _game.Screen(30));
        CloseShop();
    }

    [Fact]
    public void AFreeSummonTakenIsChargedAfterANewLoginTheSameDay()
    {
        using LobbyGame other = _game.Another();
        // A new guest's first shop visit opens the recommendation popup, so these steps close it
        // before reaching the Hero tab.
        string[] novice = { "wait 30", "send MainBtnShop OnClick", "wait 20", "send Popup_Recommendation/CloseButton OnClick", "wait 20",
            "send UIM_Shop/Check_Hero OnClick", "wait 20", "send " + Item + "03SHOPDRAGITEM OnClick", "wait 10" };
        int from = other.Server.Output.Length;
        other.Session.Type(novice);
        other.Session.Type("send MsgBtnOK OnClick");
        // The first summon costs 0 carats.
        other.Server.WaitFor(@"ShopItem 7 Novice Summon \(NoviceRandomHero, 0 carats", from);

        // The same device again: the server sends the day's buys at login.
        using GameSession again = other.StartAgain();
        again.Type(novice);
        Assert.Contains("Text \"Shop Confirm Buy \"Novice Summon\"  Shop Buy Carat 30 \"", again.Screen(5));
    }

    [Fact]
    public void ARealMoneyPurchaseIsNotPaidHereAndGivesNoCarats()
    {
        _game.Chat("@cash 100");
        // Row 00 on the carat tab is a real-money product, carat_30.
        OpenShop("Check_CaratShop");
        int from = _game.Server.Output.Length;
        _game.Session.Type("send " + Item + "00SHOPDRAGITEM OnClick", "wait 10", "send MsgBtnOK OnClick");
        _game.Server.WaitFor(@"CaratShopItem carat_30 -> purchase key \d+ \(waits for the store\)", from);
        // The store stand-in answers purchaseFailedEvent: the game shows the failure and offers to try again.
        string screen = _game.Screen(60);
        Assert.Contains("Text \"Shop Try Again Purchase\"", screen);
        // The carats stay at 100, and no store result ever reaches the server.
        Assert.Equal("100", Field(screen, "CaratMount"));
        Assert.DoesNotContain("PurchaseStoreItemResult", _game.Server.Output.Substring(from));
        // Cancel turns down the offer to try again.
        _game.Session.Type("send MsgBtnCancel OnClick", "wait 30");
        CloseShop();
    }

    [Fact]
    public void ACouponGivesItsPresentOnceAnUnknownOneIsRefused()
    {
        OpenShop("Check_Hero");
        int from = _game.Server.Output.Length;
        var screens = new System.Collections.Generic.List<string>();
        // The same code is used twice and then an unknown one, giving Success, Used and NotExist
        // in turn.
        foreach (string code in new[] { "GOLDRUSH00005000", "GOLDRUSH00005000", "NOSUCHCOUPON0000" })
        {
            _game.Session.Type("send UIM_Shop/CouponBtn OnClick", "wait 10", "input InputUI/Input " + code, "send InputUI/BtnOK OnClick");
            _game.Server.WaitFor(@"coupon " + code + " -> ", from);
            // The offset moves after each attempt; otherwise the repeated code's first log line
            // would satisfy the second wait.
            from = _game.Server.Output.Length;
            // The screen is captured before its message is dismissed.
            screens.Add(_game.Screen(20));
            _game.Session.Type("send MsgBtnOK OnClick", "send InputUI/BtnCancel OnClick", "wait 5");
        }
        string log = _game.Server.Output;
        Assert.Contains("coupon GOLDRUSH00005000 -> Success", log);
        Assert.Contains("present Gold 5000 from Shop to player", log);
        Assert.Contains("coupon GOLDRUSH00005000 -> Used", log);
        Assert.Contains("coupon NOSUCHCOUPON0000 -> NotExist", log);
        Assert.Contains("Text \"Successed Input Coupon\"", screens[0]);
        Assert.Contains("Text \"Used Coupon\"", screens[1]);
        Assert.Contains("Text \"Not Exist Coupon\"", screens[2]);
        CloseShop();
    }

    [Fact]
    public void TheLegendHeroShopSellsAHeroAtTheBuysPriceAndResetsForCarats()
    {
        // 500 carats cover both the buy and the reset: 500 − 50 = 450, then 450 − 10 = 440.
        _game.Chat("@cash 500");
        int from = _game.Server.Output.Length;
        OpenShop("Check_Hero");
        // Opening the Hero tab loads legend shop 30, which the buy below needs.
        _game.Server.WaitFor(@"legend shop 30 -> result 0", from);
        _game.Session.Type("wait 20", "send " + Item + "02SHOPDRAGITEM OnClick", "wait 10", "send MsgBtnOK OnClick");
        // The lazy multi-line pattern runs from the ShopItem 30 line to the ack, so the AddHeroAck
        // in between is part of the returned log.
        string log = _game.Server.WaitFor(@"ShopItem 30 [^\n]*\n(?:.*\n)*?.*-> Packet_GetLegendHeroRandomShopAck", from);
        Assert.Contains("ShopItem 30 Legend Recruits (LegendRandomHero, 50 carats, 0 honor) -> result 0, carats 450", log);
        Assert.Contains("-> Packet_AddHeroAck", log);
        // The next buy costs the data's second LegendRandomHeroBuyCost.
        Assert.Contains("Price \"80\"", _game.Screen(30));

        from = _game.Server.Output.Length;
        // The refresh button on row 02 asks to reset the shop; the message names its cost, 10
        // carats.
        _game.Session.Type("send " + Item + "02SHOPDRAGITEM/LegendHeroInvite/Btn_Refresh OnClick", "wait 10");
        Assert.Contains("Text \"Legend Hero Random Reset Message 10 Legend Recruits\"", _game.Screen(5));
        _game.Session.Type("send MsgBtnOK OnClick");
        Assert.Contains("legend shop 30 reset for 10 carats -> result 0", _game.Server.WaitFor(@"legend shop 30 reset", from));
        Assert.Equal("440", Field(_game.Screen(30), "CaratMount"));
        CloseShop();
    }

    [Fact]
    public void ABannerButtonOpensTheShopOnItsItem()
    {
        // The banner opens on a session's first shop visit (a new guest's); button 2 names ShopItem 5 (OtherData ShopQuickBannerKey2).
        using LobbyGame other = _game.Another();
        other.Session.Type("wait 30", "send MainBtnShop OnClick", "wait 20");
        Assert.Contains("\n      Popup_Recommendation\n", other.Screen(20));
        other.Session.Type("send Popup_Recommendation/Button_02 OnClick", "wait 20");
        string screen = other.Screen(30);
        Assert.DoesNotContain("Popup_Recommendation\n", screen);
        // The shop opened on the Item tab with ShopItem 5's row, and the popup is gone.
        Assert.Contains("Check_Item [on]", screen);
        Assert.Contains("Name \"Equipment Box\"", screen);
    }

    [Fact]
    public void ANicknameTicketRefusesATakenNameAndRenamesForItsCarats()
    {
        using LobbyGame other = _game.Another();
        // The second guest buys the name first and gets result 0; the shared guest then asks for
        // the same name and gets result 1.
        foreach ((LobbyGame game, string name) in new[] { (other, "Takenname"), (_game, "Takenname") })
        {
            game.Chat("@cash 100");
            int from = game.Server.Output.Length;
            game.Session.Type("wait 30", "send MainBtnShop OnClick", "wait 20", "send UIM_Shop/Check_Etc OnClick", "wait 20",
                "send " + Item + "00SHOPDRAGITEM OnClick", "wait 10", "input InputUI/Input " + name, "send InputUI/BtnOK OnClick",
                "wait 10", "send MsgBtnOK OnClick");
            // The pattern accepts any result digit, so both outcomes end the wait.
            game.Server.WaitFor(@"nickname " + name + @" for 20 carats -> result \d", from);
        }
        // The other guest took the name first (it is renamed: the game shows CHANGE NICKNAME, whose OK logs out).
        string log = _game.Server.Output;
        Assert.Contains("nickname Takenname for 20 carats -> result 0", log);
        Assert.Contains("nickname Takenname for 20 carats -> result 1", log);
        Assert.Contains("Text \"This nickname is already taken.\"", _game.Screen(20));
        // The taken-name message and the input box are closed before the shop.
        _game.Session.Type("send MsgBtnOK OnClick", "send InputUI/BtnCancel OnClick", "wait 5");
        CloseShop();
    }
}

/// <summary>
/// A test's own call into the game's process: the runtime runs this hook before the game's Main when
/// the test names this assembly in DOTNET_STARTUP_HOOKS, and it lets one purchase of carat_30 through
/// the store stand-in (GoogleIAB.AllowTestPurchase). Nothing of the game or the stand-ins reads a
/// setting for it.
/// </summary>
internal static class StartupHook
{
    /// <summary>
    /// The runtime finds the hook by the type name StartupHook with no namespace and this exact
    /// signature, so renaming it or moving it into a namespace stops it from running.
    /// </summary>
    public static void Initialize()
    {
        GoogleIAB.AllowTestPurchase("carat_30");
    }
}

/// <summary>
/// This class has its own server, web server and host, so the startup hook reaches only this game's
/// process and not the shared lobby.
/// </summary>
public class ShopPaidPurchaseTests
{
    [Fact]
    public void APurchaseTheTestAllowedIsPaidAndCreditsTheProductsCarats()
    {
        using var server = new GameServerProcess();
        using var web = new PatchWebServer();
        // The web server's ver.txt points server1 at this game server.
        web.SetVer("server1", server.VerLine());
        using var host = new GameHost(web);
        // The variable is set before Start, so the new process inherits it.
        host.Environment["DOTNET_STARTUP_HOOKS"] = typeof(StartupHook).Assembly.Location;
        using GameSession game = host.Start();
        int from = server.Output.Length;
        game.Type(LobbyGame.NewGuest);
        // A new guest can take up to 90 seconds to finish player info, and clearing the tutorials
        // up to 60 more.
        server.WaitFor(@"-> Packet_PlayerInfoFinishAck", from, 90);
        game.Type("input " + LobbyGame.ChatInput + " @tutorialclearall", "send " + LobbyGame.ChatInput + " OnSubmit");
        server.WaitFor(@"-> Packet_ActiveMainSceneAck", from, 60);
        LobbyGame.CloseEventPage(game);

        game.Type("wait 30", "send MainBtnShop OnClick", "wait 20", "send UIM_Shop/Check_CaratShop OnClick", "wait 20",
            "send DragShopItemList/DragUIPanel/00SHOPDRAGITEM OnClick", "wait 10", "send MsgBtnOK OnClick");
        string log = server.WaitFor(@"-> Packet_PurchaseStoreItemResultAck", from);
        // The allowed carat_30 purchase is confirmed with order TEST.1 and credits 30 carats; the
        // screen's 130 means the guest held 100 before.
        Assert.Matches(@"order TEST\.1, store result 0 -> result 0, \+30 carats", log);
        string screen = game.Screen(30);
        Assert.Contains("Text \"Shop Succeed Buy Carat\"", screen);
        Assert.Contains("CaratMount \"130\"", screen);
    }
}
