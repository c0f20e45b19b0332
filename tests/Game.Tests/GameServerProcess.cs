using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>
/// The game server stand-in (stubs/GameServer, GameServer.dll beside the tests) in a process of its own
/// on a free loopback port (its first output line names it); its output is kept for the test to read.
/// </summary>
public sealed class GameServerProcess : IDisposable
{
    public readonly int Port;
    private readonly Process _process;
    private readonly StringBuilder _output = new StringBuilder();

    /// <param name="args">more arguments: --data-version N, --client-version N, ...</param>
    public GameServerProcess(params string[] args)
    {
        var info = new ProcessStartInfo("dotnet")
        {
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            WorkingDirectory = GameHost.RepoRoot,
        };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "GameServer.dll"));
        info.ArgumentList.Add("0");
        info.ArgumentList.Add("--data");
        info.ArgumentList.Add(Path.Combine(GameHost.RepoRoot, "003_IxlaBex", "Data", "GameData_Client.bytes"));
        foreach (string arg in args)
            info.ArgumentList.Add(arg);

        var started = new ManualResetEventSlim();
        int port = 0;
        _process = Process.Start(info);
        _process.OutputDataReceived += (s, e) =>
        {
            if (e.Data == null) { started.Set(); return; }
            lock (_output) _output.AppendLine(e.Data);
            Match m = Regex.Match(e.Data, @"^GameServer listening on [^:]+:(\d+)");
            if (m.Success) { port = int.Parse(m.Groups[1].Value); started.Set(); }
        };
        _process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (_output) _output.AppendLine(e.Data); };
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();
        if (!started.Wait(TimeSpan.FromSeconds(60)) || port == 0)
        {
            Dispose();
            throw new InvalidOperationException("the game server did not start:\n" + Output);
        }
        Port = port;
    }

    /// <summary>A server on a copy of the game data in <paramref name="dir"/> whose text <paramref name="pattern"/> is replaced (an OtherData value, ...).</summary>
    public static GameServerProcess OnChangedData(string dir, string pattern, string replacement)
    {
        string data = Path.Combine(GameHost.RepoRoot, "003_IxlaBex", "Data");
        File.WriteAllText(Path.Combine(dir, "GameData_Client.txt"), Regex.Replace(File.ReadAllText(Path.Combine(data, "GameData_Client.txt")), pattern, replacement));
        Process.Start("python3", new[] { Path.Combine(data, "make_gamedata.py"), Path.Combine(dir, "GameData_Client.txt"), Path.Combine(dir, "GameData_Client.bytes") }).WaitForExit();
        return new GameServerProcess("--data", Path.Combine(dir, "GameData_Client.bytes"));
    }

    /// <summary>The ver.txt server line for this server.</summary>
    public string VerLine(string name = "Local")
    {
        return name + ",127.0.0.1,Normal," + Port;
    }

    /// <summary>Types a line on the server's console (announce, ...).</summary>
    public void Command(string line)
    {
        _process.StandardInput.WriteLine(line);
        _process.StandardInput.Flush();
    }

    /// <summary>Waits until the server's output after <paramref name="from"/> matches; returns that output.</summary>
    public string WaitFor(string pattern, int from = 0, int seconds = 30)
    {
        return GameSession.WaitFor(() => Output, pattern, from, seconds);
    }

    /// <summary>What the server printed so far.</summary>
    public string Output
    {
        get { lock (_output) return _output.ToString(); }
    }

    public void Dispose()
    {
        try { if (!_process.HasExited) { _process.Kill(true); _process.WaitForExit(); } } catch (InvalidOperationException) { }
        _process.Dispose();
    }
}
