/*
 * Defines request message 31021, which carries only the base fields of a business message. Its
 * static constructor adds the base tags and nothing else, so the request has no properties of its
 * own.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// Request 31021: the account groups of the logged-in user (answered by QRYAccountGroupANS).
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QRYAccountGroupREQ : BusinessMessage<QRYAccountGroupREQ>
    {
        public const uint MSGCODE = 31021;

        static QRYAccountGroupREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                // Checked under the lock, so only the first run fills the list.
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                }
            }
        }

        public QRYAccountGroupREQ() : base(MSGCODE) { }
        protected override object NewObject() { return new QRYAccountGroupREQ(); }
    }
}
