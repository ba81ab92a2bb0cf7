/*
 * Defines the request message with code 12033, whose only own field is a repeating group of branch
 * entries in StaticFields slot 5. Each SetBranchInfoDetailsItem holds three strings: BranchId at
 * index 0, BranchName at 1 and ThirdSystemId at 2. Setting up the group's static item field
 * creates one entry, which runs the item's static constructor and registers those three tags. No
 * required-tag list is set for the entries, so none of their fields is marked required here. The
 * 12034 answer carries no fields of its own.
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
    /// 设置分支代码和名称
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class SetBranchInfoREQ : BusinessMessage<SetBranchInfoREQ>
    {
        /// <summary>
        /// 设置分支代码和名称
        /// </summary>
        public const UInt32 MSGCODE = 12033;
        /// <summary>
        /// Initializes the <see cref="SetBranchInfoREQ"/> class.
        /// </summary>
        static SetBranchInfoREQ()
        {
            // The lock on SyncRoot keeps concurrent threads from filling the message's tag list
            // together.
            lock (Component<SetBranchInfoREQ>.FieldTagNums.SyncRoot)
            {
                // The Count test keeps the base tags and the group tag from being added twice.
                if (Component<SetBranchInfoREQ>.FieldTagNums.Count == 0)
                {
                    Component<SetBranchInfoREQ>.FieldTagNums.AddRange(BusinessMessage<SetBranchInfoREQ>.GetBaseFieldTags());
                    // The group tag follows the base tags and corresponds to the property at slot
                    // 5.
                    Component<SetBranchInfoREQ>.FieldTagNums.AddRange(new List<UInt16>()
                    {
                        FieldNumbers.SetBranchInfoDetails
                    });
                }
            }
        }

        /// <summary>
        /// 设置分支代码和名称构造函数
        /// </summary>
        public SetBranchInfoREQ()
            : base(MSGCODE)
        { }

        /// <summary>
        /// New 方法
        /// </summary>
        /// <returns>消息体</returns>
        protected override object NewObject()
        {
            // Returns an empty request of this type with MSGCODE 12033.
            return new SetBranchInfoREQ();
        }

        /// <summary>
        /// SetBranchInfoDetails
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public SetBranchInfoDetails SetBranchInfoDetailsGroup
        {
            get
            {
                // Slot 5 is cast back to the group type that the setter stores there.
                return (SetBranchInfoDetails)StaticFields[5];
            }
            set
            {
                // The group is stored directly into slot 5 rather than through
                // SetStaticFieldValue, which the item fields use.
                this.StaticFields[5] = value;
            }
        }

        /// <summary>
        /// SetBranchInfoDetails
        /// </summary>
        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class SetBranchInfoDetails : Group<SetBranchInfoDetails.SetBranchInfoDetailsItem>
        {
            /// <summary>
            /// SetBranchInfoDetails Tag Number
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.SetBranchInfoDetails;

            /// <summary>
            /// Group Item Instance
            /// </summary>
            private static SetBranchInfoDetailsItem item = new SetBranchInfoDetailsItem();

            /// <summary>
            /// Initializes a new instance of the <see cref="SetBranchInfoDetails" /> class.
            /// </summary>
            public SetBranchInfoDetails()
                : base(TAGNUM)
            {
            }
            /// <summary>
            /// New Object
            /// </summary>
            /// <returns></returns>
            protected override object NewObject()
            {
                // Returns a new, empty group created with the same SetBranchInfoDetails tag.
                return new SetBranchInfoDetails();
            }
            /// <summary>
            /// Group Item
            /// </summary>
            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class SetBranchInfoDetailsItem : GroupItem<SetBranchInfoDetailsItem>
            {

                /// <summary>
                /// Initializes the <see cref="SetBranchInfoDetailsItem"/> class.
                /// </summary>
                static SetBranchInfoDetailsItem()
                {
                    // Item tags use their own per-type list and lock, separate from the message's
                    // list.
                    lock (Component<SetBranchInfoDetailsItem>.FieldTagNums.SyncRoot)
                    {
                        // An item list that is already filled is left untouched.
                        if (Component<SetBranchInfoDetailsItem>.FieldTagNums.Count == 0)
                        {
                            // There are no base tags for an item, so indices start at 0. The three
                            // tags follow the slot order of BranchId, BranchName and
                            // ThirdSystemId, and a new field needs its tag at the matching
                            // position.
                            Component<SetBranchInfoDetailsItem>.FieldTagNums.AddRange(new List<UInt16>()
                            {
                                FieldNumbers.BranchId,FieldNumbers.BranchName,FieldNumbers.ThirdSystemId
                            });
                        }
                    }
                }
                /// <summary>
                /// 指定对应的分支代码
                /// </summary>
                /// <remarks>
                /// Length: UpTo(255)和Tags:37,38字段中的指定的分支相对应,咨询总线超市使用
                /// </remarks>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public StringField BranchId
                {
                    get
                    {
                        // BranchId is read from slot 0 as a StringField, matching DataMember Order
                        // 0.
                        return (StringField)StaticFields[0];
                    }
                    set
                    {
                        this.SetStaticFieldValue(0, value);
                    }
                }

                /// <summary>
                /// 名称
                /// </summary>
                /// <remarks>
                /// Length: UpTo(255)和Tags:37,38字段中的指定的分支相对应
                /// </remarks>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField BranchName
                {
                    get
                    {
                        // BranchName sits in slot 1, right after the branch code it names.
                        return (StringField)StaticFields[1];
                    }
                    set
                    {
                        this.SetStaticFieldValue(1, value);
                    }
                }

                /// <summary>
                /// 指定目标系统
                /// </summary>
                /// <remarks>
                /// Length: UpTo(255)
                /// Range: 源自目标定义
                /// </remarks>
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public StringField ThirdSystemId
                {
                    get
                    {
                        // ThirdSystemId is the last slot, 2, and the last tag in the item list.
                        return (StringField)StaticFields[2];
                    }
                    set
                    {
                        // Like every item field, the value is written through SetStaticFieldValue.
                        this.SetStaticFieldValue(2, value);
                    }
                }

                /// <summary>
                /// Initializes a new instance of the <see cref="SetBranchInfoDetailsItem" /> class.
                /// </summary>
                public SetBranchInfoDetailsItem()
                    : base(TAGNUM)
                { }

                /// <summary>
                /// New Object.
                /// </summary>
                /// <returns></returns>
                protected override object NewObject()
                {
                    // Returns a new, empty branch entry for the group.
                    return new SetBranchInfoDetailsItem();
                }
            }

        }
    }
}
