// Stand-in for UnityEngine.WWW: reads local files (plain paths, file:// URLs, device "<dataPath>!assets/" paths
// mapped into the streaming assets folder) at once, and http(s) URLs in the background with System.Net.Http;
// the results show when isDone is read (a coroutine that yields the WWW checks it once per frame).
using System;
using System.Collections.Generic;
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
        long m_Received;
        long m_Expected = -1;
        bool m_Disposed;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        // With postData the request is a POST (http only).
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url ?? string.Empty;
            if (IsHttp(m_Url)) m_Task = Task.Run(() => Download(postData, headers));
            else ReadFile();
        }

        static bool IsHttp(string url)
        {
            return url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
        }

        public string url { get { return m_Url; } }

        public override bool keepWaiting { get { return !isDone; } }

        public bool isDone { get { return m_Done; } }

        // Null while running and on success; the failure text once done.
        public string error { get { return m_Done ? m_Error : null; } }

        public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }

        public string text { get { return m_Done ? TextAsset.DecodeText(m_Bytes) : string.Empty; } }

        public int bytesDownloaded { get { return (int)Interlocked.Read(ref m_Received); } }

        public float progress
        {
            get
            {
                if (m_Done) return 1f;
                long expected = Interlocked.Read(ref m_Expected);
                return expected > 0 ? Math.Min(0.99f, (float)Interlocked.Read(ref m_Received) / expected) : 0f;
            }
        }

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
                m_Received = m_Bytes.Length;
                m_Expected = m_Bytes.Length;
            }
            catch (Exception e)
            {
                m_Error = e is FileNotFoundException || e is DirectoryNotFoundException ? "Couldn't open file " + path : e.Message;
            }
            m_Done = true;
        }

        async Task Download(byte[] postData, Dictionary<string, string> headers)
        {
            string error = null;
            byte[] data = new byte[0];
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, m_Url))
                {
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                    }
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                            {
                                request.Content.Headers.Remove(h.Key);
                                request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                        }
                    }
                    using (HttpResponseMessage response = await s_Http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token))
                    {
                        if (response.Content.Headers.ContentLength.HasValue) Interlocked.Exchange(ref m_Expected, response.Content.Headers.ContentLength.Value);
                        using (Stream stream = await response.Content.ReadAsStreamAsync(m_Cancel.Token))
                        using (MemoryStream buffer = new MemoryStream())
                        {
                            byte[] chunk = new byte[16384];
                            int n;
                            while ((n = await stream.ReadAsync(chunk, 0, chunk.Length, m_Cancel.Token)) > 0)
                            {
                                buffer.Write(chunk, 0, n);
                                Interlocked.Add(ref m_Received, n);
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
