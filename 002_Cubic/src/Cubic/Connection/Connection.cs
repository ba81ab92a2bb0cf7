using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Runtime.InteropServices;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using QuadeRia.Common;
namespace Cubic.Connection
{
    enum ProtocolType : byte
    {
        DMP       = 0x00,
    }

    /// <summary>
    /// Each value is one wire byte that marks the packet kind. Changing a value breaks packets the
    /// server already understands.
    /// </summary>
    enum PacketTypeEnum : byte
    {
        PT_HEARTBEAT            = 0x00,
        PT_SYSMESSAGE           = 0x02,
        PT_SUBSCRIBE            = 0x03,
        PT_BROADCAST            = 0x04,
        PT_PUBLISH              = 0x05,
        PT_REQUEST              = 0x08,
        PT_RESPONSE             = 0x09,
    }

    enum CloseState
    {
        Offline,
        ConnectingFail, //wait
        UserClose,      //only revoke by user
        TempClose,      //only revoke from native
        Timout,
    }

    /// <summary>
    /// 目前連線狀態.
    /// </summary>
    public enum ConnectStatus
    {
        /// <summary>
        /// 未設定
        /// </summary>
        None,

        /// <summary>
        /// 連線中
        /// </summary>
        Connecting,

        /// <summary>
        /// 已連上
        /// </summary>
        ConnectSuccess,

        /// <summary>
        /// 連線失敗
        /// </summary>
        ConnectFail,

        /// <summary>
        /// 已斷線
        /// </summary>
        Disconnected,

        /// <summary>
        /// 連線中斷
        /// </summary>
        ConnectBroken,

        /// <summary>
        /// 心跳timeout
        /// </summary>
        HeartBeatTimeout,

        /// <summary>
        /// 被代理服务器断开
        /// </summary>
        OpenByProxyServer
    }

    /// <summary>
    /// 封包timeout時間
    /// </summary>
    public enum Timeout
    {
        /// <summary>
        /// Each step is a multiple of 10000: Short 10000, Long 20000, PrettyLong 60000, Seconds100
        /// 100000, TwoMinLong 120000. None is zero.
        /// </summary>
        None  = 0,
        Short = 1 * 10000,
        Long = 2 * 10000,
        PrettyLong = 6 * 10000,
        Seconds100 = 10 * 10000,
        TwoMinLong = 12 * 10000,
    }


    /// <summary>
    /// DMP部分回應封包定義
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct ProtocolResponse
    {
        /// <summary>
        /// Pack=1 keeps these two bytes adjacent with no padding, so the struct marshals to exactly
        /// 2 bytes in field order.
        /// </summary>
        public byte Version;
        public byte Method;
    }

    /// <summary>
    /// DMP認證回應封包定義
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct AuthResponse   //0x00
    {
        /// <summary>
        /// This struct is laid out as 2 bytes, Version then Status. Reordering the fields changes
        /// how the bytes are read.
        /// </summary>
        public byte Version;
        public byte Status;
    }

    enum SocketModel
    {
        Nude = 0,
        SSL = 1,
    }

    /// <summary>
    /// 連線型態.
    /// </summary>
    public enum ConnectionType : byte
    {
        /// <summary>
        /// 長連線，目前系統使用
        /// </summary>
        Longconnection  = 0,

        /// <summary>
        /// 短連線
        /// </summary>
        Shortconnection = 1,
    }
}
