using System;
using System.Text.RegularExpressions;

/// <summary>
/// A new guest kept in the lobby, for a test class to share (IClassFixture&lt;LobbyGame&gt;): the game
/// server stand-in, the patch web server and a running game (Host) logged in as a new guest, whose
/// chat admin command @tutorialclearall (typed as soon as the server has sent the player's state)
/// counts every tutorial done, so the prologue battle never takes the guest out of the lobby.
/// Chat types a chat line or admin command; Another starts a second guest on the same server.
/// </summary>
public sealed class LobbyGame : IDisposable
{
    /// <summary>The chat's input field (GlobalUI's ChatPanel): `input` it a line, `send` it OnSubmit.</summary>
    public const string ChatInput = "ChatPanel/ChatInput";

    public static readonly string[] NewGuest = { "wait 200", "send StartSceneObject _ClickAccept", "wait 300",
        "send UI_Login_Root/UIL_Login/GuestLoginButton OnClick", "wait 30", "send MsgBtnOK OnClick" };

    public readonly GameServerProcess Server;
    public readonly PatchWebServer Web;
    public readonly GameHost Host;
    public readonly GameSession Session;
    private readonly bool _ownsServers;
    private DateTime _lastLine;

    public LobbyGame() : this(new GameServerProcess()) { }

    /// <summary>A new guest on a server of its own (e.g. GameServerProcess.OnChangedData), stopped with it and its patch web server.</summary>
    internal LobbyGame(GameServerProcess server) : this(server, null) { }

    internal LobbyGame(GameServerProcess server, PatchWebServer web)
    {
        _ownsServers = web == null;
        Server = server;
        Web = web ?? new PatchWebServer();
        if (_ownsServers)
            Web.SetVer("server1", Server.VerLine());
        Host = new GameHost(Web);
        Session = Host.Start();
        int from = Server.Output.Length;
        // NewGuest's steps, each once its screen shows (on a busy machine later than NewGuest's waits): the start
        // notice (its Clause), the login screen's guest button, the guest-login message box.
        GameSession.WaitFor(() => Session.Screen(10), @"^  Clause$", 0, 120);
        Session.Type(NewGuest[1]);
        GameSession.WaitFor(() => Session.Screen(10), @"^    GuestLoginButton ", 0, 120);
        Session.Type("wait 30", NewGuest[3]);
        GameSession.WaitFor(() => Session.Screen(10), @"^      MsgBtnOK \[button\]", 0, 60);
        Session.Type(NewGuest[5]);
        Server.WaitFor(@"-> Packet_PlayerInfoFinishAck", from, 90);
        Chat("@tutorialclearall");
        Server.WaitFor(@"-> Packet_ActiveMainSceneAck", from, 60);
        CloseEventPage(Session);
    }

    /// <summary>Closes the event page the lobby opens after a login (ver.txt's eventurl): NGUI takes no touch until then.</summary>
    public static void CloseEventPage(GameSession session, int from = 0)
    {
        session.WaitFor(@"^WebViewObject\.LoadURL: \S*event", from);
        session.Type("send WebViewObject Close");
    }

    /// <summary>The same guest started again on its device, its first login of the day (the attendance calendar closed): the new session, in the lobby.</summary>
    public GameSession StartAgain()
    {
        Session.Dispose();
        int from = Server.Output.Length;
        GameSession again = Host.Start();
        again.Type(LobbyTests.SameGuest);
        Server.WaitFor(@"-> Packet_PlayerInfoFinishAck", from, 90);
        again.Type("wait 100", "send UI_Event/UIE_Event/UIE_Event_Attendance/CloseButton OnClick");
        Server.WaitFor(@"-> Packet_ActiveMainSceneAck", from, 60);
        CloseEventPage(again);
        return again;
    }

    /// <summary>A second guest (its own Host and data path) against the same servers.</summary>
    public LobbyGame Another()
    {
        return new LobbyGame(Server, Web);
    }

    /// <summary>
    /// Types a line into the chat input and submits it; waits for the server's log of it (an admin
    /// command's "admin name", a chat line's request, or <paramref name="serverPattern"/>) and returns
    /// the server's output from the line on.
    /// </summary>
    public string Chat(string line, string serverPattern = null)
    {
        // The chat window takes one chat line per 3 seconds (admin commands any time).
        if (!line.StartsWith("@"))
        {
            TimeSpan wait = _lastLine.AddSeconds(3.5) - DateTime.UtcNow;
            if (wait > TimeSpan.Zero)
                System.Threading.Thread.Sleep(wait);
            _lastLine = DateTime.UtcNow;
        }
        int from = Server.Output.Length;
        Session.Type("input " + ChatInput + " " + line, "send " + ChatInput + " OnSubmit");
        serverPattern ??= line.StartsWith("@") ? @"   admin " + Regex.Escape(line.Substring(1).Split(' ')[0]) + " "
            : @"<- Packet_(Guild)?ChatReq";
        return Server.WaitFor(serverPattern, from);
    }

    /// <summary>
    /// Raises the character to level <paramref name="level"/> (at least) with `@level`, one level a
    /// line, from the level the information bar shows (when a screen hides the bar, from the server's
    /// answer to the first line).
    /// </summary>
    public void Level(int level)
    {
        Match now = Regex.Match(Screen(10), "Level \"Lv\\.(\\d+)");
        for (int at = now.Success ? int.Parse(now.Groups[1].Value) : 0; at < level; )
            at = int.Parse(Regex.Match(Chat("@level"), @"admin level .* -> level (\d+)").Groups[1].Value);
    }

    /// <summary>Lets the game run this many frames, then returns its screen.</summary>
    public string Screen(int frames = 30)
    {
        return Session.Screen(frames);
    }

    public void Dispose()
    {
        Session.Dispose();
        Host.Dispose();
        if (_ownsServers)
        {
            Web.Dispose();
            Server.Dispose();
        }
    }
}
