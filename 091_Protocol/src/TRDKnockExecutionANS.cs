/*
 * Defines message code 40006, a flat record of order and execution values held in indexed slots of
 * the generic base. Its static constructor fills this type's tag list once, with the base tags
 * first and then 46 type-specific tags. The 46 typed properties map one to one onto slots 5 to 50,
 * in the same order as those tags. Every property but the last stores through SetStaticFieldValue.
 * The last holds a DynamicComponent, whose tag comes from ReserveFieldNumbers rather than
 * FieldNumbers.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Security.Cryptography;
using QUABETRO;

using Protocol;

namespace Protocol
{
    [DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol" )]
    public sealed class TRDKnockExecutionANS : BusinessMessage<TRDKnockExecutionANS>
    {
        public const uint MSGCODE = 40006;

        /// <summary>
        /// Runs once per closed type before first use. It locks the shared list so that no other
        /// code touching the same list sees it half-filled.
        /// </summary>
        static TRDKnockExecutionANS()
        {
            lock( Component<TRDKnockExecutionANS>.FieldTagNums.SyncRoot )
            {
                if( Component<TRDKnockExecutionANS>.FieldTagNums.Count == 0 )
                {
                    // Base tags go in first, so the tags added next follow them in the positions
                    // that line up with slots 5 and above.
                    Component<TRDKnockExecutionANS>.FieldTagNums.AddRange( BusinessMessage<TRDKnockExecutionANS>.GetBaseFieldTags() );
                    // The 46 entries are in the same order as the properties' slots 5 to 50. For
                    // example, KnockPrice is the 16th entry and lands at 5 + 15 = 20, the index
                    // its property uses. Inserting a tag here without shifting every later slot
                    // index would pair tags with the wrong slots.
                    Component<TRDKnockExecutionANS>.FieldTagNums.AddRange( new List<ushort>
                        {   
                            FieldNumbers.OrigSerialNo,
					FieldNumbers.BatchSerialNo,
					FieldNumbers.ContractNo,
					FieldNumbers.Source,
					FieldNumbers.Channel,
					FieldNumbers.ExchID,
					FieldNumbers.BSType,
					FieldNumbers.MktOrderFlag,
					FieldNumbers.OrderTypeFlag,
					FieldNumbers.OrderTypeDetailFlag,
					FieldNumbers.InternalAcctId,
					FieldNumbers.RegID,
					FieldNumbers.KnockCode,
					FieldNumbers.OrderQty,
					FieldNumbers.TotalKnockQty,
					FieldNumbers.KnockPrice,
					FieldNumbers.KnockTime,
					FieldNumbers.StkID,
					FieldNumbers.StkName,
					FieldNumbers.OCFlag,
					FieldNumbers.AuthCode,
					FieldNumbers.StatusCode,
					FieldNumbers.memo,
					FieldNumbers.KnockAmt,
					FieldNumbers.KnockQty,
					FieldNumbers.ReckoningAmt,
					FieldNumbers.knockAvgPrice,
					FieldNumbers.TotalKnockAmt,
					FieldNumbers.TotalReckoningAmt,
					FieldNumbers.OrderPrice,
					FieldNumbers.ReportType,
					FieldNumbers.OccurTime,
					FieldNumbers.ByPatchSerialNo,
					FieldNumbers.Commission,
					FieldNumbers.F_MatchCondition,
					FieldNumbers.F_OrderPriceType,
					FieldNumbers.StopPrice,
					FieldNumbers.OptionUsedAssureFlag,
					FieldNumbers.TotalCommission,
					FieldNumbers.F_hedgeFlag,
					FieldNumbers.SequenceNo,
					FieldNumbers.AppointNo,
					FieldNumbers.TargetDeskId,
					FieldNumbers.TargetRegId,
					FieldNumbers.OrderMode,
					ReserveFieldNumbers.DynamicComponent
                        } ); 
                }
            }
        }

        /// <summary>
        /// Hands the base the code 40006 on every construction, including for the blank instances
        /// NewObject returns.
        /// </summary>
        public TRDKnockExecutionANS() : base(MSGCODE){}

        /// <summary>
        /// Gives the generic base a way to obtain a fresh instance of this exact type without
        /// knowing it. The result goes through the public constructor, so it carries the same
        /// message code.
        /// </summary>
        protected override object NewObject()
        {
            return new TRDKnockExecutionANS();
        }

		
		/// <summary>
		/// Properties share one pattern. The getter casts the slot to the field type, and the
		/// setter goes through SetStaticFieldValue. EmitDefaultValue = false makes the
		/// data-contract serializer skip a member still at its type's default, and Order fixes
		/// members to be written in ascending Order.
		/// </summary>
		[DataMemberAttribute( EmitDefaultValue = false, Order = 5 )]
		public Int64Field OrigSerialNo 
        {
            get { return (Int64Field)StaticFields[5]; }
            set{ SetStaticFieldValue( 5, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 6 )]
		public Int64Field BatchSerialNo 
        {
            get { return (Int64Field)StaticFields[6]; }
            set{ SetStaticFieldValue( 6, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 7 )]
		public StringField ContractNo 
        {
            get { return (StringField)StaticFields[7]; }
            set{ SetStaticFieldValue( 7, value ); }
        }
		
		/// <summary>
		/// Source, Channel, ExchID, BSType and MktOrderFlag are single-character fields, so each
		/// holds one char rather than a string.
		/// </summary>
		[DataMemberAttribute( EmitDefaultValue = false, Order = 8 )]
		public CharField Source 
        {
            get { return (CharField)StaticFields[8]; }
            set{ SetStaticFieldValue( 8, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 9 )]
		public CharField Channel 
        {
            get { return (CharField)StaticFields[9]; }
            set{ SetStaticFieldValue( 9, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 10 )]
		public CharField ExchID 
        {
            get { return (CharField)StaticFields[10]; }
            set{ SetStaticFieldValue( 10, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 11 )]
		public CharField BSType 
        {
            get { return (CharField)StaticFields[11]; }
            set{ SetStaticFieldValue( 11, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 12 )]
		public CharField MktOrderFlag 
        {
            get { return (CharField)StaticFields[12]; }
            set{ SetStaticFieldValue( 12, value ); }
        }
		
		/// <summary>
		/// OrderTypeFlag and OrderTypeDetailFlag are strings, unlike the char flags just above
		/// them.
		/// </summary>
		[DataMemberAttribute( EmitDefaultValue = false, Order = 13 )]
		public StringField OrderTypeFlag 
        {
            get { return (StringField)StaticFields[13]; }
            set{ SetStaticFieldValue( 13, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 14 )]
		public StringField OrderTypeDetailFlag 
        {
            get { return (StringField)StaticFields[14]; }
            set{ SetStaticFieldValue( 14, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 15 )]
		public Int64Field InternalAcctId 
        {
            get { return (Int64Field)StaticFields[15]; }
            set{ SetStaticFieldValue( 15, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 16 )]
		public StringField RegID 
        {
            get { return (StringField)StaticFields[16]; }
            set{ SetStaticFieldValue( 16, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 17 )]
		public StringField KnockCode 
        {
            get { return (StringField)StaticFields[17]; }
            set{ SetStaticFieldValue( 17, value ); }
        }
		
		/// <summary>
		/// OrderQty and TotalKnockQty hold whole 64-bit counts, so no fractional quantity can be
		/// carried.
		/// </summary>
		[DataMemberAttribute( EmitDefaultValue = false, Order = 18 )]
		public Int64Field OrderQty 
        {
            get { return (Int64Field)StaticFields[18]; }
            set{ SetStaticFieldValue( 18, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 19 )]
		public Int64Field TotalKnockQty 
        {
            get { return (Int64Field)StaticFields[19]; }
            set{ SetStaticFieldValue( 19, value ); }
        }
		
		/// <summary>
		/// KnockPrice and the other DoubleField values hold binary floating-point numbers. Sums or
		/// comparisons made on them follow double rounding rather than exact decimal arithmetic.
		/// </summary>
		[DataMemberAttribute( EmitDefaultValue = false, Order = 20 )]
		public DoubleField KnockPrice 
        {
            get { return (DoubleField)StaticFields[20]; }
            set{ SetStaticFieldValue( 20, value ); }
        }
		
		/// <summary>
		/// KnockTime is a 64-bit integer rather than a date type, so any conversion to a time is
		/// left to the reader of the value.
		/// </summary>
		[DataMemberAttribute( EmitDefaultValue = false, Order = 21 )]
		public Int64Field KnockTime 
        {
            get { return (Int64Field)StaticFields[21]; }
            set{ SetStaticFieldValue( 21, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 22 )]
		public StringField StkID 
        {
            get { return (StringField)StaticFields[22]; }
            set{ SetStaticFieldValue( 22, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 23 )]
		public StringField StkName 
        {
            get { return (StringField)StaticFields[23]; }
            set{ SetStaticFieldValue( 23, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 24 )]
		public CharField OCFlag 
        {
            get { return (CharField)StaticFields[24]; }
            set{ SetStaticFieldValue( 24, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 25 )]
		public StringField AuthCode 
        {
            get { return (StringField)StaticFields[25]; }
            set{ SetStaticFieldValue( 25, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 26 )]
		public StringField StatusCode 
        {
            get { return (StringField)StaticFields[26]; }
            set{ SetStaticFieldValue( 26, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 27 )]
		public StringField memo 
        {
            get { return (StringField)StaticFields[27]; }
            set{ SetStaticFieldValue( 27, value ); }
        }
		
		/// <summary>
		/// KnockAmt, ReckoningAmt, TotalKnockAmt and TotalReckoningAmt are doubles, while KnockQty,
		/// placed among them, is a 64-bit integer.
		/// </summary>
		[DataMemberAttribute( EmitDefaultValue = false, Order = 28 )]
		public DoubleField KnockAmt 
        {
            get { return (DoubleField)StaticFields[28]; }
            set{ SetStaticFieldValue( 28, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 29 )]
		public Int64Field KnockQty 
        {
            get { return (Int64Field)StaticFields[29]; }
            set{ SetStaticFieldValue( 29, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 30 )]
		public DoubleField ReckoningAmt 
        {
            get { return (DoubleField)StaticFields[30]; }
            set{ SetStaticFieldValue( 30, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 31 )]
		public DoubleField knockAvgPrice 
        {
            get { return (DoubleField)StaticFields[31]; }
            set{ SetStaticFieldValue( 31, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 32 )]
		public DoubleField TotalKnockAmt 
        {
            get { return (DoubleField)StaticFields[32]; }
            set{ SetStaticFieldValue( 32, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 33 )]
		public DoubleField TotalReckoningAmt 
        {
            get { return (DoubleField)StaticFields[33]; }
            set{ SetStaticFieldValue( 33, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 34 )]
		public DoubleField OrderPrice 
        {
            get { return (DoubleField)StaticFields[34]; }
            set{ SetStaticFieldValue( 34, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 35 )]
		public CharField ReportType 
        {
            get { return (CharField)StaticFields[35]; }
            set{ SetStaticFieldValue( 35, value ); }
        }
		
		/// <summary>
		/// OccurTime uses the same 64-bit integer slot type as KnockTime.
		/// </summary>
		[DataMemberAttribute( EmitDefaultValue = false, Order = 36 )]
		public Int64Field OccurTime 
        {
            get { return (Int64Field)StaticFields[36]; }
            set{ SetStaticFieldValue( 36, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 37 )]
		public Int64Field ByPatchSerialNo 
        {
            get { return (Int64Field)StaticFields[37]; }
            set{ SetStaticFieldValue( 37, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 38 )]
		public DoubleField Commission 
        {
            get { return (DoubleField)StaticFields[38]; }
            set{ SetStaticFieldValue( 38, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 39 )]
		public StringField F_MatchCondition 
        {
            get { return (StringField)StaticFields[39]; }
            set{ SetStaticFieldValue( 39, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 40 )]
		public StringField F_OrderPriceType 
        {
            get { return (StringField)StaticFields[40]; }
            set{ SetStaticFieldValue( 40, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 41 )]
		public DoubleField StopPrice 
        {
            get { return (DoubleField)StaticFields[41]; }
            set{ SetStaticFieldValue( 41, value ); }
        }
		
		/// <summary>
		/// OptionUsedAssureFlag is the only 16-bit field, so a value outside -32768 to 32767 cannot
		/// be stored in it.
		/// </summary>
		[DataMemberAttribute( EmitDefaultValue = false, Order = 42 )]
		public Int16Field OptionUsedAssureFlag 
        {
            get { return (Int16Field)StaticFields[42]; }
            set{ SetStaticFieldValue( 42, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 43 )]
		public DoubleField TotalCommission 
        {
            get { return (DoubleField)StaticFields[43]; }
            set{ SetStaticFieldValue( 43, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 44 )]
		public StringField F_hedgeFlag 
        {
            get { return (StringField)StaticFields[44]; }
            set{ SetStaticFieldValue( 44, value ); }
        }
		
		/// <summary>
		/// SequenceNo and OrderMode are the two 32-bit integer fields.
		/// </summary>
		[DataMemberAttribute( EmitDefaultValue = false, Order = 45 )]
		public Int32Field SequenceNo 
        {
            get { return (Int32Field)StaticFields[45]; }
            set{ SetStaticFieldValue( 45, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 46 )]
		public StringField AppointNo 
        {
            get { return (StringField)StaticFields[46]; }
            set{ SetStaticFieldValue( 46, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 47 )]
		public StringField TargetDeskId 
        {
            get { return (StringField)StaticFields[47]; }
            set{ SetStaticFieldValue( 47, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 48 )]
		public StringField TargetRegId 
        {
            get { return (StringField)StaticFields[48]; }
            set{ SetStaticFieldValue( 48, value ); }
        }
		
		/// <summary>
		/// OrderMode fills slot 49, the last slot that stores through SetStaticFieldValue.
		/// </summary>
		[DataMemberAttribute( EmitDefaultValue = false, Order = 49 )]
		public Int32Field OrderMode 
        {
            get { return (Int32Field)StaticFields[49]; }
            set{ SetStaticFieldValue( 49, value ); }
        }
		
		/// <summary>
		/// The final slot holds a DynamicComponent rather than a scalar field. Its tag is the last
		/// entry added in the static constructor.
		/// </summary>
		[DataMemberAttribute( EmitDefaultValue = false, Order = 50 )]
		public DynamicComponent DynamicComponent 
        {
            get { return (DynamicComponent)StaticFields[50]; }
            // Unlike every other setter here, this one writes the slot directly instead of calling
            // SetStaticFieldValue, so any handling that helper adds does not apply to this value.
            set{ StaticFields[50] = value; }
        }
		
	}
}
