using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using IxlaBex;
using Xunit;

// The client's framing (fcNetClient): a 5-byte header (whole length u16 at 0-1, type u16 at 2-3, key at
// byte 4); a reply is handed on only when all of it is there; a request's body goes out XORed with the
// key at byte 4. The game's own client is driven as fcGM_ConnectServer and fcNetManager.Update drive it
// (fcNetManager.Connect, then Dispatch each frame), against a raw listener in the test. The net manager
// is one per process, so these tests run in one collection, alone.
[CollectionDefinition("Net framing", DisableParallelization = true)]
public class NetFramingCollection { }

[Collection("Net framing")]
public class NetFramingTests : IDisposable
{
    private readonly TcpListener _listener;
    private readonly TcpClient _server;
    private readonly NetworkStream _stream;
    private readonly fcNetClient _client;
    private readonly List<byte> _pending = new List<byte>();

    public NetFramingTests()
    {
        _listener = new TcpListener(IPAddress.Loopback, 0);
        _listener.Start();
        int port = ((IPEndPoint)_listener.LocalEndpoint).Port;

        Assert.True(fcNetManager.Instance.Connect("127.0.0.1", port));
        _server = _listener.AcceptTcpClient();
        _server.NoDelay = true;
        _stream = _server.GetStream();
        _client = fcNetManager.Instance._NetClient;
        for (var clock = Stopwatch.StartNew(); !_client.p_IsConnected; Thread.Sleep(10))
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10), "the client did not connect");
    }

    public void Dispose()
    {
        fcNetManager.Instance.Close();
        _server.Close();
        _listener.Stop();
    }

    // The server's first word: AuthorizeReq (9001) with tmp1 = 1 (load balancer: the game answers with
    // CheckAccountReq) or 6 (gateway: the game answers with AccountLoginReq). Replies are not XORed.
    private static byte[] Authorize(short tmp1)
    {
        var frame = new List<byte>();
        frame.AddRange(BitConverter.GetBytes((ushort)9));
        frame.AddRange(BitConverter.GetBytes((ushort)PacketType.Packet_AuthorizeReq));
        frame.Add(0);
        frame.AddRange(BitConverter.GetBytes(tmp1));
        frame.AddRange(BitConverter.GetBytes((short)0));
        return frame.ToArray();
    }

    private void Write(byte[] data, int offset, int count)
    {
        _stream.Write(data, offset, count);
        _stream.Flush();
    }

    /// <summary>
    /// Runs the client's Dispatch as fcNetManager.Update does each frame, until the client has sent a
    /// whole frame to the test's end (returned as it came, still XORed) or the time is up (null).
    /// </summary>
    private byte[] NextFrame(double seconds)
    {
        for (var clock = Stopwatch.StartNew(); ; Thread.Sleep(10))
        {
            if (_pending.Count >= 5 && _pending.Count >= BitConverter.ToUInt16(_pending.ToArray(), 0))
            {
                int length = BitConverter.ToUInt16(_pending.ToArray(), 0);
                byte[] frame = _pending.Take(length).ToArray();
                _pending.RemoveRange(0, length);
                return frame;
            }
            if (clock.Elapsed > TimeSpan.FromSeconds(seconds))
                return null;
            _client.Dispatch();
            while (_server.Available > 0)
            {
                byte[] buffer = new byte[_server.Available];
                int read = _stream.Read(buffer, 0, buffer.Length);
                _pending.AddRange(buffer.Take(read));
            }
        }
    }

    private static int TypeOf(byte[] frame)
    {
        return BitConverter.ToUInt16(frame, 2);
    }

    [Theory]
    [InlineData(3)] // the first read ends inside the header
    [InlineData(7)] // the first read holds the header and part of the body
    public void AReplySplitAcrossTwoReadsIsDispatchedOnceWhenWhole(int split)
    {
        byte[] authorize = Authorize(1);

        Write(authorize, 0, split);
        Assert.Null(NextFrame(1.0));

        Write(authorize, split, authorize.Length - split);
        byte[] answer = NextFrame(10.0);
        Assert.NotNull(answer);
        Assert.Equal((int)PacketType.Packet_CheckAccountReq, TypeOf(answer));
        Assert.Equal(new CheckAccountReq().PacketToByte().Length, answer.Length);

        Assert.Null(NextFrame(1.0));
    }

    [Fact]
    public void TwoRepliesInOneReadAreDispatchedOnceEachInOrder()
    {
        // A guest login, so the gateway answer needs no platform token.
        fcPlayerInfo.Instance.m_bGlobalGuestLogin = true;
        byte[] both = Authorize(1).Concat(Authorize(6)).ToArray();

        Write(both, 0, both.Length);

        byte[] first = NextFrame(10.0), second = NextFrame(10.0);
        Assert.NotNull(first);
        Assert.Equal((int)PacketType.Packet_CheckAccountReq, TypeOf(first));
        Assert.NotNull(second);
        Assert.Equal((int)PacketType.Packet_AccountLoginReq, TypeOf(second));
        Assert.Equal(new AccountLoginReq().PacketToByte().Length, second.Length);
        Assert.Null(NextFrame(1.0));
    }

    [Fact]
    public void ARequestGoesOutWithItsLengthAndItsBodyXoredWithTheKeyAtByte4()
    {
        var request = new CheckAccountReq { publisher_type = 100, session_id = 31, loadbalancer_no = 7, change_device = 1 };
        request.id1 = "framing-test".PadRight(37, '\0').ToCharArray();
        request.system_language = "English".PadRight(33, '\0').ToCharArray();
        byte[] plain = request.PacketToByte();

        fcNetManager.Instance.Send(request.PacketToByte());

        byte[] frame = NextFrame(10.0);
        Assert.NotNull(frame);
        Assert.Equal(plain.Length, frame.Length);
        Assert.Equal(plain.Length, BitConverter.ToUInt16(frame, 0));
        Assert.Equal((int)PacketType.Packet_CheckAccountReq, TypeOf(frame));
        byte key = frame[4];
        Assert.InRange(key, 1, 254);
        // Every body byte differs from the plain one (the key is never 0) and XORs back to it.
        for (int i = 5; i < plain.Length; i++)
        {
            Assert.NotEqual(plain[i], frame[i]);
            Assert.Equal(plain[i], (byte)(frame[i] ^ key));
        }
        Assert.Null(NextFrame(0.5));
    }
}

