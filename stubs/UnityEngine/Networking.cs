// Stand-in of Unity's web requests for textures: a real HTTP GET in the background that a coroutine
// waits for. The setting UNITY_WEB_HOSTS ("host=127.0.0.1:port[,...]") sends a host's requests to this
// machine, same path and query; without it a request goes out as written.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        /// <summary>A texture sized from the PNG header (IHDR width and height).</summary>
        public Texture2D texture
        {
            get
            {
                if (data == null || data.Length < 24) return null;
                int W(int i) => (data[i] << 24) | (data[i + 1] << 16) | (data[i + 2] << 8) | data[i + 3];
                // Only the PNG header's width and height are read here, as big-endian 32-bit
                // integers at offsets 16 and 20 (bytes 00 00 01 00 give 256), and no pixels are
                // decoded, unlike Unity's DownloadHandlerTexture, which decodes the whole image
                // into the texture.
                return new Texture2D(W(16), W(20));
            }
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string url { get; }
        public DownloadHandler downloadHandler;
        public long responseCode { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;

        public UnityWebRequest(string url) { this.url = url; }

        internal static string Redirect(string url)
        {
            Uri u = new Uri(url);
            foreach (string pair in (Environment.GetEnvironmentVariable("UNITY_WEB_HOSTS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=', 2);
                if (kv.Length == 2 && string.Equals(kv[0].Trim(), u.Host, StringComparison.OrdinalIgnoreCase))
                    return "http://" + kv[1].Trim() + u.PathAndQuery;
            }
            return url;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation { webRequest = this };
            Task.Run(async () =>
            {
                try
                {
                    using HttpResponseMessage r = await client.GetAsync(Redirect(url));
                    responseCode = (long)r.StatusCode;
                    downloadHandler.data = await r.Content.ReadAsByteArrayAsync();
                }
                catch (Exception) { isNetworkError = true; }
                op.progress = 1;
                op.isDone = true;
            });
            return op;
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerTexture() };
    }
}
