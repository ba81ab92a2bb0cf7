/*
 * Defines the request for message code 88010001 and the repeating group it carries. The static
 * constructor fills the message's tag list once: base tags first, then its own six tags. Each
 * property reads or writes a StaticFields slot whose index rises in that same order, from 5 for
 * ThirdSystemId to 10 for the group. The group, GWPhoneOpenUniteRegistration, is tagged with
 * FieldNumbers.GWPhoneOpenUniteRegistration. Its items reuse that tag but keep their own two-field
 * list, with ExchID at slot 0 and RegID at slot 1.
 */
using System.Collections.Generic;

namespace Protocol
{
    ///<summary>
    ///<para>[88010001]开通统一账户请求</para>
    ///</summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWPhoneOpenUniteAcctREQ : BusinessMessage<GWPhoneOpenUniteAcctREQ>
    {
        ///<summary>
        ///<para>消息码 88010001 </para>
        ///</summary>
        public const uint MSGCODE = 88010001;

        static GWPhoneOpenUniteAcctREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>()
                    {
                        FieldNumbers.ThirdSystemId,
                        FieldNumbers.AcctID,
                        FieldNumbers.CurrencyID,
                        FieldNumbers.AcctName,
                        FieldNumbers.TradePwd,
                        FieldNumbers.GWPhoneOpenUniteRegistration,
                    });
                }
            }
        }

        public GWPhoneOpenUniteAcctREQ() : base( MSGCODE ) {}

        protected override object NewObject()
        {
            return new GWPhoneOpenUniteAcctREQ();
        }

        /// <summary>
        /// The slot index and the DataMember Order are both 5, matching the first tag added after
        /// the base tags. The later properties count up by one in the same order as that tag list.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.StringField ThirdSystemId
        {
            get { return (QUABETRO.StringField)StaticFields[5] ; }
            set { SetStaticFieldValue( 5, value ); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
        public QUABETRO.StringField AcctID
        {
            get { return (QUABETRO.StringField)StaticFields[6] ; }
            set { SetStaticFieldValue( 6, value ); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
        public QUABETRO.StringField CurrencyID
        {
            get { return (QUABETRO.StringField)StaticFields[7] ; }
            set { SetStaticFieldValue( 7, value ); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
        public QUABETRO.StringField AcctName
        {
            get { return (QUABETRO.StringField)StaticFields[8] ; }
            set { SetStaticFieldValue( 8, value ); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 9)]
        public QUABETRO.StringField TradePwd
        {
            get { return (QUABETRO.StringField)StaticFields[9] ; }
            set { SetStaticFieldValue( 9, value ); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 10)]
        public GWPhoneOpenUniteRegistration GWPhoneOpenUniteRegistrationGroup
        {
            get { return (GWPhoneOpenUniteRegistration)StaticFields[10] ; }
            // Unlike the string fields, this setter stores the group object straight into slot 10
            // instead of calling SetStaticFieldValue.
            set { StaticFields[10] = value ; }
        }

        ///<summary>
        ///<para>[88010001]开通统一账户请求</para>
        ///</summary>
        [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class GWPhoneOpenUniteRegistration : QUABETRO.Group<GWPhoneOpenUniteRegistration.GWPhoneOpenUniteRegistrationItem>
        {
            public GWPhoneOpenUniteRegistration() : base( TAGNUM ) {}

            protected override object NewObject()
            {
                return new GWPhoneOpenUniteRegistration();
            }

            /// <summary>
            /// The group and, through the nested item constructor, every item use this tag, so both
            /// are identified by the same field number.
            /// </summary>
            public static readonly QUABETRO.Tag TAGNUM = FieldNumbers.GWPhoneOpenUniteRegistration;
            /// <summary>
            /// The group constructor reads TAGNUM, so this static field is initialised before any
            /// group exists. Building this item runs the item's static constructor, which fills the
            /// item tag list.
            /// </summary>
            private static GWPhoneOpenUniteRegistrationItem item = new GWPhoneOpenUniteRegistrationItem();

            ///<summary>
            ///<para>[88010001]开通统一账户请求</para>
            ///</summary>
            [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class GWPhoneOpenUniteRegistrationItem : QUABETRO.GroupItem<GWPhoneOpenUniteRegistrationItem>
            {
                static GWPhoneOpenUniteRegistrationItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // Items do not take the base message tags; their list holds just these
                            // two tags, in slot order.
                            FieldTagNums.AddRange(
                            new List<ushort>()
                            {
                                FieldNumbers.ExchID,
                                FieldNumbers.RegID,
                            });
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
                public QUABETRO.StringField RegID
                {
                    get { return (QUABETRO.StringField)StaticFields[1] ; }
                    set { SetStaticFieldValue( 1, value ); }
                }

                public GWPhoneOpenUniteRegistrationItem() : base( TAGNUM ) {}

                protected override object NewObject()
                {
                    return new GWPhoneOpenUniteRegistrationItem();
                }
            }
        }
    }
}
