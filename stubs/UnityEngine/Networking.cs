// Stand-in for UnityEngine.Networking: UnityWebRequest with DownloadHandler(Buffer). It reads file:// URLs
// and plain paths on this machine (a missing file answers 404); there is no network, so http(s) fails
// with a network error. The request is done on the frame after SendWebRequest.
using System;
using System.IO;
using System.Text;
using StandIn;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : Encoding.UTF8.GetString(data);
        public bool isDone { get; internal set; }
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public string url { get; set; }
        /// <summary>
        /// The timeout is never read here, so a request never times out; in Unity a request still
        /// running after that many seconds is aborted.
        /// </summary>
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public bool isDone { get; private set; }

        public UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerBuffer() };

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            int frame = Player.FrameCount;
            op.ready = () => Player.FrameCount > frame;
            op.onDone = Perform;
            Player.Pending.Add(op);
            return op;
        }

        void Perform()
        {
            isDone = true;
            // Any http or https address fails as a network error without any request being made,
            // unlike Unity, which connects to the host.
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                isNetworkError = true;
                error = "Cannot connect to destination host";
                return;
            }
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
            if (Path.DirectorySeparatorChar == '\\' && path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
            if (!File.Exists(path))
            {
                responseCode = 404;
                isHttpError = true;
                error = "404 Not Found";
                return;
            }
            responseCode = 200;
            if (downloadHandler != null)
            {
                downloadHandler.data = File.ReadAllBytes(path);
                downloadHandler.isDone = true;
            }
        }

        public void Dispose() => downloadHandler?.Dispose();
    }
}
