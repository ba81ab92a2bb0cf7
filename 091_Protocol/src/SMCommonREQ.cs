/*
 * Defines the routine Service Manager request with code 1001001. It carries an action name at slot
 * 5 and a binary parameter block at slot 6. The static constructor adds the base tags and then
 * these two tags, in that order, once per type, guarded by a lock and an empty-list check.
 * SMCommonANS, whose code is one higher, carries the reply.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// SM（Service Manager）对运维通道的常规请求
    ///代码:1001001
    /// </summary>
    [DataContract(Namespace = SerializeHelper.ProtocolNamespace)]
    public sealed class SMCommonREQ:BusinessMessage<SMCommonREQ>
    {
        /// <summary>
        /// SM（Service Manager）对运维通道的常规请求
        /// </summary>
        public const UInt32 MSGCODE = 1001001;
        static SMCommonREQ(){
            lock(Component<SMCommonREQ>.FieldTagNums.SyncRoot){
                if(Component<SMCommonREQ>.FieldTagNums.Count == 0){
                    // Appending SMReqAction before SMReqParameterStr matches the slot numbers 5
                    // and 6 used below. Swapping them would swap what the properties read.
                    Component<SMCommonREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<SMCommonREQ>.FieldTagNums.AddRange(new List<UInt16>() { FieldNumbers.SMReqAction, FieldNumbers.SMReqParameterStr, });}}}
        /// <summary>
        /// SM（Service Manager）对运维通道的常规请求
        /// </summary>
        public SMCommonREQ():base(MSGCODE){}
        protected override object NewObject() { return new SMCommonREQ(); }
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.StringField SMReqAction
        {
            get { return (QUABETRO.StringField)StaticFields[5]; }
            // The action is stored as a plain string value.
            set { SetStaticFieldValue<string>(5, value); }
        }
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public QUABETRO.LongBinaryField SMReqParameterStr
        {
            get { return (QUABETRO.LongBinaryField)StaticFields[6]; }
            // Parameters travel as a byte array in a long binary field, not as a string.
            set { SetStaticFieldValue<byte[]>(6, value); }
        }
    }
}
