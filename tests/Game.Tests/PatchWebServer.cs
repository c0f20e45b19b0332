/*
 * Serves a private copy of the game's patch Data directory with python3's http.server on a
 * loopback port, so a test can edit ver.txt without touching the repository or other tests. The
 * constructor copies the files, picks a port, starts the process and blocks until ver.txt answers.
 * http.server writes one access line per request to stderr; these lines collect in _log, where
 * Requests counts them. Dispose kills the process tree and removes the copy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// The patch web server stand-in (python3 -m http.server) over a temporary copy of 003_IxlaBex/Data on
/// a free loopback port, so a test may change ver.txt; its request log tells which files were fetched.
/// </summary>
public sealed class PatchWebServer : IDisposable
{
    public readonly string Dir;
    public readonly string Url;
    private readonly Process _process;
    private readonly StringBuilder _log = new StringBuilder();

    public PatchWebServer()
    {
        Dir = Directory.CreateTempSubdirectory("patchweb").FullName;
        foreach (string file in Directory.GetFiles(Path.Combine(GameHost.RepoRoot, "003_IxlaBex", "Data")))
            File.Copy(file, Path.Combine(Dir, Path.GetFileName(file)));

        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Binding port 0 lets the OS choose a free port, which is read and then released for
        // python to bind.
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Url = "http://127.0.0.1:" + port + "/";

        var info = new ProcessStartInfo("python3") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        // The -u flag keeps python's output unbuffered, so each log line arrives as its request is
        // served.
        foreach (string arg in new[] { "-u", "-m", "http.server", "--bind", "127.0.0.1", port.ToString(), "--directory", Dir })
            info.ArgumentList.Add(arg);
        _process = Process.Start(info);
        _process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (_log) _log.AppendLine(e.Data); };
        // Standard output is read and dropped so its pipe cannot fill up and block the server.
        _process.OutputDataReceived += (s, e) => { };
        _process.BeginErrorReadLine();
        _process.BeginOutputReadLine();

        using var http = new HttpClient();
        for (var clock = Stopwatch.StartNew(); ; Thread.Sleep(100))
        {
            try
            {
                http.GetAsync(Url + "ver.txt").Result.EnsureSuccessStatusCode();
                break;
            }
            catch (Exception) when (clock.Elapsed < TimeSpan.FromSeconds(20) && !_process.HasExited) { }
        }
    }

    /// <summary>Sets key=value in ver.txt (a null value takes the line out).</summary>
    public void SetVer(string key, string value)
    {
        string path = Path.Combine(Dir, "ver.txt");
        // Every line for the key is dropped, so the key appears at most once, appended at the end.
        var lines = File.ReadAllLines(path).Where(l => !l.StartsWith(key + "=")).ToList();
        if (value != null)
            lines.Add(key + "=" + value);
        File.WriteAllLines(path, lines);
    }

    /// <summary>How many times the file was fetched.</summary>
    public int Requests(string file)
    {
        // The pause gives the stderr reader time to append the latest request lines.
        Thread.Sleep(200);
        lock (_log)
            return _log.ToString().Split('\n').Count(l => l.Contains("\"GET /" + file + " "));
    }

    public void Dispose()
    {
        // Kill(true) ends the whole process tree; an already exited process throws
        // InvalidOperationException, which is ignored.
        try { _process.Kill(true); _process.WaitForExit(); } catch (InvalidOperationException) { }
        _process.Dispose();
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }
}
