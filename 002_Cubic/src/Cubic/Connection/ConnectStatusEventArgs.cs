/*
 * Event data for a connection status change: only this assembly can construct it, which fixes the
 * state and message; Connection alone stays settable afterwards.
 */
using System;

namespace Cubic.Connection
{
    public class ConnectStatusEventArgs : EventArgs
    {
        internal ConnectStatusEventArgs(ConnectStatus state, string message)
        {
            this.State = state;
            this.Message = message;
        }

        public ConnectStatus State { get; private set; }

        public string Message { get; private set; }

        /// <summary>
        /// 转发时由 ConnectionInfo 设为自身
        /// </summary>
        public ConnectionInfo Connection { get; internal set; }
    }
}
