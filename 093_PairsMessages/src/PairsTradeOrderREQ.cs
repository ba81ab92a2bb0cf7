/*
 * Defines the pairs trade order request, a business message with code 10031001. It carries
 * account, pairing and spread fields plus a repeating group of order detail items. Each property
 * reads and writes a fixed slot of StaticFields, and the static constructor lists the tags in the
 * same order, so slot numbers and tag order must change together. The nested
 * PairsTradeOrderDetails group uses one tag for the group and its items, and each
 * PairsTradeOrderDetailsItem holds its own indexed fields. DataMember Order values mirror the slot
 * numbers for data-contract serialization.
 */
using System;
using System.Collections.Generic;
using QUABETRO;
using Protocol;

namespace PairsMessages
{
	/// <summary>
	/// The class is sealed and passes itself as BusinessMessage's type argument; the nested group
	/// and item types follow the same pattern with Group and GroupItem.
	/// </summary>
	[global::System.Runtime.Serialization.DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class PairsTradeOrderREQ : BusinessMessage<PairsTradeOrderREQ>
    {
        /// <summary>
        /// Const, so it can label a switch case in MessageParser.Crack. The same value goes to the
        /// base constructor and to the MessageManager registration.
        /// </summary>
        public const UInt32 MSGCODE = 10031001;
        /// <summary>
        /// Runs once for this type, before its first use, and fills FieldTagNums under the list's
        /// own lock.
        /// </summary>
        static PairsTradeOrderREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                // If the list already has entries it is left alone, so this code never appends the
                // tags twice.
                if (FieldTagNums.Count == 0)
                {
                    // Base tags fill the first slots. The properties below start at index 5, the
                    // slot of CreditInternalAcctId, which is the first tag added after the base
                    // tags.
                    FieldTagNums.AddRange(GetBaseFieldTags());

                    List<ushort> subTagNums;
                    // The order of the Add calls defines the slots: CreditInternalAcctId is slot
                    // 5, UpdateFlag is slot 19 and the PairsTradeOrderDetails group is slot 20.
                    // Inserting a tag in the middle shifts every later index the properties use.
                    subTagNums = new List<ushort>();
                    subTagNums.Add(FieldNumbers.CreditInternalAcctId);
                    subTagNums.Add(FieldNumbers.StockInternalAcctId);
                    subTagNums.Add(FieldNumbers.ArbitrageNo);
                    subTagNums.Add(FieldNumbers.BatchSerialNo);
                    subTagNums.Add(FieldNumbers.Source);
                    subTagNums.Add(FieldNumbers.Channel);
                    subTagNums.Add(FieldNumbers.PairsNo);
                    subTagNums.Add(FieldNumbers.PairsName);
                    subTagNums.Add(FieldNumbers.ArbitrageStatus);
                    subTagNums.Add(FieldNumbers.ArbitrageType);
                    subTagNums.Add(FieldNumbers.OrderQty);
                    subTagNums.Add(FieldNumbers.convertQty);
                    subTagNums.Add(FieldNumbers.OpenSpread);
                    subTagNums.Add(FieldNumbers.CloseSpread);
                    subTagNums.Add(FieldNumbers.UpdateFlag);
                    // The group's tag is listed like a plain field, so the group occupies a slot
                    // of its own.
                    subTagNums.Add(FieldNumbers.PairsTradeOrderDetails);
                    FieldTagNums.AddRange(subTagNums);
                }
            }
        }
        /// <summary>
        /// Passes MSGCODE to the base, so each new instance carries code 10031001.
        /// </summary>
        public PairsTradeOrderREQ()
            : base(MSGCODE)
        {
        }
        /// <summary>
        /// Returns a new, empty instance of this exact type for the base class to use when it needs
        /// another object of this type.
        /// </summary>
        protected override object NewObject()
        {
            return new PairsTradeOrderREQ();
        }

