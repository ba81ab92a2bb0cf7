using System;
using System.Runtime.InteropServices;
using System.Security;

namespace DM
{
    /// <summary>
    /// Win32和.net的非公共接口类
    /// </summary>
    internal static class API
    {
        /// <summary>
        /// 强名称验证
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="forceVerification"></param>
        /// <param name="wasVerified"></param>
        /// <returns></returns>
        [DllImport("mscoree.dll", EntryPoint = "StrongNameSignatureVerificationEx", CharSet = CharSet.Unicode)]
        internal static extern bool StrongNameSignatureVerificationEx(
            String filePath,
            [MarshalAs(UnmanagedType.Bool)] Boolean forceVerification,
            [MarshalAs(UnmanagedType.Bool)] ref Boolean wasVerified);
    }
}
