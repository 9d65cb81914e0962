// Stand-in for UnityEngine.WWW: reads local files (plain paths, file:// URLs, device "<dataPath>!assets/" paths
// mapped into the streaming assets folder) at once, and http(s) GETs in the background with System.Net.Http;
// the results show when isDone is read (a coroutine that yields the WWW checks it once per frame).
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Http = new HttpClient();

        readonly string m_Url;
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        Task m_Task;
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        bool m_Disposed;

        public WWW(string url)
        {
            m_Url = url ?? string.Empty;
            if (IsHttp(m_Url)) m_Task = Task.Run(() => Download());
            else ReadFile();
        }

        static bool IsHttp(string url)
        {
            return url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
        }

        public override bool keepWaiting { get { return !isDone; } }

        public bool isDone { get { return m_Done; } }

        // Null while running and on success; the failure text once done.
        public string error { get { return m_Done ? m_Error : null; } }

        public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }

        public string text { get { return m_Done ? TextAsset.DecodeText(m_Bytes) : string.Empty; } }

        // A new texture from the downloaded image each time (the 8x8 placeholder when the data is not an image).
        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D(Texture2D.PlaceholderSize, Texture2D.PlaceholderSize);
                if (m_Done && m_Error == null) tex.LoadImage(m_Bytes);
                return tex;
            }
        }

        // Stops a running download; the WWW then counts as done with an error.
        public void Dispose()
        {
            if (m_Disposed) return;
            m_Disposed = true;
            if (!m_Done)
            {
                m_Cancel.Cancel();
                m_Error = "aborted";
                m_Done = true;
            }
        }

        void ReadFile()
        {
            string path = m_Url;
            if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                path = Uri.UnescapeDataString(path.Substring("file://".Length));
                // "file:///C:/x" on Windows
                if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
            }
            path = Application.ResolvePath(path);
            try
            {
                m_Bytes = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                m_Error = e is FileNotFoundException || e is DirectoryNotFoundException ? "Couldn't open file " + path : e.Message;
            }
            m_Done = true;
        }

        async Task Download()
        {
            string error = null;
            byte[] data = new byte[0];
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, m_Url))
                {
                    using (HttpResponseMessage response = await s_Http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token))
                    {
                        using (Stream stream = await response.Content.ReadAsStreamAsync(m_Cancel.Token))
                        using (MemoryStream buffer = new MemoryStream())
                        {
                            byte[] chunk = new byte[16384];
                            int n;
                            while ((n = await stream.ReadAsync(chunk, 0, chunk.Length, m_Cancel.Token)) > 0)
                            {
                                buffer.Write(chunk, 0, n);
                            }
                            data = buffer.ToArray();
                        }
                        if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                error = "aborted";
            }
            catch (Exception e)
            {
                error = e is HttpRequestException ? "Cannot connect to destination host (" + e.Message + ")" : e.Message;
            }
            if (m_Disposed) return;
            m_Bytes = data;
            m_Error = error;
            m_Done = true;
        }
    }
}
