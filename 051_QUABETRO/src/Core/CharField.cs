/*
 * Holds one character cut down to a single byte on the wire, with an optional two-byte tag ahead
 * of it and 0xFF as the null marker. Instances are taken from the pool in GetObject and returned
 * in Dispose when ObjectPool<CharField>.Instance exists; otherwise plain new objects are used.
 * Reads and writes mirror each other, so a field written with a tag must be read with includeTag
 * set.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace QUABETRO
{
    /// <summary>
    /// A one-byte character field (one byte on the wire); the null marker is 0xFF.
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class CharField : Field<Char>
    {
        internal readonly static CharField NullValue = new CharField() { isNull = true };

        public CharField()
            : this(0)
        {
        }

        public CharField(Tag tag)
            : this(tag == null ? (ushort)0 : tag.Num)
        {
        }

        public CharField(ushort tag)
            : base(tag, default(Char))
        {
        }

        public CharField(ushort tag, Char value)
            : base(tag, value)
        {
        }

        internal override int FieldDataLength
        {
            get { return 1; }
        }

        public override void ReadXml(XmlReader reader)
        {
            string value = reader.ReadString();
            if (string.IsNullOrEmpty(value)) return;
            // Char.Parse accepts exactly one character; a longer string throws FormatException,
            // while an empty one leaves Value unchanged.
            Value = Char.Parse(value);
        }

        internal override FieldBase GetNullObject()
        {
            return NullValue;
        }

        protected internal override object NewObject()
        {
            return GetObject();
        }

        public static CharField GetObject()
        {
            ObjectPool<CharField> pool = ObjectPool<CharField>.Instance;
            if (pool != null) return pool.GetOne();
            return new CharField();
        }

        public override void SetValue(object value)
        {
            Value = Convert.ToChar(value);
        }

        public static implicit operator CharField(Char value)
        {
            var rtn = GetObject();
            rtn.Value = value;
            return rtn;
        }

        public static implicit operator Char(CharField value)
        {
            // A null reference converts to the zero character.
            return (object)value == null ? default(Char) : value.Value;
        }

        public override int GetLength(bool includeTag)
        {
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
            if (buff.Length < offset + FieldDataLength) return buff.Length - (offset + FieldDataLength);
            // The byte widens straight to a char, so only codes 0 to 255 come back, and 0xFF also
            // marks the field null on the next line.
            Value = (char)buff[offset];
            isNull = (buff[offset] == byte.MaxValue);
            offset += FieldDataLength;
            return offset - index;
        }

        internal override void WriteToStream(BinaryWriter bw, bool includeTag)
        {
            if (includeTag) bw.Write(TagNum);
            // The cast keeps only the low byte: a char of 0x141 is written as 0x41. Null writes
            // 0xFF.
            bw.Write(isNull ? byte.MaxValue : (byte)Value);
        }

        public override object Clone()
        {
            // Makes an unpooled copy that keeps the tag, value and null state.
            return new CharField(TagNum, Value) { isNull = isNull };
        }

        public override void Dispose()
        {
            base.Dispose();
            ObjectPool<CharField> pool = ObjectPool<CharField>.Instance;
            if (pool != null) pool.PutOne(this);
        }
    }
}
