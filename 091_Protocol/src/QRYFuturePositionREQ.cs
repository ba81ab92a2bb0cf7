/*
 * Defines the request message with code 61005, which carries one Int64 field, InternalAcctId. Its
 * static constructor fills the shared tag list once, with the base tags first and the
 * InternalAcctId tag after them.
 */
namespace Protocol
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using QUABETRO;
    using System.Collections;

    [DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
    public sealed class QRYFuturePositionREQ : BusinessMessage<QRYFuturePositionREQ>
    {
        public const UInt32 MSGCODE = 61005;
        
        static QRYFuturePositionREQ()
        {
            Object _lock = null;
            lock (_lock = ((ICollection)Component<QRYFuturePositionREQ>.FieldTagNums).SyncRoot)
            {
                if (Component<QRYFuturePositionREQ>.FieldTagNums.Count == 0)
                {
                    Component<QRYFuturePositionREQ>.FieldTagNums.AddRange(GetBaseFieldTags());

                    Component<QRYFuturePositionREQ>.FieldTagNums.AddRange
                        (new List<ushort>()
                            {
                                FieldNumbers.InternalAcctId,
                            }
                        );
                }
            }
        }

        public QRYFuturePositionREQ()
            : base(MSGCODE)
        {
        }

        protected override Object NewObject()
        {
            return new QRYFuturePositionREQ();
        }

        /// <summary>
        /// Order 5 matches StaticFields index 5, as it does for the group in the credit position
        /// answer. A null value is left out of the serialized output.
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public Int64Field InternalAcctId
        {
            get { return (Int64Field)StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }
    }
}
