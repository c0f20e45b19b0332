using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using IxlaBex;
using Xunit;

// The account jobs beyond the guest login: the game (Host) from the start against the game server
// stand-in and the patch web server, each in a process of its own. Each nested class shares its
// servers (and the accounts its fixture makes) among its tests; the classes run in parallel.
public class AccountTests
{
    static readonly string[] ToLogin = { "wait 200", "send StartSceneObject _ClickAccept", "wait 300" };

    // A new guest: the guest button, then OK on the guest-login message box.
    static readonly string[] NewGuest = ToLogin.Concat(new[] {
        "send UI_Login_Root/UIL_Login/GuestLoginButton OnClick", "wait 30", "send MsgBtnOK OnClick" }).ToArray();

    // The login screen's one start button of a device that has logged in before.
    static readonly string[] Again = ToLogin.Concat(new[] { "send UI_Login_Root/UIL_Login/ValreVoStart OnClick" }).ToArray();

    static string[] Lines(params IEnumerable<string>[] parts)
    {
        return parts.SelectMany(p => p).ToArray();
    }

    // Every 5 frames a screen (a new character is in the lobby only a moment before its prologue).
    static readonly string[] Screens = Enumerable.Range(0, 24).SelectMany(i => new[] { "wait 5", "screen" }).Concat(new[] { "quit" }).ToArray();

    // A character that has played the prologue counts the day's attendance at its next login: the
    // attendance calendar (event scene) comes first, and its close button goes on to the lobby.
    static readonly string[] CloseAttendance = { "wait 90", "send UI_Event/UIE_Event/UIE_Event_Attendance/CloseButton OnClick" };

    static bool ReachedLobby(string output)
    {
        return Regex.IsMatch(output.Replace("\r", ""), "^MainSceneObject$", RegexOptions.Multiline);
    }

    // The last screen printed (from its GlobalUI to the end).
    static string LastScreen(string output)
    {
        output = output.Replace("\r", "");
        int at = output.LastIndexOf("UI Root\n  GlobalObject", StringComparison.Ordinal);
        Assert.True(at >= 0, output);
        return output.Substring(at);
    }

    /// <summary>The two server stand-ins of one test class.</summary>
    public class Servers : IDisposable
    {
        public readonly GameServerProcess Server = new GameServerProcess();
        public readonly PatchWebServer Web = new PatchWebServer();

        public Servers()
        {
            Web.SetVer("server1", Server.VerLine());
        }

        /// <summary>A new guest on a device of its own; gives its publisher number (the account ID).</summary>
        public string NewGuestAccount(GameHost device)
        {
            int from = Server.Output.Length;
            device.Run(Lines(NewGuest, new[] { "wait 60", "quit" }));
            string log = Server.Output.Substring(from);
            Assert.Contains("   name Tutorial -> result 0", log);
            return Regex.Match(log, @"-> publisher no (\d+)").Groups[1].Value;
        }

        public virtual void Dispose()
        {
            Web.Dispose();
            Server.Dispose();
        }
    }

    public class FacebookLogin : IClassFixture<Servers>
    {
        readonly Servers _s;

        public FacebookLogin(Servers servers) { _s = servers; }

        [Fact]
        public void AFacebookUserLogsInWithItsIdAndTokenToAnAccountApartFromTheGuests()
        {
            using var guestDevice = new GameHost(_s.Web);
            string guest = _s.NewGuestAccount(guestDevice);
            using var device = new GameHost(_s.Web);
            int from = _s.Server.Output.Length;

            // The test's own call sets the Facebook stand-in's user; then the Facebook button.
            string output = device.Run(Lines(new[] { "facebook 1000234567890 token-abc" }, ToLogin,
                new[] { "send UI_Login_Root/UIL_Login/GlobalStart OnClick" }, Screens));

            string log = _s.Server.Output.Substring(from);
            Match account = Regex.Match(log, @"login id 1000234567890 \(publisher type 3\) -> publisher no (\d+)");
            Assert.True(account.Success, log);
            Assert.NotEqual(guest, account.Groups[1].Value);
            Assert.Contains("   platform user 1000234567890, token token-abc", log);
            Assert.Contains("   name Tutorial -> result 0", log);
            Assert.True(ReachedLobby(output), output);
        }

