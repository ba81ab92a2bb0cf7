/*
 * Defines the answer to a futures position query, message code 1061002, which carries one
 * repeating group of position rows. The message's static constructor registers the base header
 * tags and then the single group tag. The group itself is kept in slot 5 of the message's field
 * array. The nested group wraps rows of the inner item type. The item's static constructor
 * registers twenty row tags, and each item property uses the slot whose index equals that tag's
 * position in the list. Slot index, tag order and DataMember Order move in step, so adding or
 * moving a field means changing all three together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWQRYFuturePositionANS : BusinessMessage<GWQRYFuturePositionANS>
    {
        /// <summary>
        /// The message code goes to the base constructor, so every instance made here is tagged
        /// 1061002.
        /// </summary>
        public GWQRYFuturePositionANS() : base(MSGCODE) { }
        /// <summary>
        /// Gives the generic base a way to produce a new, empty instance of this concrete sealed
        /// type.
        /// </summary>
        protected override object NewObject()
        {
            return new GWQRYFuturePositionANS();
        }
        /// <summary>
        /// Builds the message's tag list once. The lock on the list's SyncRoot keeps two threads
        /// from filling it at the same time, and the Count check means a list that is already
        /// filled gets no duplicate tags.
        /// </summary>
        static GWQRYFuturePositionANS()
        {
            lock (((ICollection)Component<GWQRYFuturePositionANS>.FieldTagNums).SyncRoot)
            {
                if (Component<GWQRYFuturePositionANS>.FieldTagNums.Count == 0)
                {
                    // Base tags are added before the group tag, and the group property below
                    // expects the group in slot 5.
                    Component<GWQRYFuturePositionANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<GWQRYFuturePositionANS>.FieldTagNums.AddRange(new List<UInt16>
                    {
                    FieldNumbers.FuturePosition
                    });
                }
            }
        }

        /// <summary>
        /// Requests and answers pair by code: this answer follows the position request 1061001, and
        /// the detail pair uses 1061003 and 1061004.
        /// </summary>
        public const UInt32 MSGCODE = 1061002;   //返回持仓信息1061002
      


        /// <summary>
        /// 持仓
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]		
	    public FuturePosition FuturePositionGroup
		{
			get { return (FuturePosition)this.StaticFields[5]; }
			// Unlike the row fields, which go through SetStaticFieldValue, the group is written
			// straight into slot 5.
			set { this.StaticFields[5]=value; }
		}  



		/// <summary>
		/// Repeating group of position rows, keyed by the same FuturePosition field number that the
		/// message registers as its only own tag.
		/// </summary>
		[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		public sealed class FuturePosition : Group<FuturePosition.FuturePositionItem>
		{
            /// <summary>
            /// Passes the group tag to the base, so the group is identified by the number listed in
            /// the message's tag list.
            /// </summary>
            public FuturePosition() : base(TAGNUM) { }
            protected override object NewObject()
            {
                return new FuturePosition();
            }
            /// <summary>
            /// Casts the shared FieldNumbers constant to the Tag type that the base constructors
            /// take.
            /// </summary>
            public static readonly QUABETRO.Tag TAGNUM = (QUABETRO.Tag)FieldNumbers.FuturePosition;
            /// <summary>
            /// Creating one item when this group type is initialised forces FuturePositionItem's
            /// static constructor to run, so the row tag list is filled early.
            /// </summary>
            static FuturePositionItem item = new FuturePositionItem();
			[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
			public sealed class FuturePositionItem : GroupItem<FuturePositionItem>
			{		
                /// <summary>
                /// Registers the row tags once, with the same lock-and-empty-check pattern as the
                /// message. List order is the slot order: ThirdSystemId is slot 0, CurrentQty is
                /// slot 5 and FIFOCost is slot 19.
                /// </summary>
                static FuturePositionItem()
                {
                    lock (((ICollection)Component<FuturePositionItem>.FieldTagNums).SyncRoot)
                    {
                        if (Component<FuturePositionItem>.FieldTagNums.Count == 0)
                        {
                            Component<FuturePositionItem>.FieldTagNums.AddRange(new List<UInt16>
                            {
                                FieldNumbers.ThirdSystemId,
                                FieldNumbers.AcctID,
                                FieldNumbers.StkID,
                                FieldNumbers.StkName,
                                FieldNumbers.BSType,
                                FieldNumbers.CurrentQty,
                                FieldNumbers.YDUsableQty,
                                FieldNumbers.TDUsableQty,
                                FieldNumbers.YDCloseFrozenQty,
                                FieldNumbers.TDCloseFrozenQty,
                                FieldNumbers.CostPrice,
                                FieldNumbers.NewPrice,
                                FieldNumbers.FloatPnL,
                                FieldNumbers.MarginUsedAmt,
                                FieldNumbers.RegID,
                                FieldNumbers.ExchID,
                                FieldNumbers.F_hedgeFlag,
                                FieldNumbers.PrevSettlementPrice,
                                FieldNumbers.TDOpenAvgPrice,
                                FieldNumbers.FIFOCost
                            });
                        }
                    }
                }
	
                /// <summary>
                /// 第三方系统单编号
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]		
		        public StringField ThirdSystemId
				{
					get { return (StringField)this.StaticFields[0]; }
					// Row fields are set through SetStaticFieldValue, and the index is the tag's
					// position in the list above.
					set { SetStaticFieldValue(0, value); }
				}  



                /// <summary>
                /// 资金账户
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]		
		        public StringField AcctID
				{
					get { return (StringField)this.StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}  



                /// <summary>
                /// 证券代码
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 2)]		
		        public StringField StkID
				{
					get { return (StringField)this.StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}  



                /// <summary>
                /// 证券名称
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 3)]		
		        public StringField StkName
				{
					get { return (StringField)this.StaticFields[3]; }
					set { SetStaticFieldValue(3, value); }
				}  



                /// <summary>
                /// 买卖方向
                /// 1.买入 2.卖出
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 4)]		
		        public CharField BSType
				{
					// Direction is held in a CharField, a single character, not a number field.
					get { return (CharField)this.StaticFields[4]; }
					set { SetStaticFieldValue(4, value); }
				}  



                /// <summary>
                /// 当前数量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 5)]		
		        public Int64Field CurrentQty
				{
					// Quantities in this row use Int64Field, and prices and amounts from slot 10
					// onward use DoubleField.
					get { return (Int64Field)this.StaticFields[5]; }
					set { SetStaticFieldValue(5, value); }
				}  



                /// <summary>
                /// 昨日拥有
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 6)]		
		        public Int64Field YDUsableQty
				{
					get { return (Int64Field)this.StaticFields[6]; }
					// Yesterday's and today's usable quantities sit in adjacent slots 6 and 7, in
					// the same order as their tags.
					set { SetStaticFieldValue(6, value); }
				}  



                /// <summary>
                /// 今日
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 7)]		
		        public Int64Field TDUsableQty
				{
					get { return (Int64Field)this.StaticFields[7]; }
					set { SetStaticFieldValue(7, value); }
				}  



                /// <summary>
                /// 昨日平仓冻结
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 8)]		
		        public Int64Field YDCloseFrozenQty
				{
					get { return (Int64Field)this.StaticFields[8]; }
					// The two close-frozen quantities, slots 8 and 9, follow the same
					// yesterday-then-today order as the usable quantities.
					set { SetStaticFieldValue(8, value); }
				}  



                /// <summary>
                /// 今日平仓冻结
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 9)]		
		        public Int64Field TDCloseFrozenQty
				{
					get { return (Int64Field)this.StaticFields[9]; }
					set { SetStaticFieldValue(9, value); }
				}  



                /// <summary>
                /// 成本价
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 10)]		
		        public DoubleField CostPrice
				{
					get { return (DoubleField)this.StaticFields[10]; }
					set { SetStaticFieldValue(10, value); }
				}  



                /// <summary>
                /// 当前价
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 11)]		
		        public DoubleField NewPrice
				{
					get { return (DoubleField)this.StaticFields[11]; }
					set { SetStaticFieldValue(11, value); }
				}  



                /// <summary>
                /// 浮盈
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 12)]		
		        public DoubleField FloatPnL
				{
					get { return (DoubleField)this.StaticFields[12]; }
					set { SetStaticFieldValue(12, value); }
				}  



                /// <summary>
                /// 占用保证金
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 13)]		
		        public DoubleField MarginUsedAmt
				{
					get { return (DoubleField)this.StaticFields[13]; }
					set { SetStaticFieldValue(13, value); }
				}  



                /// <summary>
                /// 账户股东号
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 14)]		
		        public StringField RegID
				{
					get { return (StringField)this.StaticFields[14]; }
					// RegID is slot 14, so it is the fifteenth tag in the list even though account
					// fields come first elsewhere.
					set { SetStaticFieldValue(14, value); }
				}  

                
                /// <summary>
                /// 交易所代码
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 15)]
                public CharField ExchID
                {
                    // Exchange code is a CharField, one character, while the account and security
                    // codes around it are strings.
                    get { return (CharField)this.StaticFields[15]; }
                    set { SetStaticFieldValue(15, value); }
                }



                /// <summary>
                /// 投机套保
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 16)]
                public StringField F_hedgeFlag
                {
                    // The hedge flag is typed as a string field here, not a single character.
                    get { return (StringField)this.StaticFields[16]; }
                    set { SetStaticFieldValue(16, value); }
                }



                /// <summary>
                /// 上日结算价
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 17)]
                public DoubleField PrevSettlementPrice
                {
                    get { return (DoubleField)this.StaticFields[17]; }
                    set { SetStaticFieldValue(17, value); }
                }



                /// <summary>
                /// 当日开仓均价
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 18)]
                public DoubleField TDOpenAvgPrice
                {
                    get { return (DoubleField)this.StaticFields[18]; }
                    set { SetStaticFieldValue(18, value); }
                }



                /// <summary>
                /// FIFO成本
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 19)]
                public DoubleField FIFOCost
                {
                    get { return (DoubleField)this.StaticFields[19]; }
                    // FIFOCost is the last slot, 19; a new row field would take slot 20 and must
                    // be appended to the tag list in the same place.
                    set { SetStaticFieldValue(19, value); }
                }
                /// <summary>
                /// Returns a new, empty row of this concrete type for the base to fill.
                /// </summary>
                protected override object NewObject()
			    {
				    return new FuturePositionItem();
			    }
			    /// <summary>
			    /// The row is built with the TAGNUM in scope from the enclosing group.
			    /// </summary>
			    public FuturePositionItem():base( TAGNUM ){}
			}
		}
    } 
}
