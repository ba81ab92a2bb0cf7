/*
 * Holds one queued outgoing buffer with its enqueue time and its heartbeat and sending flags;
 * Dispose only drops the reference to the buffer.
 */
using System;

namespace Cubic.Server
{
    class SendData : IDisposable
    {
        internal readonly DateTime InqueueTime;
        internal byte[] DataBuffer;
        internal bool IsHeartbeat = false;
        internal bool IsSending = false;

        /// <summary>
        /// An array passed in directly is stored as is, not copied.
        /// </summary>
        internal SendData(params byte[] datas)
        {
            DataBuffer = datas;
            InqueueTime = DateTime.Now;
        }

        /// <summary>
        /// 立即释放
        /// </summary>
        public void Dispose()
        {
            DataBuffer = null;
        }
    }
}