        [Fact]
        public void WithNobodySignedInTheFacebookLoginIsCancelledAndTheLoginScreenStays()
        {
            using var device = new GameHost(_s.Web);
            int from = _s.Server.Output.Length;

            string output = device.Run(Lines(ToLogin, new[] { "send UI_Login_Root/UIL_Login/GlobalStart OnClick", "wait 60", "screen", "quit" }));

            Assert.DoesNotContain("CheckAccountReq", _s.Server.Output.Substring(from));
            string screen = LastScreen(output);
            Assert.Contains("\n    GlobalStart\n", screen);
            Assert.Contains("\n    GuestLoginButton \"Login Guest Login\"\n", screen);
        }
    }

    public class LoginQueue : IClassFixture<Servers>
    {
        readonly Servers _s;

        public LoginQueue(Servers servers) { _s = servers; }

        [Fact]
        public void ALoginWaitsItsTurnWithItsPlaceShownThenGoesIn()
        {
            using var device = new GameHost(_s.Web);
            int from = _s.Server.Output.Length;
            _s.Server.Command("queue 2");
            try
            {
                using GameSession game = device.Start();
                game.Type(NewGuest);
                _s.Server.WaitFor("queued: 2 ahead", from);
                Assert.Contains("      Text \"Connecct Server Wait Count ", game.Screen(5));

                string log = _s.Server.WaitFor("-> Packet_PlayerInfoFinishAck", from);
                Assert.True(log.IndexOf("let in from the queue", StringComparison.Ordinal) < log.IndexOf("-> Packet_CheckAccountAck", StringComparison.Ordinal), log);
                Assert.Equal(2, Regex.Matches(log, "-> Packet_WaitInfoAck").Count);
            }
            finally
            {
                _s.Server.Command("queue 0");
            }
        }

        [Fact]
        public void CancellingTheWaitClosesTheConnectionAndTheLoginScreenStays()
        {
            using var device = new GameHost(_s.Web);
            int from = _s.Server.Output.Length;
            _s.Server.Command("queue 30");
            try
            {
                using GameSession game = device.Start();
                game.Type(NewGuest);
                _s.Server.WaitFor("queued: 30 ahead", from);
                Assert.Contains("      MsgBtnCancel [button]\n", game.Screen(5));

                game.Type("send MsgBtnCancel OnClick");

                string log = _s.Server.WaitFor("left the queue", from);
                Assert.Contains("closed by the client", log);
                Assert.DoesNotContain("-> Packet_CheckAccountAck", log);
                string screen = game.Screen(30);
                Assert.DoesNotContain("Wait Count", screen);
                Assert.Contains("\n    GuestLoginButton \"Login Guest Login\"\n", screen);
            }
            finally
            {
                _s.Server.Command("queue 0");
            }
        }
    }

    /// <summary>Two guests' accounts made one (console `merge`): one account with two characters of one name.</summary>
    public class MergedAccount : Servers
    {
        public readonly GameHost Device;
        readonly GameHost _other;

        public MergedAccount()
        {
            Device = new GameHost(Web);
            _other = new GameHost(Web);
            string first = NewGuestAccount(Device);
            string second = NewGuestAccount(_other);
            int from = Server.Output.Length;
            Server.Command("merge " + first + " " + second);
            Server.WaitFor("account " + first + " has 2 characters", from);
        }

        public override void Dispose()
        {
            Device.Dispose();
            _other.Dispose();
            base.Dispose();
        }
    }

    // The same device again: its account lists two characters (fcUIL_Account), both "Tutorial"; the
    // pick of the first asks for a new name (GetPlayerBasicInfoAck 200: the login screen's name panel).
    static readonly string[] PickFirstAndRename = {
        "wait 60", "screen", "send UI_Login_Root/UIL_Login/CharacterSelect/Account1 OnClick", "wait 30", "screen",
        "send MsgBtnOK OnClick" };

