/*
 * Defines the request and answer messages of a per-account query. The request carries only
 * InternalAcctId, and the answer returns InternalAcctId together with a double FetchUsableAmt.
 * Each class's static constructor fills its tag list once, with the base tags first. The instance
 * constructor hands the message code to the base. Each property reads and writes one fixed slot of
 * StaticFields, and that slot number is also its DataMember Order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    using FieldNum = System.UInt16;
    using elem = System.UInt16;
    using MsgType = System.UInt32;
    using GroupType = QUABETRO.Tag;
    using FieldType = QUABETRO.Tag;

    /// <summary>
    /// 查询可提取资金
    /// </summary>
    [DataContractAttribute(Namespace = "http://hts.example/Protocol")]
    public sealed class QRYAccountFetchUsableAmtREQ : BusinessMessage<QRYAccountFetchUsableAmtREQ>
    {
        /// <summary>
        /// Paired with the answer's code 72006, one higher.
        /// </summary>
        public const MsgType MSGCODE = 72005;

        static QRYAccountFetchUsableAmtREQ()
        {
            // List<T> exposes SyncRoot only through the non-generic ICollection interface, hence
            // the cast; the lock stops two threads from appending to the list at the same time.
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                // A list that already holds entries is left untouched, so the tags are never
                // appended twice.
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<FieldNum>()
				    {
                        FieldNumbers.InternalAcctId
				    });
                }
            }
        }

        public QRYAccountFetchUsableAmtREQ() : base(MSGCODE) { }

        protected override object NewObject()
        {
            return new QRYAccountFetchUsableAmtREQ();
        }
        #region 字段定义 StaticFields

        #region 字段 静态分配/地址为5-99 InternalAcctId

        [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public Int64Field InternalAcctId
        {
            // The getter's cast throws if slot 5 holds a field of another kind; the getter, the
            // setter and Order must all keep the same number.
            get { return (Int64Field)this.StaticFields[5]; }
            set { this.SetStaticFieldValue<Int64>(5, value); }
        }

        #endregion

        #endregion
    }

    [DataContractAttribute(Namespace = "http://hts.example/Protocol")]
    public sealed class QRYAccountFetchUsableAmtANS : BusinessMessage<QRYAccountFetchUsableAmtANS>
    {
        public const MsgType MSGCODE = 72006;

        static QRYAccountFetchUsableAmtANS()
        {
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());

                    // Two own tags follow the base tags, and the properties below use slots 5 and
                    // 6 in the same order.
                    FieldTagNums.AddRange(new List<FieldNum>()
				    {
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.FetchUsableAmt
				    });
                }
            }
        }

        public QRYAccountFetchUsableAmtANS() : base(MSGCODE) { }

        protected override object NewObject()
        {
            return new QRYAccountFetchUsableAmtANS();
        }
        #region 静态字段 StaticFields

        #region 字段 静态分配/地址为5-99 InternalAcctId

        [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public Int64Field InternalAcctId
        {
            get { return (Int64Field)this.StaticFields[5]; }
            set { this.SetStaticFieldValue<Int64>(5, value); }
        }

        #endregion

        #region 字段 静态分配/地址为5-99 FetchUsableAmt

        /// <summary>
        /// 可提取可用资金
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public DoubleField FetchUsableAmt
        {
            get { return (DoubleField)this.StaticFields[6]; }
            // The type argument double pairs with the DoubleField the getter casts to, just as
            // Int64 pairs with Int64Field for slot 5.
            set { this.SetStaticFieldValue<double>(6, value); }
        }

        #endregion
        #endregion
    }
}
