/*
 * Defines answer message 12028, whose only own field is a LoginClientDealInfo group at slot 5. Its
 * tag list receives the base tags and then that group's tag, once and under a lock while the list
 * is empty.
 */
using System;
using System.Collections.Generic;
using QUABETRO;
using System.Runtime.Serialization;

namespace Protocol
{
    [DataContract(Namespace = "http://messaging.example/Protocol")]
    public sealed class SetLoginClientANS : BusinessMessage<SetLoginClientANS>
    {
        public const uint MSGCODE = 12028;
        static SetLoginClientANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(BusinessMessage<SetLoginClientANS>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16>
                    {
                        FieldNumbers.LoginClientDealInfo,
                    });
                }
            }
        }

        public SetLoginClientANS() : base(MSGCODE)
        {
        }

        protected override Object NewObject()
        {
            return new SetLoginClientANS();
        }

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public LoginClientDealInfo LoginClientDealInfo
        {
            get { return (LoginClientDealInfo) StaticFields[5]; }
            // Assigned directly into slot 5, not through SetStaticFieldValue, as is done for the
            // other group-typed fields.
            set { StaticFields[5] = value; }
        }
    }
}
