/*
 * Defines the security information push message with code 90003001. Its own fields are a
 * last-modify time at slot 5 and a repeating group of security items at slot 6, both after the
 * base slots. The static constructor fills the shared tag list once. Base tags come first, then
 * LastModifyTime, then the group tag, and that order matches the slot numbers the properties use.
 * Each nested item registers exchange, security code, type and delivery-days tags and keeps their
 * values at positions 0 to 3.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    ///  名称:证券信息推送
    /// 代码:90003001
    /// </summary>
    [DataContract(Namespace = SerializeHelper.ProtocolNamespace)]
    public sealed class NotifyStockInfoREQ:BusinessMessage<NotifyStockInfoREQ>
    {
        /// <summary>
        ///  名称:证券信息推送
        /// </summary>
        public const UInt32 MSGCODE = 90003001;
        static NotifyStockInfoREQ(){
            lock(Component<NotifyStockInfoREQ>.FieldTagNums.SyncRoot){
                if(Component<NotifyStockInfoREQ>.FieldTagNums.Count == 0){
                    // The base tags must be added before the message's own tags. Slots 5 and 6
                    // below assume LastModifyTime and StockInfoGroup follow them in that order.
                    Component<NotifyStockInfoREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<NotifyStockInfoREQ>.FieldTagNums.AddRange(new List<UInt16>() { FieldNumbers.LastModifyTime, FieldNumbers.StockInfoGroup, });}}}
        /// <summary>
        ///  名称:证券信息推送
        /// </summary>
        public NotifyStockInfoREQ():base(MSGCODE){}
        /// <summary>
        /// Gives base code a fresh, empty instance of the concrete sealed type.
        /// </summary>
        protected override object NewObject() { return new NotifyStockInfoREQ(); }
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.Int64Field LastModifyTime
        {
            get { return (QUABETRO.Int64Field)StaticFields[5]; }
            // Stored through SetStaticFieldValue as an Int64. The getter casts the slot back to
            // Int64Field.
            set { SetStaticFieldValue<Int64>(5, value); }
        }
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public StockInfoGroup StockInfoGroupGroup
        {
            get { return (StockInfoGroup)StaticFields[6]; }
            // The group object goes straight into slot 6. It is read back by a cast, so an unset
            // group reads as null.
            set { StaticFields[6] = value; }
        }
        [DataContract(Namespace = SerializeHelper.ProtocolNamespace)]
        public sealed class StockInfoGroup : QUABETRO.Group<StockInfoGroup.StockInfoGroupItem>
        {
            /// <summary>
            /// Hides the base TAGNUM. Items pass this tag to their base constructor, which ties
            /// each item to this group.
            /// </summary>
            public new static readonly QUABETRO.Tag TAGNUM = FieldNumbers.StockInfoGroup;
            private static StockInfoGroupItem item = new StockInfoGroupItem();
            public StockInfoGroup(): base(TAGNUM) {}
            protected override object NewObject() { return new StockInfoGroup(); }
            [DataContract(Namespace = SerializeHelper.ProtocolNamespace)]
            public sealed class StockInfoGroupItem : QUABETRO.GroupItem<StockInfoGroupItem>
            {
                static StockInfoGroupItem(){
                    // Registers the item's four tags once under the lock. Their order fixes
                    // StaticFields positions 0 to 3, so reordering the list changes which property
                    // reads which value.
                    lock(Component<StockInfoGroupItem>.FieldTagNums.SyncRoot){
                        if(Component<StockInfoGroupItem>.FieldTagNums.Count == 0){
                            Component<StockInfoGroupItem>.FieldTagNums.AddRange(new List<UInt16>() { FieldNumbers.ExchID, FieldNumbers.StkID, FieldNumbers.StkType, FieldNumbers.StkDeliveryDays, });}}}
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public QUABETRO.CharField ExchID
                {
                    get { return (QUABETRO.CharField)StaticFields[0]; }
                    // ExchID is a single-character field, stored as char.
                    set { SetStaticFieldValue<char>(0, value); }
                }
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public QUABETRO.StringField StkID
                {
                    get { return (QUABETRO.StringField)StaticFields[1]; }
                    set { SetStaticFieldValue<string>(1, value); }
                }
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public QUABETRO.StringField StkType
                {
                    get { return (QUABETRO.StringField)StaticFields[2]; }
                    set { SetStaticFieldValue<string>(2, value); }
                }
                [DataMember(EmitDefaultValue = false, Order = 3)]
                public QUABETRO.Int16Field StkDeliveryDays
                {
                    get { return (QUABETRO.Int16Field)StaticFields[3]; }
                    // StkDeliveryDays is held as a 16-bit integer.
                    set { SetStaticFieldValue<Int16>(3, value); }
                }
                public StockInfoGroupItem() : base(StockInfoGroup.TAGNUM) {}
                protected override object NewObject() { return new StockInfoGroupItem(); }
            }
        }
    }
}
