/*
 * Defines the answer message with code 80086. Slots 5 to 7 carry a quotation source, a security id
 * and a trade date, and slot 8 holds a SymbolTick group of tick rows. Each SymbolTickItem has
 * seventeen fields in slots 0 to 16, running from sequence number and knock time through prices,
 * volumes and trade properties to open position figures and the buy and sell auto cost prices.
 * Static constructors register the message tags after the base tags, and register the item's
 * seventeen tags, nine of which are marked required.
 */
using System.Collections;
using System.Runtime.Serialization;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.tradevendor.example/Protocol")]
    public sealed class MKTGetTickANS : BusinessMessage<MKTGetTickANS>
    {
        public const uint MSGCODE = 80086;

        static MKTGetTickANS()
        {
            // The empty check under the lock adds the base tags and then these four, in the order
            // of the properties at slots 5 to 8.
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    
                    FieldTagNums.AddRange(new List<ushort>
                    {
	                    FieldNumbers.QuotationSource,
                        FieldNumbers.StkID,
                        FieldNumbers.TradeDate,
                        FieldNumbers.SymbolTick
                    });
                }
            }
        }
        
        /// <summary>
        /// Passes 80086 to the base, so each instance is created with this message code.
        /// </summary>
        public MKTGetTickANS() : base(MSGCODE)
        {}
        
        protected override object NewObject()
        {
            return new MKTGetTickANS();
        }
        
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public StringField QuotationSource
        {
            set
            {
                SetStaticFieldValue(5, value);
            }
            get
            {
                return (StringField) StaticFields[5]; 
            }
        }
        [DataMember(Order = 6, EmitDefaultValue = false)]
        public StringField StkID
        {
            set
            {
                SetStaticFieldValue(6, value);
            }
            get
            {
                return (StringField) StaticFields[6]; 
            }
        }
        [DataMember(Order = 7, EmitDefaultValue = false)]
        public Int32Field TradeDate
        {
            set
            {
                SetStaticFieldValue(7, value);
            }
            get
            {
                return (Int32Field) StaticFields[7]; 
            }
        }
        
        /// <summary>
        /// The group setter writes slot 8 directly, whereas slots 5 to 7 go through
        /// SetStaticFieldValue. The getter casts the slot to SymbolTick.
        /// </summary>
        [DataMember(Order = 8, EmitDefaultValue = false)]
        public Protocol.MKTGetTickANS.SymbolTick SymbolTickGroup
        {
            get
            {
                return (SymbolTick) StaticFields[8];
            }
            set
            {
                StaticFields[8] = value;
            }
        }


		[DataContract(Namespace = "http://hts.tradevendor.example/Protocol")]
		public sealed class SymbolTick : Group<SymbolTick.SymbolTickItem>
		{
		    public static readonly Tag TAGNUM = (Tag) FieldNumbers.SymbolTick;
			public SymbolTick() : base(TAGNUM) 
			{}

			protected override object NewObject()
			{
				return new SymbolTick();
			}
			
			/// <summary>
			/// This instance is built during SymbolTick's static initialization, which has run by
			/// the time the constructor reads TAGNUM. Creating it triggers SymbolTickItem's static
			/// constructor, so the item's tag lists are filled as soon as the group type is
			/// initialized, even before any item is created explicitly.
			/// </summary>
			private static SymbolTickItem item = new SymbolTickItem();
			
			
            [DataContract(Namespace = "http://hts.tradevendor.example/Protocol")]
			public sealed class SymbolTickItem : GroupItem<SymbolTickItem>
			{
			    static SymbolTickItem()
				{
				    lock (((ICollection)FieldTagNums).SyncRoot)
				    {
				        if (FieldTagNums.Count == 0)
				        {
				            // Seventeen tags in the order of the properties at slots 0 to 16
				            // below; the item adds no base tags.
				            FieldTagNums.AddRange(new List<ushort>
					        {
					            FieldNumbers.SequenceNo,
                                FieldNumbers.ExchID,
                                FieldNumbers.StkID,
                                FieldNumbers.KnockTime,
                                FieldNumbers.KnockPrice,
                                FieldNumbers.DiffPrice,
                                FieldNumbers.DiffRate,
                                FieldNumbers.CurrentVolume,
                                FieldNumbers.TotalAmt,
                                FieldNumbers.TotalVolume,
                                FieldNumbers.InnerVolume,
                                FieldNumbers.OuterVolume,
                                FieldNumbers.TradeProperties,
                                FieldNumbers.OpenPosition,
                                FieldNumbers.PositDiff,
                                FieldNumbers.BuyAutoCostPrice,
                                FieldNumbers.SellAutoCostPrice
					        });
				        }

				        // Nine of the seventeen tags are required: sequence number, knock time,
				        // knock price, diff price, diff rate, current volume, total amount, total
				        // volume and trade properties. The exchange id, security id, inner and
				        // outer volume, open position, position difference and the two auto cost
				        // prices stay optional. The list must already exist, because Count is
				        // read, and it is replaced rather than extended.
				        if (StaticRequireFieldTagNums.Count == 0)
				        {
				            StaticRequireFieldTagNums = new List<ushort>
					        {
					            FieldNumbers.SequenceNo,
                                FieldNumbers.KnockTime,
                                FieldNumbers.KnockPrice,
                                FieldNumbers.DiffPrice,
                                FieldNumbers.DiffRate,
                                FieldNumbers.CurrentVolume,
                                FieldNumbers.TotalAmt,
                                FieldNumbers.TotalVolume,
                                FieldNumbers.TradeProperties
					        };
				        }

				    }
				}

				/// <summary>
				/// Each getter casts its slot to the property's field type, so a null slot comes
				/// back as null. EmitDefaultValue = false leaves null members out of the serialized
				/// data.
				/// </summary>
				[DataMember(Order = 0, EmitDefaultValue = false)]
				public Int32Field SequenceNo
				{
					get { return (Int32Field) StaticFields[0]; }
					set { SetStaticFieldValue(0, value); }
				}
				
				[DataMember(Order = 1, EmitDefaultValue = false)]
				public CharField ExchID
				{
					get { return (CharField) StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}
				
				[DataMember(Order = 2, EmitDefaultValue = false)]
				public StringField StkID
				{
					get { return (StringField) StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}
				
				[DataMember(Order = 3, EmitDefaultValue = false)]
				public Int64Field KnockTime
				{
					get { return (Int64Field) StaticFields[3]; }
					set { SetStaticFieldValue(3, value); }
				}
				
				[DataMember(Order = 4, EmitDefaultValue = false)]
				public DoubleField KnockPrice
				{
					get { return (DoubleField) StaticFields[4]; }
					set { SetStaticFieldValue(4, value); }
				}
				
				[DataMember(Order = 5, EmitDefaultValue = false)]
				public DoubleField DiffPrice
				{
					get { return (DoubleField) StaticFields[5]; }
					set { SetStaticFieldValue(5, value); }
				}
				
				[DataMember(Order = 6, EmitDefaultValue = false)]
				public DoubleField DiffRate
				{
					get { return (DoubleField) StaticFields[6]; }
					set { SetStaticFieldValue(6, value); }
				}
				
				[DataMember(Order = 7, EmitDefaultValue = false)]
				public Int64Field CurrentVolume
				{
					get { return (Int64Field) StaticFields[7]; }
					set { SetStaticFieldValue(7, value); }
				}
				
				[DataMember(Order = 8, EmitDefaultValue = false)]
				public DoubleField TotalAmt
				{
					get { return (DoubleField) StaticFields[8]; }
					set { SetStaticFieldValue(8, value); }
				}
				
				[DataMember(Order = 9, EmitDefaultValue = false)]
				public Int64Field TotalVolume
				{
					get { return (Int64Field) StaticFields[9]; }
					set { SetStaticFieldValue(9, value); }
				}
				
				[DataMember(Order = 10, EmitDefaultValue = false)]
				public Int64Field InnerVolume
				{
					get { return (Int64Field) StaticFields[10]; }
					set { SetStaticFieldValue(10, value); }
				}
				
				[DataMember(Order = 11, EmitDefaultValue = false)]
				public Int64Field OuterVolume
				{
					get { return (Int64Field) StaticFields[11]; }
					set { SetStaticFieldValue(11, value); }
				}
				
				/// <summary>
				/// TradeProperties is a StringField placed among the numeric fields, and it is one
				/// of the required tags.
				/// </summary>
				[DataMember(Order = 12, EmitDefaultValue = false)]
				public StringField TradeProperties
				{
					get { return (StringField) StaticFields[12]; }
					set { SetStaticFieldValue(12, value); }
				}
				
				[DataMember(Order = 13, EmitDefaultValue = false)]
				public Int64Field OpenPosition
				{
					get { return (Int64Field) StaticFields[13]; }
					set { SetStaticFieldValue(13, value); }
				}
				
				[DataMember(Order = 14, EmitDefaultValue = false)]
				public Int64Field PositDiff
				{
					get { return (Int64Field) StaticFields[14]; }
					set { SetStaticFieldValue(14, value); }
				}
				
				[DataMember(Order = 15, EmitDefaultValue = false)]
				public DoubleField BuyAutoCostPrice
				{
					get { return (DoubleField) StaticFields[15]; }
					set { SetStaticFieldValue(15, value); }
				}
				
				[DataMember(Order = 16, EmitDefaultValue = false)]
				public DoubleField SellAutoCostPrice
				{
					get { return (DoubleField) StaticFields[16]; }
					set { SetStaticFieldValue(16, value); }
				}
				
				
			    /// <summary>
			    /// Items take the enclosing SymbolTick's TAGNUM, so every row carries the group's
			    /// tag number.
			    /// </summary>
			    public SymbolTickItem() : base(TAGNUM) 
                {}

                /// <summary>
                /// Returns a fresh, empty row of this type for the NewObject hook.
                /// </summary>
                protected override object NewObject()
                {
                    return new SymbolTickItem();
                }
			}
        }
    }
}
