/*
 * Defines the response for message code 88010004. It carries the base message fields plus one
 * string, ContractNo, kept at StaticFields slot 5.
 */
using System.Collections.Generic;

namespace Protocol
{
    ///<summary>
    ///<para>[88010004]三方系统缩短账户资金划入划出响应</para>
    ///</summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWPhoneSaveFetchCashANS : BusinessMessage<GWPhoneSaveFetchCashANS>
    {
        ///<summary>
        ///<para>消息码 88010004 </para>
        ///</summary>
        public const uint MSGCODE = 88010004;

        static GWPhoneSaveFetchCashANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // ContractNo is the only tag added after the base tags. That is why its
                    // property below uses slot 5, the same number as its DataMember Order.
                    FieldTagNums.AddRange(new List<ushort>()
                    {
                        FieldNumbers.ContractNo,
                    });
                }
            }
        }

        public GWPhoneSaveFetchCashANS() : base( MSGCODE ) {}

        protected override object NewObject()
        {
            // Returns a new instance through the public constructor, so it carries code 88010004.
            return new GWPhoneSaveFetchCashANS();
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.StringField ContractNo
        {
            get { return (QUABETRO.StringField)StaticFields[5] ; }
            set { SetStaticFieldValue( 5, value ); }
        }
    }
}
