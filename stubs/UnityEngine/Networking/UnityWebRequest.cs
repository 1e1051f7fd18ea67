// Stand-in for the Unity engine (UnityEngine.Networking): UnityWebRequest; contacts no address: a request
// completes at once with a connection error and no response.
using System;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public int timeout { get; set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get { return isDone; } }
        public bool isHttpError { get { return false; } }
        public bool isError { get { return isNetworkError; } }
        public string error { get { return isDone ? "Cannot connect to destination host" : null; } }
        public long responseCode { get { return 0; } }
        public float downloadProgress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public ulong downloadedBytes { get { return 0; } }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET) { downloadHandler = new DownloadHandlerBuffer() }; }
        /// <summary>
        /// Both Post overloads drop the body and set no uploadHandler, while Unity attaches an
        /// upload handler that holds the encoded data.
        /// </summary>
        public static UnityWebRequest Post(string uri, string postData) { return new UnityWebRequest(uri, kHttpVerbPOST) { downloadHandler = new DownloadHandlerBuffer() }; }
        public static UnityWebRequest Post(string uri, WWWForm formData) { return new UnityWebRequest(uri, kHttpVerbPOST) { downloadHandler = new DownloadHandlerBuffer() }; }

        public void SetRequestHeader(string name, string value) { }
        public string GetResponseHeader(string name) { return null; }

        public AsyncOperation Send() { return SendWebRequest(); }

        public AsyncOperation SendWebRequest()
        {
            isDone = true;
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }

        public void Abort() { isDone = true; }
        /// <summary>
        /// Dispose does nothing here, while Unity also disposes the attached download and upload
        /// handlers by default.
        /// </summary>
        public void Dispose() { }
    }

    public class DownloadHandler : IDisposable
    {
        public bool isDone { get { return true; } }
        public byte[] data { get { return new byte[0]; } }
        public string text { get { return ""; } }
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UploadHandler : IDisposable
    {
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { }
    }
}
