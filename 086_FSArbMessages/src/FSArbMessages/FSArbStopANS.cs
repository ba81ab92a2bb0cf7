/*
 * Defines the reply message 10021006 with no fields beyond the base ones; the static constructor
 * registers just the base tags, once, while the tag list is still empty.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace FSArbMessages
{
    /// <summary>
    /// (10021006) FSArb 终止交提应答
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
    public sealed class FSArbStopANS : Protocol.BusinessMessage<FSArbStopANS>
    {
        public const UInt32 MSGCODE = 10021006u;

        static FSArbStopANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                }
            }
        }

        /// <summary>
        /// The constructor hands this message's code to the base class.
        /// </summary>
        public FSArbStopANS() : base(MSGCODE) { }
        protected override object NewObject() { return new FSArbStopANS(); }
    }
}
