using System.Diagnostics;

namespace QuadeRia.Common
{
    public static class BooleanExtensions
    {
        /// <summary>
        /// Debug.Assert on the value: in a debug build a false value stops with the assertion
        /// dialog.
        /// </summary>
        public static void DebugAssert(this bool condition)
        {
            Debug.Assert(condition);
        }
    }
}
