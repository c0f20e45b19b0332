/*
 * Checks that the data layer fills its sheets from a patch web server folder and that the values
 * it keeps match the shipped text form of the data. Site builds each folder in the temp directory
 * from the shipped files, raises the versions in ver.txt and, when given altered text, rebuilds
 * GameData_Client.bytes with python3. Load resets the game's singletons, points GAME_WEB_URL at
 * the folder, runs the download and text steps, then LoadData, and deletes the folder afterwards.
 * The expected values come from ShippedText through Rows, Row, Line and EngLine, and the s_version
 * counter gives every folder a newer version than the last.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Xunit;

// The data layer keeps its state in the game's singletons (and reads the process-wide GAME_WEB_URL),
// so these tests run in one collection, alone.
[CollectionDefinition("Data", DisableParallelization = true)]
public class DataCollection { }

// GameData_Client.bytes, GameData_ENG.txt and the rest come from the patch web server, as at the
// program's start: the WWW stand-in sends the game's web host to GAME_WEB_URL, here a folder.
[Collection("Data")]
public class DataTests
{
    /// <summary>
    /// The source file's folder comes from CallerFilePath at compile time, so the repository root
    /// is two levels above it wherever the tests run.
    /// </summary>
    private static readonly string Repo = Path.GetFullPath(Path.Combine(SourceDir(), "..", ".."));
    private static readonly string Shipped = Path.Combine(Repo, "003_IxlaBex", "Data");
    /// <summary>
    /// Read once and never changed: tests that alter data edit copies of this string and pass them
    /// to Site.
    /// </summary>
    private static readonly string ShippedText = File.ReadAllText(Path.Combine(Shipped, "GameData_Client.txt"));
    /// <summary>
    /// Site increments this before each use, so the first folder gets version 1001, the next 1002,
    /// and each one is newer than any earlier.
    /// </summary>
    private static int s_version = 1000;

    static DataTests()
    {
        // Set only when empty, so a path given by the environment that runs the tests is kept.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_RESOURCES_PATH")))
            Environment.SetEnvironmentVariable("GAME_RESOURCES_PATH", Path.Combine(Repo, "003_IxlaBex", "Resources"));
    }

    [Fact]
    public void TheShippedDataFillsEverySheetAndFindsAHeroAnItemAndAPlanetByKey()
    {
        Assert.True(Load(Site()));
        fcDataManager data = fcDataManager.Instance;
        // The cast assumes the enum's first 28 values are the sheet names, in the same order as
        // m_DataList.
        for (int i = 0; i < 28; i++)
        {
            List<Dictionary<string, string>> rows = Rows(ShippedText, ((fcE_DATAINFO_TYPE)i).ToString());
            Assert.NotEmpty(rows);
            Assert.Equal(rows.Count, data.m_DataList[i].Count);
            // Together with the equal counts, this shows each text row landed under its own key,
            // with none dropped or merged.
            Assert.All(rows, row => Assert.True(data.m_DataList[i].ContainsKey(int.Parse(row["Key"]))));
        }

        Dictionary<string, string> text = Row("Character", 1002);
        fcDataInfoCharacter hero = data.GetDataInfo<fcDataInfoCharacter>(1002, fcE_DATAINFO_TYPE.Character);
        // Everything is compared as text: numbers through ToString, and the bool lowered so that
        // True matches the sheet's "true".
        Assert.Equal(new object[] { text["Name"], text["Desc"], text["Grade"], text["HP"], text["Attack"], text["ResourceName"], text["StartPlayer"] },
            new object[] { hero.m_strName, hero.m_strDesc, hero.m_eGradeType.ToString(), hero.m_iHP.ToString(), hero.m_iAttack.ToString(), hero.m_strResName, hero.m_bStartPlayer.ToString().ToLower() });

        text = Row("Item", 2);
        fcDataInfoItem item = data.GetDataInfo<fcDataInfoItem>(2, fcE_DATAINFO_TYPE.Item);
        Assert.Equal(new object[] { text["Name"], text["Grade"], text["StatType2"], text["StatValue2"], text["PromotionKey"], text["Icon"] },
            new object[] { item.m_strName, item.m_eGradeType.ToString(), item.m_eStatType2.ToString(), item.m_iStatValue2.ToString(), item.m_iPromotionKey.ToString(), item.m_strIconName });

        text = Row("Planet", 1);
        fcDataInfoPlanet planet = data.GetDataInfo<fcDataInfoPlanet>(1, fcE_DATAINFO_TYPE.Planet);
        Assert.Equal(new object[] { text["Name"], text["ResourceName"], text["StageFile"], text["NextPlanetKey"], text["RewardKey"] },
            new object[] { planet.m_strName, planet.m_strResName, planet.m_strStageFile, planet.m_iNextPlanetKey.ToString(), planet.m_iRewardKey.ToString() });
    }

    [Fact]
    public void AGameDataEngLineReplacesItsCell()
    {
        string site = Site();
        // Written as UTF-16 with a leading comment line; it names only Item_Name_3, so no other
        // cell should change.
        File.WriteAllText(Path.Combine(site, "GameData_ENG.txt"), "; crafted\r\nItem_Name_3\tGleaming Ring\r\n", Encoding.Unicode);
        Assert.True(Load(site));
        Assert.Equal("Gleaming Ring", fcDataManager.Instance.GetDataInfo<fcDataInfoItem>(3, fcE_DATAINFO_TYPE.Item).m_strName);
        // Item 2 keeps its text-form name, which shows the override reaches only the cell the line
        // names.
        Assert.Equal(Row("Item", 2)["Name"], fcDataManager.Instance.GetDataInfo<fcDataInfoItem>(2, fcE_DATAINFO_TYPE.Item).m_strName);

        // The shipped lines too: a hero's text and a planet's name differ from the text form.
        Assert.True(Load(Site()));
        Assert.Equal(EngLine("Character_Desc_1001"), fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(1001, fcE_DATAINFO_TYPE.Character).m_strDesc);
        Assert.Equal(EngLine("Planet_Name_111"), fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>(111, fcE_DATAINFO_TYPE.Planet).m_strName);
        // Without this, the planet check above would pass even if the ENG line were never applied.
        Assert.NotEqual(Row("Planet", 111)["Name"], EngLine("Planet_Name_111"));
    }

    [Fact]
    public void AServiceRowBeatsTheGlobalRow()
    {
        // A KAKAO row before the Global row of hero 1002 and one after that of hero 1003; a VALREVO
        // row of hero 1004 belongs to another service. A KAKAO row of team 1 (planet 1, mission 1)
        // puts it in mission 2 before that mission's own team 3.
        string mina = Line("1002\tGLOBAL\tMina"), dorn = Line("1003\tGLOBAL\tDorn"), kael = Line("1004\tGLOBAL\tKael");
        // The team's columns are Key, service, planet, mission and a last value; the KAKAO copy
        // changes only the mission, from 1 to 2.
        string team = Line("1\tGLOBAL\t1\t1\t1");
        // Mina's KAKAO row goes before her Global row and Dorn's after his, so the service row
        // must win whichever way round they come.
        string text = ShippedText
            .Replace(mina, mina.Replace("GLOBAL\tMina", "KAKAO\tMina K") + "\n" + mina)
            .Replace(dorn, dorn + "\n" + dorn.Replace("GLOBAL\tDorn", "KAKAO\tDorn K"))
            .Replace(kael, kael + "\n" + kael.Replace("GLOBAL\tKael", "VALREVO\tKael V"))
            .Replace(team, team + "\n" + team.Replace("1\tGLOBAL\t1\t1\t1", "1\tKAKAO\t1\t2\t1"));
        fcE_SERVICE_TYPE service = fcGameServiceInfo.SERVICE_TYPE;
        // SERVICE_TYPE is static; the finally restores it even if Load fails, so later tests do
        // not load as KAKAO.
        fcGameServiceInfo.SERVICE_TYPE = fcE_SERVICE_TYPE.KAKAO;
        try
        {
            Assert.True(Load(Site(text)));
        }
        finally
        {
            fcGameServiceInfo.SERVICE_TYPE = service;
        }
        Func<int, fcDataInfoCharacter> hero = key => fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(key, fcE_DATAINFO_TYPE.Character);
        Assert.Equal(new[] { "Mina K", "Dorn K", "Kael" }, new[] { hero(1002).m_strName, hero(1003).m_strName, hero(1004).m_strName });
        Assert.Equal(fcE_SERVICE_TYPE.KAKAO, hero(1003).m_eServiceType);
        // Mission 2 lists team 1, from the KAKAO row, before its own team 3.
        Assert.Equal(new[] { 1, 3 }, fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>(1, fcE_DATAINFO_TYPE.Planet).GetMissionMonsterList(2).Select(t => t.m_iKey));
    }

    [Theory]
    [InlineData("OtherData")]
    [InlineData("Promotion")]
    public void AMissingSheetFailsTheLoad(string sheet)
    {
        // The match starts at the newline before the header, so the previous sheet's last row
        // stays whole; if no later header follows, end is -1 and everything to the end of the text
        // is removed.
        int start = ShippedText.IndexOf("\n[" + sheet + "]\n");
        int end = ShippedText.IndexOf("\n[", start + 1);
        Assert.False(Load(Site(ShippedText.Remove(start, (end < 0 ? ShippedText.Length : end) - start))));
        // The sheets before it were loaded; it and those after it were not.
        int index = (int)Enum.Parse<fcE_DATAINFO_TYPE>(sheet);
        // The sheet's enum value is also its load position: sheets before it are filled, it and
        // those after it stay empty.
        Assert.All(fcDataManager.Instance.m_DataList.Take(index), sheetInfo => Assert.NotEmpty(sheetInfo));
        Assert.All(fcDataManager.Instance.m_DataList.Skip(index), sheetInfo => Assert.Empty(sheetInfo));
    }

    [Fact]
    public void ADamagedFileFailsTheLoad()
    {
        string site = Site();
        string bytes = Path.Combine(site, "GameData_Client.bytes");
        byte[] data = File.ReadAllBytes(bytes);
        // Only the first half of the bytes is kept, e.g. 1,000 of 2,000.
        File.WriteAllBytes(bytes, data.Take(data.Length / 2).ToArray());
        Assert.False(Load(site));
        // A damaged file leaves every sheet empty, with no sheet kept partly filled.
        Assert.All(fcDataManager.Instance.m_DataList, sheetInfo => Assert.Empty(sheetInfo));
    }

    // The start scene's steps (fcStartSceneObject.Start, LoadVersionText, InfoLoad) up to the texts,
    // then what fcGlobalObject's start runs: fcDataManager.LoadData.
    private static bool Load(string site)
    {
        // The singletons are reset before GAME_WEB_URL changes, so no state from an earlier load
        // carries over.
        Reset<fcDataManager>();
        Reset<fcResourceManager>();
        Reset<fcGameText>();
        Reset<fcSoundManager>();
        string web = Environment.GetEnvironmentVariable("GAME_WEB_URL");
        Environment.SetEnvironmentVariable("GAME_WEB_URL", new Uri(site).AbsoluteUri);
        try
        {
            fcResourceManager resources = fcResourceManager.Instance;
            fcGameText.Instance.Init();
            Assert.True(resources.Init());
            // ver.txt has to be downloaded alone first: SetVersionInfo reads it and queues the
            // files whose versions changed, which the second Download then fetches.
            resources.AddDownload(resources.p_strVerText, false);
            Download(resources);
            resources.SetVersionInfo(resources.GetDownText(resources.p_strVerText));
            Download(resources);
            string error = string.Empty;
            Assert.True(fcGameText.Instance.Load(ref error), error);
            return fcDataManager.Instance.LoadData();
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_WEB_URL", web);
            // The folder is deleted whatever the outcome, so a site passed to Load cannot be used
            // again.
            Directory.Delete(site, true);
        }
    }

    private static void Download(fcResourceManager resources)
    {
        // UpdateDownload is polled until it returns true; at the hundredth call without finishing,
        // the assertion fails.
        for (int i = 0; !resources.UpdateDownload(); i++)
            Assert.True(i < 100, "downloads did not finish");
        Assert.Equal(string.Empty, resources.p_strError);
    }

    // fcSingleton<T>'s instance is a static readonly field, which .NET does not let reflection
    // replace: the instance's fields are set to those of a new one instead.
    private static void Reset<T>() where T : class, new()
    {
        T fresh = new T();
        // DeclaredOnly on each level up the base chain reaches private fields of base classes,
        // which a single GetFields on T would miss.
        for (Type type = typeof(T); type != null; type = type.BaseType)
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                field.SetValue(fcSingleton<T>.Instance, field.GetValue(fresh));
    }

    // A patch web server folder: the shipped files, GameData_Client.bytes made from the given text
    // form by make_gamedata.py, and ver.txt with new data and text versions, so that the game
    // downloads them rather than using copies kept in persistentDataPath.
    private static string Site(string text = null)
    {
        // Twelve hex digits of a new Guid make the folder name unique for each call.
        string site = Path.Combine(Path.GetTempPath(), "data-tests-" + Guid.NewGuid().ToString("N").Substring(0, 12));
        Directory.CreateDirectory(site);
        foreach (string file in Directory.GetFiles(Shipped))
            File.Copy(file, Path.Combine(site, Path.GetFileName(file)));
        int version = ++s_version;
        // Only the exact lines data=1 and text_ver=1 between LF newlines are replaced.
        File.WriteAllText(Path.Combine(site, "ver.txt"), File.ReadAllText(Path.Combine(Shipped, "ver.txt"))
            .Replace("\ndata=1\n", "\ndata=" + version + "\n").Replace("\ntext_ver=1\n", "\ntext_ver=" + version + "\n"));
        if (text != null)
        {
            File.WriteAllText(Path.Combine(site, "GameData_Client.txt"), text);
            // Needs python3 on the PATH; standard error is read to the end before the wait and
            // becomes the assertion message.
            ProcessStartInfo start = new ProcessStartInfo("python3") { RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(Path.Combine(Shipped, "make_gamedata.py"));
            start.ArgumentList.Add(Path.Combine(site, "GameData_Client.txt"));
            start.ArgumentList.Add(Path.Combine(site, "GameData_Client.bytes"));
            using (Process python = Process.Start(start))
            {
                string error = python.StandardError.ReadToEnd();
                python.WaitForExit();
                Assert.True(python.ExitCode == 0, error);
            }
        }
        return site;
    }

    // The rows of one sheet of a text form, each as column name -> cell.
    private static List<Dictionary<string, string>> Rows(string text, string sheet)
    {
        List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
        string[] columns = null;
        bool inSheet = false;
        // Splitting on LF and trimming CR reads LF and CRLF text alike.
        foreach (string line in text.Split('\n').Select(l => l.TrimEnd('\r')))
        {
            if (line.StartsWith("["))
            {
                // A header switches sheets and clears the columns, so the first non-blank, non-#
                // line after it is read as the column names.
                inSheet = line == "[" + sheet + "]";
                columns = null;
            }
            else if (inSheet && line.Trim().Length > 0 && !line.StartsWith("#"))
            {
                string[] cells = line.Split('\t');
                if (columns == null)
                    columns = cells.Select(c => c.Split(':')[0]).ToArray();
                else
                    rows.Add(columns.Zip(cells).ToDictionary(p => p.First, p => p.Second));
            }
        }
        return rows;
    }

    private static Dictionary<string, string> Row(string sheet, int key)
    {
        // Single throws unless exactly one row has the key.
        return Rows(ShippedText, sheet).Single(row => row["Key"] == key.ToString());
    }

    private static string Line(string start)
    {
        // The line is returned raw, with any trailing CR, because callers use it as the exact text
        // to Replace in ShippedText.
        return ShippedText.Split('\n').Single(line => line.StartsWith(start + "\t"));
    }

    private static string EngLine(string key)
    {
        string line = File.ReadAllLines(Path.Combine(Shipped, "GameData_ENG.txt")).Single(l => l.StartsWith(key + "\t"));
        // Returns what follows the key and its tab.
        return line.Substring(key.Length + 1);
    }

    /// <summary>
    /// The compiler fills in path with this source file's path at build time.
    /// </summary>
    private static string SourceDir([CallerFilePath] string path = "")
    {
        return Path.GetDirectoryName(path);
    }
}
