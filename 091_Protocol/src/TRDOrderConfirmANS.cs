/*
 * Defines a sealed message type with code 40004. Its contents live in a slot array inherited from
 * BusinessMessage, with one typed property for each slot from 5 to 43. A static constructor fills
 * the type's shared tag list once: base tags first, then this message's own tags in slot order,
 * guarded by a lock and an empty check. Each property getter casts its slot to a concrete field
 * type. Every setter goes through SetStaticFieldValue except the final dynamic component's, which
 * writes its slot directly.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// The data contract namespace becomes part of the serialized names, so data written under one
    /// namespace value no longer matches the contract once it is changed.
    /// </summary>
    [DataContract(Namespace = "http://trading.example/Protocol")]
    public sealed class TRDOrderConfirmANS:BusinessMessage<TRDOrderConfirmANS>
    {
       /// <summary>
       /// Passed to the base constructor, so every instance built here carries this code. Because
       /// it is a public const, other assemblies compile its value in and must be rebuilt if it
       /// changes.
       /// </summary>
       public const uint MSGCODE = 40004;
           /// <summary>
           /// The runtime runs this once per closed generic type before first use. FieldTagNums is
           /// reached through Component&lt;TRDOrderConfirmANS&gt;, so this list belongs to this
           /// message type alone and not to other messages built on the same generic base.
           /// </summary>
           static TRDOrderConfirmANS()
       {
           // Locking SyncRoot serializes this block with any other code that locks the same
           // object. The cast is needed because SyncRoot is reachable only through the non-generic
           // ICollection interface.
           lock (((System.Collections.ICollection)QUABETRO.Component<TRDOrderConfirmANS>.FieldTagNums).SyncRoot)
           {
               // The empty check makes filling idempotent: if the list already holds tags, nothing
               // is added, so the tags are never appended twice for this type.
               if (QUABETRO.Component<TRDOrderConfirmANS>.FieldTagNums.Count == 0)
               {
                   // Base tags go in first so this message's own tags follow them. The properties
                   // below read slots 5 to 43 in the same order as the next list, OrigSerialNo at
                   // 5 through DynamicComponent at 43. Adding, removing or moving an entry there
                   // must be matched by the slot numbers and DataMember orders below.
                   QUABETRO.Component<TRDOrderConfirmANS>.FieldTagNums.AddRange(BusinessMessage<TRDOrderConfirmANS>.GetBaseFieldTags());
                   // Thirty-nine tags, one for each of the 39 properties below. The last comes
                   // from ReserveFieldNumbers rather than FieldNumbers and pairs with the
                   // DynamicComponent property.
                   QUABETRO.Component<TRDOrderConfirmANS>.FieldTagNums.AddRange(new List<ushort>
                   {
                      FieldNumbers.OrigSerialNo,
                      FieldNumbers.SerialNo,
                      FieldNumbers.ContractNo,
                      FieldNumbers.BatchSerialNo,
                      FieldNumbers.Source,
                      FieldNumbers.Channel,
                      FieldNumbers.ExchID,
                      FieldNumbers.InternalAcctId,
                      FieldNumbers.RegID,
                      FieldNumbers.LoginID,
                      FieldNumbers.OrderTime,
                      FieldNumbers.OrderPrice,
                      FieldNumbers.StkID,
                      FieldNumbers.StkName,
                      FieldNumbers.OrderQty,
                      FieldNumbers.TotalWithdrawQty,
                      FieldNumbers.TotalKnockQty,
                      FieldNumbers.BSType,
                      FieldNumbers.MktOrderFlag,
                      FieldNumbers.OrderTypeFlag,
                      FieldNumbers.OrderTypeDetailFlag,
                      FieldNumbers.OCFlag,
                      FieldNumbers.AuthCode,
                      FieldNumbers.StatusCode,
                      FieldNumbers.ErrCode,
                      FieldNumbers.ErrMsg,
                      FieldNumbers.OrderMode,
                      FieldNumbers.OccurTime,
                      FieldNumbers.ByPatchSerialNo,
                      FieldNumbers.F_MatchCondition,
                      FieldNumbers.F_OrderPriceType,
                      FieldNumbers.StopPrice,
                      FieldNumbers.OptionUsedAssureFlag,
                      FieldNumbers.F_hedgeFlag,
                      FieldNumbers.SequenceNo,
                      FieldNumbers.AppointNo,
                      FieldNumbers.TargetDeskId,
                      FieldNumbers.TargetRegId,
                      ReserveFieldNumbers.DynamicComponent,
                   });
               }
           }
       }

       /// <summary>
       /// Hands MSGCODE to the base so the code is fixed at construction. The slot array these
       /// properties read is inherited rather than built here.
       /// </summary>
       public TRDOrderConfirmANS() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a fresh instance through the public constructor, so it gets MSGCODE like any
        /// other. No field value of this instance is carried over by this method.
        /// </summary>
        protected override object NewObject()
        {
               return new TRDOrderConfirmANS();
        }

  	   	 /// <summary>
  	   	 /// EmitDefaultValue=false makes the data contract serializer skip this member when it is
  	   	 /// null. Order uses the same number as the slot, so serialized member order follows slot
  	   	 /// order, 5 first and 43 last.
  	   	 /// </summary>
  	   	 [DataMember(EmitDefaultValue=false,Order = 5)]
        public QUABETRO.Int64Field OrigSerialNo
        {
            get
            {
                // The explicit cast yields null for an empty slot and throws InvalidCastException
                // if the slot holds another field type. Each slot must therefore hold exactly the
                // type its property names.
                return (QUABETRO.Int64Field)StaticFields[5];
            }
            set
            {
                // Writes through the base helper rather than into the array, unlike the
                // DynamicComponent setter at the end. The index here must stay equal to the one
                // the getter reads.
                base.SetStaticFieldValue(5, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 6)]
        public QUABETRO.Int64Field SerialNo
        {
            get
            {
                return (QUABETRO.Int64Field)StaticFields[6];
            }
            set
            {
                base.SetStaticFieldValue(6, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 7)]
        public QUABETRO.StringField ContractNo
        {
            get
            {
                // Slot 7 must hold a StringField. If other code puts a different field type there,
                // the failure shows up here on read, not where the value was stored.
                return (QUABETRO.StringField)StaticFields[7];
            }
            set
            {
                base.SetStaticFieldValue(7, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 8)]
        public QUABETRO.Int64Field BatchSerialNo
        {
            get
            {
                return (QUABETRO.Int64Field)StaticFields[8];
            }
            set
            {
                base.SetStaticFieldValue(8, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 9)]
        public QUABETRO.CharField Source
        {
            get
            {
                // Slot 9 is a CharField, as are slots 10, 11, 22, 23 and 26. A wrong field type in
                // any of them fails only when its getter casts.
                return (QUABETRO.CharField)StaticFields[9];
            }
            set
            {
                base.SetStaticFieldValue(9, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 10)]
        public QUABETRO.CharField Channel
        {
            get
            {
                return (QUABETRO.CharField)StaticFields[10];
            }
            set
            {
                base.SetStaticFieldValue(10, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 11)]
        public QUABETRO.CharField ExchID
        {
            get
            {
                return (QUABETRO.CharField)StaticFields[11];
            }
            set
            {
                base.SetStaticFieldValue(11, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 12)]
        public QUABETRO.Int64Field InternalAcctId
        {
            get
            {
                // Slot 12 is an Int64Field like the serial numbers around it. A getter with a
                // mismatched cast compiles fine and fails only at run time.
                return (QUABETRO.Int64Field)StaticFields[12];
            }
            set
            {
                base.SetStaticFieldValue(12, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 13)]
        public QUABETRO.StringField RegID
        {
            get
            {
                return (QUABETRO.StringField)StaticFields[13];
            }
            set
            {
                base.SetStaticFieldValue(13, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 14)]
        public QUABETRO.StringField LoginID
        {
            get
            {
                return (QUABETRO.StringField)StaticFields[14];
            }
            set
            {
                base.SetStaticFieldValue(14, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 15)]
        public QUABETRO.Int64Field OrderTime
        {
            get
            {
                // Slot 15 holds a time value as an Int64Field, the same type used for OccurTime in
                // slot 32.
                return (QUABETRO.Int64Field)StaticFields[15];
            }
            set
            {
                base.SetStaticFieldValue(15, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 16)]
        public QUABETRO.DoubleField OrderPrice
        {
            get
            {
                // Slot 16 holds a DoubleField, so the price is a binary floating-point value.
                // Comparing or summing prices read here is subject to double rounding, and 0.1
                // plus 0.2 does not equal 0.3 exactly.
                return (QUABETRO.DoubleField)StaticFields[16];
            }
            set
            {
                base.SetStaticFieldValue(16, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 17)]
        public QUABETRO.StringField StkID
        {
            get
            {
                return (QUABETRO.StringField)StaticFields[17];
            }
            set
            {
                base.SetStaticFieldValue(17, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 18)]
        public QUABETRO.StringField StkName
        {
            get
            {
                return (QUABETRO.StringField)StaticFields[18];
            }
            set
            {
                base.SetStaticFieldValue(18, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 19)]
        public QUABETRO.Int64Field OrderQty
        {
            get
            {
                // Quantities in slots 19, 20 and 21 are all Int64Field, so arithmetic among them
                // needs no conversion.
                return (QUABETRO.Int64Field)StaticFields[19];
            }
            set
            {
                base.SetStaticFieldValue(19, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 20)]
        public QUABETRO.Int64Field TotalWithdrawQty
        {
            get
            {
                return (QUABETRO.Int64Field)StaticFields[20];
            }
            set
            {
                base.SetStaticFieldValue(20, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 21)]
        public QUABETRO.Int64Field TotalKnockQty
        {
            get
            {
                return (QUABETRO.Int64Field)StaticFields[21];
            }
            set
            {
                base.SetStaticFieldValue(21, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 22)]
        public QUABETRO.CharField BSType
        {
            get
            {
                return (QUABETRO.CharField)StaticFields[22];
            }
            set
            {
                base.SetStaticFieldValue(22, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 23)]
        public QUABETRO.CharField MktOrderFlag
        {
            get
            {
                return (QUABETRO.CharField)StaticFields[23];
            }
            set
            {
                base.SetStaticFieldValue(23, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 24)]
        public QUABETRO.StringField OrderTypeFlag
        {
            get
            {
                return (QUABETRO.StringField)StaticFields[24];
            }
            set
            {
                base.SetStaticFieldValue(24, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 25)]
        public QUABETRO.StringField OrderTypeDetailFlag
        {
            get
            {
                return (QUABETRO.StringField)StaticFields[25];
            }
            set
            {
                base.SetStaticFieldValue(25, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 26)]
        public QUABETRO.CharField OCFlag
        {
            get
            {
                return (QUABETRO.CharField)StaticFields[26];
            }
            set
            {
                base.SetStaticFieldValue(26, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 27)]
        public QUABETRO.StringField AuthCode
        {
            get
            {
                return (QUABETRO.StringField)StaticFields[27];
            }
            set
            {
                base.SetStaticFieldValue(27, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 28)]
        public QUABETRO.StringField StatusCode
        {
            get
            {
                return (QUABETRO.StringField)StaticFields[28];
            }
            set
            {
                base.SetStaticFieldValue(28, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 29)]
        public QUABETRO.StringField ErrCode
        {
            get
            {
                return (QUABETRO.StringField)StaticFields[29];
            }
            set
            {
                base.SetStaticFieldValue(29, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 30)]
        public QUABETRO.StringField ErrMsg
        {
            get
            {
                return (QUABETRO.StringField)StaticFields[30];
            }
            set
            {
                base.SetStaticFieldValue(30, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 31)]
        public QUABETRO.Int32Field OrderMode
        {
            get
            {
                // Slot 31 is an Int32Field, narrower than the Int64 slots nearby. A value assigned
                // from an Int64 source must fit in 32 bits.
                return (QUABETRO.Int32Field)StaticFields[31];
            }
            set
            {
                base.SetStaticFieldValue(31, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 32)]
        public QUABETRO.Int64Field OccurTime
        {
            get
            {
                return (QUABETRO.Int64Field)StaticFields[32];
            }
            set
            {
                base.SetStaticFieldValue(32, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 33)]
        public QUABETRO.Int64Field ByPatchSerialNo
        {
            get
            {
                return (QUABETRO.Int64Field)StaticFields[33];
            }
            set
            {
                base.SetStaticFieldValue(33, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 34)]
        public QUABETRO.StringField F_MatchCondition
        {
            get
            {
                return (QUABETRO.StringField)StaticFields[34];
            }
            set
            {
                base.SetStaticFieldValue(34, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 35)]
        public QUABETRO.StringField F_OrderPriceType
        {
            get
            {
                return (QUABETRO.StringField)StaticFields[35];
            }
            set
            {
                base.SetStaticFieldValue(35, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 36)]
        public QUABETRO.DoubleField StopPrice
        {
            get
            {
                // Slot 36 is the second DoubleField after OrderPrice in slot 16, with the same
                // rounding behaviour.
                return (QUABETRO.DoubleField)StaticFields[36];
            }
            set
            {
                base.SetStaticFieldValue(36, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 37)]
        public QUABETRO.Int16Field OptionUsedAssureFlag
        {
            get
            {
                // Slot 37 is the only Int16Field in this message, so values outside -32768 to
                // 32767 cannot be stored in it.
                return (QUABETRO.Int16Field)StaticFields[37];
            }
            set
            {
                base.SetStaticFieldValue(37, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 38)]
        public QUABETRO.StringField F_hedgeFlag
        {
            get
            {
                return (QUABETRO.StringField)StaticFields[38];
            }
            set
            {
                base.SetStaticFieldValue(38, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 39)]
        public QUABETRO.Int32Field SequenceNo
        {
            get
            {
                // Slot 39 is an Int32Field like OrderMode in slot 31. Its cast must match that
                // type, not the Int64 used for the serial numbers.
                return (QUABETRO.Int32Field)StaticFields[39];
            }
            set
            {
                base.SetStaticFieldValue(39, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 40)]
        public QUABETRO.StringField AppointNo
        {
            get
            {
                return (QUABETRO.StringField)StaticFields[40];
            }
            set
            {
                base.SetStaticFieldValue(40, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 41)]
        public QUABETRO.StringField TargetDeskId
        {
            get
            {
                return (QUABETRO.StringField)StaticFields[41];
            }
            set
            {
                base.SetStaticFieldValue(41, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 42)]
        public QUABETRO.StringField TargetRegId
        {
            get
            {
                // Slot 42 is the last typed field slot. Slot 43 after it is reserved for the
                // dynamic component that pairs with the reserve tag.
                return (QUABETRO.StringField)StaticFields[42];
            }
            set
            {
                base.SetStaticFieldValue(42, value);
            }
        }

  	   	 [DataMember(EmitDefaultValue=false,Order = 43)]
        public QUABETRO.DynamicComponent DynamicComponent
        {
            get
            {
                // The only slot cast to DynamicComponent. It has the highest Order, 43, so it is
                // serialized after every fixed field.
                return (QUABETRO.DynamicComponent)StaticFields[43];
            }
            set
            {
                // Assigns the array slot directly, bypassing the SetStaticFieldValue call that
                // every other setter uses. Whatever that helper does for the other fields does not
                // happen for this one, and null can be stored here as given.
                StaticFields[43] = value;
            }
        }


    }
}
