/*
 * Defines request message code 63013, which has no fields of its own and so carries only what the
 * base message holds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class QryOptionArbitrageInfoREQ : BusinessMessage<QryOptionArbitrageInfoREQ>
    {
        public const uint MSGCODE = 63013;

        static QryOptionArbitrageInfoREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // The empty list adds nothing, leaving FieldTagNums with just the base tags.
                    FieldTagNums.AddRange(new List<UInt16>{});
                }
            }
        }

        public QryOptionArbitrageInfoREQ()
            : base(MSGCODE)
        {
        }

        protected override System.Object NewObject()
        {
            // Returns a new empty request stamped with code 63013.
            return new QryOptionArbitrageInfoREQ();
        }
    }
}
