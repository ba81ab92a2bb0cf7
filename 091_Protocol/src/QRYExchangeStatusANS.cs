/*
 * Defines the answer to the exchange status query as a single repeating group. Each item carries
 * one exchange's id, its per-system status characters and the id of the related third-party
 * trading system. Its code 80112 is one above the request's 80111. The message registers the base
 * tags plus the group tag, so the group sits in slot 5. The item registers its own three tags with
 * no base tags, so item slots start at 0, and each item is constructed with the group's tag.
 */
using System.Collections.Generic;
using QUABETRO;
using Protocol;
using System.Runtime.Serialization;

namespace Protocol
{
    /// <summary>
    /// 交易市场状态查询，查询指定市场的交易状态信息
    /// </summary>
    [DataContract(Namespace = Namespace.PROT_NAMESPACE)]
    public sealed class QRYExchangeStatusANS : BusinessMessage<QRYExchangeStatusANS>
    {
        public QRYExchangeStatusANS()
            :
            base(MSGCODE)
        {
            //Do nothing
        }

        static QRYExchangeStatusANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort> { FieldNumbers.ExchangeStatusInfo
			 });
                }
            }
        }

        protected override object NewObject()
        {
            return new QRYExchangeStatusANS();
        }

        public const uint MSGCODE = 80112U;

        /// <summary>
        /// 交易市场状态信息组合(ExchangeStatusInfo)
        /// 市场的交易状态信息，包括交易日是否结束标志、对应交易系统、交易阶段等，每个交易日一个市场一条记录。
        /// </summary>        
        [DataContract(Namespace = Namespace.PROT_NAMESPACE)]
        public sealed class ExchangeStatusInfo : Group<ExchangeStatusInfo.ExchangeStatusInfoItem>
        {
            public ExchangeStatusInfo()
                :
                base(TAGNUM)
            {
                //Do nothing
            } 

            protected override object NewObject()
            {
	            return new ExchangeStatusInfo();
            }

            [DataContract(Namespace = Namespace.PROT_NAMESPACE)]
            public sealed class ExchangeStatusInfoItem : GroupItem<ExchangeStatusInfoItem>
            {
                /// <summary>
                /// Fills only the item's tag list and leaves out GetBaseFieldTags, which is why
                /// ExchID, MarketStatus and ThirdSystemId sit in slots 0, 1 and 2, matching Order 0
                /// to 2.
                /// </summary>
                static ExchangeStatusInfoItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<ushort> { 	FieldNumbers.ExchID
						,FieldNumbers.MarketStatus
						,FieldNumbers.ThirdSystemId
						 });
                        }                                    
                    }
               }

                /// <summary>
                 /// 交易市场ID
                 /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public CharField ExchID
                {
                    get
                    {
                        return (CharField)StaticFields[0];
                    }
                    set
                    {
                        SetStaticFieldValue(0, value);
                    }
                }
        
	            /// <summary>
                 /// 市场交易状态,用于表示市场在交易系统中的市场状态。按每个字节对应一个交易系统，字段值由数字 “0”字符和大写英文字母组成。若遇到新的交易系统，则依次向后扩展。各字节取值及含义如下：
                 /// ‘ Z’ - 已收盘；  
                 /// ‘E’ – 已调度（尚未开始集合竞价）；
                 ///  'P' - 集合竞价前已闭市(半闭市，暂停交易，模拟撮合）
                 /// ’S’ – 集合竞价（已开始集合竞价）；
                 ///  'Q' - 集合竞价后已闭市(半闭市，暂停交易，模拟撮合）
                 /// ’M’ – 集合竞价已撮合（成交已确认）；
                 /// ’C’ – 收盘集合竞价（取消交易）；  
                 /// ‘B’ – 开市（连续交易）；
                 ///  'c' - 连续交易撮合开始（开市后第一次竞价开始） 
                 /// ’U’ - 停牌（停牌中交易）；
                 /// ’G’ - 波动性中断（盘中集合竞价阶段）
                 /// ’H’ - 临时停牌（所有品种停牌）
                 /// ’T’ – 停市（市场停市）。
                 ///
                 /// 竞价期间交易节数（因目前各个交易系统上市品种差异，由行情服务器转换得到）。所谓的竞价期间交易节是指根据本交易日市场上的品种涵盖交易时段种类数目对集合竞价以及连续交易时间的一个相对划分。如本交易日市场上有涵盖了集合竞价阶段和未涵盖集合竞价阶段的品种，那么交易信息中所有的集合竞价时段都被定义为0，z之间节属于普通连续交易时间
                 /// 续0 震荡正常预警前 1
                 /// 续0 震荡正常预警期间 2
                 /// 续0 震荡异常预警前 3
                 /// 续0 震荡异常预警期间 4
                 /// 0 竞价正常预警前 5
                 /// z 关盘 6、11
                 /// J 集合竞价异常停止 7
                 /// H 开盘前临时停牌 8
                 /// j 盘中集合竞价开始 9
                 /// k 盘中集合竞价成交 10
                 /// z 休市 13
                 /// z 交易结束 14
                 /// z 非交易日 15、17
                 /// ’D’ - 第三交易系统状态，后续依次扩展上海H股收盘信息 
                 /// ’d’ - 第三交易系统状态，后续依次扩展上海H股开市前状态信息。
                 /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField MarketStatus
                {
                    get
                    {
                        // Read the value by position: character 0 is the first trading system's
                        // state and character 1 the next. Going by the table above, a string such
                        // as "BZ" means the first system is in continuous trading and the second
                        // is closed.
                        return (StringField)StaticFields[1];
                    }
                    set
                    {
                        SetStaticFieldValue(1, value);
                    }
                }
        
	            /// <summary>
                 /// 市场对应的第三方交易系统Id
                 /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public StringField ThirdSystemId
                {
                    get
                    {
                        return (StringField)StaticFields[2];
                    }
                    set
                    {
                        SetStaticFieldValue(2, value);
                    }
                }
      
                
                /// <summary>
                 /// 构造函数
                 /// </summary>
                public ExchangeStatusInfoItem()
                    :
                    base(TAGNUM)
                {
                    //Do nothing
                }
        
                /// <summary>
                /// Returns a new empty item through the public constructor, so it carries the
                /// group's tag.
                /// </summary>
                protected override object NewObject()
                {
                    return new ExchangeStatusInfoItem();
                }
            }


            /// <summary>
            /// Must stay above item: static initializers run top to bottom, and item's constructor
            /// reads TAGNUM through base(TAGNUM), so reordering would build item before TAGNUM is
            /// assigned.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.ExchangeStatusInfo;
            
            /// <summary>
            /// Constructing this instance during the group type's static initialization also
            /// triggers the item type's static constructor, so the item tag list is filled early.
            /// </summary>
            private static ExchangeStatusInfoItem item = new ExchangeStatusInfoItem();
        }
                     
        
        /// <summary>
        /// 交易市场状态信息组合(ExchangeStatusInfo)
        /// 市场的交易状态信息，包括交易日是否结束标志、对应交易系统、交易阶段等，每个交易日一个市场一条记录。
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public ExchangeStatusInfo ExchangeStatusInfoGroup 
        { 
            get
            {
                // Returns the group held in slot 5, matching Order 5 and the single tag added
                // after the base tags.
                return (ExchangeStatusInfo)StaticFields[5];
            }
            set
            { 
                // Unlike the scalar properties, the group is stored by writing the slot directly
                // instead of calling SetStaticFieldValue.
                StaticFields[5] = value;
            }
        }
    }
}
