/*
 * Defines the answer message with code 19004, whose only own field is a repeating group stored in
 * StaticFields slot 5. Each entry of the group, GROUPVersionControlItem, pairs a CategoryName at
 * index 0 with a Version at index 1. Setting up the group's static item field creates one entry,
 * which runs the item's static constructor and registers the two item tags. Unlike the menu items,
 * no required-tag list is set for these entries.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 查询交易各部件的版本控制应答
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QRYVersionControlANS : BusinessMessage<QRYVersionControlANS>
    {
        /// <summary>
        /// 查询交易各部件的版本控制应答
        /// </summary>
        public const UInt32 MSGCODE = 19004;

        /// <summary>
        /// Initializes the <see cref="QRYVersionControlANS"/> class.
        /// </summary>
        static QRYVersionControlANS()
        {
            // The lock on SyncRoot keeps two threads from filling the message's tag list together.
            lock (Component<QRYVersionControlANS>.FieldTagNums.SyncRoot)
            {
                // The Count test makes the fill happen once, so tags are not duplicated.
                if (Component<QRYVersionControlANS>.FieldTagNums.Count == 0)
                {
                    // Base tags come first, followed by the group tag that the property at slot 5
                    // uses.
                    Component<QRYVersionControlANS>.FieldTagNums.AddRange(BusinessMessage<QRYVersionControlANS>.GetBaseFieldTags());
                    Component<QRYVersionControlANS>.FieldTagNums.AddRange(new List<UInt16>()
                    {
                        FieldNumbers.GROUPVersionControl
                    });
                }
            }
        }

        /// <summary>
        /// 查询交易各部件的版本控制应答构造函数
        /// </summary>
        public QRYVersionControlANS()
            : base(MSGCODE)
        { }

        /// <summary>
        /// New 方法
        /// </summary>
        /// <returns>消息体</returns>
        protected override object NewObject()
        {
            // Returns an empty answer of this type, carrying MSGCODE 19004.
            return new QRYVersionControlANS();
        }

        /// <summary>
        /// GROUPVersionControl
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public GROUPVersionControl GROUPVersionControlGroup
        {
            get
            {
                return (GROUPVersionControl)StaticFields[5];
            }
            set
            {
                // The group is written straight into slot 5, not through SetStaticFieldValue as
                // the item fields are.
                this.StaticFields[5] = value;
            }
        }

        /// <summary>
        /// GROUPVersionControl
        /// </summary>
        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class GROUPVersionControl : Group<GROUPVersionControl.GROUPVersionControlItem>
        {
            /// <summary>
            /// GROUPVersionControl Tag Number
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.GROUPVersionControl;

            /// <summary>
            /// Group Item Instance
            /// </summary>
            private static GROUPVersionControlItem item = new GROUPVersionControlItem();

            /// <summary>
            /// Initializes a new instance of the <see cref="GROUPVersionControl" /> class.
            /// </summary>
            public GROUPVersionControl()
                : base(TAGNUM)
            {
            }
            /// <summary>
            /// New Object
            /// </summary>
            /// <returns></returns>
            protected override object NewObject()
            {
                // Returns a new, empty group created with the same GROUPVersionControl tag.
                return new GROUPVersionControl();
            }
            /// <summary>
            /// Group Item
            /// </summary>
            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class GROUPVersionControlItem : GroupItem<GROUPVersionControlItem>
            {

                /// <summary>
                /// Initializes the <see cref="GROUPVersionControlItem"/> class.
                /// </summary>
                static GROUPVersionControlItem()
                {
                    // Item tags are kept in a list of their own, with their own lock.
                    lock (Component<GROUPVersionControlItem>.FieldTagNums.SyncRoot)
                    {
                        // An already filled item list is left alone.
                        if (Component<GROUPVersionControlItem>.FieldTagNums.Count == 0)
                        {
                            // No base tags and no required list here. The item has just two
                            // fields, CategoryName at 0 and Version at 1, listed in slot order.
                            Component<GROUPVersionControlItem>.FieldTagNums.AddRange(new List<UInt16>()
                            {
                                FieldNumbers.CategoryName,FieldNumbers.Version
                            });
                        }
                    }
                }
                /// <summary>
                /// 类型名称
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public StringField CategoryName
                {
                    get
                    {
                        // Slot 0 is cast to StringField, matching DataMember Order 0.
                        return (StringField)StaticFields[0];
                    }
                    set
                    {
                        this.SetStaticFieldValue(0, value);
                    }
                }

                /// <summary>
                /// 部件版本
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField Version
                {
                    get
                    {
                        // Version is a string at slot 1, so it is stored as text, not as a number.
                        return (StringField)StaticFields[1];
                    }
                    set
                    {
                        this.SetStaticFieldValue(1, value);
                    }
                }

                /// <summary>
                /// Initializes a new instance of the <see cref="GROUPVersionControlItem" /> class.
                /// </summary>
                public GROUPVersionControlItem()
                    : base(TAGNUM)
                { }

                /// <summary>
                /// New Object.
                /// </summary>
                /// <returns></returns>
                protected override object NewObject()
                {
                    // Returns a new, empty version entry for the group.
                    return new GROUPVersionControlItem();
                }
            }

        }
    }
}
