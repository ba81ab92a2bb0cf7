/*
 * Defines the request message with code 19001, which adds no fields of its own to the base
 * message. The static constructor registers only the base tags, once and under a lock. NewObject
 * hands the base class new instances carrying the message code. Its answer is the 19002 menu
 * message.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// （新增）查询用户可操作交易菜单请求消息
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QRYSysMenuREQ : BusinessMessage<QRYSysMenuREQ>
    {
        /// <summary>
        /// （新增）查询用户可操作交易菜单请求消息
        /// </summary>
        public const UInt32 MSGCODE = 19001;
        /// <summary>
        /// Initializes the <see cref="QRYSysMenuREQ"/> class.
        /// </summary>
        static QRYSysMenuREQ()
        {
            // The lock keeps concurrent initialization from touching the shared tag list at the
            // same time.
            lock (Component<QRYSysMenuREQ>.FieldTagNums.SyncRoot)
            {
                // Only an empty list is filled, so base tags are not repeated.
                if (Component<QRYSysMenuREQ>.FieldTagNums.Count == 0)
                {
                    Component<QRYSysMenuREQ>.FieldTagNums.AddRange(BusinessMessage<QRYSysMenuREQ>.GetBaseFieldTags());
                    // The extra list is empty, so the message's tags are exactly the base ones.
                    Component<QRYSysMenuREQ>.FieldTagNums.AddRange(new List<UInt16>()
                    {
                    });
                }
            }
        }

        /// <summary>
        /// 查询用户可操作交易菜单请求消息构造函数
        /// </summary>
        public QRYSysMenuREQ()
            : base(MSGCODE)
        { }

        /// <summary>
        /// New 方法
        /// </summary>
        /// <returns>消息体</returns>
        protected override object NewObject()
        {
            // Returns a new request with MSGCODE 19001 set by the constructor.
            return new QRYSysMenuREQ();
        }
    }
}
