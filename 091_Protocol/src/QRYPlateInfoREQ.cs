/*
 * Defines the request message with code 86001. Its single field of its own is PlateInfoVersion, an
 * Int32 value kept in StaticFields slot 5 and listed after the base tags in FieldTagNums.
 */
namespace Protocol  
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using QUABETRO;

    [DataContract(Namespace="http://hts.trading.example/Protocol")]
    public sealed class QRYPlateInfoREQ : BusinessMessage<QRYPlateInfoREQ>
    {
        public const uint MSGCODE = 86001;

        [DataMember(Order = 5, EmitDefaultValue = false)]
        public Int32Field PlateInfoVersion
        {
            get
            {
                return (Int32Field)StaticFields[5];
            }

            set
            {
                SetStaticFieldValue(5, value);
            }
        }

        /// <summary>
        /// The lock and the Count == 0 check keep the tag list from being filled twice. The base
        /// tags are added before PlateInfoVersion.
        /// </summary>
        static QRYPlateInfoREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>
                                {
                                    FieldNumbers.PlateInfoVersion
                                });
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public QRYPlateInfoREQ()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a fresh empty request through the public constructor, so it carries code 86001.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYPlateInfoREQ();
        }
    }
}
