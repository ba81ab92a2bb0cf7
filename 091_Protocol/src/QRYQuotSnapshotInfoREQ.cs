/*
 * Defines the request for a real-time quote snapshot of one security, naming the quote source,
 * exchange, security code and snapshot time; the answer type in this set uses code 80114. Its four
 * tags follow the base tags in the same order as slots 5 to 8, which equal the properties' Order
 * values.
 */
using System.Collections.Generic;
using QUABETRO;
using Protocol;
using System.Runtime.Serialization;

namespace Protocol
{
    /// <summary>
    /// 实时行情快照查询，包括最近一个定时快照的行情信息以及库存快照信息
    /// </summary>
    [DataContract(Namespace = Namespace.PROT_NAMESPACE)]
    public sealed class QRYQuotSnapshotInfoREQ : BusinessMessage<QRYQuotSnapshotInfoREQ>
    {
        public QRYQuotSnapshotInfoREQ()
            :
            base(MSGCODE)
        {
            //Do nothing
        }

        static QRYQuotSnapshotInfoREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Keep this order aligned with slots 5 to 8 below.
                    FieldTagNums.AddRange(new List<ushort> { FieldNumbers.QuotationSource
						,FieldNumbers.ExchID
						,FieldNumbers.StkID
						,FieldNumbers.OccurTime
			 });
                }
            }
        }

        protected override object NewObject()
        {
            return new QRYQuotSnapshotInfoREQ();
        }

        public const uint MSGCODE = 80113U;
                     
        // 快照来源
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField QuotationSource
        {
            get
            {
                return (StringField)StaticFields[5];
            }
            set
            {
                SetStaticFieldValue(5, value);
            }
        }

        // 交易市场
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public CharField ExchID
        {
            get
            {
                return (CharField)StaticFields[6];
            }
            set
            {
                SetStaticFieldValue(6, value);
            }
        }

        // 证券代码
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public StringField StkID
        {
            get
            {
                return (StringField)StaticFields[7];
            }
            set
            {
                SetStaticFieldValue(7, value);
            }
        }

        // 快照时间(date * 1000000000 + time)表示的八位YYYYMMDD加上九位hhmmsssss
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public Int64Field OccurTime
        {
            get
            {
                // Uses the same encoding as the answer's snapshot time, date * 1000000000 + time.
                // For a time part of 143000500, which is 14:30:00.500, value % 1000000000 recovers
                // 143000500 and value / 1000000000 recovers the date.
                return (Int64Field)StaticFields[8];
            }
            set
            {
                SetStaticFieldValue(8, value);
            }
        }

    }
}
