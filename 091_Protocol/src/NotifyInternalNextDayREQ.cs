/*
 * Defines the request for message code 90001002. It adds an internal account id, an account
 * attribute, a trade date and a previous trade date to the base fields. The tags are appended once
 * in the static constructor, and the properties use slots 5 to 8 in the same order.
 */
using System.Collections.Generic;

namespace Protocol
{
    ///<summary>
    ///<para>[90001002]切日请求</para>
    ///</summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class NotifyInternalNextDayREQ : BusinessMessage<NotifyInternalNextDayREQ>
    {
        ///<summary>
        ///<para>消息码 90001002 </para>
        ///</summary>
        public const uint MSGCODE = 90001002;

        static NotifyInternalNextDayREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // The order of this list fixes the slots below: InternalAcctId at 5,
                    // AcctAttribute at 6, TradeDate at 7 and PrevTradeDate at 8.
                    FieldTagNums.AddRange(new List<ushort>()
                    {
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.AcctAttribute,
                        FieldNumbers.TradeDate,
                        FieldNumbers.PrevTradeDate,
                    });
                }
            }
        }

        public NotifyInternalNextDayREQ() : base( MSGCODE ) {}

        protected override object NewObject()
        {
            return new NotifyInternalNextDayREQ();
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.Int64Field InternalAcctId
        {
            get { return (QUABETRO.Int64Field)StaticFields[5] ; }
            set { SetStaticFieldValue( 5, value ); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
        public QUABETRO.CharField AcctAttribute
        {
            get { return (QUABETRO.CharField)StaticFields[6] ; }
            set { SetStaticFieldValue( 6, value ); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
        public QUABETRO.Int32Field TradeDate
        {
            // Both dates are plain Int32Field values; nothing here checks their format or that
            // PrevTradeDate comes before TradeDate.
            get { return (QUABETRO.Int32Field)StaticFields[7] ; }
            set { SetStaticFieldValue( 7, value ); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
        public QUABETRO.Int32Field PrevTradeDate
        {
            // In NotifyThirdSystemInfoInitREQ the same two tags appear in reverse order. The slot
            // index for a given field name therefore differs between messages and must be read
            // from each class.
            get { return (QUABETRO.Int32Field)StaticFields[8] ; }
            set { SetStaticFieldValue( 8, value ); }
        }
    }
}
