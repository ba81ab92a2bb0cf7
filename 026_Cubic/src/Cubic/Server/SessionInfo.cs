/*
 * Holds the state of one client connection and runs its receive and send loops over the
 * connection's stream. ReceiveProcess reads a fixed-length header, then the body the header
 * announces, and hands each message on. Messages that arrive before login are processed on the
 * receiving thread; later ones go to a one-worker queue created by BeginProcessRequest. Outgoing
 * data is queued by AddSendData and written by SendProcess, which sleeps on NewDataEvent when
 * idle. ManualClose tears everything down and nulls SendDatas, Stream and Client, which both loops
 * check through IsValid to stop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Runtime.ExceptionServices;
using Cubic.Business;
using Cubic.Quotation;
using Protocol;

namespace Cubic.Server
{
    // 会话信息
    class SessionInfo
    {
        /// <summary>
        /// Scratch buffer for each Read. Bytes are copied on into RecvDataStream, which holds the
        /// header and then, after being reset, only the body.
        /// </summary>
        internal readonly byte[] RecvBuffer = new byte[RecvBufferLength];
        internal readonly MemoryStream RecvDataStream = new MemoryStream();
        /// <summary>
        /// Counts header plus body bytes of the current message and is not reset after the header,
        /// so body progress is RecvLength minus the header length.
        /// </summary>
        internal uint RecvLength;
        internal PackageHeader PackageHeader;
        internal byte[] SendBuffer;
        internal uint SentLength;
        internal DateTime LastSentTime;
        internal TcpClient Client;
        internal Stream Stream;
        internal uint SessionID;
        internal DateTime CreateTime;
        /// <summary>
        /// Also serves as the lock object for queue access, and setting it to null marks the
        /// session as closed.
        /// </summary>
        internal List<SendData> SendDatas = new List<SendData>();
        internal AutoResetEvent NewDataEvent = new AutoResetEvent(false);
        internal AutoQueue<ReceiveData, MessageProcessThread> MessageRequestsQueues;
        internal readonly ConcurrentDictionary<long, BatchOrderProxyMgr> OrderBooks = new ConcurrentDictionary<long, BatchOrderProxyMgr>();
        internal readonly ConcurrentDictionary<string, SubscribeProxy> QuotSubscribes = new ConcurrentDictionary<string, SubscribeProxy>();
        internal static UInt32 RecvBufferLength = 4096;
        internal static UInt32 SendBufferLength = 4096;
        // Every request is a short JSON body: a head declaring more than this closes the session.
        internal static UInt32 MaxBodyLength = 1024 * 1024;
        private Socket Socket;

        public String LoginId { get; set; }

        /// <summary>
        /// A session is only usable while all of Stream, Client and SendDatas are non-null, which
        /// IsValid checks.
        /// </summary>
        internal SessionInfo(Stream stream, TcpClient client)
        {
            Stream = stream;
            Client = client;
            RecvLength = 0;
            Socket = client.Client;
            // The ID is the socket's hash code reinterpreted as unsigned, so it is only as
            // distinct as that hash.
            SessionID = (UInt32)Socket.GetHashCode();
            CreateTime = LastSentTime = DateTime.Now;
        }

        /// <summary>
        /// 判断是否有效
        /// </summary>
        internal Boolean IsValid()
        {
            if (SendDatas == null || Stream == null || Client == null)
                return false;
            return true;
        }

        /// <summary>
        /// 暂停或关闭，超时或服务器通知时调用
        /// </summary>
        internal void ManualClose()
        {
            // Stops request processing and disposes quote subscriptions before the streams close.
            EndProcessRequest();
            if (SendDatas != null)
            {
                bool lockTaken = false;
                try
                {
                    // The lockTaken form releases the monitor only if it was really acquired.
                    // Clearing under the lock keeps a concurrent AddSendData or SendProcess from
                    // touching the list mid-change.
                    Monitor.Enter(SendDatas, ref lockTaken);
                    SendDatas.Clear();
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(SendDatas);
                }
                SendDatas = null;
            }
            OrderBooks.Clear();
            try
            {
                if (Stream != null)
                    Stream.Close();
                if (Client != null)
                    Client.Close();
            }
            finally
            {
                // Fields are nulled even if Close throws, so IsValid turns false and both loops
                // stop at their next check.
                Stream = null;
                Client = null;
                LoginId = null;
            }
        }

        /// <summary>
        /// 是否已被手动关闭
        /// </summary>
        internal Boolean IsManualClosed()
        {
            return SendDatas == null || Client == null || Stream == null;
        }

        internal void ClearSendData()
        {
            if (SendDatas != null)
                SendDatas.Clear();
        }

        /// <summary>
        /// 添加待发送的数据
        /// </summary>
        internal void AddSendData(SendData data)
        {
            // Data added after ManualClose is silently dropped.
            if (data == null || data.DataBuffer == null || !IsValid())
                return;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(SendDatas, ref lockTaken);
                SendDatas.Add(data);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(SendDatas);
            }
            // Wakes SendProcess at once instead of leaving it to its 5-second wait.
            NewDataEvent.Set();
        }

        /// <summary>
        /// 开始处理请求
        /// </summary>
        internal void BeginProcessRequest()
        {
            // Runs only once per session. It must run before LoginId is set, since logged-in
            // requests are enqueued here without a null check.
            if (MessageRequestsQueues == null)
            {
                MessageRequestsQueues = new AutoQueue<ReceiveData, MessageProcessThread>("消息处理队列", 1, ServerContext.LogHelper);
                MessageRequestsQueues.StartProcess();
            }
        }

        /// <summary>
        /// 结束处理请求
        /// </summary>
        private void EndProcessRequest()
        {
            if (MessageRequestsQueues != null)
            {
                // Pending requests are discarded before the worker stops, so nothing queued runs
                // after close.
                MessageRequestsQueues.Clear();
                MessageRequestsQueues.StopProcess();
                MessageRequestsQueues = null;
            }
            foreach (SubscribeProxy sub in QuotSubscribes.Values)
            {
                sub.Dispose();
            }
            QuotSubscribes.Clear();
        }

        /// <summary>
        /// 数据接收处理
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        internal void ReceiveProcess()
        {
            try
            {
                ReceiveData request = null;
                // -1 disables the read timeout; a session ends only on disconnect, error or
                // ManualClose.
                Stream.ReadTimeout = -1;
                while (IsValid())
                {
                    try
                    {
                        RecvLength = 0;
                        RecvDataStream.SetLength(0);
                        // Each message starts by asking for exactly one header, so a read never
                        // consumes bytes of the next message.
                        Int32 RecvSize = (Int32)PackageHeader.Length;
                        #region 数据接收区域
                        request = null;
                        while (RecvSize > 0)
                        {
                            Int32 ReadLength = Stream.Read(RecvBuffer, 0, RecvSize);
                            // A zero-length read means the peer closed the connection.
                            if (ReadLength <= 0 || !IsValid())
                            {
                                ServerContext.LogHelper.LogInfoMsg("连线断开. {0}", LoginId);
                                ManualClose();
                                return;
                            }
                            RecvLength += (UInt32)ReadLength;
                            RecvSize -= ReadLength;
                            RecvDataStream.Write(RecvBuffer, 0, ReadLength);
                            if (RecvLength >= PackageHeader.Length)
                            {
                                // The header is complete exactly when the header length is
                                // reached, because reads are capped at RecvSize.
                                if (RecvLength == PackageHeader.Length)
                                {
                                    PackageHeader = new PackageHeader();
                                    PackageHeader.FromBytes(RecvDataStream.ToArray());
                                    // Checked before any body is read, so an oversized length ends
                                    // the session through the inner catch instead of allocating.
                                    if (PackageHeader.Len > MaxBodyLength)
                                        throw new InvalidDataException("包体长度超出上限：" + PackageHeader.Len);
                                    if (PackageHeader.Len == 0)
                                    {
                                        request = new ReceiveData() { Session = this, Header = PackageHeader };
                                        break;
                                    }
                                    RecvDataStream.SetLength(0);
                                    // Body reads are capped at the buffer size. For Len 10000 and
                                    // a 4096 buffer, the reads are 4096, 4096, then 1808.
                                    RecvSize = (Int32)(PackageHeader.Len <= RecvBufferLength ? PackageHeader.Len : RecvBufferLength);
                                }
                                else if (RecvLength - PackageHeader.Length == PackageHeader.Len)
                                {
                                    // The buffer holds only the body, since RecvDataStream was
                                    // reset after the header.
                                    request = new ReceiveData() { Session = this, Header = PackageHeader, Buffer = RecvDataStream.ToArray() };
                                    break;
                                }
                                else
                                    RecvSize = (Int32)((PackageHeader.Len + PackageHeader.Length - RecvLength <= RecvBufferLength)
                                        ? (PackageHeader.Len + PackageHeader.Length - RecvLength) : RecvBufferLength);
                            }
                        }
                        #endregion
                        if (request != null)
                        {
                            // Before login, requests such as the logon itself run synchronously
                            // here; after login, they are queued for in-order processing.
                            if (String.IsNullOrWhiteSpace(LoginId))
                                MessageProcessThread.ProcessRequest(request);
                            else
                                MessageRequestsQueues.Enqueue(request);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logging is skipped when the session was already closed locally, since
                        // the close itself causes the failing read.
                        if (!IsManualClosed())
                        {
                            if (ex is IOException)
                                ServerContext.LogHelper.LogErrMsg(ex, "接收数据异常，可能是客户端断线. {0}", LoginId);
                            else
                                ServerContext.LogHelper.LogErrMsg(ex, "接收数据异常. {0}", LoginId);
                        }
                        ManualClose();
                        break;
                    }
                }
            }
            catch (ThreadAbortException)
            { }
            catch (Exception ex)
            {
                ServerContext.LogHelper.LogErrMsg(ex, "接收数据线程异常. {0}", LoginId);
            }
        }

        /// <summary>
        /// 数据发送处理
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        internal void SendProcess()
        {
            try
            {
                while (IsValid())
                {
                    // The 5-second wait lets the loop recheck IsValid periodically even when no
                    // data arrives.
                    if (SendDatas.Count == 0)
                    {
                        //挂起线程以降低CPU占用率
                        NewDataEvent.WaitOne(5000);
                        continue;
                    }
                    try
                    {
                        // One item is taken under the lock and written outside it, so AddSendData
                        // is never blocked by a slow network write.
                        while (SendDatas != null && SendDatas.Count > 0)
                        {
                            bool lockTaken = false;
                            try
                            {
                                Monitor.Enter(SendDatas, ref lockTaken);
                                // Rechecked under the lock because the count above was read
                                // without it.
                                if (SendDatas.Count == 0)
                                    break;
                                SendBuffer = SendDatas[0].DataBuffer;
                                SendDatas.RemoveAt(0);
                            }
                            finally
                            {
                                if (lockTaken)
                                    Monitor.Exit(SendDatas);
                            }
                            Stream.Write(SendBuffer, 0, SendBuffer.Length);
                        }
                        continue;
                    }
                    catch (Exception ex)
                    {
                        if (!IsManualClosed())
                        {
                            if (ex is IOException)
                                ServerContext.LogHelper.LogWarnMsg(ex, "发送数据异常，可能是客户端断线. {0}", LoginId);
                            else
                                ServerContext.LogHelper.LogErrMsg(ex, "发送数据异常. {0}", LoginId);
                        }
                        // Any write failure closes the whole session, which also ends the receive
                        // loop.
                        ManualClose();
                        break;
                    }
                }
            }
            catch (ThreadAbortException)
            { }
            catch (Exception ex)
            {
                ServerContext.LogHelper.LogErrMsg(ex, "发送数据线程异常. {0}", LoginId);
            }
        }
    }
}
