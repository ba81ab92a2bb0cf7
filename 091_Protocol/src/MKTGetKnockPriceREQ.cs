/*
 * Defines the request message with code 80079, whose only own field is a repeating group at slot
 * 5; each group entry names a quotation source and a security id. The static constructors fill the
 * message's tag list with the base tags plus the group tag, and fill the item's list with its two
 * tags.
 */
using System.Collections;
using System.Runtime.Serialization;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.tradevendor.example/Protocol")]
    public sealed class MKTGetKnockPriceREQ : BusinessMessage<MKTGetKnockPriceREQ>
    {
        public const uint MSGCODE = 80079;

        static MKTGetKnockPriceREQ()
        {
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    
                    FieldTagNums.AddRange(new List<ushort>
                    {
                        FieldNumbers.GetKnockPriceReqGroup
                    });
                }
            }
        }
        
        /// <summary>
        /// Passes 80079 to the base, so each instance is created with this message code.
        /// </summary>
        public MKTGetKnockPriceREQ() : base(MSGCODE)
        {}
        
        protected override object NewObject()
        {
            return new MKTGetKnockPriceREQ();
        }
        
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public Protocol.MKTGetKnockPriceREQ.GetKnockPriceReqGroup GetKnockPriceReqGroupGroup
        {
            get
            {
                return (GetKnockPriceReqGroup) StaticFields[5];
            }
            set
            {
                // Assigned directly into slot 5 without going through SetStaticFieldValue.
                StaticFields[5] = value;
            }
        }


		[DataContract(Namespace = "http://hts.tradevendor.example/Protocol")]
		public sealed class GetKnockPriceReqGroup : Group<GetKnockPriceReqGroup.GetKnockPriceReqGroupItem>
		{
		    public static readonly Tag TAGNUM = (Tag) FieldNumbers.GetKnockPriceReqGroup;
			public GetKnockPriceReqGroup() : base(TAGNUM) 
			{}

			protected override object NewObject()
			{
				return new GetKnockPriceReqGroup();
			}
			
			/// <summary>
			/// Constructing this during static initialization runs the item's static constructor,
			/// so the item's two tags are registered once the group type is initialized.
			/// </summary>
			private static GetKnockPriceReqGroupItem item = new GetKnockPriceReqGroupItem();
			
			
            [DataContract(Namespace = "http://hts.tradevendor.example/Protocol")]
			public sealed class GetKnockPriceReqGroupItem : GroupItem<GetKnockPriceReqGroupItem>
			{
			    static GetKnockPriceReqGroupItem()
				{
				    // Unlike the answer's item, this item sets no StaticRequireFieldTagNums, so
				    // neither field is listed as required here.
				    lock (((ICollection)FieldTagNums).SyncRoot)
				    {
				        if (FieldTagNums.Count == 0)
				        {
				            FieldTagNums.AddRange(new List<ushort>
					        {
				                FieldNumbers.QuotationSource,
				                FieldNumbers.StkID
					        });
				        }
				    }
				}

				[DataMember(Order = 0, EmitDefaultValue = false)]
				public StringField QuotationSource
				{
					get { return (StringField) StaticFields[0]; }
					set { SetStaticFieldValue(0, value); }
				}
				
				[DataMember(Order = 1, EmitDefaultValue = false)]
				public StringField StkID
				{
					get { return (StringField) StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}
				
				
			    /// <summary>
			    /// Items reuse the enclosing group's TAGNUM as their own tag.
			    /// </summary>
			    public GetKnockPriceReqGroupItem() : base(TAGNUM) 
                {}

                protected override object NewObject()
                {
                    return new GetKnockPriceReqGroupItem();
                }
			}
        }
    }
}
