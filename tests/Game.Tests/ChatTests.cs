using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The chat jobs from the lobby (LobbyGame: a new guest kept in the lobby by @tutorialclearall): the
// chat's admin commands, chat lines between two guests and rooms, the server's pushed notices, the main
// notice and FAQ page, and the lines the chat window sends nowhere.
public class ChatTests : IClassFixture<LobbyGame>
{
    private readonly LobbyGame _game;

    public ChatTests(LobbyGame game)
    {
        _game = game;
    }

    // The lobby opens with the package shop's popup, which hides the chat button; its X closes it, and
    // the chat button opens the chat window (its lines: ChatPanel/Chat/ChatTextList).
    private static string OpenChat(LobbyGame game)
    {
        string screen = game.Screen(5);
        if (screen.Contains("\n  ChatPanel\n    Chat\n"))
            return screen;
        game.Session.Type("send UI_Main/UIM_Main/UIM_PackageShop/X_Button OnClick", "wait 5", "send ChatPanel/ChatPanelToggleButton OnClick");
        screen = game.Screen(5);
        Assert.Contains("\n  ChatPanel\n    Chat\n", screen);
        return screen;
    }

    private static string ChatLines(string screen)
    {
        Match lines = Regex.Match(screen, @"\n      ChatTextList ""([^""]*)""", RegexOptions.Singleline);
        return lines.Success ? lines.Groups[1].Value : string.Empty;
    }

    [Fact]
    public void AdminCommandsChangeTheAccountAndTheInformationBarShowsIt()
    {
        _game.Chat("@gold 50000");
        _game.Chat("@exp 28500"); // 100 + 400 + ... + 8100 exp: level 1 to 10
        // `@level N` sends no number (fcPacketHandler_Admin): one level up.
        Assert.Contains("admin level 0 0 0 -> level 11", _game.Chat("@level 5"));
        string hero = _game.Chat("@hero 1004");
        Assert.Matches(@"-> Packet_AddHeroAck", hero);
        Assert.Matches(@"admin hero 0 1004 0 -> hero 1004 id \d+", hero);
        Assert.Contains("_NET_RECV_ : type(10311)", _game.Session.Output);
        // A name the data has no hero of goes as no hero (fcGameAdmin once threw on it and sent nothing).
        Assert.Contains("admin hero 0 0 0 -> no hero 0 in the data", _game.Chat("@hero Nobody"));

        string screen = _game.Screen();
        // @tutorialclearall keeps the new guest in the lobby; every tutorial done shows the nickname.
        Assert.Contains("\nMainSceneObject\n", screen);
        Assert.DoesNotContain("TutorialBattle", screen);
        Assert.Matches(@"      Level ""Lv\.11 \w+""\n", screen);
        Assert.Contains("      GoldMount \"50,000\"\n", screen);
    }

    [Fact]
    public void TwoGuestsInOneRoomSeeEachOthersLinesAndNotAfterOneMovesToAnotherRoom()
    {
        using LobbyGame other = _game.Another();
        OpenChat(_game);
        OpenChat(other);

        _game.Chat("hello from the first guest");
        other.Chat("hello from the second guest");
        Assert.Matches(@"chat '-1' \w+: hello from the second guest -> 2 players", _game.Server.Output);
        foreach (LobbyGame guest in new[] { _game, other })
        {
            string lines = ChatLines(guest.Screen());
            // The first line is the login's registration notice (fcUILabelLimit once threw on it).
            Assert.Contains("[ffff00]Chat Registered Channel 1 ", lines);
            Assert.Contains("[-] hello from the first guest", lines);
            Assert.Contains("[-] hello from the second guest", lines);
        }

        // The second guest moves to room 7: the channel label shows it, and the first guest's next
        // line no longer reaches it.
        other.Session.Type("input ChatPanel/Chat/ChannelInput 7", "send ChatPanel/Chat/ChannelMoveButton OnClick");
        _game.Server.WaitFor(@"move to chat room '-7' -> result 0");
        string moved = _game.Chat("only the first room hears this");
        Assert.Contains("-> 1 players", moved);
        string otherScreen = other.Screen();
        Assert.Contains("      ChannelDP \"-7\"\n", otherScreen);
        Assert.Contains("Chat Registered Channel 7 ", ChatLines(otherScreen));
        Assert.DoesNotContain("only the first room", ChatLines(otherScreen));
        Assert.Contains("[-] only the first room hears this", ChatLines(_game.Screen()));
    }

