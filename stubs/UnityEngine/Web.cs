// Stand-in for the Unity engine's web requests: UnityWebRequest, WWW and WWWForm make real HTTP
// requests, but only through the proxy that the host's setting names (Engine.Proxy). With no
// proxy set, no connection is made and every request ends in a network error. A request is made
// when it is sent; a coroutine that yields it resumes on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using EngineHost;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        internal byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value))));
    }

    public class WWW : CustomYieldInstruction
    {
        readonly Http.Result result;

        public WWW(string url)
        {
            // The whole request runs inside this constructor and blocks the caller until it ends.
            // Unity's WWW runs it in the background and reports isDone later.
            result = Http.Send("GET", url, null, 0);
        }

        public override bool keepWaiting => false;

        public bool isDone => true;

        public string error => result.Error;

        public string text => result.Error != null && result.Status == 0 ? string.Empty : Encoding.UTF8.GetString(result.Body);

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    namespace Networking
    {
        public class DownloadHandler
        {
            internal byte[] data = Array.Empty<byte>();

            public string text => Encoding.UTF8.GetString(data);
        }

        public class DownloadHandlerBuffer : DownloadHandler { }

        public class UnityWebRequestAsyncOperation : AsyncOperation { }

        public class UnityWebRequest : IDisposable
        {
            readonly string method;
            byte[] body;

            public UnityWebRequest(string url, string method)
            {
                this.url = url;
                this.method = method;
            }

            public string url { get; }

            public DownloadHandler downloadHandler { get; set; }

            /// <summary>
            /// A value of 0 or less becomes a 30-second limit in Http.Send. In Unity, 0 means the
            /// request never times out.
            /// </summary>
            public int timeout { get; set; }

            public bool isDone { get; private set; }

            public bool isNetworkError { get; private set; }

            public bool isHttpError { get; private set; }

            public string error { get; private set; }

            public static UnityWebRequest Get(string uri)
            {
                return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
            }

            public static UnityWebRequest Post(string uri, WWWForm formData)
            {
                return new UnityWebRequest(uri, "POST") { downloadHandler = new DownloadHandlerBuffer(), body = formData.data };
            }

            public UnityWebRequestAsyncOperation SendWebRequest()
            {
                // This call blocks until the response arrives or the request fails, so the
                // returned operation is already done. In Unity, SendWebRequest returns at once and
                // finishes over later frames.
                Http.Result result = Http.Send(method, url, body, timeout);
                error = result.Error;
                isNetworkError = result.Status == 0;
                isHttpError = result.Status >= 400;
                if (downloadHandler != null)
                {
                    downloadHandler.data = result.Body;
                }
                isDone = true;
                return new UnityWebRequestAsyncOperation { isDone = true, progress = 1f };
            }

            public UnityWebRequestAsyncOperation Send()
            {
                return SendWebRequest();
            }

            public void Dispose() { }
        }
    }
}

namespace EngineHost
{
    internal static class Http
    {
        internal sealed class Result
        {
            public int Status;
            public byte[] Body = Array.Empty<byte>();
            public string Error;
        }

        static string clientProxy;
        static HttpClient client;

        public static Result Send(string method, string url, byte[] body, int timeoutSeconds)
        {
            var result = new Result();
            if (string.IsNullOrEmpty(Engine.Proxy))
            {
                result.Error = "Cannot connect to destination host";
                return result;
            }
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
            {
                result.Error = "Cannot resolve destination host";
                return result;
            }
            var request = new HttpRequestMessage(new HttpMethod(method), uri);
            if (body != null)
            {
                request.Content = new ByteArrayContent(body);
                request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            using (var cancel = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : 30)))
            {
                try
                {
                    using (HttpResponseMessage response = Client().Send(request, cancel.Token))
                    {
                        result.Status = (int)response.StatusCode;
                        result.Body = response.Content.ReadAsByteArrayAsync(cancel.Token).GetAwaiter().GetResult();
                        if (result.Status >= 400)
                        {
                            result.Error = "HTTP/1.1 " + result.Status + " " + response.ReasonPhrase;
                        }
                    }
                }
                catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException)
                {
                    result.Error = e is OperationCanceledException ? "Request timeout" : "Cannot connect to destination host";
                }
            }
            return result;
        }

        static HttpClient Client()
        {
            if (client == null || clientProxy != Engine.Proxy)
            {
                var handler = new SocketsHttpHandler { Proxy = new WebProxy(Engine.Proxy), UseProxy = true };
                client = new HttpClient(handler) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
                clientProxy = Engine.Proxy;
            }
            return client;
        }
    }
}
