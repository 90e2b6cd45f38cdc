// Stand-in for the Unity engine's WWW and WWWForm: an HTTP request made with System.Net.Http,
// done when the response (or the error) has arrived.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Encodes form fields as URL-encoded bytes for WWW, which sends its request on a background
    /// task and, when that ends, marks itself done with the body, headers or error stored.
    /// </summary>
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }

        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? string.Empty)))); }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient();
        private volatile bool done;
        private byte[] body = new byte[0];
        private string errorText;
        private Dictionary<string, string> headers = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Task.Run(() => Send(url, postData, headers));
        }

        /// <summary>
        /// This stub ignores the version, hash and crc and caches nothing, unlike Unity, which
        /// keeps the download in its cache.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return new WWW(url); }

        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? string.Empty); }

        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s ?? string.Empty); }

        private async Task Send(string target, byte[] postData, Dictionary<string, string> requestHeaders)
        {
            try
            {
                if (target.StartsWith("file://"))
                {
                    body = File.ReadAllBytes(new Uri(target).LocalPath);
                    return;
                }
                var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, target);
                if (postData != null) request.Content = new ByteArrayContent(postData);
                if (requestHeaders != null)
                    foreach (var h in requestHeaders)
                        if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                            request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (var response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    var h = new Dictionary<string, string> { { "STATUS", "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase } };
                    foreach (var kv in response.Headers.Concat(response.Content.Headers)) h[kv.Key.ToUpperInvariant()] = string.Join(", ", kv.Value);
                    headers = h;
                    if (!response.IsSuccessStatusCode) errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                errorText = e.GetBaseException().Message;
            }
            finally
            {
                done = true;
            }
        }

        public override bool keepWaiting { get { return !done; } }

        public string url { get; private set; }
        public bool isDone { get { return done; } }
        /// <summary>
        /// Only 0 or 1 here, unlike Unity, which reports progress as data arrives.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public float uploadProgress { get { return done ? 1f : 0f; } }
        public int bytesDownloaded { get { return body.Length; } }
        public string error { get { return done ? errorText : null; } }
        public byte[] bytes { get { return body; } }
        public string text { get { return Encoding.UTF8.GetString(body); } }
        public Dictionary<string, string> responseHeaders { get { return headers; } }
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(body); return t; } }
        /// <summary>
        /// Always null in this stub, unlike Unity, which builds the bundle from the downloaded
        /// data.
        /// </summary>
        public AssetBundle assetBundle { get { return null; } }
        public ThreadPriority threadPriority { get; set; }

        public void Dispose() { }
    }
}
