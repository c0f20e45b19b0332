// Stand-in for the Unity engine: Resources, TextAsset and AssetBundle. Files come from the game's Resources
// folder (GAME_RESOURCES_PATH, else the first 003_IxlaBex/Resources found walking up from the current
// folder or the program's folder); art and prefabs that have no file answer with blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] m_bytes;
        string m_text;

        public TextAsset() { m_bytes = new byte[0]; m_text = ""; }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_bytes = bytes ?? new byte[0];
        }

        public byte[] bytes { get { return m_bytes; } }

        public string text
        {
            get
            {
                if (m_text == null)
                {
                    using (StreamReader r = new StreamReader(new MemoryStream(m_bytes), new UTF8Encoding(false), true))
                        m_text = r.ReadToEnd();
                }
                return m_text;
            }
        }

        public override string ToString() { return text; }
    }

    public sealed class AssetBundle : Object
    {
        /// <summary>The file of that name (any case; "X.PREFAB" for prefab X) under Resources, loaded as
        /// Resources.Load would; else a blank placeholder (none for text).</summary>
        public Object LoadAsset(string name) { return Resources.LoadByFileName(name); }
    }

    public static class Resources
    {
        static readonly string[] s_textExt = { ".txt", ".xml", ".bytes", ".csv", ".json", ".html", ".htm", ".yaml" };
        static readonly string[] s_imageExt = { ".png", ".jpg", ".jpeg" };
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>(StringComparer.Ordinal);
        static readonly object s_lock = new object();

        internal static void ClearCache() { lock (s_lock) s_cache.Clear(); }

        // ---- where the files are ----
        internal static string Root
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("GAME_RESOURCES_PATH");
                if (!string.IsNullOrEmpty(env)) return Directory.Exists(env) ? env : null;
                return FindUp(Directory.GetCurrentDirectory()) ?? FindUp(AppContext.BaseDirectory);
            }
        }

        static string FindUp(string start)
        {
            for (DirectoryInfo d = string.IsNullOrEmpty(start) ? null : new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "003_IxlaBex", "Resources");
                if (Directory.Exists(p)) return p;
            }
            return null;
        }

        static bool Is(string file, string[] exts) { return Array.IndexOf(exts, Path.GetExtension(file).ToLowerInvariant()) >= 0; }

        // The folder of a "a/b/name" path (any case), or null.
        static string Folder(string root, string[] parts, int count)
        {
            string dir = root;
            for (int i = 0; i < count; i++)
            {
                if (parts[i].Length == 0) continue;
                string next = null;
                foreach (string d in Directory.GetDirectories(dir))
                    if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { next = d; break; }
                if (next == null) return null;
                dir = next;
            }
            return dir;
        }

        // Files whose name without extension is the path's last part (any case).
        static List<string> Candidates(string path)
        {
            List<string> r = new List<string>();
            string root = Root;
            if (root == null || path == null) return r;
            string[] parts = path.Replace('\\', '/').Split('/');
            string dir = Folder(root, parts, parts.Length - 1);
            if (dir == null) return r;
            string last = parts[parts.Length - 1];
            foreach (string f in Directory.GetFiles(dir))
                if (string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                    r.Add(f);
            r.Sort(StringComparer.Ordinal);
            return r;
        }

        static bool Fits(string file, Type type)
        {
            if (type == null || type == typeof(Object)) return Is(file, s_textExt) || Is(file, s_imageExt);
            if (type.IsAssignableFrom(typeof(TextAsset))) return Is(file, s_textExt);
            if (type.IsAssignableFrom(typeof(Texture2D))) return Is(file, s_imageExt);
            return false;
        }

        static Object LoadFile(string file)
        {
            lock (s_lock)
            {
                string key = "file:" + file;
                Object o;
                if (s_cache.TryGetValue(key, out o) && !Object.IsNull(o)) return o;
                string name = Path.GetFileNameWithoutExtension(file);
                byte[] data = File.ReadAllBytes(file);
                if (Is(file, s_imageExt))
                {
                    Texture2D t = new Texture2D(2, 2);
                    t.LoadImage(data);
                    t.name = name;
                    o = t;
                }
                else o = new TextAsset(name, data);
                s_cache[key] = o;
                return o;
            }
        }

        // A blank stand-in for art or a prefab that has no file; the same one each time for one path.
        static Object Blank(string path, Type type)
        {
            if (type == typeof(TextAsset)) return null;
            lock (s_lock)
            {
                string key = "blank:" + (type == null ? "" : type.FullName) + ":" + path.ToLowerInvariant();
                Object o;
                if (s_cache.TryGetValue(key, out o) && !Object.IsNull(o)) return o;
                string name = Path.GetFileName(path.Replace('\\', '/'));
                if (type == null || type == typeof(Object) || type == typeof(GameObject))
                {
                    o = new GameObject(name, true);
                }
                else if (type.IsAssignableFrom(typeof(Texture2D))) o = new Texture2D(0, 0);
                else if (type == typeof(AudioClip)) o = new AudioClip();
                else if (type == typeof(Material)) o = new Material((Shader)null);
                else if (type == typeof(Font)) o = new Font();
                else if (type == typeof(Shader)) o = Shader.Find(name);
                else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && !typeof(Component).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                    o = (Object)Activator.CreateInstance(type);
                else return null;
                o.name = name;
                if (o is GameObject) EngineLoop.FillPrefab((GameObject)o);
                s_cache[key] = o;
                return o;
            }
        }

        public static Object Load(string path) { return Load(path, null); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            foreach (string f in Candidates(path))
                if (Fits(f, systemTypeInstance)) return LoadFile(f);
            return Blank(path, systemTypeInstance);
        }

        /// <summary>Every text and image file in the folder and the folders under it.</summary>
        public static Object[] LoadAll(string path)
        {
            List<Object> r = new List<Object>();
            string root = Root;
            if (root == null) return r.ToArray();
            string[] parts = (path ?? "").Replace('\\', '/').Split('/');
            string dir = Folder(root, parts, parts.Length);
            if (dir == null) return r.ToArray();
            List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            foreach (string f in files)
                if (Fits(f, null) && Path.GetFileName(f) != PlaceholderList) r.Add(LoadFile(f));
            // The built-in prefabs and art that are not written as files are named in Placeholders.txt:
            // each answers with a blank placeholder.
            string list = Path.Combine(dir, PlaceholderList);
            if (File.Exists(list))
                foreach (string line in File.ReadAllLines(list))
                {
                    string entry = line.Trim();
                    if (entry.Length == 0 || entry.StartsWith(";")) continue;
                    string ext = Path.GetExtension(entry).ToLowerInvariant();
                    Type type = ext == ".png" ? typeof(Texture2D) : ext == ".ttf" ? typeof(Font) : typeof(GameObject);
                    r.Add(Blank(Path.GetFileNameWithoutExtension(entry), type));
                }
            return r.ToArray();
        }

        const string PlaceholderList = "Placeholders.txt";

        /// <summary>
        /// Does nothing: the object stays in the cache and later loads return it, while Unity frees
        /// the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        /// <summary>
        /// Nothing is freed here and the cache keeps every loaded object, whereas Unity unloads
        /// assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        // Asset bundles: names are file names with an extension ("HERO.PREFAB", "NOTICE.TXT"), any case.
        internal static Object LoadByFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) return null;
            string root = Root;
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            string baseName = Path.GetFileNameWithoutExtension(fileName);
            if (root != null)
            {
                List<string> files = new List<string>(Directory.GetFiles(root, "*", SearchOption.AllDirectories));
                files.Sort(StringComparer.Ordinal);
                foreach (string f in files)   // exact file name first, then the same name with another extension
                    if (string.Equals(Path.GetFileName(f), fileName, StringComparison.OrdinalIgnoreCase) && Fits(f, null)) return LoadFile(f);
                foreach (string f in files)
                    if (string.Equals(Path.GetFileNameWithoutExtension(f), baseName, StringComparison.OrdinalIgnoreCase) && Fits(f, TypeOfExtension(ext))) return LoadFile(f);
            }
            return Blank(baseName, TypeOfExtension(ext));
        }

        static Type TypeOfExtension(string ext)
        {
            if (Array.IndexOf(s_textExt, ext) >= 0) return typeof(TextAsset);
            if (Array.IndexOf(s_imageExt, ext) >= 0) return typeof(Texture2D);
            switch (ext)
            {
                case ".wav": case ".ogg": case ".mp3": return typeof(AudioClip);
                case ".mat": return typeof(Material);
                case ".ttf": case ".otf": case ".fontsettings": return typeof(Font);
                case ".shader": return typeof(Shader);
                default: return typeof(GameObject);
            }
        }
    }
}
