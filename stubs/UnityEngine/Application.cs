// Stand-in for the Unity engine: Application, the platform enums, PlayerPrefs, SystemInfo, Security, Handheld.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
        Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
        Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
        Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
        Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
        Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        static string s_persistentDataPath;

        public static int loadedLevel { get { return EngineLoop.s_loadedLevel; } }
        /// <summary>
        /// levelCount is fixed at 9 here, while Unity counts the levels in the build.
        /// </summary>
        public static int levelCount { get { return 9; } }
        public static void LoadLevel(int index) { EngineLoop.LoadScene(index); }

        public static void Quit()
        {
            // Quit only logs and sets a flag here, while Unity shuts the player down.
            Debug.Log("Application.Quit()");
            EngineLoop.quitRequested = true;
        }

        /// <summary>
        /// platform, systemLanguage and internetReachability are fixed values in this stub, while
        /// Unity reports the real device.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        /// <summary>The folder named by GAME_DATA_PATH; when unset, a fresh temporary folder made once per run.</summary>
        public static string persistentDataPath
        {
            get
            {
                lock (typeof(Application))
                {
                    if (s_persistentDataPath == null)
                    {
                        string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                        if (string.IsNullOrEmpty(p))
                            p = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N").Substring(0, 12));
                        Directory.CreateDirectory(p);
                        s_persistentDataPath = p;
                    }
                    return s_persistentDataPath;
                }
            }
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in persistentDataPath (one "kind key=value" a line), read at first use.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;
        static readonly object s_lock = new object();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        int sp = line.IndexOf(' '), eq = line.IndexOf('=');
                        if (sp < 0 || eq < sp) continue;
                        string kind = line.Substring(0, sp);
                        string key = Uri.UnescapeDataString(line.Substring(sp + 1, eq - sp - 1));
                        string val = Uri.UnescapeDataString(line.Substring(eq + 1));
                        if (kind == "i") { int i; if (int.TryParse(val, out i)) s_values[key] = i; }
                        else if (kind == "f") { float f; if (float.TryParse(val, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f)) s_values[key] = f; }
                        else s_values[key] = val;
                    }
                }
                return s_values;
            }
        }

        public static void SetInt(string key, int value) { lock (s_lock) Values[key] = value; }
        public static void SetFloat(string key, float value) { lock (s_lock) Values[key] = value; }
        public static void SetString(string key, string value) { lock (s_lock) Values[key] = value ?? ""; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            lock (s_lock) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            lock (s_lock) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            lock (s_lock) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        }

        public static bool HasKey(string key) { lock (s_lock) return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (s_lock) Values.Remove(key); }
        public static void DeleteAll() { lock (s_lock) Values.Clear(); }

        public static void Save()
        {
            lock (s_lock)
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, object> kv in Values)
                {
                    string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                    string val = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
                    sb.Append(kind).Append(' ').Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(val)).Append('\n');
                }
                File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
            }
        }
    }

    public static class SystemInfo
    {
        static string s_id;

        /// <summary>
        /// supportsImageEffects is always false here, while Unity reports what the hardware
        /// supports.
        /// </summary>
        public static bool supportsImageEffects { get { return false; } }

        /// <summary>A stable id made once and kept in persistentDataPath.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                lock (typeof(SystemInfo))
                {
                    if (s_id != null) return s_id;
                    string path = Path.Combine(Application.persistentDataPath, "DeviceId.txt");
                    if (File.Exists(path)) s_id = File.ReadAllText(path).Trim();
                    if (string.IsNullOrEmpty(s_id))
                    {
                        // The id is a random GUID here, while Unity derives it from the device or
                        // operating system.
                        s_id = Guid.NewGuid().ToString("N");
                        File.WriteAllText(path, s_id);
                    }
                    return s_id;
                }
            }
        }
    }

    public sealed class Security
    {
        /// <summary>
        /// PrefetchSocketPolicy returns true without any network call, while Unity fetches a policy
        /// from the given host and port.
        /// </summary>
        public static bool PrefetchSocketPolicy(string ip, int atPort) { return true; }
    }

    public sealed class Handheld
    {
        /// <summary>
        /// Vibrate does nothing here, while Unity vibrates the handheld device.
        /// </summary>
        public static void Vibrate() { }
    }
}
