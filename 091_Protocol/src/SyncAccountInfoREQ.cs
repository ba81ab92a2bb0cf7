/*
 * Declares the message with code 35009, which carries a single account id. Its static constructor
 * registers the base tags and then the InternalAcctId tag, once, in a list shared by every
 * instance. The property keeps the id in StaticFields slot 5.
 */
using QUABETRO;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Protocol
{
    /// <summary>
    /// Message SyncAccountInfoREQ
    /// </summary>
    [DataContract(Namespace = @"http://hts.dorsanex.com/Protocol")]
    public sealed class SyncAccountInfoREQ : BusinessMessage<SyncAccountInfoREQ>
    {
        /// <summary>
        /// Message code of SyncAccountInfoREQ
        /// </summary>
        public const uint MSGCODE = 35009U;
        /// <summary>
        /// Runs once per type and fills the tag list under a lock on its SyncRoot; the empty check
        /// leaves an already filled list unchanged.
        /// </summary>
        static SyncAccountInfoREQ()
        {
            lock (((System.Collections.ICollection)Component<SyncAccountInfoREQ>.FieldTagNums).SyncRoot)
            {
                if (Component<SyncAccountInfoREQ>.FieldTagNums.Count == 0)
                {
                    Component<SyncAccountInfoREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // InternalAcctId is the single tag after the base tags, matching the property
                    // at slot 5 with DataMember Order 5.
                    Component<SyncAccountInfoREQ>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.InternalAcctId});
                }
            }
        }
        /// <summary>
        /// Construtor of SyncAccountInfoREQ
        /// </summary>
        public SyncAccountInfoREQ()
            : base(SyncAccountInfoREQ.MSGCODE)
        {
        }
        /// <summary>
        /// Create new object
        /// </summary>
        /// <returns>New object</returns>
        protected override object NewObject()
        {
            // Returns a new, empty instance of this sealed type.
            return new SyncAccountInfoREQ();
        }
        /// <summary>
        /// Field InternalAcctId;
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.Int64Field InternalAcctId
        {
            get
            {
                // Casts slot 5 to Int64Field.
                return (QUABETRO.Int64Field)this.StaticFields[5];
            }
            set
            {
                // Writes the account id through SetStaticFieldValue<long>, the value type that
                // goes with Int64Field.
                this.SetStaticFieldValue<long>(5, value);
            }
        }
    }
}
