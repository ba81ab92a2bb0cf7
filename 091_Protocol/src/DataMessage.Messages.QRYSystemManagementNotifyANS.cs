/*
 * Defines an answer message that returns a list of notice rows. Slot 5 of the message holds a
 * SystemManagementNoticeInfos group keyed by its TAGNUM, and each row is a
 * SystemManagementNoticeInfosItem with eight fields in slots 0 to 7. The message's static
 * constructor lists base tags and then the group tag, while the row lists only its own eight tags.
 * Slot, DataMember Order and tag position move together, so a new row field needs all three.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://vendor.example/Protocol")]
    public sealed class QRYSystemManagementNotifyANS :
        BusinessMessage<QRYSystemManagementNotifyANS>
    {
        #region Message Custom Code
        public const uint MSGCODE = 73002;
        #endregion Message Custom Code

        /// <summary>
        /// Adds the base tags and the one group tag under the list's SyncRoot lock, and skips the
        /// work when the list already has entries.
        /// </summary>
        static QRYSystemManagementNotifyANS()
        {
            lock (((ICollection)Component<QRYSystemManagementNotifyANS>.FieldTagNums).SyncRoot)
            {
                if (Component<QRYSystemManagementNotifyANS>.FieldTagNums.Count == 0)
                {
                    // Add base component field tags
                    Component<QRYSystemManagementNotifyANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // Add current component field tags
                    Component<QRYSystemManagementNotifyANS>.FieldTagNums.AddRange(new List<ushort>(){
                        FieldNumbers.SystemManagementNoticeInfos
                    });
                }
            }
        }

        /// <summary>
        /// Passes MSGCODE 73002. The two request types in this document with the same name stem use
        /// 73001 and 73003.
        /// </summary>
        public QRYSystemManagementNotifyANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a blank instance of this sealed type.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYSystemManagementNotifyANS();
        }

        #region Field and Component Property

        #region SystemManagementNoticeInfos

        /// <summary>
        /// The property carries a Group suffix because C# forbids a member with the same name as
        /// the nested SystemManagementNoticeInfos type.
        /// </summary>
        [DataMemberAttribute(Order = 5, EmitDefaultValue = false)]
        public QRYSystemManagementNotifyANS.SystemManagementNoticeInfos SystemManagementNoticeInfosGroup
        {
            get
            {
                return ((QRYSystemManagementNotifyANS.SystemManagementNoticeInfos)this.StaticFields[5]);
            }
            set
            {
                // Stores the group object directly in slot 5 rather than through
                // SetStaticFieldValue, unlike the scalar properties.
                this.StaticFields[5] = value;
            }
        }
        #endregion SystemManagementNoticeInfos

        #endregion Field and Component Property

        #region Inner Class
        /// <summary>
        /// Container for the repeating notice rows; its identity is TAGNUM, which the constructor
        /// hands to the base.
        /// </summary>
        [DataContract(Namespace = "http://vendor.example/Protocol")]
        public sealed class SystemManagementNoticeInfos :
            Group<SystemManagementNoticeInfos.SystemManagementNoticeInfosItem>
        {
            public SystemManagementNoticeInfos()
                : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new SystemManagementNoticeInfos();
            }

            /// <summary>
            /// Static initializers run top to bottom, so TAGNUM is assigned before item below is
            /// built. The item constructor reads this TAGNUM, so the two declarations cannot swap.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.SystemManagementNoticeInfos;

            /// <summary>
            /// Creating this instance during the group's type initialization triggers the row
            /// type's static constructor, so the row tag list exists before the group type is first
            /// used.
            /// </summary>
            private static SystemManagementNoticeInfosItem item = new SystemManagementNoticeInfosItem();

            #region Inner Class
            
            /// <summary>
            /// One notice row; its slots start at 0 because no base tags are added to its tag list.
            /// </summary>
            [DataContract(Namespace = "http://vendor.example/Protocol")]
            public sealed class SystemManagementNoticeInfosItem :
                GroupItem<SystemManagementNoticeInfosItem>
            {
                /// <summary>
                /// Fills the row tag list with eight tags in slot order 0 to 7; once filled, the
                /// empty check makes later runs do nothing.
                /// </summary>
                static SystemManagementNoticeInfosItem()
                {
                    lock (((ICollection)Component<SystemManagementNoticeInfosItem>.FieldTagNums).SyncRoot)
                    {
                        if (Component<SystemManagementNoticeInfosItem>.FieldTagNums.Count == 0)
                        {
                            Component<SystemManagementNoticeInfosItem>.FieldTagNums.AddRange(new List<ushort>(){
                                FieldNumbers.SerialNo, 
                                FieldNumbers.NoticeSourcetype, 
                                FieldNumbers.BeginTime, 
                                FieldNumbers.EndTime,
                                FieldNumbers.ParaType,
                                FieldNumbers.NoticeTitle,
                                FieldNumbers.NoticeSectionText,
                                FieldNumbers.AuthCode});
                        }
                    }
                }

                #region Field and Component Property 
                #region SerialNo
                /// <summary>
                /// 序号
                /// </summary>
                [DataMemberAttribute(Order = 0, EmitDefaultValue = false)]
                public Int64Field SerialNo
                {
                    get
                    {
                        // Every row getter casts its slot, and reading a slot that holds another
                        // field type throws InvalidCastException, so getter and setter types must
                        // match per slot.
                        return ((Int64Field)this.StaticFields[0]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(0, value);
                    }
                }
                #endregion SerialNo
                #region NoticeSourcetype
                /// <summary>
                /// 通知来源类型
                /// </summary>
                [DataMemberAttribute(Order = 1, EmitDefaultValue = false)]
                public Int32Field NoticeSourcetype
                {
                    get
                    {
                        // NoticeSourcetype is the only Int32Field in the row. The serial number
                        // and times are Int64Field, and the rest are StringField.
                        return ((Int32Field)this.StaticFields[1]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(1, value);
                    }
                }
                #endregion NoticeSourcetype
                #region BeginTime
                /// <summary>
                /// 开始时间
                /// </summary>
                [DataMemberAttribute(Order = 2, EmitDefaultValue = false)]
                public Int64Field BeginTime
                {
                    get
                    {
                        return ((Int64Field)this.StaticFields[2]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(2, value);
                    }
                }
                #endregion BeginTime
                #region EndTime
                /// <summary>
                /// 截止时间
                /// </summary>
                [DataMemberAttribute(Order = 3, EmitDefaultValue = false)]
                public Int64Field EndTime
                {
                    get
                    {
                        return ((Int64Field)this.StaticFields[3]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(3, value);
                    }
                }
                #endregion EndTime
                #region ParaType
                /// <summary>
                /// 参数类型
                /// </summary>
                [DataMemberAttribute(Order = 4, EmitDefaultValue = false)]
                public StringField ParaType
                {
                    get
                    {
                        return ((StringField)this.StaticFields[4]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(4, value);
                    }
                }
                #endregion ParaType
                #region NoticeTitle
                /// <summary>
                /// 通知标题
                /// </summary>
                [DataMemberAttribute(Order = 5, EmitDefaultValue = false)]
                public StringField NoticeTitle
                {
                    get
                    {
                        // NoticeTitle uses the same tag as the NoticeTitle field of
                        // QRYHISSystemManagementNotifyREQ, where it sits in slot 7 instead of 5.
                        return ((StringField)this.StaticFields[5]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(5, value);
                    }
                }
                #endregion NoticeTitle
                #region NoticeSectionText
                /// <summary>
                /// 通知内容
                /// </summary>
                [DataMemberAttribute(Order = 6, EmitDefaultValue = false)]
                public StringField NoticeSectionText
                {
                    get
                    {
                        return ((StringField)this.StaticFields[6]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(6, value);
                    }
                }
                #endregion NoticeSectionText
                #region AuthCode
                /// <summary>
                /// 授权码
                /// </summary>
                [DataMemberAttribute(Order = 7, EmitDefaultValue = false)]
                public StringField AuthCode
                {
                    get
                    {
                        // AuthCode in slot 7 is the last of the eight row fields and the last tag
                        // in the list.
                        return ((StringField)this.StaticFields[7]);
                    }
                    set
                    {
                        this.SetStaticFieldValue(7, value);
                    }
                }
                #endregion AuthCode
                #endregion Field and Component Property

                /// <summary>
                /// The row class declares no TAGNUM of its own; the one declared in the shown code
                /// is the enclosing group's.
                /// </summary>
                public SystemManagementNoticeInfosItem()
                    : base(TAGNUM)
                {
                }

                /// <summary>
                /// Returns a blank row of this type.
                /// </summary>
                protected override object NewObject()
                {
                    return new SystemManagementNoticeInfosItem();
                }
            }
            #endregion Inner Class
        }
        #endregion Inner Class
    }
}
