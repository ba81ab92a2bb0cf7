/*
 * Defines request message 10026001, which carries an arbitrage number and a batch serial number
 * after the base fields of a business message. Its static constructor builds the tag list once,
 * and each property reads and writes the StaticFields slot that matches its tag's position.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace FSArbMessages
{
    /// <summary>
    /// (10026001) FSArb 交提信息请求
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
    public sealed class QRYFSArbInfoREQ : Protocol.BusinessMessage<QRYFSArbInfoREQ>
    {
        public const UInt32 MSGCODE = 10026001u;

        /// <summary>
        /// Slot 5 is the first after the base tags, so it must stay paired with ArbitrageNo, the
        /// first tag added in the static constructor; BatchSerialNo takes slot 6 the same way.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public Int32Field ArbitrageNo { get { return (Int32Field)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)] public Int64Field BatchSerialNo { get { return (Int64Field)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }

        static QRYFSArbInfoREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.ArbitrageNo, FieldNumbers.BatchSerialNo });
                }
            }
        }

        public QRYFSArbInfoREQ() : base(MSGCODE) { }
        protected override object NewObject() { return new QRYFSArbInfoREQ(); }
    }
}
