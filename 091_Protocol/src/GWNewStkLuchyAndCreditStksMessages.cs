/*
 * Defines the request and answer messages for three queries: NewStkLuchy info (request code
 * 1060021, answer 1060022), credit stocks (1060051 and 1060052) and credit assure stocks (request
 * 1060053). Each message class derives from BusinessMessage<T> and passes its MSGCODE to the base
 * constructor. Its static constructor builds the tag list: the base tags first, then the message's
 * own tags. Each field property reads a numbered slot of StaticFields. The two answers each carry
 * one repeating group, and the group's items number their own slots from 0. In every class the
 * slot number, the DataMember Order and the tag's place in the static list run in the same order,
 * so a new field must be added to all three in step.
 */
namespace Protocol {
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using QUABETRO;
	/// <summary>
	/// Every class in this file names the same data contract namespace. Changing it on one class
	/// alone changes the XML names that only that message is serialized under.
	/// </summary>
	[DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
	public sealed class GWQRYNewStkLuchyInfoREQ : BusinessMessage<GWQRYNewStkLuchyInfoREQ> {
	
		/// <summary>
		/// MessageCode
		/// </summary>
		public const uint MSGCODE = 1060021;
		
		/// <summary>
		/// Runs once for this type. It locks the list's SyncRoot and adds tags only while the list
		/// is empty, so a list that already holds entries is left untouched and no tag is added
		/// twice.
		/// </summary>
		static GWQRYNewStkLuchyInfoREQ() {
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0) {					
					// The base tags go in ahead of this message's eight own tags.
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>() {
						FieldNumbers.AcctID,
						FieldNumbers.CurrencyID,
						FieldNumbers.ThirdSystemId,
						FieldNumbers.TradePwd,
						FieldNumbers.BeginDate,
						FieldNumbers.EndDate,
						FieldNumbers.StkID,
						FieldNumbers.ContractNo
					});
				}
			}
		}
	
		/// <summary>
		/// Fixes the message code at 1060021; the matching answer uses 1060022, one higher.
		/// </summary>
		public GWQRYNewStkLuchyInfoREQ() : base(MSGCODE) {
		}
		
		/// <summary>
		/// Returns a new, empty instance of this exact type for the generic base; no field values
		/// are carried over.
		/// </summary>
		protected override object NewObject() {
			return new GWQRYNewStkLuchyInfoREQ();
		}
		
		/// <summary>
		///*客户号,AE
		/// </summary>
		[DataMember(Order=5, EmitDefaultValue = false)]
		public StringField AcctID {
			// The as cast yields null when slot 5 is empty or holds a field of another type, so
			// callers must check for null before reading a value.
			get {
				return base.StaticFields[5] as StringField;
			}
			set {
				// Slot 5 is the first slot any property in this class uses; no property here
				// touches a lower slot.
				base.SetStaticFieldValue<string>(5, value);
			}
		}

		/// <summary>
		///货币代码
		/// </summary>
		[DataMember(Order=6, EmitDefaultValue = false)]
		public StringField CurrencyID {
			get {
				return base.StaticFields[6] as StringField;
			}
			set {
				base.SetStaticFieldValue<string>(6, value);
			}
		}

		/// <summary>
		///第三方系统类型,AE
		/// </summary>
		[DataMember(Order=7, EmitDefaultValue = false)]
		public StringField ThirdSystemId {
			get {
				return base.StaticFields[7] as StringField;
			}
			set {
				base.SetStaticFieldValue<string>(7, value);
			}
		}

		/// <summary>
		///交易密码
		/// </summary>
		[DataMember(Order=8, EmitDefaultValue = false)]
		public StringField TradePwd {
			get {
				return base.StaticFields[8] as StringField;
			}
			set {
				base.SetStaticFieldValue<string>(8, value);
			}
		}

		/// <summary>
		///*查询开始日期
		/// </summary>
		[DataMember(Order=9, EmitDefaultValue = false)]
		public Int64Field BeginDate {
			get {
				// The query dates are held as 64-bit integers rather than DateTime, and no
				// conversion happens in this class.
				return base.StaticFields[9] as Int64Field;
			}
			set {
				// The type argument long matches the Int64Field that the getter casts to.
				base.SetStaticFieldValue<long>(9, value);
			}
		}

		/// <summary>
		///*查询截止日期
		/// </summary>
		[DataMember(Order=10, EmitDefaultValue = false)]
		public Int64Field EndDate {
			get {
				return base.StaticFields[10] as Int64Field;
			}
			set {
				base.SetStaticFieldValue<long>(10, value);
			}
		}

		/// <summary>
		///*证券代码
		/// </summary>
		[DataMember(Order=11, EmitDefaultValue = false)]
		public StringField StkID {
			get {
				return base.StaticFields[11] as StringField;
			}
			set {
				base.SetStaticFieldValue<string>(11, value);
			}
		}

		/// <summary>
		///合同编号
		/// </summary>
		[DataMember(Order=12, EmitDefaultValue = false)]
		public StringField ContractNo {
			get {
				return base.StaticFields[12] as StringField;
			}
			set {
				// The eight own fields fill slots 5 through 12, and ContractNo, the last tag in
				// the static list, takes slot 12.
				base.SetStaticFieldValue<string>(12, value);
			}
		}
	}

	[DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
	public sealed class GWQRYNewStkLuchyInfoANS : BusinessMessage<GWQRYNewStkLuchyInfoANS> {
		
		/// <summary>
		/// MessageCode
		/// </summary>
		public const uint MSGCODE = 1060022;
		
		/// <summary>
		/// Adds a single own tag after the base tags, the group tag, so the whole answer body sits
		/// in slot 5.
		/// </summary>
		static GWQRYNewStkLuchyInfoANS() {
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0) {					
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>() {
						FieldNumbers.NewStkLuchyInfo
					});
				}
			}
		}

		/// <summary>
		/// Message code 1060022 pairs this answer with request 1060021.
		/// </summary>
		public GWQRYNewStkLuchyInfoANS() : base(MSGCODE) {
		}
		
		protected override object NewObject() {
			return new GWQRYNewStkLuchyInfoANS();
		}

		/// <summary>
		/// Unlike the scalar fields, the group is stored as the object itself rather than through
		/// SetStaticFieldValue. The getter returns null while slot 5 is empty.
		/// </summary>
		[DataMember(Order=5, EmitDefaultValue = false)]
		public NewStkLuchyInfo NewStkLuchyInfoGroup {
			get {
				return StaticFields[5] as NewStkLuchyInfo;
			}
			set {
				// Assigning null empties the slot, and with EmitDefaultValue false the serializer
				// then leaves the group out.
				StaticFields[5] = value;
			}
		}

		[DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
		public sealed class NewStkLuchyInfo : Group<NewStkLuchyInfo.NewStkLuchyInfoItem> {
			public static readonly Tag TAGNUM = FieldNumbers.NewStkLuchyInfo;
			
			public NewStkLuchyInfo() : base(TAGNUM) {
			}

			protected override object NewObject() {
				return new NewStkLuchyInfo();
			}

			/// <summary>
			/// Building this instance runs the item type's static constructor, which fills the item
			/// tag list.
			/// </summary>
			private static NewStkLuchyInfoItem item = new NewStkLuchyInfoItem();
			[DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
			public sealed class NewStkLuchyInfoItem : GroupItem<NewStkLuchyInfoItem>{
			
				/// <summary>
				/// This list gets no base tags, so the eleven item tags map straight to slots 0
				/// through 10.
				/// </summary>
				static NewStkLuchyInfoItem() {
					lock (((System.Collections.ICollection)FieldTagNums).SyncRoot) {
						if (FieldTagNums.Count == 0) {		
							FieldTagNums.AddRange(new List<ushort>() {
								FieldNumbers.AcctID,
								FieldNumbers.CurrencyID,
								FieldNumbers.ThirdSystemId,
								FieldNumbers.ExchID,
								FieldNumbers.RegID,
								FieldNumbers.StkID,
								FieldNumbers.StkName,
								FieldNumbers.ContractNo,
								FieldNumbers.KnockQty,
								FieldNumbers.KnockPrice,
								FieldNumbers.OccurTime
							});						
						}
					}
				}
								
				/// <summary>
				///*客户号,AE
				/// </summary>
				[DataMember(Order=0, EmitDefaultValue=false)]
				public StringField AcctID {
					// Item slots start at 0 because the item list has no base tags; AcctID is slot
					// 0 and OccurTime is slot 10.
					get {
						return StaticFields[0] as StringField;
					}
					set {
						SetStaticFieldValue<string>(0, value);
					}
				}
				
				/// <summary>
				///货币代码
				/// </summary>
				[DataMember(Order=1, EmitDefaultValue=false)]
				public StringField CurrencyID {
					get {
						return StaticFields[1] as StringField;
					}
					set {
						SetStaticFieldValue<string>(1, value);
					}
				}
				
				/// <summary>
				///第三方系统类型,AE
				/// </summary>
				[DataMember(Order=2, EmitDefaultValue=false)]
				public StringField ThirdSystemId {
					get {
						return StaticFields[2] as StringField;
					}
					set {
						SetStaticFieldValue<string>(2, value);
					}
				}
				
				/// <summary>
				///交易所代码
				/// </summary>
				[DataMember(Order=3, EmitDefaultValue=false)]
				public CharField ExchID {
					get {
						// The exchange code is a single character, so it is stored through
						// SetStaticFieldValue<char>.
						return StaticFields[3] as CharField;
					}
					set {
						SetStaticFieldValue<char>(3, value);
					}
				}
				
				/// <summary>
				///股东账号
				/// </summary>
				[DataMember(Order=4, EmitDefaultValue=false)]
				public StringField RegID {
					get {
						return StaticFields[4] as StringField;
					}
					set {
						SetStaticFieldValue<string>(4, value);
					}
				}
				
				/// <summary>
				///证券代码
				/// </summary>
				[DataMember(Order=5, EmitDefaultValue=false)]
				public StringField StkID {
					get {
						return StaticFields[5] as StringField;
					}
					set {
						SetStaticFieldValue<string>(5, value);
					}
				}
				
				/// <summary>
				///证券名称
				/// </summary>
				[DataMember(Order=6, EmitDefaultValue=false)]
				public StringField StkName {
					get {
						return StaticFields[6] as StringField;
					}
					set {
						SetStaticFieldValue<string>(6, value);
					}
				}
				
				/// <summary>
				///合同编号
				/// </summary>
				[DataMember(Order=7, EmitDefaultValue=false)]
				public StringField ContractNo {
					get {
						return StaticFields[7] as StringField;
					}
					set {
						SetStaticFieldValue<string>(7, value);
					}
				}
				
				/// <summary>
				///成交数量
				/// </summary>
				[DataMember(Order=8, EmitDefaultValue=false)]
				public Int64Field KnockQty {
					get {
						// The quantity is a 64-bit integer, while KnockPrice in slot 9 is a
						// double.
						return StaticFields[8] as Int64Field;
					}
					set {
						SetStaticFieldValue<long>(8, value);
					}
				}
				
				/// <summary>
				///成交价格
				/// </summary>
				[DataMember(Order=9, EmitDefaultValue=false)]
				public DoubleField KnockPrice {
					get {
						return StaticFields[9] as DoubleField;
					}
					set {
						SetStaticFieldValue<double>(9, value);
					}
				}
				
				/// <summary>
				///成交时间
				/// </summary>
				[DataMember(Order=10, EmitDefaultValue=false)]
				public Int64Field OccurTime {
					// OccurTime is a 64-bit integer and is not converted to a time value here.
					get {
						return StaticFields[10] as Int64Field;
					}
					set {
						SetStaticFieldValue<long>(10, value);
					}
				}

				/// <summary>
				/// TAGNUM here resolves to the enclosing group's static tag, so each item carries
				/// the same tag as its group.
				/// </summary>
				public NewStkLuchyInfoItem() : base(TAGNUM) {
				}
				
				protected override object NewObject() {
					return new NewStkLuchyInfoItem();
				}
			}
		}
	}

	[DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
	public sealed class GWQryCreditStksREQ : BusinessMessage<GWQryCreditStksREQ> {
	
		/// <summary>
		/// MessageCode
		/// </summary>
		public const uint MSGCODE = 1060051;
		
		/// <summary>
		/// Only four own tags follow the base tags, so the request fields fill slots 5 through 8.
		/// </summary>
		static GWQryCreditStksREQ() {
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0) {					
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>() {
						FieldNumbers.AcctID,
						FieldNumbers.CurrencyID,
						FieldNumbers.ThirdSystemId,
						FieldNumbers.QueryType
					});
				}
			}
		}
	
		/// <summary>
		/// Fixes the message code at 1060051; the matching answer uses 1060052.
		/// </summary>
		public GWQryCreditStksREQ() : base(MSGCODE) {
		}
		
		protected override object NewObject() {
			return new GWQryCreditStksREQ();
		}
		
		/// <summary>
		///客户号
		/// </summary>
		[DataMember(Order=5, EmitDefaultValue = false)]
		public StringField AcctID {
			get {
				return base.StaticFields[5] as StringField;
			}
			set {
				base.SetStaticFieldValue<string>(5, value);
			}
		}

		/// <summary>
		///货币代码
		/// </summary>
		[DataMember(Order=6, EmitDefaultValue = false)]
		public StringField CurrencyID {
			get {
				return base.StaticFields[6] as StringField;
			}
			set {
				base.SetStaticFieldValue<string>(6, value);
			}
		}

		/// <summary>
		///第三方系统类型
		/// </summary>
		[DataMember(Order=7, EmitDefaultValue = false)]
		public StringField ThirdSystemId {
			get {
				return base.StaticFields[7] as StringField;
			}
			set {
				base.SetStaticFieldValue<string>(7, value);
			}
		}

		/// <summary>
		///查询类型
		/// </summary>
		[DataMember(Order=8, EmitDefaultValue = false)]
		public CharField QueryType {
			get {
				// QueryType is a single character held in slot 8, the last own slot of this
				// request.
				return base.StaticFields[8] as CharField;
			}
			set {
				base.SetStaticFieldValue<char>(8, value);
			}
		}
	}

	[DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
	public sealed class GWQryCreditStksANS : BusinessMessage<GWQryCreditStksANS> {
		
		/// <summary>
		/// MessageCode
		/// </summary>
		public const uint MSGCODE = 1060052;
		
		/// <summary>
		/// QueryType comes before the group tag, which puts QueryType in slot 5 and the group in
		/// slot 6.
		/// </summary>
		static GWQryCreditStksANS() {
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0) {					
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>() {
						FieldNumbers.QueryType,
						FieldNumbers.GWCreditStksGroup
					});
				}
			}
		}

		/// <summary>
		/// Message code 1060052 pairs this answer with request 1060051.
		/// </summary>
		public GWQryCreditStksANS() : base(MSGCODE) {
		}
		
		protected override object NewObject() {
			return new GWQryCreditStksANS();
		}

		/// <summary>
		///查询类型
		/// </summary>
		[DataMember(Order=5, EmitDefaultValue = false)]
		public CharField QueryType {
			// QueryType sits in slot 5 here but in slot 8 in the request, because slot numbers are
			// counted separately for each message.
			get {
				return base.StaticFields[5] as CharField;
			}
			set {
				base.SetStaticFieldValue<char>(5, value);
			}
		}

		[DataMember(Order=6, EmitDefaultValue = false)]
		public GWCreditStksGroup GWCreditStksGroupGroup {
			get {
				return StaticFields[6] as GWCreditStksGroup;
			}
			set {
				// The group object is stored directly, as in the other answer. Reading slot 6
				// returns null until a group is assigned.
				StaticFields[6] = value;
			}
		}

		[DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
		public sealed class GWCreditStksGroup : Group<GWCreditStksGroup.GWCreditStksGroupItem> {
			/// <summary>
			/// Items pass this same tag to their base constructor.
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.GWCreditStksGroup;
			
			public GWCreditStksGroup() : base(TAGNUM) {
			}

			protected override object NewObject() {
				return new GWCreditStksGroup();
			}

			/// <summary>
			/// Building this instance runs GWCreditStksGroupItem's static constructor, which fills
			/// the item tag list.
			/// </summary>
			private static GWCreditStksGroupItem item = new GWCreditStksGroupItem();
			[DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
			public sealed class GWCreditStksGroupItem : GroupItem<GWCreditStksGroupItem>{
			
				/// <summary>
				/// As with the other group item, no base tags come first, so the eleven tags map to
				/// slots 0 through 10.
				/// </summary>
				static GWCreditStksGroupItem() {
					lock (((System.Collections.ICollection)FieldTagNums).SyncRoot) {
						if (FieldTagNums.Count == 0) {		
							FieldTagNums.AddRange(new List<ushort>() {
								FieldNumbers.AcctID,
								FieldNumbers.CurrencyID,
								FieldNumbers.ThirdSystemId,
								FieldNumbers.ExchID,
								FieldNumbers.StkID,
								FieldNumbers.StkName,
								FieldNumbers.CreditCashFlag,
								FieldNumbers.CreditCashMarginRate,
								FieldNumbers.CreditShareFlag,
								FieldNumbers.CreditShareMarginRate,
								FieldNumbers.CreditShareQty
							});						
						}
					}
				}
								
				/// <summary>
				///客户号
				/// </summary>
				[DataMember(Order=0, EmitDefaultValue=false)]
				public StringField AcctID {
					get {
						// AcctID is slot 0 because item slots start at 0 rather than 5.
						return StaticFields[0] as StringField;
					}
					set {
						SetStaticFieldValue<string>(0, value);
					}
				}
				
				/// <summary>
				///货币代码
				/// </summary>
				[DataMember(Order=1, EmitDefaultValue=false)]
				public StringField CurrencyID {
					get {
						return StaticFields[1] as StringField;
					}
					set {
						SetStaticFieldValue<string>(1, value);
					}
				}
				
				/// <summary>
				///第三方系统类型
				/// </summary>
				[DataMember(Order=2, EmitDefaultValue=false)]
				public StringField ThirdSystemId {
					get {
						return StaticFields[2] as StringField;
					}
					set {
						SetStaticFieldValue<string>(2, value);
					}
				}
				
				/// <summary>
				///交易所代码
				/// </summary>
				[DataMember(Order=3, EmitDefaultValue=false)]
				public CharField ExchID {
					get {
						return StaticFields[3] as CharField;
					}
					set {
						SetStaticFieldValue<char>(3, value);
					}
				}
				
				/// <summary>
				///证券代码
				/// </summary>
				[DataMember(Order=4, EmitDefaultValue=false)]
				public StringField StkID {
					get {
						return StaticFields[4] as StringField;
					}
					set {
						SetStaticFieldValue<string>(4, value);
					}
				}
				
				/// <summary>
				///证券名称
				/// </summary>
				[DataMember(Order=5, EmitDefaultValue=false)]
				public StringField StkName {
					get {
						return StaticFields[5] as StringField;
					}
					set {
						SetStaticFieldValue<string>(5, value);
					}
				}
				
				/// <summary>
				///融资客户买卖标志
				/// </summary>
				[DataMember(Order=6, EmitDefaultValue=false)]
				public Int16Field CreditCashFlag {
					get {
						// The cash flag is a 16-bit integer, stored through
						// SetStaticFieldValue<short>.
						return StaticFields[6] as Int16Field;
					}
					set {
						SetStaticFieldValue<short>(6, value);
					}
				}
				
				/// <summary>
				///融资比例
				/// </summary>
				[DataMember(Order=7, EmitDefaultValue=false)]
				public DoubleField CreditCashMarginRate {
					get {
						// The rate is a double, and nothing in this class checks its range.
						return StaticFields[7] as DoubleField;
					}
					set {
						SetStaticFieldValue<double>(7, value);
					}
				}
				
				/// <summary>
				///融券客户买卖标志
				/// </summary>
				[DataMember(Order=8, EmitDefaultValue=false)]
				public Int16Field CreditShareFlag {
					get {
						// The share flag is a 16-bit integer, like CreditCashFlag in slot 6.
						return StaticFields[8] as Int16Field;
					}
					set {
						SetStaticFieldValue<short>(8, value);
					}
				}
				
				/// <summary>
				///融券比例
				/// </summary>
				[DataMember(Order=9, EmitDefaultValue=false)]
				public DoubleField CreditShareMarginRate {
					get {
						return StaticFields[9] as DoubleField;
					}
					set {
						SetStaticFieldValue<double>(9, value);
					}
				}
				
				/// <summary>
				///融券数量
				/// </summary>
				[DataMember(Order=10, EmitDefaultValue=false)]
				public Int64Field CreditShareQty {
					get {
						// CreditShareQty is the eleventh item tag, so it takes the last slot, 10.
						return StaticFields[10] as Int64Field;
					}
					set {
						SetStaticFieldValue<long>(10, value);
					}
				}

				/// <summary>
				/// The item tags itself with the enclosing group's TAGNUM.
				/// </summary>
				public GWCreditStksGroupItem() : base(TAGNUM) {
				}
				
				protected override object NewObject() {
					return new GWCreditStksGroupItem();
				}
			}
		}
	}

	[DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
	public sealed class GWQryCreditAssureStksREQ : BusinessMessage<GWQryCreditAssureStksREQ> {
	
		/// <summary>
		/// MessageCode
		/// </summary>
		public const uint MSGCODE = 1060053;
		
		/// <summary>
		/// Three own tags follow the base tags, without QueryType, so this request's fields fill
		/// slots 5 through 7.
		/// </summary>
		static GWQryCreditAssureStksREQ() {
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0) {					
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>() {
						FieldNumbers.AcctID,
						FieldNumbers.CurrencyID,
						FieldNumbers.ThirdSystemId
					});
				}
			}
		}
	
		/// <summary>
		/// Fixes the message code at 1060053.
		/// </summary>
		public GWQryCreditAssureStksREQ() : base(MSGCODE) {
		}
		
		protected override object NewObject() {
			return new GWQryCreditAssureStksREQ();
		}
		
		/// <summary>
		///客户号
		/// </summary>
		[DataMember(Order=5, EmitDefaultValue = false)]
		public StringField AcctID {
			get {
				return base.StaticFields[5] as StringField;
			}
			set {
				base.SetStaticFieldValue<string>(5, value);
			}
		}

		/// <summary>
		///货币代码
		/// </summary>
		[DataMember(Order=6, EmitDefaultValue = false)]
		public StringField CurrencyID {
			get {
				return base.StaticFields[6] as StringField;
			}
			set {
				base.SetStaticFieldValue<string>(6, value);
			}
		}

		/// <summary>
		///第三方系统类型
		/// </summary>
		[DataMember(Order=7, EmitDefaultValue = false)]
		public StringField ThirdSystemId {
			get {
				// ThirdSystemId is the last own field, in slot 7, matching the third tag in the
				// static list.
				return base.StaticFields[7] as StringField;
			}
			set {
				base.SetStaticFieldValue<string>(7, value);
			}
		}
	}
}
