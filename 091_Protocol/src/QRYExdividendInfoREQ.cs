/*
 * Defines the request for a security's upcoming ex-rights and ex-dividend events, naming the
 * exchange and the security code; the answer type in this set uses code 80110. It adds ExchID and
 * StkID after the base tags, and its two properties hold them in slots 5 and 6.
 */
using System.Collections.Generic;
using QUABETRO;
using Protocol;
using System.Runtime.Serialization;

namespace Protocol
{
    /// <summary>
    /// 查询未来除权除息信息，实现查询沪深A股未来的除权除息信息（除权除息信息从交易系统获得）
    /// </summary>
    [DataContract(Namespace = Namespace.PROT_NAMESPACE)]
    public sealed class QRYExdividendInfoREQ : BusinessMessage<QRYExdividendInfoREQ>
    {
        public QRYExdividendInfoREQ()
            :
            base(MSGCODE)
        {
            //Do nothing
        }

        static QRYExdividendInfoREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // Base tags first, then ExchID and StkID, in the order of slots 5 and 6.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort> { FieldNumbers.ExchID
						,FieldNumbers.StkID
			 });
                }
            }
        }

        protected override object NewObject()
        {
            return new QRYExdividendInfoREQ();
        }

        /// <summary>
        /// Request and answer codes here are consecutive, 80109 then 80110.
        /// </summary>
        public const uint MSGCODE = 80109U;
                     
        // 交易市场
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public CharField ExchID
        {
            get
            {
                return (CharField)StaticFields[5];
            }
            set
            {
                SetStaticFieldValue(5, value);
            }
        }

        // 证券代码
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public StringField StkID
        {
            get
            {
                return (StringField)StaticFields[6];
            }
            set
            {
                SetStaticFieldValue(6, value);
            }
        }

    }
}
