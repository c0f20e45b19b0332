using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// Runs the game (Host.dll) in a process of its own (the game's singletons live for a whole process)
/// against a patch web server, with a fresh persistentDataPath kept for all runs of this object.
/// </summary>
public sealed class GameHost : IDisposable
{
    public static readonly string RepoRoot = FindRoot();

    public readonly string DataPath = Directory.CreateTempSubdirectory("gamedata").FullName;
    private readonly PatchWebServer _web;

    public GameHost(PatchWebServer web)
    {
        _web = web;
    }

    /// <summary>Runs the game with these input lines; returns its standard output.</summary>
    public string Run(params string[] lines)
    {
        var info = new ProcessStartInfo("dotnet")
        {
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            WorkingDirectory = RepoRoot,
        };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
        info.Environment["GAME_WEB_URL"] = _web.Url;
        info.Environment["GAME_DATA_PATH"] = DataPath;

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
