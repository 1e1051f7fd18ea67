// Stand-in for the Unity engine (UnityEngine): Application, as a Linux desktop player; paths are
// folders of this machine set by the host (EngineHost.Initialize); Quit sets EngineHost.QuitRequested.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class Application
    {
        internal static string s_PersistentDataPath;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback threaded = logMessageReceivedThreaded;
            if (threaded != null) threaded(condition, stackTrace, type);
            LogCallback handler = logMessageReceived;
            if (handler == null || System.Threading.Thread.CurrentThread.ManagedThreadId != EngineHost.s_MainThreadId) return;
            try { handler(condition, stackTrace, type); }
            catch (Exception) { }
        }

        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    // The folder lies under the system temp path, unlike Unity's Linux player,
                    // which uses a per-user folder named by company and product.
                    s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "RocketBoy", "persistent");
                    Directory.CreateDirectory(s_PersistentDataPath);
                }
                return s_PersistentDataPath;
            }
        }

        public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
        /// <summary>
        /// This is the program's base folder, unlike Unity's player, where it is the game's _Data
        /// folder.
        /// </summary>
        public static string dataPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isConsolePlatform { get { return false; } }
        /// <summary>
        /// Always true here, unlike Unity, where it turns false when the player window loses focus.
        /// </summary>
        public static bool isFocused { get { return true; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// Fixed at English here, unlike Unity, which reads the language of the operating system.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        /// <summary>
        /// Settable here, unlike Unity, where it is read-only and follows the machine's actual
        /// network.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string productName { get; set; } = "RocketBoy";
        public static string companyName { get { return "TorlaNex"; } }
        public static string identifier { get { return "com.torlanex.rocketboy"; } }
        public static string bundleIdentifier { get { return identifier; } }
        public static string version { get; set; } = "1.0";
        public static string unityVersion { get { return "5.6.0f3"; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        public static void Quit()
        {
            if (quitting != null) quitting();
            EngineHost.QuitRequested = true;
        }

        // Opens nothing: no address is contacted.
        public static void OpenURL(string url) { }

        // Nothing is drawn: the screenshot is a blank (black) PNG of the screen's size times superSize.
        public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 1); }

        public static void CaptureScreenshot(string filename, int superSize)
        {
            int scale = Math.Max(1, superSize);
            try { File.WriteAllBytes(filename, BlankPng(Screen.width * scale, Screen.height * scale)); }
            catch (Exception e) { Debug.LogError("Failed to store screenshot " + filename + ": " + e.Message); }
        }

        // A PNG: signature, IHDR (8-bit RGB), IDAT (zlib: header, deflate, adler32 of the rows), IEND.
        private static byte[] BlankPng(int width, int height)
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            MemoryStream zlib = new MemoryStream();
            zlib.WriteByte(0x78);
            zlib.WriteByte(0x9C);
            byte[] row = new byte[1 + width * 3];
            uint a = 1, b = 0;
            using (DeflateStream deflate = new DeflateStream(zlib, CompressionMode.Compress, true))
            {
                for (int y = 0; y < height; y++)
                {
                    deflate.Write(row, 0, row.Length);
                    foreach (byte x in row)
                    {
                        a = (a + x) % 65521;
                        b = (b + a) % 65521;
                    }
                }
            }
            byte[] adler = new byte[4];
            BigEndian(adler, 0, b << 16 | a);
            zlib.Write(adler, 0, 4);
            Chunk(png, "IDAT", zlib.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] chunk = new byte[12 + data.Length];
            BigEndian(chunk, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) chunk[4 + i] = (byte)type[i];
            Buffer.BlockCopy(data, 0, chunk, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= chunk[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? crc >> 1 ^ 0xEDB88320 : crc >> 1;
            }
            BigEndian(chunk, 8 + data.Length, ~crc);
            png.Write(chunk, 0, chunk.Length);
        }

        private static void BigEndian(byte[] buffer, int offset, uint value)
        {
            for (int i = 0; i < 4; i++) buffer[offset + i] = (byte)(value >> (24 - 8 * i));
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = 18
    }
}
