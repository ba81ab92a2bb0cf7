/*
 * Keeps one SSL client link to a server and exchanges framed packets over it. Requests,
 * subscriptions, broadcasts and heartbeats are serialized into packet bodies and sent one at a
 * time through a queue, while a chain of asynchronous receives rebuilds incoming frames and
 * dispatches them by packet type. Each request carries a record ID from RequestRecord, and the
 * reply is matched back by that ID either to an async callback or to a ManualResetEvent that a
 * synchronous caller blocks on. Two timers run alongside: one fails async requests that exceed
 * their timeout, the other probes the link with heartbeats and closes it when the probe fails.
 * Every shutdown path goes through _Close, which fails pending requests, releases waiters, clears
 * the send queue and resets the status to None, which Connect requires before it will run again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Net;
using Log4cb;
using System.Management;

namespace Cubic.Connection
{
    public class MPSConnection : ConnectionBase
    {
        /// <summary>
        /// UTF-8 is used both for the fixed-width string fields written into outgoing packets and
        /// for the text decoded from incoming ones.
        /// </summary>
        private static readonly Encoding DefaultEncoder = Encoding.UTF8;

        /// <summary>
        /// Created on the first successful Connect and disposed in _Close, so heartbeat probing
        /// only runs while a connection is up.
        /// </summary>
        private System.Threading.Timer HeartbeatWatcher = null;
        /// <summary>
        /// The current client, and also the identity every async callback compares against.
        /// Callbacks whose state holds a different client are dropped as stale. It is swapped to
        /// null under SyncRoot when closing.
        /// </summary>
        private SSLClient ConnectionClient;
        /// <summary>
        /// Updated each time a send completes; the heartbeat timer probes the link when no send has
        /// finished for 30 seconds.
        /// </summary>
        private DateTime LastSendTime = DateTime.Now;
        /// <summary>
        /// Packets waiting while a send is already in flight. SendPacket enqueues here and
        /// SocketAsync_Send dequeues one after each completed send, which keeps sends in FIFO
        /// order.
        /// </summary>
        private readonly Queue<MPSPacket> SendList = new Queue<MPSPacket>();

        #region Heartbeat

        /// <summary>
        /// Set by the receive path for any bytes read, not only heartbeat packets, and cleared by
        /// each heartbeat timer tick, so it means data arrived since the last tick.
        /// </summary>
        private bool HeartbeatReceived;
        /// <summary>
        /// True while CheckConnection is waiting for a reply, so a timer tick that fires during a
        /// probe returns at once instead of starting a second one.
        /// </summary>
        private bool ConnectionChecking;

        /// <summary>
        /// Runs every 40 seconds. It closes the link as Offline only when a probe is needed and
        /// CheckConnection then fails.
        /// </summary>
        private void Heartbeat_Callback(object state)
        {
            if (this.ConnectionChecking)
                return;

            // A probe is needed when nothing was received since the last tick, or when the last
            // completed send is 30 seconds old or more. For example, with data received and the
            // last send 12 seconds ago, no probe is sent; with the last send 31 seconds ago, a
            // probe goes out even though data arrived.
            if (!this.HeartbeatReceived ||
                (DateTime.Now - LastSendTime).TotalSeconds >= 30)
            {
                if (!CheckConnection())
                {
                    try
                    {
                        _Close(CloseState.Offline);
                    }
                    catch (Exception ex)
                    {
                        ConnectionCenter.Log.LogErrMsg(ex);
                        throw;
                    }

                    return;
                }
            }
            // Reached after a passing probe or when no probe was needed. Clearing the flag makes
            // the next tick judge only the data that arrives within the next interval.
            this.HeartbeatReceived = false;
        }

        /// <summary>
        /// Sends a heartbeat packet and blocks up to 10 seconds for a reply. Any exception along
        /// the way counts as a failed check.
        /// </summary>
        public override bool CheckConnection()
        {
            using (ManualResetEvent evt = new ManualResetEvent(false))
            {
                // The handler signals the local event when HeartbeatMessage fires. It is detached
                // in finally, which runs before the using block disposes the event, so a late
                // heartbeat cannot set a disposed handle.
                EventHandler ehMessage = (s, e) => evt.Set();
                try
                {
                    this.HeartbeatMessage += ehMessage;
                    // The flag is raised before the send so an overlapping timer tick sees the
                    // probe in progress. HeartbeatReceived is cleared so the wait below only
                    // counts data that arrives after this point.
                    this.ConnectionChecking = true;
                    this.HeartbeatReceived = false;
                    SendPacket(new MPSPacket(PacketTypeEnum.PT_HEARTBEAT, null));
                    // The wait times out when no heartbeat event fires within 10 000 ms.
                    if (!QuadeRia.Common.Helpers.ThreadHelper.WaitOne(evt, 10 * 1000))
                    {
                        // Even without a heartbeat reply, the link counts as alive if any bytes
                        // were read meanwhile, because SocketAsync_Receive sets HeartbeatReceived
                        // on every read.
                        if (!this.HeartbeatReceived)
                        {
                            ConnectionCenter.Log.LogErrMsg("{0}服务器心跳应答超时，应该是断开了！", Server.Address);
                            return false;
                        }
                    }
                    return true;
                }
                catch (Exception) { return false; }
                finally 
                {
                    this.HeartbeatMessage -= ehMessage;
                    this.ConnectionChecking = false;
                }
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Taken inside SyncRoot, both here in the timeout scan and in _Close, so the two walks
        /// over the shared request records never run at once.
        /// </summary>
        private readonly object TimeoutChecklock = new object();
        /// <summary>
        /// Guards the client swap, the AsyncSending flag and the timeout scan. It is taken before
        /// TimeoutChecklock wherever both are held.
        /// </summary>
        private readonly object SyncRoot = new object();
        /// <summary>
        /// Set by AsyncConnect on success and EvtConnectFail on failure. Connect waits on both with
        /// WaitAny and resets them before each attempt.
        /// </summary>
        private readonly ManualResetEvent EvtConnect = new ManualResetEvent(false);
        private readonly ManualResetEvent EvtConnectFail = new ManualResetEvent(false);
        /// <summary>
        /// Record ID to the event a synchronous caller blocks on. RIDJoin adds an entry before
        /// sending, and OnPacket_Response or _Close sets it. This lock is always taken before the
        /// ResponseIDmap lock.
        /// </summary>
        private Dictionary<uint, ManualResetEvent> RecordIDMap = new Dictionary<uint, ManualResetEvent>();
        /// <summary>
        /// Holds the response a synchronous waiter will pick up after its event is set. Entries are
        /// written only for record IDs that have a waiter.
        /// </summary>
        private Dictionary<uint, ResponseItem> ResponseIDmap = new Dictionary<uint, ResponseItem>();
        /// <summary>
        /// A one-shot timer that TimeoutCheckCallback re-arms in its finally block, so scans never
        /// overlap even when one runs long.
        /// </summary>
        private Timer AsyncRequestTimeoutWatcher;
        /// <summary>
        /// True while a BeginSend is outstanding. SendPacket queues packets while it is set, and
        /// SocketAsync_Send clears it once a packet is fully sent.
        /// </summary>
        private bool AsyncSending;

        #endregion
        #region MAC IP

        /// <summary>
        /// Native conversion of a dotted IPv4 string to an address integer, which SendARP expects
        /// as its destination.
        /// </summary>
        [DllImport("Ws2_32.dll")]
        private static extern int inet_addr(string ip);

        /// <summary>
        /// IP Helper call that resolves a MAC address for an IPv4 address into mac, with length
        /// giving the buffer size in bytes.
        /// </summary>
        [DllImport("Iphlpapi.dll")]
        private static extern int SendARP(int dest, int host, ref Int64 mac, ref int length);
        #endregion

        public MPSConnection(IPEndPoint server)
            : base(server)
        {
            // The first timeout scan runs 5 seconds after construction. Period Infinite makes the
            // timer fire once, and the callback schedules the next run itself.
            this.AsyncRequestTimeoutWatcher = new Timer(this.TimeoutCheckCallback, null, 5 * 1000, System.Threading.Timeout.Infinite);
        }

        /// <summary>
        /// Forwards to SSLClient's static setup, which has to run before any connection is created
        /// here.
        /// </summary>
        internal static void Initialize()
        {
            SSLClient.Initialize();
        }

        #region BackgroundWork

        /// <summary>
        /// Fails async requests of this connection that outlived their timeout. Each one is popped
        /// from RequestRecord and its callback gets a "-1" response with DisableRetry set. Records
        /// without a callback belong to synchronous calls, whose timeout WaitResponse handles
        /// instead.
        /// </summary>
        private void TimeoutCheckCallback(object state)
        {
            try
            {
                RequestRecord recordTaken;
                lock (this.SyncRoot)
                {
                    lock (this.TimeoutChecklock)
                    {
                        foreach (var record in RequestRecord.AllRecords)
                        {
                            // A Timeout of 0 or less means no timeout. For example, a record with
                            // Timeout 3000 and 3200 ms elapsed is failed on this scan, while one
                            // with 2900 ms waits for the next scan 5 seconds later.
                            if (record != null && record.Connection == this &&
                                record.Timeout > 0 && record.Callback != null &&
                                record.ElapsedMilliseconds > record.Timeout)
                            {
                                // Popping before invoking means a late server reply finds no
                                // record and is only logged by OnPacket_Response, so the callback
                                // runs once.
                                recordTaken = RequestRecord.PopRequestRecord(record.RecordID);

                                ConnectionCenter.Log.LogInfoMsg("{0}:异步请求等待应答超时！", this.Server.Address);
                                if (recordTaken != null && recordTaken.Callback != null)
                                {
                                    try
                                    {
                                        // Callback exceptions go to OnConnectionException so one
                                        // faulty callback does not stop the scan of the remaining
                                        // records.
                                        recordTaken.Callback.Invoke(new ResponseItem("-1", "通讯超时", recordTaken.ElapsedMilliseconds){ DisableRetry = true });
                                    }
                                    catch (Exception ex)
                                    {
                                        this.OnConnectionException(ex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ConnectionCenter.Log.LogErrMsg(ex);
                throw;
            }
            finally
            {
                // Re-arming in finally keeps the scan going after an exception, though the next
                // run only starts 5 seconds after this one ends.
                this.AsyncRequestTimeoutWatcher.Change(5 * 1000, System.Threading.Timeout.Infinite);
            }
        }
        #endregion

        #region Connection
        /// <summary>
        /// Blocks up to milliseconds for the SSL connect. It returns true once connected and the
        /// first receive is started, and false on failure or timeout, after _Close has reset the
        /// state.
        /// </summary>
        public override bool Connect(int milliseconds)
        {
            #region Init

            ConnectionCenter.Log.LogDebugMsg("{0}开始连线...", Server);

            if (this.Server == null)
            {
                throw new ArgumentNullException("Server", "没有设置服务器地址");
            }
            // Any status other than None, including Connecting, rejects the call. _Close puts the
            // status back to None after a failure or a close.
            if (this.Status != ConnectStatus.None)
            {
                throw new InvalidOperationException("已建立联机或是尚在使用中,无法呼叫联机");
            }

            // Enforces the same 0 < ms < 120000 range used for request timeouts, so a 120000 ms
            // connect timeout throws.
            CheckTimeout(milliseconds);
            string ip = this.Server.Address.ToString();
            int port = this.Server.Port;

            if (string.IsNullOrEmpty(ip))
            {
                throw new ArgumentException("必须要有服务器 IP ", "IP");
            }
            if (port <= 0 || port > 65535)
            {
                throw new ArgumentException("不合法的通讯端口号", "Port");
            }

            this.EvtConnect.Reset();
            this.EvtConnectFail.Reset();

            #endregion

            #region Close

            // The old client is detached before closing, so its pending callbacks see a different
            // ConnectionClient and return without acting.
            SSLClient oldSocket = this.ConnectionClient;
            this.ConnectionClient = null;
            if (oldSocket != null)
            {
                try { oldSocket.Close(); }
                catch { }
            }

            this.SetStatus(ConnectStatus.Connecting);

            #endregion

            try
            {
                lock (this.SyncRoot)
                {
                    // The new client is created and started under SyncRoot, so the swap cannot
                    // interleave with _Close or SendPacket. The client itself is passed as async
                    // state, which lets AsyncConnect ignore completions from earlier clients.
                    this.ConnectionClient = new SSLClient(SocketModel.SSL);
                    this.ConnectionClient.ProxyServerIP = ProxyServerIP;
                    this.ConnectionClient.ProxyServerPort = ProxyServerPort;
                    this.ConnectionClient.ProxyUser = ProxyUser;
                    this.ConnectionClient.ProxyPassword = ProxyPassword;
                    this.ConnectionClient.BeginConnect(ip, port, this.AsyncConnect, this.ConnectionClient);
                }
            }
            catch (Exception ex)
            {
                ConnectionCenter.Log.LogErrMsg(ex);
                _Close(CloseState.ConnectingFail);
                return false;
            }
            // Index 0 is EvtConnect and index 1 is EvtConnectFail. WaitTimeout means neither was
            // set within milliseconds, and it is handled the same as a failure.
            switch (WaitHandle.WaitAny(new WaitHandle[] { this.EvtConnect, this.EvtConnectFail }, milliseconds))
            {
                case 0:

                    // The heartbeat timer first fires 40 seconds after connecting and then every
                    // 40 seconds. It is only created if _Close has not left one behind.
                    if (this.HeartbeatWatcher == null)
                    {
                        this.HeartbeatWatcher = new Timer(this.Heartbeat_Callback, null, 40*1000, 40*1000);
                        ConnectionCenter.Log.LogDebugMsg("{0}心跳包检测定时器启动", Server);
                    }
                    this.HeartbeatReceived = false;
                    this.SetStatus(ConnectStatus.ConnectSuccess);
                    ConnectionCenter.Log.LogDebugMsg("{0}连线成功", Server);
                    return true;

                case WaitHandle.WaitTimeout:
                // The SSL connect may still be running after a timeout; _Close nulls
                // ConnectionClient, so a late AsyncConnect sees a different client and returns.
                case 1: //EvtConnectFail	
                    _Close(CloseState.ConnectingFail);
                    break;

                default:
                    throw new NotImplementedException("连线方法有异常发生，返回值不正常");
            }

            return false;
        }

        /// <summary>
        /// Completion of BeginConnect. On success it signals Connect and starts the receive loop by
        /// asking for one header's worth of bytes.
        /// </summary>
        private void AsyncConnect(IAsyncResult IR)
        {
            var socket = this.ConnectionClient;
            // Ignores completions for a client that has since been replaced or closed.
            if (socket == null || socket != IR.AsyncState)
            {
                return;
            }

            // EvtConnect is set before the first receive is posted. If posting fails,
            // EvtConnectFail is set too, but WaitAny in Connect may already have returned on the
            // success event.
            if (IR.IsCompleted)
            {
                this.EvtConnect.Set();

                var state = new StateObject(socket);

                try
                {  
                    socket.BeginReceive(state.Buffer, 0, MPSPacket.HEAD_SIZE, SocketFlags.None,
                    new AsyncCallback(SocketAsync_Receive), state);
                }
                catch (Exception ex)
                {
                    ConnectionCenter.Log.LogErrMsg(ex);
                    this.EvtConnectFail.Set();
                }
            }
            else
            {
                this.EvtConnectFail.Set();
            }
        }

        /// <summary>
        /// Closes as UserClose, which fails pending requests and ends with status None. It does
        /// nothing when the status is already None.
        /// </summary>
        public override void Close()
        {
            if (this.Status != ConnectStatus.None)
            {
                _Close(CloseState.UserClose);
            }
        }

        /// <summary>
        /// Drops the socket like Close, but _Close skips the request cleanup for TempClose, so
        /// pending records, waiters and queued packets remain.
        /// </summary>
        public override void TempClose()
        {
            if (this.Status != ConnectStatus.None)
            {
                _Close(CloseState.TempClose);
            }
        }
        #endregion

        #region Request-Response

        /// <summary>
        /// Registers a record that carries the callback, then sends a subscription addressed to "*"
        /// without blocking. The reply arrives later through OnPacket_Response or the timeout scan.
        /// </summary>
        public override void SubscribeAsync(uint service, ref uint rid, long blRequestId, byte[] data, Action<ResponseItem> callback, int millisecondsTimeout, bool retry = false)
        {
            if (data == null) return;

            // AddRequestRecord returns the record ID that goes into the packet and that
            // OnPacket_Response later uses to find the record. It may also update rid through ref.
            uint recordID = RequestRecord.AddRequestRecord(this, ref rid, callback, millisecondsTimeout);
            try
            {
                Subscribe(service, recordID, blRequestId, data, 0, "*", false, 0, retry);
            }
            catch
            {
                // If building or sending throws, the record is removed so it can neither time out
                // nor match a later reply.
                RequestRecord.PopRequestRecord(recordID);
                throw;
            }
        }

        /// <summary>
        /// Synchronous subscription: the record has no callback, and the private Subscribe blocks
        /// on a per-record event for up to millisecondsTimeout.
        /// </summary>
        public override ResponseItem Subscribe(uint service, ref uint rid, long blRequestId, byte[] data, int millisecondsTimeout, bool retry = false)
        {
            if (data == null) return null;

            uint recordID = RequestRecord.AddRequestRecord(this, ref rid, null, millisecondsTimeout);
            try
            {
                // Returns null when the connection is not ready. On timeout it returns a "-1"
                // ResponseItem, and on a reply it returns the stored response.
                return this.Subscribe(service, recordID, blRequestId, data, 0, "*", true, millisecondsTimeout, retry);
            }
            catch (Exception)
            {
                RequestRecord.PopRequestRecord(recordID);
                throw;
            }
        }

        /// <summary>
        /// Async request: same record and callback pattern as SubscribeAsync, but sent as
        /// PT_REQUEST through RealRequest.
        /// </summary>
        public override void RequestAsync(uint serviceID, ref uint rid, long blRequestId, byte[] data, Action<ResponseItem> callback, int millisecondsTimeout, bool retry = false)
        {
            if (data == null) return;

            uint recordID = RequestRecord.AddRequestRecord(this, ref rid, callback, millisecondsTimeout);
            try
            {
                RealRequest(serviceID, recordID, blRequestId, data, false, 0, retry); 
            }
            catch (Exception)
            {
                RequestRecord.PopRequestRecord(recordID);
                throw;
            }
        }

        /// <summary>
        /// Synchronous request: blocks in RealRequest until the reply, the timeout or a close
        /// releases it.
        /// </summary>
        public override ResponseItem Request(uint serviceID, ref uint rid, long blRequestId, byte[] data, int millisecondsTimeout, bool retry = false)
        {
            if (data == null) return null;

            uint recordID = RequestRecord.AddRequestRecord(this, ref rid, null, millisecondsTimeout);
            try
            {
                return RealRequest(serviceID, recordID, blRequestId, data, true, millisecondsTimeout, retry); 
            }
            catch (Exception)
            {
                RequestRecord.PopRequestRecord(recordID);
                throw;
            }
        }
        #endregion

        #region implement

        /// <summary>
        /// Accepts 1 to 119999 ms; for example 120000 or 0 throw ArgumentOutOfRangeException.
        /// </summary>
        private void CheckTimeout(int millisecondsTimeout)
        {
            if (millisecondsTimeout <= 0 || millisecondsTimeout >= (120 * 1000))
            {
                throw new ArgumentOutOfRangeException("Timeout", "必须界于 > 0 , < 120000 (120sec) 间");
            }
        }

        /// <summary>
        /// Reads a fixed-width field of len bytes and cuts the text at the first NUL.
        /// </summary>
        private static string BR2NullString(BinaryReader br, int len)
        {
            string str = DefaultEncoder.GetString(br.ReadBytes(len));
            int idx = str.IndexOf('\0');
            // The cut only applies when the NUL is after position 0. A field whose first byte is
            // NUL has idx 0, so the full decoded text, NULs included, is returned.
            if (idx > 0)
            {
                str = str.Substring(0, idx);
            }
            return str;
        }

        /// <summary>
        /// Writes str as a fixed-width field of exactly len bytes, padded with zeros or cut to fit.
        /// For example, "*" with len 16 writes byte 0x2A followed by 15 zero bytes.
        /// </summary>
        private static void String2BW(string str, int len, BinaryWriter bw)
        {
            byte[] src = DefaultEncoder.GetBytes(str);
            byte[] dst = new byte[len];
            // Cutting is done by bytes, not characters, so a multi-byte UTF-8 character at the
            // boundary is split.
            if (src.Length > dst.Length)
            {
                Buffer.BlockCopy(src, 0, dst, 0, dst.Length);
            }
            else
            {
                Buffer.BlockCopy(src, 0, dst, 0, src.Length);
            }

            bw.Write(dst);
        }

        /// <summary>
        /// Per-operation state for the socket callbacks. One instance drives the whole receive
        /// loop, and a new one is made for each packet sent.
        /// </summary>
        class StateObject
        {
            internal readonly SSLClient WorkSocket;
            /// <summary>
            /// Collects the frame header. headSize counts how many of its bytes have arrived so
            /// far.
            /// </summary>
            internal readonly byte[] Buffer = new byte[MPSPacket.HEAD_SIZE];
            /// <summary>
            /// Null while the header is being read. Once set, further receives go straight into
            /// Packet.Context until it is full.
            /// </summary>
            internal MPSPacket Packet;

            //暂存当前模式下Socket.receive读回来的字节长度
            internal int headSize;

            //object to be Send by async method Send
            internal int size;

            internal StateObject(SSLClient worksocket)
            {
                this.WorkSocket = worksocket;
            }
        }

        /// <summary>
        /// Single teardown path. For every state except TempClose it fails pending requests,
        /// releases synchronous waiters, clears the maps and the send queue; it then closes the
        /// socket and sets the status for the close reason.
        /// </summary>
        private void _Close(CloseState state)
        {
            // Skips this frame and logs the caller's stack, so the log shows which path closed the
            // link.
            StackTrace st = new StackTrace(1, true);
            ConnectionCenter.Log.LogDebugMsg("连线断开的堆栈：{0}", st.ToString());

            // 停掉心跳包检测定时器
            if (this.HeartbeatWatcher != null)
            {
                this.HeartbeatWatcher.Dispose();
                this.HeartbeatWatcher = null;
            }

            bool notify = false;
            lock (this.SyncRoot)
            {
                // TempClose keeps pending requests and queued packets, so this whole block is
                // skipped for it.
                if (state != CloseState.TempClose)
                {
                    lock (this.TimeoutChecklock)
                    {
                        //先重制及设置回传值，以免线程间互相锁住
                        foreach (var record in RequestRecord.AllRecords)
                        {
                            // RequestRecord.AllRecords is shared across connections, so only
                            // records whose Connection is this one are failed.
                            if (record != null && record.Connection == this)
                            {
                                RequestRecord taken = RequestRecord.PopRequestRecord(record.RecordID);
                                if (taken != null)
                                {
                                    ResponseItem response = new ResponseItem("-1", "连线已经断开", taken.ElapsedMilliseconds);
                                    response.DisableRetry = true;

                                    if (taken.Callback != null)
                                    {
                                        try
                                        {
                                            taken.Callback.Invoke(response);
                                        }
                                        catch (Exception ex)
                                        {
                                            this.OnConnectionException(ex);
                                        }
                                    }
                                    // The response is stored for a possible synchronous waiter of
                                    // this record ID, which will pick it up after the events below
                                    // are set.
                                    lock (this.ResponseIDmap)
                                    {
                                        if (!this.ResponseIDmap.ContainsKey(record.RecordID))
                                            this.ResponseIDmap.Add(record.RecordID, response);
                                    }
                                }
                            }
                        }
                    }

                    // Reset Event to release the process which waiting for response
                    List<ManualResetEvent> temp = null;
                    // The events are copied out and set outside the lock, so woken waiters can
                    // enter WaitResponse, which takes the same lock.
                    lock (this.RecordIDMap)
                    {
                        temp = RecordIDMap.Values.ToList();
                    }
                    if (temp != null)
                    {
                        foreach (var mre in temp)
                            mre.Set();
                    }

                    // Both maps are emptied after the waiters are released. WaitResponse returns
                    // whatever response is still stored when the waiter reads it, or null.
                    lock (this.RecordIDMap)
                    {
                        this.RecordIDMap.Clear();
                        lock (this.ResponseIDmap)
                        {
                            this.ResponseIDmap.Clear();
                        }
                    }

                    // Queued packets are discarded, and AsyncSending is cleared so the first send
                    // on the next connection starts at once instead of queueing.
                    lock (this.SendList)
                    {
                        this.SendList.Clear();
                        this.SendList.TrimExcess();
                    }
                    this.AsyncSending = false;
                }

                // The client is detached under SyncRoot before closing, so send and receive
                // callbacks still in flight see a different client and stop.
                if (this.ConnectionClient != null)
                {
                    notify = true;
                    var oldClient = this.ConnectionClient;
                    this.ConnectionClient = null;

                    try
                    {
                        // Shutting down the send direction before Close lets the peer see an
                        // orderly end. Errors here are ignored because the client is being dropped
                        // anyway.
                        oldClient.Shutdown(SocketShutdown.Send);
                        oldClient.Close();
                    }
                    catch
                    {
                    }
                }
            }

            // The status is only changed to the close reason when a client was actually closed; a
            // repeated _Close on an already-closed connection skips this.
            if (notify)
            {
                switch (state)
                {
                    case CloseState.UserClose:
                    case CloseState.TempClose:
                        SetStatus(ConnectStatus.Disconnected);
                        break;
                    case CloseState.ConnectingFail:
                        SetStatus(ConnectStatus.ConnectFail);
                        break;
                    case CloseState.Offline:
                        SetStatus(ConnectStatus.ConnectBroken);
                        break;
                    case CloseState.Timout:
                        SetStatus(ConnectStatus.HeartBeatTimeout);
                        break;
                    default:
                        break;
                }
            }
            // Unless the status still reads ConnectSuccess, it is reset to None, which Connect
            // requires before it will run again.
            if (this.Status != ConnectStatus.ConnectSuccess)
            {
                SetStatus(ConnectStatus.None);
            }
        }
        
        /// <summary>
        /// Registers the event a synchronous caller waits on for RID. It is called before the
        /// packet is sent, so a fast reply always finds the event.
        /// </summary>
        private ManualResetEvent RIDJoin(uint RID)
        {
            ManualResetEvent evtResponse = null;
            lock (this.RecordIDMap)
            {
                // Each record ID can have only one synchronous waiter at a time.
                if (this.RecordIDMap.ContainsKey(RID))
                {
                    throw new InvalidOperationException("同步请求中不可使用正在等待的 RecordID");
                }

                evtResponse = new ManualResetEvent(false);
                this.RecordIDMap.Add(RID, evtResponse);
                lock (this.ResponseIDmap)
                {
                    // Any leftover response under this ID is removed so the new waiter cannot pick
                    // up an old one.
                    this.ResponseIDmap.Remove(RID);
                }
            }

            return evtResponse;
        }

        /// <summary>
        /// Blocks on the record's event. It returns the stored response on signal, a "-1" timeout
        /// response when the wait runs out, or null when evtResponse is null.
        /// </summary>
        private ResponseItem WaitResponse(uint recordID, ManualResetEvent evtResponse, int millisecondsTimeout)
        {
            ResponseItem resItem = null;

            // Async calls pass no event, so this returns null at once and the reply goes to the
            // callback instead.
            if (evtResponse != null)
            {
                if (QuadeRia.Common.Helpers.ThreadHelper.WaitOne(evtResponse, millisecondsTimeout))
                {
                    lock (this.RecordIDMap)
                    {
                        RecordIDMap.Remove(recordID);
                        lock (this.ResponseIDmap)
                        {
                            // resItem stays null if the event was set without a stored response.
                            if (ResponseIDmap.TryGetValue(recordID, out resItem))
                            {
                                ResponseIDmap.Remove(recordID);
                            }
                        }
                    }
                }
                else
                {
                    lock (this.RecordIDMap)
                    {
                        RecordIDMap.Remove(recordID);
                        lock (this.ResponseIDmap)
                        {
                            this.ResponseIDmap.Remove(recordID);
                        }
                    }
                    // The timeout response reports millisecondsTimeout as its elapsed time. For
                    // example, a 5000 ms wait gives 5000.
                    resItem = new ResponseItem("-1", "超时没有收到应答！", millisecondsTimeout);
                }
            }
            return resItem;
        }

        /// <summary>
        /// Builds a PT_BROADCAST body and sends it only while IsReady; otherwise the data is
        /// silently dropped.
        /// </summary>
        private void RealPublish(string symbol, ushort stype, byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            byte[] packetBytes = null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // Body layout: ushort stype (2 bytes), symbol as a 20-byte field, int length,
                    // then the data bytes. For 10 data bytes that is 2 + 20 + 4 + 10 = 36 bytes.
                    bw.Write(stype);
                    String2BW(symbol, 20, bw);
                    bw.Write(data.Length);
                    bw.Write(data);
                    packetBytes = ms.ToArray();
                }
            }

            // packetBytes is never null after the using block, so IsReady alone decides whether
            // anything is sent.
            if (packetBytes != null && this.IsReady)
            {
                var packet = new MPSPacket(PacketTypeEnum.PT_BROADCAST, packetBytes);
                SendPacket(packet);
            }
        }

        /// <summary>
        /// Builds a PT_SUBSCRIBE packet. When hadTimeout is true it also blocks for the reply,
        /// otherwise it returns after queueing the send.
        /// </summary>
        private ResponseItem Subscribe(
            uint service,
            uint recordID,
            long blRequestId,
            byte[] data,
            uint grade,
            string targetIP,
            bool hadTimeout,
            int millisecondsTimeout,
            bool retry = false)
        {
            if (data == null)
                throw new ArgumentException("必须请求内容", "data");

            byte[] packetBytes = null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // Body layout: 16-byte target field, 1-byte retry flag, uint service, uint
                    // recordID, long blRequestId, uint data length, marker byte 'C', then data.
                    // That is a 38-byte prefix before the data.
                    String2BW(targetIP, 16, bw);
                    bw.Write((byte)(retry?1:0));
                    bw.Write(service);
                    bw.Write(recordID);
                    bw.Write(blRequestId);
                    bw.Write((uint)data.Length);
                    // BinaryWriter writes a char through its encoding, UTF-8 by default, so 'C'
                    // takes one byte here.
                    bw.Write('C');
                    bw.Write(data);

                    packetBytes = ms.ToArray();
                }
            }
            
            if (packetBytes != null && this.IsReady)
            {
                ManualResetEvent evtResponse = null;
                // The timeout is validated and the event registered before the send, so an invalid
                // timeout throws before anything goes out.
                if (hadTimeout)
                {
                    this.CheckTimeout(millisecondsTimeout);
                    evtResponse = RIDJoin(recordID);
                }
                var packet = new MPSPacket(PacketTypeEnum.PT_SUBSCRIBE, packetBytes);
                SendPacket(packet);

                // For async calls evtResponse is null, so this returns null immediately.
                return WaitResponse(recordID, evtResponse, millisecondsTimeout); 
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same body layout as the private Subscribe, with the target fixed to "*", sent as
        /// PT_REQUEST.
        /// </summary>
        private ResponseItem RealRequest(uint service, uint recordID, long blRequestId, byte[] data, bool hadTimeout, int millisecondsTimeout, bool retry)
        {
            if (data == null)
                throw new ArgumentException("必须请求内容", "data");

            byte[] packetBytes = null;
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    String2BW("*", 16, bw);
                    bw.Write((byte)(retry ? 1 : 0));
                    bw.Write(service);
                    bw.Write(recordID);
                    bw.Write(blRequestId);
                    bw.Write((uint)data.Length);
                    bw.Write('C');
                    bw.Write(data);

                    packetBytes = ms.ToArray();
                }
            }

            if (packetBytes != null && this.IsReady)
            {
                ManualResetEvent evtResponse = null;
                if (hadTimeout)
                {
                    this.CheckTimeout(millisecondsTimeout);
                    evtResponse = RIDJoin(recordID);
                }

                var packet = new MPSPacket(PacketTypeEnum.PT_REQUEST, packetBytes);
                SendPacket(packet);

                return WaitResponse(recordID, evtResponse, millisecondsTimeout); 
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Receive loop state machine. It first fills the header buffer, then reads the frame body
        /// into Packet.Context, handles the complete packet and posts the next receive. Only one
        /// receive is outstanding at a time, and any failure closes the link as Offline.
        /// </summary>
        private void SocketAsync_Receive(IAsyncResult ar)
        {
            StateObject state = ar.AsyncState as StateObject;

            var socket = this.ConnectionClient;
            // Stale completions from a replaced or closed client are dropped without closing
            // anything.
            if (state == null || socket == null || socket != state.WorkSocket)
            {
                return;
            }

            bool notify = false;

            if (!socket.Connected)
            {
                ConnectionCenter.Log.LogErrMsg("{0}断线了:!_SSLClient.Connected", Server.Address); 
                notify = true;
            }
            else
            {
                try
                {
                    int recv = socket.EndReceive(ar);
                    if (recv > 0)
                    {
                        // Any received bytes count as life for the heartbeat timer, not only
                        // heartbeat packets.
                        HeartbeatReceived = true;
                        
                        if (state.Packet == null)//Modes.isPaket == false => 不管接到什么资料，一律都视为封包头处理
                        {
                            // headSize accumulates partial reads. For example, 3 bytes now and the
                            // rest of the header next time arrive in two callbacks.
                            state.headSize += recv;

                            //现在长度不满一个包的长度时
                            if (state.headSize < MPSPacket.HEAD_SIZE)
                            {
                                // Requests only the missing header bytes at the current offset, so
                                // headSize cannot run past HEAD_SIZE.
                                socket.BeginReceive(state.Buffer, state.headSize, MPSPacket.HEAD_SIZE - state.headSize
                                    , SocketFlags.None, new AsyncCallback(this.SocketAsync_Receive), state);
                            }
                            //刚好凑足长度，开始准备下一轮长度压缩
                            else if (state.headSize == MPSPacket.HEAD_SIZE)
                            {
                                //头尾码检查
                                if (state.Buffer[0] == MPSPacket.STH_HEAD &&
                                    state.Buffer[3] == (state.Buffer[4] ^ state.Buffer[5] ^ state.Buffer[6]))
                                {
                                    // The body length is a little-endian 24-bit value in bytes 4
                                    // to 6, checked by byte 3 holding their XOR. For example,
                                    // bytes 4, 5, 6 = 0x10, 0x02, 0x00 give size 2*256 + 16 = 528,
                                    // and byte 3 must be 0x12.
                                    int size = 0;
                                    size = state.Buffer[6];
                                    size *= 256;
                                    size += state.Buffer[5];
                                    size *= 256;
                                    size += state.Buffer[4];

                                    //现在长度为0，表示是封包头切割成功
                                    if (size == 0)
                                    {
                                        //消息处理
                                        OnRecvPacket(new MPSPacket((PacketTypeEnum)state.Buffer[1], 0));
                                        state.Packet = null;
                                        state.headSize = 0;

                                        //听完刚才回复的之后，继续听 Socket 的下一个资料
                                        socket.BeginReceive(state.Buffer, 0, MPSPacket.HEAD_SIZE,
                                            SocketFlags.None, new AsyncCallback(this.SocketAsync_Receive), state);
                                    }
                                    else//len>0
                                    {
                                        // Context keeps its first HEAD_SIZE bytes reserved, and
                                        // body bytes are received after them; the parsers below
                                        // skip those leading bytes.
                                        state.Packet = new MPSPacket((PacketTypeEnum)state.Buffer[1], size);
                                        state.Packet.ContextSeek = MPSPacket.HEAD_SIZE;
                                        socket.BeginReceive(state.Packet.Context, MPSPacket.HEAD_SIZE
                                            , state.Packet.Context.Length - MPSPacket.HEAD_SIZE,
                                            SocketFlags.None, new AsyncCallback(this.SocketAsync_Receive), state);
                                    }
                                }
                                else
                                {
                                    ConnectionCenter.Log.LogErrMsg("{0}:数据包头检验非法！", Server.Address); 
                                    notify = true;
                                }
                            }
                        }
                        else // Modes.mode = DATABODY
                        {
                            // ContextSeek tracks how much of Context is filled. The next receive
                            // asks only for the remaining bytes, so restBytes reaches exactly 0.
                            state.Packet.ContextSeek += recv;
                            int restBytes = state.Packet.Context.Length - state.Packet.ContextSeek;
                            //这个长度表示：在socket.BeginReceive()继续接收资料之后，剩下的长度是多少

                            //主要是做：判断接收到的内容尚未够填满整个查询封包前，继续接收。
                            if (restBytes == 0)
                            {
                                //表示封包内容接收完毕
                                
                                //消息处理
                                OnRecvPacket(state.Packet);

                                state.Packet = null;
                                state.headSize = 0;

                                //听完刚才回复的之后，继续听 Socket 的下一个资料
                                socket.BeginReceive(state.Buffer, 0, MPSPacket.HEAD_SIZE, SocketFlags.None,
                                    new AsyncCallback(this.SocketAsync_Receive), state);
                            }
                            else
                            {
                                socket.BeginReceive(state.Packet.Context, state.Packet.ContextSeek,
                                            restBytes, SocketFlags.None,
                                            new AsyncCallback(this.SocketAsync_Receive), state);
                            }
                        }
                    }
                    else
                    {
                        // A zero-byte read means the peer closed the connection, which is treated
                        // as going offline.
                        ConnectionCenter.Log.LogErrMsg("{0}:_SSLClient.EndReceive(ar) 返回 0 ！", Server.Address);
                        notify = true;
                    }
                }
                catch (Exception ex)
                {
                    ConnectionCenter.Log.LogErrMsg(ex);
                    notify = true;
                }
            }
            // _Close runs outside the try, after this callback has stopped posting receives.
            if (notify)
            {
                _Close(CloseState.Offline);
            }
        }

        /// <summary>
        /// Completes one BeginSend. It posts the rest of the packet if any remains, and otherwise
        /// frees the send slot and starts the next queued packet.
        /// </summary>
        private void SocketAsync_Send(IAsyncResult ar)
        {
            StateObject state = ar.AsyncState as StateObject;
            var socket = this.ConnectionClient;
            if (state == null || socket == null || socket != state.WorkSocket)
            {
                return;
            }

            bool notify = false;

            if (!socket.Connected)
            {
                notify = true;
            }
            else
            {
                try
                {
                    int sent = socket.EndSend(ar);
                    // In SSL mode the progress is taken as the full requested size rather than
                    // EndSend's return value.
                    int count = socket._socketModel == SocketModel.SSL ? state.size : sent;
                    if (count > 0)
                    {
                        LastSendTime = DateTime.Now;
                        // ContextSeek counts bytes sent so far. For a 100-byte packet whose first
                        // send covered 60 bytes, restBytes is 40 and the remainder is posted
                        // below.
                        state.Packet.ContextSeek += count;//纪录封包传送的总长度，即拿掉libraryHead.Size之后的长度
                        int restBytes = state.Packet.Context.Length - state.Packet.ContextSeek;
                        if (restBytes == 0)//表封包已经完全传送
                        {
                            // Under SyncRoot the flag is cleared and the next packet sent in one
                            // step, so a concurrent SendPacket cannot start a second send in
                            // between.
                            lock (this.SyncRoot)
                            {
                                this.AsyncSending = false;
                                MPSPacket packet = null;
                                lock (this.SendList)
                                {
                                    if (this.SendList.Count > 0)
                                    {
                                        packet = this.SendList.Dequeue();
                                    }
                                }
                                // SendPacket re-acquires SyncRoot, which is allowed because
                                // Monitor locks are reentrant on the same thread, and sets
                                // AsyncSending again for this packet.
                                if (packet != null)
                                {
                                    this.SendPacket(packet);
                                }
                            }
                        }
                        else
                        {
                            // state.size must hold the length of the latest send, because the SSL
                            // branch above counts progress by it.
                            state.size = restBytes;

                            socket.BeginSend(state.Packet.Context, state.Packet.ContextSeek,
                                        restBytes, SocketFlags.None,
                                        new AsyncCallback(this.SocketAsync_Send), state);
                        }
                    }
                    else
                    {
                        notify = true;
                    }
                }
                catch (Exception ex)
                {
                    ConnectionCenter.Log.LogErrMsg(ex);
                    notify = true;
                }
            }
            if (notify)
            {
                _Close(CloseState.Offline);
            }
        }
        
        /// <summary>
        /// Starts an async send, or queues the packet if one is already in flight, so packets go
        /// out whole and in order. It returns false when no client exists.
        /// </summary>
        private bool SendPacket(MPSPacket packet)
        {
            lock (this.SyncRoot)
            {
                // Packets are queued here while a send is in flight; SocketAsync_Send takes them
                // from the queue after each completion.
                if (AsyncSending)
                {
                    lock (this.SendList)
                    {
                        this.SendList.Enqueue(packet);
                    }
                    return true;
                }

                // The flag is raised before BeginSend, so a packet submitted while this send is
                // running gets queued.
                this.AsyncSending = true;
                StateObject stateObject = new StateObject(this.ConnectionClient);
                stateObject.Packet = packet;
                stateObject.size = stateObject.Packet.Context.Length;
                stateObject.Packet.ContextSeek = 0;

                //异步送出通讯包，等结果送完之后会执行 SocketAsync_Send 函数。
                try
                {
                    // The check happens inside the lock, so a concurrent _Close cannot null the
                    // client between this test and BeginSend.
                    if (this.ConnectionClient == null)
                        return false;
                    this.ConnectionClient.BeginSend(packet.Context, 0,
                        stateObject.size, SocketFlags.None,
                        new AsyncCallback(this.SocketAsync_Send), stateObject);
                }
                catch (Exception ex)
                {
                    // A failure with a live client is logged and rethrown to the caller; a failure
                    // after the client was dropped is just reported as false.
                    if (this.ConnectionClient != null)
                    {
                        ConnectionCenter.Log.LogErrMsg(ex, "{0},OnSendPacket:", Server.Address);
                        throw;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
#endregion

        #region Msg-Disposal

        /// <summary>
        /// Dispatches a complete packet by type on the receive thread. Handler exceptions are
        /// logged, not thrown, so the receive loop keeps going.
        /// </summary>
        private bool OnRecvPacket(MPSPacket packet)
        {
            bool ret = false;
            Stopwatch sw = new Stopwatch();
            sw.Start();
            try
            {
                switch (packet.PacketType)
                {
                    case PacketTypeEnum.PT_HEARTBEAT: //联机要求
                        ConnectionCenter.Log.LogInfoMsg(Log4cb.Log4cbType.CONN,"{0}收到一个心跳包",Server.Address);
                        ret = OnPacket_Heartbeat(packet);
                        break;
                    case PacketTypeEnum.PT_BROADCAST: //订阅通知
                        ret = OnPacket_Broadcast(packet);
                        break;
                    case PacketTypeEnum.PT_RESPONSE: //响应
                        ConnectionCenter.Log.LogInfoMsg(Log4cb.Log4cbType.CONN, "{0}收到一个RS/RS2 数据包", Server.Address);
                        ret = OnPacket_Response(packet);
                        break;
                    case PacketTypeEnum.PT_SYSMESSAGE:
                        ConnectionCenter.Log.LogInfoMsg(Log4cb.Log4cbType.CONN, "{0}收到一个系统消息包", Server.Address);
                        ret = OnPacket_SysMessage(packet);
                        break;

                    default:
                        ConnectionCenter.Log.LogInfoMsg(Log4cb.Log4cbType.CONN, "{0}收到一个未知类型包：{1}", Server.Address, packet.PacketType);
                        ret = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                ConnectionCenter.Log.LogErrMsg(ex);
            }
            finally
            {
                sw.Stop();

                // The next receive is only posted after this returns, so handlers slower than 100
                // ms are logged because they delay reading.
                if (sw.ElapsedMilliseconds > 100)
                {
                    ConnectionCenter.Log.LogErrMsg(Log4cb.Log4cbType.CONN, "数据包处理时间过长:{0}ms,PacketType:{1}", sw.ElapsedMilliseconds, packet.PacketType);
                }
            }
            return ret;
        }

        /// <summary>
        /// Body layout: HEAD_SIZE reserved bytes, 50-byte symbol field, int length, data. A parse
        /// error drops the broadcast and returns false.
        /// </summary>
        private bool OnPacket_Broadcast(MPSPacket packet)
        {
            string symbol;
            byte[] data;
            try
            {
                using (var ms = new MemoryStream(packet.Context))
                {
                    using (var br = new BinaryReader(ms))
                    {
                        // Skips the reserved header area at the front of Context.
                        br.ReadBytes(MPSPacket.HEAD_SIZE);
                        symbol = BR2NullString(br, 50);
                        int length = br.ReadInt32();
                        data = br.ReadBytes(length);
                    }
                }
            }
            catch (Exception ex)
            {
                ConnectionCenter.Log.LogErrMsg(ex);
                return false;
            }

            this.OnBroadcast(new BroadcastItem(symbol, "", data));
            return true;
        }

        /// <summary>
        /// Parses a reply and delivers it to the matching record. The callback runs first, then any
        /// synchronous waiter is given the response and released. Replies without a record are only
        /// logged.
        /// </summary>
        private bool OnPacket_Response(MPSPacket packet)
        {
            byte resultID;
            uint recordID;
            int length;
            byte[] buff;
            try
            {
                using (MemoryStream ms = new MemoryStream(packet.Context))
                {
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        // Body layout: HEAD_SIZE reserved bytes, byte resultID, uint recordID,
                        // long token, int length, payload.
                        br.ReadBytes(MPSPacket.HEAD_SIZE);
                        resultID = br.ReadByte();
                        recordID = br.ReadUInt32();
                        // token is read only to advance the stream past it.
                        long token = br.ReadInt64();
                        length = br.ReadInt32();
                        buff = br.ReadBytes(length);
                    }
                }
            }
            catch (Exception ex)
            {
                ConnectionCenter.Log.LogErrMsg(ex);
                return false;
            }

            // Popping removes the record, so the timeout scan and _Close can no longer fail it,
            // and a duplicate reply for the same ID gets the no-record branch.
            var record = RequestRecord.PopRequestRecord(recordID);
            if (record != null)
            {
                ResponseItem resItem = null;
                // resultID 0 means success and the payload is a package. Any other value becomes
                // the error code string, with the payload decoded as UTF-8 message text. For
                // example, resultID 5 gives code "5".
                if (resultID == 0)
                {
                    resItem = new ResponseItem(buff, record.ElapsedMilliseconds);
                
                }
                else
                {
                    resItem = new ResponseItem(resultID.ToString(), DefaultEncoder.GetString(buff), record.ElapsedMilliseconds);
                }

                // A callback exception leaves this method before the waiter lookup below;
                // OnRecvPacket logs it.
                if (record.Callback != null)
                {
                    record.Callback.Invoke(resItem);
                }

                // The response is stored only when a waiter is registered, under the same lock
                // order as RIDJoin and WaitResponse.
                ManualResetEvent evt = null;
                lock (this.RecordIDMap)
                {
                    if (RecordIDMap.TryGetValue(recordID, out evt))
                    {                        
                        lock (this.ResponseIDmap)
                        {
                            ResponseIDmap[recordID] = resItem;
                        }
                    }
                }
                // The event is set outside the locks, so the woken waiter can take them in
                // WaitResponse.
                if (evt != null)
                {
                    evt.Set();
                }
                else if (record.Callback == null)
                {
                    if (resultID == 0)
                    {
                        if (resItem.Package != null && resItem.Package.Message != null)
                        {
                            ConnectionCenter.Log.LogErrMsg("{1}:客户端收到没有同步等待也没有异步回调的应答UniqueBizID:{0}", resItem.Package.Message.UniqueBizID, this.Server.Address);
                        }
                    }
                    else
                    {
                        ConnectionCenter.Log.LogErrMsg("{1}:客户端收到没有同步等待也没有异步回调的应答{0}", resItem.ErrorMessage, this.Server.Address);
                    }
                }
            }
            else
            {
                // No record means the request already timed out, was closed out or never existed
                // here. The reply is decoded only for logging, with elapsed time 0.
                ResponseItem resItem = null;
                if (resultID == 0)
                {
                    resItem = new ResponseItem(buff, 0);
                    if (resItem.Package != null && resItem.Package.Message != null)
                    {
                        ConnectionCenter.Log.LogErrMsg("{1}:客户端收到没有请求记录的应答UniqueBizID:{0}", resItem.Package.Message.UniqueBizID, this.Server.Address);
                    }
                }
                else
                {
                    resItem = new ResponseItem(resultID.ToString(), DefaultEncoder.GetString(buff), 0);
                    ConnectionCenter.Log.LogErrMsg("{1}:客户端收到没有请求记录的应答{0}", resItem.ErrorMessage, this.Server.Address);
                }
            }

            return true;
        }

        /// <summary>
        /// Body layout: HEAD_SIZE reserved bytes, uint code, int length, data, which is passed to
        /// OnSysMessage.
        /// </summary>
        private bool OnPacket_SysMessage(MPSPacket packet)
        {
            uint code;
            byte[] data;
            try
            {
                using (MemoryStream ms = new MemoryStream(packet.Context))
                {
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        br.ReadBytes(MPSPacket.HEAD_SIZE);
                        code = br.ReadUInt32();
                        int length = br.ReadInt32();
                        data = br.ReadBytes(length);
                    }
                }
            }
            catch (Exception ex)
            {
                ConnectionCenter.Log.LogErrMsg(ex);
                return false;
            }

            this.OnSysMessage(code, data);
            return true;
        }

        /// <summary>
        /// A heartbeat body carries nothing to parse; OnHeartbeatMessage is raised, which
        /// CheckConnection waits on.
        /// </summary>
        private bool OnPacket_Heartbeat(MPSPacket packet)
        {
            this.OnHeartbeatMessage();
            return true;
        }

        #endregion

        /// <summary>
        /// Returns the local IPv4 address used by this connection and a MAC resolved for it through
        /// ARP. It returns null when there is no client or no IP endpoint, or when the MAC lookup
        /// throws.
        /// </summary>
        internal override Tuple<string, string> GetIPAndMac()
        {
            if (ConnectionClient == null)
                return null;

            IPEndPoint endpoint = this.ConnectionClient.LocalEndPoint as IPEndPoint;
            if (endpoint != null)
            {
                string strLocalIP = endpoint.Address.ToString();

                
                try
                {
                    if (string.IsNullOrWhiteSpace(strLocalIP) || strLocalIP == "127.0.0.1")
                    {
                        strLocalIP = GetHostAddressesIp();
                        if (string.IsNullOrWhiteSpace(strLocalIP) || strLocalIP == "127.0.0.1")
                        {
                            strLocalIP = GetHostEntryIP();
                        }
                        if (string.IsNullOrWhiteSpace(strLocalIP) || strLocalIP == "127.0.0.1")
                        {
                            strLocalIP = GetManagementClassIP();
                        }
                    }
                }
                catch (Exception ex)
                {
                    ConnectionCenter.Log.LogErrMsg(ex, "获取IP地址出错");
                    throw new Exception("获取到客户端IP地址异常。");
                }
                
                // A connection that can only report loopback refuses to continue and throws,
                // unlike a MAC failure, which only returns null.
                if (string.IsNullOrWhiteSpace(strLocalIP) || strLocalIP == "127.0.0.1")
                {
                    throw new Exception("无法获取到客户端IP地址，出于安全考虑禁止登录，请检查是否有软件冲突等原因。");
                }
                
                // inet_addr turns the dotted string into the address integer that SendARP takes as
                // its destination.
                int inet_IP = inet_addr(strLocalIP);
                
                try
                {
                    Int64 macinfo = new Int64();
                    Int32 len = 6;
                    // len 6 is the byte size of a MAC address. macinfo receives the address bytes,
                    // and MACHelper.Int64ToMac formats them.
                    int res = SendARP(inet_IP, 0, ref macinfo, ref len);
                    return new Tuple<string, string>(strLocalIP, MACHelper.Int64ToMac(macinfo));
                }
                catch (Exception ex)
                {
                    ConnectionCenter.Log.LogErrMsg(ex, "获取MAC地址出错");
                    //这里不抛出异常、获取不到最好
                }
            }

            return null;
        }


        #region 获取MAC及IP
        /// <summary>
        /// 方法1：
        /// 获取HostAddressesIp地址
        /// </summary>
        /// <returns></returns>
        private string GetHostAddressesIp()
        {
            // Returns the first InterNetwork (IPv4) address among the host name's addresses, or ""
            // when there is none.
            string hostName = Dns.GetHostName();  //获取本机名
            IPAddress[] localhost = Dns.GetHostAddresses(hostName);

            foreach (IPAddress ip in localhost)
            {
                if (ip.AddressFamily.ToString() == "InterNetwork")
                {
                    return ip.ToString();
                }
            }
            return "";
        }
        /// <summary>
        /// 方法2：
        /// 获取HostEntryIP地址
        /// </summary>
        /// <returns></returns>
        private string GetHostEntryIP()
        {
            // Same IPv4 filter as GetHostAddressesIp, but over Dns.GetHostEntry's address list,
            // returning "" when none is found.
            foreach (IPAddress ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                if (ip.AddressFamily.ToString() == "InterNetwork")
                {
                    return ip.ToString();
                }

            }
            return "";
        }
        /// <summary>
        /// 方法3：
        ///  获取ManagementClassIP
        /// </summary>
        /// <returns></returns>
        private string GetManagementClassIP()
        {
            // Queries the WMI Win32_NetworkAdapterConfiguration class and returns the first
            // address of the first IP-enabled adapter, or "" when none is found.
            ManagementClass managmentClassObj = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection objCol = managmentClassObj.GetInstances();
            foreach (ManagementObject obj in objCol)
            {
                if ((bool)obj["IPEnabled"])
                {
                    // The IPAddress array is not filtered by address family, so its first entry is
                    // returned as it stands.
                    string[] ips = (string[])(obj["IPAddress"]);
                    if (ips.Length > 0)
                    {
                        return ips[0].ToString(); //返回第一个IP地址
                    }
                }
            }
            return "";
        }

        #endregion

    }
}
