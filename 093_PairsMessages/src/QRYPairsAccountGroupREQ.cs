/*
 * Defines the request for the pairs account group query, code 10036009; its answer is
 * QRYPairsAccountGroupANS at 10036010. The empty list adds no tags of its own, so the tag list
 * holds only the base tags.
 */
using QUABETRO;
using Protocol;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PairsMessages
{
    [DataContract(Namespace = Constant.NAMESPACE)]
    public sealed class QRYPairsAccountGroupREQ : BusinessMessage<QRYPairsAccountGroupREQ>
    {
        public const uint MSGCODE = 10036009;
        static QRYPairsAccountGroupREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16>()
                        {
                        
                        });
                }
            }
        }
        public QRYPairsAccountGroupREQ()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new QRYPairsAccountGroupREQ();
        }
    }
}
