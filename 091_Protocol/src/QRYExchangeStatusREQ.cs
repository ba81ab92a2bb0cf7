/*
 * Defines the request for the status of given exchanges; the answer type in this set uses 80112.
 * It adds one tag after the base tags, the exchange list, which its property keeps in slot 5 with
 * Order 5.
 */
using System.Collections.Generic;
using QUABETRO;
using Protocol;
using System.Runtime.Serialization;

namespace Protocol
{
    /// <summary>
    /// 交易市场状态查询，查询指定市场的交易状态信息
    /// </summary>
    [DataContract(Namespace = Namespace.PROT_NAMESPACE)]
    public sealed class QRYExchangeStatusREQ : BusinessMessage<QRYExchangeStatusREQ>
    {
        public QRYExchangeStatusREQ()
            :
            base(MSGCODE)
        {
            //Do nothing
        }

        static QRYExchangeStatusREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // Base tags go first, so the exchange list tag lands after them in step with
                    // slot 5.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort> { FieldNumbers.ExchList
			 });
                }
            }
        }

        protected override object NewObject()
        {
            return new QRYExchangeStatusREQ();
        }

        public const uint MSGCODE = 80111U;
                     
        // 交易市场，参考市场代码字典
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField ExchList
        {
            get
            {
                return (StringField)StaticFields[5];
            }
            set
            {
                SetStaticFieldValue(5, value);
            }
        }

    }
}
