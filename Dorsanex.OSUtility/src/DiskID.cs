/*
 * Reads the serial number of disk index 0 through a WMI query.
 */
using System;
using System.Management;

namespace Dorsanex.OSUtility
{
    /// <summary>
    /// 硬盘序列号
    /// </summary>
    public class DiskID
    {
        /// <summary>
        /// 系统默认硬盘（WMI Win32_DiskDrive 中 Index 为 0 的硬盘）的序列号；找不到时为空串
        /// </summary>
        public string GetDefaultHardDriveID()
        {
            // Disposing the searcher releases the WMI query's resources.
            using (var searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_DiskDrive WHERE Index = 0"))
            {
                foreach (ManagementObject disk in searcher.Get())
                {
                    object serial = disk["SerialNumber"];
                    // The first result with a non-null serial wins; if none has one, the method
                    // returns string.Empty.
                    if (serial != null)
                        return serial.ToString();
                }
            }
            return string.Empty;
        }
    }
}
