/*
 * Defines the response for message code 88010002. It carries only the fields that every business
 * message gets from its base, and adds no properties or group of its own.
 */
using System.Collections.Generic;

namespace Protocol
{
    ///<summary>
    ///<para>[88010002]开通统一账户响应</para>
    ///</summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWPhoneOpenUniteAcctANS : BusinessMessage<GWPhoneOpenUniteAcctANS>
    {
        ///<summary>
        ///<para>消息码 88010002 </para>
        ///</summary>
        public const uint MSGCODE = 88010002;

        static GWPhoneOpenUniteAcctANS()
        {
            // The lock on the list's SyncRoot and the Count == 0 check mean the list is filled
            // only while it is still empty. This keeps the base tags and these tags from being
            // appended a second time.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // The added list is empty, so after this block the tag list holds just the
                    // base tags.
                    FieldTagNums.AddRange(new List<ushort>()
                    {
                    });
                }
            }
        }

        /// <summary>
        /// Passing MSGCODE to the base ties each new instance to code 88010001.
        /// </summary>
        public GWPhoneOpenUniteAcctANS() : base( MSGCODE ) {}

        protected override object NewObject()
        {
            // Returns a new instance built through the public constructor, so it carries the same
            // message code.
            return new GWPhoneOpenUniteAcctANS();
        }
    }
}
