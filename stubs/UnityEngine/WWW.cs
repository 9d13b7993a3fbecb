// Stand-in for Unity's UnityEngine.WWW: a real HTTP GET, or POST when there is post data, run in the
// background through HttpClient, with a 30 s timeout. A coroutine that yields it goes on once the response has arrived.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private readonly Task _task;
        private byte[] _bytes = new byte[0];
        private string _error;
        private bool _timedOut;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            _task = Task.Run(() => Fetch(url, postData));
        }

        public string url { get; }

        public bool isDone => _task.IsCompleted;

        /// <summary>
        /// Null on success; otherwise the failure, e.g. "404 Not Found".
        /// </summary>
        public string error
        {
            get
            {
                WaitDone();
                return _timedOut ? "Request timeout" : _error;
            }
        }

        public byte[] bytes
        {
            get
            {
                WaitDone();
                return _bytes;
            }
        }

        public string text => System.Text.Encoding.UTF8.GetString(bytes);

        public void Dispose()
        {
            _cancel.Cancel();
        }

        /// <summary>
        /// Blocks until the response is there, or the timeout has passed.
        /// </summary>
        internal bool WaitDone()
        {
            if (!_task.IsCompleted && !_task.Wait(TimeSpan.FromSeconds(35)))
            {
                _timedOut = true;
            }
            return true;
        }

        private async Task Fetch(string address, byte[] postData)
        {
            try
            {
                using (var response = postData == null
                           ? await Client.GetAsync(address, _cancel.Token)
                           : await Client.PostAsync(address, new ByteArrayContent(postData), _cancel.Token))
                {
                    _bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        _error = (int) response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
        }
    }
}
