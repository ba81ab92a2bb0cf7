/*
 * Defines a request message whose only field of its own is InternalAcctId. The static constructor
 * fills the type's shared tag list once, under a lock, with the base tags followed by that one
 * tag. The property stores the value at slot 5 of StaticFields.
 */
namespace Protocol
{
    using QUABETRO;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
    public sealed class QrySyncAccountAssetREQ : BusinessMessage<QrySyncAccountAssetREQ>
    {
        public const uint MSGCODE = 0xf62f;

        /// <summary>
        /// Adds tags only while the list is empty, so the list never holds duplicates.
        /// </summary>
        static QrySyncAccountAssetREQ()
        {
            lock (((ICollection) Component<QrySyncAccountAssetREQ>.FieldTagNums).SyncRoot)
            {
                if (Component<QrySyncAccountAssetREQ>.FieldTagNums.Count == 0)
                {
                    Component<QrySyncAccountAssetREQ>.FieldTagNums.AddRange(BusinessMessage<QrySyncAccountAssetREQ>.GetBaseFieldTags());
                    Component<QrySyncAccountAssetREQ>.FieldTagNums.AddRange(new ushort[] { 
                        FieldNumbers.InternalAcctId
                     });
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public QrySyncAccountAssetREQ() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a fresh, empty instance of this exact type.
        /// </summary>
        protected override object NewObject()
        {
            return new QrySyncAccountAssetREQ();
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
