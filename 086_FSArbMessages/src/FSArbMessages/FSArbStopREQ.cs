/*
 * Defines the request message 10021005, which carries one arbitrage number on top of the base
 * fields.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace FSArbMessages
{
    /// <summary>
    /// (10021005) FSArb 终止交提请求
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
    public sealed class FSArbStopREQ : Protocol.BusinessMessage<FSArbStopREQ>
    {
        public const UInt32 MSGCODE = 10021005u;

        /// <summary>
        /// Stored in slot 5 with DataMember Order 5; when the value is its type's default, the
        /// DataContract serializer leaves it out.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public Int32Field ArbitrageNo { get { return (Int32Field)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }

        static FSArbStopREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Appended after the base tags, in the position that matches slot 5.
                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.ArbitrageNo });
                }
            }
        }

        public FSArbStopREQ() : base(MSGCODE) { }
        protected override object NewObject() { return new FSArbStopREQ(); }
    }
}
