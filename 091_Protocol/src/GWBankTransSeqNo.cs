/*
 * Defines a small message that pairs a third-system identifier with a sequence number. The static
 * constructor appends those two tags after the base tags once, the constructor stamps MSGCODE, and
 * the two properties read and write StaticFields slots 5 and 6 in the same order as the tags.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using QUABETRO;   // for Tag, Field, Message, etc.
using System.Runtime.Serialization;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWBankTransSeqNo : BusinessMessage<GWBankTransSeqNo>
    {
        public const uint MSGCODE = 1040015;

        static GWBankTransSeqNo()
        {
            // The lock and the empty-list check together keep the two tags from being appended
            // twice.
            lock (((ICollection)Component<GWBankTransSeqNo>.FieldTagNums).SyncRoot)
            {
                if (0 == Component<GWBankTransSeqNo>.FieldTagNums.Count)
                {
                    Component<GWBankTransSeqNo>.FieldTagNums.AddRange(BusinessMessage<GWBankTransSeqNo>.GetBaseFieldTags());
                    Component<GWBankTransSeqNo>.FieldTagNums.AddRange(new List<ushort>()
					{
                        FieldNumbers.ThirdSystemId,
                        FieldNumbers.SequenceNo
					});
                }
            }
        }

        #region Constructors

        public GWBankTransSeqNo()
            : base(MSGCODE)
        { }

        #endregion Constructors

        protected override object NewObject()
        {
            return new GWBankTransSeqNo();
        }

        #region Field

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField ThirdSystemId
        {
            get { return (StringField)this.StaticFields[5]; }
            set { this.SetStaticFieldValue(5, value); }
        }

        /// <summary>
        /// Slot 6 follows ThirdSystemId because SequenceNo is the second tag added above; in the
        /// execution answer the order is reversed and SequenceNo sits at 5.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public Int32Field SequenceNo
        {
            get { return (Int32Field)this.StaticFields[6]; }
            set { this.SetStaticFieldValue(6, value); }
        }

        #endregion Field
    }
}
