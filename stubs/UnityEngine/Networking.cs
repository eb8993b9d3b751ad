// Stand-in for Unity's UnityEngine.Networking: UnityWebRequest doing real HTTP (HttpClient), finished inside a frame.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal byte[] data;
        internal string contentType;
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public class DownloadHandler
    {
        internal byte[] data = new byte[0];

        public string text => Encoding.UTF8.GetString(data);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        private string url, method;
        private long responseCode;

        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;

        public static UnityWebRequest Post(string uri, string postData)
        {
            byte[] body = string.IsNullOrEmpty(postData) ? null : Encoding.UTF8.GetBytes(Uri.EscapeDataString(postData));
            return new UnityWebRequest
            {
                url = uri,
                method = "POST",
                uploadHandler = new UploadHandlerRaw(body) { contentType = "application/x-www-form-urlencoded" },
                downloadHandler = new DownloadHandler()
            };
        }

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        /// <summary>
        /// A second call sends the request again here, while Unity's SendWebRequest throws
        /// InvalidOperationException once the request has already been sent.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            var msg = new HttpRequestMessage(new HttpMethod(method), url);
            if (uploadHandler != null)
            {
                msg.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
                if (uploadHandler.contentType != null)
                    msg.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
            }
            foreach (var h in headers)
            {
                if (msg.Headers.TryAddWithoutValidation(h.Key, h.Value) || msg.Content == null)
                    continue;
                msg.Content.Headers.Remove(h.Key);
                msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
            }
            Task.Run(async () =>
            {
                long code = 0;
                byte[] data = null;
                string err = null;
                try
                {
                    using HttpResponseMessage res = await client.SendAsync(msg);
                    code = (long)res.StatusCode;
                    data = await res.Content.ReadAsByteArrayAsync();
                    if (code >= 400)
                        err = $"HTTP/1.1 {code} {res.ReasonPhrase}";
                }
                catch (Exception e)
                {
                    err = e.Message;
                }
                Host.Post(() =>
                {
                    responseCode = code;
                    error = err;
                    isNetworkError = code == 0;
                    if (data != null && downloadHandler != null)
                        downloadHandler.data = data;
                    op.Complete();
                });
            });
            return op;
        }

        /// <summary>
        /// This does nothing here, while Unity's Dispose frees the native resources held by the
        /// request.
        /// </summary>
        public void Dispose() { }
    }
}
