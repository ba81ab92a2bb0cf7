/*
 * Defines the basket-sync request, code 83001, which sends one basket's header fields and a
 * repeating group of stock rows. The message's tag list holds the base tags followed by eleven
 * tags for slots 5 to 15. The nested BasketDetailsItem keeps its own list of four tags for slots 0
 * to 3. Both lists are filled once by static constructors under a lock, and the item constructor
 * takes the tag of BasketDetails, the group that encloses it.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	///<Summary>
	///篮子同步消息
	///Basket synchronization messages.
	///</Summary>
	[DataContract(Namespace = "http://protocol.example/Protocol")]
	public sealed class SETBasketListREQ : BusinessMessage<SETBasketListREQ>
	{
		public const uint MSGCODE = 83001;

		static SETBasketListREQ()
		{
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					// The list is filled only while it is still empty, and the base tags come
					// ahead of this type's own.
					FieldTagNums.AddRange(GetBaseFieldTags());
					// The eleven tags are in slot order: AuthCode is slot 5 and BasketDetails is
					// slot 15, matching the properties below.
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.AuthCode,
						FieldNumbers.ExchID,
						FieldNumbers.BasketId,
						FieldNumbers.BasketName,
						FieldNumbers.BasketCustomID,
						FieldNumbers.BasketCustomName,
						FieldNumbers.IndexExchId,
						FieldNumbers.IndexID,
						FieldNumbers.ContractTimes,
						FieldNumbers.UpdateFlag,
						FieldNumbers.BasketDetails,
					});
				}
			}
		}

		public SETBasketListREQ()
			: base(MSGCODE)
		{
		}


		/// <summary>
		/// Returns a new, empty SETBasketListREQ whose message code the constructor has already set
		/// to 83001.
		/// </summary>
		protected override object NewObject()
		{
			return new SETBasketListREQ();
		}

		#region Field

		///<Summary>
		///Authentication Code
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField AuthCode
		{
			get { return (StringField)StaticFields[5]; }
			set {SetStaticFieldValue(5, value); }
		}


		///<Summary>
		///Exch点
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public CharField ExchID
		{
			get { return (CharField)StaticFields[6]; }
			set {SetStaticFieldValue(6, value); }
		}


		///<Summary>
		///String(10),
		///将要更新的篮子ID
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public StringField BasketId
		{
			get { return (StringField)StaticFields[7]; }
			set {SetStaticFieldValue(7, value); }
		}


		///<Summary>
		///STRING(20)
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 8)]
		public StringField BasketName
		{
			get { return (StringField)StaticFields[8]; }
			set {SetStaticFieldValue(8, value); }
		}


		///<Summary>
		///客户自定义ID
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 9)]
		public StringField BasketCustomID
		{
			get { return (StringField)StaticFields[9]; }
			set {SetStaticFieldValue(9, value); }
		}


		///<Summary>
		///客户自定义名称
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 10)]
		public StringField BasketCustomName
		{
			get { return (StringField)StaticFields[10]; }
			set {SetStaticFieldValue(10, value); }
		}


		///<Summary>
		///标的指数Exchange
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 11)]
		public CharField IndexExchId
		{
			get { return (CharField)StaticFields[11]; }
			set {SetStaticFieldValue(11, value); }
		}


		///<Summary>
		///String(10)
		///生成标的指数
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 12)]
		public StringField IndexID
		{
			get { return (StringField)StaticFields[12]; }
			set {SetStaticFieldValue(12, value); }
		}


		///<Summary>
		///Int32
		///指数合约倍数
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 13)]
		public Int32Field ContractTimes
		{
			get { return (Int32Field)StaticFields[13]; }
			set {SetStaticFieldValue(13, value); }
		}


		///<Summary>
		///N:New
		///Y:Update
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 14)]
		public CharField UpdateFlag
		{
			get { return (CharField)StaticFields[14]; }
			set {SetStaticFieldValue(14, value); }
		}


		/// <summary>
		/// Slot 15 holds the stock-row group; its setter stores the object directly rather than
		/// through SetStaticFieldValue.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 15)]
		public BasketDetails BasketDetailsGroup
		{
			get { return (BasketDetails)StaticFields[15]; }
			set { StaticFields[15] = value; }
		}

	/// <summary>
	/// Repeating group of stock rows, tagged with BasketDetails, declared inside SETBasketListREQ
	/// and holding BasketDetailsItem entries.
	/// </summary>
	[DataContract(Namespace = "http://protocol.example/Protocol")]
	public sealed class BasketDetails : Group<BasketDetails.BasketDetailsItem>
	{
		public static readonly Tag TAGNUM = FieldNumbers.BasketDetails;

		/// <summary>
		/// Creating this instance during the group's static initialization runs BasketDetailsItem's
		/// static constructor, so the row tag list exists before any row is built.
		/// </summary>
		private static BasketDetailsItem item = new BasketDetailsItem();

		public BasketDetails()
			: base(TAGNUM)
		{
		}

		protected override object NewObject()
		{
			return new BasketDetails();
		}


		#region GroupItem
		[DataContract(Namespace = "http://protocol.example/Protocol")]
		public sealed class BasketDetailsItem: GroupItem<BasketDetailsItem>
		{
			static BasketDetailsItem()
			{
				lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
				{
					if (FieldTagNums.Count == 0)
					{
						// Item lists carry no base tags, so these four tags follow slots 0 to 3.
						// UpdateFlag appears here too, giving each row its own flag apart from the
						// message-level one in slot 14.
						FieldTagNums.AddRange(new List<ushort>
						{
							FieldNumbers.StkExchID,
							FieldNumbers.StkID,
							FieldNumbers.ExecuteQty,
							FieldNumbers.UpdateFlag,
						});
					}
				}
			}


			///<Summary>
			///Exch点
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 0)]
			public CharField StkExchID
			{
				get { return (CharField)StaticFields[0]; }
				set {SetStaticFieldValue(0, value); }
			}


			///<Summary>
			///String(10)
			///股票ID
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 1)]
			public StringField StkID
			{
				get { return (StringField)StaticFields[1]; }
				set {SetStaticFieldValue(1, value); }
			}


			///<Summary>
			///Int32
			///股票数量
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 2)]
			public Int32Field ExecuteQty
			{
				get { return (Int32Field)StaticFields[2]; }
				set {SetStaticFieldValue(2, value); }
			}


			///<Summary>
			///N:New
			///Y:Update
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 3)]
			public CharField UpdateFlag
			{
				get { return (CharField)StaticFields[3]; }
				set {SetStaticFieldValue(3, value); }
			}

		/// <summary>
		/// TAGNUM resolves to BasketDetails.TAGNUM, so each row is created with its group's tag.
		/// </summary>
		public BasketDetailsItem()
			: base(TAGNUM)
		{
		}

		/// <summary>
		/// Returns a blank row of the same type for base-class code that needs a new instance.
		/// </summary>
		protected override object NewObject()
		{
			return new BasketDetailsItem();
		}
		}
		#endregion
	}
	#endregion

	}
}
