// Stand-in for the Unity engine (UnityEngine.Assertions): Assert; a failed assertion is logged as Unity's
// player does (raiseExceptions off).
namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static bool raiseExceptions { get; set; }

        private static void Fail(string message)
        {
            if (raiseExceptions) throw new AssertionException(message);
            Debug.LogAssertion(message);
        }

        public static void IsTrue(bool condition) { if (!condition) Fail("Assertion failed. Value was False"); }
        public static void IsTrue(bool condition, string message) { if (!condition) Fail(message); }
        public static void IsFalse(bool condition) { if (condition) Fail("Assertion failed. Value was True"); }
        public static void IsFalse(bool condition, string message) { if (condition) Fail(message); }
        public static void IsNull(Object value) { if (value != null) Fail("Assertion failed. Value was not Null"); }
        public static void IsNotNull(Object value) { if (value == null) Fail("Assertion failed. Value was Null"); }
        public static void IsNotNull(Object value, string message) { if (value == null) Fail(message); }
        public static void AreEqual<T>(T expected, T actual) { if (!Equals(expected, actual)) Fail("Assertion failed. Values are not equal."); }
        public static void AreNotEqual<T>(T expected, T actual) { if (Equals(expected, actual)) Fail("Assertion failed. Values are equal."); }
    }

    public class AssertionException : System.Exception
    {
        public AssertionException(string message) : base(message) { }
    }
}
