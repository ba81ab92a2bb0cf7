using System;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace QUABETRO
{
    /// <summary>
    /// A four-byte signed field whose null marker is Int32.MaxValue.
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class Int32Field : Field<Int32>
    {
        /// <summary>
        /// This one instance is returned by every GetNullObject call, so it is shared by all
        /// callers.
        /// </summary>
        internal readonly static Int32Field NullValue = new Int32Field() { isNull = true };

        public Int32Field()
            : this(0)
        {
        }

        public Int32Field(Tag tag)
            : this(tag == null ? (ushort)0 : tag.Num)
        {
        }

        public Int32Field(ushort tag)
            : base(tag, default(Int32))
        {
        }

        public Int32Field(ushort tag, Int32 value)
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
            // Int32.Parse throws FormatException for non-numeric text and OverflowException
            // outside the Int32 range.
            Value = Int32.Parse(value);
        }

        internal override FieldBase GetNullObject()
        {
            return NullValue;
        }

        protected internal override object NewObject()
        {
            return GetObject();
        }

        public static Int32Field GetObject()
        {
            ObjectPool<Int32Field> pool = ObjectPool<Int32Field>.Instance;
            // Without a pool instance, each call allocates a new field.
            if (pool != null) return pool.GetOne();
            return new Int32Field();
        }

        public override void SetValue(object value)
        {
            // Fractions round to the nearest integer, with ties going to even. Values outside the
            // Int32 range throw OverflowException.
            Value = Convert.ToInt32(value);
        }

        public static implicit operator Int32Field(Int32 value)
        {
            var rtn = GetObject();
            rtn.Value = value;
            return rtn;
        }

        public static implicit operator Int32(Int32Field value)
        {
            // A null reference converts to 0 instead of throwing.
            return (object)value == null ? default(Int32) : value.Value;
        }

        public override int GetLength(bool includeTag)
        {
            // A 2-byte tag plus 4 data bytes gives 6 bytes with the tag and 4 without.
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
            Value = BitConverter.ToInt32(buff, offset);
            offset += FieldDataLength;
            // Null is decided from the value read, so 2147483647 always reads back as null and
            // cannot be carried as a value.
            isNull = (Value == Int32.MaxValue);
            return offset - index;
        }

        internal override void WriteToStream(BinaryWriter bw, bool includeTag)
        {
            if (includeTag) bw.Write(TagNum);
            // Null writes Int32.MaxValue, the same marker ReadFromBuffer tests for.
            bw.Write(isNull ? Int32.MaxValue : Value);
        }

        public override object Clone()
        {
            // A clone is always newly allocated, not pooled, and it keeps the null flag.
            return new Int32Field(TagNum, Value) { isNull = isNull };
        }

        public override void Dispose()
        {
            // Base cleanup runs before the object goes back to the pool for reuse.
            base.Dispose();
            ObjectPool<Int32Field> pool = ObjectPool<Int32Field>.Instance;
            if (pool != null) pool.PutOne(this);
        }
    }
}
