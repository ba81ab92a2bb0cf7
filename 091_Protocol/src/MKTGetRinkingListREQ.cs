/*
 * Defines the request for a ranked list of securities by trade amount or trade volume. The request
 * names the exchanges, security kinds and trade types, the sort direction and a start and end rank
 * position. The static constructor fills the shared tag list once: base tags first, then this
 * message's eight tags in the same order as the properties. Those properties use slots 5 to 12,
 * equal to their DataMember Order values. Each property reads its slot by casting and writes it
 * through SetStaticFieldValue.
 */
using System.Collections.Generic;
using QUABETRO;
using Protocol;
using System.Runtime.Serialization;

namespace Protocol
{
    /// <summary>
    /// 该消息用于外部应用系统请求得到指定类型指定交易场所交易量（交易额）排名靠前或者靠后的N首证券。
    /// </summary>
    [DataContract(Namespace = Namespace.PROT_NAMESPACE)]
    public sealed class MKTGetRinkingListREQ : BusinessMessage<MKTGetRinkingListREQ>
    {
        public MKTGetRinkingListREQ()
            :
            base(MSGCODE)
        {
            //Do nothing
        }

        /// <summary>
        /// The lock serializes access to the shared list, and the Count check appends only into an
        /// empty list, so the tags are never added twice.
        /// </summary>
        static MKTGetRinkingListREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Keep this sequence in step with the properties below, which take slots 5 to
                    // 12 in the same order; a new tag needs a property with the next slot and a
                    // matching Order.
                    FieldTagNums.AddRange(new List<ushort> { FieldNumbers.RLSubscibe
						,FieldNumbers.ExchList
						,FieldNumbers.StkTypeList
						,FieldNumbers.TradeTypeList
						,FieldNumbers.RinkType
						,FieldNumbers.IsAscend
						,FieldNumbers.BeginSN
						,FieldNumbers.EndSN
			 });
                }
            }
        }

        protected override object NewObject()
        {
            // Returns a new empty instance built through the public constructor, so it carries
            // MSGCODE.
            return new MKTGetRinkingListREQ();
        }

        /// <summary>
        /// Message code passed to the base by the constructor; each request and answer type in this
        /// set has a distinct value.
        /// </summary>
        public const uint MSGCODE = 81091U;
                     
        // 是否要求数据定时发送
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public BoolField RLSubscibe
        {
            get
            {
                // With EmitDefaultValue false, the serializer leaves this member out while it
                // holds its default, so an unset subscription flag is not written.
                return (BoolField)StaticFields[5];
            }
            set
            {
                SetStaticFieldValue(5, value);
            }
        }

        // 交易场所 参照市场代码字典
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public StringField ExchList
        {
            get
            {
                return (StringField)StaticFields[6];
            }
            set
            {
                SetStaticFieldValue(6, value);
            }
        }

        // 证券种类
        // S 股票
        // B 债券
        // F 基金
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public StringField StkTypeList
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

        // 交易类型列表
        // 0 正常申报
        // 1 转让
        // 2 质押申报（沪）
        // 3 一次性配股
        // 4 申报确认
        // 5 预受要约
        // 6 预受要约撤单
        // 7 股份报盘申报
        // 8 成交申报
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public StringField TradeTypeList
        {
            get
            {
                return (StringField)StaticFields[8];
            }
            set
            {
                SetStaticFieldValue(8, value);
            }
        }

        // 排名依据，成交金额/成交量
        [DataMember(EmitDefaultValue = false, Order = 9)]
        public Int32Field RinkType
        {
            get
            {
                return (Int32Field)StaticFields[9];
            }
            set
            {
                SetStaticFieldValue(9, value);
            }
        }

        // 是否升序
        [DataMember(EmitDefaultValue = false, Order = 10)]
        public BoolField IsAscend
        {
            get
            {
                return (BoolField)StaticFields[10];
            }
            set
            {
                SetStaticFieldValue(10, value);
            }
        }

        // 本地排名的开始序号
        [DataMember(EmitDefaultValue = false, Order = 11)]
        public Int32Field BeginSN
        {
            get
            {
                return (Int32Field)StaticFields[11];
            }
            set
            {
                SetStaticFieldValue(11, value);
            }
        }

        // 本地排名的结束序号
        [DataMember(EmitDefaultValue = false, Order = 12)]
        public Int32Field EndSN
        {
            get
            {
                return (Int32Field)StaticFields[12];
            }
            set
            {
                SetStaticFieldValue(12, value);
            }
        }

    }
}
