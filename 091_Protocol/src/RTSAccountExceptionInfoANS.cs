/*
 * Defines message code 40007, which carries two string values (ThirdSystemId, AcctID) and two
 * 64-bit values (InternalAcctId, OccurTime) in indexed slots of the generic base. The static
 * constructor registers, once per type, the base tags followed by these four tags. Each property
 * then reads or writes the slot whose index equals its data-contract Order.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Security.Cryptography;
using QUABETRO;

using Protocol;

namespace Protocol
{
    [DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol" )]
    public sealed class RTSAccountExceptionInfoANS : BusinessMessage<RTSAccountExceptionInfoANS>
    {
        public const uint MSGCODE = 40007;

        static RTSAccountExceptionInfoANS()
        {
            // The tag list belongs to this closed generic type. The lock and the empty check
            // together let it be filled only once, because without the check a second fill would
            // append every tag again as duplicates.
            lock( Component<RTSAccountExceptionInfoANS>.FieldTagNums.SyncRoot )
            {
                if( Component<RTSAccountExceptionInfoANS>.FieldTagNums.Count == 0 )
                {
                    Component<RTSAccountExceptionInfoANS>.FieldTagNums.AddRange( BusinessMessage<RTSAccountExceptionInfoANS>.GetBaseFieldTags() );
                    Component<RTSAccountExceptionInfoANS>.FieldTagNums.AddRange( new List<ushort>
                        {   
                            FieldNumbers.ThirdSystemId,
					FieldNumbers.InternalAcctId,
					FieldNumbers.AcctID,
					FieldNumbers.OccurTime
                        } ); 
                }
            }
        }

        public RTSAccountExceptionInfoANS() : base(MSGCODE){}

        protected override object NewObject()
        {
            return new RTSAccountExceptionInfoANS();
        }

		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 5 )]
		public StringField ThirdSystemId 
        {
            // Slots 5 to 8 follow the order of the four tags listed above, so keep the list and
            // these indices in step when adding a field.
            get { return (StringField)StaticFields[5]; }
            set{ SetStaticFieldValue( 5, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 6 )]
		public Int64Field InternalAcctId 
        {
            get { return (Int64Field)StaticFields[6]; }
            set{ SetStaticFieldValue( 6, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 7 )]
		public StringField AcctID 
        {
            get { return (StringField)StaticFields[7]; }
            set{ SetStaticFieldValue( 7, value ); }
        }
		
		[DataMemberAttribute( EmitDefaultValue = false, Order = 8 )]
		public Int64Field OccurTime 
        {
            get { return (Int64Field)StaticFields[8]; }
            set{ SetStaticFieldValue( 8, value ); }
        }
		
	}
}
