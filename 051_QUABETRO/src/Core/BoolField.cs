/*
 * Holds one boolean in a single wire byte, with an optional two-byte tag before it, and a separate
 * null state written as 0xFF. Instances come from ObjectPool<BoolField> when that pool exists and
 * go back to it in Dispose; Clone and the constructors make fresh ones. ReadFromBuffer and
 * WriteToStream mirror each other, so a value written with includeTag must be read with
 * includeTag, and the null state survives the round trip.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace QUABETRO
{
    /// <summary>
    /// A one-byte boolean field (0 or 1); the null marker is 0xFF.
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class BoolField : Field<Boolean>
    {
        /// <summary>
        /// Shared null instance returned by GetNullObject; all callers get this one object.
        /// </summary>
        internal readonly static BoolField NullValue = new BoolField() { isNull = true };

        public BoolField()
            : this(0)
        {
        }

        public BoolField(Tag tag)
            : this(tag == null ? (ushort)0 : tag.Num)
        {
        }

        public BoolField(ushort tag)
            : base(tag, default(Boolean))
        {
        }

        public BoolField(ushort tag, Boolean value)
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
            Value = Boolean.Parse(value);
        }

        internal override FieldBase GetNullObject()
        {
            return NullValue;
        }

        protected internal override object NewObject()
        {
            return GetObject();
        }

        public static BoolField GetObject()
        {
            ObjectPool<BoolField> pool = ObjectPool<BoolField>.Instance;
            if (pool != null) return pool.GetOne();
            return new BoolField();
        }

        public override void SetValue(object value)
        {
            Value = Convert.ToBoolean(value);
        }

        public static implicit operator BoolField(Boolean value)
        {
            var rtn = GetObject();
            rtn.Value = value;
            return rtn;
        }

        public static implicit operator Boolean(BoolField value)
        {
            // A null reference converts to false rather than throwing.
            return (object)value == null ? default(Boolean) : value.Value;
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
            // A short buffer yields a negative count of missing bytes: with includeTag, index 0
            // and a 2-byte buffer, 3 bytes are needed and -1 comes back.
            if (buff.Length < offset + FieldDataLength) return buff.Length - (offset + FieldDataLength);
            Value = buff[offset] != 0;
            // Value is set first, so a 0xFF byte leaves Value true with isNull set; any other
            // nonzero byte reads as true.
            isNull = (buff[offset] == byte.MaxValue);
            offset += FieldDataLength;
            return offset - index;
        }

        internal override void WriteToStream(BinaryWriter bw, bool includeTag)
        {
            if (includeTag) bw.Write(TagNum);
            // Null goes out as 0xFF, so a non-null field only ever writes 0 or 1.
            bw.Write(isNull ? byte.MaxValue : (byte)(Value ? 1 : 0));
        }

        public override object Clone()
        {
            return new BoolField(TagNum, Value) { isNull = isNull };
        }

        public override void Dispose()
        {
            base.Dispose();
            ObjectPool<BoolField> pool = ObjectPool<BoolField>.Instance;
            if (pool != null) pool.PutOne(this);
        }
    }
}
