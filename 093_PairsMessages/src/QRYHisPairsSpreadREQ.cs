/*
 * Defines a request message holding an Int32 SampleDay, three forward and three backward
 * DoubleField parameters, and two repeating groups of rows. As in the answer message, static
 * constructors fill FieldTagNums once per type, with base tags before the message's own. Each
 * property reads a fixed StaticFields slot equal to its DataMember Order, here 5 through 13. The
 * two groups have identical row layouts of ExchID, StkID and ShouldQty, but they register separate
 * tag numbers, so they remain distinct types.
 */
using System.Collections.Generic;
using QUABETRO;
using Protocol;

namespace PairsMessages
{
    [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QRYHisPairsSpreadREQ : BusinessMessage<QRYHisPairsSpreadREQ>
    {
        /// <summary>
        /// Message code for this request; the answer type uses the next value, 10036012.
        /// </summary>
        public const uint MSGCODE = 10036011u;
        static QRYHisPairsSpreadREQ()
        {
            // The lock and the Count check leave an already-filled list untouched. The nine tags
            // are listed in the same order as slots 5 to 13: SampleDay is registered first and
            // read at index 5, and the second group is registered last and read at index 13.
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>
{
Protocol.FieldNumbers.SampleDay,
Protocol.FieldNumbers.ForwardPara1,
Protocol.FieldNumbers.ForwardPara2,
Protocol.FieldNumbers.ForwardPara3,
Protocol.FieldNumbers.BackwardPara1,
Protocol.FieldNumbers.BackwardPara2,
Protocol.FieldNumbers.BackwardPara3,
FieldNumbers.PairsTradeShouldQtyGroup1,
FieldNumbers.PairsTradeShouldQtyGroup2,
            });
                }
            }
        }

        public QRYHisPairsSpreadREQ()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Overrides the factory hook with a new, empty request of this exact type.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYHisPairsSpreadREQ();
        }


        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
        public Int32Field SampleDay
        {
            // Scalar setters go through SetStaticFieldValue, unlike the two group setters below,
            // which write StaticFields directly.
            get { return (Int32Field)StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
        public DoubleField ForwardPara1
        {
            // ForwardPara1 to ForwardPara3 take slots 6 to 8 and BackwardPara1 to BackwardPara3
            // take slots 9 to 11, each slot equal to its Order.
            get { return (DoubleField)StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
        public DoubleField ForwardPara2
        {
            get { return (DoubleField)StaticFields[7]; }
            set { SetStaticFieldValue(7, value); }
        }
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
        public DoubleField ForwardPara3
        {
            get { return (DoubleField)StaticFields[8]; }
            set { SetStaticFieldValue(8, value); }
        }
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 9)]
        public DoubleField BackwardPara1
        {
            get { return (DoubleField)StaticFields[9]; }
            set { SetStaticFieldValue(9, value); }
        }
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 10)]
        public DoubleField BackwardPara2
        {
            get { return (DoubleField)StaticFields[10]; }
            set { SetStaticFieldValue(10, value); }
        }
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 11)]
        public DoubleField BackwardPara3
        {
            get { return (DoubleField)StaticFields[11]; }
            set { SetStaticFieldValue(11, value); }
        }
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 12)]
        public PairsTradeShouldQtyGroup1 PairsTradeShouldQtyGroup1Group
        {
            get { return (PairsTradeShouldQtyGroup1)StaticFields[12]; }
            // Assigning here replaces the whole group object in slot 12 rather than merging rows
            // into the existing one.
            set { StaticFields[12] = value; }
        }
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 13)]
        public PairsTradeShouldQtyGroup2 PairsTradeShouldQtyGroup2Group
        {
            get { return (PairsTradeShouldQtyGroup2)StaticFields[13]; }
            // Slot 13 holds the second group. Its rows have the same layout as the first group's
            // rows but carry PairsTradeShouldQtyGroup2.TAGNUM.
            set { StaticFields[13] = value; }
        }
