/*
 * Defines the answer to the quote snapshot query as a single repeating group in slot 5. Each item
 * holds a snapshot time and the best bid and best ask prices. The message adds only the group tag
 * after the base tags, and its code 80114 is one above the request's 80113. Items register their
 * three tags without base tags, so their slots run 0 to 2 in Order sequence, and each item is
 * built with the group's tag.
 */
using System.Collections.Generic;
using QUABETRO;
using Protocol;
using System.Runtime.Serialization;

namespace Protocol
{
    /// <summary>
    /// 上交所和深交所接收到的行情快照信息
    /// </summary>
    [DataContract(Namespace = Namespace.PROT_NAMESPACE)]
    public sealed class QRYQuotSnapshotInfoANS : BusinessMessage<QRYQuotSnapshotInfoANS>
    {
        public QRYQuotSnapshotInfoANS()
            :
            base(MSGCODE)
        {
            //Do nothing
        }

        static QRYQuotSnapshotInfoANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort> { FieldNumbers.QuotSnapshotInfo
			 });
                }
            }
        }

        protected override object NewObject()
        {
            return new QRYQuotSnapshotInfoANS();
        }

        public const uint MSGCODE = 80114U;

        /// <summary>
        /// 行情快照信息组合（QuotSnapshotInfo）
        /// 由交易系统生成的定时行情快照信息
        /// </summary>        
        [DataContract(Namespace = Namespace.PROT_NAMESPACE)]
        public sealed class QuotSnapshotInfo : Group<QuotSnapshotInfo.QuotSnapshotInfoItem>
        {
            public QuotSnapshotInfo()
                :
                base(TAGNUM)
            {
                //Do nothing
            } 

            protected override object NewObject()
            {
	            return new QuotSnapshotInfo();
            }

            [DataContract(Namespace = Namespace.PROT_NAMESPACE)]
            public sealed class QuotSnapshotInfoItem : GroupItem<QuotSnapshotInfoItem>
            {
                static QuotSnapshotInfoItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // OccurTime, BuyPrice1 and SellPrice1 map to slots 0, 1 and 2; keep
                            // this list and the indices below aligned.
                            FieldTagNums.AddRange(new List<ushort> { 	FieldNumbers.OccurTime
						,FieldNumbers.BuyPrice1
						,FieldNumbers.SellPrice1
						 });
                        }                                    
                    }
               }

                /// <summary>
                 /// 快照时间(date * 1000000000 + time)表示的八位YYYYMMDD加上九位hhmmsssss
                 /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public Int64Field OccurTime
                {
                    get
                    {
                        // Int64 is needed because an eight-digit date times 1000000000 has
                        // seventeen digits, far beyond Int32's range. For a time of 09:30:00.000
                        // the nine-digit part is 093000000, so value % 1000000000 gives 93000000
                        // and value / 1000000000 gives the date.
                        return (Int64Field)StaticFields[0];
                    }
                    set
                    {
                        SetStaticFieldValue(0, value);
                    }
                }
        
	            /// <summary>
                 /// 买1价格
                 /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public DoubleField BuyPrice1
                {
                    get
                    {
                        return (DoubleField)StaticFields[1];
                    }
                    set
                    {
                        SetStaticFieldValue(1, value);
                    }
                }
        
	            /// <summary>
                 /// 卖1价格
                 /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public DoubleField SellPrice1
                {
                    get
                    {
                        return (DoubleField)StaticFields[2];
                    }
                    set
                    {
                        SetStaticFieldValue(2, value);
                    }
                }
      
                
                /// <summary>
                 /// 构造函数
                 /// </summary>
                public QuotSnapshotInfoItem()
                    :
                    base(TAGNUM)
                {
                    //Do nothing
                }
        
                protected override object NewObject()
                {
                    // Returns a new empty item constructed with the group's tag.
                    return new QuotSnapshotInfoItem();
                }
            }


            /// <summary>
            /// Must precede item: static initializers run in textual order and item's constructor
            /// reads TAGNUM.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.QuotSnapshotInfo;
            
            /// <summary>
            /// Building this instance while the group type initializes also runs
            /// QuotSnapshotInfoItem's static constructor.
            /// </summary>
            private static QuotSnapshotInfoItem item = new QuotSnapshotInfoItem();
        }
                     
        
        /// <summary>
        /// 行情快照信息组合（QuotSnapshotInfo）
        /// 由交易系统生成的定时行情快照信息
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public QuotSnapshotInfo QuotSnapshotInfoGroup 
        { 
            get
            {
                // The group occupies slot 5 because its tag is the only one after the base tags.
                return (QuotSnapshotInfo)StaticFields[5];
            }
            set
            { 
                // Assigned straight into the slot, unlike the scalar properties, which go through
                // SetStaticFieldValue.
                StaticFields[5] = value;
            }
        }
    }
}
