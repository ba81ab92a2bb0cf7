/*
 * Defines the reply message for code 10021008, which carries only the base message fields and adds
 * no properties of its own.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace FSArbMessages
{
    /// <summary>
    /// (10021008) FSArb 合并套利组合申请应答
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
    public sealed class FSArbMergeArbitrageANS : Protocol.BusinessMessage<FSArbMergeArbitrageANS>
    {
        public const UInt32 MSGCODE = 10021008u;

        static FSArbMergeArbitrageANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                // The tag list gets the base tags only while it is still empty, inside the
                // SyncRoot lock, so the check and the fill act as one step.
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                }
            }
        }

        public FSArbMergeArbitrageANS() : base(MSGCODE) { }
        protected override object NewObject() { return new FSArbMergeArbitrageANS(); }
    }
}
