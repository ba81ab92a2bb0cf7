/*
 * Defines the answer message with code 19002, whose only own field is a repeating group of menu
 * entries stored in StaticFields slot 5. The group class SysMenu is tagged with
 * FieldNumbers.SysMenu and holds SysMenuItem entries, each with twelve typed fields at indices 0
 * to 11. Type setup runs as a chain. The message registers its base tags plus the group tag.
 * SysMenu's static item field then builds one SysMenuItem, which runs the item's static
 * constructor. That constructor registers the twelve item tags and marks every one of them as
 * required. The request with code 19001 asks for this answer.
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
    /// （新增）查询用户可操作交易菜单应答消息
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QRYSysMenuANS : BusinessMessage<QRYSysMenuANS>
    {
        /// <summary>
        /// （新增）查询用户可操作交易菜单应答消息
        /// </summary>
        public const UInt32 MSGCODE = 19002;

        /// <summary>
        /// Initializes the <see cref="QRYSysMenuANS"/> class.
        /// </summary>
        static QRYSysMenuANS()
        {
            // The lock on SyncRoot keeps two threads from appending to the message's tag list at
            // once.
            lock (Component<QRYSysMenuANS>.FieldTagNums.SyncRoot)
            {
                // Only an empty list is filled, so the group tag appears once.
                if (Component<QRYSysMenuANS>.FieldTagNums.Count == 0)
                {
                    // Base tags come first, followed by the single group tag, which lines up with
                    // the group property at slot 5.
                    Component<QRYSysMenuANS>.FieldTagNums.AddRange(BusinessMessage<QRYSysMenuANS>.GetBaseFieldTags());
                    Component<QRYSysMenuANS>.FieldTagNums.AddRange(new List<UInt16>()
                    {
                        FieldNumbers.SysMenu
                    });
                }
            }
        }

        /// <summary>
        /// 查询用户可操作交易菜单应答消息构造函数
        /// </summary>
        public QRYSysMenuANS()
            : base(MSGCODE)
        { }

        /// <summary>
        /// New 方法
        /// </summary>
        /// <returns>消息体</returns>
        protected override object NewObject()
        {
            // Returns an empty answer of this type, carrying MSGCODE 19002 from the constructor.
            return new QRYSysMenuANS();
        }

        /// <summary>
        /// SysMenu
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public SysMenu SysMenuGroup
        {
            get
            {
                return (SysMenu)StaticFields[5];
            }
            set
            {
                // The group object is stored straight into slot 5 instead of going through
                // SetStaticFieldValue, which the scalar item fields below use.
                this.StaticFields[5] = value;
            }
        }

        /// <summary>
        /// SysMenu
        /// </summary>
        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class SysMenu : Group<SysMenu.SysMenuItem>
        {
            /// <summary>
            /// SysMenu Tag Number
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.SysMenu;

            /// <summary>
            /// Group Item Instance
            /// </summary>
            private static SysMenuItem item = new SysMenuItem();

            /// <summary>
            /// Initializes a new instance of the <see cref="SysMenu" /> class.
            /// </summary>
            public SysMenu()
                : base(TAGNUM)
            {
            }
            /// <summary>
            /// New Object
            /// </summary>
            /// <returns></returns>
            protected override object NewObject()
            {
                // Returns a new, empty group created with the same SysMenu tag as this one.
                return new SysMenu();
            }
            /// <summary>
            /// Group Item
            /// </summary>
            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class SysMenuItem : GroupItem<SysMenuItem>
            {

                /// <summary>
                /// Initializes the <see cref="SysMenuItem"/> class.
                /// </summary>
                static SysMenuItem()
                {
                    // Item tags use their own per-type list and lock, separate from the message's
                    // list.
                    lock (Component<SysMenuItem>.FieldTagNums.SyncRoot)
                    {
                        // No base tags are added here, because an item holds only its own fields,
                        // so its indices start at 0 rather than 5.
                        if (Component<SysMenuItem>.FieldTagNums.Count == 0)
                        {
                            // The twelve tags follow the same order as the property indices, from
                            // ProductId at 0 to IsReadOnly at 11. A new field needs its tag at the
                            // matching position.
                            Component<SysMenuItem>.FieldTagNums.AddRange(new List<UInt16>()
                            {
                                FieldNumbers.ProductId,FieldNumbers.ProductName,FieldNumbers.ProductType,FieldNumbers.funcCode,FieldNumbers.funcName,FieldNumbers.funcType,FieldNumbers.funclevel,FieldNumbers.isDisplay,FieldNumbers.QueryMode,FieldNumbers.CubicRelation,FieldNumbers.DisplayCategory,FieldNumbers.IsReadOnly
                            });
                        }
                        // The required list is checked and built on its own inside the same lock,
                        // so it is set once even when the tag list was already filled.
                        if (Component<SysMenuItem>.StaticRequireFieldTagNums.Count == 0)
                        {
                            List<UInt16> staticRequired = new List<UInt16>();
                            // All twelve item tags are added, so every field of a menu entry
                            // counts as required.
                            staticRequired.Add(FieldNumbers.ProductId);staticRequired.Add(FieldNumbers.ProductName);staticRequired.Add(FieldNumbers.ProductType);staticRequired.Add(FieldNumbers.funcCode);staticRequired.Add(FieldNumbers.funcName);staticRequired.Add(FieldNumbers.funcType);staticRequired.Add(FieldNumbers.funclevel);staticRequired.Add(FieldNumbers.isDisplay);staticRequired.Add(FieldNumbers.QueryMode);staticRequired.Add(FieldNumbers.CubicRelation);staticRequired.Add(FieldNumbers.DisplayCategory);staticRequired.Add(FieldNumbers.IsReadOnly);
                            // The list is built locally and then assigned whole, so a reader sees
                            // either the old empty list or the complete one.
                            Component<SysMenuItem>.StaticRequireFieldTagNums = staticRequired;
                        }
                    }
                }
                /// <summary>
                /// 产品标识
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public StringField ProductId
                {
                    get
                    {
                        // Each item getter casts its slot to the declared field type, and the slot
                        // number equals the DataMember Order, here 0.
                        return (StringField)StaticFields[0];
                    }
                    set
                    {
                        // Item writes go through SetStaticFieldValue, the same as message-level
                        // scalar fields.
                        this.SetStaticFieldValue(0, value);
                    }
                }

                /// <summary>
                /// 产品名称
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField ProductName
                {
                    get
                    {
                        return (StringField)StaticFields[1];
                    }
                    set
                    {
                        this.SetStaticFieldValue(1, value);
                    }
                }

                /// <summary>
                /// 产品类型
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public CharField ProductType
                {
                    get
                    {
                        // ProductType is a single-character CharField, not a string, so it is cast
                        // accordingly.
                        return (CharField)StaticFields[2];
                    }
                    set
                    {
                        this.SetStaticFieldValue(2, value);
                    }
                }

                /// <summary>
                /// 功能号
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 3)]
                public StringField funcCode
                {
                    get
                    {
                        // funcCode is a StringField at slot 3, even though it is a function
                        // number.
                        return (StringField)StaticFields[3];
                    }
                    set
                    {
                        this.SetStaticFieldValue(3, value);
                    }
                }

                /// <summary>
                /// 功能号名称
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 4)]
                public StringField funcName
                {
                    get
                    {
                        return (StringField)StaticFields[4];
                    }
                    set
                    {
                        this.SetStaticFieldValue(4, value);
                    }
                }
                /// <summary>
                /// 功能码类型
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 5)]
                public Int32Field funcType
                {
                    get
                    {
                        // funcType and funclevel, at slots 5 and 6, are the item's Int32Field
                        // values.
                        return (Int32Field)StaticFields[5];
                    }
                    set
                    {
                        this.SetStaticFieldValue(5, value);
                    }
                }
                /// <summary>
                /// 功能码级别
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 6)]
                public Int32Field funclevel
                {
                    get
                    {
                        return (Int32Field)StaticFields[6];
                    }
                    set
                    {
                        this.SetStaticFieldValue(6, value);
                    }
                }
                /// <summary>
                /// 是否显示，Y 显示，N不显示
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 7)]
                public CharField isDisplay
                {
                    get
                    {
                        // isDisplay is a CharField at slot 7, holding one character per its
                        // summary.
                        return (CharField)StaticFields[7];
                    }
                    set
                    {
                        this.SetStaticFieldValue(7, value);
                    }
                }
                /// <summary>
                /// 查询模式
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 8)]
                public StringField QueryMode
                {
                    get
                    {
                        return (StringField)StaticFields[8];
                    }
                    set
                    {
                        this.SetStaticFieldValue(8, value);
                    }
                }
                /// <summary>
                /// Cubic关系
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 9)]
                public StringField CubicRelation
                {
                    get
                    {
                        return (StringField)StaticFields[9];
                    }
                    set
                    {
                        this.SetStaticFieldValue(9, value);
                    }
                }
                /// <summary>
                /// 展示目录
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 10)]
                public Int16Field DisplayCategory
                {
                    get
                    {
                        // DisplayCategory is the item's only Int16Field. A value outside the
                        // 16-bit range cannot be stored in it.
                        return (Int16Field)StaticFields[10];
                    }
                    set
                    {
                        this.SetStaticFieldValue(10, value);
                    }
                }
                /// <summary>
                /// 是否只读功能
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 11)]
                public CharField IsReadOnly
                {
                    get
                    {
                        // IsReadOnly at slot 11 is the last field and matches the last tag in both
                        // lists.
                        return (CharField)StaticFields[11];
                    }
                    set
                    {
                        this.SetStaticFieldValue(11, value);
                    }
                }
                /// <summary>
                /// Initializes a new instance of the <see cref="SysMenuItem" /> class.
                /// </summary>
                public SysMenuItem()
                    : base(TAGNUM)
                { }

                /// <summary>
                /// New Object.
                /// </summary>
                /// <returns></returns>
                protected override object NewObject()
                {
                    // Returns a fresh, empty menu entry. Its static constructor has already
                    // registered the item tags.
                    return new SysMenuItem();
                }
            }

        }
    }
}
