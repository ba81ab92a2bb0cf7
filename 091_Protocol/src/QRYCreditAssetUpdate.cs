/*
 * Defines the request and answer messages of a credit asset query. The request names an account
 * through InternalAcctId, while the answer adds no tags or properties beyond those of its base.
 * Both fill their tag list in a locked static constructor, only while the list is still empty, and
 * pass their own message code to the base constructor.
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
    /// 查询融资融券资产
    /// </summary>
    [DataContractAttribute(Namespace = "http://hts.example/Protocol")]
    public sealed class QRYCreditAssetUpdateREQ : BusinessMessage<QRYCreditAssetUpdateREQ>
    {
        /// <summary>
        /// Paired with the answer's code 72004, one higher.
        /// </summary>
        public const MsgType MSGCODE = 72003;

        static QRYCreditAssetUpdateREQ()
        {
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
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

        public QRYCreditAssetUpdateREQ() : base(MSGCODE) { }

        /// <summary>
        /// Gives the generic base a way to create a new instance of this exact type.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYCreditAssetUpdateREQ();
        }
        #region 字段定义 StaticFields

        #region 字段 静态分配/地址为5-99 InternalAcctId

        [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public Int64Field InternalAcctId
        {
            // Slot 5, the first in the range named by the region heading, holds the account id,
            // and Order 5 matches the slot.
            get { return (Int64Field)this.StaticFields[5]; }
            set { this.SetStaticFieldValue<Int64>(5, value); }
        }

        #endregion


        #endregion
    }

    [DataContractAttribute(Namespace = "http://hts.example/Protocol")]
    public sealed class QRYCreditAssetUpdateANS : BusinessMessage<QRYCreditAssetUpdateANS>
    {
        public const MsgType MSGCODE = 72004;

        static QRYCreditAssetUpdateANS()
        {
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // The own-tag list is empty, so only the base tags are registered and the
                    // class defines no properties of its own.
                    FieldTagNums.AddRange(new List<FieldNum>()
				    {

				    });
                }
            }
        }

        public QRYCreditAssetUpdateANS() : base(MSGCODE) { }

        protected override object NewObject()
        {
            return new QRYCreditAssetUpdateANS();
        }
        #region 静态字段 StaticFields

        #endregion
    }

}
