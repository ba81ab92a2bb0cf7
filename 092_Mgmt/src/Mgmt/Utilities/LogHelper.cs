/*
 * Wraps one shared Log4cb logger behind static methods that catch and discard any exception thrown
 * by the logger, so a logging failure never reaches the caller. TryInitialize creates or installs
 * the logger. The TryLog methods write only while it exists. TryUnintialize disposes it and clears
 * the field, after which logging does nothing until it is initialized again. TryLogMsg writes to
 * console and file; TryLogExMsg writes to file only and attaches the exception when one is given.
 */
using System;
using Log4cb;

namespace Mgmt.Utilities
{
    /// <summary>
    /// 日志类
    /// </summary>
    public class LogHelper
    {
        /// <summary>
        /// Null means logging is off, and both log methods test for this before anything else.
        /// </summary>
        private static ILog4cbHelper _log = null;

        /// <summary>
        /// 尝试初始化日志对象
        /// </summary>
        /// <param name="name"></param>
        public static void TryInitialize(String name)
        {
            try
            {
                // If construction throws, the field keeps its previous value, so with no earlier
                // logger, logging stays off.
                _log = new Log4cbHelper(name, null);
            }
            catch
            {
            }
        }


        /// <summary>
        /// 尝试初始化日志对象
        /// </summary>
        /// <param name="logHelper"></param>
        public static void TryInitialize(ILog4cbHelper logHelper)
        {
            // Passing null turns logging off. A logger installed here is the one TryUnintialize
            // later disposes.
            _log = logHelper;
        }

        /// <summary>
        /// 尝试销毁日志对象
        /// </summary>
        public static void TryUnintialize()
        {
            if (_log == null)
            {
                return;
            }

            try
            {
                // If Dispose throws, the next assignment is skipped and the field still holds the
                // logger.
                _log.Dispose();
                _log = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 尝试往日志对象中写入一行格式化的日志内容
        /// </summary>
        /// <param name="logLevel">日志信息级别</param>
        /// <param name="strFormat">格式化字符串</param>
        /// <param name="args">格式化字符串参数</param>
        public static void TryLogMsg(LogLevel logLevel, String strFormat, params object[] args)
        {
            if (_log == null)
            {
                return;
            }

            try
            {
                // Always is written as Info. A level not listed in the switch writes nothing and
                // raises no error.
                switch (logLevel)
                {
                    case LogLevel.Debug:
                        _log.LogDebugMsg(Log4cbType.ConsoleAndFile, strFormat, args);
                        break;
                    case LogLevel.Always:
                    case LogLevel.Info:
                        _log.LogInfoMsg(Log4cbType.ConsoleAndFile, strFormat, args);
                        break;
                    case LogLevel.Warn:
                        _log.LogWarnMsg(Log4cbType.ConsoleAndFile, strFormat, args);
                        break;
                    case LogLevel.Error:
                        _log.LogErrMsg(Log4cbType.ConsoleAndFile, strFormat, args);
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 尝试往日志对象中写入一行错误级别日志内容
        /// </summary>
        /// <param name="logLevel">日志信息级别</param>
        /// <param name="ex">异常</param>
        /// <param name="strFormat">格式化字符串</param>
        /// <param name="args">格式化字符串参数</param>
        public static void TryLogExMsg(LogLevel logLevel, Exception ex, String strFormat, params object[] args)
        {
            if (_log == null)
            {
                return;
            }

            try
            {
                // A null ex selects the overloads without an exception argument; output is still
                // file-only.
                if (ex != null)
                {

                    switch (logLevel)
                    {
                        case LogLevel.Debug:
                            _log.LogDebugMsg(Log4cbType.FileOnly, ex, strFormat, args);
                            break;
                        case LogLevel.Always:
                        case LogLevel.Info:
                            _log.LogInfoMsg(Log4cbType.FileOnly, ex, strFormat, args);
                            break;
                        case LogLevel.Warn:
                            _log.LogWarnMsg(Log4cbType.FileOnly, ex, strFormat, args);
                            break;
                        case LogLevel.Error:
                            _log.LogErrMsg(Log4cbType.FileOnly, ex, strFormat, args);
                            break;
                    }
                }
                else
                {
                    switch (logLevel)
                    {
                        case LogLevel.Debug:
                            _log.LogDebugMsg(Log4cbType.FileOnly, strFormat, args);
                            break;
                        case LogLevel.Always:
                        case LogLevel.Info:
                            _log.LogInfoMsg(Log4cbType.FileOnly, strFormat, args);
                            break;
                        case LogLevel.Warn:
                            _log.LogWarnMsg(Log4cbType.FileOnly, strFormat, args);
                            break;
                        case LogLevel.Error:
                            _log.LogErrMsg(Log4cbType.FileOnly, strFormat, args);
                            break;
                    }
                }
            }
            catch
            {
            }
        }
    }
}
