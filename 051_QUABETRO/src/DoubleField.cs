/*
 * Stores a double as 8 raw bytes after an optional 2-byte tag, and uses NaN as the null marker
 * both when writing and when reading. It converts implicitly to and from double, and to double?
 * for callers that need to tell a missing field from zero. Pooled instances come from GetObject
 * and are returned in Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace QUABETRO
{
    [DebuggerNonUserCode]
    public class DoubleField : Field<Double>
    {
        /// <summary>
        /// Shared null instance handed out by GetNullObject.
        /// </summary>
        internal readonly static DoubleField NullValue = new DoubleField() { isNull = true };

        public DoubleField()
            : this(0)
        {
        }

        public DoubleField(Tag tag)
            : this(tag == null ? (ushort)0 : tag.Num)
        {
        }

        public DoubleField(ushort tag)
            : base(tag, 0D)
        {
        }

        public DoubleField(ushort tag, double value)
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
            // Empty XML text keeps the current value; any other text goes through double.Parse.
            Value = double.Parse(value);
        }

        internal override FieldBase GetNullObject()
        {
            return NullValue;
        }

        protected internal override object NewObject()
        {
            return GetObject();
        }

        public static DoubleField GetObject()
        {
            ObjectPool<DoubleField> pool = ObjectPool<DoubleField>.Instance;
            if (pool != null) return pool.GetOne();
            return new DoubleField();
        }

        public override void SetValue(object value)
        {
            Value = Convert.ToDouble(value);
        }

        public static implicit operator DoubleField(double value)
        {
            var rtn = GetObject();
            rtn.Value = value;
            return rtn;
        }

        public static implicit operator double(DoubleField value)
        {
            // A null reference reads as 0.
            return (object)value == null ? 0 : value.Value;
        }

        public static implicit operator Nullable<double>(DoubleField value)
        {
            // A null reference reads as null; any instance yields its Value.
            return (object)value == null ? null : value.Value;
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
            // On a short buffer, returns how many bytes are missing as a negative number; a buffer
            // holding 6 of the 8 needed bytes gives -2.
            if (buff.Length < offset + FieldDataLength) return buff.Length - (offset + FieldDataLength);
            unsafe
            {
                fixed (byte* d = &buff[offset])
                {
                    // Copies the 8 bytes as a double through a pinned pointer.
                    Value = *((double*)d);
                }
            }
            offset += FieldDataLength;
            // Any NaN read from the buffer marks the field null, so NaN never comes back as an
            // ordinary value.
            isNull = double.IsNaN(Value);
            return offset - index;
        }

        internal override void WriteToStream(BinaryWriter bw, bool includeTag)
        {
            if (includeTag) bw.Write(TagNum);
            // Null goes out as NaN, which the reader above maps back to null.
            bw.Write(isNull ? double.NaN : Value);
        }

        public override object Clone()
        {
            // The initializer copies isNull, because the constructor does not take it.
            return new DoubleField(TagNum, Value) { isNull = isNull };
        }

        public override void Dispose()
        {
            base.Dispose();
            ObjectPool<DoubleField> pool = ObjectPool<DoubleField>.Instance;
            if (pool != null) pool.PutOne(this);
        }
    }
}
