// Stand-in for the Unity engine (UnityEngine): the Android Java bridge; this is no Android device, so every
// call fails as it does off Android.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { throw new Exception("AndroidJavaObject: not an Android player."); }

        internal AndroidJavaObject() { }

        public void Call(string methodName, params object[] args) { throw new Exception("AndroidJavaObject: not an Android player."); }
        public T Call<T>(string methodName, params object[] args) { throw new Exception("AndroidJavaObject: not an Android player."); }
        public void CallStatic(string methodName, params object[] args) { throw new Exception("AndroidJavaObject: not an Android player."); }
        public T CallStatic<T>(string methodName, params object[] args) { throw new Exception("AndroidJavaObject: not an Android player."); }
        public T Get<T>(string fieldName) { throw new Exception("AndroidJavaObject: not an Android player."); }
        public T GetStatic<T>(string fieldName) { throw new Exception("AndroidJavaObject: not an Android player."); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw new Exception("AndroidJavaClass: not an Android player."); }
    }
}
