/*
 * Defines a request message whose only field of its own is InternalAcctId. The static constructor
 * fills the type's shared tag list once, under a lock, with the base tags followed by that one
 * tag. The property reads and writes the value at slot 5 of StaticFields.
 */
namespace Protocol
{
    using QUABETRO;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
    public sealed class QRYSplitLOFPositionREQ : BusinessMessage<QRYSplitLOFPositionREQ>
    {
        public const uint MSGCODE = 0x105bb;

        /// <summary>
        /// Adds tags only while the list is empty, so a second fill cannot duplicate them.
        /// </summary>
        static QRYSplitLOFPositionREQ()
        {
            lock (((ICollection) Component<QRYSplitLOFPositionREQ>.FieldTagNums).SyncRoot)
            {
                if (Component<QRYSplitLOFPositionREQ>.FieldTagNums.Count == 0)
                {
                    Component<QRYSplitLOFPositionREQ>.FieldTagNums.AddRange(BusinessMessage<QRYSplitLOFPositionREQ>.GetBaseFieldTags());
                    Component<QRYSplitLOFPositionREQ>.FieldTagNums.AddRange(new ushort[] { 
                        FieldNumbers.InternalAcctId
                     });
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public QRYSplitLOFPositionREQ() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a fresh, empty instance of this exact type.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYSplitLOFPositionREQ();
        }

        /// <summary>
        /// Slot 5 and Order 5 belong to the single tag added after the base tags. The value is
        /// stored as a long, and the serializer omits it when null.
        /// </summary>
        [DataMember(Order=5, EmitDefaultValue=false)]
        public Int64Field InternalAcctId
        {
            get
            {
                return (Int64Field) this.StaticFields[5];
            }
            set
            {
                this.SetStaticFieldValue<long>(5, value);
            }
        }
    }
}
