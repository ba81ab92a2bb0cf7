/*
 * Defines the request message with code 19003, which has no fields beyond the base message. The
 * static constructor puts only the base tags into the shared list, once and under a lock. Its
 * answer is the 19004 message, which carries the version group. NewObject gives the base class new
 * instances of this type.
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
    /// (新增)查询交易各部件的版本控制请求消息
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QRYVersionControlREQ : BusinessMessage<QRYVersionControlREQ>
    {
        /// <summary>
        /// (新增) 查询交易各部件的版本控制请求消息
        /// </summary>
        public const UInt32 MSGCODE = 19003;
        /// <summary>
        /// Initializes the <see cref="QRYVersionControlREQ"/> class.
        /// </summary>
        static QRYVersionControlREQ()
        {
            // The lock guards the shared tag list while it is being filled.
            lock (Component<QRYVersionControlREQ>.FieldTagNums.SyncRoot)
            {
                // The list is filled only while empty, so base tags appear once.
                if (Component<QRYVersionControlREQ>.FieldTagNums.Count == 0)
                {
                    Component<QRYVersionControlREQ>.FieldTagNums.AddRange(BusinessMessage<QRYVersionControlREQ>.GetBaseFieldTags());
                    // No own tags are added, so the request's tags match the base tags exactly.
                    Component<QRYVersionControlREQ>.FieldTagNums.AddRange(new List<UInt16>()
                    {
                    });
                }
            }
        }

        /// <summary>
        /// 查询交易各部件的版本控制请求消息
        /// </summary>
        public QRYVersionControlREQ()
            : base(MSGCODE)
        { }

        /// <summary>
        /// New 方法
        /// </summary>
        /// <returns>消息体</returns>
        protected override object NewObject()
        {
            // Returns a new request stamped with MSGCODE 19003 by the constructor.
            return new QRYVersionControlREQ();
        }
    }
}
