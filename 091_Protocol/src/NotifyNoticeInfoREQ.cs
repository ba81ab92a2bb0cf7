/*
 * Defines the notice push message with code 90003002, whose own content is one repeating group of
 * notice items. The static constructor registers the type's field tags in the shared per-type list
 * once. Base tags go first, then the group tag. The group property reads and writes slot 5, which
 * comes after the base slots. Each nested item registers its own four tags and stores its values
 * at positions 0 to 3, in that same order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    ///  名称:公告信息推送
    /// 代码:90003002
    /// </summary>
    [DataContract(Namespace = SerializeHelper.ProtocolNamespace)]
    public sealed class NotifyNoticeInfoREQ:BusinessMessage<NotifyNoticeInfoREQ>
    {
        /// <summary>
        ///  名称:公告信息推送
        /// </summary>
        public const UInt32 MSGCODE = 90003002;
        /// <summary>
        /// The lock and the empty-list check together make registration run once per type, even if
        /// the list is reached from more than one thread or path. The two AddRange calls set the
        /// tag order, and the property below relies on the group tag coming right after the base
        /// tags.
        /// </summary>
        static NotifyNoticeInfoREQ(){
            lock(Component<NotifyNoticeInfoREQ>.FieldTagNums.SyncRoot){
                if(Component<NotifyNoticeInfoREQ>.FieldTagNums.Count == 0){
                    Component<NotifyNoticeInfoREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<NotifyNoticeInfoREQ>.FieldTagNums.AddRange(new List<UInt16>() { FieldNumbers.NoticeInfos, });}}}
        /// <summary>
        ///  名称:公告信息推送
        /// </summary>
        public NotifyNoticeInfoREQ():base(MSGCODE){}
        /// <summary>
        /// Returns a new, empty object of this exact sealed type, so base-class code that builds
        /// instances gets the concrete message and not the generic base.
        /// </summary>
        protected override object NewObject() { return new NotifyNoticeInfoREQ(); }
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public NoticeInfos NoticeInfosGroup
        {
            // A group is stored in the slot as an object and cast back on read, so a null slot
            // reads as null. The setter assigns the slot directly rather than through
            // SetStaticFieldValue, because a group is not a single typed value.
            get { return (NoticeInfos)StaticFields[5]; }
            set { StaticFields[5] = value; }
        }
        [DataContract(Namespace = SerializeHelper.ProtocolNamespace)]
        public sealed class NoticeInfos : QUABETRO.Group<NoticeInfos.NoticeInfosItem>
        {
            /// <summary>
            /// This hides the base TAGNUM with the group's own tag number; each item constructor
            /// below passes the same tag to its base.
            /// </summary>
            public new static readonly QUABETRO.Tag TAGNUM = FieldNumbers.NoticeInfos;
            private static NoticeInfosItem item = new NoticeInfosItem();
            public NoticeInfos(): base(TAGNUM) {}
            protected override object NewObject() { return new NoticeInfos(); }
            [DataContract(Namespace = SerializeHelper.ProtocolNamespace)]
            public sealed class NoticeInfosItem : QUABETRO.GroupItem<NoticeInfosItem>
            {
                static NoticeInfosItem(){
                    // The same once-only registration as the message: four tags in a fixed order.
                    // The properties below index StaticFields as 0 to 3 to match that order, so
                    // adding or reordering a tag means renumbering the properties too.
                    lock(Component<NoticeInfosItem>.FieldTagNums.SyncRoot){
                        if(Component<NoticeInfosItem>.FieldTagNums.Count == 0){
                            Component<NoticeInfosItem>.FieldTagNums.AddRange(new List<UInt16>() { FieldNumbers.SerialNo, FieldNumbers.NoticeTitle, FieldNumbers.NoticeSectionText, FieldNumbers.NoticeSourcetype, });}}}
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public QUABETRO.Int64Field SerialNo
                {
                    get { return (QUABETRO.Int64Field)StaticFields[0]; }
                    // Scalar setters go through SetStaticFieldValue with the primitive type, here
                    // Int64, unlike the group setter, which stores the object as is.
                    set { SetStaticFieldValue<Int64>(0, value); }
                }
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public QUABETRO.StringField NoticeTitle
                {
                    get { return (QUABETRO.StringField)StaticFields[1]; }
                    set { SetStaticFieldValue<string>(1, value); }
                }
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public QUABETRO.StringField NoticeSectionText
                {
                    get { return (QUABETRO.StringField)StaticFields[2]; }
                    set { SetStaticFieldValue<string>(2, value); }
                }
                [DataMember(EmitDefaultValue = false, Order = 3)]
                public QUABETRO.Int32Field NoticeSourcetype
                {
                    get { return (QUABETRO.Int32Field)StaticFields[3]; }
                    set { SetStaticFieldValue<Int32>(3, value); }
                }
                public NoticeInfosItem() : base(NoticeInfos.TAGNUM) {}
                protected override object NewObject() { return new NoticeInfosItem(); }
            }
        }
    }
}