    static string[] TypeName(string name)
    {
        return new[] { "input UI_Login_Root/UIL_Login/Panel_NickName/Input_NickName " + name,
            "send UI_Login_Root/UIL_Login/Panel_NickName/OkButton OnClick", "wait 10", "send MsgBtnOK OnClick", "wait 30" };
    }

    public class PickOrRename : IClassFixture<MergedAccount>
    {
        readonly MergedAccount _s;

        public PickOrRename(MergedAccount account) { _s = account; }

        [Fact]
        public void ThePickedCharacterSharingItsNameIsRenamedAndEntersTheLobby()
        {
            int from = _s.Server.Output.Length;

            string output = _s.Device.Run(Lines(Again, PickFirstAndRename, TypeName("Alpha"), Screens));

            Assert.Contains("      Label_ID_Character2 \"LOGIN ACCOUNT DUPLICATEDCHARACTER Lv.1 Tutorial\"\n", output);
            Assert.Contains("      Text \"LOGIN ACCOUNT DUPLICATED INFO\"\n", output);
            string log = _s.Server.Output.Substring(from);
            Match rename = Regex.Match(log, @"character (\d+) name Alpha -> result 0");
            Assert.True(rename.Success, log);
            Assert.Contains("character " + rename.Groups[1].Value + " \"Tutorial\": name shared in the account -> result 200", log);
            Assert.True(log.IndexOf("-> Packet_PlayerInfoFinishAck", StringComparison.Ordinal) > rename.Index, log);
            Assert.True(ReachedLobby(output), output);
        }
    }

    public class TakenName : IClassFixture<MergedAccount>
    {
        readonly MergedAccount _s;

        public TakenName(MergedAccount account) { _s = account; }

        [Fact]
        public void ANameAnotherPlayerHasIsRefusedAndTheNamePanelStays()
        {
            using var third = new GameHost(_s.Web);
            _s.NewGuestAccount(third); // another player named "Tutorial"
            int from = _s.Server.Output.Length;

            string output = _s.Device.Run(Lines(Again, PickFirstAndRename, TypeName("Tutorial"), new[] { "screen", "quit" }));

            Assert.Matches(@"character \d+ name Tutorial -> result 2", _s.Server.Output.Substring(from));
            string screen = LastScreen(output);
            Assert.Contains("      Text \"This nickname is already taken.\"\n", screen);
            Assert.Contains("\n    Panel_NickName\n", screen);
            Assert.False(ReachedLobby(output), output);
        }
    }

    public class FacebookDeepLink : IClassFixture<Servers>
    {
        readonly Servers _s;

        public FacebookDeepLink(Servers servers) { _s = servers; }

        [Fact]
        public void APendingFacebookInvitationIsSentOnTheFirstLobbyEntry()
        {
            using var device = new GameHost(_s.Web);

            // The test's own call: the app was opened from a friend's app request.
            device.Run(Lines(new[] { "facebook-link https://fb.me/ixlabex?request_ids=123456789" }, NewGuest, new[] { "wait 90", "quit" }));

            string log = _s.Server.Output;
            // A guest is no Facebook user any player's app request went to: no inviter on record.
            Assert.Contains("   invitation 123456789: nobody invited this user -> is_success 1", log);
            Assert.True(log.IndexOf("<- Packet_InvitedFacebookFriendReq", StringComparison.Ordinal)
                > log.IndexOf("<- Packet_ActiveMainSceneReq", StringComparison.Ordinal), log);
        }
    }

    // The option panel in the lobby (the lobby's option button); its buttons are its children.
    const string Option = "GlobalUI/OptionPanelPanel/OptionPanel";
    // The input box (fcUIC_InputUI) as the code shows it, on the front panel.
    const string InputBox = "GlobalUI/FrontUIPanelPanel/FrontUIPanel/InputUI";

