// Stand-in for the Unity engine (UnityEngine): WWW, WWWForm and Ping; they contact no address: a WWW completes
// at once with an error and no response, a Ping is done at once with time -1 (no reply).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url) { this.url = url; }
        public WWW(string url, WWWForm form) { this.url = url; }
        public WWW(string url, byte[] postData) { this.url = url; }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) { this.url = url; }

        public string url { get; private set; }
        public bool isDone { get { return true; } }
        public string error { get { return "Cannot connect to destination host"; } }
        public string text { get { return ""; } }
        public byte[] bytes { get { return new byte[0]; } }
        public float progress { get { return 1f; } }
        public Texture2D texture { get { return new Texture2D(); } }
        public Dictionary<string, string> responseHeaders { get { return new Dictionary<string, string>(); } }
        public override bool keepWaiting { get { return false; } }

        /// <summary>
        /// Uri.EscapeDataString turns a space into %20, while Unity's EscapeURL gives '+'.
        /// </summary>
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }

        public void Dispose() { }
    }

    public sealed class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        /// <summary>
        /// Binary data is ignored in this stub, so data stays URL-encoded text, while Unity
        /// switches the form to multipart and includes the bytes.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents) { }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { }

        public Dictionary<string, string> headers { get { return new Dictionary<string, string>(); } }

        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in m_Fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value ?? ""));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public sealed class Ping
    {
        public Ping(string address) { ip = address; }

        public string ip { get; private set; }
        public bool isDone { get { return true; } }
        public int time { get { return -1; } }

        public void DestroyPing() { }
    }
}
