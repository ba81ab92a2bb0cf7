/*
 * Defines the request for message code 88010003. On top of the base fields it carries a
 * third-system id, an account id, a currency id, a save/fetch flag and an amount. The static
 * constructor records these five tags after the base tags, and the properties map them in that
 * order to StaticFields slots 5 to 9.
 */
using System.Collections.Generic;

namespace Protocol
{
    ///<summary>
    ///<para>[88010003]三方系统缩短账户资金划入划出请求</para>
    ///</summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWPhoneSaveFetchCashREQ : BusinessMessage<GWPhoneSaveFetchCashREQ>
    {
        ///<summary>
        ///<para>消息码 88010003 </para>
        ///</summary>
        public const uint MSGCODE = 88010003;

        static GWPhoneSaveFetchCashREQ()
        {
            // The lock and the empty-list check let only the first pass fill the list, so the tags
            // are not appended twice.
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
                        FieldNumbers.SaveFetchFlag,
                        FieldNumbers.orderAmt,
                    });
                }
            }
        }

        /// <summary>
        /// Passes 88010003 to the base as the message code.
        /// </summary>
        public GWPhoneSaveFetchCashREQ() : base( MSGCODE ) {}

        protected override object NewObject()
        {
            return new GWPhoneSaveFetchCashREQ();
        }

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
        public QUABETRO.Int16Field SaveFetchFlag
        {
            // SaveFetchFlag is the only 16-bit field in this message; nothing here limits which
            // values it may hold.
            get { return (QUABETRO.Int16Field)StaticFields[8] ; }
            set { SetStaticFieldValue( 8, value ); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 9)]
        public QUABETRO.DoubleField orderAmt
        {
            // The amount is a DoubleField at slot 9, the last tag added in the static constructor.
            get { return (QUABETRO.DoubleField)StaticFields[9] ; }
            set { SetStaticFieldValue( 9, value ); }
        }
    }
}
