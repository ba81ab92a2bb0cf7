/*
 * Provides lightweight checks that throw AssertException when a condition fails, with messages
 * showing the expected and actual values. DebuggerHidden keeps the debugger from stepping into
 * these methods, so a failure breaks at the caller.
 */
using System;
using System.Diagnostics;
using System.Windows;


namespace Cubic.Wizard
{
	public class AssertException : Exception
	{
		public AssertException() { }

		public AssertException(string message) : base(message) { }
	}

    public static class Assert
    {
        [DebuggerHidden]
        public static void IsNull(object value)
        {
            if (value != null)
                throw new AssertException("Assert.IsNull Failed!");
        }

        [DebuggerHidden]
        public static void AreEqual(string v1, string v2)
        {
            // String == compares by value, so two null strings pass. The second argument is
            // reported as expected and the first as actual.
            if (v1 != v2)
                throw new AssertException(
                    string.Format("Assert.AreEqual Failed! Expected Value：{0}, Actual Value: {1}", v2, v1));
        }

        [DebuggerHidden]
        public static void IsNaN(double value)
        {
            // double.IsNaN is required because NaN == NaN is false.
            if (!double.IsNaN(value))
            {
                throw new AssertException(
                    string.Format("Assert.IsNan Failed! Actual Value: {0}", value.ToString()));
            }
        }

        [DebuggerHidden]
        public static void AreEqual(double v1, double v2)
        {
            // For that reason, AreEqual(NaN, NaN) throws.
            if (v1 != v2)
                throw new AssertException(
                    string.Format("Assert.AreEqual Failed! Expected Value：{0}, Actual Value: {1}", v2.ToString(), v1.ToString()));
        }
    }
}
