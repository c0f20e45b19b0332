// Stand-in for the Unity engine: WWW (a real GET: http(s) through HttpClient on a worker task, file:// and
// plain paths from disk) and Caching. A request for a host other than this machine goes, when GAME_WEB_URL
// is set, to GAME_WEB_URL with the same file name (and query).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable, IEngineWait
    {
        static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        readonly string m_url;
        volatile bool m_done;
        volatile float m_progress;
        byte[] m_bytes;
        string m_error;
        string m_text;
        Texture2D m_texture;
        AssetBundle m_bundle;

        public WWW(string url)
        {
            m_url = url;
            string target = Target(url);
            if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                Task.Run(() => Get(target));
            else
                ReadFile(target);
        }

        WWW(string url, AssetBundle bundle)
        {
            m_url = url;
            m_bundle = bundle;
            m_bytes = new byte[0];
            m_progress = 1f;
            m_done = true;
        }

        // Where the request really goes: this machine's hosts as they are; other hosts to GAME_WEB_URL.
        internal static string Target(string url)
        {
            if (string.IsNullOrEmpty(url)) return url ?? "";
            Uri u;
            if (!Uri.TryCreate(url, UriKind.Absolute, out u) || (u.Scheme != "http" && u.Scheme != "https")) return url;
            string host = u.Host.Trim('[', ']');
            if (host == "localhost" || host.StartsWith("127.") || host == "::1") return url;
            string web = Environment.GetEnvironmentVariable("GAME_WEB_URL");
            if (string.IsNullOrEmpty(web)) return url;
            string file = u.Segments.Length > 0 ? Uri.UnescapeDataString(u.Segments[u.Segments.Length - 1]).Trim('/') : "";
            return web.TrimEnd('/') + "/" + Uri.EscapeDataString(file) + u.Query;
        }

        async Task Get(string target)
        {
            try
            {
                using (HttpResponseMessage resp = await s_http.GetAsync(target).ConfigureAwait(false))
                {
                    byte[] body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    m_bytes = body;
                    if (!resp.IsSuccessStatusCode) m_error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_bytes = new byte[0];
                m_error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            m_progress = 1f;
            m_done = true;
        }

        void ReadFile(string target)
        {
            try
            {
                string path = target;
                if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) path = Uri.UnescapeDataString(new Uri(path).LocalPath);
                m_bytes = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                m_bytes = new byte[0];
                m_error = e.Message;
            }
            m_progress = 1f;
            m_done = true;
        }

        bool IEngineWait.IsReady { get { return m_done; } }

        public string url { get { return m_url; } }
        public bool isDone { get { return m_done; } }
        public float progress { get { return m_done ? 1f : m_progress; } }
        public string error { get { return m_done ? m_error : null; } }
        public byte[] bytes { get { return m_done ? m_bytes : new byte[0]; } }

        public string text
        {
            get
            {
                if (!m_done) return "";
                if (m_text == null)
                {
                    using (StreamReader r = new StreamReader(new MemoryStream(m_bytes ?? new byte[0]), new UTF8Encoding(false), true))
                        m_text = r.ReadToEnd();
                }
                return m_text;
            }
        }

        public Texture2D texture
        {
            get
            {
                if (!m_done) return null;
                if (m_texture == null)
                {
                    m_texture = new Texture2D(2, 2);
                    if (m_bytes != null && m_bytes.Length > 0) m_texture.LoadImage(m_bytes);
                }
                return m_texture;
            }
        }

        public AssetBundle assetBundle { get { return m_bundle; } }

        public void Dispose() { }

        public static string EscapeURL(string s) { return s == null ? null : System.Net.WebUtility.UrlEncode(s); }
        public static string UnEscapeURL(string s) { return s == null ? null : System.Net.WebUtility.UrlDecode(s); }

        /// <summary>A finished request whose assetBundle answers names from the game's Resources.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            Caching.Add(url, version);
            // Unlike Unity, which downloads the bundle or loads it from its cache, no request or
            // file read happens here: the WWW is finished at once, with empty bytes, no error and
            // an AssetBundle that holds only a name.
            return new WWW(url, new AssetBundle { name = url == null ? "" : Path.GetFileNameWithoutExtension(url) });
        }
    }

    public sealed class Caching
    {
        static readonly HashSet<string> s_cached = new HashSet<string>();

        internal static void Add(string url, int version) { lock (s_cached) s_cached.Add(version + "|" + url); }

        public static bool ready { get { return true; } }

        /// <summary>
        /// Unity checks its on-disk bundle cache; here the answer is true only for a url and
        /// version pair passed to LoadFromCacheOrDownload since the last CleanCache.
        /// </summary>
        public static bool IsVersionCached(string url, int version) { lock (s_cached) return s_cached.Contains(version + "|" + url); }

        public static bool CleanCache() { lock (s_cached) s_cached.Clear(); return true; }
    }
}
