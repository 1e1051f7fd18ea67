// Stand-in for the Unity engine (UnityEngine): Application, as a Linux desktop player; paths are
// folders of this machine set by the host (EngineHost.Initialize); Quit sets EngineHost.QuitRequested.
using System;
using System.IO;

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
                    s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "RocketBoy", "persistent");
                    Directory.CreateDirectory(s_PersistentDataPath);
                }
                return s_PersistentDataPath;
            }
        }

        public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
        public static string dataPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isConsolePlatform { get { return false; } }
        public static bool isFocused { get { return true; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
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

        // Nothing is drawn, so there is nothing to capture.
        public static void CaptureScreenshot(string filename) { }
        public static void CaptureScreenshot(string filename, int superSize) { }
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
