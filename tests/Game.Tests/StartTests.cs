/*
 * Runs the game from its start scene through the patch steps to the login screen. Each GameHost is
 * its own process, run against its own PatchWebServer. The tests check screen dumps and count
 * which patch files were fetched. Each test edits ver.txt to pick a branch. A missing server line
 * leads to the server-info error. A newer data version or a missing kept file forces a download,
 * and a missing text version falls back to the built-in texts. Expected strings come from
 * PatchText_ENG.txt, so the tests follow its wording.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The start: scene 0 (fcStartSceneObject) to the login screen, each run of the game in its own process
// against a patch web server of its own. The nested classes run in parallel.
public class StartTests
{
    // The start scene's texts come from the built-in PatchText_ENG.txt.
    static string PatchText(string key)
    {
        // Each line is key, tab, text; Single throws when the key is missing or appears twice, and
        // the text after the tab is returned.
        return File.ReadAllLines(Path.Combine(GameHost.RepoRoot, "003_IxlaBex", "Resources", "PatchText_ENG.txt"))
            .Single(l => l.StartsWith(key + "\t")).Substring(key.Length + 1);
    }

    [Fact]
    public void TheNoticeIsAcceptedAndTheLoginScreenListsTheServerOfVerTxt()
    {
        using var web = new PatchWebServer();
        using var game = new GameHost(web);

        // The first wait lets patching finish; the first screen shows the notice, which
        // _ClickAccept accepts before the login screen is dumped.
        string output = game.Run("wait 200", "screen", "send StartSceneObject _ClickAccept", "wait 400", "screen", "quit");

        // A failed match has Index 0, so login > 0 shows the login screen was found after the
        // notice.
        int login = Regex.Match(output, "^LoginSceneObject$", RegexOptions.Multiline).Index;
        Assert.True(login > 0, output);
        string notice = output.Substring(0, login), loginScreen = output.Substring(login);
        Assert.Contains("Name \"" + PatchText("Notice_Title") + "\"", notice);
        Assert.Contains("This is a local test server.", notice);
        Assert.Contains("UIL_Login", loginScreen);
        // Carriage returns are removed so the two-line server name also matches CRLF output.
        Assert.Contains("Name \"Local\nNormal\"", loginScreen.Replace("\r", ""));
        Assert.DoesNotContain("StartSceneObject", loginScreen);
    }

    [Fact]
    public void AVerTxtWithoutAServerLineStopsWithTheServerInfoError()
    {
        using var web = new PatchWebServer();
        // Without a server1 line the game cannot list a server.
        web.SetVer("server1", null);
        using var game = new GameHost(web);

        // Accept is sent twice: the second press dismisses the error, after which the game quits.
        string output = game.Run("wait 200", "screen", "send StartSceneObject _ClickAccept", "wait 30", "screen",
            "send StartSceneObject _ClickAccept", "wait 30", "screen", "quit");

        Assert.Contains("Name \"" + PatchText("Init_Error") + "\"", output);
        Assert.Contains("Label \"" + PatchText("Error_ServerInfo") + "\"", output);
        Assert.Contains("Message \"" + PatchText("Server_Check") + "\"", output);
        Assert.EndsWith("Application.Quit()", output.TrimEnd());
        Assert.DoesNotContain("UIL_Login", output);
    }

    public class DataVersion
    {
        [Fact]
        public void ANewerDataVersionDownloadsTheGameDataAgain()
        {
            using var web = new PatchWebServer();
            using var game = new GameHost(web);
            // PlayerPrefs.txt stays in the host's DataPath between runs, and the kept data version
            // is recorded there.
            string prefs = Path.Combine(game.DataPath, "PlayerPrefs.txt");

            Assert.Contains("This is a local test server.", game.Run("wait 200", "screen", "quit"));
            Assert.Equal(1, web.Requests("GameData_Client.bytes"));
            Assert.Contains("HH_Config_data=1", File.ReadAllText(prefs));

            // The same version: the kept file is read.
            Assert.Contains("This is a local test server.", game.Run("wait 200", "screen", "quit"));
            // A second run with the same version makes no new request, so the count stays at 1.
            Assert.Equal(1, web.Requests("GameData_Client.bytes"));

            // ver.txt now names data version 2, newer than the kept 1, so the next run downloads
            // again and records 2.
            web.SetVer("data", "2");
            Assert.Contains("This is a local test server.", game.Run("wait 200", "screen", "quit"));
            Assert.Equal(2, web.Requests("GameData_Client.bytes"));
            Assert.Contains("HH_Config_data=2", File.ReadAllText(prefs));
        }
    }

    public class TextFiles
    {
        [Fact]
        public void AMissingKeptTextFileIsDownloadedAgain()
        {
            using var web = new PatchWebServer();
            using var game = new GameHost(web);

            game.Run("wait 200", "quit");
            Assert.Equal(1, web.Requests("GameText_ENG.txt"));
            // Only the kept text file is removed; the next run fetches it again, and
            // GameData_ENG.txt is fetched a second time too.
            File.Delete(Path.Combine(game.DataPath, "GameText_ENG.txt"));

            Assert.Contains("This is a local test server.", game.Run("wait 200", "screen", "quit"));
            Assert.Equal(2, web.Requests("GameText_ENG.txt"));
            Assert.Equal(2, web.Requests("GameData_ENG.txt"));
        }

        [Fact]
        public void WithoutATextVersionTheTextsFallBackToTheBuiltInResourcesWhichLackThem()
        {
            using var web = new PatchWebServer();
            web.SetVer("text_ver", null);
            using var game = new GameHost(web);

            string output = game.Run("wait 200", "screen", "quit");

            // With no text version the text file is never requested, and the built-in resources
            // lack it, so loading stops with an error that names the file.
            Assert.Equal(0, web.Requests("GameText_ENG.txt"));
            Assert.Contains("Name \"" + PatchText("Init_Error") + "\"", output);
            Assert.Contains("Label \"Error LoadText : GameText_ENG.txt\"", output);
            Assert.DoesNotContain("This is a local test server.", output);
        }
    }
}
