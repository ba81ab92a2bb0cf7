/*
 * Defines a reply message holding one repeating group of per-contract margin items. Each item has
 * an exchange, a contract, a sort position, a fee type, two margin rates, a margin amount and a
 * value type. The static constructors register the message's base tags plus the group tag, and the
 * item's eight tags in slot order. Properties map typed fields to fixed StaticFields indexes.
 * Items are built with the group's TAGNUM, so the group and its items share a tag.
 */
using System;
using QUABETRO;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Protocol {

	//* 17007. *QRYOptionStockCustMarginANS
	[DataContractAttribute(Namespace= "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYOptionStockCustMarginANS : BusinessMessage<QRYOptionStockCustMarginANS> {
		public const uint MSGCODE = 32036;
		/// <summary>
		/// Each closed Component&lt;T&gt; has its own static FieldTagNums. Locking its SyncRoot and
		/// filling it only while Count is zero ensures the tags are added once.
		/// </summary>
		static QRYOptionStockCustMarginANS() {
			lock (((System.Collections.ICollection)Component<QRYOptionStockCustMarginANS>.FieldTagNums).SyncRoot) {
				if (Component<QRYOptionStockCustMarginANS>.FieldTagNums.Count == 0) {
					Component<QRYOptionStockCustMarginANS>.FieldTagNums.AddRange(BusinessMessage<QRYOptionStockCustMarginANS>.GetBaseFieldTags());
					Component<QRYOptionStockCustMarginANS>.FieldTagNums.AddRange(new List<ushort>(){FieldNumbers.AcctOptionStockMarginInfo});
				}
			}
		}
		/// <summary>
		/// Hands MSGCODE to the base constructor so each new instance carries this message code.
		/// </summary>
		public QRYOptionStockCustMarginANS()
            : 
			base(MSGCODE) {
		}
        /// <summary>
        /// Gives the base class a new, empty instance of exactly this type.
        /// </summary>
        protected override object NewObject() {
            return new QRYOptionStockCustMarginANS();
        }

//* 客户-保证金（收取率）查询
        [DataMemberAttribute(EmitDefaultValue = false, Order= 5)]
        public AcctOptionStockMarginInfo AcctOptionStockMarginInfoGroup {
			get {
				// The group occupies slot 5, matching Order 5. Its setter assigns the slot
				// directly, while item fields use SetStaticFieldValue.
				return (AcctOptionStockMarginInfo)StaticFields[5];
			}
			set {
				StaticFields[5] = value;
			}
		}
	
		#region Groups
		/// <summary>
		/// Repeating group of AcctOptionStockMarginInfoItem. The same TAGNUM is passed by this
		/// constructor and by every item's constructor.
		/// </summary>
		[DataContractAttribute(Namespace= "http://hts.dorsanex.com/Protocol")]
			public sealed class AcctOptionStockMarginInfo : Group<AcctOptionStockMarginInfo.AcctOptionStockMarginInfoItem> {
				public AcctOptionStockMarginInfo():base(TAGNUM) {}
        		protected override object NewObject() {
            		return new AcctOptionStockMarginInfo();
        		}
				/// <summary>
				/// Tag number. Defines an List in the scope of a message
				/// </summary>
				public static readonly Tag TAGNUM = (Tag)FieldNumbers.AcctOptionStockMarginInfo;
				//- Getters return item squence members (fields or components) by enum name (tag number) --

				//--- Item of a list. Defines an List items length and members
				private static AcctOptionStockMarginInfoItem item = new AcctOptionStockMarginInfoItem();
				/// <summary>
				/// The static item field above instantiates this type, which runs its static
				/// constructor and fills the item tag list as the group's static fields initialize.
				/// </summary>
				[DataContractAttribute(Namespace= "http://hts.dorsanex.com/Protocol")]
				public sealed class AcctOptionStockMarginInfoItem : GroupItem<AcctOptionStockMarginInfoItem> {
					static AcctOptionStockMarginInfoItem() {
						lock (((System.Collections.ICollection)Component<AcctOptionStockMarginInfoItem>.FieldTagNums).SyncRoot) {
							if (Component<AcctOptionStockMarginInfoItem>.FieldTagNums.Count == 0) {
								// Tag order matches slot order: ExchID at 0, F_productId 1,
								// sortSerial 2, FeeType 3, MarginRate1 4, MarginRate2 5, MarginAmt
								// 6, ValueType 7.
								Component<AcctOptionStockMarginInfoItem>.FieldTagNums.AddRange(new List<ushort>(){
								FieldNumbers.ExchID
								//Exchangeclass.ID
								//交易所
								, FieldNumbers.F_productId
								//InstrumentID
								//合约
								, FieldNumbers.sortSerial
								//order
								//顺序
								, FieldNumbers.FeeType
								//type
								//费用类型
								, FieldNumbers.MarginRate1
								//LongMarginRatio
								//多头保证金
								, FieldNumbers.MarginRate2
								//ShortMarginRatio
								//空头保证金
								, FieldNumbers.MarginAmt
								//MarginAmt
								, FieldNumbers.ValueType
								//0-AndType： 0表示‘取两者最大’；1表示‘取两者之和’
							});
						}
					}
				}
        			/// <summary>
        			/// Getters cast the slot at a fixed index and setters call SetStaticFieldValue.
        			/// With EmitDefaultValue false, null fields are not serialized.
        			/// </summary>
        			[DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
        			public CharField ExchID {
					get {
						return (CharField)StaticFields[0];
					}
					set {
						SetStaticFieldValue(0, value);
					}
				}
        			[DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        			public StringField F_productId {
					get {
						return (StringField)StaticFields[1];
					}
					set {
						SetStaticFieldValue(1, value);
					}
				}
        			[DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
        			public Int32Field sortSerial {
					get {
						return (Int32Field)StaticFields[2];
					}
					set {
						SetStaticFieldValue(2, value);
					}
				}
        			[DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
        			public CharField FeeType {
					get {
						return (CharField)StaticFields[3];
					}
					set {
						SetStaticFieldValue(3, value);
					}
				}
        			/// <summary>
        			/// Unlike the single MarginRate in the futures reply item, this item carries
        			/// two rates, so every field after it shifts up one slot.
        			/// </summary>
        			[DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
        			public DoubleField MarginRate1 {
					get {
						return (DoubleField)StaticFields[4];
					}
					set {
						SetStaticFieldValue(4, value);
					}
				}
        			[DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        			public DoubleField MarginRate2 {
					get {
						return (DoubleField)StaticFields[5];
					}
					set {
						SetStaticFieldValue(5, value);
					}
				}
        			[DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        			public DoubleField MarginAmt {
					get {
						return (DoubleField)StaticFields[6];
					}
					set {
						SetStaticFieldValue(6, value);
					}
				}
        			/// <summary>
        			/// Slot 7 is the last one. A field added after it needs slot 8, Order 8 and its
        			/// tag appended at the end of the list above.
        			/// </summary>
        			[DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
        			public Int16Field ValueType {
					get {
						return (Int16Field)StaticFields[7];
					}
					set {
						SetStaticFieldValue(7, value);
					}
				}
        		protected override object NewObject() {
            		return new AcctOptionStockMarginInfoItem();
        		}
					/// <summary>
					/// TAGNUM here is the enclosing group's static tag.
					/// </summary>
					public AcctOptionStockMarginInfoItem():base(TAGNUM) {}
    }
    }
#endregion
}
}
