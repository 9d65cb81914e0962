/*
 * Runs HTTP requests through WebClient async calls and advances them from OnUpdate. Request skips
 * a duplicate callback-and-URL pair, starts the new Http at once and parks it in _ahMaps. The next
 * OnUpdate moves parked requests into _hMaps and checks each state. Requests still downloading
 * count toward the timeout, errors and timeouts retry up to five times, and finished requests
 * invoke the callback and are queued in _rMaps. Queued requests are deleted, removed from _hMaps
 * and subtracted from the count. The WebClient handlers only record state and response; the
 * callback itself runs from OnUpdate. The lists are static, so every instance shares them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using PrineTia;

/// <summary>
/// http请求管理类
/// </summary>
[Singleton]
[InjectFlag(isSingleton = true, key = typeof(IHttpSys))]
public class HttpSys : Instance<HttpSys>, IHttpSys
{
    /// <summary>
    /// Count of requests in flight. It is raised per new request, lowered on removal after finishing
    /// (a cancelled request finishes too), and reset by Clear.
    /// </summary>
    private static int G_REQ_COUNT = 0;

    /// <summary>
    /// http对象
    /// </summary>
    private class Http
    {
        /// <summary>
        /// When set, the POST body is decoded as a JSON object and sent as form fields instead of a
        /// raw string.
        /// </summary>
        public bool isKv = false;
        private HttpState _state;
        private WebClient _client;
        /// <summary>
        /// Retries left for this request. Request resets it to C_RETRY_COUNT.
        /// </summary>
        private byte _retryCount;

        private string _response;
        public HttpState state
        {
            get { return _state; }
            protected set { _state = value; }
        }

        public string url { get; protected set; }

        public CAction<byte, string> responseCall { get; protected set; }

        public string method { get; protected set; }

        public string data { get; protected set; }

        /// <summary>
        /// Seconds accumulated in DOWNLOADING since the current attempt started.
        /// </summary>
        private float _reqTime;
        public Http()
        {
        }

        public void Request(string url, string data, CAction<byte, string> call, string method = "POST")
        {
            // A request that is already downloading ignores new calls.
            if (state == HttpState.DOWNLOADING) return;

            _response = null;
            _retryCount = C_RETRY_COUNT;
            state = HttpState.IDLE;
            this.url = url;
            // Null data is sent as an empty body.
            this.data = (null != data) ? data : string.Empty;
            this.method = method;
            // The callback is added with +=, so it combines with any callback already set on this
            // object.
            this.responseCall += call;   
            Process();
        }

        /// <summary>
        /// Drops the old client and unhooks its handlers first, so late results from the abandoned
        /// attempt cannot change the state. Returns false once the budget is used up.
        /// </summary>
        public bool Retry()
        {
            if (_retryCount > 0)
            {
                _retryCount--;
                if (null != _client)
                {
                    _client.UploadStringCompleted -= UploadStringCompletedEventHandler;
                    _client.DownloadStringCompleted -= DownloadStringCompletedEventHandler;
                    _client.UploadValuesCompleted -= UploadValuesCompletedEventHandler;
                    _client.CancelAsync();
                    _client = null;
                }

                // Logs the attempt number: with the budget at 5, the first retry leaves 4 and logs
                // 1.
                log.Debug("重连：" + (C_RETRY_COUNT - _retryCount));
                Process();
                return true;
            }

            return false;
        }

        public void Finish()
        {
            // The callback gets the state as a byte and the response. The response holds the body
            // on success, the error message on a failed attempt, an empty string when starting the
            // request threw, and null after Cancel.
            if (responseCall != null)
                responseCall((byte) state, _response);
        }

        public void Cancel()
        {
            if (null != _client)
            {
                _client.UploadStringCompleted -= UploadStringCompletedEventHandler;
                _client.DownloadStringCompleted -= DownloadStringCompletedEventHandler;
                _client.UploadValuesCompleted -= UploadValuesCompletedEventHandler;
                _client.CancelAsync();
                _client = null;
            }

            _response = null;
            data = null;
            // FINISHED makes the next OnUpdate pass call Finish and remove this request.
            _state = HttpState.FINISHED;
        }

        public void Delete()
        {
            // With responseCall null, any late completion handler returns at once.
            responseCall = null;
            _client = null;
        }

        private void Process()
        {
            // A new client exists for each attempt after Retry or Cancel drops the old one.
            if (null == _client)
            {
                _client = new WebClient();
                _client.Encoding = Encoding.UTF8;
                _client.UploadStringCompleted += UploadStringCompletedEventHandler;
                _client.DownloadStringCompleted += DownloadStringCompletedEventHandler;
                _client.UploadValuesCompleted += UploadValuesCompletedEventHandler;
            }

            state = HttpState.DOWNLOADING;
            if (method.ToUpper() == "POST")
            {
                _client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            }
            else
            {
                _client.Headers.Remove("Content-Type");
            }

            // The timeout is per attempt. The first try plus five retries at 5 seconds each can
            // take about 30 seconds before Finish reports TIMEOUT.
            _reqTime = 0;
            try
            {
                // The branch compares against the exact string "POST". Any other value, even
                // "post", takes the download path, which sends no body.
                if (method == "POST")
                {
                    if (!isKv)
                    {
                        _client.UploadStringAsync(new System.Uri(url), method, data);
                    }
                    else
                    {
                        // If the data does not decode to a Hashtable, the foreach throws and the
                        // catch below marks the attempt as ERROR.
                        var fields = MiniJSON.jsonDecode(data) as Hashtable;
                        NameValueCollection collection = new NameValueCollection();
                        foreach (DictionaryEntry one in fields)
                        {
                            collection.Add(one.Key.ToString(),one.Value.ToString());
                        }

                        _client.UploadValuesAsync(new System.Uri(url), collection);
                    }
                }
                else
                {

                    _client.DownloadStringAsync(new System.Uri(url));
                }
            }
            catch (Exception e)
            {
                // Synchronous failures, such as a malformed URI, end in ERROR with an empty
                // response, so OnUpdate will retry them.
                log.Exception(e);
                _response = string.Empty;
                state = HttpState.ERROR;
            }
        }

        private void UploadValuesCompletedEventHandler(object sender, UploadValuesCompletedEventArgs e)
        {
            // Results arriving after a timeout, or after Delete, are ignored, so they cannot
            // overwrite state already set.
            if (null == responseCall || state == HttpState.TIMEOUT) return;

            if (null != e.Error)
            {
                _response = e.Error.Message;
                state = HttpState.ERROR;
            }
            else
            {
                // The raw bytes returned by UploadValuesAsync are decoded as UTF-8.
                _response = Encoding.UTF8.GetString(e.Result);
                state = HttpState.FINISHED;
            }
        }

        private void DownloadStringCompletedEventHandler(object sender, DownloadStringCompletedEventArgs e)
        {
            if (null == responseCall || state == HttpState.TIMEOUT) return;

            if (e.Error != null)
            {
                _response = e.Error.Message;
                state = HttpState.ERROR;
            }
            else
            {
                _response = e.Result;
                state = HttpState.FINISHED;
            }
        }

        private void UploadStringCompletedEventHandler(object sender, UploadStringCompletedEventArgs e)
        {
            if (null == responseCall || state == HttpState.TIMEOUT) return;

            if (e.Error != null)
            {
                _response = e.Error.Message;
                state = HttpState.ERROR;
            }
            else
            {
                _response = e.Result;
                state = HttpState.FINISHED;
            }
        }

        public void OnUpdate(float deltaTime)
        {
            if (state == HttpState.DOWNLOADING)
            {
                _reqTime += deltaTime;
                // Worked example: at 0.016 seconds per frame, 313 frames pass before the sum
                // reaches 5.
                if (_reqTime >= C_TIME_OUT)
                {
                    state = HttpState.TIMEOUT;
                }
            }
        }
    }

    private const byte C_RETRY_COUNT = 5;
    /// <summary>
    /// Seconds, compared against the summed deltaTime.
    /// </summary>
    private const int C_TIME_OUT = 5;

    /// <summary>
    /// Requests being tracked by OnUpdate.
    /// </summary>
    private static readonly List<Http> _hMaps = new List<Http>();
    /// <summary>
    /// Requests added since the last OnUpdate.
    /// </summary>
    private static readonly List<Http> _ahMaps = new List<Http>();
    /// <summary>
    /// Requests finished this pass, waiting to be deleted and removed.
    /// </summary>
    private static readonly List<Http> _rMaps = new List<Http>();

    protected HttpSys()
    {
    }

    /// <summary>
    /// For GET the data is stored but never sent.
    /// </summary>
    public void GetRequest(string url, CAction<byte, string> call, string data = null)
    {
        Request(url, call, data, "GET");
    }

    public void Request(string url, CAction<byte, string> call, string data = null, string method = "POST",bool isKv = false)
    {
        for (int i = 0, max = _ahMaps.Count; i < max; i++)
        {
            // A duplicate is a match on both delegate equality and URL. It is dropped silently and
            // its callback is not called for this call.
            if (_ahMaps[i].responseCall == call && _ahMaps[i].url.Equals(url))
            {
                return;
            }
        }

        for (int i = 0, max = _hMaps.Count; i < max; i++)
        {
            if (_hMaps[i].responseCall == call && _hMaps[i].url.Equals(url))
            {
                return;
            }
        }

        G_REQ_COUNT++;
        var http = new Http()
        {
            isKv = isKv
        };

        _ahMaps.Add(http);

        http.Request(url, data, call, method);
    }

    /// <summary>
    /// Matching requests are only marked finished here. Their callbacks fire with a null response
    /// on the next OnUpdate.
    /// </summary>
    public void Cancel(string url)
    {
        if (_ahMaps.Count > 0)
        {
            for (int i = _ahMaps.Count - 1; i >= 0; i--)
            {
                if (_ahMaps[i].url == url)
                {
                    _ahMaps[i].Cancel();
                }
            }
        }

        if (_hMaps.Count > 0)
        {
            for (int i = _hMaps.Count - 1; i >= 0; i--)
            {
                if (_hMaps[i].url == url)
                {
                    _hMaps[i].Cancel();
                }
            }
        }
    }

    /// <summary>
    /// Every request is cancelled and deleted without any callback running, and the counter goes
    /// back to zero.
    /// </summary>
    public void Clear()
    {
        if (_ahMaps.Count > 0)
        {
            for (int i = _ahMaps.Count - 1; i >= 0; i--)
            {
                _ahMaps[i].Cancel();
                _ahMaps[i].Delete();
            }
        }

        if (_hMaps.Count > 0)
        {
            for (int i = _hMaps.Count - 1; i >= 0; i--)
            {
                _hMaps[i].Cancel();
                _hMaps[i].Delete();
            }
        }

        if (_rMaps.Count > 0)
        {
            for (int i = _rMaps.Count - 1; i >= 0; i--)
            {
                _rMaps[i].Cancel();
                _rMaps[i].Delete();
            }
        }

        _ahMaps.Clear();
        _hMaps.Clear();
        _rMaps.Clear();
        G_REQ_COUNT = 0;
    }

    protected override void OnUpdate(float deltaTime)
    {
        if (_ahMaps.Count > 0)
        {
            for (int i = _ahMaps.Count - 1; i >= 0; i--)
            {
                // Newly added requests join the active list before this pass, so one added from
                // inside a callback during this pass waits until the next OnUpdate.
                _hMaps.Add(_ahMaps[i]);
            }

            _ahMaps.Clear();
        }

        if (_hMaps.Count > 0)
        {
            for (int i = _hMaps.Count - 1; i >= 0; i--)
            {
                Http http = _hMaps[i];
                switch (http.state)
                {
                    case HttpState.DOWNLOADING:
                        http.OnUpdate(deltaTime);
                        break;
                    case HttpState.ERROR:
                    case HttpState.TIMEOUT:
                        // Retry starts a new attempt and sets DOWNLOADING again. Only when the
                        // budget is spent does the request finish with ERROR or TIMEOUT as its
                        // state.
                        if (http.Retry() == false)
                        {
                            http.Finish();
                            _rMaps.Add(http);
                        }

                        break;
                    case HttpState.FINISHED:
                        http.Finish();
                        _rMaps.Add(http);

                        break;
                }
            }
        }
        if (_rMaps.Count > 0)
        {
            for (int i = _rMaps.Count - 1; i >= 0; i--)
            {
                // Each finished request is deleted, taken out of the active list and subtracted
                // from the count once.
                _rMaps[i].Delete();
                _hMaps.Remove(_rMaps[i]);
                G_REQ_COUNT--;
            }

            _rMaps.Clear();
        }
    }

    public override void Reset()
    {
        Clear();
        base.Reset();
    }
}
