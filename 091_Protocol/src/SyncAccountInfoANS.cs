/*
 * Declares the message with code 35010, which carries nothing beyond the base message. Its static
 * constructor registers only the base tags, and it defines no properties of its own.
 */
using QUABETRO;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Protocol
{
    /// <summary>
    /// Message SyncAccountInfoANS
    /// </summary>
    [DataContract(Namespace = @"http://hts.dorsanex.com/Protocol")]
    public sealed class SyncAccountInfoANS : BusinessMessage<SyncAccountInfoANS>
    {
        /// <summary>
        /// Message code of SyncAccountInfoANS
        /// </summary>
        public const uint MSGCODE = 35010U;
        /// <summary>
        /// Runs once per type and fills the shared list under a lock on its SyncRoot, only while
        /// the list is still empty.
        /// </summary>
        static SyncAccountInfoANS()
        {
            lock (((System.Collections.ICollection)Component<SyncAccountInfoANS>.FieldTagNums).SyncRoot)
            {
                if (Component<SyncAccountInfoANS>.FieldTagNums.Count == 0)
                {
                    Component<SyncAccountInfoANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // The appended list is empty, so the tag list ends with the base tags.
                    Component<SyncAccountInfoANS>.FieldTagNums.AddRange(new List<ushort>());
                }
            }
        }
        /// <summary>
        /// Construtor of SyncAccountInfoANS
        /// </summary>
        public SyncAccountInfoANS()
            : base(SyncAccountInfoANS.MSGCODE)
        {
        }
        /// <summary>
        /// Create new object
        /// </summary>
        /// <returns>New object</returns>
        protected override object NewObject()
        {
            // Returns a new, empty instance of this sealed type.
            return new SyncAccountInfoANS();
        }
    }
}
