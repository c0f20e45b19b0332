using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The login jobs from the start: the game (Host) against the game server stand-in and the patch web
// server, each in a process of its own; the ver.txt server line names the game server's port. The
// nested classes run in parallel.
public class LoginTests
{
    // A new guest: the login screen's guest button, then OK on the guest-login message box.
    static readonly string[] NewGuest = { "wait 200", "send StartSceneObject _ClickAccept", "wait 300",
        "send UI_Login_Root/UIL_Login/GuestLoginButton OnClick", "wait 30", "send MsgBtnOK OnClick" };

    // The same guest again (same GAME_DATA_PATH): the login screen shows one start button that replays
    // the guest login, with no message box.
    static readonly string[] SameGuest = { "wait 200", "send StartSceneObject _ClickAccept", "wait 300",
        "send UI_Login_Root/UIL_Login/ValreVoStart OnClick" };

    // A character that has not played the prologue (tutorial 2) is in the lobby only until the prologue
    // battle takes over, so the screen is looked at every 5 frames; then the game runs on for the
    // keep-alive (every 10 s).
    static string[] ToTheLobby(string[] login)
    {
        return login.Concat(Enumerable.Range(0, 30).SelectMany(i => new[] { "wait 5", "screen" }))
            .Concat(new[] { "wait 250", "quit" }).ToArray();
    }

    // The first screen in the lobby (scene 2): from its GlobalUI (the information bar) to its UI_Main.
    static string Lobby(string output)
    {
        string[] screens = Regex.Split(output.Replace("\r", ""), @"^(?=UI Root\n  GlobalObject)", RegexOptions.Multiline);
        string lobby = screens.FirstOrDefault(s => Regex.IsMatch(s, "^MainSceneObject\nUI_Main$", RegexOptions.Multiline));
        Assert.True(lobby != null, "the lobby was not shown:\n" + output);
        return lobby;
    }

    // The information bar's labels for a player of level 1 with the game data's start gold and carats,
    // which the server gives a new player and reports in GetPlayerAdditoryInfoAck.
    static void AssertStartValues(string lobby, GameServerProcess server)
    {
        Match start = Regex.Match(server.Output, @"start gold (\d+), carats (\d+)");
        Assert.True(start.Success, server.Output);
        string gold = int.Parse(start.Groups[1].Value).ToString("N0", CultureInfo.InvariantCulture);
        string carats = int.Parse(start.Groups[2].Value).ToString("N0", CultureInfo.InvariantCulture);
        // The nickname joins the level label only once the community tutorial is done
        // (fcPlayerInfo.IsEnableShowNickName); a new character has not done it.
        Assert.Contains("      Level \"Lv.1\"\n", lobby);
        Assert.Contains("      GoldMount \"" + gold + "\"\n", lobby);
        Assert.Contains("      CaratMount \"" + carats + "\"\n", lobby);
        Assert.Contains("UIM_Main", lobby);
    }

    public class NewCharacter
    {
        [Fact]
        public void ANewGuestCreatesItsCharacterAndReachesTheLobbyWithItsValues()
        {
            using var server = new GameServerProcess();
            using var web = new PatchWebServer();
            web.SetVer("server1", server.VerLine());
            using var game = new GameHost(web);

            string output = game.Run(ToTheLobby(NewGuest));

            string log = server.Output;
            Assert.Contains("-> Packet_GetPlayerBasicInfoAck", log);
            Assert.Contains("<- Packet_CreatePlayerReq", log);
            Assert.Contains("   name Tutorial -> result 0", log);
            Assert.True(log.IndexOf("-> Packet_PlayerInfoFinishAck", StringComparison.Ordinal)
                > log.IndexOf("-> Packet_CreatePlayerAck", StringComparison.Ordinal), log);
            AssertStartValues(Lobby(output), server);
        }
    }

    public class ExistingCharacter
    {
        [Fact]
        public void TheSameGuestAgainGetsItsCharacterBack()
        {
            using var server = new GameServerProcess();
            using var web = new PatchWebServer();
            web.SetVer("server1", server.VerLine());
            using var game = new GameHost(web);
            game.Run(NewGuest.Concat(new[] { "wait 150", "quit" }).ToArray());
            string first = server.Output;
            Match account = Regex.Match(first, @"-> publisher no (\d+)");
            Assert.True(account.Success, first);

            string output = game.Run(ToTheLobby(SameGuest));

            // The second login: the same account, its one character picked (fcUIL_Account shows only
            // with several), no new character.
            string again = server.Output.Substring(first.Length);
            Assert.Contains("-> publisher no " + account.Groups[1].Value + "\n", again.Replace("\r", ""));
            Assert.Contains("-> Packet_GetPlayerListAck", again);
            Assert.Contains("-> Packet_PlayerInfoFinishAck", again);
            Assert.DoesNotContain("CreatePlayer", again);
            AssertStartValues(Lobby(output), server);
        }
    }

    public class EnterTheLobby
    {
        [Fact]
        public void TheLobbyExchangesActiveMainSceneShowsThePlayersValuesAndKeepsTheConnectionAlive()
        {
            using var server = new GameServerProcess();
            using var web = new PatchWebServer();
            web.SetVer("server1", server.VerLine());
            using var game = new GameHost(web);

            string output = game.Run(ToTheLobby(NewGuest));

            string log = server.Output;
            Assert.Contains("<- Packet_ActiveMainSceneReq", log);
            Assert.Contains("-> Packet_ActiveMainSceneAck", log);
            Assert.Contains("_NET_RECV_ : type(10219)", output);
            Assert.Contains("<- Packet_KeepAliveReq", log);
            AssertStartValues(Lobby(output), server);
        }
    }
}
