using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Dorsanex.OSUtility
{
    /// <summary>
    /// Windows API 调用
    /// </summary>
    public static class API
    {
        /// <summary>
        /// 取盘卷信息（名称、序列号、文件系统）
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GetVolumeInformation(string rootPathName, StringBuilder volumeNameBuffer, int volumeNameSize,
            out uint volumeSerialNumber, out uint maximumComponentLength, out uint fileSystemFlags,
            StringBuilder fileSystemNameBuffer, int fileSystemNameSize);
    }
}
