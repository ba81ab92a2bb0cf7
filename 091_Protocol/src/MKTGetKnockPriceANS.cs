/*
 * Defines the answer message with code 80080, whose only own field is a repeating group at slot 5.
 * Each group entry is a GetKnockPriceANSGroupItem holding an exchange id, a security id and a
 * knock price, and all three are marked required. The message and the item build their tag lists
 * in static constructors. The item is constructed with the group's tag number, so entries and
 * group share one tag.
 */
using System.Collections;
using System.Runtime.Serialization;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.tradevendor.example/Protocol")]
    public sealed class MKTGetKnockPriceANS : BusinessMessage<MKTGetKnockPriceANS>
    {
        public const uint MSGCODE = 80080;

        static MKTGetKnockPriceANS()
        {
            // Tags are appended only while the list is empty: first the base tags, then the single
            // group tag.
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    
                    FieldTagNums.AddRange(new List<ushort>
                    {
                        FieldNumbers.GetKnockPriceANSGroup
                    });
                }
            }
        }
        
        public MKTGetKnockPriceANS() : base(MSGCODE)
        {}

        protected override object NewObject()
        {
            return new MKTGetKnockPriceANS();
        }
        
        /// <summary>
        /// The setter stores the group straight into slot 5 instead of going through
        /// SetStaticFieldValue, as the scalar properties in these messages do.
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public Protocol.MKTGetKnockPriceANS.GetKnockPriceANSGroup GetKnockPriceANSGroupGroup
        {
            get
            {
                return (GetKnockPriceANSGroup) StaticFields[5];
            }
            set
            {
                StaticFields[5] = value;
            }
        }


		[DataContract(Namespace = "http://hts.tradevendor.example/Protocol")]
		public sealed class GetKnockPriceANSGroup : Group<GetKnockPriceANSGroup.GetKnockPriceANSGroupItem>
		{
		    public static readonly Tag TAGNUM = (Tag) FieldNumbers.GetKnockPriceANSGroup;
			public GetKnockPriceANSGroup() : base(TAGNUM) 
			{}

			protected override object NewObject()
			{
				return new GetKnockPriceANSGroup();
			}
			
			/// <summary>
			/// This instance is built during the group's static initialization, which has happened
			/// by the time the constructor reads TAGNUM. Creating it runs the item's static
			/// constructor and so fills the item's tag lists.
			/// </summary>
			private static GetKnockPriceANSGroupItem item = new GetKnockPriceANSGroupItem();
			
			
            [DataContract(Namespace = "http://hts.tradevendor.example/Protocol")]
			public sealed class GetKnockPriceANSGroupItem : GroupItem<GetKnockPriceANSGroupItem>
			{
			    static GetKnockPriceANSGroupItem()
				{
				    lock (((ICollection)FieldTagNums).SyncRoot)
				    {
				        if (FieldTagNums.Count == 0)
				        {
				            FieldTagNums.AddRange(new List<ushort>
					        {
				                FieldNumbers.ExchID,
				                FieldNumbers.StkID,
				                FieldNumbers.KnockPrice
					        });
				        }

				        // StaticRequireFieldTagNums must already be a non-null list here, because
				        // Count is read. When empty it is replaced with a new list rather than
				        // appended to, and all three fields are listed as required.
				        if (StaticRequireFieldTagNums.Count == 0)
				        {
				            StaticRequireFieldTagNums = new List<ushort>
					        {
				                FieldNumbers.ExchID,
				                FieldNumbers.StkID,
				                FieldNumbers.KnockPrice
					        };
				        }

				    }
				}

				/// <summary>
				/// Item slots start at 0, matching the three tags registered above with no base
				/// tags in front of them.
				/// </summary>
				[DataMember(Order = 0, EmitDefaultValue = false)]
				public CharField ExchID
				{
					get { return (CharField) StaticFields[0]; }
					set { SetStaticFieldValue(0, value); }
				}
				
				[DataMember(Order = 1, EmitDefaultValue = false)]
				public StringField StkID
				{
					get { return (StringField) StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}
				
				[DataMember(Order = 2, EmitDefaultValue = false)]
				public DoubleField KnockPrice
				{
					get { return (DoubleField) StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}
				
				
			    /// <summary>
			    /// TAGNUM here is the enclosing group's tag, so each item is built with the same
			    /// tag number as its group.
			    /// </summary>
			    public GetKnockPriceANSGroupItem() : base(TAGNUM) 
                {}

                protected override object NewObject()
                {
                    return new GetKnockPriceANSGroupItem();
                }
			}
        }
    }
}
