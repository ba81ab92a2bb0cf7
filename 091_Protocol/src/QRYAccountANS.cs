/*
 * Defines answer message 31008, whose only own field is an AccountRealTimeInfo object in slot 5,
 * after the base fields of a business message. The static constructor fills the shared tag list
 * once, with the base tags and then that one tag.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// Answer 31008 to QRYAccountREQ.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QRYAccountANS : BusinessMessage<QRYAccountANS>
    {
        public const uint MSGCODE = 31008;

        /// <summary>
        /// The setter stores the object straight into the slot rather than going through
        /// SetStaticFieldValue.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=5)] public AccountRealTimeInfo AccountRealTimeInfo { get { return (AccountRealTimeInfo)this.StaticFields[5]; } set { this.StaticFields[5] = value; } }

        static QRYAccountANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.AccountRealTimeInfo });
                }
            }
        }

        public QRYAccountANS() : base(MSGCODE) { }
        protected override object NewObject() { return new QRYAccountANS(); }
    }
}
