/*
 * Defines the reply for code 30022, one above the code of SETAccountGroupREQ, carrying an account
 * group id in slot 5 of StaticFields. Its static constructor appends the base tags and the
 * AcctGroupId tag to the tag list once, and only while the list is empty.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class SETAccountGroupANS : BusinessMessage<SETAccountGroupANS>
    {
        public const uint MSGCODE = 30022;

        /// <summary>
        /// Slot 5 and Order 5 match the single tag added after the base tags.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=5)] public QUABETRO.Int64Field AcctGroupId { get { return (Int64Field)this.StaticFields[5]; } set { this.SetStaticFieldValue(5, value); } }


        static SETAccountGroupANS()
        {
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16>
                    {
                        FieldNumbers.AcctGroupId
                    });
                }
            }
        }

        public SETAccountGroupANS() : base(MSGCODE) { }
        protected override object NewObject() { return new SETAccountGroupANS(); }
    }
}
