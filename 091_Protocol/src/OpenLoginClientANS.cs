/*
 * Defines answer message 12026, whose only own field is a LoginClientDealInfo group. Its tag list
 * gets the base tags and then that group's tag, added once under a lock while the list is empty.
 */
using System;
using System.Collections.Generic;
using QUABETRO;
using System.Runtime.Serialization;

namespace Protocol
{
    [DataContract(Namespace = "http://messaging.example/Protocol")]
    public sealed class OpenLoginClientANS : BusinessMessage<OpenLoginClientANS>
    {
        public const uint MSGCODE = 12026;
        static OpenLoginClientANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(BusinessMessage<OpenLoginClientANS>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16>
                    {
                        FieldNumbers.LoginClientDealInfo,
                    });
                }
            }
        }

        public OpenLoginClientANS() : base(MSGCODE)
        {
        }

        protected override Object NewObject()
        {
            return new OpenLoginClientANS();
        }

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public LoginClientDealInfo LoginClientDealInfo
        {
            get { return (LoginClientDealInfo) StaticFields[5]; }
            // The group is assigned straight into slot 5 rather than through SetStaticFieldValue,
            // which the scalar fields in the other message types use.
            set { StaticFields[5] = value; }
        }
    }
}
