/*
 * Defines a request message with code 1060011 that carries seven fields: an account, a currency,
 * TradePwd, a BeginDate to EndDate range held as Int64 values, QueryPostStr and ThirdSystemId. The
 * static constructor appends the base tags and then these seven tags to the per-type FieldTagNums
 * list. Each property maps to a StaticFields slot whose index and DataMember Order, 5 through 11,
 * follow that list's order. Only the static constructor writes the tag list; the properties only
 * read and write values in their slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol {
    [DataContract(Namespace = "http://protocol.example/Protocol")]
    public sealed class GWQRYStockDeliveryOrderREQ : BusinessMessage<GWQRYStockDeliveryOrderREQ> {

        public const uint MSGCODE = 1060011;

        /// <summary>
        /// The lock on SyncRoot, together with the Count check, keeps the list from getting the
        /// tags twice if it is already populated.
        /// </summary>
        static GWQRYStockDeliveryOrderREQ() {
            lock (((ICollection)Component<GWQRYStockDeliveryOrderREQ>.FieldTagNums).SyncRoot) {
                if (Component<GWQRYStockDeliveryOrderREQ>.FieldTagNums.Count == 0) {
                    Component<GWQRYStockDeliveryOrderREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<GWQRYStockDeliveryOrderREQ>.FieldTagNums.AddRange(new List<UInt16>() {
                        FieldNumbers.AcctID,
                        FieldNumbers.CurrencyID,
                        FieldNumbers.TradePwd,
                        FieldNumbers.BeginDate,
                        FieldNumbers.EndDate,
                        FieldNumbers.QueryPostStr,
                        FieldNumbers.ThirdSystemId,
                    });
                }
            }
        }

        /// <summary>
        /// Hands MSGCODE to the base so every instance is stamped with this message's code.
        /// </summary>
        public GWQRYStockDeliveryOrderREQ() : base(MSGCODE) { }

        /// <summary>
        /// Lets the generic base produce new instances of this concrete type.
        /// </summary>
        protected override object NewObject() {
            return new GWQRYStockDeliveryOrderREQ();
        }

        /// <summary>
        /// Slot 5 pairs with AcctID, the first tag after the base ones; each later property adds
        /// one to both the index and the Order.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField AcctID
        {
            get { return (StringField)StaticFields[5]; }
            set { SetStaticFieldValue(5, (Field<String>)value); }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public StringField CurrencyID
        {
            get { return (StringField)StaticFields[6]; }
            set { SetStaticFieldValue(6, (Field<String>)value); }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public StringField TradePwd
        {
            get { return (StringField)StaticFields[7]; }
            set { SetStaticFieldValue(7, (Field<String>)value); }
        }
        
        /// <summary>
        /// BeginDate and EndDate are Int64Field, not strings, so they are set through
        /// Field&lt;Int64&gt;.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public Int64Field BeginDate
        {
            get { return (Int64Field)StaticFields[8]; }
            set { SetStaticFieldValue(8, (Field<Int64>)value); }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 9)]
        public Int64Field EndDate
        {
            get { return (Int64Field)StaticFields[9]; }
            set { SetStaticFieldValue(9, (Field<Int64>)value); }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 10)]
        public StringField QueryPostStr
        {
            get { return (StringField)StaticFields[10]; }
            set { SetStaticFieldValue(10, (Field<String>)value); }
        }

        /// <summary>
        /// ThirdSystemId is last in the tag list and so takes the highest slot, 11. A field
        /// appended after it would take 12 for both its index and its Order.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 11)]
        public StringField ThirdSystemId
        {
            get { return (StringField)StaticFields[11]; }
            set { SetStaticFieldValue(11, (Field<String>)value); }
        }
    }

}
