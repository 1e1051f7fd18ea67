// Stand-in for the Unity engine (UnityEngine): Profiler; memory figures come from the .NET runtime, samples do nothing.
using System;

namespace UnityEngine
{
    public sealed class Profiler
    {
        public static bool enabled { get; set; }
        public static uint usedHeapSize { get { return (uint)GC.GetTotalMemory(false); } }
        public static long usedHeapSizeLong { get { return GC.GetTotalMemory(false); } }
        /// <summary>
        /// Heap size here equals the used size, while Unity reports the reserved heap, which is at
        /// least the used size.
        /// </summary>
        public static uint GetMonoHeapSize() { return (uint)GC.GetTotalMemory(false); }
        public static uint GetMonoUsedSize() { return (uint)GC.GetTotalMemory(false); }
        public static uint GetTotalAllocatedMemory() { return (uint)GC.GetTotalMemory(false); }
        public static uint GetTotalReservedMemory() { return (uint)GC.GetTotalMemory(false); }
        public static uint GetTotalUnusedReservedMemory() { return 0; }
        public static void BeginSample(string name) { }
        public static void BeginSample(string name, Object targetObject) { }
        public static void EndSample() { }
    }
}

namespace UnityEngine.Profiling
{
    public sealed class Profiler
    {
        public static void BeginSample(string name) { }
        public static void EndSample() { }
        public static long GetMonoHeapSizeLong() { return GC.GetTotalMemory(false); }
        public static long GetMonoUsedSizeLong() { return GC.GetTotalMemory(false); }
    }
}
