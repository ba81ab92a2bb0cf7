/*
 * Keeps one process-wide hub that owns every server line: a 32-slot table maps each single-bit
 * Service value to the line serving it, a subscription table maps each symbol to its callbacks and
 * to the mask of the line it was sent on, and the login credentials are stored for reuse. A login
 * line is connected first (CreateLogonSocket, ConnectionLogin), and SetLogonConnection logs in
 * over it. AllServiceConnection then queries the GLB server list through Request, connects and
 * logs in to each listed server, keeps the fastest line per mask and hands its bits to
 * AddToConnDic. Requests and subscriptions find their line through GetConnectionInfo, try one
 * reconnect when it is not ready and may resend once on an ErrorCode "-1" answer. Incoming
 * broadcasts are queued per symbol and drained on a TaskPool worker. A broken line is first
 * reconnected at its old address and, if that fails, the whole set is rebuilt through
 * ReconnectedAllService.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using CubeServer;
using Dorsanex.OSUtility;
using QUABETRO;
using Log4cb;
using Protocol;
using Package = Protocol.Package;
using API = Dorsanex.OSUtility.API;

namespace Cubic.Connection
{
    /// <summary>
    /// 连接中心
    /// </summary>
    /// <remarks>
    /// 功能包括：登录、连接、断开、发送(请求、订阅、解订阅)、重连以及实时回调。
    /// 连接中心首先创建登录服务器连线，登录服务器连线成功后才允许创建其它连线。
    /// 现在连接中心不在区分同步、异步。可以根据连线类型进行发送、重连等。
    /// 因为连线类型最终无非两种：长连线，短连线。连线建立后，长连线发送任何请求都是一样的。近连线在发送前
    /// 需要，根据连线栈先建立连线，然后发送请求。
    /// </remarks>
    public partial class ConnectionCenter
    {
        /// <summary>
        /// 连线中心
        /// </summary>
        public static readonly ConnectionCenter ConnCenter = new ConnectionCenter();
        /// <summary>
        /// 订阅表。 
        /// Key:为Symbol
        /// Value:回调函数的集合（支持多个模块订阅同一个标的消息）
        /// </summary>
        /// <remarks>
        /// 只能在内部中使用锁添加running状态
        /// </remarks>
        private Dictionary<SubMapKey, SubCallBackItem> SubscribeTable = new Dictionary<SubMapKey, SubCallBackItem>();
        #region event
        /// <summary>
        /// Subscription方法内部使用
        /// </summary>
        private class SubCallBackItem
        {
            /// <summary>
            /// 本行情是否正在响应（当此模块收到本行情是表示已经Invoke，为防止重入，只做记录不重复Invoke）
            /// </summary>
            internal Boolean IsOnCallback;

            /// <summary>
            /// 用于缓存行情（上一个行情正在进行UI响应时，当前行情用此存储）
            /// </summary>
            internal readonly Queue<BroadcastItem> ItemsQueue = new Queue<BroadcastItem>();

            /// <summary>
            /// 对此行情响应的集合
            /// </summary>
            internal readonly HashSet<Action<BroadcastItem>> CallbackItems = new HashSet<Action<BroadcastItem>>();
        }

        /// <summary>
        /// (通知)连线中心状态改变
        /// </summary>
        private EventHandler<ConnectionCenterEventArgs> _connectionCenterEvent;

        /// <summary>
        /// 系统消息事件
        /// </summary>
        private EventHandler<SysMessageEventArgs> _sysMessageEvent;

        /// <summary>
        /// 没处理的异常传递到连线中心事件
        /// </summary>
        private EventHandler<UnhandledExceptionEventArgs> _unhandledException;

        /// <summary>
        /// 双向挤兑事件
        /// </summary>
        private EventHandler<ForcedToCloseEventArgs> _forcedToCloseEvent;
        #endregion"event"

        /// <summary>
        /// 获取其他包信息的回调
        /// </summary>
        public Func<NorraBex.Service, IMessage, FieldBase> GetOtherRequestInfoCallback;
        #region ctor
        /// <summary>
        /// 初始化
        /// </summary>
        public static void Initialize()
        {
            // Only forwards to the connection class's static setup. The center itself needs no
            // setup here, because its singleton is built when the type is first touched and its
            // constructor only fills the slot table and hooks the static connection events.
            MPSConnection.Initialize();
        }

        /// <summary>
        /// 卸载
        /// </summary>
        public static void Unload()
        {
            // Connection state is torn down first, through Reset, and the shared static log is
            // disposed only afterwards. Anything logged while lines are closed or status events
            // run therefore still reaches a live logger.
            if (ConnCenter != null)
            {
                ConnCenter.Reset();
            }
            if (Log != null)
            {
                Log.Dispose();
            }
        }

        /// <summary>
        /// The four proxy values are static and are assigned into each MPSConnection when it is
        /// created: the login line, the BuildConnection line and every GLB line. Changing them
        /// affects only lines created afterwards.
        /// </summary>
        public static String ProxyUser { get; set; }
        public static String ProxyPassword { get; set; }
        public static string ProxyServerIP { get; set; }
        public static ushort ProxyServerPort { get; set; }

        /// <summary>
        /// When non-empty, SetClientConnInfo sends it prefixed with "HTS" in the client info. It is
        /// read only the first time that info is built, because the result is cached.
        /// </summary>
        public static string Version { get; set; }
        #endregion "ctor"

        #region public member
        /// <summary>
        /// 断线重连次数：（连线没关闭的情况下，发生网络故障，如断网线或WIFI没连接）
        /// </summary>
        public Byte MaxReconnectTime { get; set; }
        /// <summary>
        /// Chooses the GLB query flag: true sends Flag 0 and false sends Flag 1. CreateLogonSocket
        /// sets it from the login server entry that connected.
        /// </summary>
        public Boolean IsIntranet { get; set; }
        /// <summary>
        /// Set only when a kick-out notice carrying another session key arrives. Once it is true,
        /// every connect, request and subscribe entry point that checks it throws
        /// ServerCutlineException.
        /// </summary>
        public Boolean IsServerCutline { get; private set; }
        /// <summary>
        /// 服务中心名称
        /// </summary>
        public String ServiceCenterName { get; private set; }
        #endregion"public member"

        #region instance member
        /// <summary>
        /// 所有连线的信息
        /// </summary>
        public IEnumerable<ConnectionInfo> ConnectionInfos
        {
            get
            {
                List<ConnectionInfo> ret;
                lock (((ICollection)ConnectionInfoDic).SyncRoot)
                {
                    // Several single-bit keys can point at the same line, so Distinct collapses
                    // repeated entries; the copy is taken under the table lock so callers can
                    // enumerate it freely.
                    ret = ConnectionInfoDic.Values.Distinct().ToList();
                }
                // Empty slots hold null, and after ResetConnDic or RemoveConnection most slots do;
                // they are dropped outside the lock from the private copy.
                ret.RemoveAll(x => x == null);
                return ret;
            }
        }
        /// <summary>
        /// 服务器手动连接信息
        /// </summary>
        private String LoginId { get; set; }
        /// <summary>
        /// 登录密码
        /// </summary>
        private String LoginPwd { get; set; }
        /// <summary>
        /// 鉴权码
        /// </summary>
        public String AuthCode { get; set; }

        /// <summary>
        /// 相当于session_id
        /// </summary>
        private String SessionKey { get; set; }

        /// <summary>
        /// 证书文本
        /// </summary>
        private String CertificateText { get; set; }
        /// <summary>
        /// 证书
        /// </summary>
        private X509Certificate2 Certificate { get; set; }

        /// <summary>
        /// 客户端连接服务器信息
        /// </summary>
        private ClientConnInfo ClientConnInfo { get; set; }

        /// <summary>
        /// 需要签名的消息号集合
        /// </summary>
        private List<UInt32> EncryptionMessages = new List<UInt32>();

        /// <summary>
        /// 服务连线信息
        /// </summary>
        private Dictionary<NorraBex.Service, ConnectionInfo> ConnectionInfoDic =
            new Dictionary<NorraBex.Service, ConnectionInfo>();

        /// <summary>
        /// 将此连线对应的模块添到连线中心。若有覆盖的，会重新建立连线，原有的被丢弃。
        /// 这样需要重新补订阅服务。
        /// </summary>
        /// <param name="service">模块名称（service代表模块名称，模块中的请求和订阅需带对应的模块名称）</param>
        /// <param name="conn">连线</param>
        private void AddToConnDic(NorraBex.Service service, ConnectionInfo conn)
        {
            ConnectionInfo conninfo;
            Dictionary<SubMapKey, SubCallBackItem> SubInfo;
            NorraBex.Service oldconnservice;
            SubscribeREQ subscribe;
            UInt32 rid;
            ConnectionInfo tmpconn;
            UInt32 id;
            lock (((ICollection)ConnectionInfoDic).SyncRoot)
            {
                foreach (var subconnservice in ConnectionInfoDic.Keys.ToList())
                {
                    if (!service.IsContainValue(subconnservice)) continue;
                    conninfo = ConnectionInfoDic[subconnservice];
                    if (conninfo != null)
                    {
                        // Equal times count as no faster, so a new line with the same
                        // ConnectMilliseconds replaces the holder.
                        if (conninfo.ConnectMilliseconds >= conn.ConnectMilliseconds)
                        {
                            SubInfo = new Dictionary<SubMapKey, SubCallBackItem>();
                            // The full mask before removal is kept, because subscription keys
                            // store the exact mask of the line they were sent on and must be
                            // matched against it.
                            oldconnservice = conninfo.Service;
                            // XOR takes this bit out of the old line's mask. Example: old mask
                            // 0b0110, bit 0b0100, result 0b0010.
                            conninfo.Service = conninfo.Service ^ subconnservice;
                            lock (SubscribeTable)
                            {
                                foreach (var key in SubscribeTable.Keys)
                                {
                                    // Only subscriptions routed to the old line's full mask, as it
                                    // stood before removal, are looked at. Entries whose wanted
                                    // Service still overlaps what the old line keeps are pointed
                                    // at the mask it keeps. The rest are collected to move
                                    // elsewhere.
                                    if (key.SubConnService == oldconnservice)
                                    {
                                        // Example: the old line keeps 0b0010. A key that wanted
                                        // 0b0100 gives AND 0 and is collected for moving; a key
                                        // that wanted 0b0110 gives 0b0010, stays on the old line
                                        // and is re-pointed to 0b0010 so later exact matches still
                                        // find it.
                                        if ((key.Service & conninfo.Service.Value) == 0)
                                            SubInfo.Add(key, SubscribeTable[key]);
                                        else
                                            key.SubConnService = conninfo.Service;
                                    }
                                }
                            }

                            #region 重订阅相关信息
                            // The moved keys are first unsubscribed on the old line with one Flag
                            // 0 request that lists them all. Then each one is subscribed again,
                            // one request per key, with Flag 1 on whichever line now serves its
                            // wanted Service.
                            if (SubInfo.Count > 0)
                            {
                                subscribe = new SubscribeREQ();
                                subscribe.Flag = 0;
                                subscribe.SubscribeItemGroup = new SubscribeREQ.SubscribeItem();
                                foreach (var item in SubInfo.Keys)
                                {
                                    subscribe.SubscribeItemGroup.Items.Add(new SubscribeREQ.SubscribeItem.SubscribeItemItem()
                                    {
                                        SubscribeType = item.SType,
                                        SubscribeSymbol = item.Symbol
                                    });
                                }
                                // rid is passed by reference for the request id slot of the call;
                                // its value afterwards is not read.
                                rid = 0;
                                // Sent on the old line while it still holds its connection; no
                                // callback is passed, so the answer is not awaited.
                                conninfo.ConnectionObject.SubscribeAsync(subscribe.Code, ref rid, subscribe.RequestID,
                                                                         CreatePackage(subscribe).GetBytes());
                                // The bit is routed to the new line before the lookup, so the
                                // lookup finds the new line and not the old one; the new line's
                                // mask is the one it gets below.
                                ConnectionInfoDic[subconnservice] = conn;
                                foreach (var item in SubInfo.Keys)
                                {
                                    // The lookup returns the first ready line among the key's
                                    // wanted bits, or else the last non-ready one it saw.
                                    tmpconn = GetConnectionInfo(item.Service);
                                    if (tmpconn != null && tmpconn.IsReady)
                                    {
                                        // When the lookup lands on the new line, its mask has not
                                        // been updated yet; that happens further down.
                                        // conn.Service | service is exactly the mask it will hold,
                                        // so the key matches it later in RepairSubscribe.
                                        item.SubConnService = tmpconn == conn ? conn.Service | service : tmpconn.Service;
                                        subscribe = new SubscribeREQ
                                        {
                                            Flag = 1,
                                            SubscribeItemGroup = new SubscribeREQ.SubscribeItem()
                                        };
                                        var items = subscribe.SubscribeItemGroup.Items; 
                                        items.Add(new SubscribeREQ.SubscribeItem.SubscribeItemItem() 
                                        { 
                                            SubscribeType = item.SType, 
                                            SubscribeSymbol = item.Symbol 
                                        });
                                        id = 0;
                                        tmpconn.ConnectionObject.SubscribeAsync(subscribe.Code, ref id, subscribe.RequestID, CreatePackage(subscribe).GetBytes());
                                    }
                                    else
                                    {
                                        // With no ready line the key stays in the table with
                                        // SubConnService 0, so RepairSubscribe on any line that
                                        // holds bits skips it.
                                        item.SubConnService = 0;
                                    }
                                }
                            }
                            #endregion "重订阅相关信息"
                            // An old line left with no bits is detached from both handlers before
                            // it is closed, so the close raises no reconnect through this center,
                            // and a RemoveConnection event is raised for the bit it lost.
                            if (conninfo.Service == NorraBex.Service.ConstService.None)
                            {
                                conninfo.StatusChanged -= Connection_StatusChanged;
                                conninfo.Broadcast -= Connection_Broadcast;
                                conninfo.ConnectionObject.Close();
                                OnStatusChanged(conninfo, subconnservice, ConnectionCenterEventType.RemoveConnection);
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    // Reached when the slot was empty or the old holder was no faster; the bit now
                    // routes to the new line.
                    ConnectionInfoDic[subconnservice] = conn;
                    // 由于连线信息会共享，包含多个服务，只选延时最小的一个连线信息，因此有可能不是所有服务，所以对事件要做处理。
                    if (conn.Service == NorraBex.Service.ConstService.None)
                    {
                        // Handlers are attached only while the line holds no bits yet, so a line
                        // that takes several bits is hooked once.
                        conn.StatusChanged += Connection_StatusChanged;
                        conn.Broadcast += Connection_Broadcast;
                    }
                    // Adds the requested bits still left to process to the line's Service mask.
                    conn.Service = conn.Service | service;
                    // The event runs synchronously inside the table lock and carries the remaining
                    // requested mask, not the single bit.
                    OnStatusChanged(conn, service, ConnectionCenterEventType.AddConnection);
                    // Removing the handled bit lets the loop stop early once every requested bit
                    // is placed; bits refused because a faster line holds them stay in the mask.
                    service = service ^ subconnservice;
                    if (service == NorraBex.Service.ConstService.None) break;
                }
            }
        }

        /// <summary>
        /// 重置连线（登录或挤兑时用）
        /// </summary>
        private void ResetConnDic()
        {
            if (ConnectionInfoDic.Count == 0) return;
            List<ConnectionInfo> coninfos;
            lock (((ICollection)ConnectionInfoDic).SyncRoot)
            {
                // The values are copied to a list before any line is closed or any handler runs.
                coninfos = ConnectionInfoDic.Values.ToList();
                foreach (var coninfo in coninfos)
                {
                    if (coninfo != null)
                    {
                        // Handlers are detached before Close, so closing these lines does not
                        // trigger the broken-connection reconnect path.
                        coninfo.StatusChanged -= Connection_StatusChanged;
                        coninfo.Broadcast -= Connection_Broadcast;
                        coninfo.ConnectionObject.Close();
                        // The event carries the line's whole Service mask and runs synchronously
                        // inside the table lock.
                        OnStatusChanged(coninfo, coninfo.Service, ConnectionCenterEventType.RemoveConnection);
                    }
                }
                // Keys are kept and only set to null, so the table keeps its 32 single-bit slots
                // for later lookups and AddToConnDic.
                foreach (var x in ConnectionInfoDic.Keys.ToList())
                {
                    ConnectionInfoDic[x] = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// 服务物理连线中心和登录线连线中心
        /// </summary>
        private ConnectionCenter()
        {
            // CubicLogin copies these into every login request, so they stay null until
            // SetUserInfo fills them, and Reset clears them again.
            LoginId = null;
            LoginPwd = null;
            SessionKey = null;
            CertificateText = null;
            // Used by TryReconnectedOldIP whenever it is given a negative retry count.
            MaxReconnectTime = 3;
            IsIntranet = false;

            // Pre-creates one null slot per bit: i takes 1, 2, 4 and so on up to 1 << 31
            // (0x80000000) over 32 rounds, so every single-bit Service is a key and lookups only
            // test whether the requested mask contains it.
            UInt32 i = 1;
            for (Int32 j = 0; j < 32; j++)
            {
                ConnectionInfoDic[(NorraBex.Service)i] = null;
                i = i << 1;
            }

            // These are static events on the connection base, so system messages and exceptions
            // from any connection instance reach this singleton, even from lines not in the table.
            ConnectionBase.SysMessage += Connection_SysMessage;
            ConnectionBase.ConnectionException += OnUnhandledException;
        }

        /// <summary>
        /// 创建登录连线
        /// </summary>
        /// <param name="ip">登录的IP地址</param>
        /// <returns>登录连线信息</returns>
        private ConnectionInfo InitLoginConnect(IPEndPoint ip)
        {
            // The login line is a long connection marked as needing no login, so ReConnect
            // restores it without sending CubicLogin.
            var ci = new ConnectionInfo(new MPSConnection(ip) { ProxyServerIP = ProxyServerIP, ProxyServerPort = ProxyServerPort, ProxyUser = ProxyUser, ProxyPassword = ProxyPassword })
            {
                ConnectionName = "登录连线",
                ConnectionType = ConnectionType.Longconnection,
                IsNeedLogin = false,
                ServerName = "登录服务器"
            };
            // Registered before Connect, so a failed connect still leaves this non-ready line in
            // the Login slot; CreateLogonSocket removes it before it tries again.
            AddToConnDic(NorraBex.Service.ConstService.Login, ci);
            return ci;
        }

        /// <summary>
        /// 连接登录线
        /// </summary>
        /// <param name="server"></param>
        /// <returns></returns>
        public bool ConnectionLogin(IPEndPoint server = null, Timeout timeout = Timeout.Short)
        {
            if (IsServerCutline)
                throw new ServerCutlineException();

            var ci = InitLoginConnect(server);

            // The Timeout enum is cast straight to the int that Connect takes.
            var connected = ci.ConnectionObject.Connect((int)timeout);

            if (connected)
            {
                // ConnectionReady is raised only on success; a failed line stays registered and
                // the caller just gets false.
                OnStatusChanged(ci, NorraBex.Service.ConstService.Login, ConnectionCenterEventType.ConnectionReady);
            }
            return connected;
        }

        /// <summary>
        /// 连接登录线
        /// </summary>
        /// <param name="server"></param>
        /// <returns></returns>
        public void ConnectionLoginAsync(IPEndPoint server, Action<bool> connectedcallback, Timeout timeout = Timeout.Short)
        {
            if (IsServerCutline)
                throw new ServerCutlineException();

            // The line is created and registered on the caller's thread, so the Login slot changes
            // at once; only Connect runs on the pool.
            var ci = InitLoginConnect(server);

            TaskPool.QueueUserWorkItem(x =>
                                           {
                                               try
                                               {
                                                   var connected = ci.ConnectionObject.Connect((int)timeout);

                                                   if (connected)
                                                   {
                                                       OnStatusChanged(ci,
                                                                       NorraBex.Service.ConstService.Login,
                                                                       ConnectionCenterEventType.ConnectionReady);
                                                   }
                                                   // The callback runs on the pool thread directly, not
                                                   // through UIInvoke. If Connect throws, the callback
                                                   // is not called and the exception is raised as
                                                   // UnhandledException.
                                                   if (connectedcallback != null)
                                                       connectedcallback(connected);
                                               }
                                               catch (Exception ex)
                                               {
                                                   OnUnhandledException(this, new UnhandledExceptionEventArgs(ex, false));
                                               }
                                           });
        }

        /// <summary>
        /// 构造Service连线
        /// </summary>
        /// <param name="server">服务端Socket信息</param>
        /// <param name="service">连线的服务名称（通过与运算确认的服务名）</param>
        /// <param name="conntype">连线类型：短连线 or 长连线</param>
        /// <param name="isneedlogin">是否需要登录 True or False</param>
        /// <param name="connectionname">连线名称</param>
        /// <param name="servername">服务名</param>
        /// <returns></returns>
        /// <remarks>
        /// 这个方法是测速时调的，只需创建，测速，登录验证，然后关闭。
        /// </remarks>
        public Boolean BuildConnection(IPEndPoint server, NorraBex.Service service, ConnectionType conntype,
                                Boolean isneedlogin, String connectionname, String servername,
                                Timeout timeout = Timeout.Short)
        {
            if (IsServerCutline)
                throw new ServerCutlineException();
            if (conntype == ConnectionType.Longconnection)
            {
                var conn = new MPSConnection(server) { ProxyServerIP = ProxyServerIP, ProxyServerPort = ProxyServerPort, ProxyUser = ProxyUser, ProxyPassword = ProxyPassword };
                Boolean bflag;//登录标识
                // Connects first and then, when isneedlogin is true, logs in on the raw
                // connection; only a line that passed both is wrapped and registered.
                if (conn.Connect((int)timeout))
                {
                    bflag = true;

                    if (isneedlogin)
                    {
                        // The login asks for the given service mask, the same mask the line is
                        // registered under below.
                        bflag = CubicLogin(conn, service);
                    }
                    if (bflag)
                    {
                        var conninfo = new ConnectionInfo(conn)
                                           {
                                               ConnectionName = connectionname,
                                               ConnectionType = conntype,
                                               IsLogin = true,
                                               IsNeedLogin = isneedlogin,
                                               ServerName = servername
                                           };
                        // AddToConnDic decides per bit whether this line wins; its
                        // ConnectMilliseconds is not set here.
                        AddToConnDic(service, conninfo);

                        return true;
                    }
                    // Reached only when the login failed; a failed Connect returns false without
                    // Close.
                    conn.Close();
                }
            }
            else if (conntype == ConnectionType.Shortconnection)
            {
                return false; //不支持
            }
            return false;
        }

        /// <summary>
        /// 构造Service连线
        /// </summary>
        /// <param name="server">服务端Socket信息</param>
        /// <param name="service">连线的服务名称（通过与运算确认的服务名）</param>
        /// <param name="conntype">连线类型：短连线 or 长连线</param>
        /// <param name="isneedlogin">是否需要登录 True or False</param>
        /// <param name="connectionname">连线名称</param>
        /// <param name="servername">服务名</param>
        public void BuildConnectionAsync(IPEndPoint server, NorraBex.Service service, ConnectionType conntype,
                                         Boolean isneedlogin, String connectionname, String servername,
                                         Action<bool> connectcallback, Timeout timeout = Timeout.Short)
        {
            if (IsServerCutline)
                throw new ServerCutlineException();
        }

        /// <summary>
        /// 创建或恢复所有服务连线
        /// </summary>
        /// <param name="allsercice">创建所有服务的或运算</param>
        /// <param name="shortconn">创建短连线的服务或运算</param>
        /// <remarks>
        /// 1.此方法应在登录线连线成功后进行。
        /// 2.一个服务可能有多个连线，优先使用连线比较快的，比较慢的就不用管理。
        ///   当连线断线后，如果也没有其它连线连入，则进行重连
        /// </remarks>
        public void AllServiceConnection(NorraBex.Service allsercice, NorraBex.Service shortconn, Timeout timeout = Timeout.Long)
        {
            if (IsServerCutline)
                throw new ServerCutlineException();
            //第一步：查询GLB（获取所有服务连接信息）

            var ans = GetGlbAns();
            // Recorded from the GLB answer and also copied onto each line created below.
            ServiceCenterName = ans.ServiceCenterName;
            // beservice starts as every requested bit, and each GLB entry clears the requested
            // bits it offers. Example: request 0b0111, entries offering 0b0011 and 0b1100 leave
            // 0b0100 after the first and 0 after the second, so the check passes.
            NorraBex.Service beservice = allsercice; //待分配的服务      
            //验证GLB返回数据集是否包含所有选择的服务
            if (ans.GlbDetailsGroup != null)
                foreach (var gd in ans.GlbDetailsGroup)
                {
                    if (beservice == NorraBex.Service.ConstService.None) break;
                    // ANDing with the remaining bits, not the full request, makes the XOR below
                    // clear only bits still set, so a bit offered twice is not flipped back on.
                    NorraBex.Service tempservice = ((UInt32)gd.Service.Value & beservice);
                    if (((allsercice ^ tempservice) != allsercice))
                        beservice ^= tempservice;
                }

            // Throws before any existing line is touched, so a GLB answer that lacks a requested
            // service leaves the current lines in place.
            if (beservice != NorraBex.Service.ConstService.None)
                throw new GLBException("GLB查询结果集缺少必要的服务连线信息");

            // From here on every old line is closed and every slot is null, even if the connection
            // work below throws.
            ResetConnDic();//重置连线（登录或挤兑时用）
            
            #region 总服务中心连线
            #region 同步
            NorraBex.Service beservice1,mservice; //待分配的服务
            MPSConnection conn;
            DateTime begin, end; //计算连线的速度
            ConnectionInfo connInfo;
            TimeSpan interval;

            Boolean allServicesConnected = false;
            {
                var connInfos = new List<ConnectionInfo>();

                beservice1 = allsercice;
                foreach (var gd in ans.GlbDetailsGroup)
                {
                    // tempservice uses the full request, so every entry offering any requested bit
                    // is dialed and timed, even when that bit already has a line. mservice uses
                    // the bits still lacking a line.
                    var tempservice = ((UInt32)gd.Service.Value & allsercice);
                    mservice = ((UInt32)gd.Service.Value & beservice1);
                    if (((allsercice ^ tempservice) != allsercice))
                    {
                        // GLB servers are dialed by parsed IP and port, with a fixed 5000 connect
                        // timeout; IPAddress.Parse throws on a malformed address.
                        conn = new MPSConnection(new IPEndPoint(IPAddress.Parse(gd.ServerIP), (Int32)gd.ServerPort)) { ProxyServerIP = ProxyServerIP, ProxyServerPort = ProxyServerPort, ProxyUser = ProxyUser, ProxyPassword = ProxyPassword };
                        // The timing spans connect plus login, so ConnectMilliseconds measures
                        // both.
                        begin = DateTime.Now;
                        if (conn.Connect(5000))
                        {

                            // The login asks for the requested bits this server offers, not the
                            // server's whole mask.
                            if (CubicLogin(conn, tempservice))
                            {
                                end = DateTime.Now;
                                connInfo = new ConnectionInfo(conn)
                                {
                                    ConnectionName = gd.ConnectionName,
                                    IsLogin = true,
                                    IsNeedLogin = true,
                                    ServerName = gd.ServerName,
                                    ServiceCenterName = ans.ServiceCenterName//此为源始的服务中心名
                                };
                                interval = end - begin;
                                connInfo.ConnectMilliseconds = (int)interval.TotalMilliseconds;
                                connInfo.MaskService = tempservice;
                                Log.LogInfoMsg(String.Format("连线：{0}-{1}的速度{2}", gd.ServerIP, gd.ServerPort, interval.TotalMilliseconds.ToString("n0")));
                                beservice ^= tempservice;
                                // beservice1 clears each bit once it has a logged-in line.
                                // allServicesConnected becomes true only when every requested bit
                                // has at least one such line.
                                beservice1 ^= mservice;
                                // Example: request 0b011; the first entry offers 0b001, leaving
                                // beservice1 at 0b010; the second offers 0b011, so mservice is
                                // 0b010, beservice1 becomes 0 and the flag is set.
                                if (beservice1 == NorraBex.Service.ConstService.None) allServicesConnected = true;
                                connInfos.Add(connInfo);
                            }
                            else
                            {
                                // A line whose login failed is closed at once and is never a
                                // candidate.
                                conn.Close();//验证失败则直关掉连线
                            }
                        }
                    }
                }
                // A bit whose every offering server failed login makes the whole rebuild throw
                // after the old lines were already closed.
                if (!allServicesConnected)
                    throw new GLBException("GLB查询结果集缺少必要的服务连线信息");

                //选择同一服务延时最小的连线
                foreach (var conns in connInfos.GroupBy(x => x.MaskService))
                {
                    ConnectionInfo faster = null;
                    var minms = Int32.MaxValue;
                    //找到延时最小的连线
                    foreach (var candidate in conns)
                    {
                        // Strictly smaller wins, so on a tie the earlier line is kept and the
                        // later one closed. Example: times 30, 20, 20: the 30 ms line is closed
                        // when the first 20 arrives, and the second 20 is closed as no faster.
                        if (minms > candidate.ConnectMilliseconds)
                        {
                            if (faster != null && faster.ConnectionObject != null)
                            {
                                faster.ConnectionObject.Close();
                                faster = null;
                            }
                            faster = candidate;
                            minms = candidate.ConnectMilliseconds;
                        }
                        else
                        {
                            if (candidate.ConnectionObject != null)
                                candidate.ConnectionObject.Close();
                        }

                    }
                    // ConnectedRepaired receives the line only after AddToConnDic has given it its
                    // bits and attached its handlers.
                    AddToConnDic(faster.MaskService, faster);
                    ConnectedRepaired(faster);
                }



            }
            #endregion "同步"
            #endregion "总服务中心连线"
        }

        /// <summary>
        /// 查询GLB信息
        /// </summary>
        /// <returns></returns>
        private QRYGLBANS GetGlbAns()
        {
            // UInt32.MaxValue as the service contains every bit, so Request uses the first ready
            // line in any slot, or else the last non-ready one, with the usual reconnect attempt.
            ResponseItem ri = Request(UInt32.MaxValue, //总服务中心处理
                                                                   new QRYGLBREQ
                                                                   {
                                                                       Flag = IsIntranet ? 0 : 1
                                                                   }, Timeout.Short);
            // A missing part, another answer code or a failed-response flag ends in a plain
            // Exception, which AllServiceConnection does not catch.
            if (ri == null || ri.Package == null || ri.Package.Message == null
                || ri.Package.Message.Code != (0x00002EE4) || ConnectionHelper.ResponseFailed(ri.Package.Message)) throw new Exception("取GLB信息失败");
            return ri.Package.Message as QRYGLBANS;
        }

        /// <summary>
        /// 创建或恢复所有服务连线
        /// </summary>
        /// <param name="allsercice">创建所有服务的或运算</param>
        /// <param name="connectedcallback">此链接建立完成后的回调函数</param>
        public void AllServiceConnectionAsync(NorraBex.Service allsercice, NorraBex.Service shortconn, Action<Boolean> connectedcallback, Timeout timeout = Timeout.Short)
        {
            if (IsServerCutline)
                throw new ServerCutlineException();

            // Passes 0 for the short-connection mask. The callback gets true only when
            // AllServiceConnection returned without throwing; on failure it gets false before the
            // exception is raised as UnhandledException.
            TaskPool.QueueUserWorkItem(x =>
                                           {
                                               try
                                               {
                                                   AllServiceConnection(allsercice, 0, timeout);

                                                   if (connectedcallback != null)
                                                       connectedcallback(true);
                                               }
                                               catch (Exception ex)
                                               {
                                                   if (connectedcallback != null)
                                                       connectedcallback(false);

                                                   OnUnhandledException(this, new UnhandledExceptionEventArgs(ex, false));
                                               }
                                           });
        }
        /// <summary>
        /// 删除登录连线
        /// </summary>
        public void RemoveLoginConnection()
        {
            RemoveConnection(NorraBex.Service.ConstService.Login);
        }
        /// <summary>
        /// 移除	
        /// </summary>
        /// <param name="service"></param>
        public void RemoveConnection(NorraBex.Service service)
        {
            // Releases each requested bit without a replacement line: the bit is taken from its
            // line, subscriptions that no longer fit are moved to other ready lines, the line is
            // closed when it holds no bits, and the slot is emptied.
            ConnectionInfo connInfo;
            Dictionary<SubMapKey, SubCallBackItem> SubInfo;
            NorraBex.Service subinfokey;
            SubscribeREQ subscribe;
            UInt32 rid;
            ConnectionInfo tempConnInfo;
            uint id;
            lock (((ICollection)ConnectionInfoDic).SyncRoot)
            {
                foreach (var serv in ConnectionInfoDic.Keys.ToList()) //模块化传多个Service，所以可能包含多个连线的服务，不同的位表示不同的服务，serv带表单个服务
                {
                    if (!service.IsContainValue(serv)) continue;
                    connInfo = ConnectionInfoDic[serv];
                    if (connInfo != null)
                    {
                        SubInfo = new Dictionary<SubMapKey, SubCallBackItem>();
                        // The mask before removal is kept, because subscription keys store the
                        // exact mask of the line they were sent on.
                        subinfokey = connInfo.Service;
                        connInfo.Service = connInfo.Service ^ serv;
                        lock (SubscribeTable)
                        {
                            foreach (var key in SubscribeTable.Keys)
                            {
                                if (key.SubConnService == subinfokey)
                                {
                                    // Example: the line drops bit 0b0100 from 0b0110 and keeps
                                    // 0b0010. A key wanting 0b0100 is collected for moving; a key
                                    // wanting 0b0110 is re-pointed to 0b0010.
                                    if ((key.Service & connInfo.Service.Value) == 0)
                                        SubInfo.Add(key, SubscribeTable[key]);
                                    else
                                        key.SubConnService = connInfo.Service;
                                }
                            }
                        }

                        #region 重订阅相关信息
                        if (SubInfo.Count > 0)
                        {
                            subscribe = new SubscribeREQ();
                            subscribe.Flag = 0;
                            subscribe.SubscribeItemGroup = new SubscribeREQ.SubscribeItem();
                            foreach (var item in SubInfo.Keys)
                            {
                                subscribe.SubscribeItemGroup.Items.Add(new SubscribeREQ.SubscribeItem.SubscribeItemItem()
                                {
                                    SubscribeType = item.SType,
                                    SubscribeSymbol = item.Symbol
                                });
                            }
                            rid = 0;
                            // One Flag 0 request on the line that is giving up the bit
                            // unsubscribes every collected key at once.
                            connInfo.ConnectionObject.SubscribeAsync(subscribe.Code, ref rid, subscribe.RequestID, CreatePackage(subscribe).GetBytes());
                            // The bit's slot is emptied before the lookup, so the lookup does not
                            // find the line that is giving the bit up.
                            ConnectionInfoDic[serv] = null;
                            foreach (var item in SubInfo.Keys)
                            {
                                tempConnInfo = GetConnectionInfo(item.Service);
                                if (tempConnInfo != null && tempConnInfo.IsReady)
                                {
                                    // There is no new line to adjust for here, so the found line's
                                    // current mask is stored directly.
                                    item.SubConnService = tempConnInfo.Service;
                                   subscribe = new SubscribeREQ
                                   {
                                       Flag = 1,
                                       SubscribeItemGroup = new SubscribeREQ.SubscribeItem()
                                   };
                                    var items = subscribe.SubscribeItemGroup.Items; 
                                    items.Add(new SubscribeREQ.SubscribeItem.SubscribeItemItem() 
                                    { 
                                        SubscribeType = item.SType, 
                                        SubscribeSymbol = item.Symbol 
                                    });
                                    id = 0;
                                    tempConnInfo.ConnectionObject.SubscribeAsync(subscribe.Code, ref id, subscribe.RequestID, CreatePackage(subscribe).GetBytes());
                                }
                                else
                                {
                                    // With no ready line the key stays in the table with
                                    // SubConnService 0 and no line's RepairSubscribe will resend
                                    // it.
                                    item.SubConnService = 0;
                                }
                            }
                        }
                        #endregion


                        // Handlers are detached before Close, so closing the emptied line starts
                        // no reconnect.
                        if (connInfo.Service == NorraBex.Service.ConstService.None)
                        {
                            connInfo.StatusChanged -= Connection_StatusChanged;
                            connInfo.Broadcast -= Connection_Broadcast;
                            connInfo.ConnectionObject.Close();
                        }
                        // Raised even when the line keeps other bits, with the remaining requested
                        // mask rather than the single bit, and synchronously inside the table
                        // lock.
                        OnStatusChanged(connInfo, service, ConnectionCenterEventType.RemoveConnection);
                    }
                    // The slot is nulled whether or not it held a line, so the bit ends up empty
                    // either way.
                    ConnectionInfoDic[serv] = null;
                    // Removing the handled bit lets the loop stop once every requested bit is
                    // cleared.
                    service = service ^ serv;
                    if (service == NorraBex.Service.ConstService.None) break;
                }
            }
        }

        /// <summary>
        /// 重置所有连线中心
        /// </summary>
        public void Reset()
        {
            // Subscriptions are dropped before the lines close; nothing is unsubscribed on the
            // server, since the lines go away.
            lock (SubscribeTable)
            {
                SubscribeTable.Clear();
            }

            ResetConnDic();
            //所有验证信息与连线脱离。

            LoginId = null;
            LoginPwd = null;
            // AuthCode, the certificate, the cached client info and the list of signed message
            // codes are kept across Reset.
            SessionKey = null;
            CertificateText = null;
        }

        /// <summary>
        /// 重新进行连线
        /// </summary>
        /// <param name="conn">服务的连接信息,也一种服务</param>
        public Boolean ReConnect(ConnectionInfo conn)
        {
            // ProcessTime scopes time each phase; all steps run inside one LockHelper scope over
            // the connection object.
            using (new ProcessTime("原地址重连时间"))
            {
                if (conn == null) throw new ArgumentNullException("ConnectionInfo");
                using (new LockHelper(conn.ConnectionObject))
                {
                    // TempClose followed by Connect reuses the same connection object and address,
                    // so the ConnectionInfo, its handlers and its table slots stay valid.
                    conn.ConnectionObject.TempClose();

                    // A fixed 10000 is passed as the connect timeout; on failure the object is
                    // fully closed and false returned.
                    if (!conn.ConnectionObject.Connect(10000))
                    {
                        conn.ConnectionObject.Close();
                        return false;
                    }
                    using (new ProcessTime("原地址重连登录验证"))
                    {
                        // Logs in for the line's whole Service mask. Lines with IsNeedLogin false,
                        // such as the login line, skip this step.
                        if (conn.IsNeedLogin)
                        {
                            ResponseItem ri;
                            if (!CubicLogin(conn.ConnectionObject, conn.Service, out ri))
                            {
                                conn.ConnectionObject.Close();
                                return false;
                            }
                        }
                    }
                    using (new ProcessTime("原地址重连补订阅时间"))
                    {
                        // Runs after connect and login, once the line can carry requests again.
                        ConnectedRepaired(conn);
                    }
                }
            }
            // The result is the line's own IsReady, so a line that connected and logged in but is
            // not ready afterwards reports false.
            return conn.IsReady;
        }

        /// <summary>
        /// 设置身份验证信息（含密码，应少用，只有当登录修改密码时用）
        /// 用这个必须调用Login，会话信息改变，需要使用登录验证
        /// </summary>
        /// <param name="loginid">邮件标识</param>
        /// <param name="loginpwd">密码</param>
        /// <param name="sessionKey">相当于session_id</param>
        public void SetUserInfo(String loginid, string authCode, String loginpwd, String sessionKey, String certificateText)
        {
            // Also replaces the cached session key and certificate text, which every later
            // CubicLogin sends.
            LoginId = loginid;
            AuthCode = authCode;
            LoginPwd = loginpwd;
            SessionKey = sessionKey;
            CertificateText = certificateText;
        }
        /// <summary>
        /// 设置密码
        /// </summary>
        /// <param name="loginpwd"></param>
        public void SetPassword(String loginpwd)
        {
            LoginPwd = loginpwd;
        }
        /// <summary>
        /// 校验登录信息
        /// </summary>
        /// <param name="loginId"></param>
        /// <param name="loginPwd"></param>
        /// <returns></returns>
        public bool VerifyLoginUser(string loginId, string loginPwd)
        {
            // The id is compared ignoring case and the password exactly.
            return 0 == String.Compare(loginId, LoginId, true) && loginPwd == LoginPwd;
        }


        /// <summary>
        /// 设置前置证书
        /// </summary>
        /// <param name="certificate"></param>
        public void SetUserCertificate(X509Certificate2 certificate)
        {
            Certificate = certificate;
        }

        /// <summary>
        /// 记录需要私钥签名的消息号集合
        /// </summary>
        /// <param name="messages"></param>
        public void SetEncryptionMessages(IEnumerable<UInt32> messages)
        {
            // Replaces the list rather than merging; null empties it so CreatePackage signs
            // nothing. A listed code needs SetUserCertificate first, because CreatePackage reads
            // the certificate's private key.
            if (messages != null)
                EncryptionMessages = new List<uint>(messages);
            else
                EncryptionMessages = new List<uint>();
        }

        /// <summary>
        /// 设置登录包
        /// </summary>
        /// <param name="mess">需要设置登录包的消息</param>
        public void SetClientConnInfo(IMessage mess)
        {
            // A null message is ignored. Client info is built once and cached in ClientConnInfo;
            // later calls only hand the cached value to the message.
            if (mess == null) return;
            if (ClientConnInfo == null)
            {
                // IP and MAC are read from a ready login line; without one the method returns and
                // the message goes out without client info.
                ConnectionInfo ci = GetConnectionInfo(NorraBex.Service.ConstService.Login);
                if (ci == null || !ci.IsReady) return;
                //取机器信息，保存，以后不用再取
                var cinfo = new ClientConnInfo();
                try
                {
                    var tuple = ci.ConnectionObject.GetIPAndMac();
                    if (tuple != null)
                    {
                        cinfo.ClientIP = tuple.Item1;
                        cinfo.ClientMAC = tuple.Item2;
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
                try
                {
                    var sbVolName = new StringBuilder(256);				  //盘卷名称的Buffer 
                    var sbFileSysName = new StringBuilder(256);			  //文件系统名称的Buffer 
                    UInt32 serialNum, maxLen, flags;
                    // Path.GetFullPath("\\") yields the root of the current drive, whose volume is
                    // queried.
                    String disk = Path.GetFullPath("\\");
                    bool nret = API.GetVolumeInformation(disk, sbVolName, 12, out serialNum, out maxLen, out flags,
                                                sbFileSysName, 10);
                    if (nret)
                    {
                        // x8 formats the serial as eight lowercase hex digits, e.g. 305419896
                        // becomes 12345678; on a failed call the field is left unset.
                        cinfo.VolumeSerialNumber = serialNum.ToString("x8");
                    }
                    cinfo.ComputerName = Dns.GetHostName();
                    // The stopwatch times only the drive ID lookup, which is logged in the finally
                    // block.
                    var sw = new System.Diagnostics.Stopwatch();
                    sw.Start();
                    try
                    {
                        var diskIdClient = new DiskID();
                        cinfo.ClientHD = diskIdClient.GetDefaultHardDriveID().Trim();
                    }
                    catch (Exception se)
                    {
                        // A drive ID failure is logged and not thrown, so the other collected
                        // values still count.
                        Log.LogErrMsg(se, "取不到硬盘号");
                    }
                    finally
                    {
                        if (String.IsNullOrWhiteSpace(cinfo.ClientHD))
                        {
                            // Falls back to the MAC from the login line, which is itself unset
                            // when GetIPAndMac returned null.
                            cinfo.ClientHD = cinfo.ClientMAC;
                        }
                        sw.Stop();
                        ConnectionCenter.Log.LogDebugMsg("取硬盘号耗时：{0}ms", sw.ElapsedMilliseconds);
                    }
                }
                catch (Exception ex)
                {
                    Log.LogErrMsg(ex, "获取本机数据失败");
                    // Any other failure in this block becomes an ApplicationException;
                    // ClientConnInfo stays null, so the next call tries again.
                    throw new ApplicationException("获取本机数据失败，请确保开启了WMI服务。");
                }

                if (!string.IsNullOrWhiteSpace(Version))
                {
                    // Only a non-blank Version is sent, prefixed with "HTS".
                    cinfo.Version = string.Format("HTS{0}", Version);
                }
                ClientConnInfo = cinfo;
            }

            // The cached info is set on the message as a field, in place.
            mess.SetField(ClientConnInfo);
        }

        /// <summary>
        /// CUBIC同步登录
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        private bool CubicLogin(ConnectionBase conn, NorraBex.Service service)
        {
            ResponseItem ri;

            // Convenience form for callers that only need the success flag.
            return CubicLogin(conn, service, out ri);
        }

        /// <summary>
        /// CUBIC登录
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        private bool CubicLogin(ConnectionBase conn, NorraBex.Service service, out ResponseItem ri)
        {
            // LoginMode 'S' is used for service lines; SetLogonConnection sends 'L' on the login
            // line.
            var req = new CubicLoginREQ();
            req.LoginID = LoginId;
            req.AuthCode = AuthCode;
            req.LoginPwd = LoginPwd;
            req.LoginMode = 'S';
            req.Service = (Int32)service.Value;
            req.SessionIDKey = SessionKey;
            req.CertificateText = CertificateText;
            if (Certificate != null)
            {
                // Only the public part of the certificate is exported (X509ContentType.Cert).
                req.Certificate = Certificate.Export(X509ContentType.Cert);
            }
            // On the very first login this needs a ready login line to build the client info;
            // otherwise the request goes without it.
            SetClientConnInfo(req);
            UInt32 responserid = 0;
            // Sent on the raw connection, not through Request, so there is no reconnect, no resend
            // and no GetOtherRequestInfoCallback. The package is not signed either; 5000 is the
            // timeout and false the resend flag.
            ri = conn.Request(req.Code, ref responserid, req.RequestID, new Package(req).GetBytes(), 5000, false);
            // Success needs an answer of the CubicLoginANS code that ResponseFailed does not flag;
            // the other cases are only logged at debug level.
            bool loggedIn = (ri != null && ri.Package != null &&
                      ri.Package.Message != null && ri.Package.Message.Code == CubicLoginANS.MSGCODE && !ConnectionHelper.ResponseFailed(ri.Package.Message));
            if (!loggedIn)
            {
                if (ri == null || ri.Package == null || ri.Package.Message == null)
                {
                    ConnectionCenter.Log.LogDebugMsg("没收到应答包");
                }
                else if (ri.Package.Message.ErrorMessage == null)
                {
                    ConnectionCenter.Log.LogDebugMsg("应答包没有ErrorMessage");
                }
                else
                {
                    ConnectionCenter.Log.LogDebugMsg("ErrCode:{0},ErrorMessage:{1}", ri.Package.Message.ErrorMessage.ErrCode, ri.Package.Message.ErrorMessage.ErrMsg);
                }
            }
            return loggedIn;

        }

        /// <summary>
        /// Every request and subscription in the center is packed here, except the login request,
        /// which CubicLogin packs itself. A code listed through SetEncryptionMessages gets a
        /// signature from the certificate's private key.
        /// </summary>
        private Package CreatePackage(IBusinessMessage message)
        {
            if (message == null) throw new ArgumentNullException("message");
            Package ret = new Package(message);
            if (EncryptionMessages.Contains(message.Code))
            {
                ret.CreateSignature(Certificate.PrivateKey as System.Security.Cryptography.RSACryptoServiceProvider);
            }
            return ret;
        }

        /// <summary>
        /// Shared body of every subscribe and unsubscribe overload. It updates the subscription
        /// table under its lock, builds one SubscribeREQ (Flag 1 to subscribe, 0 to unsubscribe)
        /// from the items that pass, then sends it async with at most one resend, or sync with at
        /// most two sends.
        /// </summary>
        private ResponseItem Subscribe(NorraBex.Service service, Boolean issubscribe, Boolean isasync,
                                   List<SubscribeItemEx> items, Action<ResponseItem> rcallback = null,
                                   Timeout timeout = Timeout.None)
        {
            if (IsServerCutline)
                throw new ServerCutlineException();
            // Throws NoServiceConnectException when no slot of the mask holds a line; otherwise
            // returns a ready line if any.
            ConnectionInfo conn = GetConnectionInfo(service, true);
            if (!conn.IsReady)//连接中断(乐观策略)
            {
                // One reconnect attempt at the same address; if the line is still not ready,
                // NotConnectException is thrown at the end.
                TryReconnectedOldIP(conn, 1);
            }

            SubCallBackItem SubInfo;
            if (conn.IsReady)
            {
                var req = new SubscribeREQ();
                req.Flag = issubscribe ? 1 : 0;
                req.SubscribeItemGroup = new SubscribeREQ.SubscribeItem();
                lock (SubscribeTable)
                {
                    foreach (var item in items)
                    {
                        if (item != null)
                        {
                            // A blank symbol or a null callback throws inside the table lock,
                            // after earlier items in the list were already added to the table.
                            if (String.IsNullOrWhiteSpace(item.Symbol))
                                throw new ArgumentException("必须要有内容", "Symbol");
                            if (item.CallBack == null)
                                throw new ArgumentException("必须要有内容", "Callback");
                            // Key equality is by symbol only, ignoring case, so the same symbol
                            // under two types or services maps to one table entry and shares its
                            // callbacks.
                            var subMapKey = new SubMapKey(item.Symbol, item.SType, service);
                            // When the symbol is already in the table, the stored key keeps its
                            // old SubConnService and this new key is discarded.
                            subMapKey.SubConnService = conn.Service;
                            if (issubscribe)
                            {
                                if (!SubscribeTable.TryGetValue(subMapKey, out SubInfo))
                                {
                                    SubInfo = new SubCallBackItem();
                                    SubscribeTable.Add(subMapKey, SubInfo);
                                }
                                lock (SubInfo.CallbackItems)
                                {
                                    // The callbacks are a HashSet, so subscribing the same
                                    // delegate twice stores it once and one unsubscribe removes
                                    // it.
                                    SubInfo.CallbackItems.Add(item.CallBack);
                                }
                                req.SubscribeItemGroup.Items.Add(new SubscribeREQ.SubscribeItem.SubscribeItemItem()
                                {
                                    SubscribeType = item.SType,
                                    SubscribeSymbol = item.Symbol
                                });
                            }
                            else
                            {
                                // An unknown symbol is skipped entirely. A known one loses this
                                // callback and is sent to the server for unsubscription, even when
                                // other callbacks still hold it.
                                if (SubscribeTable.TryGetValue(subMapKey, out SubInfo))
                                {
                                    lock (SubInfo.CallbackItems)
                                    {
                                        SubInfo.CallbackItems.Remove(item.CallBack);
                                    }
                                    if (SubInfo.CallbackItems.Count == 0)
                                    {
                                        // Monitor locks are re-entrant, so this inner lock on the
                                        // table the thread already holds does not block.
                                        lock (SubscribeTable)
                                        {
                                            SubscribeTable.Remove(subMapKey);
                                        }
                                    }
                                    req.SubscribeItemGroup.Items.Add(new SubscribeREQ.SubscribeItem.SubscribeItemItem()
                                    {
                                        SubscribeType = item.SType,
                                        SubscribeSymbol = item.Symbol
                                    });
                                }
                            }
                        }
                    }
                }
                // Nothing is sent when every item was null or, for unsubscribe, unknown; the
                // method then returns null.
                if (req.SubscribeItemGroup.Items.Count > 0)
                {
                    if (isasync)
                    {
                        // retryTimes is shared by the closure across calls. Example: the first
                        // answer has ErrorCode "-1", so the counter drops to 0 and the request is
                        // resent; a second "-1" drops it to -1 and that answer goes to rcallback.
                        var retryTimes = 1;
                        ConnectionCenter.Log.LogDebugMsg(Log4cbType.Transcation, "客户端发送异步{0}订阅消息：{1}", issubscribe ? "" : "解", req);
                        var pkg = CreatePackage(req).GetBytes();
                        UInt32 rid = 0;
                        // internalCallback is declared first and assigned afterwards so the lambda
                        // can pass itself as the callback of its own resend.
                        Action<ResponseItem> internalCallback = null;
                        Action<ResponseItem> internalCallback1 = ri =>
                        {
                            // Resends only when the caller gave rcallback; without one, the answer
                            // is logged and then dropped, because UIInvoke ignores null.
                            if (rcallback != null && ri != null && ri.ErrorCode == "-1" && !ri.DisableRetry)
                            {
                                retryTimes = retryTimes - 1;
                                if (retryTimes >= 0)
                                {
                                    if (!conn.IsReady || !conn.ConnectionObject.CheckConnection())
                                    {
                                        TryReconnectedOldIP(conn, 1);
                                    }
                                    if (conn.IsReady)
                                    {
                                        // The resend reuses the packed bytes and rid and
                                        // reconnects first when the line is down or fails
                                        // CheckConnection.
                                        conn.ConnectionObject.SubscribeAsync(req.Code, ref rid, req.RequestID,
                                                                             pkg, internalCallback);
                                        return;
                                    }
                                }
                            }
                            if (ri != null && ri.Package != null)
                            {
                                ConnectionCenter.Log.LogDebugMsg(Log4cbType.Transcation, "客户端异步收到订阅应答消息：{0}",
                                                                 ri.Package.ToLogString(true));
                            }
                            // rcallback runs on a TaskPool worker, and its exceptions go to
                            // UnhandledException.
                            UIInvoke(rcallback, ri);
                        };
                        internalCallback = internalCallback1;
                        conn.ConnectionObject.SubscribeAsync(req.Code, ref rid, req.RequestID, pkg, internalCallback, (int)timeout, false);
                        return null;
                    }
                    else
                    {
                        ConnectionCenter.Log.LogDebugMsg(Log4cbType.Transcation, "客户端发送同步{0}订阅消息：{1}", issubscribe ? "" : "解", req);
                        // Example: the first send returns "-1"; count 1 is not <= 0 and becomes 0,
                        // and a second send goes out with reput true. If that also returns "-1", 0
                        // <= 0 breaks, so there are at most two sends.
                        var count = 1;
                        var reput = false;//是否重新订阅
                        var pkg = CreatePackage(req).GetBytes();
                        UInt32 rid = 0;
                        ResponseItem ri = null;//用于记忆上一次的应答
                        while (true)
                        {
                            ri = conn.ConnectionObject.Subscribe(req.Code, ref rid, req.RequestID,
                                                 pkg, (int)timeout, reput);
                            // Stops on a null answer, on any ErrorCode other than "-1" or when
                            // DisableRetry is set; only "-1" leads to reconnect and resend.
                            if (ri == null || ri.ErrorCode != "-1" || ri.DisableRetry) break;
                            if (!conn.IsReady || !conn.ConnectionObject.CheckConnection())
                            {
                                TryReconnectedOldIP(conn, 1);
                            }
                            // A reconnect that leaves the line not ready returns the last "-1"
                            // answer.
                            if (!conn.IsReady) break;
                            reput = true;
                            if (count-- <= 0) break;
                        }
                        if (ri != null && ri.Package != null)
                        {
                            ConnectionCenter.Log.LogDebugMsg(Log4cbType.Transcation, "客户端同步收到订阅应答消息：{0}",
                                                             ri.Package.ToLogString(true));
                        }
                        return ri;
                    }
                }
                return null;
            }
            else
            {
                // Reached when the line was not ready even after one reconnect attempt.
                throw new NotConnectException();
            }
        }

        /// <summary>
        /// Connection_Broadcast相应委托调用时是异步的，可能出现后面的Broadcast提前到前面的Broadcast，因此根猟需求定次序。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void Connection_Broadcast(object sender, BroadcastEventArgs args)
        {
            // Symbols not starting with "Q" are logged in full; sender is cast to ConnectionInfo
            // for its name.
            if (!args.Item.Symbol.StartsWith("Q"))
            {
                Log.LogDebugMsg(Log4cbType.Transcation, "{0}收到一个交易RTS广播包,内容为{1}",
                                ((ConnectionInfo)sender).ConnectionName, args.Item.Package.ToLogString(true));
            }
            //订阅表采用锁机制。
            //调哪个连线传过的Service,主要是应对订阅一个消息在不同的服务器都是混订阅
            lock (SubscribeTable)
            {
                SubCallBackItem subcbi;
                Dictionary<SubMapKey, SubCallBackItem> dictionary = SubscribeTable;
                // Lookup equality is by symbol only, so SType, Service and SubConnService in this
                // key do not affect which entry is found.
                SubMapKey key = new SubMapKey(args.Item.Symbol, args.Item.SType, args.Service);
                key.SubConnService = args.Service;
                if (dictionary.TryGetValue(key, out subcbi))
                {
                    lock (subcbi.ItemsQueue)
                    {
                        // Every item is queued. Only an arrival that finds no drain running starts
                        // one, later arrivals just append, so one worker at a time runs an entry's
                        // callbacks, in arrival order.
                        subcbi.ItemsQueue.Enqueue(args.Item);
                        if (subcbi.IsOnCallback) return;
                        subcbi.IsOnCallback = true;
                    }

                    Action<object> call = null;
                    if (call == null)
                    {
                        // The drain dequeues one item at a time under the queue lock and runs the
                        // callbacks outside it, so new broadcasts can be queued meanwhile.
                        call = delegate(object x)
                        {
                            while (true)
                            {
                                BroadcastItem item = null;
                                bool isempty = false;
                                lock (subcbi.ItemsQueue)
                                {
                                    if (subcbi.ItemsQueue.Count > 0)
                                    {
                                        item = subcbi.ItemsQueue.Dequeue();
                                    }
                                    else
                                    {
                                        isempty = true;
                                    }
                                }

                                // The empty check is repeated under the lock before IsOnCallback
                                // is cleared; an item queued between the two locks is picked up by
                                // this loop instead of being left behind with the flag still set.
                                if (isempty)
                                {
                                    lock (subcbi.ItemsQueue)
                                    {
                                        if (subcbi.ItemsQueue.Count == 0)
                                        {
                                            subcbi.IsOnCallback = false;
                                            break;
                                        }
                                    }
                                    continue;
                                }

                                if (item == null) continue;

                                List<Action<BroadcastItem>> calls = null;
                                lock (subcbi.CallbackItems)
                                {
                                    // Callbacks are copied, so a subscribe or unsubscribe during
                                    // dispatch does not disturb the loop.
                                    calls = subcbi.CallbackItems.ToList();
                                }
                                if (calls == null) continue;

                                foreach (Action<BroadcastItem> a in calls)
                                {
                                    try
                                    {
                                        a(item);
                                    }
                                    catch (Exception ex)
                                    {
                                        // Each callback's exception is raised as
                                        // UnhandledException and does not stop the other callbacks
                                        // or later items.
                                        OnUnhandledException(this, new UnhandledExceptionEventArgs(ex, false));
                                    }
                                }
                            }
                        };
                    }
                    // Only the queueing happens under the table lock; the drain itself runs on a
                    // TaskPool worker.
                    TaskPool.QueueUserWorkItem(call);
                }
            }
        }

        /// <summary>
        /// 修复订阅内容（行情，IOPV等），用于重连重新订阅时使用。
        /// </summary>
        /// <param name="conn"></param>
        private void RepairSubscribe(ConnectionInfo conn)
        {
            //改成乐观锁机制:发送订阅之前先过滤要发送的订阅列表，再发订阅消息
            lock (SubscribeTable)
            {
                // Builds one Flag 1 request listing every key whose SubConnService equals the
                // line's current mask exactly; keys stored with 0 or another line's mask are left
                // out.
                SubscribeREQ subscribe = new SubscribeREQ();
                subscribe.Flag = 1;
                subscribe.SubscribeItemGroup = new SubscribeREQ.SubscribeItem();
                //维护一个订阅符号对应的连线，在这里按服务器连线对应的服务分配订阅的持行。对于服务器没有连接成功的断线重连时重订阅用这个来区分
                foreach (var it in SubscribeTable)
                {
                    if (it.Key.SubConnService == conn.Service)
                    {
                        subscribe.SubscribeItemGroup.Items.Add(new SubscribeREQ.SubscribeItem.SubscribeItemItem()
                        {
                            SubscribeType = it.Key.SType,
                            SubscribeSymbol = it.Key.Symbol,
                        });
                    }
                }

                if (subscribe.SubscribeItemGroup.Items.Count > 0)
                {
                    // Sent only when at least one key matched, with no callback, so the answer is
                    // not awaited.
                    UInt32 rid = 0;
                    conn.ConnectionObject.SubscribeAsync(subscribe.Code, ref rid, subscribe.RequestID, CreatePackage(subscribe).GetBytes());
                }
            }
        }
        /// <summary>
        /// 是否已经订阅
        /// </summary>
        /// <param name="service"></param>
        /// <param name="symbol"></param>
        /// <param name="sType"></param>
        /// <returns></returns>
        public bool IsSubscribed(NorraBex.Service service, string symbol, string sType)
        {
            // Equality is by symbol only, so sType and service do not change the result.
            return SubscribeTable.ContainsKey(new SubMapKey(symbol, sType, service));
        }
        /// <summary>
        /// 取消订阅（指定类型的标的）<symbol,sType>
        /// </summary>
        /// <param name="service"></param>
        /// <param name="symbol"></param>
        /// <param name="sType"></param>
        public void Unsubscribe(NorraBex.Service service, String symbol, String sType, Action<BroadcastItem> callback)
        {
            // Always async, with no rcallback and Timeout.None, so the server's answer is only
            // logged and no resend happens.
            Subscribe(service,
                        false,
                        true,
                        new List<SubscribeItemEx>() 
						{
							new SubscribeItemEx(symbol,sType,callback)
						});
        }

        /// <summary>
        /// (批量)取消订阅（指定类型的的标的集合）<symbols,sType>
        /// </summary>
        /// <param name="service"></param>
        /// <param name="symbols"></param>
        /// <param name="sType"></param>
        public void Unsubscribe(NorraBex.Service service, List<String> symbols, String sType, Action<BroadcastItem> callback)
        {
            // symbols must not be null; Select throws ArgumentNullException on a null source.
            Subscribe(service,
                        false,
                        true,
                        symbols.Select(x => new SubscribeItemEx(x, sType, callback)).ToList());
        }

        /// <summary>
        /// 取消订阅（指定类型的的标的信息）<item>
        /// </summary>
        /// <param name="service"></param>
        /// <param name="item"></param>
        public void Unsubscribe(NorraBex.Service service, SubscribeItemEx item)
        {
            // A null item is skipped, so nothing is sent and nothing changes.
            Subscribe(service,
                        false,
                        true,
                        new List<SubscribeItemEx>() { item });
        }

        /// <summary>
        /// 取消订阅（指定类型且批量的的标的信息）<items>
        /// </summary>
        /// <param name="service"></param>
        /// <param name="items"></param>
        public void Unsubscribe(NorraBex.Service service, List<SubscribeItemEx> items)
        {
            // Same path as the single-item form; each item needs the same symbol and callback it
            // was subscribed with, since removal matches the callback delegate.
            Subscribe(service,
                        false,
                        true,
                        items);
        }
        /// <summary>
        /// 订阅（指定类型标的）
        /// </summary>
        /// <param name="service"></param>
        /// <param name="symbol"></param>
        /// <param name="sType"></param>
        /// <param name="scallback"></param>
        public void SubscribeAsync(NorraBex.Service service, String symbol, String sType, Action<BroadcastItem> scallback, Action<ResponseItem> rcallback, Timeout timeout = Timeout.None)
        {
            // rcallback also switches the single resend on an ErrorCode "-1" answer; passing null
            // turns it off.
            Subscribe(service,
                        true,
                        true,
                        new List<SubscribeItemEx>() 
						{
							new SubscribeItemEx(symbol,sType,scallback)
						},
                        rcallback,
                        timeout);
        }
        /// <summary>
        /// 订阅指定类型的标的集合
        /// </summary>
        /// <param name="service"></param>
        /// <param name="symbols"></param>
        /// <param name="sType"></param>
        /// <param name="scallback"></param>
        public void SubscribeAsync(NorraBex.Service service, List<String> symbols, String sType, Action<BroadcastItem> scallback, Action<ResponseItem> rcallback = null, Timeout timeout = Timeout.None)
        {
            // Every symbol shares one type and one broadcast callback and goes out in one request.
            Subscribe(service,
                        true,
                        true,
                        symbols.Select(x => new SubscribeItemEx(x, sType, scallback)).ToList(),
                        rcallback,
                        timeout);
        }
        /// <summary>
        /// 订阅指定类型的标的信息
        /// </summary>
        /// <param name="service"></param>
        /// <param name="item"></param>
        public void SubscribeAsync(NorraBex.Service service, SubscribeItemEx item, Action<ResponseItem> rcallback, Timeout timeout = Timeout.None)
        {
            // A null item is skipped and nothing is sent.
            Subscribe(service,
                        true,
                        true,
                        new List<SubscribeItemEx>() { item },
                        rcallback,
                        timeout);
        }
        /// <summary>
        /// 订阅指定类型的标的信息
        /// </summary>
        /// <param name="service"></param>
        /// <param name="items"></param>
        public void SubscribeAsync(NorraBex.Service service, List<SubscribeItemEx> items, Action<ResponseItem> rcallback, Timeout timeout = Timeout.None)
        {
            // All items go out in one request; a blank symbol or null callback in any item throws.
            Subscribe(service,
                        true,
                        true,
                        items,
                        rcallback,
                        timeout);
        }


        /// <summary>
        /// 订阅（指定类型标的）(同步方式订阅)
        /// </summary>
        /// <param name="service"></param>
        /// <param name="symbol"></param>
        /// <param name="sType"></param>
        /// <param name="scallback"></param>
        public ResponseItem Subscribe(NorraBex.Service service, String symbol, String sType, Action<BroadcastItem> scallback, Timeout timeout)
        {
            // Waits for the answer on the calling thread, with up to two sends on "-1" answers.
            return Subscribe(service,
                       true,
                       false,
                       new List<SubscribeItemEx>() 
						{
							new SubscribeItemEx(symbol,sType,scallback)
						},
                       null,
                       timeout);
        }
        /// <summary>
        /// 订阅指定类型的标的信息(同步方式订阅)
        /// </summary>
        /// <param name="service"></param>
        /// <param name="item"></param>
        public ResponseItem Subscribe(NorraBex.Service service, SubscribeItemEx item, Timeout timeout)
        {
            // Returns null when the item is null, since nothing is sent.
            return Subscribe(service,
                       true,
                       false,
                       new List<SubscribeItemEx>() { item },
                       null,
                       timeout);
        }
        /// <summary>
        /// 订阅指定类型的标的信息(同步方式订阅)
        /// </summary>
        /// <param name="service"></param>
        /// <param name="items"></param>
        public ResponseItem Subscribe(NorraBex.Service service, List<SubscribeItemEx> items, Timeout timeout)
        {
            // Returns the last answer received, or null when no item passed.
            return Subscribe(service,
                       true,
                       false,
                       items,
                       null,
                       timeout);
        }


        /// <summary>
        /// 异步请求（返回另一条线程）
        /// </summary>
        /// <param name="service"></param>
        /// <param name="msg"></param>
        /// <param name="rcallback"></param>
        public void RequestAsync(NorraBex.Service service, IBusinessMessage msg, Action<ResponseItem> rcallback, Timeout timeout = Timeout.None)
        {
            if (IsServerCutline)
                throw new ServerCutlineException();
            // Throws NoServiceConnectException when no slot of the mask holds a line.
            ConnectionInfo conn = GetConnectionInfo(service, true);

            if (!conn.IsReady)//连接中断(乐观策略)
            {
                TryReconnectedOldIP(conn, 1);
            }
            if (conn.IsReady)
            {
                // The hook receives msg's Clone() rather than msg itself. The field it returns is
                // set on msg before the bytes are packed, so it is part of the first send and of
                // any resend.
                var p = (msg == null || GetOtherRequestInfoCallback == null)
                               ? null
                               : GetOtherRequestInfoCallback(service, ((ICloneable) msg).Clone() as IMessage);
                if (p != null)
                {
                    msg.SetField(p);
                }
                ConnectionCenter.Log.LogDebugMsg(Log4cbType.Transcation, "客户端异步发送RS2消息：连线{0}:{1}", service.ToString(), msg);

                // retryTimes allows exactly one resend across the shared closure, as in the async
                // subscribe path.
                var retryTimes = 1;
                var pkg = CreatePackage(msg).GetBytes();
                UInt32 rid = 0;
                Action<ResponseItem> internalCallback = null;

                // The lambda reaches itself through internalCallback, so a resend delivers its
                // answer back here.
                Action<ResponseItem> internalCallback1 = ri =>
                {
                    // Resends only when rcallback was given and the answer is "-1" without
                    // DisableRetry.
                    if (rcallback != null && ri != null && ri.ErrorCode == "-1" && !ri.DisableRetry)
                    {
                        retryTimes = retryTimes - 1;
                        if (retryTimes >= 0)
                        {
                            if (!conn.IsReady || !conn.ConnectionObject.CheckConnection())
                            {
                                TryReconnectedOldIP(conn, 1);
                            }
                            // Resent only for a mask containing every bit of Quotation, Quot_CNF,
                            // Quot_CNS or Query; other services fall through and hand the "-1"
                            // answer to rcallback.
                            if (conn.IsReady)
                            {
                                //库也不想广播重连
                                if ((service & NorraBex.Service.ConstService.Quotation) ==
                                    NorraBex.Service.ConstService.Quotation ||
                                    (service & NorraBex.Service.ConstService.Quot_CNF) ==
                                    NorraBex.Service.ConstService.Quot_CNF ||
                                    (service & NorraBex.Service.ConstService.Quot_CNS) ==
                                    NorraBex.Service.ConstService.Quot_CNS ||
                                    (service & NorraBex.Service.ConstService.Query) ==
                                    NorraBex.Service.ConstService.Query)
                                {
                                    conn.ConnectionObject.RequestAsync(msg.Code, ref rid, msg.RequestID,
                                                                       pkg,
                                                                       internalCallback);
                                    return;
                                }
                            }
                        }
                    }

                    if (ri != null && ri.Package != null)
                    {

                        ConnectionCenter.Log.LogDebugMsg(Log4cbType.Transcation, "客户端异步收到RS2消息：{0}",
                                                         ri.Package.ToLogString(true));
                    }
                    // Answers taking over 20 ms are logged with message code and type; common
                    // queries add their QueryCode and RequestID.
                    if (ri != null && ri.Milliseconds > 20)
                    {
                        String info = msg.Code + "-" + msg.GetType().Name;
                        if (msg.Code == QRYCommonQueryREQ.MSGCODE)
                        {
                            var item = msg as QRYCommonQueryREQ;
                            info += String.Format("(QueryCode={0},RequestID={1})", item.QueryCode, item.RequestID);
                        }

                        ConnectionCenter.Log.LogDebugMsg("RS2请求 {0}，耗时 {1} ms", info, ri.Milliseconds);
                    }
                    // rcallback runs on a TaskPool worker.
                    UIInvoke(rcallback, ri);
                };
                internalCallback = internalCallback1;
                // The first send passes the caller's timeout; the resend inside the lambda passes
                // none.
                conn.ConnectionObject.RequestAsync(msg.Code, ref rid, msg.RequestID, pkg, internalCallback, millisecondsTimeout: (int) timeout);
            }
            else
            {
                throw new NotConnectException();
            }

        }


        /// <summary>
        /// 同步请求
        /// </summary>
        /// <param name="service"></param>
        /// <param name="msg"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public ResponseItem Request(NorraBex.Service service, IBusinessMessage msg, Timeout timeout)
        {
            if (IsServerCutline)
                throw new ServerCutlineException();
            // Throws NoServiceConnectException when no slot of the mask holds a line.
            ConnectionInfo conn = GetConnectionInfo(service, true);

            if (!conn.IsReady)//连接中断(乐观策略)
            {
                TryReconnectedOldIP(conn, 1);
            }
            if (conn.IsReady)
            {
                var p = (msg == null || GetOtherRequestInfoCallback == null)
                               ? null
                               : GetOtherRequestInfoCallback(service, ((ICloneable)msg).Clone() as IMessage);
                if (p != null)
                {
                    msg.SetField(p);
                }
                ConnectionCenter.Log.LogDebugMsg(Log4cbType.Transcation, "客户端同步发送RS2消息：连线{0}：{1}", service.ToString(), msg);
                //请求重发策略:0(透传),1~N(重发次数）
                ResponseItem rst = null;
                // Example: the first send returns "-1" for a Query service; count 1 becomes 0 and
                // a second send goes out with reput true; a second "-1" breaks, so there are at
                // most two sends.
                Int32 count = 1;
                var reput = false;
                var pkg = CreatePackage(msg).GetBytes();
                UInt32 rid = 0;
                while (true)
                {
                    rst = conn.ConnectionObject.Request(msg.Code, ref rid, msg.RequestID, pkg,
                                                     (int) timeout, reput);
                    // A null answer, any other ErrorCode or DisableRetry returns at once; only
                    // "-1" leads to reconnect and resend.
                    if (rst == null || rst.ErrorCode != "-1" || rst.DisableRetry) break;//断线才重连，明确返回则不重发
                    if (!conn.IsReady || !conn.ConnectionObject.CheckConnection())
                    {
                        TryReconnectedOldIP(conn, 1);
                    }
                    if (!conn.IsReady) break; //重连失败则直接返回
                    // Other services still get the reconnect attempt above, but they return the
                    // "-1" answer without a resend.
                    if (!((service & NorraBex.Service.ConstService.Quotation) == NorraBex.Service.ConstService.Quotation
                        || (service & NorraBex.Service.ConstService.Quot_CNF) == NorraBex.Service.ConstService.Quot_CNF
                        || (service & NorraBex.Service.ConstService.Quot_CNS) == NorraBex.Service.ConstService.Quot_CNS
                        || (service & NorraBex.Service.ConstService.Query) == NorraBex.Service.ConstService.Query)) break;//不支持重发的请求
                    reput = true;
                    if (count-- <= 0) break;
                }
                if (rst != null && rst.Package != null)
                {
                    ConnectionCenter.Log.LogDebugMsg(Log4cbType.Transcation, "客户端同步收到RS2消息：{0}", rst.Package.ToLogString(true));
                }

                // Answers taking over 20 ms are logged with message code and type; common queries
                // add QueryCode and RequestID.
                if (rst != null && rst.Milliseconds > 20)
                {
                    String info = msg.Code + "-" + msg.GetType().Name;
                    if (msg.Code == QRYCommonQueryREQ.MSGCODE)
                    {
                        var item = msg as QRYCommonQueryREQ;
                        info += String.Format("(QueryCode={0},RequestID={1})", item.QueryCode, item.RequestID);
                    }

                    ConnectionCenter.Log.LogDebugMsg("RS2请求 {0}，耗时 {1} ms", info, rst.Milliseconds);
                }
                // Returns the last answer, which can be a "-1" answer or null.
                return rst;
            }
            else
            {
                throw new NotConnectException();
            }
        }

        #region event
        /// <summary>
        /// 连线中心属性改变事件
        /// </summary>
        public event EventHandler<ConnectionCenterEventArgs> StatusChanged
        {
            // Lock-free add: builds the combined delegate from a snapshot and publishes it only if
            // the field still holds that snapshot; otherwise it retries with the value just read.
            // Delegates are immutable, so a reader never sees a half-updated list.
            add
            {
                EventHandler<ConnectionCenterEventArgs> odd;
                EventHandler<ConnectionCenterEventArgs> cur = _connectionCenterEvent;
                do
                {
                    odd = cur;
                    EventHandler<ConnectionCenterEventArgs> @new = (EventHandler<ConnectionCenterEventArgs>)Delegate.Combine(odd, value);
                    cur = Interlocked.CompareExchange(ref _connectionCenterEvent, @new, odd);
                }
                while (cur != odd);
            }
            // Same compare-and-swap loop with Delegate.Remove; removing a handler that is not
            // present leaves the list unchanged.
            remove
            {
                EventHandler<ConnectionCenterEventArgs> odd;
                EventHandler<ConnectionCenterEventArgs> cur = _connectionCenterEvent;
                do
                {
                    odd = cur;
                    EventHandler<ConnectionCenterEventArgs> @new = (EventHandler<ConnectionCenterEventArgs>)Delegate.Remove(odd, value);
                    cur = Interlocked.CompareExchange(ref _connectionCenterEvent, @new, odd);
                }
                while (cur != odd);
            }
        }

        /// <summary>
        /// 系统消息事件
        /// </summary>
        public event EventHandler<SysMessageEventArgs> SysMessage
        {
            // Same compare-and-swap add as StatusChanged, on the system message field.
            add
            {
                EventHandler<SysMessageEventArgs> odd;
                EventHandler<SysMessageEventArgs> cur = _sysMessageEvent;
                do
                {
                    odd = cur;
                    EventHandler<SysMessageEventArgs> @new = (EventHandler<SysMessageEventArgs>)Delegate.Combine(odd, value);
                    cur = Interlocked.CompareExchange(ref _sysMessageEvent, @new, odd);
                }
                while (cur != odd);
            }
            remove
            {
                EventHandler<SysMessageEventArgs> odd;
                EventHandler<SysMessageEventArgs> cur = _sysMessageEvent;
                do
                {
                    odd = cur;
                    EventHandler<SysMessageEventArgs> @new = (EventHandler<SysMessageEventArgs>)Delegate.Remove(odd, value);
                    cur = Interlocked.CompareExchange(ref _sysMessageEvent, @new, odd);
                }
                while (cur != odd);
            }
        }

        /// <summary>
        /// 没处理的异常传递到连线中心事件
        /// </summary>
        public event EventHandler<UnhandledExceptionEventArgs> UnhandledException
        {
            // Same compare-and-swap add, on the unhandled exception field.
            add
            {
                EventHandler<UnhandledExceptionEventArgs> odd;
                EventHandler<UnhandledExceptionEventArgs> cur = _unhandledException;
                do
                {
                    odd = cur;
                    EventHandler<UnhandledExceptionEventArgs> @new = (EventHandler<UnhandledExceptionEventArgs>)Delegate.Combine(odd, value);
                    cur = Interlocked.CompareExchange(ref _unhandledException, @new, odd);
                }
                while (cur != odd);
            }
            remove
            {
                EventHandler<UnhandledExceptionEventArgs> odd;
                EventHandler<UnhandledExceptionEventArgs> cur = _unhandledException;
                do
                {
                    odd = cur;
                    EventHandler<UnhandledExceptionEventArgs> @new = (EventHandler<UnhandledExceptionEventArgs>)Delegate.Remove(odd, value);
                    cur = Interlocked.CompareExchange(ref _unhandledException, @new, odd);
                }
                while (cur != odd);
            }
        }

        /// <summary>
        /// 双向挤兑事件
        /// </summary>
        public event EventHandler<ForcedToCloseEventArgs> ForcedToCloseEvent
        {
            // Same compare-and-swap add, on the forced-close field that OnForcedToClose reads.
            add
            {
                EventHandler<ForcedToCloseEventArgs> odd;
                EventHandler<ForcedToCloseEventArgs> cur = _forcedToCloseEvent;
                do
                {
                    odd = cur;
                    EventHandler<ForcedToCloseEventArgs> @new = (EventHandler<ForcedToCloseEventArgs>)Delegate.Combine(odd, value);
                    cur = Interlocked.CompareExchange(ref _forcedToCloseEvent, @new, odd);
                }
                while (cur != odd);
            }
            remove
            {
                EventHandler<ForcedToCloseEventArgs> odd;
                EventHandler<ForcedToCloseEventArgs> cur = _forcedToCloseEvent;
                do
                {
                    odd = cur;
                    EventHandler<ForcedToCloseEventArgs> @new = (EventHandler<ForcedToCloseEventArgs>)Delegate.Remove(odd, value);
                    cur = Interlocked.CompareExchange(ref _forcedToCloseEvent, @new, odd);
                }
                while (cur != odd);
            }
        }
        #endregion


        /// <summary>
        /// 获取连线信息
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        public ConnectionInfo GetConnectionInfo(NorraBex.Service service, bool isthrowNoServiceConnect = false)
        {
            ConnectionInfo ret = null;
            lock (((ICollection)ConnectionInfoDic).SyncRoot)
            {
                // Scans every slot whose bit the mask contains. A ready line returns at once;
                // otherwise the last non-ready line seen is kept. Example: the mask covers bits 1
                // and 4, bit 1 holds a broken line and bit 4 a ready one, so the ready one is
                // returned.
                foreach (var it in ConnectionInfoDic)
                {
                    if (it.Value != null && service.IsContainValue(it.Key))
                    {
                        if (it.Value.IsReady)
                        {
                            return it.Value;
                        }
                        ret = it.Value;
                    }
                }
            }
            // Throws only when no matching slot held any line and the flag is set. A non-ready
            // line is returned rather than thrown, so callers check IsReady themselves.
            if (ret == null)
            {
                if (isthrowNoServiceConnect)
                    throw new NoServiceConnectException();
            }
            return ret;
        }

        /// <summary>
        /// 是否存在指定服务的连线
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        public Boolean IsExist(NorraBex.Service service)
        {
            // True for any line in a matching slot, ready or not.
            lock (((ICollection)ConnectionInfoDic).SyncRoot)
            {
                foreach (var it in ConnectionInfoDic)
                {
                    if (it.Value != null && service.IsContainValue(it.Key))
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// 物理连线(废弃)
        /// </summary>
        public bool AllConnect(Timeout timeout = Timeout.Short)
        {
            return true;
        }

        /// <summary>
        /// 断开所有连线
        /// </summary>
        public void AllClose()
        {
            // Closes each distinct line but leaves its handlers attached and its slots filled, so
            // the lines stay in the table as non-ready.
            foreach (var conn in ConnectionInfos)
            {
                if (conn.ConnectionObject != null)
                {
                    conn.ConnectionObject.Close();
                }
            }
        }

        /// <summary>
        /// 连线状态响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Connection_StatusChanged(object sender, ConnectStatusEventArgs e)
        {
            if (e.Connection == null) return;
            switch (e.State)
            {
                // Heartbeat timeout and a broken connection both report ConnectionClosed and start
                // recovery on a pool thread, so the thread that raised the status returns at once.
                case ConnectStatus.HeartBeatTimeout:
                case ConnectStatus.ConnectBroken:
                    OnStatusChanged(e.Connection, e.Connection.Service, ConnectionCenterEventType.ConnectionClosed);
                    ThreadPool.QueueUserWorkItem(x =>
                    {
                        try
                        {
                            // -1 means MaxReconnectTime attempts at the old address. Only when the
                            // line is still not ready is the whole set rebuilt through a fresh
                            // login and GLB query.
                            TryReconnectedOldIP(e.Connection, -1);
                            
                            if (!e.Connection.IsReady)
                            {
	                            ReconnectedAllService();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Recovery failures are only logged; no event is raised for them.
                            LogHelper.LogErrMsg("连接中心断线重连异常 {0}", ex.ToString());
                        }
                    });
                    break;
                // This status is only reported as ConnectionClosed; no reconnect is started.
                case ConnectStatus.OpenByProxyServer:
                    OnStatusChanged(e.Connection, e.Connection.Service, ConnectionCenterEventType.ConnectionClosed);
                    break;
            }
        }

        /// <summary>
        /// Reconnects one line at its old address through ReConnect, up to retryTimes attempts with
        /// a one-second pause between them, and guards against nested and concurrent runs for the
        /// same line.
        /// </summary>
        private void TryReconnectedOldIP(ConnectionInfo connectionInfo, int retryTimes = -1, bool force=false)
        {
            // ReConnecting is per thread ([ThreadStatic]), so this check stops only nested calls
            // on the same thread; other threads are held off by the LockHelper and
            // IsAutoReConnecting below.
            if (ReConnecting)
            {
                Log.LogWarnMsg("尝试重连{0}失败：重连方法重入！", connectionInfo.ConnectionName);
                return;
            }

            try
            {
                ReConnecting = true;

                using (var lockHelper = new LockHelper(connectionInfo, 60 * 1000)) // 60秒
                {
                    //请求已在请求方线程获取过锁，若这里获取不到说明出现了异常
                    if (!lockHelper.HaveLock)
                    {
                        Log.LogWarnMsg("尝试重连{0}失败：获取锁超时！", connectionInfo.ConnectionName);
                        return;
                    }

                    // force skips the ready check; without it, a line that another thread already
                    // restored is left alone.
                    if(!force && connectionInfo.IsReady) 
                        return;

                    // IsAutoReConnecting is read and set while the LockHelper is held, so one run
                    // per line proceeds and others return.
                    if (connectionInfo.IsAutoReConnecting) 
                        return;
                    connectionInfo.IsAutoReConnecting = true;
                    // A negative count means MaxReconnectTime, 3 by default; the request and
                    // subscribe paths pass 1.
                    if (retryTimes < 0)
                    {
                        retryTimes = MaxReconnectTime;
                    }
                    // Example: retryTimes 3 gives up to three ReConnect calls with 1 s sleeps
                    // between them, about 2 s of sleep in all, stopping at the first success.
                    for (int i = 1; i <= retryTimes; i++)
                    {
                        try
                        {
                            Log.LogDebugMsg("{0}开始第{1}次自动重连...", connectionInfo.ConnectionName, i);
                            if (ReConnect(connectionInfo))
                            {
                                Log.LogDebugMsg("{0}第{1}次自动重连成功！", connectionInfo.ConnectionName, i);
                                break;
                            }
                            Log.LogDebugMsg("{0}第{1}次自动重连失败！", connectionInfo.ConnectionName, i);
                        }
                        catch (Exception ex)
                        {
                            // An exception from ReConnect is logged and counts as a failed
                            // attempt; the loop continues.
                            Log.LogErrMsg(ex, "{0}第{1}次自动重连异常，原因：{2}！", connectionInfo.ConnectionName, i, ex.Message);
                        }
                        if (i < retryTimes)
                        {
                            ThreadHelper.Sleep(1000);
                        }
                    }
                    // Cleared after the loop so a later break or failure can start a new run.
                    connectionInfo.IsAutoReConnecting = false;

                    if (!connectionInfo.IsReady)
                    {
                        Log.LogDebugMsg("{0}次重连全部失败，{1}连线断开了。！", retryTimes, connectionInfo.ConnectionName);
                    }
                }
            }
            finally
            {
                // The finally clears the flag on every exit after it was set, including the
                // lock-timeout and ready-line returns.
                ReConnecting = false;
            }
        }

        /// <summary>
        /// Full rebuild: logs in again on a login line, rebuilds every service line from a new GLB
        /// answer with fixed masks, then drops the login line.
        /// </summary>
        public void ReconnectedAllService()
        {
            #region 重新获取所有服务请求优先级连线

            try
            {
                // Throws when credentials are missing or no login line can be made;
                // AllServiceConnection is then skipped and the catch blocks run.
                ConnectionCenter.ConnCenter.SetLogonConnection();

                ConnectionCenter.ConnCenter.AllServiceConnection((NorraBex.Service)307u,
                                                                 (NorraBex.Service)30000u,
                                                                 Timeout.Long);
            }
            catch (ServiceCenterNameChangedException ex)
            {
                // Only this exception type raises ForcedToCloseEvent; any other failure is just
                // logged.
                Log.LogErrMsg(ex.ToString());
                //先断开连线，并抛出事件
                OnForcedToClose("服务中心切换，需重新登录");
            }
            catch (Exception ex)
            {
                Log.LogErrMsg(ex.ToString());
            }
            finally
            {
                //关闭登录连线
                ThreadPool.QueueUserWorkItem(x =>
                {
                    try
                    {
                        ConnectionCenter.ConnCenter.RemoveLoginConnection();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg("释放登录连线异常 {0}", ex.ToString());
                    }
                });
            }

            #endregion"重新获取所有服务请求优先级连线"
        }


        /// <summary>
        /// 引起连线中心状态改变运算
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="service"></param>
        /// <param name="eventtype"></param>
        private void OnStatusChanged(ConnectionInfo conn, NorraBex.Service service, ConnectionCenterEventType eventtype)
        {
            //转交业务层
            if (_connectionCenterEvent != null)
            {
                // Runs synchronously on the caller's thread, often inside the slot table's lock
                // from AddToConnDic, RemoveConnection or ResetConnDic. A subscriber's exception is
                // rerouted to UnhandledException so it cannot abort those loops midway.
                try
                {
                    _connectionCenterEvent(this, new ConnectionCenterEventArgs(conn, service, eventtype));
                }
                catch(Exception ex)
                {
                    OnUnhandledException(this, new UnhandledExceptionEventArgs(ex, false));
                }
            }
        }


        /// <summary>
        /// 事件封装
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="obj"></param>
        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs obj)
        {
            // Runs on the calling thread; an exception from a subscriber propagates to the caller.
            if (_unhandledException != null)
                _unhandledException(sender, obj);
        }


        /// <summary>
        /// 连线相应系统消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Connection_SysMessage(object sender, SysMessageEventArgs e)
        {
            Log.LogDebugMsg("收到系统消息：{0},内容：{1}", e.MessageID, e.Package);
            // Only package messages are inspected; other message kinds go straight to subscribers.
            if (e.MessageID == SystemMessageType.Package)
            {
                if (e.Package == null)
                {
                    Log.LogErrMsg("收到的系统消息{0}无法被解析", e.MessageID);
                    return;
                }
                switch (e.Package.MsgCode)
                {
                    case CubicKickOutNotify.MSGCODE://双向挤兑
                        var refresh = e.Package.Message as CubicKickOutNotify;
                        // A kick-out notice whose session key differs from the current one sets
                        // IsServerCutline and resets everything; a notice carrying the current key
                        // is dropped and not forwarded.
                        if (refresh != null && (string)refresh.SessionIDKey != SessionKey)
                        {
                            IsServerCutline = true;
                            // Reset detaches each line's handlers before closing it, so this
                            // teardown starts no reconnect.
                            Reset();
                        }
                        else
                            return;

                        break;
                    default:
                        break;
                }
            }
            // Subscribers run on a TaskPool worker through UIInvoke and receive the original
            // sender.
            UIInvoke(new Action(() =>
            {
                if (_sysMessageEvent != null)
                {
                    _sysMessageEvent(sender, e);
                }
            }));
        }

        /// <summary>
        /// 派发强制关闭事件
        /// </summary>
        private void OnForcedToClose(string msg)
        {
            // The field is copied first, so a concurrent remove cannot null it between the check
            // and the call.
            var evt = _forcedToCloseEvent;
            if (evt != null)
                evt(this, new ForcedToCloseEventArgs(msg));
        }

        /// <summary>
        /// UI线程调用（异步有返回并且要修改UI用）
        /// </summary>
        /// <param name="method"></param>
        /// <param name="args"></param>
        private void UIInvoke(Delegate method, params object[] args)
        {
            // Queues the delegate on TaskPool and ignores null. DynamicInvoke wraps an exception
            // thrown by the delegate in TargetInvocationException, which is what
            // UnhandledException then receives.
            Action<object> call = null;
            if (method != null)
            {
                if (call == null)
                {
                    call = delegate(object x)
                    {
                        try
                        {
                            method.DynamicInvoke(args);
                        }
                        catch (Exception ex)
                        {
                            OnUnhandledException(this, new UnhandledExceptionEventArgs(ex, false));
                        }
                    };
                }
                TaskPool.QueueUserWorkItem(call);
            }
        }


        /// <summary>
        /// 给DC使用
        /// </summary>
        /// <returns></returns>
        public List<Tuple<string, string, NorraBex.Service>> GetAllSubItems()
        {
            // Returns a snapshot taken under the table lock; each entry shows the originally
            // requested Service, not the line it was routed to.
            var serviecs = new List<Tuple<string, string, NorraBex.Service>>();
            lock (SubscribeTable)
            {
                foreach (var item in SubscribeTable.Keys.ToList())
                {
                    serviecs.Add(new Tuple<string, string, NorraBex.Service>(item.Symbol, item.SType, item.Service));
                }
            }

            return serviecs;
        }

        /// <summary>
        /// 本地发送系统消息
        /// </summary>
        /// <param name="mess"></param>
        public void SendSysmessage(IBusinessMessage mess)
        {
            // Packs mess, signed when its code is listed, and raises SysMessage synchronously with
            // this as sender, without the kick-out handling in Connection_SysMessage.
            if (_sysMessageEvent != null)
            {
                _sysMessageEvent(this, new SysMessageEventArgs(SystemMessageType.Package, CreatePackage(mess).GetBytes()));//只能本地调，给前置监测用
            }
        }

        /// <summary>
        /// A null item is ignored.
        /// </summary>
        public void AddAccountLoginGroupItem(CubicAccountLoginREQ.AccountLoginGroup.AccountLoginGroupItem item)
        {
            if (item != null) accts.Items.Add(item);
        }

        /// <summary>
        /// Removes every item whose InternalAcctId, cast to long, equals the id; an unknown id
        /// changes nothing.
        /// </summary>
        public void RemoveAccountLoginGroupItem(Int64 internalAcctId)
        {
            accts.Items.RemoveAll(x => (long)x.InternalAcctId == internalAcctId);
        }

        /// <summary>
        /// 创建连线（如果已存在且连线没断则不用重新创建连线）
        /// </summary>
        public void CreateLogonSocket()
        {
            // A ready login line is reused as is; only a missing or non-ready one leads to the
            // connect attempts below.
            ConnectionInfo info = null;
            if (ConnectionCenter.ConnCenter.IsExist(NorraBex.Service.ConstService.Login))
            {
                info = ConnectionCenter.ConnCenter.GetConnectionInfo(NorraBex.Service.ConstService.Login);
            }
            if (info != null && info.IsReady)
            {
                return;
            }

            //线路可能已断开过，重新建立资源
            ConnectionCenter.ConnCenter.RemoveLoginConnection();

            // Servers are tried in list order. For each one the literal IP goes first, then every
            // DNS address except that IP, stopping at the first successful connect and copying
            // that server's IsIntranet.
            foreach (LoginServerInfo server in LoginServerInfos)
            {
                if (!string.IsNullOrWhiteSpace(server.IP))
                {
                    IPAddress ip;
                    if (IPAddress.TryParse(server.IP, out ip))
                    {
                        // Each ConnectionLogin call registers its own new line under the Login
                        // bit, whether or not it connects.
                        if (ConnectionCenter.ConnCenter.ConnectionLogin(new IPEndPoint(ip, server.Port), Timeout.Short))
                        {
                            ConnectionCenter.ConnCenter.IsIntranet = server.IsIntranet;
                            break;
                        }
                    }
                }

                if (!string.IsNullOrWhiteSpace(server.DNS))
                {
                    // Dns.GetHostAddresses throws on a failed lookup, which ends the whole method
                    // with that exception.
                    List<IPAddress> hostAddresses = Dns.GetHostAddresses(server.DNS).ToList();
                    IPAddress ip;
                    if (IPAddress.TryParse(server.IP, out ip))
                    {
                        // The literal IP was already tried above, so it is removed from the DNS
                        // results.
                        hostAddresses.RemoveAll(x => x.ToString() == ip.ToString());
                    }

                    bool connected = false;
                    for (int i = 0; i < hostAddresses.Count; i++)
                    {
                        ip = hostAddresses[i];
                        if (ConnectionCenter.ConnCenter.ConnectionLogin(new IPEndPoint(ip, server.Port), Timeout.Short))
                        {
                            ConnectionCenter.ConnCenter.IsIntranet = server.IsIntranet;

                            connected = true;
                            break;
                        }
                    }
                    // Without a success here the loop moves on to the next server entry.
                    if (connected)
                    {
                        break;
                    }

                }
            }
            // Final check on the Login slot: every way of ending without a ready login line
            // surfaces as one generic Exception.
            info = ConnectionCenter.ConnCenter.GetConnectionInfo(NorraBex.Service.ConstService.Login);
            if (info == null || (info != null && !info.IsReady))
            {
                throw new Exception("创建登录连线失败");
            }
        }

        /// <summary>
        /// 登录验证连线
        /// </summary>
        public void SetLogonConnection()
        {
            try
            {
                // Id, password and auth code must already be set, through SetUserInfo; AuthCode is
                // not cleared by Reset.
                if (string.IsNullOrWhiteSpace(LoginId) || string.IsNullOrWhiteSpace(LoginPwd) ||
                    string.IsNullOrWhiteSpace(AuthCode))
                {
                    throw new Exception("缺少身份验证信息");
                }

                ConnCenter.CreateLogonSocket();

                // LoginMode 'L' is used here, against 'S' in CubicLogin. The request goes through
                // Request on the Login bit, so it gets that method's reconnect attempt and 20 ms
                // timing log.
                CubicLoginREQ req = new CubicLoginREQ
                                    {
                                        LoginID = LoginId,
                                        LoginPwd = LoginPwd,
                                        LoginMode = 'L',
                                    };
                // The login line is ready at this point, so the first call can build and cache the
                // client info.
                SetClientConnInfo(req);

                ResponseItem ri = ConnectionCenter.ConnCenter.Request(NorraBex.Service.ConstService.Login, req, Timeout.Short);
                // Only the answer code is checked here, so a failed login answer with code 0x2EE2
                // is still treated as success.
                if (ri == null || ri.Package == null || ri.Package.Message == null || ri.Package.Message.Code != CubicLoginANS.MSGCODE)
                {
                    throw new Exception("发送登录请求异常");
                }
                CubicLoginANS ans = ri.Package.Message as CubicLoginANS;
                // Keeps the same id, code and password and takes the new session key and
                // certificate text from the answer; later CubicLogin calls send them on each
                // service line.
                ConnectionCenter.ConnCenter.SetUserInfo(LoginId, AuthCode, LoginPwd, ans.SessionIDKey, ans.CertificateText);
            }
            catch (Exception ex)
            {
                Log.LogErrMsg(ex.ToString());
                // Every failure, including missing credentials, is logged in full and then thrown
                // as one generic Exception.
                throw new Exception("验证登录连线失败");
            }
        }

        /// <summary>
        /// 连线中心
        /// </summary>
        internal static Log4cbHelper Log = new Log4cbHelper("Communication", BuiltInModules.Communication);

        /// <summary>
        /// 是否正在重连
        /// </summary>
        [ThreadStatic]
        private static Boolean ReConnecting = false;

        /// <summary>
        /// 订阅行情的信息类
        /// </summary>
        private class SubMapKey
        {
            /// <summary>
            /// Symbol and type must not be null, since equality and hashing read Symbol.
            /// </summary>
            internal SubMapKey(String symbol, String stype, NorraBex.Service service)
            {
                if (symbol == null) throw new ArgumentNullException("symbol");
                if (stype == null) throw new ArgumentNullException("stype");
                Symbol = symbol;
                SType = stype;
                Service = service;
            }

            /// <summary>
            /// 订阅内容实际订阅连线服务
            /// </summary>
            internal NorraBex.Service SubConnService { get; set; }

            /// <summary>
            /// 代码
            /// </summary>
            internal String Symbol { get; private set; }

            /// <summary>
            /// 代码类型
            /// </summary>
            internal String SType { get; private set; }

            /// <summary>
            /// 未分配前的需要申请的服务类型
            /// </summary>
            internal NorraBex.Service Service { get; private set; }

            /// <summary>
            /// Hashing and equality rest on Symbol alone; SType, Service and the mutable
            /// SubConnService play no part. Changing SubConnService on a stored key therefore
            /// leaves the dictionary intact, which AddToConnDic and RemoveConnection rely on.
            /// </summary>
            public override int GetHashCode()
            {
                return this.Symbol.GetHashCode();
            }

            /// <summary>
            /// 同一个代码，即认为是同一个订阅，因为订阅是按业务去订的，不是按模块去订。
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public override bool Equals(object obj)
            {
                var other = obj as SubMapKey;
                return other != null && string.Equals(Symbol, other.Symbol, StringComparison.OrdinalIgnoreCase);//StockCode 忽略大小写
            }


        }

        #region 属性

        /// <summary>
        /// Filled and emptied only through AddAccountLoginGroupItem and
        /// RemoveAccountLoginGroupItem.
        /// </summary>
        private readonly CubicAccountLoginREQ.AccountLoginGroup accts = new CubicAccountLoginREQ.AccountLoginGroup();

        /// <summary>
        /// 服务器地址列表
        /// </summary>
        public List<LoginServerInfo> LoginServerInfos = new List<LoginServerInfo>();

        #endregion
    }
}
