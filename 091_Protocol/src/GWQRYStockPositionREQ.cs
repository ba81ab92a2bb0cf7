/*
 * Defines a request message with code 1060001 that holds five string fields: AcctID, RegID,
 * TradePwd, StkID and ThirdSystemId. Its static constructor appends the base tags and these five
 * tags once to the per-type FieldTagNums list. Each property reads or writes a StaticFields slot
 * whose index and DataMember Order, 5 to 9, follow that list's order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol {
    [DataContract(Namespace = "http://protocol.example/Protocol")]
    public sealed class GWQRYStockPositionREQ : BusinessMessage<GWQRYStockPositionREQ> {

        public const uint MSGCODE = 1060001;

        /// <summary>
        /// The lock on SyncRoot and the Count check leave an already filled list alone, so the tags
        /// are never appended twice.
        /// </summary>
        static GWQRYStockPositionREQ() {
            lock (((ICollection)Component<GWQRYStockPositionREQ>.FieldTagNums).SyncRoot) {
                if (Component<GWQRYStockPositionREQ>.FieldTagNums.Count == 0) {
                    Component<GWQRYStockPositionREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<GWQRYStockPositionREQ>.FieldTagNums.AddRange(new List<UInt16>() {
                        FieldNumbers.AcctID,
                        FieldNumbers.RegID,
                        FieldNumbers.TradePwd,
                        FieldNumbers.StkID,
                        FieldNumbers.ThirdSystemId,
                    });
                }
            }
        }

        /// <summary>
        /// Every instance is stamped with MSGCODE through the base constructor.
        /// </summary>
        public GWQRYStockPositionREQ() : base(MSGCODE) { }

        /// <summary>
        /// Gives the generic base a way to create this concrete type.
        /// </summary>
        protected override object NewObject() {
            return new GWQRYStockPositionREQ();
        }

        /// <summary>
        /// Slot 5 is the first slot after the base tags; AcctID takes it because it is first in the
        /// tag list.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField AcctID
        {
            get { return (StringField)StaticFields[5]; }
            set { SetStaticFieldValue(5, (Field<String>)value); }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public StringField RegID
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
        /// StkID holds slot 8 because it is fourth in the tag list. Moving it in the list means
        /// moving its index and Order as well.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public StringField StkID
        {
            get { return (StringField)StaticFields[8]; }
            set { SetStaticFieldValue(8, (Field<String>)value); }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 9)]
        public StringField ThirdSystemId
        {
            get { return (StringField)StaticFields[9]; }
            set { SetStaticFieldValue(9, (Field<String>)value); }
        }
    }

}
