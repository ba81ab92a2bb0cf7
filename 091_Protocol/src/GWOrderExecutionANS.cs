/*
 * Implements one message type whose data lives in a base-managed StaticFields store of typed field
 * objects rather than in ordinary backing fields. The static constructor fills this type's shared
 * tag-number list once: the base message tags come first, then this message's own tags, and the
 * reserved dynamic-component tag comes last. Each instance is built with the fixed MSGCODE. Every
 * property reads or writes one StaticFields slot, chosen by an index enum member. The DataMember
 * attributes let DataContractSerializer carry the same properties in ascending Order from 5 to 73,
 * leaving out any property whose value is the default.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using QUABETRO;
using System.Collections;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed partial class GWOrderExecutionANS : BusinessMessage<GWOrderExecutionANS>
	{
		/// <summary>
		/// The parameterless constructor hands this code to the base class, so every instance
		/// carries it, including those created through NewObject.
		/// </summary>
		public const uint MSGCODE = 1040006u;

		/// <summary>
		/// The CLR runs this once for the type before first use. FieldTagNums is a static of the
		/// closed generic Component&lt;GWOrderExecutionANS&gt;, so the list belongs to this message
		/// type alone and is not shared with message classes that use other type arguments.
		/// </summary>
		static GWOrderExecutionANS()
		{
			// List<T> exposes SyncRoot only through its explicit ICollection implementation, which
			// is why the cast is needed. Locking on it serializes this population with any other
			// code that locks the same object.
			lock (((ICollection)Component<GWOrderExecutionANS>.FieldTagNums).SyncRoot)
			{
				// The list is filled only while it is empty, so if it already holds tags nothing
				// is appended and no tag is duplicated. The check sits inside the lock, so two
				// callers cannot both see zero and both append.
				if (Component<GWOrderExecutionANS>.FieldTagNums.Count == 0) 
				{
					// Base message tags are added first, so this type's own tags sit after them in
					// the list.
					Component<GWOrderExecutionANS>.FieldTagNums.AddRange(BusinessMessage<GWOrderExecutionANS>.GetBaseFieldTags());
					// The tags follow the exact sequence of the properties below, from RspMsgID at
					// Order 5 through TargetRegId at Order 72, then the reserved DynamicComponent
					// at Order 73: 69 entries in all. A new property needs its tag added here as
					// well, which keeps the two sequences aligned as they are now.
					Component<GWOrderExecutionANS>.FieldTagNums.AddRange(new List<ushort>
					{							
						FieldNumbers.RspMsgID,
						
						FieldNumbers.SequenceNo,
						
						FieldNumbers.InternalAcctId,
						
						FieldNumbers.RegID,
						
						FieldNumbers.AcctID,
						
						FieldNumbers.CurrencyID,
						
						FieldNumbers.AuthCode,
						
						FieldNumbers.LoginID,
						
						FieldNumbers.BSType,
						
						FieldNumbers.BatchSerialNo,
						
						FieldNumbers.OrderFlag,
						
						FieldNumbers.Source,
						
						FieldNumbers.Channel,
						
						FieldNumbers.OrigSerialNo,
						
						FieldNumbers.SerialNo,
						
						FieldNumbers.ContractNo,
						
						FieldNumbers.KnockCode,
						
						FieldNumbers.KnockTime,
						
						FieldNumbers.OrderQty,
						
						FieldNumbers.TotalWithdrawQty,
						
						FieldNumbers.TotalKnockQty,
						
						FieldNumbers.KnockQty,
						
						FieldNumbers.KnockPrice,
						
						FieldNumbers.KnockAmt,
						
						FieldNumbers.TotalKnockAmt,
						
						FieldNumbers.ReckoningAmt,
						
						FieldNumbers.ExchID,
						
						FieldNumbers.OrderTypeFlag,
						
						FieldNumbers.OrderTypeDetailFlag,
						
						FieldNumbers.StkID,
						
						FieldNumbers.OCFlag,
						
						FieldNumbers.F_hedgeFlag,
						
						FieldNumbers.ReportType,
						
						FieldNumbers.ErrCode,
						
						FieldNumbers.ErrMsg,
						
						FieldNumbers.MktOrderFlag,
						
						FieldNumbers.TotalReckoningAmt,
						
						FieldNumbers.knockAvgPrice,
						
						FieldNumbers.Commission,
						
						FieldNumbers.OrderMode,
						
						FieldNumbers.OrderPrice,
						
						FieldNumbers.FrontID,
						
						FieldNumbers.SessionID,
						
						FieldNumbers.OrderRef,
						
						FieldNumbers.BrokerID,
						
						FieldNumbers.OrderLocalID,
						
						FieldNumbers.OrderSysID,
						
						FieldNumbers.ThirdPartyPlatformFlag,
						
						FieldNumbers.ThirdSystemId,
						
						FieldNumbers.ByPatchSerialNo,
						
						FieldNumbers.OrderTime,
						
						FieldNumbers.F_MatchCondition,
						
						FieldNumbers.F_OrderPriceType,
						
						FieldNumbers.StopPrice,
						
						FieldNumbers.NoUpdateUsableFlag,
						
						FieldNumbers.ClearTotalKnockAmt,
						
						FieldNumbers.FundMarketID,
						
						FieldNumbers.FundID,
						
						FieldNumbers.CompactId,
						
						FieldNumbers.OptionUsedAssureFlag,
						
						FieldNumbers.UsableFrozenQty,
						
						FieldNumbers.TotalCommission,
						
						FieldNumbers.ExchRate,
						
						FieldNumbers.SettleReckoningAmt,
						
						FieldNumbers.SettleTotalReckoningAmt,
						
						FieldNumbers.AppointNo,
						
						FieldNumbers.TargetDeskId,
						
						FieldNumbers.TargetRegId,
						
						ReserveFieldNumbers.DynamicComponent,
					});
				}
			}
		}

		/// <summary>
		/// Only the message code is set here; no field slot is given a value, so each property
		/// starts in whatever state the base constructor leaves its slot.
		/// </summary>
		public GWOrderExecutionANS():base(MSGCODE){}



		/// <summary>
		/// Every property below follows one pattern. The getter casts the StaticFields slot named
		/// by its FieldIndex member to the wrapper type, and the setter passes the index and value
		/// to SetStaticFieldValue, typed with the matching primitive (int here). DataMember sets no
		/// Name, so the serialized member name is the property name itself, and renaming a property
		/// changes the serialized form. EmitDefaultValue=false makes the serializer skip a member
		/// whose value is its type's default. DataContractSerializer writes inherited members
		/// first, then these in ascending Order.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order = 5)]
		public Int32Field RspMsgID
		{
			get 
			{
				// The explicit cast throws InvalidCastException if the slot holds a different
				// field type. The wrapper type here, the setter's type argument and the object
				// actually stored in the slot must therefore agree.
				return (Int32Field)this.StaticFields[(int)FieldIndex.RspMsgID];
			}
			set 
			{
				// The type argument names the primitive that the wrapper carries; for the five
				// Int32Field properties it is int.
				this.SetStaticFieldValue<int>((int)FieldIndex.RspMsgID, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 6)]
		public Int32Field SequenceNo
		{
			get 
			{
				return (Int32Field)this.StaticFields[(int)FieldIndex.SequenceNo];
			}
			set 
			{
				this.SetStaticFieldValue<int>((int)FieldIndex.SequenceNo, value);
			}
		}

		/// <summary>
		/// This is a 64-bit field: Int64Field pairs with a long setter argument. The serial
		/// numbers, the quantities, KnockTime and OrderTime use the same pairing.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order = 7)]
		public Int64Field InternalAcctId
		{
			get 
			{
				return (Int64Field)this.StaticFields[(int)FieldIndex.InternalAcctId];
			}
			set 
			{
				this.SetStaticFieldValue<long>((int)FieldIndex.InternalAcctId, value);
			}
		}

		/// <summary>
		/// String-valued fields pair StringField with SetStaticFieldValue&lt;string&gt;, the
		/// largest group in this message.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order = 8)]
		public StringField RegID
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.RegID];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.RegID, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 9)]
		public StringField AcctID
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.AcctID];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.AcctID, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 10)]
		public StringField CurrencyID
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.CurrencyID];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.CurrencyID, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 11)]
		public StringField AuthCode
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.AuthCode];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.AuthCode, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 12)]
		public StringField LoginID
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.LoginID];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.LoginID, value);
			}
		}

		/// <summary>
		/// This is a single-character field: the wrapper is CharField and the setter's type
		/// argument is char, so it holds one character, not a string. OrderFlag, Source, Channel,
		/// ExchID, OCFlag, ReportType, MktOrderFlag, ThirdPartyPlatformFlag and FundMarketID use
		/// the same pairing.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order = 13)]
		public CharField BSType
		{
			get 
			{
				return (CharField)this.StaticFields[(int)FieldIndex.BSType];
			}
			set 
			{
				this.SetStaticFieldValue<char>((int)FieldIndex.BSType, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 14)]
		public Int64Field BatchSerialNo
		{
			get 
			{
				return (Int64Field)this.StaticFields[(int)FieldIndex.BatchSerialNo];
			}
			set 
			{
				this.SetStaticFieldValue<long>((int)FieldIndex.BatchSerialNo, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 15)]
		public CharField OrderFlag
		{
			get 
			{
				return (CharField)this.StaticFields[(int)FieldIndex.OrderFlag];
			}
			set 
			{
				this.SetStaticFieldValue<char>((int)FieldIndex.OrderFlag, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 16)]
		public CharField Source
		{
			get 
			{
				return (CharField)this.StaticFields[(int)FieldIndex.Source];
			}
			set 
			{
				this.SetStaticFieldValue<char>((int)FieldIndex.Source, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 17)]
		public CharField Channel
		{
			get 
			{
				return (CharField)this.StaticFields[(int)FieldIndex.Channel];
			}
			set 
			{
				this.SetStaticFieldValue<char>((int)FieldIndex.Channel, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 18)]
		public Int64Field OrigSerialNo
		{
			get 
			{
				return (Int64Field)this.StaticFields[(int)FieldIndex.OrigSerialNo];
			}
			set 
			{
				this.SetStaticFieldValue<long>((int)FieldIndex.OrigSerialNo, value);
			}
		}

		/// <summary>
		/// SerialNo and OrigSerialNo have separate slots and separate tags; writing one leaves the
		/// other unchanged.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order = 19)]
		public Int64Field SerialNo
		{
			get 
			{
				return (Int64Field)this.StaticFields[(int)FieldIndex.SerialNo];
			}
			set 
			{
				this.SetStaticFieldValue<long>((int)FieldIndex.SerialNo, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 20)]
		public StringField ContractNo
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.ContractNo];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.ContractNo, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 21)]
		public StringField KnockCode
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.KnockCode];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.KnockCode, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 22)]
		public Int64Field KnockTime
		{
			get 
			{
				return (Int64Field)this.StaticFields[(int)FieldIndex.KnockTime];
			}
			set 
			{
				this.SetStaticFieldValue<long>((int)FieldIndex.KnockTime, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 23)]
		public Int64Field OrderQty
		{
			get 
			{
				return (Int64Field)this.StaticFields[(int)FieldIndex.OrderQty];
			}
			set 
			{
				this.SetStaticFieldValue<long>((int)FieldIndex.OrderQty, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 24)]
		public Int64Field TotalWithdrawQty
		{
			get 
			{
				return (Int64Field)this.StaticFields[(int)FieldIndex.TotalWithdrawQty];
			}
			set 
			{
				this.SetStaticFieldValue<long>((int)FieldIndex.TotalWithdrawQty, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 25)]
		public Int64Field TotalKnockQty
		{
			get 
			{
				return (Int64Field)this.StaticFields[(int)FieldIndex.TotalKnockQty];
			}
			set 
			{
				this.SetStaticFieldValue<long>((int)FieldIndex.TotalKnockQty, value);
			}
		}

		/// <summary>
		/// The class computes nothing. OrderQty, TotalWithdrawQty, TotalKnockQty and KnockQty are
		/// each stored exactly as set, with no check between them, so any consistency among them
		/// depends on whoever fills the message.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order = 26)]
		public Int64Field KnockQty
		{
			get 
			{
				return (Int64Field)this.StaticFields[(int)FieldIndex.KnockQty];
			}
			set 
			{
				this.SetStaticFieldValue<long>((int)FieldIndex.KnockQty, value);
			}
		}

		/// <summary>
		/// Prices and amounts are double-valued: DoubleField pairs with a double setter argument,
		/// and the same holds for every DoubleField property that follows.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order = 27)]
		public DoubleField KnockPrice
		{
			get 
			{
				return (DoubleField)this.StaticFields[(int)FieldIndex.KnockPrice];
			}
			set 
			{
				this.SetStaticFieldValue<double>((int)FieldIndex.KnockPrice, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 28)]
		public DoubleField KnockAmt
		{
			get 
			{
				return (DoubleField)this.StaticFields[(int)FieldIndex.KnockAmt];
			}
			set 
			{
				this.SetStaticFieldValue<double>((int)FieldIndex.KnockAmt, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 29)]
		public DoubleField TotalKnockAmt
		{
			get 
			{
				return (DoubleField)this.StaticFields[(int)FieldIndex.TotalKnockAmt];
			}
			set 
			{
				this.SetStaticFieldValue<double>((int)FieldIndex.TotalKnockAmt, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 30)]
		public DoubleField ReckoningAmt
		{
			get 
			{
				return (DoubleField)this.StaticFields[(int)FieldIndex.ReckoningAmt];
			}
			set 
			{
				this.SetStaticFieldValue<double>((int)FieldIndex.ReckoningAmt, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 31)]
		public CharField ExchID
		{
			get 
			{
				return (CharField)this.StaticFields[(int)FieldIndex.ExchID];
			}
			set 
			{
				this.SetStaticFieldValue<char>((int)FieldIndex.ExchID, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 32)]
		public StringField OrderTypeFlag
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.OrderTypeFlag];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.OrderTypeFlag, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 33)]
		public StringField OrderTypeDetailFlag
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.OrderTypeDetailFlag];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.OrderTypeDetailFlag, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 34)]
		public StringField StkID
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.StkID];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.StkID, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 35)]
		public CharField OCFlag
		{
			get 
			{
				return (CharField)this.StaticFields[(int)FieldIndex.OCFlag];
			}
			set 
			{
				this.SetStaticFieldValue<char>((int)FieldIndex.OCFlag, value);
			}
		}

		/// <summary>
		/// This property's FieldIndex member keeps the underscore, unlike F_MatchCondition and
		/// F_OrderPriceType, whose index members drop it. Index names therefore cannot be derived
		/// mechanically from property names.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order = 36)]
		public StringField F_hedgeFlag
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.F_hedgeFlag];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.F_hedgeFlag, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 37)]
		public CharField ReportType
		{
			get 
			{
				return (CharField)this.StaticFields[(int)FieldIndex.ReportType];
			}
			set 
			{
				this.SetStaticFieldValue<char>((int)FieldIndex.ReportType, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 38)]
		public StringField ErrCode
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.ErrCode];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.ErrCode, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 39)]
		public StringField ErrMsg
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.ErrMsg];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.ErrMsg, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 40)]
		public CharField MktOrderFlag
		{
			get 
			{
				return (CharField)this.StaticFields[(int)FieldIndex.MktOrderFlag];
			}
			set 
			{
				this.SetStaticFieldValue<char>((int)FieldIndex.MktOrderFlag, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 41)]
		public DoubleField TotalReckoningAmt
		{
			get 
			{
				return (DoubleField)this.StaticFields[(int)FieldIndex.TotalReckoningAmt];
			}
			set 
			{
				this.SetStaticFieldValue<double>((int)FieldIndex.TotalReckoningAmt, value);
			}
		}

		/// <summary>
		/// The lowercase name is also the serialized member name, since DataMember sets no Name,
		/// and the FieldIndex and FieldNumbers members use the same spelling. The value is stored
		/// as given and is not derived from TotalKnockAmt or TotalKnockQty.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order = 42)]
		public DoubleField knockAvgPrice
		{
			get 
			{
				return (DoubleField)this.StaticFields[(int)FieldIndex.knockAvgPrice];
			}
			set 
			{
				this.SetStaticFieldValue<double>((int)FieldIndex.knockAvgPrice, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 43)]
		public DoubleField Commission
		{
			get 
			{
				return (DoubleField)this.StaticFields[(int)FieldIndex.Commission];
			}
			set 
			{
				this.SetStaticFieldValue<double>((int)FieldIndex.Commission, value);
			}
		}

		/// <summary>
		/// The Int32Field properties are RspMsgID, SequenceNo, OrderMode, FrontID and SessionID,
		/// five in all; each pairs Int32Field with an int setter argument.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order = 44)]
		public Int32Field OrderMode
		{
			get 
			{
				return (Int32Field)this.StaticFields[(int)FieldIndex.OrderMode];
			}
			set 
			{
				this.SetStaticFieldValue<int>((int)FieldIndex.OrderMode, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 45)]
		public DoubleField OrderPrice
		{
			get 
			{
				return (DoubleField)this.StaticFields[(int)FieldIndex.OrderPrice];
			}
			set 
			{
				this.SetStaticFieldValue<double>((int)FieldIndex.OrderPrice, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 46)]
		public Int32Field FrontID
		{
			get 
			{
				return (Int32Field)this.StaticFields[(int)FieldIndex.FrontID];
			}
			set 
			{
				this.SetStaticFieldValue<int>((int)FieldIndex.FrontID, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 47)]
		public Int32Field SessionID
		{
			get 
			{
				return (Int32Field)this.StaticFields[(int)FieldIndex.SessionID];
			}
			set 
			{
				this.SetStaticFieldValue<int>((int)FieldIndex.SessionID, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 48)]
		public StringField OrderRef
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.OrderRef];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.OrderRef, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 49)]
		public StringField BrokerID
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.BrokerID];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.BrokerID, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 50)]
		public StringField OrderLocalID
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.OrderLocalID];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.OrderLocalID, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 51)]
		public StringField OrderSysID
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.OrderSysID];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.OrderSysID, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 52)]
		public CharField ThirdPartyPlatformFlag
		{
			get 
			{
				return (CharField)this.StaticFields[(int)FieldIndex.ThirdPartyPlatformFlag];
			}
			set 
			{
				this.SetStaticFieldValue<char>((int)FieldIndex.ThirdPartyPlatformFlag, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 53)]
		public StringField ThirdSystemId
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.ThirdSystemId];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.ThirdSystemId, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 54)]
		public Int64Field ByPatchSerialNo
		{
			get 
			{
				return (Int64Field)this.StaticFields[(int)FieldIndex.ByPatchSerialNo];
			}
			set 
			{
				this.SetStaticFieldValue<long>((int)FieldIndex.ByPatchSerialNo, value);
			}
		}

		[DataMember(EmitDefaultValue=false, Order = 55)]
		public Int64Field OrderTime
		{
			get 
			{
				return (Int64Field)this.StaticFields[(int)FieldIndex.OrderTime];
			}
			set 
			{
				this.SetStaticFieldValue<long>((int)FieldIndex.OrderTime, value);
			}
		}
		
		
		/// <summary>
		/// The property and its tag are spelled F_MatchCondition, but the slot index is
		/// FieldIndex.FMatchCondition, without the underscore. A rename must keep the property, the
		/// tag reference and the index reference each pointing at the correct member.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order = 56)]
		public StringField F_MatchCondition
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.FMatchCondition];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.FMatchCondition, value);
			}
		}
		
		/// <summary>
		/// This has the same split as F_MatchCondition: the tag is FieldNumbers.F_OrderPriceType,
		/// while the slot index is FieldIndex.FOrderPriceType.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order = 57)]
		public StringField F_OrderPriceType
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.FOrderPriceType];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.FOrderPriceType, value);
			}
		}


		[DataMember(EmitDefaultValue=false, Order = 58)]
		public DoubleField StopPrice
		{
			get 
			{
				return (DoubleField)this.StaticFields[(int)FieldIndex.StopPrice];
			}
			set 
			{
				this.SetStaticFieldValue<double>((int)FieldIndex.StopPrice, value);
			}
		}
		
		/// <summary>
		/// This is one of two 16-bit fields, the other being OptionUsedAssureFlag. The wrapper is
		/// Int16Field and the setter's type argument is short.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order = 59)]
		public Int16Field NoUpdateUsableFlag
		{
			get 
			{
				return (Int16Field)this.StaticFields[(int)FieldIndex.NoUpdateUsableFlag];
			}
			set 
			{
				this.SetStaticFieldValue<short>((int)FieldIndex.NoUpdateUsableFlag, value);
			}
		}


		[DataMember(EmitDefaultValue=false, Order = 60)]
		public DoubleField ClearTotalKnockAmt
		{
			get 
			{
				return (DoubleField)this.StaticFields[(int)FieldIndex.ClearTotalKnockAmt];
			}
			set 
			{
				this.SetStaticFieldValue<double>((int)FieldIndex.ClearTotalKnockAmt, value);
			}
		}
		
		[DataMember(EmitDefaultValue=false, Order = 61)]
		public CharField FundMarketID
		{
			get 
			{
				return (CharField)this.StaticFields[(int)FieldIndex.FundMarketID];
			}
			set 
			{
				this.SetStaticFieldValue<char>((int)FieldIndex.FundMarketID, value);
			}
		}
		
		[DataMember(EmitDefaultValue=false, Order = 62)]
		public StringField FundID
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.FundID];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.FundID, value);
			}
		}
		
		[DataMember(EmitDefaultValue=false, Order = 63)]
		public StringField CompactId
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.CompactId];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.CompactId, value);
			}
		}
		
		
		[DataMember(EmitDefaultValue=false, Order = 64)]
		public Int16Field OptionUsedAssureFlag
		{
			get 
			{
				return (Int16Field)this.StaticFields[(int)FieldIndex.OptionUsedAssureFlag];
			}
			set 
			{
				this.SetStaticFieldValue<short>((int)FieldIndex.OptionUsedAssureFlag, value);
			}
		}
		
		
		[DataMember(EmitDefaultValue=false, Order = 65)]
		public Int64Field UsableFrozenQty
		{
			get 
			{
				return (Int64Field)this.StaticFields[(int)FieldIndex.UsableFrozenQty];
			}
			set 
			{
				this.SetStaticFieldValue<long>((int)FieldIndex.UsableFrozenQty, value);
			}
		}
		

		[DataMember(EmitDefaultValue=false, Order = 66)]
		public DoubleField TotalCommission
		{
			get 
			{
				return (DoubleField)this.StaticFields[(int)FieldIndex.TotalCommission];
			}
			set 
			{
				this.SetStaticFieldValue<double>((int)FieldIndex.TotalCommission, value);
			}
		}
		
		
		[DataMember(EmitDefaultValue=false, Order = 67)]
		public DoubleField ExchRate
		{
			get 
			{
				return (DoubleField)this.StaticFields[(int)FieldIndex.ExchRate];
			}
			set 
			{
				this.SetStaticFieldValue<double>((int)FieldIndex.ExchRate, value);
			}
		}
		
		
		/// <summary>
		/// SettleReckoningAmt, SettleTotalReckoningAmt, ReckoningAmt and TotalReckoningAmt are four
		/// separate slots. None is computed from another here, and ExchRate is not applied between
		/// them by this class.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order = 68)]
		public DoubleField SettleReckoningAmt
		{
			get 
			{
				return (DoubleField)this.StaticFields[(int)FieldIndex.SettleReckoningAmt];
			}
			set 
			{
				this.SetStaticFieldValue<double>((int)FieldIndex.SettleReckoningAmt, value);
			}
		}
		
		
		[DataMember(EmitDefaultValue=false, Order = 69)]
		public DoubleField SettleTotalReckoningAmt
		{
			get 
			{
				return (DoubleField)this.StaticFields[(int)FieldIndex.SettleTotalReckoningAmt];
			}
			set 
			{
				this.SetStaticFieldValue<double>((int)FieldIndex.SettleTotalReckoningAmt, value);
			}
		}
		
		[DataMember(EmitDefaultValue=false, Order = 70)]
		public StringField AppointNo
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.AppointNo];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.AppointNo, value);
			}
		}
		
		[DataMember(EmitDefaultValue=false, Order = 71)]
		public StringField TargetDeskId
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.TargetDeskId];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.TargetDeskId, value);
			}
		}
		
		/// <summary>
		/// This is the last ordinary field, at Order 72; the reserved component follows at 73,
		/// matching its position at the end of the static tag list.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order = 72)]
		public StringField TargetRegId
		{
			get 
			{
				return (StringField)this.StaticFields[(int)FieldIndex.TargetRegId];
			}
			set 
			{
				this.SetStaticFieldValue<string>((int)FieldIndex.TargetRegId, value);
			}
		}


		/// <summary>
		/// The reserved component is indexed by ReserveFieldIndex, not FieldIndex, and its tag
		/// comes from ReserveFieldNumbers. It is appended last in the static tag list and has the
		/// highest Order.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order = 73)]
		public DynamicComponent DynamicComponent
		{
			get 
			{
				return (DynamicComponent)this.StaticFields[(int)ReserveFieldIndex.DynamicComponent ];
			}
			// Unlike the typed properties, this setter stores the passed object straight into the
			// slot through the StaticFields indexer instead of calling SetStaticFieldValue.
			set 
			{
				this.StaticFields[(int)ReserveFieldIndex.DynamicComponent ] = value;
			}
		}
		
		/// <summary>
		/// Overrides the base factory hook. It returns a new instance through the parameterless
		/// constructor, so the new object carries MSGCODE and shares this type's tag list.
		/// </summary>
		protected override object NewObject(){return new GWOrderExecutionANS();}
	}
}
