/*
 * Defines the request message with code 12031, which carries two string fields, AuthCode and
 * TradePwd, after the base fields. The static constructor fills the shared tag list once under a
 * lock, base tags first and then AuthCode and TradePwd in that order. The two properties use
 * StaticFields slots 5 and 6, matching their DataMember Order values. The answer to this request
 * is the 12032 message with its SuccessFlg.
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
    /// 退(资产)统一密码正式校验
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class CubicVerifyCapitalPwdREQ : BusinessMessage<CubicVerifyCapitalPwdREQ>
    {
        /// <summary>
        /// 退(资产)统一密码正式校验
        /// </summary>
        public const UInt32 MSGCODE = 12031;

        /// <summary>
        /// Initializes the <see cref="CubicVerifyCapitalPwdREQ"/> class.
        /// </summary>
        static CubicVerifyCapitalPwdREQ()
        {
            // Locking on SyncRoot keeps concurrent type initializers from interleaving their
            // AddRange calls on the shared list.
            lock (Component<CubicVerifyCapitalPwdREQ>.FieldTagNums.SyncRoot)
            {
                // A list that already holds entries is left as is, so no tag is registered twice.
                if (Component<CubicVerifyCapitalPwdREQ>.FieldTagNums.Count == 0)
                {
                    Component<CubicVerifyCapitalPwdREQ>.FieldTagNums.AddRange(BusinessMessage<CubicVerifyCapitalPwdREQ>.GetBaseFieldTags());
                    // AuthCode comes before TradePwd, the same order as their slots 5 and 6, so
                    // keep the list and the indices in step when adding a field.
                    Component<CubicVerifyCapitalPwdREQ>.FieldTagNums.AddRange(new List<UInt16>()
                    {
                        FieldNumbers.AuthCode,FieldNumbers.TradePwd
                    });
                }
            }
        }

        /// <summary>
        /// 退(资产)统一密码正式校验构造函数
        /// </summary>
        public CubicVerifyCapitalPwdREQ()
            : base(MSGCODE)
        { }

        /// <summary>
        /// New 方法
        /// </summary>
        /// <returns>消息体</returns>
        protected override object NewObject()
        {
            // Returns an empty request of this type, already carrying MSGCODE 12031 from the
            // constructor.
            return new CubicVerifyCapitalPwdREQ();
        }

        /// <summary>
        /// 验证码
        /// </summary>
        /// <remarks>
        /// Length: UpTo(20)
        /// </remarks>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField AuthCode
        {
            get
            {
                // Slot 5 is read back as a StringField, so whatever is stored there must be of
                // that type for the cast to succeed.
                return (StringField)StaticFields[5];
            }
            set
            {
                this.SetStaticFieldValue(5, value);
            }
        }

        /// <summary>
        /// 密码
        /// </summary>
        /// <remarks>
        /// Length: UpTo(255)和分支有关。
        /// </remarks>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public StringField TradePwd
        {
            get
            {
                // TradePwd lives in slot 6, one past AuthCode, as its DataMember Order says.
                return (StringField)StaticFields[6];
            }
            set
            {
                this.SetStaticFieldValue(6, value);
            }
        }
    }
}
