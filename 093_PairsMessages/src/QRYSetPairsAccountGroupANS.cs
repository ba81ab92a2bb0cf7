/*
 * Defines the answer to the pairs account group set request. Its code, 10036008, is one above the
 * request's 10036007. Besides the base tags, it adds only a group number, which it reads and
 * writes through SetStaticFieldValue in slot 5.
 */
using QUABETRO;
using Protocol;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PairsMessages
{
    [DataContract(Namespace = Constant.NAMESPACE)]
    public sealed class QRYSetPairsAccountGroupANS : BusinessMessage<QRYSetPairsAccountGroupANS>
    {
        public const uint MSGCODE = 10036008;
        static QRYSetPairsAccountGroupANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16>()
                        {
                            Protocol.FieldNumbers.GroupNo,
                        });
                }
            }
        }
        public QRYSetPairsAccountGroupANS()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            // Fresh, empty answer for the base type.
            return new QRYSetPairsAccountGroupANS();
        }

        /// <summary>
        /// -分组号
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public Int32Field GroupNo
        {
            get
            {
                // Slot 5 matches the single tag listed after the base tags, so this slot moves if
                // that list changes.
                return (Int32Field)StaticFields[5];
            }
            set
            {
                SetStaticFieldValue(5, value);
            }
        }
    }
}
