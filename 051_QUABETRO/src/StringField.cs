/*
 * Holds a string encoded in GBK and framed by an optional 2-byte tag and a signed 16-bit byte
 * count. A count of -1 marks null and 0 an empty string. Byte counts are capped at 32767, and
 * GetLength and WriteToStream both size the payload through the same Length property. Instances
 * come from the pool by GetObject and return in Dispose.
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
    public sealed class StringField : Field<String>
    {
        /// <summary>
        /// Shared null instance returned by GetNullObject.
        /// </summary>
        internal readonly static StringField NullValue = new StringField() { isNull = true };
        /// <summary>
        /// Every byte count, read and write uses this one encoding, so lengths are in encoded
        /// bytes, not characters: each ASCII character takes 1 byte and each Chinese character
        /// takes 2.
        /// </summary>
        internal static readonly Encoding DefaultEncoding = Encoding.GetEncoding("gbk");

        public StringField()
            : this(0)
        {
        }

        public StringField(Tag tag)
            : this(tag == null ? (ushort)0 : tag.Num)
        {
        }

        public StringField(ushort tag)
            : base(tag, String.Empty)
        {
        }

        public StringField(ushort tag, string value)
            : base(tag, value)
        {
        }

        internal override int FieldDataLength
        {
            get { return -2; }
        }
        
        public override void ReadXml(XmlReader reader)
        {
            // Takes the element text as it is; empty text gives an empty string, not null.
            Value = reader.ReadString();
        }

        internal override FieldBase GetNullObject()
        {
            return NullValue;
        }

        protected internal override object NewObject()
        {
            return GetObject();
        }

        public static StringField GetObject()
        {
            ObjectPool<StringField> pool = ObjectPool<StringField>.Instance;
            if (pool != null) return pool.GetOne();
            return new StringField();
        }

        internal override bool IsNULL { get { return isNull || Value == null; } }

        public int Length
        {
            get
            {
                if (Value == null) return -1;
                if (Value == String.Empty) return 0;
                // Counts encoded bytes and caps them at 32767 to fit the signed 16-bit prefix;
                // "ab中" gives 4.
                return Math.Min(short.MaxValue, DefaultEncoding.GetByteCount(Value));
            }
        }

        public override void SetValue(object value)
        {
            Value = Convert.ToString(value);
        }

        public static implicit operator string(StringField value)
        {
            return (object)value == null ? null : value.Value;
        }

        public static implicit operator StringField(string value)
        {
            if (value == null) return null;
            var rtn = GetObject();
            rtn.Value = value;
            return rtn;
        }

        public override int GetLength(bool includeTag)
        {
            int len = Length;
            // A null string still takes the 2-byte prefix, so with the tag it is 4 bytes.
            return (includeTag ? 2 : 0) + 2 + (len == -1 ? 0 : len);
        }

        public override int ReadFromBuffer(byte[] buff, int index, bool includeTag)
        {
            int offset = index;
            if (includeTag)
            {
                TagNum = Tag.ReadFromBuffer(buff, offset);
                offset += 2;
            }

            Int16Field len = new Int16Field();
            // The length prefix is read by a tagless Int16Field, which advances offset past it.
            offset += len.ReadFromBuffer(buff, offset, false);

            isNull = false;
            if (len > 0)
            {
                if (buff.Length < offset + len) return buff.Length - (offset + len);
                // Decodes exactly len bytes from the buffer into text.
                Value = DefaultEncoding.GetString(buff, offset, len);
                offset += len;
            }
            else if (len == 0)
            {
                Value = String.Empty;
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
            // Null writes -1. Otherwise the whole text is encoded, and only its first len bytes
            // are written, len being capped at 32767.
            int len = isNull ? -1 : Length;
            bw.Write((Int16)len);
            if (len > 0) bw.Write(DefaultEncoding.GetBytes(Value), 0, len);
        }

        public override string ToJsonValue()
        {
            // Returns the text itself without adding quotes or escaping; a null value gives the
            // word null.
            if (Value != null) return Value.ToString();
            return "null";
        }

        internal override void ToLogString(StringBuilder sb, string name = null, bool fullLog = false)
        {
            // Always writes name=, then either null or the value wrapped in double quotes.
            sb.Append(name ?? Name).Append('=');
            if (Value == null)
            {
                sb.Append("null");
            }
            else
            {
                sb.Append('"').Append(Value).Append('"');
            }
        }

        public override object Clone()
        {
            // Strings cannot change, so the copy can share Value; isNull is carried over in the
            // initializer.
            return new StringField(TagNum, Value) { isNull = isNull };
        }

        public override void Dispose()
        {
            base.Dispose();
            ObjectPool<StringField> pool = ObjectPool<StringField>.Instance;
            if (pool != null) pool.PutOne(this);
        }
    }
}
