/*
 * Defines an answer message that carries one repeating group of rows, each holding an Int64
 * TradeDay and two DoubleField spreads, ForwardSpread and BackwardSpread. Static constructors on
 * the message and on its row type each fill that type's FieldTagNums list once. Properties then
 * read and write fixed StaticFields slots. The message's own slot numbering continues after the
 * base tags, so its group sits at index 5. The row type starts at index 0 because it registers no
 * base tags.
 */
using System.Collections.Generic;
using QUABETRO;
using Protocol;

namespace PairsMessages
{
    [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QRYHisPairsSpreadANS : BusinessMessage<QRYHisPairsSpreadANS>
    {
        /// <summary>
        /// Message code for this answer; it is one above the request's code, 10036011.
        /// </summary>
        public const uint MSGCODE = 10036012u;
        static QRYHisPairsSpreadANS()
        {
            // The lock and the Count check leave a list that already has entries untouched. Base
            // tags go in first, so this message's single tag follows them.
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>
{
FieldNumbers.PairsSpreadGroup,
            });
                }
            }
        }

        public QRYHisPairsSpreadANS()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new QRYHisPairsSpreadANS();
        }


        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
        public PairsSpreadGroup PairsSpreadGroupGroup
        {
            // The slot index matches the DataMember Order. The setter stores the group object
            // directly instead of going through SetStaticFieldValue, which the scalar fields use.
            get { return (PairsSpreadGroup)StaticFields[5]; }
            set { StaticFields[5] = value; }
        }
#region Groups

        [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class PairsSpreadGroup : Group<PairsSpreadGroup.PairsSpreadGroupItem>
        {
            public PairsSpreadGroup()
                : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new PairsSpreadGroup();
            }

            public static readonly Tag TAGNUM = FieldNumbers.PairsSpreadGroup;
            /// <summary>
            /// Creating this instance while PairsSpreadGroup is being initialized runs
            /// PairsSpreadGroupItem's static constructor, so the row tag list is filled by then.
            /// </summary>
            static PairsSpreadGroupItem item = new PairsSpreadGroupItem();
            [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class PairsSpreadGroupItem : GroupItem<PairsSpreadGroupItem>
            {
                static PairsSpreadGroupItem()
                {
                    lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<ushort>
{
Protocol.FieldNumbers.TradeDay,
Protocol.FieldNumbers.ForwardSpread,
Protocol.FieldNumbers.BackwardSpread,
                            });
                        }
                    }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
                public Int64Field TradeDay
                {
                    get { return (Int64Field)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
                public DoubleField ForwardSpread
                {
                    get { return (DoubleField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
                public DoubleField BackwardSpread
                {
                    get { return (DoubleField)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }
                /// <summary>
                /// Each row is built with its parent group's TAGNUM rather than a tag of its own.
                /// </summary>
                public PairsSpreadGroupItem()
                    : base(PairsSpreadGroup.TAGNUM)
                {
                }
                protected override object NewObject()
                {
                    return new PairsSpreadGroupItem();
                }
            }
        }
#endregion
    }
}
