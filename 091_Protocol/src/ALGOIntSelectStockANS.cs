/*
 * Defines the answer message with code 84006, which carries a repeating group of stock rows. Each
 * row holds an exchange, a stock identity and name, several prices, a coefficient and a total
 * quantity. The message and the group's item each fill FieldTagNums from a static constructor, and
 * every property reads or writes a numbered slot in StaticFields. The group and its rows share the
 * AlgoStock tag, which is also the one tag the message adds after its base tags.
 */
namespace Protocol  
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using QUABETRO;

    [DataContract(Namespace="http://hts.trading.example/Protocol")]
    public sealed class ALGOIntSelectStockANS : BusinessMessage<ALGOIntSelectStockANS>
    {
        /// <summary>
        /// The code of this message; the constructor passes it to the base.
        /// </summary>
        public const uint MSGCODE = 84006;

        /// <summary>
        /// Slot 5 matches DataMember Order 5. The setter stores the group object straight into the
        /// slot, while the item's scalar properties go through SetStaticFieldValue. The getter's
        /// cast throws InvalidCastException if the slot holds an object of any other type.
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public AlgoStock AlgoStockGroup
        {
            get
            {
                return (AlgoStock)StaticFields[5];
            }

            set
            {
                StaticFields[5] = value;
            }
        }

        /// <summary>
        /// Runs once for this type before first use. The lock on SyncRoot and the Count == 0 check
        /// leave an already filled list untouched, so the base tags come first and the AlgoStock
        /// tag is appended only once.
        /// </summary>
        static ALGOIntSelectStockANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>
                                {
                                    FieldNumbers.AlgoStock
                                });
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public ALGOIntSelectStockANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a fresh empty message of this exact type, built through the public constructor
        /// so it carries MSGCODE.
        /// </summary>
        protected override object NewObject()
        {
            return new ALGOIntSelectStockANS();
        }

        [DataContract(Namespace="http://hts.trading.example/Protocol")]
        public sealed class AlgoStock : Group<AlgoStock.AlgoStockItem>
        {
            /// <summary>
            /// The item constructor also passes this TAGNUM, so the group and each of its rows
            /// carry the AlgoStock tag.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.AlgoStock;

            /// <summary>
            /// Creating an instance when the group's static fields are initialized runs
            /// AlgoStockItem's static constructor, so the item tag list is already filled at that
            /// point.
            /// </summary>
            private static AlgoStockItem item = new AlgoStockItem();

            public AlgoStock()
                : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new AlgoStock();
            }

            /// <summary>
            /// One row of the group. Each property maps to a StaticFields slot from 0 to 9, and
            /// that index equals both its DataMember Order and its tag's position in the list built
            /// by the static constructor, so all three line up for every field.
            /// </summary>
            [DataContract(Namespace="http://hts.trading.example/Protocol")]
            public sealed class AlgoStockItem : GroupItem<AlgoStockItem>
            {
                [DataMember(Order = 0, EmitDefaultValue = false)]
                public CharField ExchID
                {
                    get
                    {
                        return (CharField)StaticFields[0];
                    }

                    set
                    {
                        SetStaticFieldValue(0, value);
                    }
                }

                [DataMember(Order = 1, EmitDefaultValue = false)]
                public StringField StkID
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

                [DataMember(Order = 2, EmitDefaultValue = false)]
                public StringField StkName
                {
                    get
                    {
                        return (StringField)StaticFields[2];
                    }

                    set
                    {
                        SetStaticFieldValue(2, value);
                    }
                }

                [DataMember(Order = 3, EmitDefaultValue = false)]
                public DoubleField NewPrice
                {
                    get
                    {
                        return (DoubleField)StaticFields[3];
                    }

                    set
                    {
                        SetStaticFieldValue(3, value);
                    }
                }

                [DataMember(Order = 4, EmitDefaultValue = false)]
                public DoubleField FluctuationLimit
                {
                    get
                    {
                        return (DoubleField)StaticFields[4];
                    }

                    set
                    {
                        SetStaticFieldValue(4, value);
                    }
                }

                [DataMember(Order = 5, EmitDefaultValue = false)]
                public DoubleField OpenPrice
                {
                    get
                    {
                        return (DoubleField)StaticFields[5];
                    }

                    set
                    {
                        SetStaticFieldValue(5, value);
                    }
                }

                [DataMember(Order = 6, EmitDefaultValue = false)]
                public DoubleField HighPrice
                {
                    get
                    {
                        return (DoubleField)StaticFields[6];
                    }

                    set
                    {
                        SetStaticFieldValue(6, value);
                    }
                }

                /// <summary>
                /// The property keeps the lower-case p of Lowprice, matching FieldNumbers.Lowprice.
                /// </summary>
                [DataMember(Order = 7, EmitDefaultValue = false)]
                public DoubleField Lowprice
                {
                    get
                    {
                        return (DoubleField)StaticFields[7];
                    }

                    set
                    {
                        SetStaticFieldValue(7, value);
                    }
                }

                [DataMember(Order = 8, EmitDefaultValue = false)]
                public DoubleField RelatedCoefficient
                {
                    get
                    {
                        return (DoubleField)StaticFields[8];
                    }

                    set
                    {
                        SetStaticFieldValue(8, value);
                    }
                }

                /// <summary>
                /// This is the only 64-bit integer field in the row; the other fields are char,
                /// string or double fields.
                /// </summary>
                [DataMember(Order = 9, EmitDefaultValue = false)]
                public Int64Field TotalMktKnockQty
                {
                    get
                    {
                        return (Int64Field)StaticFields[9];
                    }

                    set
                    {
                        SetStaticFieldValue(9, value);
                    }
                }

                /// <summary>
                /// Uses the enclosing group's TAGNUM, so each row is tagged with the group's tag
                /// rather than one of its own.
                /// </summary>
                public AlgoStockItem()
                    : base(TAGNUM)
                {
                }

                protected override object NewObject()
                {
                    return new AlgoStockItem();
                }

                /// <summary>
                /// Unlike the message, no base tags are added here. As a result, list position 0 is
                /// ExchID and position 9 is TotalMktKnockQty, the same indexes the properties use.
                /// </summary>
                static AlgoStockItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<ushort>
                                                {
                                                     FieldNumbers.ExchID, 
                                                     FieldNumbers.StkID, 
                                                     FieldNumbers.StkName, 
                                                     FieldNumbers.NewPrice, 
                                                     FieldNumbers.FluctuationLimit, 
                                                     FieldNumbers.OpenPrice, 
                                                     FieldNumbers.HighPrice, 
                                                     FieldNumbers.Lowprice, 
                                                     FieldNumbers.RelatedCoefficient, 
                                                     FieldNumbers.TotalMktKnockQty
                                                });
                        }
                    }
                }
            }
        }
    }
}
