// Stand-in for UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient, file:// read from disk.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient client = new HttpClient();
        readonly HttpMethod method;
        readonly HttpContent content;

        public string url { get; set; }
        /// <summary>Seconds; 0 waits as long as the client does.</summary>
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public Result result { get; private set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }

        UnityWebRequest(string url, HttpMethod method, HttpContent content)
        {
            this.url = url;
            this.method = method;
            this.content = content;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, HttpMethod.Get, null);

        public static UnityWebRequest Post(string uri, WWWForm form) => new UnityWebRequest(uri, HttpMethod.Post, form.Content());

        /// <summary>Runs the request off the frame loop; the operation is done at the next frame after it ends.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var operation = new UnityWebRequestAsyncOperation(this);
            Interlocked.Increment(ref StandIn.Engine.InFlight);
            Task.Run(Run).ContinueWith(_ =>
            {
                StandIn.Engine.Post(operation.Finish);
                Interlocked.Decrement(ref StandIn.Engine.InFlight);
            }, TaskScheduler.Default);
            return operation;
        }

        async Task Run()
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    downloadHandler.data = File.ReadAllBytes(new Uri(url).LocalPath);
                    result = Result.Success;
                    return;
                }
                // With timeout 0, the shared HttpClient still gives up after its default 100
                // seconds, whereas Unity applies no timeout when this is 0.
                using var cancel = new CancellationTokenSource(timeout > 0 ? TimeSpan.FromSeconds(timeout) : Timeout.InfiniteTimeSpan);
                using var response = await client.SendAsync(new HttpRequestMessage(method, url) { Content = content }, cancel.Token);
                responseCode = (long)response.StatusCode;
                downloadHandler.data = await response.Content.ReadAsByteArrayAsync();
                error = response.IsSuccessStatusCode ? null : "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
            }
            catch (Exception e)
            {
                error = e.Message;
                result = Result.ConnectionError;
            }
        }

        /// <summary>
        /// This does nothing in this stub, while Unity's Dispose aborts the request and releases
        /// its handlers.
        /// </summary>
        public void Dispose() { }
    }
}
