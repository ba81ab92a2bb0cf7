/*
 * Defines the request for message code 90001001. Beyond the base fields it carries a third-system
 * id, previous and current trade dates, two configuration strings and an integer flag. Its static
 * constructor appends these six tags once, after the base tags, and the properties map them in
 * order to StaticFields slots 5 to 10.
 */
using System.Collections.Generic;

namespace Protocol
{
    ///<summary>
    ///<para>[90001001]系统初始化请求</para>
    ///</summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class NotifyThirdSystemInfoInitREQ : BusinessMessage<NotifyThirdSystemInfoInitREQ>
    {
        ///<summary>
        ///<para>消息码 90001001 </para>
        ///</summary>
        public const uint MSGCODE = 90001001;

        static NotifyThirdSystemInfoInitREQ()
        {
            // Only the first pass through this lock finds the list empty and fills it.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // PrevTradeDate comes before TradeDate here, so they take slots 6 and 7, the
                    // reverse of NotifyInternalNextDayREQ.
                    FieldTagNums.AddRange(new List<ushort>()
                    {
                        FieldNumbers.ThirdSystemId,
                        FieldNumbers.PrevTradeDate,
                        FieldNumbers.TradeDate,
                        FieldNumbers.CloseTimeConfig,
                        FieldNumbers.OpenTimeConfig,
                        FieldNumbers.Flag,
                    });
                }
            }
        }

        public NotifyThirdSystemInfoInitREQ() : base( MSGCODE ) {}

        protected override object NewObject()
        {
            // Returns a fresh instance through the public constructor, so the new object carries
            // code 90001001.
            return new NotifyThirdSystemInfoInitREQ();
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.StringField ThirdSystemId
        {
            get { return (QUABETRO.StringField)StaticFields[5] ; }
            set { SetStaticFieldValue( 5, value ); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
        public QUABETRO.Int32Field PrevTradeDate
        {
            get { return (QUABETRO.Int32Field)StaticFields[6] ; }
            set { SetStaticFieldValue( 6, value ); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
        public QUABETRO.Int32Field TradeDate
        {
            get { return (QUABETRO.Int32Field)StaticFields[7] ; }
            set { SetStaticFieldValue( 7, value ); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
        public QUABETRO.StringField CloseTimeConfig
        {
            // CloseTimeConfig and OpenTimeConfig are held as plain strings; this class does no
            // parsing or checking of their content.
            get { return (QUABETRO.StringField)StaticFields[8] ; }
            set { SetStaticFieldValue( 8, value ); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 9)]
        public QUABETRO.StringField OpenTimeConfig
        {
            get { return (QUABETRO.StringField)StaticFields[9] ; }
            set { SetStaticFieldValue( 9, value ); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 10)]
        public QUABETRO.Int32Field Flag
        {
            // Flag is the last tag in the list, so it sits at slot 10, matching DataMember Order
            // 10.
            get { return (QUABETRO.Int32Field)StaticFields[10] ; }
            set { SetStaticFieldValue( 10, value ); }
        }
    }
}
