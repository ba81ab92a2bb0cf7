/*
 * Appends timestamped lines to Upgrade\Upgrade.log under the base directory, and each process
 * starts a fresh file because the old one is deleted on first use. A lock serializes writes, and
 * file errors are ignored.
 */
using System;
using System.IO;

namespace UpgradeUtilities
{
    class LogHelper
    {
        private static string _logFilePath;

        private static object _lockObj;

        static LogHelper()
        {
            _lockObj = new object();
            _logFilePath = AppHelper.GetUpgradeLogFullPath();

            AppHelper.MakeSureFoldersExist(_logFilePath);

            try
            {
                lock (_lockObj)
                {
                    // Clearing the attributes removes read-only so Delete can succeed. With no log
                    // yet, SetAttributes throws, and the empty catch ignores that.
                    File.SetAttributes(_logFilePath, FileAttributes.Normal);
                    File.Delete(_logFilePath);
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs string.Format only when args are given, so braces in a plain message are kept. For
        /// example, LogMsg("got {0}", 3) writes "[&lt;time&gt;]  got 3" ending in CRLF.
        /// </summary>
        public static void LogMsg(string message, params object[] args)
        {
            if (args != null && args.Length > 0)
            {
                message = string.Format(message, args);
            }

            message = string.Format("[{0}]  {1}\r\n",DateTime.Now,message);

            try
            {
                lock (_lockObj)
                {
                    File.AppendAllText(_logFilePath, message);
                }
            }
            catch { }
        }
    }
}
