// Stand-in for the Unity engine (UnityEngine.WWW): an HTTP GET run in the background with System.Net.Http;
// a coroutine that yields it resumes once isDone.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false });
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        volatile float fraction;
        byte[] data = new byte[0];
        string failure;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(() => Fetch(cancel.Token));
        }

        public string url { get; }
        public bool isDone => done;
        public float progress => done ? 1 : fraction;
        public byte[] bytes => done ? data : new byte[0];
        public string text => done ? System.Text.Encoding.UTF8.GetString(data) : "";
        /// <summary>Null on success; the failure or "&lt;code&gt; &lt;reason&gt;" for a non-2xx answer.</summary>
        public string error => done ? failure : null;

        async Task Fetch(CancellationToken token)
        {
            try
            {
                using var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, token);
                long? length = response.Content.Headers.ContentLength;
                using var stream = await response.Content.ReadAsStreamAsync(token);
                var buffer = new MemoryStream();
                var chunk = new byte[16384];
                int n;
                while ((n = await stream.ReadAsync(chunk, 0, chunk.Length, token)) > 0)
                {
                    buffer.Write(chunk, 0, n);
                    if (length > 0) fraction = Math.Min(0.99f, (float)buffer.Length / length.Value);
                }
                data = buffer.ToArray();
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            done = true;
        }

        /// <summary>Aborts a download still running.</summary>
        public void Dispose() => cancel.Cancel();
    }
}
