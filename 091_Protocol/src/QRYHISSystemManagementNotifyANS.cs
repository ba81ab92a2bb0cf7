/*
 * Defines answer message 73004, which carries a list of system notices as one repeating group in
 * slot 5. Each item holds eight fields, from SerialNo in slot 0 to AuthCode in slot 7. Slot
 * indexes, DataMember Order values and the order of the tags registered in the static constructors
 * all line up. The message and item each fill their tag list once, under a lock on the list's
 * SyncRoot, before their first instance exists.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    #region Message API
    /// <summary>
    /// 账户系统公告(低频）响应【应答消息】
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
    public sealed class QRYHISSystemManagementNotifyANS : BusinessMessage<QRYHISSystemManagementNotifyANS>
    {
        /// <summary>
        /// 账户系统公告(低频）响应
        /// </summary>
        public const uint MSGCODE = 73004u;

        /// <summary>
        /// 静态函数初始化
        /// </summary>
        static QRYHISSystemManagementNotifyANS()
        {
            // The lock keeps threads that initialize different types at the same time from
            // interleaving their writes to the tag list.
            lock (FieldTagNums.SyncRoot)
            {
                // Tags are added only while the list is empty, which keeps the base tags from
                // being appended twice and shifting every later slot.
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // The group is the only tag after the base tags, so it lands in slot 5, the
                    // index that the group accessor uses.
                    FieldTagNums.AddRange(new ushort[] {
                    	FieldNumbers.HisSystemManagementNoticeInfos,
                    });
                }
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public QRYHISSystemManagementNotifyANS():base(MSGCODE)
        {
        }

        #region Override Interface
        /// <summary>
        /// 实现基类的NewObject方法
        /// </summary>
        /// <returns></returns>
        protected override object NewObject()
        {
            return new QRYHISSystemManagementNotifyANS();
        }
        #endregion

        #region Group Fields
        /// <summary>
        /// 系统公告概要列表split=|
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=5)]
        public HisSystemManagementNoticeInfos HisSystemManagementNoticeInfosGroup
        {
            get { return (HisSystemManagementNoticeInfos)StaticFields[5]; }
            // The group object is placed straight into slot 5. The scalar fields instead go
            // through SetStaticFieldValue.
            set { StaticFields[5] = value; }
        }
        #endregion

        /// <summary>
        /// 系统公告概要列表split=|group fields define
        /// </summary>
        [System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
        public sealed class HisSystemManagementNoticeInfos : Group<HisSystemManagementNoticeInfos.HisSystemManagementNoticeInfosItem>
        {
            /// <summary>
            /// New groups carry TAGNUM, which matches the group tag that the parent message
            /// registers.
            /// </summary>
            public HisSystemManagementNoticeInfos():base(TAGNUM) {}
            /// <summary>
            /// 实现基类的NewObject方法
            /// </summary>
            /// <returns></returns>
            protected override object NewObject()
            {
                return new HisSystemManagementNoticeInfos();
            }
            /// <summary>
            /// Tag值
            /// </summary>
            public readonly static Tag TAGNUM = FieldNumbers.HisSystemManagementNoticeInfos;
            /// <summary>
            /// TAGNUM is initialized first because it is declared above this line, so this item's
            /// constructor reads a set value. Creating the item here also runs the item's static
            /// constructor during the group's type initialization.
            /// </summary>
            private static HisSystemManagementNoticeInfosItem item = new HisSystemManagementNoticeInfosItem();

            /// <summary>
            /// 系统公告概要列表split=|item define
            /// </summary>
            [System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
            public sealed class HisSystemManagementNoticeInfosItem : GroupItem<HisSystemManagementNoticeInfosItem>
            {
                static HisSystemManagementNoticeInfosItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        // This item registers only its field tags and builds no required-tag list,
                        // unlike the ETF list item.
                        if (FieldTagNums.Count == 0)
                        {
                    		// With no base tags, SerialNo takes slot 0 and AuthCode slot 7.
                    		// Reordering these entries would break the accessors below, which use
                    		// fixed indexes.
                    		FieldTagNums.AddRange(new ushort[] {
                    			FieldNumbers.SerialNo,
                    			FieldNumbers.NoticeSourcetype,
                    			FieldNumbers.BeginTime,
                    			FieldNumbers.EndTime,
                    			FieldNumbers.ParaType,
                    			FieldNumbers.NoticeTitle,
                    			FieldNumbers.NoticeSectionText,
                    			FieldNumbers.AuthCode,
                    		});
                        }
                    }
                }

                #region Item Fields
                /// <summary>
                /// 公告编号
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=0)]
                public Int64Field SerialNo
                {
                    get { return (Int64Field)StaticFields[0]; }
                    // SerialNo, BeginTime and EndTime are all 64-bit fields. BeginTime and EndTime
                    // are numbers here, not DateTime values.
                    set { SetStaticFieldValue<System.Int64>(0, value); }
                }
                /// <summary>
                /// 公告信息来源
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=1)]
                public Int32Field NoticeSourcetype
                {
                    get { return (Int32Field)StaticFields[1]; }
                    // The notice source is a bare Int32, and the code gives no meaning to its
                    // values.
                    set { SetStaticFieldValue<System.Int32>(1, value); }
                }
                /// <summary>
                /// 生效开始日期
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=2)]
                public Int64Field BeginTime
                {
                    get { return (Int64Field)StaticFields[2]; }
                    set { SetStaticFieldValue<System.Int64>(2, value); }
                }
                /// <summary>
                /// 生效终止日期
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=3)]
                public Int64Field EndTime
                {
                    get { return (Int64Field)StaticFields[3]; }
                    set { SetStaticFieldValue<System.Int64>(3, value); }
                }
                /// <summary>
                /// 修改类型
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=4)]
                public StringField ParaType
                {
                    get { return (StringField)StaticFields[4]; }
                    set { SetStaticFieldValue<System.String>(4, value); }
                }
                /// <summary>
                /// 公告标题
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=5)]
                public StringField NoticeTitle
                {
                    get { return (StringField)StaticFields[5]; }
                    // Title, section text and authorization code are all StringField slots. When
                    // unset, each getter returns null, and with EmitDefaultValue false that member
                    // is left out of DataContract output.
                    set { SetStaticFieldValue<System.String>(5, value); }
                }
                /// <summary>
                /// 公告内容
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=6)]
                public StringField NoticeSectionText
                {
                    get { return (StringField)StaticFields[6]; }
                    set { SetStaticFieldValue<System.String>(6, value); }
                }
                /// <summary>
                /// 权限码
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=7)]
                public StringField AuthCode
                {
                    get { return (StringField)StaticFields[7]; }
                    set { SetStaticFieldValue<System.String>(7, value); }
                }
                #endregion

                /// <summary>
                /// Each item is tagged with the enclosing group's TAGNUM.
                /// </summary>
                public HisSystemManagementNoticeInfosItem() : base(TAGNUM) {}
                /// <summary>
                /// Returns a blank item of this exact type for the base class.
                /// </summary>
                protected override object NewObject() {return new HisSystemManagementNoticeInfosItem();}
            }
        }
    }
    #endregion

}
