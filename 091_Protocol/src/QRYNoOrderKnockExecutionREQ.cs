/*
 * Defines request message 62003, which carries one internal account identifier. Its static
 * constructor registers the base tags and then the InternalAcctId tag, under a lock and only while
 * the list is empty. The property reads and writes that value in slot 5.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

#pragma warning disable 1591
namespace Protocol
{
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class QRYNoOrderKnockExecutionREQ : BusinessMessage<QRYNoOrderKnockExecutionREQ>
    {
        /// <summary>
        /// The code of this message; the constructor passes it to the base.
        /// </summary>
        public const UInt32 MSGCODE=62003;
        public QRYNoOrderKnockExecutionREQ():base(MSGCODE)
        {
        }

        static QRYNoOrderKnockExecutionREQ()
        {
            lock(((System.Collections.ICollection)Component<QRYNoOrderKnockExecutionREQ>.FieldTagNums).SyncRoot)
            {
                if (Component<QRYNoOrderKnockExecutionREQ>.FieldTagNums.Count == 0)
                {
                    // The base tags come first, so the InternalAcctId tag ends up last in this
                    // message's list.
                    Component<QRYNoOrderKnockExecutionREQ>.FieldTagNums.AddRange(GetBaseFieldTags());

                   Component<QRYNoOrderKnockExecutionREQ>.FieldTagNums.AddRange(
                        new List<UInt16>
                        {
                                 FieldNumbers.InternalAcctId

                        });
                 }

            }
        }

        /// <summary>
        /// Returns a new request through the parameterless constructor, so it carries MSGCODE
        /// 62003.
        /// </summary>
        protected override Object NewObject()
        {
            return new QRYNoOrderKnockExecutionREQ();
        }

        /// <summary>
        /// Slot 5 and Order=5 share a number; since EmitDefaultValue is false, a null value is left
        /// out of the serialized output.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false,Order=5)]
        public Int64Field InternalAcctId
        {
            get { return (Int64Field)StaticFields[5]; }
            set { SetStaticFieldValue(5, value);}
        }
    }
}
