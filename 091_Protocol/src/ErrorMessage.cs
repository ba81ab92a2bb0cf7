/*
 * Defines the error component of a business message: an error code and an error text stored in two
 * inherited field slots under the ErrorMessage tag, plus a name and a detailed description kept as
 * plain properties. The Format overloads fill placeholders in the stored text in place, and Clone
 * copies all four values into a new instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 业务错误信息
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class ErrorMessage : Component<ErrorMessage>
    {
        /// <summary>
        /// 错误消息组件的标签号
        /// </summary>
        public static readonly Tag TAGNUM = (Tag)FieldNumbers.ErrorMessage;

        static ErrorMessage()
        {
            // Adds the ErrCode and ErrMsg tags, in slot order 0 and 1, only when the list is
            // empty, so entries already there are not duplicated.
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                    FieldTagNums.AddRange(new List<UInt16>() { FieldNumbers.ErrCode, FieldNumbers.ErrMsg });
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ErrorMessage()
            : base(TAGNUM)
        {

        }

        /// <summary>
        /// Returns a new empty instance built through the public constructor, so it carries TAGNUM.
        /// </summary>
        protected override object NewObject()
        {
            return new ErrorMessage();
        }

        /// <summary>
        /// 错误码
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public StringField ErrCode
        {
            get
            {
                return (StringField)this.StaticFields[0];
            }
            set
            {
                this.SetStaticFieldValue<string>(0, value);
            }
        }

        /// <summary>
        /// 错误名称
        /// </summary>
        public string ErrName
        {
            // Has no DataMember attribute, so under the DataContract it is not serialized;
            // ErrDescr is the same.
            get;
            set;
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public StringField ErrMsg
        {
            get
            {
                return (StringField)this.StaticFields[1];
            }
            set
            {
                this.SetStaticFieldValue<string>(1, value);
            }
        }

        /// <summary>
        /// 错误详细描述
        /// </summary>
        public string ErrDescr { get; set; }

        /// <summary>
        /// 格式化错误信息
        /// </summary>
        /// <param name="arg0"></param>
        /// <returns></returns>
        public string Format(string arg0)
        {
            try
            {
                // ErrMsg is both template and target: "Account {0} not found" with "A1" becomes
                // "Account A1 not found", and a second call finds no placeholders left. Any
                // exception returns null and leaves ErrMsg unchanged, because the assignment never
                // runs.
                this.ErrMsg = string.Format(ErrMsg, arg0);
                return ErrMsg;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 格式化错误信息
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public string Format(params object[] args)
        {
            try
            {
                // Same in-place rule with several arguments: "{0} exceeds {1}" with 5 and 3
                // becomes "5 exceeds 3"; a template naming {2} throws and returns null.
                this.ErrMsg = string.Format(ErrMsg, args);
                return ErrMsg;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// 克隆自己
        /// </summary>
        /// <returns></returns>
        public ErrorMessage Clone()
        {
            var newErr = new ErrorMessage();
            newErr.ErrCode = this.ErrCode;
            newErr.ErrName = this.ErrName;
            newErr.ErrMsg = this.ErrMsg;
            newErr.ErrDescr = this.ErrDescr;
            return newErr;
        }
    }
}
