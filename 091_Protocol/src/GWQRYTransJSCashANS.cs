/*
 * Defines a reply message with code 1031092 whose only field of its own is a repeating group of
 * rows. Each row holds a trade date, an order timestamp, an internal account id, a currency, a
 * transfer amount and a post amount. Each static constructor fills its type's tag list once: the
 * message's list gets the base tags and then the group tag, and the item's list gets its six tags.
 * The properties then read and write StaticFields slots in the order those tags were added.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 融资融券可调金额查询应答 [1031092]
	/// </summary>
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class GWQRYTransJSCashANS : BusinessMessage<GWQRYTransJSCashANS>
	{
		/// <summary>
		/// 融资融券可调金额查询 1031092
		/// </summary>
		public const uint MSGCODE = 1031092;

		// StaticConstructor
		static GWQRYTransJSCashANS()
		{
			// Taking the lock on the list's ICollection.SyncRoot stops two initializers from both
			// seeing an empty list and adding the tags twice.
			lock(((System.Collections.ICollection)FieldTagNums).SyncRoot)
			{
				// Tags are added only while the list is empty, so a list that is already filled is
				// left as it is, with nothing appended.
				if(FieldTagNums.Count == 0)
				{
					// Base tags go first, and the one group tag added next lines up with slot 5,
					// which GWTransJSCashInfosGroup reads.
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>(){
		/* 8056 */		FieldNumbers.GWTransJSCashInfos,
					});
				}
			}
		}

		// Constructor
		public GWQRYTransJSCashANS() : base(MSGCODE)
		{
		}
		
		/// <summary>
		/// NewObject
		/// </summary>
		protected override object NewObject()
		{
			return new GWQRYTransJSCashANS();
		}

		#region Fields

		/// <summary>
		/// 可调资金明细结果集 8056
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=5)]
		public GWTransJSCashInfos GWTransJSCashInfosGroup {
			// The cast gives null while the slot is empty and throws InvalidCastException if the
			// slot holds another type.
			get { return (GWTransJSCashInfos)StaticFields[5]; }
			// The group object is stored straight into slot 5 rather than through
			// SetStaticFieldValue, which the row's scalar fields use.
			set { StaticFields[5] =  value; }
		}


		#endregion


		//GWTransJSCashInfos
		/// <summary>
		/// 可调资金明细结果集 8056
		/// </summary>
		[DataContract(Namespace="http://hts.example/Protocol")]
		public sealed class GWTransJSCashInfos	: Group<GWQRYTransJSCashANS.GWTransJSCashInfos.GWTransJSCashInfosItem>
		{
			/// <summary>
			/// TAGNUM
			/// </summary>
			public static readonly Tag TAGNUM = (Tag)FieldNumbers.GWTransJSCashInfos;
		
			// Constructor
			public GWTransJSCashInfos() : base(TAGNUM)
			{
			}
			
			/// <summary>
			/// NewObject
			/// </summary>
			protected override object NewObject()
			{
				return new GWQRYTransJSCashANS.GWTransJSCashInfos();
			}
			
			/// <summary>
			/// Creating this instance while the group type initializes runs
			/// GWTransJSCashInfosItem's static constructor, so the item tag list is filled once the
			/// group type is in use.
			/// </summary>
			private static GWQRYTransJSCashANS.GWTransJSCashInfos.GWTransJSCashInfosItem item = new GWQRYTransJSCashANS.GWTransJSCashInfos.GWTransJSCashInfosItem();
	
			/// <summary>
			/// One row of the group. Its six properties use slots 0 to 5 in tag order, for example
			/// TradeDate as tag 682 at slot 0 and PostAmt as tag 8042 at slot 5.
			/// </summary>
			[DataContract(Namespace = "http://hts.example/Protocol")]
			public sealed class GWTransJSCashInfosItem : GroupItem<GWQRYTransJSCashANS.GWTransJSCashInfos.GWTransJSCashInfosItem>
			{
				// StaticConstructor
				static GWTransJSCashInfosItem()
				{
					lock(((System.Collections.ICollection)FieldTagNums).SyncRoot)
					{
						if(FieldTagNums.Count == 0)
						{
							// The item adds no base tags, so its first tag, TradeDate, lands at
							// slot 0.
							FieldTagNums.AddRange(new List<ushort>(){
				/* 682 */		FieldNumbers.TradeDate,
				/* 1593 */		FieldNumbers.OrderTime,
				/* 1825 */		FieldNumbers.InternalAcctId,
				/* 2275 */		FieldNumbers.CurrencyID,
				/* 1594 */		FieldNumbers.TransferAmt,
				/* 8042 */		FieldNumbers.PostAmt,
							});
						}
					}
				}
				
				#region Fields

				/// <summary>
				/// 交易日期 682
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=0)]
				public Int32Field TradeDate {
					get { return (Int32Field)StaticFields[0]; }
					set { base.SetStaticFieldValue(0, value); }
				}

				/// <summary>
				/// 委托时间戳 1593
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=1)]
				public Int64Field OrderTime {
					get { return (Int64Field)StaticFields[1]; }
					set { base.SetStaticFieldValue(1, value); }
				}

				/// <summary>
				/// 内部客户代码 1825
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=2)]
				public Int64Field InternalAcctId {
					get { return (Int64Field)StaticFields[2]; }
					set { base.SetStaticFieldValue(2, value); }
				}

				/// <summary>
				/// 币种 2275
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=3)]
				public StringField CurrencyID {
					get { return (StringField)StaticFields[3]; }
					set { base.SetStaticFieldValue(3, value); }
				}

				/// <summary>
				/// 划款金额 1594
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=4)]
				public DoubleField TransferAmt {
					get { return (DoubleField)StaticFields[4]; }
					set { base.SetStaticFieldValue(4, value); }
				}

				/// <summary>
				/// 过账金额 8042
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=5)]
				public DoubleField PostAmt {
					get { return (DoubleField)StaticFields[5]; }
					set { base.SetStaticFieldValue(5, value); }
				}
				#endregion
		
				// Constructor
				public GWTransJSCashInfosItem() : base(GWQRYTransJSCashANS.GWTransJSCashInfos.TAGNUM)
				{
				}
				
				/// <summary>
				/// NewObject
				/// </summary>
				protected override object NewObject()
				{
					return new GWQRYTransJSCashANS.GWTransJSCashInfos.GWTransJSCashInfosItem();
				}
			}
		}
	}
}