    static void OpenOptions(LobbyGame game)
    {
        // The lobby's buttons take no click in their first second.
        game.Session.Type("wait 40", "send UI_Main/UIM_Main/MainBtnOption OnClick");
        Assert.Contains("\n    OptionPanel\n", game.Screen(10));
    }

    public class LinkGuestToFacebook : IClassFixture<LobbyGame>
    {
        readonly LobbyGame _game;

        public LinkGuestToFacebook(LobbyGame game) { _game = game; }

        [Fact]
        public void TheGuestsAccountBecomesTheFacebookUsersAndItsFacebookLoginGetsTheSameCharacter()
        {
            string guest = Regex.Match(_game.Server.Output, @"-> publisher no (\d+)").Groups[1].Value;
            OpenOptions(_game);
            int from = _game.Server.Output.Length;

            // The test's own call sets the Facebook stand-in's user; then the option panel's Facebook
            // button (a guest's reads "upgrade"), OK on its question.
            _game.Session.Type("facebook 1000234567801 token-link", "send " + Option + "/FacebookLogoutBtn OnClick", "wait 5", "send MsgBtnOK OnClick");
            _game.Server.WaitFor(@"to Facebook user 1000234567801 -> result 0", from);
            Assert.Contains("      Text \"FB Upgrade Account Success\"\n", _game.Screen(20));

            // OK logs out to the login screen, whose one start button is now the Facebook login.
            _game.Session.Type("send MsgBtnOK OnClick", "wait 200", "send UI_Login_Root/UIL_Login/ValreVoStart OnClick");
            string log = _game.Server.WaitFor(@"-> Packet_PlayerInfoFinishAck", from);
            Assert.Contains("   login id 1000234567801 (publisher type 3) -> publisher no " + guest + "\n", log.Replace("\r", ""));
            Assert.Contains("   platform user 1000234567801, token token-link", log);
            Assert.DoesNotContain("CreatePlayerReq", log);
        }
    }

    public class DeleteTheAccount : IClassFixture<LobbyGame>
    {
        readonly LobbyGame _game;

        public DeleteTheAccount(LobbyGame game) { _game = game; }

        [Fact]
        public void TheServerForgetsTheAccountAndTheNextGuestLoginMakesANewCharacter()
        {
            string guest = Regex.Match(_game.Server.Output, @"-> publisher no (\d+)").Groups[1].Value;
            OpenOptions(_game);
            int from = _game.Server.Output.Length;

            // GLOBAL's option panel keeps its delete button hidden: the line hands the button's click
            // to the panel's own handler; then the keyword the input box asks for, and its OK.
            _game.Session.Type("send " + Option + " Event_Click GameOutBtn", "wait 10",
                "input " + InputBox + "/Input Keyward Unregister", "send " + InputBox + "/BtnOK OnClick");
            _game.Server.WaitFor("account " + guest + " forgotten", from);
            string screen = _game.Screen(200);
            Assert.Contains("\n    ValreVoStart\n", screen);
            Assert.DoesNotContain("\n    OptionPanel\n", screen);

            // The same device again: a new account, a new character.
            _game.Session.Type("send UI_Login_Root/UIL_Login/ValreVoStart OnClick");
            string log = _game.Server.WaitFor(@"-> Packet_PlayerInfoFinishAck", from);
            Match account = Regex.Match(log, @"\(publisher type 100\) -> publisher no (\d+)");
            Assert.True(account.Success, log);
            Assert.NotEqual(guest, account.Groups[1].Value);
            Assert.Contains("   name Tutorial -> result 0", log);
        }
    }

