/*
 * Stores a float as 4 raw bytes after an optional 2-byte tag, with NaN standing for null in both
 * directions. It converts implicitly to float, and to float? so that a missing field can be told
 * from zero. Instances are drawn from the pool by GetObject and returned by Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace QUABETRO
{
    [DebuggerNonUserCode]
    public sealed class FloatField : Field<Single>
    {
        /// <summary>
        /// Shared null instance handed out by GetNullObject.
        /// </summary>
        internal readonly static FloatField NullValue = new FloatField() { isNull = true };

        public FloatField()
            : this(0)
        {
        }

        public FloatField(Tag tag)
            : this(tag == null ? (ushort)0 : tag.Num)
        {
        }

        public FloatField(ushort tag)
            : base(tag, 0F)
        {
        }

        public FloatField(ushort tag, float value)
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
            // Empty XML text keeps the current value; any other text is parsed with float.Parse.
            Value = float.Parse(value);
        }

        internal override FieldBase GetNullObject()
        {
            return NullValue;
        }

        protected internal override object NewObject()
        {
            return GetObject();
        }

        public static FloatField GetObject()
        {
            ObjectPool<FloatField> pool = ObjectPool<FloatField>.Instance;
            if (pool != null) return pool.GetOne();
            return new FloatField();
        }

        public override void SetValue(object value)
        {
            Value = Convert.ToSingle(value);
        }

        public static implicit operator FloatField(float value)
        {
            var rtn = GetObject();
            rtn.Value = value;
            return rtn;
        }

        public static implicit operator float(FloatField value)
        {
            // A null reference reads as 0.
            return (object)value == null ? 0 : value.Value;
        }

        public static implicit operator Nullable<float>(FloatField value)
        {
            // A null reference reads as null; any instance gives its Value.
            return (object)value == null ? null : value.Value;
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
            // When fewer than 4 bytes remain, returns the negative shortfall, for example -1 when
            // 3 remain, and leaves Value untouched.
            if (buff.Length < offset + FieldDataLength) return buff.Length - (offset + FieldDataLength);
            unsafe
            {
                fixed (byte* d = &buff[offset])
                {
                    // Copies the 4 bytes as a float through a pinned pointer.
                    Value = *((float*)d);
                }
            }
            offset += FieldDataLength;
            // A NaN in the buffer marks the field null.
            isNull = float.IsNaN(Value);
            return offset - index;
        }

        internal override void WriteToStream(BinaryWriter bw, bool includeTag)
        {
            if (includeTag) bw.Write(TagNum);
            // Null is written as NaN, so it reads back as null.
            bw.Write(isNull ? float.NaN : Value);
        }

        public override object Clone()
        {
            // isNull is copied in the initializer, because the constructor does not take it.
            return new FloatField(TagNum, Value) { isNull = isNull };
        }

        public override void Dispose()
        {
            base.Dispose();
            ObjectPool<FloatField> pool = ObjectPool<FloatField>.Instance;
            if (pool != null) pool.PutOne(this);
        }
    }
}
