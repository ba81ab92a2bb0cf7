/*
 * Builds a request that carries pair settings: a flat run of typed fields plus a repeating group
 * of per-stock detail items. The static constructor registers the field tag order once per type.
 * Each property reads or writes the StaticFields slot whose index follows that order, starting at
 * 5 after the base fields. The nested group class and its item class share one group tag. The item
 * registers its own four tags, with no base tags, in the same order as its slot indices.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using QUABETRO;
using Protocol;

namespace PairsMessages 
{ 
    /// <summary> 
	/// 设置对冲参数 
	/// </summary> 
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYSetPairsSettingREQ : BusinessMessage<QRYSetPairsSettingREQ>
	{ 
		#region Constructor
		
		/// <summary>
		/// Constructs with MSGCODE so the base message is tagged with this request's code.
		/// </summary>
		public QRYSetPairsSettingREQ() : base(MSGCODE) { }
		
		#endregion /* Constructor */ 

		#region Implementation
		
		/// <summary>
		/// 业务编号 
		/// </summary>
		public const uint MSGCODE = 10036003;


		/// <summary>
		/// 创建对象实例.
		/// </summary>
		protected override object NewObject() { return new QRYSetPairsSettingREQ(); }
		/// <summary>
		/// Runs once per type before first use; the lock on SyncRoot keeps concurrent code that
		/// locks the same object from touching the list mid-fill.
		/// </summary>
		static QRYSetPairsSettingREQ() {
			lock (QUABETRO.Component<QRYSetPairsSettingREQ>.FieldTagNums.SyncRoot) {
				// Filling only when empty keeps a repeated run from appending the base and own
				// tags twice.
				if (QUABETRO.Component<QRYSetPairsSettingREQ>.FieldTagNums.Count == 0) {
					QUABETRO.Component<QRYSetPairsSettingREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
					// These tags follow the same order as the slot indices below: UpdateFlag first
					// maps to slot 5, SettingDetailInfos last maps to slot 25, so inserting a tag
					// mid-list means shifting every later property's index to match.
					QUABETRO.Component<QRYSetPairsSettingREQ>.FieldTagNums.AddRange(new List<UInt16>()
						{
							Protocol.FieldNumbers.UpdateFlag
							,Protocol.FieldNumbers.AuthCode
							,Protocol.FieldNumbers.PairsNo
							,Protocol.FieldNumbers.PairsName
							,Protocol.FieldNumbers.ForwardOpenPara
							,Protocol.FieldNumbers.ForwardClosePara
							,Protocol.FieldNumbers.BackwardOpenPara
							,Protocol.FieldNumbers.BackwardClosePara
							,Protocol.FieldNumbers.ForwardPara1
							,Protocol.FieldNumbers.ForwardPara2
							,Protocol.FieldNumbers.ForwardPara3
							,Protocol.FieldNumbers.BackwardPara1
							,Protocol.FieldNumbers.BackwardPara2
							,Protocol.FieldNumbers.BackwardPara3
							,Protocol.FieldNumbers.BuyPriceStrategy
							,Protocol.FieldNumbers.SellPriceStrategy
							,Protocol.FieldNumbers.ForwardOpenFlag
							,Protocol.FieldNumbers.ForwardCloseFlag
							,Protocol.FieldNumbers.BackwardOpenFlag
							,Protocol.FieldNumbers.BackwardCloseFlag
							,FieldNumbers.SettingDetailInfos
						});
				}
			}
		}
		 /// <summary>
        /// 字段11-修改标志 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 5)]
        public CharField UpdateFlag
        {
            // Slot 5 is the first after the base fields; the getter's cast throws
            // InvalidCastException if the slot holds a different field type.
            get { return (CharField)this.StaticFields[5]; }
            // Writes go through SetStaticFieldValue, as in every scalar setter here; only the
            // group setter further down assigns the array directly.
            set { SetStaticFieldValue(5, value); }
        }

		 /// <summary>
        /// 字段490-授权串 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 6)]
        public StringField AuthCode
        {
            // Slot 6 matches AuthCode as the second entry in the tag list.
            get { return (StringField)this.StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }

		 /// <summary>
        /// 字段10035009-对冲对子号 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 7)]
        public Int32Field PairsNo
        {
            // Slot 7 holds the same pair-number field that the answer message carries alone in its
            // slot 5.
            get { return (Int32Field)this.StaticFields[7]; }
            set { SetStaticFieldValue(7, value); }
        }

		 /// <summary>
        /// 字段10036002-对子名称 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 8)]
        public StringField PairsName
        {
            // Slot 8 matches the fourth own tag, PairsName.
            get { return (StringField)this.StaticFields[8]; }
            set { SetStaticFieldValue(8, value); }
        }

		 /// <summary>
        /// 字段10036021-正向初始开仓参数 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 9)]
        public DoubleField ForwardOpenPara
        {
            // Slots 9 to 12 hold the four opening and closing parameters as doubles, forward open
            // and close first, then backward.
            get { return (DoubleField)this.StaticFields[9]; }
            set { SetStaticFieldValue(9, value); }
        }

		 /// <summary>
        /// 字段10036022-正向初始平仓参数 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 10)]
        public DoubleField ForwardClosePara
        {
            // Slot 10, second of the four parameter slots.
            get { return (DoubleField)this.StaticFields[10]; }
            set { SetStaticFieldValue(10, value); }
        }

		 /// <summary>
        /// 字段10036023-反向初始开仓参数 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 11)]
        public DoubleField BackwardOpenPara
        {
            // Slot 11 begins the backward pair of parameters.
            get { return (DoubleField)this.StaticFields[11]; }
            set { SetStaticFieldValue(11, value); }
        }

		 /// <summary>
        /// 字段10036024-反向初始平仓参数 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 12)]
        public DoubleField BackwardClosePara
        {
            // Slot 12 closes the run of four parameters.
            get { return (DoubleField)this.StaticFields[12]; }
            set { SetStaticFieldValue(12, value); }
        }

		 /// <summary>
        /// 字段10036025-正向临时变量1 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 13)]
        public DoubleField ForwardPara1
        {
            // Slots 13 to 15 hold the three forward variables in name order, even though their
            // field numbers in the summaries are not consecutive; slot order follows the tag list.
            get { return (DoubleField)this.StaticFields[13]; }
            set { SetStaticFieldValue(13, value); }
        }

		 /// <summary>
        /// 字段10036027-正向临时变量2 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 14)]
        public DoubleField ForwardPara2
        {
            // Slot 14, second forward variable.
            get { return (DoubleField)this.StaticFields[14]; }
            set { SetStaticFieldValue(14, value); }
        }

		 /// <summary>
        /// 字段10036029-正向临时变量3 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 15)]
        public DoubleField ForwardPara3
        {
            // Slot 15, last forward variable before the backward ones.
            get { return (DoubleField)this.StaticFields[15]; }
            set { SetStaticFieldValue(15, value); }
        }

		 /// <summary>
        /// 字段10036026-反向临时变量1 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 16)]
        public DoubleField BackwardPara1
        {
            // Slots 16 to 18 hold the backward variables; as with the forward ones, their slots
            // follow the tag list rather than the numbers in the summaries.
            get { return (DoubleField)this.StaticFields[16]; }
            set { SetStaticFieldValue(16, value); }
        }

		 /// <summary>
        /// 字段10036028-反向临时变量2 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 17)]
        public DoubleField BackwardPara2
        {
            // Slot 17, second backward variable.
            get { return (DoubleField)this.StaticFields[17]; }
            set { SetStaticFieldValue(17, value); }
        }

		 /// <summary>
        /// 字段10036030-反向临时变量3 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 18)]
        public DoubleField BackwardPara3
        {
            // Slot 18, last of the six variable slots.
            get { return (DoubleField)this.StaticFields[18]; }
            set { SetStaticFieldValue(18, value); }
        }

		 /// <summary>
        /// 字段10036009-下单买方价格政策 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 19)]
        public StringField BuyPriceStrategy
        {
            // Slots 19 and 20 hold the buy and sell price strategies as strings.
            get { return (StringField)this.StaticFields[19]; }
            set { SetStaticFieldValue(19, value); }
        }

		 /// <summary>
        /// 字段10036010-下单卖方价格政策 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 20)]
        public StringField SellPriceStrategy
        {
            // Slot 20 follows the buy strategy directly.
            get { return (StringField)this.StaticFields[20]; }
            set { SetStaticFieldValue(20, value); }
        }

		 /// <summary>
        /// 字段10036011-正向开仓下单标志 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 21)]
        public Int16Field ForwardOpenFlag
        {
            // Slots 21 to 24 hold the four order flags as 16-bit integer fields: forward open and
            // close, then backward open and close.
            get { return (Int16Field)this.StaticFields[21]; }
            set { SetStaticFieldValue(21, value); }
        }

		 /// <summary>
        /// 字段10036012-正向平仓下单标志 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 22)]
        public Int16Field ForwardCloseFlag
        {
            // Slot 22, forward close flag.
            get { return (Int16Field)this.StaticFields[22]; }
            set { SetStaticFieldValue(22, value); }
        }

		 /// <summary>
        /// 字段10036013-反向开仓下单标志 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 23)]
        public Int16Field BackwardOpenFlag
        {
            // Slot 23, backward open flag.
            get { return (Int16Field)this.StaticFields[23]; }
            set { SetStaticFieldValue(23, value); }
        }

		 /// <summary>
        /// 字段10036014-反向平仓下单标志 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 24)]
        public Int16Field BackwardCloseFlag
        {
            // Slot 24 is the last scalar slot before the group.
            get { return (Int16Field)this.StaticFields[24]; }
            set { SetStaticFieldValue(24, value); }
        }

		 /// <summary>
        /// 自定义组-:Stock 设置描述 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 25)]
        public SettingDetailInfos SettingDetailInfosGroup
        {
            // Slot 25, the last own tag, holds the repeating group; the cast expects a
            // SettingDetailInfos instance.
            get { return (SettingDetailInfos)this.StaticFields[25]; }
            // Assigns the given group object straight into the slot rather than through
            // SetStaticFieldValue, so the slot holds this exact instance.
            set { this.StaticFields[25] = value; }
        }

        #region SettingDetailInfos group of QRYSetPairsSettingREQ

        /// <summary>
        /// Stock设置描述.
        /// </summary>
        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class SettingDetailInfos : QUABETRO.Group<SettingDetailInfos.SettingDetailInfosItem>
        {
            /// <summary>
            /// One tag identifies the group and is reused by each item's constructor, tying every
            /// item to this group.
            /// </summary>
            public static readonly QUABETRO.Tag TAGNUM = FieldNumbers.SettingDetailInfos;
            private static SettingDetailInfosItem item = new SettingDetailInfosItem();
            #region Constructor

            /// <summary>
            /// Passes TAGNUM to the base group so the group is identified by that tag.
            /// </summary>
            public SettingDetailInfos() : base(TAGNUM) { }

            #endregion /* Constructor */
            /// <summary>
            /// 创建对象实例.
            /// </summary>
            protected override object NewObject() { return new SettingDetailInfos(); }

            #region Element Item of SettingDetailInfos

            /// <summary>
            /// Element Item of SettingDetailInfos.
            /// </summary>
            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class SettingDetailInfosItem : QUABETRO.GroupItem<SettingDetailInfosItem>
            {
                /// <summary>
                /// 创建对象实例.
                /// </summary>
                protected override object NewObject() { return new SettingDetailInfosItem(); }

                #region Constructor

                /// <summary>
                /// Each item is built with the group's TAGNUM rather than a tag of its own.
                /// </summary>
                public SettingDetailInfosItem() : base(SettingDetailInfos.TAGNUM) { }

                #endregion /* Constructor */
                /// <summary>
                /// Registers the item's tags once per type; unlike the message, no base tags are
                /// added, so item slot indices start at 0.
                /// </summary>
                static SettingDetailInfosItem() {
                    lock (QUABETRO.Component<SettingDetailInfosItem>.FieldTagNums.SyncRoot) {
                        if (QUABETRO.Component<SettingDetailInfosItem>.FieldTagNums.Count == 0) {
                            // This order matches item slots 0 to 3: ExchID, StkID, OrderQty,
                            // PairsGroup.
                            QUABETRO.Component<SettingDetailInfosItem>.FieldTagNums.AddRange(new List<UInt16>()
						{
							Protocol.FieldNumbers.ExchID
							,Protocol.FieldNumbers.StkID
							,Protocol.FieldNumbers.OrderQty
							,Protocol.FieldNumbers.PairsGroup
						});
                        }
                    }
                }
                /// <summary>
                /// 字段325-交易所ID 
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public CharField ExchID
                {
                    // Slot 0 holds the exchange ID as a single character.
                    get { return (CharField)this.StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                /// <summary>
                /// 字段8-证券代码 
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField StkID
                {
                    // Slot 1 holds the security code as a string.
                    get { return (StringField)this.StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }

                /// <summary>
                /// 字段10-委托数量 
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public Int64Field OrderQty
                {
                    // Slot 2 holds the order quantity as a 64-bit integer field.
                    get { return (Int64Field)this.StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }

                /// <summary>
                /// 字段10035008-对冲组号 
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 3)]
                public Int32Field PairsGroup
                {
                    // Slot 3 holds the group number, a different field from the message-level
                    // PairsNo, per the field numbers in their summaries.
                    get { return (Int32Field)this.StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }

            }

            #endregion /* Element Item of SettingDetailInfos */ 
        }
        #endregion
		#endregion /* Implementation */
	} 
} 
