/*
 * Defines three messages: a request with code 85001 that adds no fields, its answer with code
 * 85002, and a request with code 85005. The answer carries a repeating group of indicator type and
 * name pairs, and the 85005 request carries an indicator type and an action flag. Each message
 * fills its FieldTagNums once from a static constructor, base tags first and then its own tags in
 * slot order. Each property reads or writes the matching StaticFields slot. The answer's group
 * item keeps its own tag list, which has no base tags.
 */
namespace Protocol  
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using QUABETRO;

    [DataContract(Namespace="http://hts.trading.example/Protocol")]
    public sealed class QRYTechIndicatorREQ : BusinessMessage<QRYTechIndicatorREQ>
    {
        public const uint MSGCODE = 85001;

        /// <summary>
        /// The added list is empty, so FieldTagNums ends up holding only the base tags.
        /// </summary>
        static QRYTechIndicatorREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>
                                {
                                });
                }
            }
        }

        public QRYTechIndicatorREQ()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new QRYTechIndicatorREQ();
        }
    }

    [DataContract(Namespace="http://hts.trading.example/Protocol")]
    public sealed class QRYTechIndicatorANS : BusinessMessage<QRYTechIndicatorANS>
    {
        public const uint MSGCODE = 85002;

        /// <summary>
        /// Stores the group object directly in slot 5 rather than through SetStaticFieldValue. The
        /// getter's cast throws InvalidCastException if the slot holds another type.
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public IndicatorGroup IndicatorGroupGroup
        {
            get
            {
                return (IndicatorGroup)StaticFields[5];
            }

            set
            {
                StaticFields[5] = value;
            }
        }

        static QRYTechIndicatorANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>
                                {
                                    FieldNumbers.IndicatorGroup
                                });
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public QRYTechIndicatorANS()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new QRYTechIndicatorANS();
        }

        [DataContract(Namespace="http://hts.trading.example/Protocol")]
        public sealed class IndicatorGroup : Group<IndicatorGroup.IndicatorGroupItem>
        {
            /// <summary>
            /// Both the group and every IndicatorGroupItem are built with this tag, which is also
            /// the one tag the answer message adds after its base tags.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.IndicatorGroup;

            /// <summary>
            /// Creating an item here runs IndicatorGroupItem's static constructor when the group's
            /// static fields are initialized, so the item tag list is filled by then.
            /// </summary>
            private static IndicatorGroupItem item = new IndicatorGroupItem();

            public IndicatorGroup()
                : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new IndicatorGroup();
            }

            [DataContract(Namespace="http://hts.trading.example/Protocol")]
            public sealed class IndicatorGroupItem : GroupItem<IndicatorGroupItem>
            {
                [DataMember(Order = 0, EmitDefaultValue = false)]
                public Int32Field IndicatorType
                {
                    get
                    {
                        return (Int32Field)StaticFields[0];
                    }

                    set
                    {
                        SetStaticFieldValue(0, value);
                    }
                }

                [DataMember(Order = 1, EmitDefaultValue = false)]
                public StringField IndicatorName
                {
                    get
                    {
                        return (StringField)StaticFields[1];
                    }

                    set
                    {
                        SetStaticFieldValue(1, value);
                    }
                }

                /// <summary>
                /// Passes the enclosing group's TAGNUM, so each row carries the IndicatorGroup tag.
                /// </summary>
                public IndicatorGroupItem()
                    : base(TAGNUM)
                {
                }

                protected override object NewObject()
                {
                    return new IndicatorGroupItem();
                }

                /// <summary>
                /// With no base tags, IndicatorType sits at position 0 and IndicatorName at
                /// position 1, matching the slots and DataMember Order of the two properties.
                /// </summary>
                static IndicatorGroupItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<ushort>
                                                {
                                                     FieldNumbers.IndicatorType, 
                                                     FieldNumbers.IndicatorName
                                                });
                        }
                    }
                }
            }
        }
    }

    [DataContract(Namespace="http://hts.trading.example/Protocol")]
    public sealed class QRYTechIndicatorFormulaREQ : BusinessMessage<QRYTechIndicatorFormulaREQ>
    {
        public const uint MSGCODE = 85005;

        /// <summary>
        /// Slots 5 and 6 follow the same order as the two tags appended in the static constructor:
        /// IndicatorType first, then ActionFlag.
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public Int32Field IndicatorType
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

        [DataMember(Order = 6, EmitDefaultValue = false)]
        public CharField ActionFlag
        {
            get
            {
                return (CharField)StaticFields[6];
            }

            set
            {
                SetStaticFieldValue(6, value);
            }
        }

        static QRYTechIndicatorFormulaREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>
                                {
                                    FieldNumbers.IndicatorType, 
                                    FieldNumbers.ActionFlag
                                });
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public QRYTechIndicatorFormulaREQ()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a fresh empty request through the public constructor, so the new object carries
        /// code 85005.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYTechIndicatorFormulaREQ();
        }
    }
}
