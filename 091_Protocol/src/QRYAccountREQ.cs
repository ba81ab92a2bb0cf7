/*
 * Defines request message 31007, which names one account by its internal account ID in slot 5, the
 * first slot after the base fields. The static constructor appends that tag once, and the base
 * constructor receives MSGCODE, so each new instance carries code 31007.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// Request 31007: the real-time figures of one account.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QRYAccountREQ : BusinessMessage<QRYAccountREQ>
    {
        public const uint MSGCODE = 31007;

        /// <summary>
        /// Slot 5 matches InternalAcctId's position right after the base tags.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=5)] public QUABETRO.Int64Field InternalAcctId { get { return (Int64Field)this.StaticFields[5]; } set { this.SetStaticFieldValue(5, value); } }

        static QRYAccountREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.InternalAcctId });
                }
            }
        }

        public QRYAccountREQ() : base(MSGCODE) { }
        protected override object NewObject() { return new QRYAccountREQ(); }
    }
}
