/*
 * Stores a uint as 4 raw bytes after an optional 2-byte tag, with uint.MaxValue reserved as the
 * null marker. WriteToStream produces that layout and ReadFromBuffer consumes it. Implicit
 * conversions go to and from uint, and instances are pooled through GetObject and Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace QUABETRO
{
    [DebuggerNonUserCode]
    public sealed class UInt32Field : Field<UInt32>
    {
        /// <summary>
        /// Shared null instance returned by GetNullObject.
        /// </summary>
        internal readonly static UInt32Field NullValue = new UInt32Field() { isNull = true };

        public UInt32Field()
            : this(0)
        {
        }

        public UInt32Field(Tag tag)
            : this(tag == null ? (ushort)0 : tag.Num)
        {
        }

        public UInt32Field(ushort tag)
            : base(tag, 0U)
        {
        }

        public UInt32Field(ushort tag, uint value)
            : base(tag, value)
        {
        }

        internal override int FieldDataLength
        {
            get { return 4; }
        }

        public override void ReadXml(XmlReader reader)
        {
            string value = reader.ReadString();
            if (string.IsNullOrEmpty(value)) return;
            // Empty XML text keeps the current value; other text goes through uint.Parse.
            Value = uint.Parse(value);
        }

        internal override FieldBase GetNullObject()
        {
            return NullValue;
        }

        protected internal override object NewObject()
        {
            return GetObject();
        }

        public static UInt32Field GetObject()
        {
            ObjectPool<UInt32Field> pool = ObjectPool<UInt32Field>.Instance;
            if (pool != null) return pool.GetOne();
            return new UInt32Field();
        }

        public override void SetValue(object value)
        {
            Value = Convert.ToUInt32(value);
        }

        public static implicit operator UInt32Field(uint value)
        {
            var rtn = GetObject();
            rtn.Value = value;
            return rtn;
        }

        public static implicit operator uint(UInt32Field value)
        {
            // A null reference reads as 0.
            return (object)value == null ? 0 : value.Value;
        }

        public override int GetLength(bool includeTag)
        {
            int length = FieldDataLength;
            // The size is fixed: 4 bytes, or 6 bytes with the tag.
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
            // If the buffer ends early, returns the negative count of missing bytes; with 2 of the
            // 4 bytes present, it returns -2.
            if (buff.Length < offset + FieldDataLength) return buff.Length - (offset + FieldDataLength);
            unsafe
            {
                fixed (byte* d = &buff[offset])
                {
                    // Reads the 4 bytes as a uint through a pinned pointer.
                    Value = *((uint*)d);
                }
            }
            offset += FieldDataLength;
            // uint.MaxValue means null, so a real value of 4294967295 reads back as null.
            isNull = (Value == uint.MaxValue);
            return offset - index;
        }

        internal override void WriteToStream(BinaryWriter bw, bool includeTag)
        {
            if (includeTag) bw.Write(TagNum);
            // Null is written as uint.MaxValue, matching the check in ReadFromBuffer.
            bw.Write(isNull ? uint.MaxValue : Value);
        }

        public override object Clone()
        {
            // isNull is copied in the initializer, because the constructor does not take it.
            return new UInt32Field(TagNum, Value) { isNull = isNull };
        }

        public override void Dispose()
        {
            base.Dispose();
            ObjectPool<UInt32Field> pool = ObjectPool<UInt32Field>.Instance;
            // Returns this instance to the pool, so it must not be used after Dispose.
            if (pool != null) pool.PutOne(this);
        }
    }
}
