/*
 * Event data for a system message: an ID and raw bytes, with Package parsing those bytes on its
 * first read.
 */
using System;

namespace Cubic.Connection
{
    /// <summary>
    /// 系统消息：消息类型（CubeServer.SystemMessageType）和数据；类型为 Package 时数据是一个数据包
    /// </summary>
    public class SysMessageEventArgs : EventArgs
    {
        private Protocol.Package package;

        internal SysMessageEventArgs(uint messageID, byte[] data)
        {
            this.MessageID = messageID;
            this.Data = data;
        }

        public uint MessageID { get; private set; }

        public byte[] Data { get; private set; }

        public Protocol.Package Package
        {
            get
            {
                if (package == null && Data != null && Data.Length > 0)
                {
                    Protocol.Package parsed = new Protocol.Package(Data, 0);
                    // The parsed result is cached only when it has a Header; otherwise the bytes
                    // are parsed again on every read.
                    if (parsed.Header != null)
                        package = parsed;
                }
                return package;
            }
        }
    }
}
