// Stand-in for UnityEngine.Assertions.Assert, log-only by choice for this player build (where Unity would throw AssertionException in a development build): a failed assertion is logged through Debug.LogAssertion and the game goes on, unless raiseExceptions is set.
using System.Collections.Generic;

namespace UnityEngine.Assertions
{
    public class AssertionException : System.Exception
    {
        public AssertionException(string message, string userMessage) : base(userMessage == null ? message : message + "\n" + userMessage) { }
    }

    /// <summary>
    /// No method here is conditional on UNITY_ASSERTIONS, so every call runs in any build, whereas
    /// Unity strips Assert calls from builds without that symbol.
    /// </summary>
    public static class Assert
    {
        public static bool raiseExceptions = false;

        static void Fail(string message, string userMessage)
        {
            var text = "Assertion failed. " + message + (string.IsNullOrEmpty(userMessage) ? "" : "\n" + userMessage);
            if (raiseExceptions) throw new AssertionException("Assertion failed. " + message, userMessage);
            Debug.LogAssertion(text);
        }

        public static void IsTrue(bool condition) => IsTrue(condition, null);
        public static void IsTrue(bool condition, string message) { if (!condition) Fail("Value was False", message); }
        public static void IsFalse(bool condition) => IsFalse(condition, null);
        public static void IsFalse(bool condition, string message) { if (condition) Fail("Value was True", message); }

        public static void IsNull<T>(T value) where T : class => IsNull(value, null);
        public static void IsNull<T>(T value, string message) where T : class
        {
            bool isNull = value is Object o ? o == null : value == null;
            if (!isNull) Fail("Value was not Null", message);
        }
        public static void IsNull(Object value, string message) { if (value != null) Fail("Value was not Null", message); }
        public static void IsNotNull<T>(T value) where T : class => IsNotNull(value, null);
        public static void IsNotNull<T>(T value, string message) where T : class
        {
            bool isNull = value is Object o ? o == null : value == null;
            if (isNull) Fail("Value was Null", message);
        }
        public static void IsNotNull(Object value, string message) { if (value == null) Fail("Value was Null", message); }

        public static void AreEqual<T>(T expected, T actual) => AreEqual(expected, actual, null);
        public static void AreEqual<T>(T expected, T actual, string message)
        {
            if (!Same(expected, actual)) Fail("Values are not equal.\nExpected: " + expected + " == " + actual, message);
        }
        public static void AreEqual(Object expected, Object actual, string message) { if (expected != actual) Fail("Values are not equal.\nExpected: " + expected + " == " + actual, message); }
        public static void AreNotEqual<T>(T expected, T actual) => AreNotEqual(expected, actual, null);
        public static void AreNotEqual<T>(T expected, T actual, string message)
        {
            if (Same(expected, actual)) Fail("Values are equal.\nExpected: " + expected + " != " + actual, message);
        }
        public static void AreNotEqual(Object expected, Object actual, string message) { if (expected == actual) Fail("Values are equal.\nExpected: " + expected + " != " + actual, message); }

        static bool Same<T>(T a, T b) => a is Object oa && b is Object ob ? oa == ob : EqualityComparer<T>.Default.Equals(a, b);
    }
}
