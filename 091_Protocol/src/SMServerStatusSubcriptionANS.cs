/*
 * Defines the server status subscription message with code 1001012. Its one own field, a binary
 * status payload, sits at slot 5 after the base slots. Tag registration runs once per type under a
 * lock and an empty-list check, with the base tags first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 服务器状态订阅消息
    ///代码:1001012
    /// </summary>
    [DataContract(Namespace = SerializeHelper.ProtocolNamespace)]
    public sealed class SMServerStatusSubcriptionANS:BusinessMessage<SMServerStatusSubcriptionANS>
    {
        /// <summary>
        /// 服务器状态订阅消息
        /// </summary>
        public const UInt32 MSGCODE = 1001012;
        static SMServerStatusSubcriptionANS(){
            lock(Component<SMServerStatusSubcriptionANS>.FieldTagNums.SyncRoot){
                if(Component<SMServerStatusSubcriptionANS>.FieldTagNums.Count == 0){
                    Component<SMServerStatusSubcriptionANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<SMServerStatusSubcriptionANS>.FieldTagNums.AddRange(new List<UInt16>() { FieldNumbers.SMServerStatusStr, });}}}
        /// <summary>
        /// 服务器状态订阅消息
        /// </summary>
        public SMServerStatusSubcriptionANS():base(MSGCODE){}
        /// <summary>
        /// Returns a fresh, empty instance of this sealed type.
        /// </summary>
        protected override object NewObject() { return new SMServerStatusSubcriptionANS(); }
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.LongBinaryField SMServerStatusStr
        {
            get { return (QUABETRO.LongBinaryField)StaticFields[5]; }
            // The status payload is set as a byte array through SetStaticFieldValue and read back
            // by casting the slot to LongBinaryField.
            set { SetStaticFieldValue<byte[]>(5, value); }
        }
    }
}
