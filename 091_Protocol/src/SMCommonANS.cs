/*
 * Defines the Service Manager reply with code 1001002, one above the routine request's code. Its
 * only own field is a binary response payload at slot 5, after the base slots. Tags are registered
 * once under a lock, with the base tags first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// SM（Service Manager）对运维通道的常规请求的回报
    ///代码:1001002
    /// </summary>
    [DataContract(Namespace = SerializeHelper.ProtocolNamespace)]
    public sealed class SMCommonANS:BusinessMessage<SMCommonANS>
    {
        /// <summary>
        /// SM（Service Manager）对运维通道的常规请求的回报
        /// </summary>
        public const UInt32 MSGCODE = 1001002;
        static SMCommonANS(){
            lock(Component<SMCommonANS>.FieldTagNums.SyncRoot){
                if(Component<SMCommonANS>.FieldTagNums.Count == 0){
                    // Base tags go in before SMResponseStr, which is why the property below uses
                    // slot 5.
                    Component<SMCommonANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<SMCommonANS>.FieldTagNums.AddRange(new List<UInt16>() { FieldNumbers.SMResponseStr, });}}}
        /// <summary>
        /// SM（Service Manager）对运维通道的常规请求的回报
        /// </summary>
        public SMCommonANS():base(MSGCODE){}
        protected override object NewObject() { return new SMCommonANS(); }
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.LongBinaryField SMResponseStr
        {
            get { return (QUABETRO.LongBinaryField)StaticFields[5]; }
            // The response is a long binary field set as a byte array, so any text or structure
            // inside it is left to the caller.
            set { SetStaticFieldValue<byte[]>(5, value); }
        }
    }
}
