/*
 * Defines a request message under code MSGCODE that adds one account field, InternalAcctId, to the
 * fields the base message supplies. The static constructor registers the tag list, and the
 * property reads and writes slot 5 of StaticFields.
 */
using System;
using System.Collections.Generic;
using QUABETRO;
using System.Runtime.Serialization;

namespace Protocol
{
    [Serializable()]
    [DataContract(Namespace = "http://protocol.example/Protocol")]
    public sealed class QRYCreditReturnCashREQ : BusinessMessage<QRYCreditReturnCashREQ>
    {
        /// <summary>
        /// 查询信用产品下可还款金额
        /// </summary>
        public const uint MSGCODE = 0x0000F62D;
        
        static QRYCreditReturnCashREQ()
        {
            // The lock on the static tag list's SyncRoot and the empty check let the list be
            // filled only once. Base tags go ahead of InternalAcctId, and a second pass appends no
            // duplicates.
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags()); //加载父类标签
                    FieldTagNums.AddRange(new List<ushort>() {
                                                                FieldNumbers.InternalAcctId,
                    });
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public QRYCreditReturnCashREQ()
            : base(MSGCODE)
        {
            
        }

        /// <summary>
        /// 创建新对象。
        /// </summary>
        protected override object NewObject()
        {
            return new QRYCreditReturnCashREQ();
        }

        /// <summary>
        /// Slot 5 and Order 5 line up with InternalAcctId, the tag registered after the base tags.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.Int64Field InternalAcctId
        { 
            get { return (QUABETRO.Int64Field)StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }

    }
}
