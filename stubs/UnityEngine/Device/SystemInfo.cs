// Stand-in for the Unity engine (UnityEngine): SystemInfo, describing this machine as a desktop player.
using System;

namespace UnityEngine
{
    public sealed class SystemInfo
    {
        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceUniqueIdentifier { get { return "n/a"; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int systemMemorySize { get { return 8192; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static bool supportsImageEffects { get { return true; } }
        public static bool supportsRenderTextures { get { return true; } }
        /// <summary>
        /// Always true here, unlike Unity, which asks the graphics device.
        /// </summary>
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
    }

    public enum DeviceType
    {
        Unknown = 0,
        Handheld = 1,
        Console = 2,
        Desktop = 3
    }
}
