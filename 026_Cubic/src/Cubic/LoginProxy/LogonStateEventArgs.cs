/*
 * Passes a logon state and a message to event handlers. Only code in this assembly can create one,
 * and both values are fixed once it is built.
 */
using System;

namespace Cubic.LoginProxy
{
    public enum LogonState
    {
        /// <summary>状态未知,没定义</summary>
        None = 0,
        /// <summary>处理中</summary>
        Processing = 1,
        /// <summary>登录流程调用中断下一步操作</summary>
        Abort = 2,
        /// <summary>登录完成</summary>
        Finally = 3,
    }
    public class LogonStateEventArgs : EventArgs
    {
        internal LogonStateEventArgs(LogonState state, string message)
        {
            State = state;
            Message = message;
        }
        public LogonState State { get; private set; }
        public string Message { get; private set; }
    }
}
