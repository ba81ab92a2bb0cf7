/*
 * Defines the answer message with code 12030, which carries one string field, LoginAnswer, after
 * the base message fields. The static constructor registers base tags and then LoginAnswer into
 * the shared tag list, once and under a lock. The property maps to StaticFields slot 5, matching
 * its DataMember Order.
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
    /// 退(资产)统一密码手机验证校验应答消息
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class CubicVerifyCodeANS : BusinessMessage<CubicVerifyCodeANS>
    {
        /// <summary>
        /// 退(资产)统一密码手机验证校验应答消息
        /// </summary>
        public const UInt32 MSGCODE = 12030;

        /// <summary>
        /// Initializes the <see cref="CubicVerifyCodeANS"/> class.
        /// </summary>
        static CubicVerifyCodeANS()
        {
            // The lock serializes access to the shared tag list while it is being filled.
            lock (Component<CubicVerifyCodeANS>.FieldTagNums.SyncRoot)
            {
                // The Count test leaves an already filled list untouched, so tags are never
                // duplicated.
                if (Component<CubicVerifyCodeANS>.FieldTagNums.Count == 0)
                {
                    // Base tags go first, so LoginAnswer follows them in the list.
                    Component<CubicVerifyCodeANS>.FieldTagNums.AddRange(BusinessMessage<CubicVerifyCodeANS>.GetBaseFieldTags());
                    Component<CubicVerifyCodeANS>.FieldTagNums.AddRange(new List<UInt16>()
                    {
                        FieldNumbers.LoginAnswer
                    });
                }
            }
        }

        /// <summary>
        /// 退(资产)统一密码手机验证校验应答消息构造函数
        /// </summary>
        public CubicVerifyCodeANS()
            : base(MSGCODE)
        { }

        /// <summary>
        /// New 方法
        /// </summary>
        /// <returns>消息体</returns>
        protected override object NewObject()
        {
            // Supplies the base class with a new instance of this type, which the constructor has
            // already set to MSGCODE 12030.
            return new CubicVerifyCodeANS();
        }

        /// <summary>
        /// 验证问题的答案
        /// </summary>
        /// <remarks>
        /// Length: UpTo(255)
        /// </remarks>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField LoginAnswer
        {
            get
            {
                return (StringField)StaticFields[5];
            }
            set
            {
                // Writes go through SetStaticFieldValue, the same path every scalar field in these
                // messages uses.
                this.SetStaticFieldValue(5, value);
            }
        }
    }
}
