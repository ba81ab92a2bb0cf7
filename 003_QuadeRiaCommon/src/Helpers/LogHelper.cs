using System;
using System.IO;
using System.Text;

namespace QuadeRia.Common.Helpers
{
    /// <summary>
    /// The program's log: one file a day, Log\&lt;LogName&gt;_yyyyMMdd.log beside the program,
    /// one line per message with its time, thread and level.
    /// </summary>
    public static class LogHelper
    {
        private static readonly object sync = new object();

        private static string logDirectory;

        public static string LogName { get; set; }

        /// <summary>
        /// Starts logging under name. Messages before Initialize go to a log named after the
        /// program's domain.
        /// </summary>
        public static void Initialize(string name)
        {
            lock (sync)
            {
                LogName = name;
                logDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            }
            LogMsg("日志开始: {0}", name);
        }

        public static void Unintialize()
        {
            LogMsg("日志结束: {0}", LogName);
        }

        public static void LogMsg(string format, params object[] args)
        {
            Write("INFO", Format(format, args));
        }

        public static void LogMsg(Exception ex)
        {
            Write("INFO", ex == null ? "" : ex.ToString());
        }

        public static void LogDebugMsg(string format, params object[] args)
        {
            Write("DEBUG", Format(format, args));
        }


        public static void LogWarnMsg(string format, params object[] args)
        {
            Write("WARN", Format(format, args));
        }

        public static void LogErrMsg(string format, params object[] args)
        {
            Write("ERROR", Format(format, args));
        }

        public static void LogErrMsg(Exception ex)
        {
            Write("ERROR", ex == null ? "" : ex.ToString());
        }

        /// <summary>
        /// The formatted message followed by the exception.
        /// </summary>
        public static void LogErrMsg(Exception ex, string format, params object[] args)
        {
            Write("ERROR", Format(format, args) + (ex == null ? "" : Environment.NewLine + ex));
        }

        /// <summary>
        /// Text without arguments is written as it is, so braces in it need no escaping.
        /// </summary>
        private static string Format(string format, object[] args)
        {
            if (format == null || args == null || args.Length == 0)
            {
                return format;
            }
            try
            {
                return string.Format(format, args);
            }
            catch (FormatException)
            {
                return format + " " + string.Join(" ", args);
            }
        }

        private static void Write(string level, string message)
        {
            var line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2} {3}", DateTime.Now,
                System.Threading.Thread.CurrentThread.ManagedThreadId, level, message);
            lock (sync)
            {
                try
                {
                    string dir = logDirectory ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                    Directory.CreateDirectory(dir);
                    string name = LogName ?? AppDomain.CurrentDomain.FriendlyName;
                    File.AppendAllText(Path.Combine(dir, string.Format("{0}_{1:yyyyMMdd}.log", name, DateTime.Now)),
                        line + Environment.NewLine, Encoding.UTF8);
                }
                catch (IOException)
                {
                    // A log that cannot be written must not stop the program.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
