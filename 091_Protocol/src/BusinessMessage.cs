/*
 * Defines the abstract base for business messages: five fixed field slots (error, message ID,
 * source node ID, request ID, scene) kept in the inherited StaticFields array and exposed as typed
 * properties. The static constructor registers RequestID as a required tag, each instance
 * constructor stamps a fresh request ID, and UniqueBizID joins the source node ID with that
 * request ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 业务消息
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public abstract class BusinessMessage<T> : Message<T>, IBusinessMessage
    {
        /// <summary>
        /// 业务消息的最小字段数
        /// </summary>
        protected const int MinFieldCount = 5;

        /// <summary>
        /// Runs once for each closed BusinessMessage&lt;T&gt; type, before its first use, and puts
        /// RequestID at the front of the required-tag list while holding the lock on the
        /// FieldTagNums collection.
        /// </summary>
        static BusinessMessage()
        {
            //RequestID为必备字段
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                StaticRequireFieldTagNums.Insert(0, FieldNumbers.RequestID);
            }
        }

        /// <summary>
        /// 获取业务消息的基类字段号列表
        /// </summary>
        /// <returns></returns>
        protected static List<UInt16> GetBaseFieldTags()
        {
            // The order here matches the StaticFields indexes the properties below use, from
            // ErrorMessage at 0 to Scene at 4, and the count equals MinFieldCount.
            List<UInt16> tags = new List<UInt16>();
            tags.Add(FieldNumbers.ErrorMessage);
            tags.Add(FieldNumbers.MsgUID);
            tags.Add(FieldNumbers.SourceID);
            tags.Add(FieldNumbers.RequestID);
            tags.Add(ReserveFieldNumbers.Scene);
            return tags;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="msgCode">消息标识</param>
        public BusinessMessage(UInt32 msgCode)
            : base(msgCode)
        {
            // A default ID is the sequence number times 1,000,000,000 plus the time as HHmmssfff,
            // so sequence 1 at 10:30:15.250 gives 1,000,000,000 + 103,015,250 = 1,103,015,250.
            this.RequestID = RequestIDGenarator.CreateDefaultRequestID();
        }

        /// <summary>
        /// 错误消息
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public ErrorMessage ErrorMessage
        {
            get
            {
                return (ErrorMessage)this.StaticFields[0];
            }
            set
            {
                // Unlike the other setters, this stores the object straight into slot 0 instead of
                // going through SetStaticFieldValue.
                this.StaticFields[0] = value;
            }
        }


        /// <summary>
        /// 消息的唯一标示符
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public StringField MsgUID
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
        /// 源节点的ESB节点ID
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 2)]
        public StringField SourceID
        {
            get
            {
                return (StringField)this.StaticFields[2];
            }
            set
            {
                this.SetStaticFieldValue<string>(2, value);
            }
        }


        /// <summary>
        /// 业务ID
        /// </summary>
        [DataMember(IsRequired = true, Order = 3)]
        public Int64Field RequestID
        {
            // The only member marked IsRequired in the data contract; the others are left out when
            // they hold their default value.
            get
            {
                return (Int64Field)this.StaticFields[3];
            }
            set
            {
                this.SetStaticFieldValue<Int64>(3, value);
            }
        }


        /// <summary>
        /// 业务场景路名
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 4)]
        public StringField Scene
        {
            get
            {
                return (StringField)this.StaticFields[4];
            }
            set
            {
                this.SetStaticFieldValue<string>(4, value); ;
            }
        }


        /// <summary>
        /// 唯一的业务流水号
        /// </summary>
        public string UniqueBizID
        {
            get
            {
                // A null or empty source ID takes the second branch, which still puts a hyphen
                // before the request ID; D12 asks for at least twelve digits.
                if (this.SourceID != null && (!string.IsNullOrEmpty(this.SourceID)))
                    return string.Format("{0}-{1:D12}", this.SourceID, this.RequestID);
                else

                    return "-" + string.Format("{0:D12}", this.RequestID);
            }
        }
    }
}
