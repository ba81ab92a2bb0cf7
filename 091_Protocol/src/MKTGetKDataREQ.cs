/*
 * Defines a request message with code 80087 that carries eight typed fields: a quotation source, a
 * security id, an action flag, an integer parameter, start and end sequence numbers, and begin and
 * end dates. The static constructor registers the field tags, base tags first. Each property reads
 * or writes a numbered StaticFields slot, starting at slot 5, in the same order as those tags.
 */
using System.Collections;
using System.Runtime.Serialization;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.tradevendor.example/Protocol")]
    public sealed class MKTGetKDataREQ : BusinessMessage<MKTGetKDataREQ>
    {
        public const uint MSGCODE = 80087;

        static MKTGetKDataREQ()
        {
            // The lock and the empty check mean tags are added only while the list is still empty.
            // If it already holds entries nothing is appended, so the same tags are never added a
            // second time.
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    
                    // These eight tags are listed in the same order as the properties that use
                    // slots 5 to 12.
                    FieldTagNums.AddRange(new List<ushort>
                    {
	                    FieldNumbers.QuotationSource,
                        FieldNumbers.StkID,
                        FieldNumbers.ActionFlag,
                        FieldNumbers.IntParam,
                        FieldNumbers.StartSeqNo,
                        FieldNumbers.EndSeqNo,
                        FieldNumbers.BeginDate,
                        FieldNumbers.EndDate
                    });
                }
            }
        }
        
        /// <summary>
        /// The message code is passed to the base constructor, so every instance is created with
        /// 80087.
        /// </summary>
        public MKTGetKDataREQ() : base(MSGCODE)
        {}
        
        /// <summary>
        /// Returns a new, empty instance of this exact type for the base class's NewObject hook.
        /// </summary>
        protected override object NewObject()
        {
            return new MKTGetKDataREQ();
        }
        
        /// <summary>
        /// With EmitDefaultValue = false, the data contract serializer skips this member while it
        /// is null. The getter's cast passes a null slot through as null and throws
        /// InvalidCastException if the slot holds another field type.
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public StringField QuotationSource
        {
            set
            {
                SetStaticFieldValue(5, value);
            }
            get
            {
                return (StringField) StaticFields[5]; 
            }
        }
        [DataMember(Order = 6, EmitDefaultValue = false)]
        public StringField StkID
        {
            set
            {
                SetStaticFieldValue(6, value);
            }
            get
            {
                return (StringField) StaticFields[6]; 
            }
        }
        [DataMember(Order = 7, EmitDefaultValue = false)]
        public CharField ActionFlag
        {
            set
            {
                SetStaticFieldValue(7, value);
            }
            get
            {
                return (CharField) StaticFields[7]; 
            }
        }
        [DataMember(Order = 8, EmitDefaultValue = false)]
        public Int32Field IntParam
        {
            set
            {
                SetStaticFieldValue(8, value);
            }
            get
            {
                return (Int32Field) StaticFields[8]; 
            }
        }
        [DataMember(Order = 9, EmitDefaultValue = false)]
        public Int32Field StartSeqNo
        {
            set
            {
                SetStaticFieldValue(9, value);
            }
            get
            {
                return (Int32Field) StaticFields[9]; 
            }
        }
        [DataMember(Order = 10, EmitDefaultValue = false)]
        public Int32Field EndSeqNo
        {
            set
            {
                SetStaticFieldValue(10, value);
            }
            get
            {
                return (Int32Field) StaticFields[10]; 
            }
        }
        [DataMember(Order = 11, EmitDefaultValue = false)]
        public Int64Field BeginDate
        {
            set
            {
                SetStaticFieldValue(11, value);
            }
            get
            {
                return (Int64Field) StaticFields[11]; 
            }
        }
        [DataMember(Order = 12, EmitDefaultValue = false)]
        public Int64Field EndDate
        {
            set
            {
                SetStaticFieldValue(12, value);
            }
            get
            {
                return (Int64Field) StaticFields[12]; 
            }
        }
    }
}
