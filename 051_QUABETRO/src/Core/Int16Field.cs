using System;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace QUABETRO
{
    /// <summary>
    /// A two-byte signed field whose null marker is Int16.MaxValue.
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class Int16Field : Field<Int16>
    {
        /// <summary>
        /// This one instance is returned by every GetNullObject call, so it is shared by all
        /// callers.
        /// </summary>
        internal readonly static Int16Field NullValue = new Int16Field() { isNull = true };

        public Int16Field()
            : this(0)
        {
        }

        public Int16Field(Tag tag)
            : this(tag == null ? (ushort)0 : tag.Num)
        {
        }

        public Int16Field(ushort tag)
            : base(tag, default(Int16))
        {
        }

        public Int16Field(ushort tag, Int16 value)
            : base(tag, value)
        {
        }

        internal override int FieldDataLength
        {
            get { return 2; }
        }

        public override void ReadXml(XmlReader reader)
        {
            string value = reader.ReadString();
            if (string.IsNullOrEmpty(value)) return;
            // Int16.Parse throws FormatException for non-numeric text and OverflowException
            // outside -32768..32767.
            Value = Int16.Parse(value);
        }

        internal override FieldBase GetNullObject()
        {
            return NullValue;
        }

        protected internal override object NewObject()
        {
            return GetObject();
        }

        public static Int16Field GetObject()
        {
            ObjectPool<Int16Field> pool = ObjectPool<Int16Field>.Instance;
            // Without a pool instance, each call allocates a new field.
            if (pool != null) return pool.GetOne();
            return new Int16Field();
        }

        public override void SetValue(object value)
        {
            // Fractions round to the nearest integer, with ties going to even. Values outside
            // -32768..32767 throw OverflowException.
            Value = Convert.ToInt16(value);
        }

        public static implicit operator Int16Field(Int16 value)
        {
            var rtn = GetObject();
            rtn.Value = value;
            return rtn;
        }

        public static implicit operator Int16(Int16Field value)
        {
            // A null reference converts to 0 instead of throwing.
            return (object)value == null ? default(Int16) : value.Value;
        }

        public override int GetLength(bool includeTag)
        {
            // A 2-byte tag plus 2 data bytes gives 4 bytes with the tag and 2 without.
            return (includeTag ? 2 : 0) + FieldDataLength;
        }

        public override int ReadFromBuffer(byte[] buff, int index, bool includeTag)
        {
            int offset = index;
            if (includeTag)
            {
                TagNum = Tag.ReadFromBuffer(buff, offset);
                offset += 2;
            }
            // A short buffer returns the missing byte count as a negative number.
            if (buff.Length < offset + FieldDataLength) return buff.Length - (offset + FieldDataLength);
            Value = BitConverter.ToInt16(buff, offset);
            offset += FieldDataLength;
            // Null is decided from the value read, so 32767 always reads back as null and cannot
            // be carried as a value.
            isNull = (Value == Int16.MaxValue);
            return offset - index;
        }

        internal override void WriteToStream(BinaryWriter bw, bool includeTag)
        {
            if (includeTag) bw.Write(TagNum);
            // Null writes Int16.MaxValue, the same marker ReadFromBuffer tests for.
            bw.Write(isNull ? Int16.MaxValue : Value);
        }

        public override object Clone()
        {
            // A clone is always newly allocated, not pooled, and it keeps the null flag.
            return new Int16Field(TagNum, Value) { isNull = isNull };
        }

        public override void Dispose()
        {
            // Base cleanup runs before the object goes back to the pool for reuse.
            base.Dispose();
            ObjectPool<Int16Field> pool = ObjectPool<Int16Field>.Instance;
            if (pool != null) pool.PutOne(this);
        }
    }
}