    // The request the change-device path of the login screen sends (CheckAccountReq, change_device 1,
    // the account ID typed and this device's id), which only a VALREVO client sends: sent here on a
    // connection of the test's own, as the client frames it (key 0: the body as it is).
    static CheckAccountAck MoveToDevice(GameServerProcess server, string accountId, string deviceId)
    {
        using var client = new TcpClient("127.0.0.1", server.Port);
        NetworkStream stream = client.GetStream();
        var reader = new GameServer.FrameReader();
        Next(stream, reader); // AuthorizeReq
        var request = new CheckAccountReq { publisher_type = 100, change_device = 1, session_id = 31 };
        request.id1 = Encoded(accountId);
        request.id2 = Encoded(deviceId);
        byte[] data = request.PacketToByte();
        BitConverter.GetBytes((ushort)data.Length).CopyTo(data, 0);
        stream.Write(data, 0, data.Length);
        var ack = new CheckAccountAck();
        ack.ByteToPacket(Next(stream, reader));
        return ack;
    }

    static char[] Encoded(string id)
    {
        char[] chars = id.PadRight(37, '\0').ToCharArray();
        for (int i = 0; i < 36; i++)
            chars[i] = (char)(chars[i] ^ 31);
        return chars;
    }

    static byte[] Next(NetworkStream stream, GameServer.FrameReader reader)
    {
        stream.ReadTimeout = 30000;
        byte[] buffer = new byte[4096];
        byte[] frame;
        while ((frame = reader.Next()) == null)
            reader.Feed(buffer, stream.Read(buffer, 0, buffer.Length));
        return frame;
    }

    public class MoveToANewDevice : IClassFixture<LobbyGame>
    {
        readonly LobbyGame _game;

        public MoveToANewDevice(LobbyGame game) { _game = game; }

        [Fact]
        public void TheOptionPanelOpensTheAccountAndTheNewDeviceGetsItsCharacter()
        {
            string account = Regex.Match(_game.Server.Output, @"-> publisher no (\d+)").Groups[1].Value;
            OpenOptions(_game);
            int from = _game.Server.Output.Length;

            // GLOBAL's option panel keeps its transfer button hidden: the line hands the button's
            // click to the panel's own handler; then OK on its warning.
            _game.Session.Type("send " + Option + " Event_Click ChangeDevice", "wait 10", "send MsgBtnOK OnClick");
            _game.Server.WaitFor("account " + account + " open for a move to a new device", from);
            Assert.Contains("      Text \"Transfer Complete\"\n", _game.Screen(20));

            // The new device (its own data path and device id) asks for the account by its ID.
            using var device = new GameHost(_game.Web);
            File.WriteAllText(Path.Combine(device.DataPath, "DeviceId.txt"), "newdevice0001");
            CheckAccountAck moved = MoveToDevice(_game.Server, account, "newdevice0001");
            Assert.Equal(0, (int)moved.result);
            Assert.Equal(account, moved.publisher_no.ToString());

            // Its guest login gets the first device's account and character.
            from = _game.Server.Output.Length;
            string output = device.Run(Lines(NewGuest, CloseAttendance, Screens));
            string log = _game.Server.Output.Substring(from);
            Assert.Contains("login id newdevice0001 (publisher type 100) -> publisher no " + account + "\n", log.Replace("\r", ""));
            Assert.Contains("-> Packet_PlayerInfoFinishAck", log);
            Assert.DoesNotContain("CreatePlayerReq", log);
            Assert.True(ReachedLobby(output), output);
        }
    }

    public class RefusedMove : IClassFixture<Servers>
    {
        readonly Servers _s;

        public RefusedMove(Servers servers) { _s = servers; }

        [Fact]
        public void AnAccountItsDeviceDidNotOpenIsNotMovedAndStaysWithItsDevice()
        {
            using var device = new GameHost(_s.Web);
            string account = _s.NewGuestAccount(device);

            CheckAccountAck refused = MoveToDevice(_s.Server, account, "otherdevice0002");

            Assert.Equal(7, (int)refused.result); // ERROR_TRANSFER_NOT_STATE
            Assert.Equal(0L, refused.publisher_no);
            int from = _s.Server.Output.Length;
            device.Run(Lines(Again, new[] { "wait 60", "quit" }));
            Assert.Contains("-> publisher no " + account + "\n", _s.Server.Output.Substring(from).Replace("\r", ""));
        }
    }

