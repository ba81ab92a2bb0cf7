/*
 * Holds a byte array that is written to a binary stream as an optional 2-byte tag, a signed 16-bit
 * length and then the bytes. It is read back from a byte buffer in the same layout. A length of -1
 * marks null and 0 marks an empty array. Arrays longer than 32767 bytes are cut to their first
 * 32767 bytes, because GetLength and WriteToStream both size the data through the capped Length
 * property. Instances are taken from ObjectPool<BinaryField> by GetObject and handed back by
 * Dispose, and the shared NullValue stands for the null field.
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
    public sealed class BinaryField : Field<Byte[]>
    {
        /// <summary>
        /// One shared instance with isNull set, returned by GetNullObject; a change to it would be
        /// seen by every caller that receives it.
        /// </summary>
        internal readonly static BinaryField NullValue = new BinaryField() { isNull = true };

        public BinaryField()
            : this(0)
        {
        }

        public BinaryField(Tag tag)
            : this(tag == null ? (ushort)0 : tag.Num)
        {
        }

        public BinaryField(ushort tag)
            : base(tag, new Byte[0])
        {
        }

        /// <summary>
        /// The array is cloned, so later changes the caller makes to its own array do not reach
        /// this field.
        /// </summary>
        public BinaryField(ushort tag, byte[] value)
            : base(tag, value == null ? null : (byte[])value.Clone())
        {
        }

        /// <summary>
        /// Negative, unlike the fixed sizes of the numeric fields; its magnitude matches the 2-byte
        /// length prefix this field writes.
        /// </summary>
        internal override int FieldDataLength
        {
            get { return -2; }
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

        public static BinaryField GetObject()
        {
            ObjectPool<BinaryField> pool = ObjectPool<BinaryField>.Instance;
            if (pool != null) return pool.GetOne();
            return new BinaryField();
        }

        /// <summary>
        /// A field counts as null either when it is flagged or when it holds no array.
        /// </summary>
        internal override bool IsNULL { get { return isNull || Value == null; } }

        public static implicit operator byte[](BinaryField value)
        {
            return (object)value == null ? null : value.Value;
        }

        public static implicit operator BinaryField(byte[] value)
        {
            if (value == null) return null;
            var rtn = GetObject();
            rtn.Value = value;
            return rtn;
        }

        public override void SetValue(object value)
        {
            // Strings are decoded as Base64, so "AQI=" gives the two bytes 1 and 2; any other
            // object goes through Convert.ChangeType.
            Value = value is string ? Convert.FromBase64String((string)value) : (byte[])Convert.ChangeType(value, typeof(byte[]));
        }

        public int Length
        {
            // Returns -1 for a null array; otherwise returns the byte count capped at 32767, so it
            // fits the signed 16-bit prefix. A 40000-byte array reports 32767.
            get
            {
                if (Value == null) return -1;
                return Math.Min(32767, Value.Length);
            }
        }

        public override int GetLength(bool includeTag)
        {
            int len = Value == null ? 0 : Length;
            // This uses the capped Length, so it matches the bytes that are written.
            return (includeTag ? 2 : 0) + 2 + len;
        }

        /// <summary>
        /// Reads the optional tag, then the 16-bit length prefix, then that many bytes, and returns
        /// the count of bytes consumed. If the buffer is too short, it returns the negative
        /// shortfall. For example, when 8 data bytes are wanted at offset 4 of a 10-byte buffer, it
        /// returns -2, and TagNum has already been set by then.
        /// </summary>
        public override int ReadFromBuffer(byte[] buff, int index, bool includeTag)
        {
            int offset = index;
            if (includeTag)
            {
                TagNum = Tag.ReadFromBuffer(buff, offset);
                offset += 2;
            }

            Int16Field len = new Int16Field();
            offset += len.ReadFromBuffer(buff, offset, false);
            // Cleared first so that each branch below decides nullness from the length alone; only
            // a negative length sets it again.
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
            // A flagged null writes -1 and no bytes. An unflagged field with a null array also
            // writes -1, because Length is -1, so it reads back as null.
            int len = isNull ? -1 : Length;
            bw.Write((Int16)len);
            if (len > 0) bw.Write(Value, 0, len);
        }

        public override string ToString()
        {
            if (Value != null)
            {
                // Arrays over 512 bytes print only their length, to keep the text short.
                if (Value.Length > 512) return "(Length:" + Value.Length + ")";
                return Convert.ToBase64String(Value);
            }
            return base.ToString();
        }

        public override string ToJsonValue()
        {
            if (Value != null) return Convert.ToBase64String(Value, 0, Value.Length, Base64FormattingOptions.None);
            return "null";
        }

        internal override void ToLogString(StringBuilder sb, string name = null, bool fullLog = false)
        {
            if (Value != null)
            {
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
            // isNull is copied separately because the constructor does not take it.
            var rtn = new BinaryField(TagNum, Value == null ? null : (byte[])(Value.Clone()));
            rtn.isNull = isNull;
            return rtn;
        }

        /// <summary>
        /// Hands this object back to the pool after the base cleanup, so the caller must not use it
        /// afterwards: GetObject may return it to someone else.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            ObjectPool<BinaryField> pool = ObjectPool<BinaryField>.Instance;
            if (pool != null) pool.PutOne(this);
        }
    }
}
