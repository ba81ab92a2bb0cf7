/*
 * Stores a long as 8 raw bytes after an optional 2-byte tag, with Int64.MaxValue as the null
 * marker. Besides reading and writing that layout, it converts implicitly to long, long? and
 * double, and explicitly to int, keeping the low 32 bits. Instances are taken from the pool by
 * GetObject and returned by Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace QUABETRO
{
    [DebuggerNonUserCode]
    public sealed class Int64Field : Field<Int64>
    {
        /// <summary>
        /// Shared null instance returned by GetNullObject.
        /// </summary>
        internal readonly static Int64Field NullValue = new Int64Field() { isNull = true };

        public Int64Field()
            : this(0)
        {
        }

        public Int64Field(Tag tag)
            : this(tag == null ? (ushort)0 : tag.Num)
        {
        }

        public Int64Field(ushort tag)
            : base(tag, 0L)
        {
        }

        public Int64Field(ushort tag, long value)
            : base(tag, value)
        {
        }

        internal override int FieldDataLength
        {
            get { return 8; }
        }

        public override void ReadXml(XmlReader reader)
        {
            string value = reader.ReadString();
            if (string.IsNullOrEmpty(value)) return;
            // Empty XML text keeps the current value; other text goes through long.Parse.
            Value = long.Parse(value);
        }

        internal override FieldBase GetNullObject()
        {
            return NullValue;
        }

        protected internal override object NewObject()
        {
            return GetObject();
        }

        public static Int64Field GetObject()
        {
            ObjectPool<Int64Field> pool = ObjectPool<Int64Field>.Instance;
            if (pool != null) return pool.GetOne();
            return new Int64Field();
        }

        public override void SetValue(object value)
        {
            Value = Convert.ToInt64(value);
        }

        public static implicit operator Int64Field(long value)
        {
            var rtn = GetObject();
            rtn.Value = value;
            return rtn;
        }

        public static implicit operator Int64(Int64Field value)
        {
            // A null reference reads as 0.
            return (object)value == null ? 0 : value.Value;
        }

        public static implicit operator Nullable<Int64>(Int64Field value)
        {
            // A null reference reads as null; any instance gives its Value.
            return (object)value == null ? null : value.Value;
        }

        /// <summary>
        /// Lets the field be used where a double is expected; values beyond 2^53 lose precision in
        /// the conversion.
        /// </summary>
        public static implicit operator double(Int64Field value)
        {
            return (object)value == null ? 0 : value.Value;
        }

        /// <summary>
        /// Marked Obsolete so that each caller is warned the upper 32 bits are dropped.
        /// </summary>
        [Obsolete("注意：Int64向Int32转换，可能导致截位！！！")]
        public static explicit operator Int32(Int64Field value)
        {
            if (value == null) return 0;
            // Shifting left then arithmetically right by 32 keeps the low 32 bits with bit 31 as
            // the sign: 0x100000005 gives 5, and 0xFFFFFFFF gives -1.
            return (Int32)(value.Value << 32 >> 32);
        }

        public override int GetLength(bool includeTag)
        {
            int length = FieldDataLength;
            // The size is fixed: 8 bytes, or 10 bytes with the tag.
            return (includeTag ? 2 : 0) + length;
        }

        public override int ReadFromBuffer(byte[] buff, int index, bool includeTag)
        {
            int offset = index;
            if (includeTag)
            {
                TagNum = Tag.ReadFromBuffer(buff, offset);
                offset += 2;
            }
            // Returns the negative shortfall if fewer than 8 bytes remain after the tag.
            if (buff.Length < offset + FieldDataLength) return buff.Length - (offset + FieldDataLength);
            unsafe
            {
                fixed (byte* d = &buff[offset])
                {
                    // Reads the 8 bytes as a long through a pinned pointer, in the machine's byte
                    // order.
                    Value = *((Int64*)d);
                }
            }
            offset += FieldDataLength;
            // Int64.MaxValue is the null marker, so a stored value equal to it reads back as null.
            isNull = (Value == Int64.MaxValue);
            return offset - index;
        }

        internal override void WriteToStream(BinaryWriter bw, bool includeTag)
        {
            if (includeTag) bw.Write(TagNum);
            // A null field is written as Int64.MaxValue so that the reader above restores it as
            // null.
            bw.Write(isNull ? Int64.MaxValue : Value);
        }

        public override object Clone()
        {
            // isNull is copied in the initializer, because the constructor does not take it.
            return new Int64Field(TagNum, Value) { isNull = isNull };
        }

        public override void Dispose()
        {
            base.Dispose();
            ObjectPool<Int64Field> pool = ObjectPool<Int64Field>.Instance;
            if (pool != null) pool.PutOne(this);
        }
    }
}
