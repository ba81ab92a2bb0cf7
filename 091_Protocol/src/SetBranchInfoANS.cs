/*
 * Defines the answer message with code 12034, which adds no fields to the base message and pairs
 * with the 12033 branch-setting request. The static constructor registers only the base tags into
 * the shared list, once and under a lock. NewObject supplies new instances with the message code
 * set.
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
    /// 设置分支代码和名称 应答
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class SetBranchInfoANS : BusinessMessage<SetBranchInfoANS>
    {
        /// <summary>
        /// 设置分支代码和名称应答
        /// </summary>
        public const UInt32 MSGCODE = 12034;

        /// <summary>
        /// Initializes the <see cref="SetBranchInfoANS"/> class.
        /// </summary>
        static SetBranchInfoANS()
        {
            // The lock keeps two initializers from filling the shared list at once.
            lock (Component<SetBranchInfoANS>.FieldTagNums.SyncRoot)
            {
                // Only an empty list is filled, so nothing is registered twice.
                if (Component<SetBranchInfoANS>.FieldTagNums.Count == 0)
                {
                    Component<SetBranchInfoANS>.FieldTagNums.AddRange(BusinessMessage<SetBranchInfoANS>.GetBaseFieldTags());
                    // The extra list is empty, so this answer carries only base fields.
                    Component<SetBranchInfoANS>.FieldTagNums.AddRange(new List<UInt16>()
                    {
                    });
                }
            }
        }

        /// <summary>
        /// 设置分支代码和名称应答构造函数
        /// </summary>
        public SetBranchInfoANS()
            : base(MSGCODE)
        { }

        /// <summary>
        /// New 方法
        /// </summary>
        /// <returns>消息体</returns>
        protected override object NewObject()
        {
            // Returns a new answer with MSGCODE 12034 set by the constructor.
            return new SetBranchInfoANS();
        }
    }
}
