/*
 * Holds a byte array framed by an optional 2-byte tag and a signed 32-bit length, so large arrays
 * are written in full instead of being capped. A length of -1 stands for null and 0 for an empty
 * array, on both the write and the read side. The type mirrors BinaryField in its conversions, its
 * text output and its pooling through GetObject and Dispose, and the two differ mainly in prefix
 * width and the missing cap.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace QUABETRO
{
    [DebuggerNonUserCode]
    public class LongBinaryField : Field<Byte[]>
    {
        /// <summary>
        /// Shared null instance returned by GetNullObject.
        /// </summary>
        internal readonly static LongBinaryField NullValue = new LongBinaryField() { isNull = true };

        public LongBinaryField()
            : this(0)
        {
        }

        public LongBinaryField(Tag tag)
            : this(tag == null ? (ushort)0 : tag.Num)
        {
        }

        public LongBinaryField(ushort tag)
            : base(tag, new Byte[0])
        {
        }

        /// <summary>
        /// The constructor clones the array, so the caller's own copy stays independent of the
        /// field.
        /// </summary>
        public LongBinaryField(ushort tag, byte[] value)
            : base(tag, value == null ? null : (byte[])value.Clone())
        {
        }

        /// <summary>
        /// Negative, like the other variable-length fields; its magnitude equals the 4-byte length
        /// prefix written by WriteToStream.
        /// </summary>
        internal override int FieldDataLength
        {
            get { return -4; }
        }

        public override void ReadXml(XmlReader reader)
        {
        }

        internal override FieldBase GetNullObject()
        {
            return NullValue;
        }

        protected internal override object NewObject()
        {
            return GetObject();
        }

        public static LongBinaryField GetObject()
        {
            ObjectPool<LongBinaryField> pool = ObjectPool<LongBinaryField>.Instance;
            if (pool != null) return pool.GetOne();
            return new LongBinaryField();
        }

        /// <summary>
        /// Counts as null when it is flagged or when it holds no array.
        /// </summary>
        internal override bool IsNULL { get { return isNull || Value == null; } }

        public static implicit operator byte[](LongBinaryField value)
        {
            return (object)value == null ? null : value.Value;
        }

        public static implicit operator LongBinaryField(byte[] value)
        {
            if (value == null) return null;
            var rtn = GetObject();
            rtn.Value = value;
            return rtn;
        }

        public override void SetValue(object value)
        {
            // Strings are taken as Base64; any other object goes through Convert.ChangeType.
            Value = value is string ? Convert.FromBase64String((string)value) : (byte[])Convert.ChangeType(value, typeof(byte[]));
        }

        public int Length
        {
            get
            {
                // -1 for a null array; otherwise the full byte count, with no cap.
                if (Value == null) return -1;
                return Value.Length;
            }
        }

        public override int GetLength(bool includeTag)
        {
            int len = Value == null ? 0 : Value.Length;
            // A null array still takes the 4-byte prefix: 6 bytes with the tag, or 4 without it. A
            // 100-byte array with the tag is 106 bytes.
            return (includeTag ? 2 : 0) + 4 + len;
        }

        /// <summary>
        /// Reads the tag, then the 32-bit length through an Int32Field, then that many bytes.
        /// Returns the bytes consumed, or the negative shortfall if the buffer ends early.
        /// </summary>
        public override int ReadFromBuffer(byte[] buff, int index, bool includeTag)
        {
            int offset = index;
            if (includeTag)
            {
                TagNum = Tag.ReadFromBuffer(buff, offset);
                offset += 2;
            }

            Int32Field len = new Int32Field();
            offset += len.ReadFromBuffer(buff, offset, false);
            // Reset so that only a negative length marks the field null again below.
            isNull = false;
            if (len > 0)
            {
                if (buff.Length < offset + len) return buff.Length - (offset + len);
                Value = new byte[len];
                Buffer.BlockCopy(buff, offset, Value, 0, len);
                offset += len;
            }
            else if (len == 0)
            {
                Value = new byte[0];
            }
            else
            {
                Value = null;
                isNull = true;
            }
            return offset - index;
        }

        internal override void WriteToStream(BinaryWriter bw, bool includeTag)
        {
            if (includeTag) bw.Write(TagNum);
            // A flagged null, or a null array whose Length is -1, writes -1 and no payload.
            int len = isNull ? -1 : Length;
            bw.Write(len);
            if (len > 0) bw.Write(Value);
        }

        public override string ToJsonValue()
        {
            // Base64 with no line breaks; a missing array gives the bare word null.
            if (Value != null) return Convert.ToBase64String(Value, 0, Value.Length, Base64FormattingOptions.None);
            return "null";
        }

        public override string ToString()
        {
            if (Value != null)
            {
                // Arrays over 512 bytes print only their length.
                if (Value.Length > 512) return "(Length:" + Value.Length + ")";
                return Convert.ToBase64String(Value);
            }
            return base.ToString();
        }

        internal override void ToLogString(StringBuilder sb, string name = null, bool fullLog = false)
        {
            if (Value != null)
            {
                // Only fullLog writes the whole content as Base64; otherwise only the length is
                // logged, to keep log lines small.
                sb.Append(name ?? Name);
                if (fullLog)
                {
                    sb.Append('=').Append(Convert.ToBase64String(Value));
                }
                else
                {
                    sb.Append("=(Length:").Append(Value.Length).Append(")");
                }
            }
            else
            {
                base.ToLogString(sb, name, fullLog);
            }
        }

        public override object Clone()
        {
            // Both the array and isNull are copied, so the clone shares no bytes with this field.
            return new LongBinaryField(TagNum, Value == null ? null : (byte[])(Value.Clone())) { isNull = isNull };
        }

        public override void Dispose()
        {
            // After this call the pool may hand the object out again, so it must not be used
            // afterwards.
            base.Dispose();
            ObjectPool<LongBinaryField> pool = ObjectPool<LongBinaryField>.Instance;
            if (pool != null) pool.PutOne(this);
        }
    }
}
