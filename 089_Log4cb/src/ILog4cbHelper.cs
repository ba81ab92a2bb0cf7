/*
 * Declares the logging calls a component makes, grouped by level. At every level a call takes a
 * composite format string and its arguments, optionally preceded by a Log4cbType category and an
 * exception. Warn and Error also accept an exception without a category, and only Error accepts an
 * exception alone.
 */
using System;

namespace Log4cb
{
    /// <summary>
    /// 日志对象：每行带时间、级别和模块
    /// </summary>
    public interface ILog4cbHelper : IDisposable
    {
        void LogDebugMsg(string format, params object[] args);
        void LogDebugMsg(Log4cbType type, string format, params object[] args);
        void LogDebugMsg(Log4cbType type, Exception ex, string format, params object[] args);

        void LogInfoMsg(string format, params object[] args);
        void LogInfoMsg(Log4cbType type, string format, params object[] args);
        void LogInfoMsg(Log4cbType type, Exception ex, string format, params object[] args);

        void LogWarnMsg(string format, params object[] args);
        void LogWarnMsg(Log4cbType type, string format, params object[] args);
        void LogWarnMsg(Exception ex, string format, params object[] args);
        void LogWarnMsg(Log4cbType type, Exception ex, string format, params object[] args);

        /// <summary>
        /// Takes no format string, so the entry's text is the exception alone.
        /// </summary>
        void LogErrMsg(Exception ex);
        void LogErrMsg(string format, params object[] args);
        void LogErrMsg(Log4cbType type, string format, params object[] args);
        void LogErrMsg(Exception ex, string format, params object[] args);
        void LogErrMsg(Log4cbType type, Exception ex, string format, params object[] args);
    }
}
