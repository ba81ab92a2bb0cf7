/*
 * Releases a raw COM interface pointer and zeroes the caller's variable, so a second call or a
 * zero pointer does nothing.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;

namespace Wic.ComTypes
{
    static class Helper
    {
        [SecurityCritical]
        internal static void ReleaseInterface(ref IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
            {
                Marshal.Release(ptr);
                ptr = IntPtr.Zero;
            }
        }
    }
}
