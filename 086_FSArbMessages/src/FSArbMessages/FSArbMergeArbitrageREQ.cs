/*
 * Defines the request message 10021007, which adds an auth code and a list of arbitrage numbers to
 * the base fields. Each property reads or writes a numbered slot of StaticFields, and the static
 * constructor registers the matching field tags once, while the tag list is empty.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace FSArbMessages
{
    /// <summary>
    /// (10021007) FSArb 合并套利组合申请请求 (ArbitrageNoList: the numbers joined by ^)
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
    public sealed class FSArbMergeArbitrageREQ : Protocol.BusinessMessage<FSArbMergeArbitrageREQ>
    {
        public const UInt32 MSGCODE = 10021007u;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public StringField AuthCode { get { return (StringField)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)] public StringField ArbitrageNoList { get { return (StringField)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }

        static FSArbMergeArbitrageREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // The two tags follow the base tags in the same order as slots 5 and 6, used
                    // by AuthCode and ArbitrageNoList.
                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.AuthCode, FieldNumbers.ArbitrageNoList });
                }
            }
        }

        public FSArbMergeArbitrageREQ() : base(MSGCODE) { }
        protected override object NewObject() { return new FSArbMergeArbitrageREQ(); }
    }
}
