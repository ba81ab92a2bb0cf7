/*
 * Defines a reply message that carries one repeating group, where each group item describes a
 * margin setting for one contract. Each item holds an exchange, a contract, a sort position, a fee
 * type, a single margin rate, a margin amount and a value type. The static constructors build the
 * per-type tag lists: the message's base tags come first, then the group tag, and the item tags
 * follow the item's slot order. Each property reads and writes a typed field at a fixed
 * StaticFields index. Items get the group's TAGNUM through their constructor, so a group and its
 * items share one tag.
 */
using System;
using QUABETRO;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Protocol {

	//* 17003. *QRYOptionFutCustMarginANS
	[DataContractAttribute(Namespace= "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYOptionFutCustMarginANS : BusinessMessage<QRYOptionFutCustMarginANS> {
		public const uint MSGCODE = 32032;
		static QRYOptionFutCustMarginANS() {
			// FieldTagNums is a static member of a generic class, so each closed type such as
			// Component<QRYOptionFutCustMarginANS> has its own list. The lock on its SyncRoot and
			// the Count check mean tags are added only while the list is empty, so they are never
			// appended twice.
			lock (((System.Collections.ICollection)Component<QRYOptionFutCustMarginANS>.FieldTagNums).SyncRoot) {
				if (Component<QRYOptionFutCustMarginANS>.FieldTagNums.Count == 0) {
					Component<QRYOptionFutCustMarginANS>.FieldTagNums.AddRange(BusinessMessage<QRYOptionFutCustMarginANS>.GetBaseFieldTags());
					Component<QRYOptionFutCustMarginANS>.FieldTagNums.AddRange(new List<ushort>(){FieldNumbers.AcctOptionFutMarginInfo});
				}
			}
		}
		/// <summary>
		/// Passes MSGCODE to the base constructor, so every instance made here carries this message
		/// code.
		/// </summary>
		public QRYOptionFutCustMarginANS()
            : 
			base(MSGCODE) {
		}
        /// <summary>
        /// Returns a fresh, empty instance of this concrete type through the base class's override
        /// point.
        /// </summary>
        protected override object NewObject() {
            return new QRYOptionFutCustMarginANS();
        }

//* 客户-保证金（收取率）查询
        [DataMemberAttribute(EmitDefaultValue = false, Order= 5)]
        public AcctOptionFutMarginInfo AcctOptionFutMarginInfoGroup {
			get {
				// Slot 5 is the message's first own slot and matches DataMember Order 5. The
				// setter stores the group object straight into the slot instead of calling
				// SetStaticFieldValue, which the scalar fields use.
				return (AcctOptionFutMarginInfo)StaticFields[5];
			}
			set {
				StaticFields[5] = value;
			}
		}
	
		#region Groups
		/// <summary>
		/// Both the group's constructor and each item's constructor pass TAGNUM, so items are
		/// tagged with the group's tag rather than one of their own.
		/// </summary>
		[DataContractAttribute(Namespace= "http://hts.dorsanex.com/Protocol")]
			public sealed class AcctOptionFutMarginInfo : Group<AcctOptionFutMarginInfo.AcctOptionFutMarginInfoItem> {
				public AcctOptionFutMarginInfo():base(TAGNUM) {}
        		protected override object NewObject() {
            		return new AcctOptionFutMarginInfo();
        		}
				/// <summary>
				/// Tag number. Defines an List in the scope of a message
				/// </summary>
				public static readonly Tag TAGNUM = (Tag)FieldNumbers.AcctOptionFutMarginInfo;
				//- Getters return item squence members (fields or components) by enum name (tag number) --

				//--- Item of a list. Defines an List items length and members
				private static AcctOptionFutMarginInfoItem item = new AcctOptionFutMarginInfoItem();
				/// <summary>
				/// The static item field above creates an instance of this type, which runs the
				/// static constructor below and fills the item tag list when the group's static
				/// fields are initialized.
				/// </summary>
				[DataContractAttribute(Namespace= "http://hts.dorsanex.com/Protocol")]
				public sealed class AcctOptionFutMarginInfoItem : GroupItem<AcctOptionFutMarginInfoItem> {
					static AcctOptionFutMarginInfoItem() {
						lock (((System.Collections.ICollection)Component<AcctOptionFutMarginInfoItem>.FieldTagNums).SyncRoot) {
							if (Component<AcctOptionFutMarginInfoItem>.FieldTagNums.Count == 0) {
								// Tags are listed in slot order, ExchID at slot 0 through
								// ValueType at slot 6, matching the indexes and DataMember Order
								// values of the properties below.
								Component<AcctOptionFutMarginInfoItem>.FieldTagNums.AddRange(new List<ushort>(){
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
								, FieldNumbers.MarginRate
								//LongMarginRatio
								//多头保证金
								, FieldNumbers.MarginAmt
								//MarginAmt
								, FieldNumbers.ValueType
								//0-AndType： 0表示‘取两者最大’；1表示‘取两者之和’_1表示限制为最小值
							});
						}
					}
				}
        			/// <summary>
        			/// Item getters cast StaticFields at a fixed index and setters go through
        			/// SetStaticFieldValue. Because EmitDefaultValue is false, a null field is left
        			/// out of serialized output.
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
        			[DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
        			public DoubleField MarginRate {
					get {
						return (DoubleField)StaticFields[4];
					}
					set {
						SetStaticFieldValue(4, value);
					}
				}
        			[DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        			public DoubleField MarginAmt {
					get {
						return (DoubleField)StaticFields[5];
					}
					set {
						SetStaticFieldValue(5, value);
					}
				}
        			/// <summary>
        			/// ValueType is the last slot and the last tag. A new field after it would need
        			/// slot 7, Order 7 and its tag appended at the end of the list.
        			/// </summary>
        			[DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        			public Int16Field ValueType {
					get {
						return (Int16Field)StaticFields[6];
					}
					set {
						SetStaticFieldValue(6, value);
					}
				}
        		protected override object NewObject() {
            		return new AcctOptionFutMarginInfoItem();
        		}
					/// <summary>
					/// TAGNUM here resolves to the enclosing group's static field.
					/// </summary>
					public AcctOptionFutMarginInfoItem():base(TAGNUM) {}
    }
    }
#endregion
}
}