#region Groups

        [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class PairsTradeShouldQtyGroup1 : Group<PairsTradeShouldQtyGroup1.PairsTradeShouldQtyGroup1Item>
        {
            public PairsTradeShouldQtyGroup1()
                : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new PairsTradeShouldQtyGroup1();
            }

            /// <summary>
            /// This tag number identifies the group and is also handed to every row it holds,
            /// through the item constructor.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.PairsTradeShouldQtyGroup1;
            /// <summary>
            /// Instantiating a row during the group's type initialization runs the row's static
            /// constructor, so its three tags are registered before the group is used.
            /// </summary>
            static PairsTradeShouldQtyGroup1Item item = new PairsTradeShouldQtyGroup1Item();
            [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class PairsTradeShouldQtyGroup1Item : GroupItem<PairsTradeShouldQtyGroup1Item>
            {
                static PairsTradeShouldQtyGroup1Item()
                {
                    // Rows register no base tags, so ExchID, StkID and ShouldQty map straight to
                    // slots 0, 1 and 2.
                    lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<ushort>
{
Protocol.FieldNumbers.ExchID,
Protocol.FieldNumbers.StkID,
Protocol.FieldNumbers.ShouldQty,
                            });
                        }
                    }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
                public CharField ExchID
                {
                    get { return (CharField)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField StkID
                {
                    get { return (StringField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
                public Int64Field ShouldQty
                {
                    get { return (Int64Field)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }
                /// <summary>
                /// Passing the group's TAGNUM ties every row to PairsTradeShouldQtyGroup1 rather
                /// than to a tag of its own.
                /// </summary>
                public PairsTradeShouldQtyGroup1Item()
                    : base(PairsTradeShouldQtyGroup1.TAGNUM)
                {
                }
                protected override object NewObject()
                {
                    return new PairsTradeShouldQtyGroup1Item();
                }
            }
        }

        [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class PairsTradeShouldQtyGroup2 : Group<PairsTradeShouldQtyGroup2.PairsTradeShouldQtyGroup2Item>
        {
            public PairsTradeShouldQtyGroup2()
                : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new PairsTradeShouldQtyGroup2();
            }

            /// <summary>
            /// This tag differs from Group1's tag, and that is what separates two otherwise
            /// matching groups in the message.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.PairsTradeShouldQtyGroup2;
            /// <summary>
            /// As with Group1, building this row runs its static constructor during group
            /// initialization.
            /// </summary>
            static PairsTradeShouldQtyGroup2Item item = new PairsTradeShouldQtyGroup2Item();
            [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class PairsTradeShouldQtyGroup2Item : GroupItem<PairsTradeShouldQtyGroup2Item>
            {
                static PairsTradeShouldQtyGroup2Item()
                {
                    // Registers the same three tags, in the same slot layout, as the Group1 row,
                    // here for this row type.
                    lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<ushort>
{
Protocol.FieldNumbers.ExchID,
Protocol.FieldNumbers.StkID,
Protocol.FieldNumbers.ShouldQty,
                            });
                        }
                    }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
                public CharField ExchID
                {
                    get { return (CharField)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField StkID
                {
                    get { return (StringField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
                public Int64Field ShouldQty
                {
                    get { return (Int64Field)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }
                /// <summary>
                /// Rows take PairsTradeShouldQtyGroup2.TAGNUM, so only their tag distinguishes them
                /// from Group1 rows.
                /// </summary>
                public PairsTradeShouldQtyGroup2Item()
                    : base(PairsTradeShouldQtyGroup2.TAGNUM)
                {
                }
                /// <summary>
                /// Returns a new, empty row of this exact type for the factory hook.
                /// </summary>
                protected override object NewObject()
                {
                    return new PairsTradeShouldQtyGroup2Item();
                }
            }
        }
#endregion
    }
}
