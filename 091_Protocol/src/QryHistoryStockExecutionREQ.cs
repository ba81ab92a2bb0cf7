/*
 * Declares a message with code 72009 carrying five fields of its own: InternalAcctId, ExchID,
 * StkID, BeginDate and EndDate. Its static constructor fills the type's shared tag list once, base
 * tags first and then these five, and the properties keep their values in slots 5 to 9, each slot
 * equal to its DataMember Order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections;

using QUABETRO;
using Protocol;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class QryHistoryStockExecutionREQ : BusinessMessage<QryHistoryStockExecutionREQ>
    {
        /// <summary>
        /// Given to the base constructor by the public constructor, so each instance made that way
        /// carries this code.
        /// </summary>
        public const uint MSGCODE = 72009;

        /// <summary>
        /// With EmitDefaultValue = false an unset field is left out of the serialized data; the
        /// getter's cast throws if the slot holds another type.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 5)]
        public Int64Field InternalAcctId
        {
            get { return (Int64Field)this.StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 6)]
        public CharField ExchID
        {
            get { return (CharField)this.StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 7)]
        public StringField StkID
        {
            get { return (StringField)this.StaticFields[7]; }
            set { SetStaticFieldValue(7, value); }
        }
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 8)]
        public Int64Field BeginDate
        {
            get { return (Int64Field)this.StaticFields[8]; }
            set { SetStaticFieldValue(8, value); }
        }
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 9)]
        public Int64Field EndDate
        {
            get { return (Int64Field)this.StaticFields[9]; }
            set { SetStaticFieldValue(9, value); }
        }

        /// <summary>
        /// The Count check leaves a list that already has entries alone, so tags are never appended
        /// twice; the lock serializes the fill with other code that locks the same SyncRoot.
        /// </summary>
        static QryHistoryStockExecutionREQ()
        {
            lock (((ICollection)Component<QryHistoryStockExecutionREQ>.FieldTagNums).SyncRoot)
            {
                if (Component<QryHistoryStockExecutionREQ>.FieldTagNums.Count == 0)
                {
                    Component<QryHistoryStockExecutionREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // These five follow the base tags in the same order as slots 5 to 9 below.
                    Component<QryHistoryStockExecutionREQ>.FieldTagNums.AddRange(new List<ushort>
                    {
                        FieldNumbers.InternalAcctId
                        ,FieldNumbers.ExchID
                        ,FieldNumbers.StkID
                        ,FieldNumbers.BeginDate
                        ,FieldNumbers.EndDate
                    });
                }
            }
        }

        public QryHistoryStockExecutionREQ()
            : base(MSGCODE)
        {
        }
        /// <summary>
        /// Returns a fresh instance of this exact sealed type for the base class.
        /// </summary>
        protected override object NewObject()
        {
            return new QryHistoryStockExecutionREQ();
        }
    }
}
