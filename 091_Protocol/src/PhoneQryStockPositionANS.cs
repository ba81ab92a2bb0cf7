/*
 * Defines the response for message code 88000011, which returns an internal account id and a
 * repeating group of position rows. The message's static constructor appends two tags after the
 * base tags: InternalAcctId at slot 5 and the group at slot 6. Each row,
 * PhoneStockPositionDetailsItem, has its own ten-tag list mapped to slots 0 to 9, plus a separate
 * required-tag list holding only StkName. The group and its rows share the tag
 * FieldNumbers.PhoneStockPositionDetails through the group's TAGNUM.
 */
using System.Collections.Generic;

namespace Protocol
{
    ///<summary>
    ///<para>[88000011]手机端服查询持仓返回</para>
    ///</summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class PhoneQryStockPositionANS : BusinessMessage<PhoneQryStockPositionANS>
    {
        ///<summary>
        ///<para>消息码 88000011 </para>
        ///</summary>
        public const uint MSGCODE = 88000011;

        static PhoneQryStockPositionANS()
        {
            // The lock and the Count == 0 test keep the base tags and the two message tags from
            // being appended a second time.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>()
                    {
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.PhoneStockPositionDetails,
                    });
                }
            }
        }

        public PhoneQryStockPositionANS() : base( MSGCODE ) {}

        protected override object NewObject()
        {
            return new PhoneQryStockPositionANS();
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.Int64Field InternalAcctId
        {
            get { return (QUABETRO.Int64Field)StaticFields[5] ; }
            set { SetStaticFieldValue( 5, value ); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
        public PhoneStockPositionDetails PhoneStockPositionDetailsGroup
        {
            get { return (PhoneStockPositionDetails)StaticFields[6] ; }
            // The group object is stored directly into slot 6, not passed through
            // SetStaticFieldValue as the scalar InternalAcctId is.
            set { StaticFields[6] = value ; }
        }

        ///<summary>
        ///<para>[88000011]手机端服查询持仓返回</para>
        ///</summary>
        [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class PhoneStockPositionDetails : QUABETRO.Group<PhoneStockPositionDetails.PhoneStockPositionDetailsItem>
        {
            public PhoneStockPositionDetails() : base( TAGNUM ) {}

            protected override object NewObject()
            {
                return new PhoneStockPositionDetails();
            }

            /// <summary>
            /// The group constructor and each row constructor read this tag, so rows carry the
            /// group's field number rather than one of their own.
            /// </summary>
            public static readonly QUABETRO.Tag TAGNUM = FieldNumbers.PhoneStockPositionDetails;
            /// <summary>
            /// The group constructor reads TAGNUM, so static initialisation of this class has run
            /// before any group is built. Creating this row during that initialisation runs the
            /// row's static constructor, so the row tag lists are filled early.
            /// </summary>
            private static PhoneStockPositionDetailsItem item = new PhoneStockPositionDetailsItem();

            ///<summary>
            ///<para>[88000011]手机端服查询持仓返回</para>
            ///</summary>
            [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class PhoneStockPositionDetailsItem : QUABETRO.GroupItem<PhoneStockPositionDetailsItem>
            {
                static PhoneStockPositionDetailsItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // Rows get no base tags; this list alone sets the slot order, for
                            // example ExchID at 0, StkName at 3 and TdTotalPnL at 9.
                            FieldTagNums.AddRange(
                            new List<ushort>()
                            {
                                FieldNumbers.ExchID,
                                FieldNumbers.StkID,
                                FieldNumbers.StkValue,
                                FieldNumbers.StkName,
                                FieldNumbers.NewPrice,
                                FieldNumbers.CostPrice,
                                FieldNumbers.CurrentQty,
                                FieldNumbers.UsableQty,
                                FieldNumbers.FloatPnL,
                                FieldNumbers.TdTotalPnL,
                            });
                        }
            
                        // This check sits inside the same lock but is separate from the one above.
                        // The required list is set only while StaticRequireFieldTagNums still has
                        // no entries.
                        if (StaticRequireFieldTagNums.Count == 0)
                        {
                            // The list is replaced, not appended to, leaving StkName as its single
                            // entry; ExchID, StkID and the numeric fields are absent from it.
                            StaticRequireFieldTagNums = new List<ushort>()
                            {
                                FieldNumbers.StkName,
                            };
                        }
                    }
                }
            
            	[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
                public QUABETRO.CharField ExchID
                {
                    get { return (QUABETRO.CharField)StaticFields[0] ; }
                    set { SetStaticFieldValue( 0, value ); }
                }

            	[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
                public QUABETRO.StringField StkID
                {
                    get { return (QUABETRO.StringField)StaticFields[1] ; }
                    set { SetStaticFieldValue( 1, value ); }
                }

            	[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
                public QUABETRO.DoubleField StkValue
                {
                    get { return (QUABETRO.DoubleField)StaticFields[2] ; }
                    set { SetStaticFieldValue( 2, value ); }
                }

            	[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 3)]
                public QUABETRO.StringField StkName
                {
                    // StkName, at slot 3 of each row, is the tag placed in the required list.
                    get { return (QUABETRO.StringField)StaticFields[3] ; }
                    set { SetStaticFieldValue( 3, value ); }
                }

            	/// <summary>
            	/// Prices and values are DoubleField, while the two quantities at slots 6 and 7 are
            	/// Int64Field. Nothing in this class computes one from another, so FloatPnL and
            	/// TdTotalPnL are stored as given.
            	/// </summary>
            	[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 4)]
                public QUABETRO.DoubleField NewPrice
                {
                    get { return (QUABETRO.DoubleField)StaticFields[4] ; }
                    set { SetStaticFieldValue( 4, value ); }
                }

            	[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
                public QUABETRO.DoubleField CostPrice
                {
                    get { return (QUABETRO.DoubleField)StaticFields[5] ; }
                    set { SetStaticFieldValue( 5, value ); }
                }

            	[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
                public QUABETRO.Int64Field CurrentQty
                {
                    get { return (QUABETRO.Int64Field)StaticFields[6] ; }
                    // CurrentQty and UsableQty are separate slots, 6 and 7; this class enforces no
                    // relation between them.
                    set { SetStaticFieldValue( 6, value ); }
                }

            	[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
                public QUABETRO.Int64Field UsableQty
                {
                    get { return (QUABETRO.Int64Field)StaticFields[7] ; }
                    set { SetStaticFieldValue( 7, value ); }
                }

            	[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
                public QUABETRO.DoubleField FloatPnL
                {
                    get { return (QUABETRO.DoubleField)StaticFields[8] ; }
                    set { SetStaticFieldValue( 8, value ); }
                }

            	[System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 9)]
                public QUABETRO.DoubleField TdTotalPnL
                {
                    // TdTotalPnL at slot 9 is the last row field, matching the last tag in the
                    // row's list.
                    get { return (QUABETRO.DoubleField)StaticFields[9] ; }
                    set { SetStaticFieldValue( 9, value ); }
                }

                /// <summary>
                /// Passes the group's TAGNUM, so a row constructed on its own still carries the
                /// group's field number.
                /// </summary>
                public PhoneStockPositionDetailsItem() : base( TAGNUM ) {}

                protected override object NewObject()
                {
                    return new PhoneStockPositionDetailsItem();
                }
            }
        }
    }
}
