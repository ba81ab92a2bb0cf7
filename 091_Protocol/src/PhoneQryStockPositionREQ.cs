/*
 * Defines the request message with code 88000010: an Int64 account field plus a repeating group
 * whose entries each name a security by ExchID and StkID. Static constructors fill each type's tag
 * list once, while it is still empty, with base tags first for the message. Properties map to
 * StaticFields slots in that same order. No required-tag list is set for these entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// The concrete type passed to BusinessMessage&lt;T&gt; gives this request its own
    /// Component&lt;T&gt; tag lists.
    /// </summary>
    [DataContract(Namespace = Component.NAMESPACE)]
    public sealed class PhoneQryStockPositionREQ : BusinessMessage<PhoneQryStockPositionREQ>
    {
        /////////////////////////////////////////////
        //MSGCODE 088000010   是否需要响应服务器	是
        //简要说明	手机查询股票明细请求
        public new const uint MSGCODE = 88000010;

        #region fields of message
        /// <summary>
        /// Slot 5 is the first own field and the group follows at slot 6. This matches the order in
        /// which the static constructor appends FieldNumbers.InternalAcctId and then
        /// FieldNumbers.PhoneQryStockPositionDetails.
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public Int64Field InternalAcctId { get { return (Int64Field)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
        /// <summary>
        /// The group setter stores straight into slot 6, while InternalAcctId goes through
        /// SetStaticFieldValue.
        /// </summary>
        [DataMember(Order = 6, EmitDefaultValue = false)]
        public PhoneQryStockPositionDetails PhoneQryStockPositionDetailsGroup { get { return (PhoneQryStockPositionDetails)StaticFields[6]; } set { StaticFields[6] = value; } }
        #endregion

        /// <summary>
        /// Same once-only locked fill as the quote reply: nothing is appended if the list already
        /// has entries.
        /// </summary>
        static PhoneQryStockPositionREQ()
        {
            lock (Component<PhoneQryStockPositionREQ>.FieldTagNums.SyncRoot)
            {
                if (Component<PhoneQryStockPositionREQ>.FieldTagNums.Count == 0)
                {
                    Component<PhoneQryStockPositionREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<PhoneQryStockPositionREQ>.FieldTagNums.AddRange(new List<ushort>() {
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.PhoneQryStockPositionDetails
                    });
                }
            }
        }

        public PhoneQryStockPositionREQ() : base(MSGCODE)
        { }

        protected override object NewObject()
        {
            return new PhoneQryStockPositionREQ();
        }

        #region support class PhoneQryStockPositionDetails
        [DataContract(Namespace = Component.NAMESPACE)]
        public sealed class PhoneQryStockPositionDetails : Group<PhoneQryStockPositionDetails.PhoneQryStockPositionDetailsItem>
        {
            public static readonly Tag TAGNUM = FieldNumbers.PhoneQryStockPositionDetails;
            /// <summary>
            /// Creating an item during group type initialization runs the item's static
            /// constructor, so its two tags are registered as soon as the group type is
            /// initialized.
            /// </summary>
            private static readonly PhoneQryStockPositionDetailsItem item = new PhoneQryStockPositionDetailsItem();
            public PhoneQryStockPositionDetails() : base(TAGNUM) { }

            protected override object NewObject()
            {
                return new PhoneQryStockPositionDetails();
            }

            #region support class PhoneQryStockPositionDetailsItem 组
            /// <summary>
            /// Query entry with only two slots, ExchID at 0 and StkID at 1, in the same order as
            /// the tags in its static constructor.
            /// </summary>
            [DataContract(Namespace = Component.NAMESPACE)]
            public sealed class PhoneQryStockPositionDetailsItem : GroupItem<PhoneQryStockPositionDetailsItem>
            {
                #region fields of group item
                [DataMember(Order = 0, EmitDefaultValue = false)]
                public CharField ExchID { get { return (CharField)StaticFields[0]; } set { SetStaticFieldValue(0, value); } }
                [DataMember(Order = 1, EmitDefaultValue = false)]
                public StringField StkID { get { return (StringField)StaticFields[1]; } set { SetStaticFieldValue(1, value); } }
                #endregion

                #region constructor
                /// <summary>
                /// Items take the enclosing group's TAGNUM as their tag.
                /// </summary>
                public PhoneQryStockPositionDetailsItem() : base(TAGNUM) { }
                #endregion

                protected override object NewObject()
                {
                    return new PhoneQryStockPositionDetailsItem();
                }

                #region static
                static PhoneQryStockPositionDetailsItem()
                {
                    lock (Component<PhoneQryStockPositionDetailsItem>.FieldTagNums.SyncRoot)
                    {
                        if (Component<PhoneQryStockPositionDetailsItem>.FieldTagNums.Count == 0)
                        {
                            // Only FieldTagNums is filled here; this constructor never sets
                            // StaticRequireFieldTagNums.
                            Component<PhoneQryStockPositionDetailsItem>.FieldTagNums.AddRange(new List<ushort>() {
                                FieldNumbers.ExchID,
                                FieldNumbers.StkID
                            });
                        }
                    }
                }
                #endregion
            }
            #endregion
        }
        #endregion
    }
}
