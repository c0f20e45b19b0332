using System;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Two guests on one game server kept in the lobby: A ("Tutorial", the placeholder name every new
/// character gets) and B, renamed "Bobby" with the shop's nickname ticket (the game logs out after a
/// new name; B logs in again with the same device). MakeFriends runs the request and the acceptance
/// once, through both games' friend screens.
/// </summary>
public sealed class TwoGuests : IDisposable
{
    public const string BName = "Bobby";
    public readonly LobbyGame A;
    public readonly LobbyGame B;
    public string RequestLog, AcceptLog, AcceptScreen, AFriendScreen;

    public TwoGuests()
    {
        A = new LobbyGame();
        B = A.Another();
        B.Chat("@cash 100");
        int from = B.Server.Output.Length;
        B.Session.Type("wait 30", "send MainBtnShop OnClick", "wait 20", "send UIM_Shop/Check_Etc OnClick", "wait 20",
            "send DragShopItemList/DragUIPanel/00SHOPDRAGITEM OnClick", "wait 10", "input InputUI/Input " + BName,
            "send InputUI/BtnOK OnClick", "wait 10", "send MsgBtnOK OnClick");
        B.Server.WaitFor(@"nickname " + BName + " for \\d+ carats -> result 0", from);
        from = B.Server.Output.Length;
        int shown = B.Session.Output.Length;
        B.Session.Type("wait 20", "send MsgBtnOK OnClick", "wait 200", "send UI_Login_Root/UIL_Login/ValreVoStart OnClick");
        // The next login counts the day's attendance: its calendar (event scene) comes first.
        B.Server.WaitFor(@"-> Packet_PlayerInfoFinishAck", from, 60);
        B.Session.Type("wait 90", "send UI_Event/UIE_Event/UIE_Event_Attendance/CloseButton OnClick");
        B.Server.WaitFor(@"-> Packet_ActiveMainSceneAck", from, 60);
        LobbyGame.CloseEventPage(B.Session, shown);
        B.Session.Type("wait 30");
    }

    /// <summary>The friend screen's list part (BtnList, BtnTakeReq, BtnGiveReq): the list the server sends.</summary>
    public static string OpenFriends(LobbyGame game, string part)
    {
        // The friend screen keeps its list 5 seconds before it asks the server again.
        game.Session.Type("wait 170", "send MainBtnFriend OnClick", "wait 30", "send UIM_Friend/" + part + " OnClick");
        return game.Screen(60);
    }

    /// <summary>The path of the friend card (NNFRIENDINFO) on the screen whose button reads <paramref name="state"/>.</summary>
    public static string Card(string screen, string state)
    {
        // The friend list (its honor tab) is DragHonorFriendList; the requests are DragFriendList.
        Match m = Regex.Match(screen, @"^  (Drag\w*FriendList)\n(?: {4,}.*\n)*? +(\d\dFRIENDINFO)\n(?: {8,}.*\n)*? {8}ButtonLabel ""Friend State " + state + "\"", RegexOptions.Multiline);
        Assert.True(m.Success, "no card " + state + " in:\n" + screen);
        return m.Groups[1].Value + "/DragUIPanel/" + m.Groups[2].Value;
    }

    public static void CloseFriends(LobbyGame game)
    {
        // The friend screen's close button goes on to the shop (fcUIM_Friend), whose close button to the lobby.
        game.Session.Type("send UIM_Friend/ListPanelCloseButton OnClick", "wait 20", "send UIM_Shop/CloseButton OnClick", "wait 20");
    }

    bool _friends;

    public void MakeFriends()
    {
        if (_friends)
            return;
        _friends = true;
        int from = A.Server.Output.Length;
        A.Session.Type("wait 30", "send MainBtnFriend OnClick", "wait 30", "send UIM_Friend/BtnFindFriend OnClick", "wait 20",
            "input SearchInput/Input_limit " + BName, "send SearchInput/SearchButton OnClick", "wait 30",
            "send DragSearchFriendList/DragUIPanel/00SEARCHFRIENDINFO/RequestFriend OnClick", "wait 10", "send MsgBtnOK OnClick");
        RequestLog = A.Server.WaitFor(@"request " + BName + " -> result \\d+", from);
        A.Session.Type("send SearchPanelCloseButton OnClick", "wait 10");
        CloseFriends(A);

        from = B.Server.Output.Length;
        AcceptScreen = OpenFriends(B, "BtnTakeReq");
        B.Session.Type("send " + Card(AcceptScreen, "Receive") + "/ButtonSpr OnClick", "wait 10", "send MsgBtnOK OnClick");
        AcceptLog = B.Server.WaitFor(@"accept \d+ -> result \d+", from);
        CloseFriends(B);

        AFriendScreen = OpenFriends(A, "BtnList");
        CloseFriends(A);
    }

    public void Dispose()
    {
        B.Dispose();
        A.Dispose();
    }
}

// The mail and friend jobs between two guests of one server (TwoGuests).
public class FriendTests : IClassFixture<TwoGuests>
{
    readonly TwoGuests _two;

    public FriendTests(TwoGuests two)
    {
        _two = two;
    }

    const string HonorExchange = "UIM_Friend/UIM_FriendPanel/HonorExchangePanel";

    static string Field(string screen, string name)
    {
        Match m = Regex.Match(screen, "^ *" + name + " \"([^\"]*)\"", RegexOptions.Multiline);
        return m.Success ? m.Groups[1].Value : null;
    }

    [Fact]
    public void ARequestWaitsInTheOthersListAndTheFriendshipShowsOnBothSides()
    {
        _two.MakeFriends();
        Assert.Contains("request " + TwoGuests.BName + " -> result 0", _two.RequestLog);
        // B's received requests show A; B accepts; A's friend list shows B.
        Assert.Contains("ButtonLabel \"Friend State Receive\"", _two.AcceptScreen);
        Assert.Contains("Tutorial\"", _two.AcceptScreen);
        Assert.Matches(@"accept \d+ -> result 0", _two.AcceptLog);
        Assert.Contains(TwoGuests.BName + "\"", _two.AFriendScreen);
    }

    [Fact]
    public void ARequestToAFriendIsRefused()
    {
        _two.MakeFriends();
        LobbyGame b = _two.B;
        int from = b.Server.Output.Length;
        b.Session.Type("wait 30", "send MainBtnFriend OnClick", "wait 30", "send UIM_Friend/BtnFindFriend OnClick", "wait 20",
            "input SearchInput/Input_limit Tutorial", "send SearchInput/SearchButton OnClick", "wait 30",
            "send DragSearchFriendList/DragUIPanel/00SEARCHFRIENDINFO/RequestFriend OnClick", "wait 10", "send MsgBtnOK OnClick");
        Assert.Contains("request Tutorial -> result 9", b.Server.WaitFor(@"request Tutorial -> result \d+", from));
        Assert.Contains("Text \"Friend Aleady\"", b.Screen(20));
        b.Session.Type("send MsgBtnOK OnClick", "send SearchPanelCloseButton OnClick", "wait 10");
        TwoGuests.CloseFriends(b);
    }

    [Fact]
    public void ASearchForAnUnknownNameFindsNobody()
    {
        LobbyGame a = _two.A;
        int from = a.Server.Output.Length;
        a.Session.Type("wait 30", "send MainBtnFriend OnClick", "wait 30", "send UIM_Friend/BtnFindFriend OnClick", "wait 20",
            "input SearchInput/Input_limit Nobody99", "send SearchInput/SearchButton OnClick");
        a.Server.WaitFor(@"search Nobody99 -> none", from);
        Assert.Contains("Text \"Friend Not Search Friend\"", a.Screen(30));
        a.Session.Type("send MsgBtnOK OnClick", "send SearchPanelCloseButton OnClick", "wait 10");
        // The GLOBAL service's Facebook button offers a guest the account upgrade.
        a.Session.Type("send UIM_Friend/BtnFacebookInvitation OnClick", "wait 10");
        Assert.Contains("Text \"FB Upgrade Account\"", a.Screen(5));
        a.Session.Type("send MsgBtnCancel OnClick", "wait 5");
        TwoGuests.CloseFriends(a);
    }

    [Fact]
    public void AFriendHelpsOnceADayAndTheHonorTabGivesAndTakesFromAll()
    {
        _two.MakeFriends();
        LobbyGame a = _two.A, b = _two.B;
        a.Chat("@honor 0");

        // B helps A (the card's give-honor button): the card shows it at once, and again when the
        // list is asked again (once a day).
        int from = b.Server.Output.Length;
        string card = TwoGuests.Card(TwoGuests.OpenFriends(b, "BtnList"), "Give Honor");
        b.Session.Type("send " + card + "/ButtonSpr OnClick", "wait 20");
        Assert.Matches(@"help \d+ -> result 0", b.Server.WaitFor(@"help \d+ -> result", from));
        b.Server.WaitFor(@"progress HelpFriend \+1 ", from); // Thursday's daily quest (DailyQuest 4)
        TwoGuests.Card(b.Screen(20), "Normal");
        TwoGuests.CloseFriends(b);
        TwoGuests.Card(TwoGuests.OpenFriends(b, "BtnList"), "Normal");
        TwoGuests.CloseFriends(b);

        // A's honor tab: give-to-all helps B back, and its card shows it at once; take-from-all
        // then takes B's help (HelpBuddyHonor honor) and the card turns to visits only.
        from = a.Server.Output.Length;
        string honor = TwoGuests.OpenFriends(a, "BtnList");
        Assert.Contains("HonorExchangePanel", honor);
        TwoGuests.Card(honor, "Give Honor");
        a.Session.Type("send " + HonorExchange + "/BtnSend OnClick");
        Assert.Contains("helped 1 friends", a.Server.WaitFor(@"helped \d+ friends", from));
        a.Server.WaitFor(@"progress HelpFriend \+1 ", from);
        TwoGuests.Card(a.Screen(20), "Take Honor");
        a.Session.Type("send " + HonorExchange + "/BtnReceive OnClick");
        Assert.Contains("took help of 1 friends: +10 honor, 10", a.Server.WaitFor(@"took help of \d+ friends", from));
        TwoGuests.Card(a.Screen(20), "Normal");
        TwoGuests.CloseFriends(a);
    }

    [Fact]
    public void AVisitShowsTheFriendsLevelAndHeroes()
    {
        _two.MakeFriends();
        LobbyGame a = _two.A;
        // B's deck heroes at level 7 tell B's heroes from A's own (level 1).
        _two.B.Chat("@herolevel 7");
        int from = a.Server.Output.Length;
        string list = TwoGuests.OpenFriends(a, "BtnList");
        Match card = Regex.Match(list, @"^ +(\d\dFRIENDINFO)$", RegexOptions.Multiline);
        Assert.True(card.Success, list);
        a.Session.Type("send DragHonorFriendList/DragUIPanel/" + card.Groups[1].Value + "/Photo OnClick");
        Assert.Contains("visit " + TwoGuests.BName + " -> level 1", a.Server.WaitFor(@"visit \w+ -> ", from));
        Assert.Contains("Level \"Lv.1 " + TwoGuests.BName + "\"", a.Screen(30).Split("VisitPanel")[1]);
        a.Session.Type("send UIM_Visit/MainBtnHero OnClick");
        a.Server.WaitFor(@"\d+ heroes of " + TwoGuests.BName, from);
        // The hero screen lists B's heroes; the visit's hero panel closes back to the visit, whose BackMain to the lobby.
        string heroes = a.Screen(60);
        Assert.Matches(@"DragHeroList\n(?: {4,}.*\n)*? +Level "" Lv\.7""", heroes);
        a.Session.Type("send VistHeroPanel/CloseButton OnClick", "wait 30", "send UIM_Visit/BackMain OnClick", "wait 30");
        Assert.Contains("UIM_Main", a.Screen(10));
    }

    [Fact]
    public void APresentInTheGiftBoxOpensIntoTheAccount()
    {
        LobbyGame a = _two.A;
        a.Chat("@gold 1000");
        string lobby = a.Screen(5);
        Assert.True(lobby.Contains("MainBtnShop"), lobby);
        int from = a.Server.Output.Length;
        a.Session.Type("wait 30", "send MainBtnShop OnClick", "wait 20", "send UIM_Shop/CouponBtn OnClick", "wait 10",
            "input InputUI/Input GOLDRUSH00005000", "send InputUI/BtnOK OnClick");
        a.Server.WaitFor(@"coupon GOLDRUSH00005000 -> Success", from);
        a.Session.Type("wait 20", "send MsgBtnOK OnClick", "wait 5", "send UIM_Shop/CloseButton OnClick", "wait 20",
            "send MainBtnPost OnClick", "wait 30", "send UIM_Mail/GiftButton OnClick");
        a.Server.WaitFor(@"page 1: 1 presents", from);
        string box = a.Screen(30);
        Assert.Contains("GiftIcon sprite=UI_Gift_Gold", box);
        Assert.Contains("Count \"5,000\"", box);
        a.Session.Type("send DragGiftList/DragUIPanel/00GIFTITEMINFO/TakeItButton OnClick");
        Assert.Contains("Gold 5000 -> result 0", a.Server.WaitFor(@"present \d+ .* -> result", from));
        string screen = a.Screen(30);
        Assert.Contains("Text \"Gold Obtain 5000\"", screen);
        Assert.Equal("6,000", Field(screen, "GoldMount"));
        a.Session.Type("send MsgBtnOK OnClick", "send UIM_Mail/CloseButton OnClick", "wait 20");
    }

    [Fact]
    public void ALineOnAFriendsGuestBookShowsInTheirs()
    {
        _two.MakeFriends();
        LobbyGame a = _two.A, b = _two.B;
        int from = a.Server.Output.Length;
        string list = TwoGuests.OpenFriends(a, "BtnList");
        Match card = Regex.Match(list, @"^ +(\d\dFRIENDINFO)$", RegexOptions.Multiline);
        Assert.True(card.Success, list);
        // The visit's post button opens the friend's guest book; A writes a line on it.
        a.Session.Type("send DragHonorFriendList/DragUIPanel/" + card.Groups[1].Value + "/Photo OnClick", "wait 40",
            "send UIM_Visit/MainBtnPost OnClick", "wait 40");
        a.Server.WaitFor(@"guest book of " + TwoGuests.BName + ", page 1", from);
        a.Session.Type("input UIM_Mail/ChatInput Hello from A", "send UIM_Mail/WriteButton OnClick");
        Assert.Matches(@"on the guest book of " + TwoGuests.BName + @": ""Hello from A"" -> line [1-9]", a.Server.WaitFor(@"on the guest book of", from));
        a.Session.Type("wait 20", "send UIM_Mail/CloseButton OnClick", "wait 30", "send UIM_Visit/BackMain OnClick", "wait 30");

        // B's own guest book (the post button) shows it.
        from = b.Server.Output.Length;
        b.Session.Type("wait 30", "send MainBtnPost OnClick");
        b.Server.WaitFor(@"guest book of " + TwoGuests.BName + @", page 1: [1-9]", from);
        string book = b.Screen(30);
        Assert.True(book.Contains("Hello from A"), book);
        b.Session.Type("send UIM_Mail/CloseButton OnClick", "wait 20");
    }

    [Fact]
    public void CaratsGoToAFriendsGiftBoxOnlyFromTheLevelGateOn()
    {
        _two.MakeFriends();
        LobbyGame a = _two.A, b = _two.B;
        int from = a.Server.Output.Length;
        a.Session.Type("wait 30", "send MainBtnShop OnClick", "wait 20", "send UIM_Shop/CouponBtn OnClick", "wait 10",
            "input InputUI/Input WELCOME050CARATS", "send InputUI/BtnOK OnClick");
        a.Server.WaitFor(@"coupon WELCOME050CARATS -> Success", from);
        a.Session.Type("wait 20", "send MsgBtnOK OnClick", "wait 5", "send UIM_Shop/CloseButton OnClick", "wait 20",
            "send MainBtnPost OnClick", "wait 30", "send UIM_Mail/GiftButton OnClick", "wait 30");
        // Below CaratPresentPlayerLevel the gift box refuses to give.
        a.Session.Type("send DragGiftList/DragUIPanel/00GIFTITEMINFO/GifttButton OnClick");
        Assert.Contains("Text \"Carat Present Level Limit 10\"", a.Screen(20));
        a.Session.Type("send MsgBtnOK OnClick", "send UIM_Mail/CloseButton OnClick", "wait 20");

        a.Level(10);
        from = a.Server.Output.Length;
        a.Session.Type("wait 30", "send MainBtnPost OnClick", "wait 30", "send UIM_Mail/GiftButton OnClick", "wait 30",
            "send DragGiftList/DragUIPanel/00GIFTITEMINFO/GifttButton OnClick", "wait 40");
        string friends = a.Screen(10);
        Match card = Regex.Match(friends, @"^ +(\d\dFRIENDINFO)$", RegexOptions.Multiline);
        Assert.True(card.Success, friends);
        a.Session.Type("send DragFriendList/DragUIPanel/" + card.Groups[1].Value + "/GifttButton OnClick", "wait 10", "send MsgBtnOK OnClick");
        Assert.Matches(@"carat present \d+ to \d+ \(giver level 10, gate 10\) -> result 0", a.Server.WaitFor(@"carat present \d+ to", from));
        Assert.Contains("Text \"Carat Present Succeed\"", a.Screen(20));
        a.Session.Type("send MsgBtnOK OnClick", "send UIM_Mail/CloseButton OnClick", "wait 20");

        // B's gift box holds the carats from A as a carat present, with the days it is kept and no
        // give button (it is not given on again).
        from = b.Server.Output.Length;
        b.Session.Type("wait 30", "send MainBtnPost OnClick", "wait 30", "send UIM_Mail/GiftButton OnClick");
        b.Server.WaitFor(@"page 1: [1-9] presents", from);
        string box = b.Screen(30);
        Assert.True(box.Contains("A present from Tutorial") && box.Contains("Count \"50\""), box);
        Assert.Contains("Delete Gift Message Day ", box);
        Assert.DoesNotContain("GifttButton", box);
        b.Session.Type("send UIM_Mail/CloseButton OnClick", "wait 20");
    }

    [Fact]
    public void AnInviteToAFacebookFriendReachesTheServerAndIsCounted()
    {
        LobbyGame a = _two.A;
        const string Invite = "GlobalUI/InformationPanel/Information/Invite", Panel = "UI_Main/Panel_InviteFriendPanel_FaceBook2";
        // The test's own Facebook user with two friends; the first opening asks for the friend permission.
        int from = a.Server.Output.Length;
        a.Session.Type("facebook 1000234567811 token-invite 200001:Ann,200002:Bob", "wait 30", "send " + Invite + " OnClick");
        a.Server.WaitFor(@"\d+ invited", from);
        a.Session.Type("wait 30", "send " + Panel + "/BTN_Close OnClick", "wait 20", "send " + Invite + " OnClick");
        string list = a.Screen(60);
        Assert.True(list.Contains("LevelID \"Ann\"") && list.Contains("LevelID \"Bob\""), list);
        a.Session.Type("send " + Panel + "/BTN_Send OnClick");
        Assert.Contains("invited 200001 -> result 0, 1 invited", a.Server.WaitFor(@"invited 200001 -> ", from));
        Assert.Contains("Text \"Friend Invite Complete\"", a.Screen(20));
        // Opened again, the invited friend's row has its invite button off.
        a.Session.Type("send MsgBtnOK OnClick", "send " + Panel + "/BTN_Close OnClick", "wait 20", "send " + Invite + " OnClick");
        Assert.Matches(@"LIST_INVITEFRIENDLIST_FACEBOOK2\n( {8}.*\n)*? {8}InvitationButton \[button\] \[disabled\]\n( {8}.*\n)*? {8}LevelID ""Ann""\n", a.Screen(60));
        a.Session.Type("send " + Panel + "/BTN_Close OnClick", "wait 20", "facebook");
    }
}