        #region 消息包含的字段
        ///<summary> 	
        ///<para>信用账户内部编号</para> 
        ///<para>类型:long</para> 
        ///</summary>
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
        public Int64Field CreditInternalAcctId
        {
            // The getter casts the slot to the field class; the slot must hold an Int64Field or
            // the cast throws InvalidCastException.
            get { return (Int64Field)StaticFields[5]; }
            // The setter passes slot 5 and the value to SetStaticFieldValue with Int64 as the type
            // argument; the DataMember Order above equals the slot number.
            set { SetStaticFieldValue<Int64>(5, value); }
        }
        ///<summary> 	
        ///<para>普通账户内部编号</para> 
        ///<para>类型:long</para> 
        ///</summary>
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
        public Int64Field StockInternalAcctId
        {
            get { return (Int64Field)StaticFields[6]; }
            set { SetStaticFieldValue<Int64>(6, value); }
        }
        ///<summary> 	
        ///<para>配对编号，预留字段方便以后扩展</para> 
        ///<para>类型:int</para> 
        ///</summary>
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
        public Int32Field ArbitrageNo
        {
            get { return (Int32Field)StaticFields[7]; }
            // ArbitrageNo is an Int32Field at slot 7, while BatchSerialNo at slot 8 is an
            // Int64Field. Each getter's cast and setter type argument must stay in step with the
            // field class in its slot.
            set { SetStaticFieldValue<Int32>(7, value); }
        }
        ///<summary> 	
        ///<para>批次号，预留字段方便以后扩展</para> 
        ///<para>类型:long</para> 
        ///</summary>
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
        public Int64Field BatchSerialNo
        {
            get { return (Int64Field)StaticFields[8]; }
            set { SetStaticFieldValue<Int64>(8, value); }
        }
        ///<summary> 	
        ///<para>来源渠道</para> 
        ///<para>类型:char</para> 
        ///</summary>
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 9)]
        public CharField Source
        {
            get { return (CharField)StaticFields[9]; }
            set { SetStaticFieldValue<char>(9, value); }
        }
        ///<summary> 	
        ///<para>前端渠道</para> 
        ///<para>类型:char</para> 
        ///</summary>
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 10)]
        public CharField Channel
        {
            get { return (CharField)StaticFields[10]; }
            set { SetStaticFieldValue<char>(10, value); }
        }
        ///<summary> 	
        ///<para>配对本地编号</para> 
        ///<para>类型:int</para> 
        ///</summary>
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 11)]
        public Int32Field PairsNo
        {
            get { return (Int32Field)StaticFields[11]; }
            set { SetStaticFieldValue<Int32>(11, value); }
        }
        ///<summary> 	
        ///<para>配对名称</para> 
        ///<para>类型:string</para> 
        ///</summary>
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 12)]
        public StringField PairsName
        {
            get { return (StringField)StaticFields[12]; }
            set { SetStaticFieldValue<string>(12, value); }
        }
        ///<summary> 	
        ///<para>配对状态</para> 
        ///<para>类型:short</para> 
        ///</summary>
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 13)]
        public Int16Field ArbitrageStatus
        {
            get { return (Int16Field)StaticFields[13]; }
            // ArbitrageStatus and ArbitrageType are Int16Field slots 13 and 14, and their setters
            // use Int16.
            set { SetStaticFieldValue<Int16>(13, value); }
        }
        ///<summary> 	
        ///<para>操作类别；1：开仓；2：平仓</para> 
        ///<para>类型:short</para> 
        ///</summary>
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 14)]
        public Int16Field ArbitrageType
        {
            get { return (Int16Field)StaticFields[14]; }
            set { SetStaticFieldValue<Int16>(14, value); }
        }
        ///<summary> 	
        ///<para>委托数量；</para> 
        ///<para>类型:long</para> 
        ///</summary>
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 15)]
        public Int64Field OrderQty
        {
            get { return (Int64Field)StaticFields[15]; }
            set { SetStaticFieldValue<Int64>(15, value); }
        }
        ///<summary> 	
        ///<para>可转债股票量，可转债/ETF开仓过程中，此值有效</para> 
        ///<para>类型:int</para> 
        ///</summary>
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 16)]
        public Int32Field convertQty
        {
            // convertQty is an Int32Field even though OrderQty beside it is an Int64Field, so the
            // casts differ between neighbouring slots.
            get { return (Int32Field)StaticFields[16]; }
            set { SetStaticFieldValue<Int32>(16, value); }
        }
        ///<summary> 	
        ///<para>开仓差价；价差配对时有效</para> 
        ///<para>类型:double</para> 
        ///</summary>
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 17)]
        public DoubleField OpenSpread
        {
            get { return (DoubleField)StaticFields[17]; }
            // The two spreads sit at slots 17 and 18 and are read and written through DoubleField.
            set { SetStaticFieldValue<double>(17, value); }
        }
        ///<summary> 	
        ///<para>平仓差价；价差配对时有效</para> 
        ///<para>类型:double</para> 
        ///</summary>
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 18)]
        public DoubleField CloseSpread
        {
            get { return (DoubleField)StaticFields[18]; }
            set { SetStaticFieldValue<double>(18, value); }
        }
        ///<summary> 	
        ///<para>重配对标志；P：部分配对；A：全部配对；</para> 
        ///<para>类型:char</para> 
        ///</summary>
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 19)]
        public CharField UpdateFlag
        {
            get { return (CharField)StaticFields[19]; }
            // UpdateFlag at slot 19 is the last scalar field; the group follows at slot 20.
            set { SetStaticFieldValue<char>(19, value); }
        }
        /// <summary>
        /// Unlike the scalar properties, the group setter stores the object directly in slot 20,
        /// replacing whatever group was there.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 20)]
        public PairsTradeOrderDetails PairsTradeOrderDetailsGroup
        {
            // Casting a null slot gives null rather than throwing.
            get { return (PairsTradeOrderDetails)StaticFields[20]; }
            set { StaticFields[20] = value; }
        }
        #endregion


        [global::System.Runtime.Serialization.DataContract(Namespace = "http://hts.example/Protocol")]//自动生成值：不可修改,必须放在tag定义前面；DataContract的Namespace为固定格式：http://域名/Protocol
        public sealed class PairsTradeOrderDetails : Group<PairsTradeOrderDetails.PairsTradeOrderDetailsItem>//自动生成值：不可修改
        {
            /// <summary>
            /// Passes TAGNUM, so the group is keyed by FieldNumbers.PairsTradeOrderDetails (33301),
            /// the same tag MessageManager registers for it.
            /// </summary>
            public PairsTradeOrderDetails()
                : base(TAGNUM)
            {
            }        
            /// <summary>
            /// Returns a new, empty group of this exact type.
            /// </summary>
            protected override object NewObject()//自动生成值：不可修改
            {
                return new PairsTradeOrderDetails();
            }

            #region 整数tag值：自动生成，不可修改
            /// <summary>
            /// Static initializers run in textual order, so TAGNUM is set before the item field
            /// below builds an item whose constructor reads it. Moving item above TAGNUM would give
            /// that item an unassigned tag.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.PairsTradeOrderDetails;
            #endregion

            #region 用于初始化Group中包含的FieldValuePair的的PairsTradeOrderDetailsItem
            /// <summary>
            /// Creating an item here makes PairsTradeOrderDetailsItem's static constructor run, so
            /// the item's tag list is filled as part of the group type's initialization.
            /// </summary>
            static PairsTradeOrderDetailsItem item = new PairsTradeOrderDetailsItem();
            #endregion

            [global::System.Runtime.Serialization.DataContract(Namespace = "http://hts.example/Protocol")]//自动生成值：不可修改,必须放在tag定义前面；DataContract的Namespace为固定格式：http://域名/Protocol
            public sealed class PairsTradeOrderDetailsItem : GroupItem<PairsTradeOrderDetailsItem>
            {
                /// <summary>
                /// Fills the item's tag list once, with the same lock and Count check as the
                /// message. No base tags are added here, so the thirteen tags map straight to slots
                /// 0 through 12.
                /// </summary>
                static PairsTradeOrderDetailsItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            List<ushort> subTagNums;
                            subTagNums = new List<ushort>();
                            // InternalAcctId is slot 0 and ShouldQty is slot 12. OrderQty is slot
                            // 6 here even though the same tag sits at slot 15 in the message,
                            // because slots are counted separately for each list.
                            subTagNums.Add(FieldNumbers.InternalAcctId);
                            subTagNums.Add(FieldNumbers.RegID);
                            subTagNums.Add(FieldNumbers.ExchID);
                            subTagNums.Add(FieldNumbers.StkID);
                            subTagNums.Add(FieldNumbers.BSType);
                            subTagNums.Add(FieldNumbers.OrderPrice);
                            subTagNums.Add(FieldNumbers.OrderQty);
                            subTagNums.Add(FieldNumbers.OrderTypeFlag);
                            subTagNums.Add(FieldNumbers.OrderTypeDetailFlag);
                            subTagNums.Add(FieldNumbers.ByPatchSerialNo);
                            subTagNums.Add(FieldNumbers.MktOrderFlag);
                            subTagNums.Add(FieldNumbers.PairsGroup);
                            subTagNums.Add(FieldNumbers.ShouldQty);
                            FieldTagNums.AddRange(subTagNums);
                        }
                    }
                }
                /// <summary>
                /// Each item carries the parent group's TAGNUM, which ties it to the
                /// PairsTradeOrderDetails group.
                /// </summary>
                public PairsTradeOrderDetailsItem()
                    : base(PairsTradeOrderDetails.TAGNUM)
                {
                }
                protected override object NewObject()
                {
                    return new PairsTradeOrderDetailsItem();
                }
			    #region 字段内容： 自动生成不可修改
                ///<summary> 	
                ///<para>交易账户idUID</para> 
                ///<para>类型:Int64</para> 
                ///</summary>
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
                public Int64Field InternalAcctId
                {
                    get { return (Int64Field)StaticFields[0]; }
                    set { SetStaticFieldValue<Int64>(0, value); }
                }
                ///<summary> 	
                ///<para>登记id</para> 
                ///<para>类型:string</para> 
                ///</summary>
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField RegID
                {
                    get { return (StringField)StaticFields[1]; }
                    set { SetStaticFieldValue<string>(1, value); }
                }
                ///<summary> 	
                ///<para>交易市场代码:转换 1：上海    2：深圳</para> 
                ///<para>类型:char</para> 
                ///</summary>
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
                public CharField ExchID
                {
                    get { return (CharField)StaticFields[2]; }
                    // ExchID and BSType are CharField slots 2 and 4, and both are set with char.
                    set { SetStaticFieldValue<char>(2, value); }
                }
                ///<summary> 	
                ///<para>证券代码</para> 
                ///<para>类型:string</para> 
                ///</summary>
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 3)]
                public StringField StkID
                {
                    get { return (StringField)StaticFields[3]; }
                    set { SetStaticFieldValue<string>(3, value); }
                }
                ///<summary> 	
                ///<para>买卖类别：转换 B 买  S 卖</para> 
                ///<para>类型:char</para> 
                ///</summary>
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 4)]
                public CharField BSType
                {
                    get { return (CharField)StaticFields[4]; }
                    set { SetStaticFieldValue<char>(4, value); }
                }
                ///<summary> 	
                ///<para>委托价格：要求是整数</para> 
                ///<para>类型:double</para> 
                ///</summary>
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
                public DoubleField OrderPrice
                {
                    // OrderPrice is read through DoubleField at slot 5; the double type argument
                    // in the setter matches that field class.
                    get { return (DoubleField)StaticFields[5]; }
                    set { SetStaticFieldValue<double>(5, value); }
                }
                ///<summary> 	
                ///<para>委托数量</para> 
                ///<para>类型:long</para> 
                ///</summary>
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
                public Int64Field OrderQty
                {
                    get { return (Int64Field)StaticFields[6]; }
                    // The item's setters use C# keyword aliases such as long and int, which are
                    // the same types as the Int64 and Int32 used in the outer message.
                    set { SetStaticFieldValue<long>(6, value); }
                }
                ///<summary> 	
                ///<para>委托类型：转换：1：A证券普通委托；  2：B证券信用委托；</para> 
                ///<para>类型:string</para> 
                ///</summary>
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
                public StringField OrderTypeFlag
                {
                    get { return (StringField)StaticFields[7]; }
                    set { SetStaticFieldValue<string>(7, value); }
                }
                ///<summary> 	
                ///<para>委托类型详细标志：转换：0：非融资融券；1：信用交易融资买入；2：信用交易融券卖出；3：信用交易卖券还款；4：信用交易买券还券；5：信用交易直接还款；6：信用交易直接还券</para> 
                ///<para>类型:string</para> 
                ///</summary>
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
                public StringField OrderTypeDetailFlag
                {
                    get { return (StringField)StaticFields[8]; }
                    set { SetStaticFieldValue<string>(8, value); }
                }
                ///<summary> 	
                ///<para>配对流水</para> 
                ///<para>类型:long</para> 
                ///</summary>
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 9)]
                public Int64Field ByPatchSerialNo
                {
                    get { return (Int64Field)StaticFields[9]; }
                    // ByPatchSerialNo at slot 9 is an Int64Field and is set with long.
                    set { SetStaticFieldValue<long>(9, value); }
                }
                ///<summary> 	
                ///<para>市价委托标志 转换成本地类型： 1 限价委托 5 市价委托  </para> 
                ///<para>类型:char</para> 
                ///</summary>
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 10)]
                public CharField MktOrderFlag
                {
                    get { return (CharField)StaticFields[10]; }
                    set { SetStaticFieldValue<char>(10, value); }
                }
                ///<summary> 	
                ///<para>*价差配对时才有意义 1 股票组  2 期货组</para> 
                ///<para>类型:int</para> 
                ///</summary>
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 11)]
                public Int32Field PairsGroup
                {
                    get { return (Int32Field)StaticFields[11]; }
                    // PairsGroup and ShouldQty, at slots 11 and 12, close the item. A new item
                    // field needs its tag appended at the end of the static list and the next slot
                    // number here.
                    set { SetStaticFieldValue<int>(11, value); }
                }
                ///<summary> 	
                ///<para>*价差配对预分配数量</para> 
                ///<para>类型:long</para> 
                ///</summary>
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 12)]
                public Int64Field ShouldQty
                {
                    get { return (Int64Field)StaticFields[12]; }
                    set { SetStaticFieldValue<long>(12, value); }
                }
                #endregion

            }
        }
    }
}
