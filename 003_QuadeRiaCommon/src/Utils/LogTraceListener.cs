using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;

using QuadeRia.Common.Helpers;

namespace QuadeRia.Common.Utils
{
    /// <summary>
    /// 监听调试框架消息。
    /// </summary>
    public class LogTraceListener:TraceListener
    {
        /// <summary>
        /// Holds text from Write(string) until the next WriteLine, so partial output is logged as
        /// one debug entry.
        /// </summary>
        private StringBuilder sb = new StringBuilder();

        /// <summary>
        /// 初始化 <see cref="LogTraceListener"/> 类的新实例。
        /// </summary>
        public LogTraceListener()
            : base()
        { }


        /// <summary>
        /// 当派生自 TraceListener 时，使用 Write 方法向侦听器特定的输出写入该消息，并在后面跟上一个行结束符。
        /// </summary>
        /// <param name="o">要写入的 Object。</param>
        public override void WriteLine(object o)
        {
            this.WriteLine(o == null ? string.Empty : o.ToString());
        }

        /// <summary>
        /// 当派生自 TraceListener 时，使用 Write 方法向侦听器特定的输出写入类别名和消息，并在后面跟上一个行结束符。
        /// </summary>
        /// <param name="o">要写入的 Object。</param>
        /// <param name="category">用于组织输出的类别名。</param>
        public override void WriteLine(object o, string category)
        {
            this.WriteLine(o == null ? string.Empty : o.ToString(), category);
        }

        /// <summary>
        /// 当派生自 TraceListener 时，使用 Write 方法向侦听器特定的输出写入类别名和消息，并在后面跟上一个行结束符。
        /// </summary>
        /// <param name="message">要写入的消息。</param>
        /// <param name="category">用于组织输出的类别名。</param>
        public override void WriteLine(string message, string category)
        {
            // Category goes first: message "done" with category "Init" becomes "[Init]done".
            this.WriteLine(string.Format("[{1}]{0}", message, category));
        }

        /// <summary>
        /// 将信息写入。
        /// </summary>
        /// <param name="message">要写入的消息。</param>
        public override void Write(string message)
        {
            this.sb.Append(message);
        }

        /// <summary>
        /// 将信息写入日志记录。
        /// </summary>
        /// <param name="message">要写入的消息。</param>
        public override void WriteLine(string message)
        {
            // Buffered text is prepended and the buffer cleared, so each WriteLine produces
            // exactly one debug entry containing everything written since the last one.
            LogHelper.LogDebugMsg(this.sb.ToString() + message);
            this.sb.Clear();
        }

        /// <summary>
        /// 当派生自 TraceListener 时，使用 Write 方法向侦听器特定的输出写入类别名和消息，并在后面跟上一个行结束符。
        /// </summary>
        /// <param name="message">要写入的消息。</param>
        /// <param name="category">用于组织输出的类别名。</param>
        public override void Write(string message, string category)
        {
            // Buffered like Write(string), and not logged until the next WriteLine.
            this.Write(string.Format("[{1}]{0}", message, category));
        }

        /// <summary>
        /// 向侦听器特定的输出发出失败消息。
        /// </summary>
        /// <param name="message">要发出的失败消息。</param>
        public override void Fail(string message)
        {
            // Failures go straight to the error log and neither flush nor clear the buffered text.
            LogHelper.LogErrMsg(message);
        }

        /// <summary>
        /// 向侦听器特定的输出发出失败消息以及该失败的详细消息。
        /// </summary>
        /// <param name="message">要发出的失败消息。</param>
        /// <param name="detailMessage">与该错误相关的详细消息。</param>
        public override void Fail(string message, string detailMessage)
        {
            // Message and detail are joined with a single space.
            this.Fail(string.Format("{0} {1}", message, detailMessage));
        }

        /// <summary>
        /// 当派生自 TraceListener 时，使用 Write 方法向侦听器特定的输出写入该消息。
        /// </summary>
        /// <param name="o">要写入的 Object。</param>
        public override void Write(object o)
        {
            // Null objects are dropped without logging.
            if (o == null)
            {
                return;
            }

            // Exceptions are logged as errors and skip the buffer; any other object is logged at
            // once through WriteLine, unlike Write(string).
            if (o is Exception)
            {
                LogHelper.LogErrMsg(o as Exception);
                return;
            }

            this.WriteLine(o.ToString());
        }

        /// <summary>
        /// 当派生自 TraceListener 时，使用 Write 方法向侦听器特定的输出写入类别名和消息。
        /// </summary>
        /// <param name="o">要写入的 Object。</param>
        /// <param name="category">用于组织输出的类别名。</param>
        public override void Write(object o, string category)
        {
            if (o == null)
            {
                return;
            }

            if (o is Exception)
            {
                LogHelper.LogErrMsg(o as Exception);
                return;
            }

            this.WriteLine(o.ToString(), category);
        }
    }
}
