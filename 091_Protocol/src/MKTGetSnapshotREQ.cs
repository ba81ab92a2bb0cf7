/*
 * Defines a business message with code 80077 that carries three string fields and a repeating
 * group of per-security entries, each entry holding three string fields of its own. Static
 * constructors register each type's field tag numbers once, properties read and write StaticFields
 * slots by fixed index, and NewObject overrides let the generic base classes create fresh
 * instances of each concrete type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /***************报价请求*******************/
    [DataContract(Namespace = "http://protocol.example/Protocol")]
    public sealed class MKTGetSnapshotREQ : BusinessMessage<MKTGetSnapshotREQ>
    {
        /// <summary>
        /// The lock on SyncRoot and the Count check together keep the shared tag list from being
        /// filled twice, since the list lives on Component&lt;MKTGetSnapshotREQ&gt; and may already
        /// hold tags.
        /// </summary>
        static MKTGetSnapshotREQ()
        {
            lock (Component<MKTGetSnapshotREQ>.FieldTagNums.SyncRoot)
            {
                if (Component<MKTGetSnapshotREQ>.FieldTagNums.Count == 0)
                {
                    Component<MKTGetSnapshotREQ>.FieldTagNums.AddRange(BusinessMessage<MKTGetSnapshotREQ>.GetBaseFieldTags());
                    // These four tags follow the base tags in the same order as the properties at
                    // StaticFields indices 5 to 8.
                    Component<MKTGetSnapshotREQ>.FieldTagNums.AddRange(new List<UInt16> {
                        FieldNumbers.QuotationSource, //报价来源
                        FieldNumbers.AuthCode, //授权验证码
				        FieldNumbers.SnapshotFlag, //快照标志
                        FieldNumbers.SnapshotSymbol, //证券快照列表
			        });
                }
            }
        }

        /// <summary>
        /// Passed to the base constructor to identify this message type.
        /// </summary>
        public const UInt32 MSGCODE = 80077;
        public MKTGetSnapshotREQ()
            : base(MSGCODE) { }

        #region 说明：方法重载
        /// <summary>
        /// Lets the generic base produce a new, empty message of this concrete type.
        /// </summary>
        protected override Object NewObject()
        { return new MKTGetSnapshotREQ(); }
        #endregion

        #region 说明：字段属性
        /// <summary>
        /// The DataMember Order matches the StaticFields index, and with EmitDefaultValue false a
        /// null field is left out when serialized.
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public StringField QuotationSource //报价来源
        {
            // The cast throws InvalidCastException if slot 5 holds anything other than a
            // StringField.
            get { return (StringField)StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }

        [DataMember(Order = 6, EmitDefaultValue = false)]
        public StringField AuthCode //授权验证码
        {
            get { return (StringField)StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }

        [DataMember(Order = 7, EmitDefaultValue = false)]
        public StringField SnapshotFlag //快照标志
        {
            get { return (StringField)StaticFields[7]; }
            set { SetStaticFieldValue(7, value); }
        }

        [DataMember(Order = 8, EmitDefaultValue = false)]
        public SnapshotSymbol SnapshotSymbolGroup //证券快照列表
        {
            get { return (SnapshotSymbol)StaticFields[8]; }
            // Unlike the string fields, the group is stored straight into slot 8 without going
            // through SetStaticFieldValue.
            set { StaticFields[8] = value; }
        }
        #endregion

        #region 说明：组成员
        #region 证券快照列表
        [DataContract(Namespace = "http://protocol.example/Protocol")]
        public sealed class SnapshotSymbol : Group<SnapshotSymbol.SnapshotSymbolItem>
        {
            /// <summary>
            /// Both the group and every item are built with this tag, so items carry the group's
            /// tag rather than one of their own.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.SnapshotSymbol; //证券快照列表

            public SnapshotSymbol()
                : base(TAGNUM) { }

            static readonly SnapshotSymbolItem item = new SnapshotSymbolItem();
            #region 说明：方法重载
            /// <summary>
            /// Returns a new, empty group of this type for the generic base.
            /// </summary>
            protected override Object NewObject()
            { return new SnapshotSymbol(); }
            #endregion

            #region 说明：组成员
            //证券快照列表
            [DataContract(Namespace = "http://protocol.example/Protocol")]
            public sealed class SnapshotSymbolItem : GroupItem<SnapshotSymbolItem>
            {
                /// <summary>
                /// Registers only the item's own three tags, with no base tags, in the order of
                /// StaticFields indices 0 to 2.
                /// </summary>
                static SnapshotSymbolItem()
                {
                    lock (Component<SnapshotSymbolItem>.FieldTagNums.SyncRoot)
                    {
                        if (Component<SnapshotSymbolItem>.FieldTagNums.Count == 0)
                        {
                            Component<SnapshotSymbolItem>.FieldTagNums.AddRange(new List<UInt16> {
                                FieldNumbers.StkID, //证券代码
                                FieldNumbers.QuotationSource, //报价来源
						        FieldNumbers.SnapshotFlag, //快照标志
						    });
                        }
                    }
                }

                #region 字段
                [DataMember(Order = 0, EmitDefaultValue = false)]
                public StringField StkID //证券代码
                {
                    get { return (StringField)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                [DataMember(Order = 1, EmitDefaultValue = false)]
                public StringField QuotationSource //报价来源
                {
                    get { return (StringField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }

                [DataMember(Order = 2, EmitDefaultValue = false)]
                public StringField SnapshotFlag //快照标志
                {
                    get { return (StringField)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }
                #endregion

                public SnapshotSymbolItem()
                    : base(SnapshotSymbol.TAGNUM) { }


                #region 说明：方法重载
                /// <summary>
                /// Returns a fresh, empty entry of this type for the generic base.
                /// </summary>
                protected override Object NewObject()
                { return new SnapshotSymbolItem(); }
                #endregion
            }
            #endregion
        }
        #endregion
        #endregion
    }
}
