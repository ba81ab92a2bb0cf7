/*
 * Defines the answer to a futures position detail query, message code 1061004, whose rows are
 * fills rather than summed positions. It follows the same pattern as the position answer. The
 * static constructor registers the base tags and one group tag, and the group lives in slot 5. The
 * nested item registers sixteen row tags. Each item property reads and writes the slot whose index
 * is that tag's position in the list, from AcctID at 0 to OptionUsedAssureFlag at 15. Keep list
 * order, slot index and DataMember Order in step when changing a field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWQRYFuturePositionDetailANS : BusinessMessage<GWQRYFuturePositionDetailANS>
    {
        /// <summary>
        /// The detail answer code 1061004 is handed to the base, one above its request 1061003.
        /// </summary>
        public GWQRYFuturePositionDetailANS() : base(MSGCODE) { }
        /// <summary>
        /// Gives the generic base a new, empty detail answer of this concrete type.
        /// </summary>
        protected override object NewObject()
        {
            return new GWQRYFuturePositionDetailANS();
        }
        /// <summary>
        /// Fills the tag list only if it is empty. The lock on SyncRoot keeps concurrent type
        /// initialisation from adding the tags twice.
        /// </summary>
        static GWQRYFuturePositionDetailANS()
        {
            lock (((ICollection)Component<GWQRYFuturePositionDetailANS>.FieldTagNums).SyncRoot)
            {
                if (Component<GWQRYFuturePositionDetailANS>.FieldTagNums.Count == 0)
                {
                    // Base tags come first, and the detail group tag follows them, matching the
                    // group property's slot 5.
                    Component<GWQRYFuturePositionDetailANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<GWQRYFuturePositionDetailANS>.FieldTagNums.AddRange(new List<UInt16>
                    {
                    FieldNumbers.FuturePositionDetail
                    });
                }
            }
        }

        public const UInt32 MSGCODE = 1061004;  //返回持仓明细1061004
       
     


        /// <summary>
        /// 持仓明细
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]		
	    public FuturePositionDetail FuturePositionDetailGroup
		{
			get { return (FuturePositionDetail)this.StaticFields[5]; }
			// The group goes straight into slot 5, while the row fields below use
			// SetStaticFieldValue.
			set { this.StaticFields[5]=value; }
		}  



		/// <summary>
		/// Repeating group of fill rows, keyed by the FuturePositionDetail field number registered
		/// in the message's tag list.
		/// </summary>
		[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		public sealed class FuturePositionDetail : Group<FuturePositionDetail.FuturePositionDetailItem>
		{
            /// <summary>
            /// Passes the group tag to the base so this group matches the tag the message
            /// registers.
            /// </summary>
            public FuturePositionDetail() : base(TAGNUM) { }
            protected override object NewObject()
            {
                return new FuturePositionDetail();
            }
            /// <summary>
            /// Casts the shared field number to the Tag type the base constructors expect.
            /// </summary>
            public static readonly QUABETRO.Tag TAGNUM = (QUABETRO.Tag)FieldNumbers.FuturePositionDetail;
            /// <summary>
            /// Building one item here runs FuturePositionDetailItem's static constructor, filling
            /// the row tag list when this group type is initialised.
            /// </summary>
            static FuturePositionDetailItem item = new FuturePositionDetailItem();
			[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
			public sealed class FuturePositionDetailItem : GroupItem<FuturePositionDetailItem>
			{		
                /// <summary>
                /// Registers sixteen row tags once, under a lock, and skips the work if the list is
                /// already filled. The order here fixes each property's slot, for example KnockCode
                /// is 4 and BSType is 9.
                /// </summary>
                static FuturePositionDetailItem()
                {
                    lock (((ICollection)Component<FuturePositionDetailItem>.FieldTagNums).SyncRoot)
                    {
                        if (Component<FuturePositionDetailItem>.FieldTagNums.Count == 0)
                        {
                            Component<FuturePositionDetailItem>.FieldTagNums.AddRange(new List<UInt16>
                            {
                                FieldNumbers.AcctID,
                                FieldNumbers.RegID,
                                FieldNumbers.ExchID,
                                FieldNumbers.StkID,
                                FieldNumbers.KnockCode,
                                FieldNumbers.KnockQty,
                                FieldNumbers.KnockPrice,
                                FieldNumbers.KnockAmt,
                                FieldNumbers.KnockTime,
                                FieldNumbers.BSType,
                                FieldNumbers.F_hedgeFlag,
                                FieldNumbers.CloseKnockCode,
                                FieldNumbers.CloseKnockTime,
                                FieldNumbers.UnKnockQty,
                                FieldNumbers.CurrencyID,
                                FieldNumbers.OptionUsedAssureFlag
                            });
                        }
                    }
                }
	
                /// <summary>
                /// 资金账户
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]		
		        public StringField AcctID
				{
					get { return (StringField)this.StaticFields[0]; }
					// Each setter goes through SetStaticFieldValue with the slot equal to the
					// tag's position, so AcctID, listed first, is slot 0.
					set { SetStaticFieldValue(0, value); }
				}  



                /// <summary>
                /// 账户股东号
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]		
		        public StringField RegID
				{
					get { return (StringField)this.StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}  



                /// <summary>
                /// 交易所代码
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 2)]		
		        public CharField ExchID
				{
					get { return (CharField)this.StaticFields[2]; }
					// Exchange code is a single-character CharField, as in the position answer.
					set { SetStaticFieldValue(2, value); }
				}  



                /// <summary>
                /// 证券代码
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 3)]		
		        public StringField StkID
				{
					get { return (StringField)this.StaticFields[3]; }
					set { SetStaticFieldValue(3, value); }
				}  



                /// <summary>
                /// 成交编号
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 4)]		
		        public StringField KnockCode
				{
					get { return (StringField)this.StaticFields[4]; }
					set { SetStaticFieldValue(4, value); }
				}  



                /// <summary>
                /// 本次成交数量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 5)]		
		        public Int64Field KnockQty
				{
					// Fill quantity is an Int64Field, while fill price and amount in slots 6 and 7
					// are DoubleField.
					get { return (Int64Field)this.StaticFields[5]; }
					set { SetStaticFieldValue(5, value); }
				}  



                /// <summary>
                /// 成交均价
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 6)]		
		        public DoubleField KnockPrice
				{
					get { return (DoubleField)this.StaticFields[6]; }
					set { SetStaticFieldValue(6, value); }
				}  



                /// <summary>
                /// 成交金额
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 7)]		
		        public DoubleField KnockAmt
				{
					get { return (DoubleField)this.StaticFields[7]; }
					set { SetStaticFieldValue(7, value); }
				}  



                /// <summary>
                /// 成交时间
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 8)]		
		        public Int64Field KnockTime
				{
					// Fill time is carried as an Int64Field, not a date type, and the close fill
					// time in slot 12 uses the same type.
					get { return (Int64Field)this.StaticFields[8]; }
					set { SetStaticFieldValue(8, value); }
				}  



                /// <summary>
                /// 买卖方向
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 9)]		
		        public CharField BSType
				{
					get { return (CharField)this.StaticFields[9]; }
					// BSType is slot 9 here but slot 4 in the position row, so slots are local to
					// each item type.
					set { SetStaticFieldValue(9, value); }
				}  


                /// <summary>
                /// 投机套保
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 10)]
                public StringField F_hedgeFlag
                {
                    get { return (StringField)this.StaticFields[10]; }
                    // The hedge flag is a string field, matching its type in the position row.
                    set { SetStaticFieldValue(10, value); }
                }
                /// <summary>
                /// 平仓成交编号
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 11)]
                public StringField CloseKnockCode
                {
                    get { return (StringField)this.StaticFields[11]; }
                    // Closing-fill fields take slots 11 to 13, after the opening fill fields.
                    set { SetStaticFieldValue(11, value); }
                }
                /// <summary>
                /// 平仓成交时间
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 12)]
                public Int64Field CloseKnockTime
                {
                    get { return (Int64Field)this.StaticFields[12]; }
                    set { SetStaticFieldValue(12, value); }
                }
                /// <summary>
                /// 平仓未成交数量
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 13)]
                public Int64Field UnKnockQty
                {
                    get { return (Int64Field)this.StaticFields[13]; }
                    set { SetStaticFieldValue(13, value); }
                }
                /// <summary>
                /// 货币种类
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 14)]
                public StringField CurrencyID
                {
                    get { return (StringField)this.StaticFields[14]; }
                    // Currency is a string field in slot 14 of the row.
                    set { SetStaticFieldValue(14, value); }
                }
                /// <summary>
                /// 使用保证金购买标志
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 15)]
                public Int16Field OptionUsedAssureFlag
                {
                    get { return (Int16Field)this.StaticFields[15]; }
                    // The flag is an Int16Field, the only 16-bit field in the row.
                    set { SetStaticFieldValue(15, value); }
                }
                /// <summary>
                /// Returns a new, empty fill row of this concrete type.
                /// </summary>
                protected override object NewObject()
			    {
				    return new FuturePositionDetailItem();
			    }
			    /// <summary>
			    /// The row is constructed with the TAGNUM in scope from the enclosing detail group.
			    /// </summary>
			    public FuturePositionDetailItem():base( TAGNUM ){}
			}
		}
    } 
}
