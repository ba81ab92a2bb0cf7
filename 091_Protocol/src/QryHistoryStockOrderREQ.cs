/*
 * Declares a message with code 72011 whose fields, slots, DataMember Order values and tag list
 * match QryHistoryStockExecutionREQ exactly; only the message code differs. Its static constructor
 * fills the shared tag list once, base tags first, then InternalAcctId, ExchID, StkID, BeginDate
 * and EndDate in slots 5 to 9.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections;

using QUABETRO;
using Protocol;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class QryHistoryStockOrderREQ : BusinessMessage<QryHistoryStockOrderREQ>
    {
        /// <summary>
        /// Passed to the base constructor, so this code alone tells an instance apart from a
        /// QryHistoryStockExecutionREQ with the same field values.
        /// </summary>
        public const uint MSGCODE = 72011;

        /// <summary>
        /// An unset field is left out of the serialized data because EmitDefaultValue is false; a
        /// slot holding another type makes the getter's cast throw.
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
        /// Runs once per type; the lock serializes the fill with other code locking the same
        /// SyncRoot.
        /// </summary>
        static QryHistoryStockOrderREQ()
        {
            lock (((ICollection)Component<QryHistoryStockOrderREQ>.FieldTagNums).SyncRoot)
            {
                // The fill is skipped when the list already has entries, so no tag is added twice.
                if (Component<QryHistoryStockOrderREQ>.FieldTagNums.Count == 0)
                {
                    Component<QryHistoryStockOrderREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<QryHistoryStockOrderREQ>.FieldTagNums.AddRange(new List<ushort>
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

        public QryHistoryStockOrderREQ()
            : base(MSGCODE)
        {
        }
        /// <summary>
        /// Gives the base class a new instance of this exact sealed type.
        /// </summary>
        protected override object NewObject()
        {
            return new QryHistoryStockOrderREQ();
        }
    }
}