// The error paths of the login, as a user meets them: the game (Host) with the patch web server and the
// game server stand-in, each in a process of its own.
public class NetErrorTests
{
    // The login scene's texts come from GameText_ENG.txt (UTF-16), as the patch web server publishes it.
    static string GameText(string key)
    {
        return File.ReadAllLines(Path.Combine(GameHost.RepoRoot, "003_IxlaBex", "Data", "GameText_ENG.txt"), System.Text.Encoding.Unicode)
            .Single(l => l.StartsWith(key + "\t")).Substring(key.Length + 1);
    }

    // The guest login of a new player, from the start of the game.
    static readonly string[] GuestLogin =
    {
        "wait 200", "send StartSceneObject _ClickAccept", "wait 300",
        "send UI_Login_Root/UIL_Login/GuestLoginButton OnClick", "wait 30", "send MsgBtnOK OnClick", "wait 300",
    };

    // The message box part of a screen listing (the box is shown when its MessageBox object is active).
    static string MessageBox(string screen)
    {
        Match box = Regex.Match(screen.Replace("\r", ""), @"^    MessageBox\n((?:      .*\n|[^ \n].*\n)*?)(?=    \S)", RegexOptions.Multiline);
        return box.Success ? box.Groups[1].Value : "";
    }

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [Fact]
    public void TheServerRefusingTheLoginForItsDataVersionShowsThatMessageOnTheLoginScreen()
    {
        using var server = new GameServerProcess("--data-version", "2");
        using var web = new PatchWebServer();
        web.SetVer("server1", server.VerLine());
        using var game = new GameHost(web);

        string output = game.Run(GuestLogin.Concat(new[] { "screen", "quit" }).ToArray());

        Assert.Contains("data version 1 -> ERROR_DATAVERSION", server.Output);
        Assert.Contains("_NET_RECV_ : type(10102)", output);
        string screen = output.Substring(Math.Max(0, output.LastIndexOf("UI Root\n  GlobalObject", StringComparison.Ordinal)));
        string box = MessageBox(screen);
        Assert.Contains("Text \"" + GameText("ERROR_DATAVERSION") + "\"", box);
        Assert.Contains("MsgBtnOK [button]", box);
        Assert.Contains("UIL_Login", screen);
        Assert.Contains("GuestLoginButton", screen);
    }

    [Fact]
    public void ALoadBalancerThatRefusesTheConnectionShowsTheConnectErrorWithTheReason()
    {
        using var web = new PatchWebServer();
        web.SetVer("server1", "Local,127.0.0.1,Normal," + FreePort());
        using var game = new GameHost(web);

        string output = game.Run(GuestLogin.Concat(new[] { "screen", "quit" }).ToArray());

        // fcNetManager._CheckNetError: in the login scene a failed connection that is not the gateway's
        // shows ERROR_CONNECT (OK only) with the socket's reason, and the login button is back.
        Assert.Contains("Net Error - Connection refused ( Step : 4)", output);
        string box = MessageBox(output);
        Assert.Contains("Text \"" + GameText("ERROR_CONNECT") + "\n(Connection refused)\"", box.Replace("\r", ""));
        Assert.Contains("MsgBtnOK [button]", box);
        Assert.DoesNotContain(GameText("RECONNECT_SERVER"), output);
        Assert.Contains("GuestLoginButton", output);
    }