    public class InviteAPlayer : IClassFixture<LobbyGame>
    {
        readonly LobbyGame _game;

        public InviteAPlayer(LobbyGame game) { _game = game; }

        [Fact]
        public void TheOptionPanelsInviteNamesThePlayerWhoInvitedAndAnUnknownNameIsRefused()
        {
            using var other = new GameHost(_game.Web);
            other.Run(Lines(NewGuest, new[] { "wait 60", "quit" })); // another player, named "Tutorial"
            OpenOptions(_game);
            int from = _game.Server.Output.Length;

            _game.Session.Type("send " + Option + "/InviteID OnClick", "wait 10",
                "input " + InputBox + "/Input Nobody", "send " + InputBox + "/BtnOK OnClick");
            _game.Server.WaitFor("recommended by Nobody -> result 1", from);
            Assert.Contains("      Text \"Friend Not Search Friend\"\n", _game.Screen(10));

            _game.Session.Type("send MsgBtnOK OnClick", "wait 5", "input " + InputBox + "/Input Tutorial", "send " + InputBox + "/BtnOK OnClick");
            _game.Server.WaitFor("recommended by Tutorial -> result 0", from);
            string screen = _game.Screen(10);
            Assert.Contains("      Text \"Carat Obtain 0\"\n", screen);
            Assert.DoesNotContain("\n      InviteID\n", screen);
        }
    }

    public class ComebackPrompt : IClassFixture<Servers>
    {
        readonly Servers _s;

        public ComebackPrompt(Servers servers) { _s = servers; }

        [Fact]
        public void APlayerComingBackIsAskedOnItsFirstLobbyEntryWhoBroughtItBack()
        {
            using var other = new GameHost(_s.Web);
            _s.NewGuestAccount(other); // the player who brought it back, named "Tutorial"
            using var device = new GameHost(_s.Web);
            int from = _s.Server.Output.Length;
            device.Run(Lines(NewGuest, new[] { "wait 40", "input " + LobbyGame.ChatInput + " @tutorialclearall",
                "send " + LobbyGame.ChatInput + " OnSubmit", "wait 60", "quit" }));
            string account = Regex.Match(_s.Server.Output.Substring(from), @"-> publisher no (\d+)").Groups[1].Value;
            Assert.Contains("admin tutorialclearall", _s.Server.Output.Substring(from));
            from = _s.Server.Output.Length;
            _s.Server.Command("comeback " + account);
            _s.Server.WaitFor("comes back", from);

            string output = device.Run(Lines(Again, CloseAttendance, new[] { "wait 90", "screen", "send WebViewObject Close",
                "input " + InputBox + "/Input Tutorial", "send " + InputBox + "/BtnOK OnClick", "wait 20", "quit" }));

            Assert.Contains("        Title \"Regist Comeback Player\"\n", output.Replace("\r", ""));
            string log = _s.Server.Output.Substring(from);
            Assert.Contains("recommended by Tutorial -> result 0", log);
            Assert.DoesNotContain("<- Packet_ActiveMainSceneReq", log); // the prompt comes instead

            // Coming back again, having named one before: refused with 3, and the server's state follows
            // the answer, so the next login asks no more.
            from = _s.Server.Output.Length;
            _s.Server.Command("comeback " + account);
            _s.Server.WaitFor("comes back", from);
            device.Run(Lines(Again, new[] { "wait 90", "send WebViewObject Close", "input " + InputBox + "/Input Tutorial", "send " + InputBox + "/BtnOK OnClick", "wait 20", "quit" }));
            Assert.Contains("recommended by Tutorial -> result 3", _s.Server.Output.Substring(from));
            from = _s.Server.Output.Length;
            output = device.Run(Lines(Again, new[] { "wait 90", "screen", "quit" }));
            Assert.DoesNotContain("Regist Comeback Player", output);
            Assert.Contains("<- Packet_ActiveMainSceneReq", _s.Server.Output.Substring(from));
        }
    }
}
