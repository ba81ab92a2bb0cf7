/*
 * Writes log entries by formatting each call into one timestamped line and appending it to a
 * per-name file under the program's base directory, and also echoes the line to the console for
 * the ConsoleAndFile category. Every public overload only fixes the level and forwards to Write.
 * Write builds the text, takes a lock shared by all instances, and then opens, appends and closes
 * the file for that one line.
 */
using System;
using System.IO;

namespace Log4cb
{
    /// <summary>
    /// 日志写入程序目录下 Log\&lt;日志名&gt;.log，每行：时间 [级别] [模块] [类别] 内容；
    /// 类别为 ConsoleAndFile 时同时输出到控制台
    /// </summary>
    public class Log4cbHelper : ILog4cbHelper
    {
        /// <summary>
        /// Static, so helpers created with the same name, which share one file, never append at the
        /// same time within this application domain.
        /// </summary>
        private static readonly object lockObj = new object();

        private readonly string module;
        private readonly string path;

        public Log4cbHelper(string name, BuiltInModules? module)
        {
            // The module column shows the built-in module when one is given, otherwise the log
            // name; e.g. name "Quote" with Communication logs to Quote.log but shows
            // [Communication].
            this.module = module.HasValue ? module.Value.ToString() : name;
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", name + ".log");
        }

        public void LogDebugMsg(string format, params object[] args) { Write(LogLevel.Debug, null, null, format, args); }
        public void LogDebugMsg(Log4cbType type, string format, params object[] args) { Write(LogLevel.Debug, type, null, format, args); }
        public void LogDebugMsg(Log4cbType type, Exception ex, string format, params object[] args) { Write(LogLevel.Debug, type, ex, format, args); }

        public void LogInfoMsg(string format, params object[] args) { Write(LogLevel.Info, null, null, format, args); }
        public void LogInfoMsg(Log4cbType type, string format, params object[] args) { Write(LogLevel.Info, type, null, format, args); }
        public void LogInfoMsg(Log4cbType type, Exception ex, string format, params object[] args) { Write(LogLevel.Info, type, ex, format, args); }

        public void LogWarnMsg(string format, params object[] args) { Write(LogLevel.Warn, null, null, format, args); }
        public void LogWarnMsg(Log4cbType type, string format, params object[] args) { Write(LogLevel.Warn, type, null, format, args); }
        public void LogWarnMsg(Exception ex, string format, params object[] args) { Write(LogLevel.Warn, null, ex, format, args); }
        public void LogWarnMsg(Log4cbType type, Exception ex, string format, params object[] args) { Write(LogLevel.Warn, type, ex, format, args); }

        public void LogErrMsg(Exception ex) { Write(LogLevel.Error, null, ex, null); }
        public void LogErrMsg(string format, params object[] args) { Write(LogLevel.Error, null, null, format, args); }
        public void LogErrMsg(Log4cbType type, string format, params object[] args) { Write(LogLevel.Error, type, null, format, args); }
        public void LogErrMsg(Exception ex, string format, params object[] args) { Write(LogLevel.Error, null, ex, format, args); }
        public void LogErrMsg(Log4cbType type, Exception ex, string format, params object[] args) { Write(LogLevel.Error, type, ex, format, args); }

        private void Write(LogLevel level, Log4cbType? type, Exception ex, string format, params object[] args)
        {
            // Text without arguments is written as it is, so braces in it need no escaping.
            string text = args != null && args.Length > 0 ? string.Format(format, args) : format;
            // The exception goes on a new line after the text, or stands alone when the text is
            // null, as for LogErrMsg(ex), whose format is null and whose empty args skip
            // formatting.
            if (ex != null)
                text = text == null ? ex.ToString() : text + Environment.NewLine + ex;

            // Example: a Warn call with module Communication and type FileOnly gives "<time>
            // [Warn] [Communication] [FileOnly] text"; with no type the category bracket is left
            // out.
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] [{2}]{3} {4}", DateTime.Now, level, module,
                type.HasValue ? " [" + type.Value + "]" : string.Empty, text);

            lock (lockObj)
            {
                // The Log directory is created on each write, so deleting it while the program
                // runs does not stop logging.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.AppendAllText(path, line + Environment.NewLine);
            }

            // Only ConsoleAndFile reaches the console, and only after the file append has
            // returned, since an exception there leaves this method first.
            if (type == Log4cbType.ConsoleAndFile)
                Console.WriteLine(line);
        }

        /// <summary>
        /// 每行写完即关闭文件，无需释放
        /// </summary>
        public void Dispose()
        {
        }
    }
}