    [Fact]
    public void AServerNameThatDoesNotResolveShowsTheConnectError()
    {
        using var web = new PatchWebServer();
        web.SetVer("server1", "Local,nosuchhost.invalid,Normal," + FreePort());
        using var game = new GameHost(web);

        string output = game.Run(GuestLogin.Concat(new[] { "screen", "quit" }).ToArray());

        // The failed lookup (fcNetClient.Open) ends in the connect error, with the login button back.
        Assert.Contains("Text \"" + GameText("ERROR_CONNECT"), MessageBox(output));
        Assert.Contains("GuestLoginButton", output);
    }

    [Fact]
    public void AGatewayThatRefusesTheConnectionShowsTheReconnectPromptAndAfterFiveTheNewServerPrompt()
    {
        // A load balancer in the test: it sends the client on to a gateway port where nothing listens.
        using var balancer = new TestLoadBalancer(FreePort());
        using var web = new PatchWebServer();
        web.SetVer("server1", "Local,127.0.0.1,Normal," + balancer.Port);
        using var game = new GameHost(web);

        var lines = GuestLogin.Concat(new[] { "screen" }).ToList();
        // Each OK connects to the load balancer again, which sends the client to the gateway again.
        for (int i = 0; i < 4; i++)
            lines.AddRange(new[] { "send MsgBtnOK OnClick", "wait 120" });
        lines.AddRange(new[] { "screen", "send MsgBtnOK OnClick", "wait 120", "quit" });
        string output = game.Run(lines.ToArray());

        string[] screens = Regex.Split(output.Replace("\r", ""), @"^(?=UI Root\n  GlobalObject)", RegexOptions.Multiline);
        Assert.Equal(3, screens.Length);
        string first = MessageBox(screens[1]), fifth = MessageBox(screens[2]);
        Assert.Contains("Text \"" + GameText("RECONNECT_SERVER") + "\n(Connection refused)\"", first);
        Assert.Contains("Text \"" + GameText("RECONNECT_NEWSERVER") + "\n(Connection refused)\"", fifth);
        // The new-server prompt's OK asks the load balancer for another gateway (which refuses too).
        Assert.Equal(6, Regex.Matches(output, @"Net Error - Connection refused \( Step : 4\)").Count);
        Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 1 }, balancer.NewGatewayFlags.ToArray());
    }

    /// <summary>
    /// A load balancer of the test's own (the stand-in sends the client back to itself): it speaks the
    /// client's framing through the stand-in's packet tables, accepts every account and names a gateway
    /// on the given port.
    /// </summary>
    sealed class TestLoadBalancer : IDisposable
    {
        public readonly int Port;
        public readonly List<byte> NewGatewayFlags = new List<byte>();
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly int _gatewayPort;

        public TestLoadBalancer(int gatewayPort)
        {
            _gatewayPort = gatewayPort;
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    Send(stream, new AuthorizeReq { tmp1 = 1 });
                    var reader = new GameServer.FrameReader();
                    byte[] buffer = new byte[0x3000];
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        reader.Feed(buffer, read);
                        byte[] frame;
                        while ((frame = reader.Next()) != null)
                        {
                            frame = GameServer.Frames.Unmask(frame);
                            switch ((PacketType)GameServer.Frames.Type(frame))
                            {
                                case PacketType.Packet_CheckAccountReq:
                                    Send(stream, new CheckAccountAck { result = 0, publisher_no = 5001, certified_key = 77, session_id = 31 });
                                    break;
                                case PacketType.Packet_GetGatewayInfoReq:
                                    lock (NewGatewayFlags)
                                        NewGatewayFlags.Add(GameServer.Wire.Read<GetGatewayInfoReq>(frame).new_gateway);
                                    Send(stream, new GetGatewayInfoAck
                                    {
                                        ip = BitConverter.ToUInt32(IPAddress.Loopback.GetAddressBytes(), 0),
                                        dns = GameServer.Wire.Chars("127.0.0.1", 66),
                                        port = (ushort)_gatewayPort,
                                    });
                                    break;
                            }
                        }
                    }
                }
                catch (IOException) { }
            }
        }

        static void Send(NetworkStream stream, PacketBase packet)
        {
            byte[] data = GameServer.Wire.Write(packet);
            stream.Write(data, 0, data.Length);
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
