/*
 * Declares the message with code 35015, which carries three scalar fields: an account id as
 * Int64Field, PreOrderStatusList as a StringField and BSType as a CharField. Its static
 * constructor registers the base tags and then these three tags, once, in a list shared by every
 * instance. Each property reads its StaticFields slot by a cast and writes it through
 * SetStaticFieldValue.
 */
using QUABETRO;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Protocol
{
    /// <summary>
    /// Message QRYPreTradeOrderREQ
    /// </summary>
    [DataContract(Namespace = @"http://hts.dorsanex.com/Protocol")]
    public sealed class QRYPreTradeOrderREQ : BusinessMessage<QRYPreTradeOrderREQ>
    {
        /// <summary>
        /// Message code of QRYPreTradeOrderREQ
        /// </summary>
        public const uint MSGCODE = 35015U;
        /// <summary>
        /// Fills the shared tag list once, under a lock on its SyncRoot; a list that already holds
        /// tags is left alone.
        /// </summary>
        static QRYPreTradeOrderREQ()
        {
            lock (((System.Collections.ICollection)Component<QRYPreTradeOrderREQ>.FieldTagNums).SyncRoot)
            {
                if (Component<QRYPreTradeOrderREQ>.FieldTagNums.Count == 0)
                {
                    Component<QRYPreTradeOrderREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // The own tags follow the base tags, in the same order as the properties'
                    // slots 5, 6 and 7 and their DataMember Order values.
                    Component<QRYPreTradeOrderREQ>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.InternalAcctId, FieldNumbers.PreOrderStatusList, FieldNumbers.BSType});
                }
            }
        }
        /// <summary>
        /// Construtor of QRYPreTradeOrderREQ
        /// </summary>
        public QRYPreTradeOrderREQ()
            : base(QRYPreTradeOrderREQ.MSGCODE)
        {
        }
        /// <summary>
        /// Create new object
        /// </summary>
        /// <returns>New object</returns>
        protected override object NewObject()
        {
            // Returns a new, empty instance of this sealed type.
            return new QRYPreTradeOrderREQ();
        }
        /// <summary>
        /// Field InternalAcctId;
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.Int64Field InternalAcctId
        {
            get
            {
                return (QUABETRO.Int64Field)this.StaticFields[5];
            }
            set
            {
                // Writes through SetStaticFieldValue<long>, the value type that goes with
                // Int64Field.
                this.SetStaticFieldValue<long>(5, value);
            }
        }
        /// <summary>
        /// Field PreOrderStatusList;
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public QUABETRO.StringField PreOrderStatusList
        {
            get
            {
                return (QUABETRO.StringField)this.StaticFields[6];
            }
            set
            {
                // PreOrderStatusList is a single StringField, so any list is carried as one string
                // value.
                this.SetStaticFieldValue<string>(6, value);
            }
        }
        /// <summary>
        /// Field BSType;
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public QUABETRO.CharField BSType
        {
            get
            {
                return (QUABETRO.CharField)this.StaticFields[7];
            }
            set
            {
                // BSType is written with the char type argument, matching CharField.
                this.SetStaticFieldValue<char>(7, value);
            }
        }
    }
}
