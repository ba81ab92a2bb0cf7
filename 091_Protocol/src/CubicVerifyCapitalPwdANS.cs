/*
 * Defines the answer message with code 12032, which adds one character field, SuccessFlg, to the
 * base message fields. The static constructor registers the tag list once: base tags first, then
 * SuccessFlg. The property reads and writes slot 5 of StaticFields, the same number as its
 * DataMember Order.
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
    /// 退(资产)统一密码校验正式应答消息
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class CubicVerifyCapitalPwdANS : BusinessMessage<CubicVerifyCapitalPwdANS>
    {
        /// <summary>
        /// 退(资产)统一密码校验应答消息
        /// </summary>
        public const UInt32 MSGCODE = 12032;

        /// <summary>
        /// Initializes the <see cref="CubicVerifyCapitalPwdANS"/> class.
        /// </summary>
        static CubicVerifyCapitalPwdANS()
        {
            // The lock on the list's SyncRoot stops two threads from filling the shared tag list
            // at the same time.
            lock (Component<CubicVerifyCapitalPwdANS>.FieldTagNums.SyncRoot)
            {
                // Only an empty list is filled, so the tags are never appended a second time.
                if (Component<CubicVerifyCapitalPwdANS>.FieldTagNums.Count == 0)
                {
                    // Base tags go in first and the message's own tag after them, which keeps the
                    // order the base fields expect.
                    Component<CubicVerifyCapitalPwdANS>.FieldTagNums.AddRange(BusinessMessage<CubicVerifyCapitalPwdANS>.GetBaseFieldTags());
                    Component<CubicVerifyCapitalPwdANS>.FieldTagNums.AddRange(new List<UInt16>()
                    {
                        FieldNumbers.SuccessFlg
                    });
                }
            }
        }

        /// <summary>
        /// 退(资产)统一密码校验应答消息构造函数
        /// </summary>
        public CubicVerifyCapitalPwdANS()
            : base(MSGCODE)
        { }

        /// <summary>
        /// New 方法
        /// </summary>
        /// <returns>消息体</returns>
        protected override object NewObject()
        {
            // Gives the base class a fresh instance of this concrete type, and the constructor
            // stamps it with MSGCODE 12032.
            return new CubicVerifyCapitalPwdANS();
        }

        /// <summary>
        /// 校验成功标志
        /// </summary>
        /// <remarks>
        /// Length: 1(‘0’ – 校验不通过，‘1’ – 校验通过)
        /// </remarks>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public CharField SuccessFlg
        {
            get
            {
                return (CharField)StaticFields[5];
            }
            set
            {
                // Writes go through SetStaticFieldValue rather than straight into StaticFields,
                // unlike the group properties in the menu and version answers.
                this.SetStaticFieldValue(5, value);
            }
        }
    }
}
