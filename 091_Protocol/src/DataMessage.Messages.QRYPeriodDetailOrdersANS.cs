/*
 * Defines an answer message whose only own field is a repeating group of order rows. The message
 * holds the group object in slot 5, and the group type PeriodDetailOrdersInfo is keyed by its
 * TAGNUM. Each row is a PeriodDetailOrdersInfoItem with eleven typed fields in slots 0 to 10. Both
 * the message and the row build their tag lists in static constructors: the message puts base tags
 * first, while the row lists only its own tags. Property order, slot index and DataMember Order
 * are kept equal throughout, so adding a row field means extending all three.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://vendor.example/Protocol")]
    public sealed class QRYPeriodDetailOrdersANS :
        BusinessMessage<QRYPeriodDetailOrdersANS>
    {
        #region Message Custom Code
        public const uint MSGCODE = 72016;
        #endregion Message Custom Code

        /// <summary>
        /// Appends the base tags, then the single group tag. The lock and the empty check keep a
        /// list filled by another path from gaining duplicate entries.
        /// </summary>
        static QRYPeriodDetailOrdersANS()
        {
            lock (((ICollection)Component<QRYPeriodDetailOrdersANS>.FieldTagNums).SyncRoot)
            {
                if (Component<QRYPeriodDetailOrdersANS>.FieldTagNums.Count == 0)
                {
                    // Add base component field tags
                    Component<QRYPeriodDetailOrdersANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // Add current component field tags
                    Component<QRYPeriodDetailOrdersANS>.FieldTagNums.AddRange(new List<ushort>(){
                        FieldNumbers.PeriodDetailOrdersInfo
                    });
                }
            }
        }

        /// <summary>
        /// Passes MSGCODE 72016 to the base, so the instance is created with this message's code.
        /// </summary>
        public QRYPeriodDetailOrdersANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a blank instance of this concrete sealed type for the base class's factory hook.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYPeriodDetailOrdersANS();
        }

        #region Field and Component Property

        #region PeriodDetailOrdersInfo

        /// <summary>
        /// Order 5 matches slot 5. The property name adds Group because C# does not allow a member
        /// with the same name as the nested type PeriodDetailOrdersInfo.
        /// </summary>
        [DataMemberAttribute(Order = 5, EmitDefaultValue = false)]
        public QRYPeriodDetailOrdersANS.PeriodDetailOrdersInfo PeriodDetailOrdersInfoGroup
        {
            get
            {
                return ((QRYPeriodDetailOrdersANS.PeriodDetailOrdersInfo)this.StaticFields[5]);
            }
            set
            {
                // Unlike the scalar setters, this stores the group object straight into the slot
                // instead of going through SetStaticFieldValue. Assigning null leaves the slot
                // null, and the getter's cast then returns null.
                this.StaticFields[5] = value;
            }
        }
        #endregion PeriodDetailOrdersInfo

        #endregion Field and Component Property

        #region Inner Class
        /// <summary>
        /// Repeating-group container whose elements are PeriodDetailOrdersInfoItem rows; it is
        /// identified by TAGNUM, which the constructor passes to the base.
        /// </summary>
        [DataContract(Namespace = "http://vendor.example/Protocol")]
        public sealed class PeriodDetailOrdersInfo :
            Group<PeriodDetailOrdersInfo.PeriodDetailOrdersInfoItem>
        {
            public PeriodDetailOrdersInfo()
                : base(TAGNUM)
            {
            }

            /// <summary>
            /// Yields a fresh empty group of this type.
            /// </summary>
            protected override object NewObject()
            {
                return new PeriodDetailOrdersInfo();
            }

            /// <summary>
            /// Static field initializers run in textual order, so TAGNUM is set before the item
            /// field below is built. The item constructor reads this same TAGNUM, and moving this
            /// line after item would hand that constructor an unset value.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.PeriodDetailOrdersInfo;

            /// <summary>
            /// Building this instance during the group's type initialization runs the item type's
            /// static constructor, so the row tag list is filled before the group type is first
            /// used.
            /// </summary>
            private static PeriodDetailOrdersInfoItem item = new PeriodDetailOrdersInfoItem();

            #region Inner Class
            
            /// <summary>
            /// One row of the group. Its fields start at slot 0 because, unlike the message, its
            /// tag list takes no base tags.
            /// </summary>
            [DataContract(Namespace = "http://vendor.example/Protocol")]
            public sealed class PeriodDetailOrdersInfoItem :
                GroupItem<PeriodDetailOrdersInfoItem>
            {
                /// <summary>
                /// Fills the row tag list with eleven tags in the same order as slots 0 to 10
                /// below; the lock and the empty check stop a second fill.
                /// </summary>
                static PeriodDetailOrdersInfoItem()
                {
                    lock (((ICollection)Component<PeriodDetailOrdersInfoItem>.FieldTagNums).SyncRoot)
                    {
                        if (Component<PeriodDetailOrdersInfoItem>.FieldTagNums.Count == 0)
                        {
                            Component<PeriodDetailOrdersInfoItem>.FieldTagNums.AddRange(new List<ushort>(){
                                FieldNumbers.OrderTime, 
                                FieldNumbers.SerialNo, 
                                FieldNumbers.ExchID, 
                                FieldNumbers.StkID,
                                FieldNumbers.BSType,
                                FieldNumbers.OrderPrice, 
                                FieldNumbers.OrderQty,
                                FieldNumbers.KnockQty,
                                FieldNumbers.KnockAmt,
                                FieldNumbers.StatusCode,
                                FieldNumbers.ContractNo});
                        }
                    }
                }

                #region Field and Component Property 
                #region OrderTime
                /// <summary>
                /// 委托时间
                /// </summary>
                [DataMemberAttribute(Order = 0, EmitDefaultValue = false)]
                public Int64Field OrderTime
                {
                    get
                    {
                        // Slot 0 holds the order time. Each getter casts the slot to its declared
                        // field type, so a slot holding a different field type makes the read
                        // throw InvalidCastException.
                        return ((Int64Field)this.StaticFields[0]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(0, value);
                    }
                }
                #endregion OrderTime

                #region SerialNo
                /// <summary>
                /// 交易所委托号
                /// </summary>
                [DataMemberAttribute(Order = 1, EmitDefaultValue = false)]
                public Int64Field SerialNo
                {
                    get
                    {
                        return ((Int64Field)this.StaticFields[1]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(1, value);
                    }
                }
                #endregion SerialNo
                #region ExchID
                /// <summary>
                /// 市场代码
                /// </summary>
                [DataMemberAttribute(Order = 2, EmitDefaultValue = false)]
                public CharField ExchID
                {
                    get
                    {
                        return ((CharField)this.StaticFields[2]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(2, value);
                    }
                }
                #endregion ExchID
                #region StkID
                /// <summary>
                /// 证券代码
                /// </summary>
                [DataMemberAttribute(Order = 3, EmitDefaultValue = false)]
                public StringField StkID
                {
                    get
                    {
                        return ((StringField)this.StaticFields[3]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(3, value);
                    }
                }
                #endregion StkID
                #region BSType
                /// <summary>
                /// 买卖方向
                /// </summary>
                [DataMemberAttribute(Order = 4, EmitDefaultValue = false)]
                public CharField BSType
                {
                    get
                    {
                        return ((CharField)this.StaticFields[4]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(4, value);
                    }
                }
                #endregion BSType
                #region OrderPrice
                /// <summary>
                /// 委托价格
                /// </summary>
                [DataMemberAttribute(Order = 5, EmitDefaultValue = false)]
                public DoubleField OrderPrice
                {
                    get
                    {
                        // OrderPrice and KnockAmt use DoubleField, while the quantities use
                        // Int64Field; each slot's cast must match the type chosen here.
                        return ((DoubleField)this.StaticFields[5]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(5, value);
                    }
                }
                #endregion OrderPrice
                #region OrderQty
                /// <summary>
                /// 委托数量
                /// </summary>
                [DataMemberAttribute(Order = 6, EmitDefaultValue = false)]
                public Int64Field OrderQty
                {
                    get
                    {
                        return ((Int64Field)this.StaticFields[6]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(6, value);
                    }
                }
                #endregion OrderQty
                #region KnockQty
                /// <summary>
                /// 成交数量
                /// </summary>
                [DataMemberAttribute(Order = 7, EmitDefaultValue = false)]
                public Int64Field KnockQty
                {
                    get
                    {
                        return ((Int64Field)this.StaticFields[7]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(7, value);
                    }
                }
                #endregion KnockQty
                #region KnockAmt
                /// <summary>
                /// 成交金额
                /// </summary>
                [DataMemberAttribute(Order = 8, EmitDefaultValue = false)]
                public DoubleField KnockAmt
                {
                    get
                    {
                        return ((DoubleField)this.StaticFields[8]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(8, value);
                    }
                }
                #endregion KnockAmt
                #region StatusCode
                /// <summary>
                /// 委托状态
                /// </summary>
                [DataMemberAttribute(Order = 9, EmitDefaultValue = false)]
                public StringField StatusCode
                {
                    get
                    {
                        return ((StringField)this.StaticFields[9]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(9, value);
                    }
                }
                #endregion StatusCode
                #region ContractNo
                
                /// <summary>
                /// ContractNo at slot 10 is the last row field and the eleventh tag in the static
                /// constructor's list.
                /// </summary>
                [DataMemberAttribute(Order = 10, EmitDefaultValue = false)]
                public StringField ContractNo
                {
                    get
                    {
                        return ((StringField)this.StaticFields[10]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(10, value);
                    }
                }
                #endregion ContractNo
                #endregion Field and Component Property

                /// <summary>
                /// Passes TAGNUM to the base. This row class declares no TAGNUM of its own; the one
                /// declared in the shown code is the enclosing group's.
                /// </summary>
                public PeriodDetailOrdersInfoItem()
                    : base(TAGNUM)
                {
                }

                /// <summary>
                /// Returns a blank row of this type.
                /// </summary>
                protected override object NewObject()
                {
                    return new PeriodDetailOrdersInfoItem();
                }
            }
            #endregion Inner Class
        }
        #endregion Inner Class
    }
}
