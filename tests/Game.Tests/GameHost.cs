using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>
/// Runs the game (Host.dll) in a process of its own (the game's singletons live for a whole process)
/// against a patch web server, with a fresh persistentDataPath kept for all runs of this object.
/// </summary>
public sealed class GameHost : IDisposable
{
    public static readonly string RepoRoot = FindRoot();

    public readonly string DataPath = Directory.CreateTempSubdirectory("gamedata").FullName;
    /// <summary>More environment variables for the game's process (a test's own startup hook, ...).</summary>
    public readonly System.Collections.Generic.Dictionary<string, string> Environment = new System.Collections.Generic.Dictionary<string, string>();
    private readonly PatchWebServer _web;

    public GameHost(PatchWebServer web)
    {
        _web = web;
    }

    /// <summary>Runs the game with these input lines; returns its standard output.</summary>
    public string Run(params string[] lines)
    {
        ProcessStartInfo info = StartInfo();
        var output = new StringBuilder();
        var errors = new StringBuilder();
        using Process process = Process.Start(info);
        process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
        process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (errors) errors.AppendLine(e.Data); };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        foreach (string line in lines)
            process.StandardInput.WriteLine(line);
        process.StandardInput.Close();

        if (!process.WaitForExit(TimeSpan.FromSeconds(180)))
        {
            process.Kill(true);
            throw new TimeoutException("the game did not end:\n" + output + errors);
        }
        process.WaitForExit();
        lock (output)
            return output.ToString();
    }

    /// <summary>Starts the game and keeps it running: lines are typed while it runs (see GameSession).</summary>
    public GameSession Start()
    {
        return new GameSession(StartInfo());
    }

    private ProcessStartInfo StartInfo()
    {
        var info = new ProcessStartInfo("dotnet")
        {
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            WorkingDirectory = RepoRoot,
        };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
        info.Environment["GAME_WEB_URL"] = _web.Url;
        info.Environment["GAME_DATA_PATH"] = DataPath;
        foreach (var variable in Environment)
            info.Environment[variable.Key] = variable.Value;
        return info;
    }

    public void Dispose()
    {
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }

    private static string FindRoot([CallerFilePath] string source = "")
    {
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory, Path.GetDirectoryName(source) })
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "003_IxlaBex", "Data")))
                    return dir.FullName;
        throw new DirectoryNotFoundException("003_IxlaBex/Data");
    }
}

/// <summary>
/// A running game (Host) whose input lines are typed while it runs: Type sends lines, WaitFor waits for
/// its output to match, Screen prints the screen and returns it.
/// </summary>
public sealed class GameSession : IDisposable
{
    private readonly Process _process;
    private readonly StringBuilder _output = new StringBuilder();

    public GameSession(ProcessStartInfo info)
    {
        _process = Process.Start(info);
        _process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (_output) _output.AppendLine(e.Data); };
        _process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (_output) _output.AppendLine(e.Data); };
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();
    }

    /// <summary>What the game printed so far.</summary>
    public string Output
    {
        get { lock (_output) return _output.ToString().Replace("\r", ""); }
    }

    public void Type(params string[] lines)
    {
        foreach (string line in lines)
            _process.StandardInput.WriteLine(line);
        _process.StandardInput.Flush();
    }

    /// <summary>Waits until the output after <paramref name="from"/> matches; returns that output.</summary>
    public string WaitFor(string pattern, int from = 0, int seconds = 60)
    {
        return WaitFor(() => Output, pattern, from, seconds);
    }

    /// <summary>Lets the game run this many frames, then prints the screen and returns it.</summary>
    public string Screen(int frames = 30)
    {
        int from = Output.Length;
        string end = "-- screen " + Guid.NewGuid().ToString("N");
        Type("wait " + frames, "screen", "echo " + end);
        string output = WaitFor(Regex.Escape(end), from);
        return output.Substring(0, output.IndexOf(end, StringComparison.Ordinal));
    }

    public static string WaitFor(Func<string> output, string pattern, int from, int seconds)
    {
        var clock = Stopwatch.StartNew();
        while (true)
        {
            string text = output();
            string after = text.Length > from ? text.Substring(from) : string.Empty;
            if (Regex.IsMatch(after, pattern, RegexOptions.Multiline))
                return after;
            if (clock.Elapsed.TotalSeconds > seconds)
                throw new TimeoutException("no match for " + pattern + " in:\n" + after);
            Thread.Sleep(100);
        }
    }

    public void Dispose()
    {
        try
        {
            _process.StandardInput.WriteLine("quit");
            _process.StandardInput.Close();
            if (!_process.WaitForExit(5000))
                _process.Kill(true);
        }
        catch (Exception) { }
        _process.Dispose();
    }
}