    [Fact]
    public void ConsoleNoticesShowInTheNotifyBarAndTheChat()
    {
        OpenChat(_game);
        int from = _game.Server.Output.Length;
        _game.Server.Command("announce The server restarts at noon");
        _game.Server.WaitFor(@"announce The server restarts at noon -> \d+ players", from);
        string screen = _game.Screen(10);
        Assert.Contains("    GameNotifyMessage\n      Message \"The server restarts at noon\"\n", screen);
        Assert.Contains("[ffff00]The server restarts at noon", ChatLines(screen));

        // A world notice names a player and a hero of the data: the chat's herald list shows it.
        string name = Regex.Match(screen, @"      Level ""Lv\.\d+ (\w+)""").Groups[1].Value;
        _game.Server.Command("worldnotify 9 1004 " + name);
        _game.Server.WaitFor(@"worldnotify type 9: no such type", from);
        _game.Server.Command("worldnotify 0 1004 " + name);
        _game.Server.WaitFor(@"worldnotify 0 1004 " + name + @" -> \d+ players", from);
        Assert.Matches(@"HeraldTextList ""\[ffffff\]World Notify Hero .*Kael.* " + name + @"""", _game.Screen(10));
    }

    [Fact]
    public void ALegendHeroBoughtInAHeroEventIsToldToEveryPlayer()
    {
        string name = Regex.Match(OpenChat(_game), @"      Level ""Lv\.\d+ (\w+)""").Groups[1].Value;
        _game.Chat("@cash 1000");
        // GameEvent 3 (RARE_HERO_ONE_MORE_IN_SHOP 1): a hero bought comes with one more, in AddHeroListAck.
        int from = _game.Server.Output.Length;
        _game.Server.Command("event 3 60");
        string no = Regex.Match(_game.Server.WaitFor(@"GameServer event \d+: Hero One More", from), @"event (\d+):").Groups[1].Value;
        _game.Session.Type("wait 30", "send MainBtnShop OnClick", "wait 20", "send UIM_Shop/Check_Hero OnClick", "wait 20",
            "send DragShopItemList/DragUIPanel/04SHOPDRAGITEM OnClick", "wait 10", "send MsgBtnOK OnClick");
        // ShopItem 31 Legend Summon (Reward group 304: a Legend hero, Seraph): the game asks for the notice.
        string log = _game.Server.WaitFor(@"worldnotify 0 1006 " + name + @" -> \d+ players", from);
        Assert.Contains("heroes 1006 1006 (1 more: a hero event)", log);
        Assert.Contains("<- Packet_NotifyHeroReq", log);
        _game.Session.WaitFor(@"_NET_RECV_ : type\(10078\)", from: 0); // WorldNotifyAck
        _game.Server.Command("eventend " + no);
        _game.Session.Type("send EffectNotifyMessage/CloseButton OnClick", "wait 30", "send EffectNotifyMessage/CloseButton OnClick", "wait 30",
            "send UIM_Shop/CloseButton OnClick", "wait 20");
    }

    [Fact]
    public void TheMainNoticeShowsTheWebServersNoticeAndTheFaqButtonOpensTheFaqPage()
    {
        OpenChat(_game);
        string notice = File.ReadAllText(Path.Combine(_game.Web.Dir, "notice.txt")).Trim();
        _game.Session.Type("send UI_Main/UIM_Main/BTN_Notice OnClick");
        string screen = _game.Screen(60);
        Assert.Contains("  DragNotice\n    Label \"" + notice.Replace("\r", "").Split('\n')[0], screen);

        int from = _game.Session.Output.Length;
        _game.Session.Type("send UI_Main/UIM_Main/UIM_FAQPanel/OKButton OnClick", "send UI_Main/UIM_Main/MainBtnFAQ OnClick");
        string faq = Regex.Match(File.ReadAllText(Path.Combine(_game.Web.Dir, "ver.txt")), @"^faqurl=(.*)$",
            RegexOptions.Multiline).Groups[1].Value.Trim();
        _game.Session.WaitFor("WebViewObject.LoadURL: " + Regex.Escape(faq), from);
        _game.Session.Type("send WebViewObject Close");
    }

    [Fact]
    public void WhileTheFaqPageIsOpenTheLobbyTakesNoTouchUntilItsCloseButton()
    {
        int from = _game.Session.Output.Length;
        System.Threading.Thread.Sleep(1100); // fcUIM_Main takes one click a second (real time)
        _game.Session.Type("send UI_Main/UIM_Main/MainBtnFAQ OnClick");
        _game.Session.WaitFor("WebViewObject.LoadURL: ", from);
        _game.Session.Type("send UI_Main/UIM_Main/BTN_Notice OnClick");
        _game.Session.WaitFor("^send: input is off, no touch for UI_Main/UIM_Main/BTN_Notice$", from);
        _game.Session.Type("send WebViewObject Close", "wait 40", "send UI_Main/UIM_Main/BTN_Notice OnClick");
        Assert.Contains("  DragNotice\n", _game.Screen(60));
        _game.Session.Type("send UI_Main/UIM_Main/UIM_FAQPanel/OKButton OnClick");
    }

    [Fact]
    public void AnEmptyLineAndAnUnknownAdminCommandAreSentNowhere()
    {
        OpenChat(_game);
        int from = _game.Server.Output.Length;
        _game.Session.Type("send ChatPanel/ChatInput OnSubmit");
        _game.Session.Type("input ChatPanel/ChatInput @nosuchcommand 5", "send ChatPanel/ChatInput OnSubmit");
        string screen = _game.Screen(30);
        string log = _game.Server.Output.Substring(from);
        Assert.DoesNotContain("<- Packet_ChatReq", log);
        Assert.DoesNotContain("<- Packet_AdminCommandReq", log);
        Assert.DoesNotContain("nosuchcommand", ChatLines(screen));
        Assert.Contains("    ChatInput input=\"\"\n", screen);
    }
}
