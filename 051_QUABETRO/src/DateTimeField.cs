/*
 * Stores a DateTime as its 64-bit tick count, with an optional 2-byte tag in front. A tick count
 * of long.MaxValue marks a null field. ReadFromBuffer and WriteToStream are the two halves of that
 * layout, and GetLength reports its fixed size. Instances come from the pool through GetObject and
 * go back to it in Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace QUABETRO
{
    [DebuggerNonUserCode]
    public sealed class DateTimeField : Field<DateTime>
    {
        /// <summary>
        /// Shared null instance returned by GetNullObject.
        /// </summary>
        internal readonly static DateTimeField NullValue = new DateTimeField() { isNull = true };

        public DateTimeField()
            : this(0)
        {
        }

        public DateTimeField(Tag tag)
            : this(tag == null ? (ushort)0 : tag.Num)
        {
        }

        public DateTimeField(ushort tag)
            : base(tag, DateTime.MinValue)
        {
        }

        public DateTimeField(ushort tag, DateTime value)
            : base(tag, value)
        {
        }

        internal override int FieldDataLength
        {
            get { return 8; }
        }

        public override void ReadXml(XmlReader reader)
        {
            // Empty XML text leaves the current value unchanged; any other text is parsed with
            // DateTime.Parse.
            string value = reader.ReadString();
            if (string.IsNullOrEmpty(value)) return;
            Value = DateTime.Parse(value);
        }

        internal override FieldBase GetNullObject()
        {
            return NullValue;
        }

        protected internal override object NewObject()
        {
            return GetObject();
        }

        public static DateTimeField GetObject()
        {
            ObjectPool<DateTimeField> pool = ObjectPool<DateTimeField>.Instance;
            if (pool != null) return pool.GetOne();
            return new DateTimeField();
        }

        public override void SetValue(object value)
        {
            Value = Convert.ToDateTime(value);
        }

        public static implicit operator DateTime(DateTimeField value)
        {
            // A null reference converts to DateTime.MinValue instead of throwing.
            return (object)value == null ? DateTime.MinValue : value.Value;
        }

        public static implicit operator DateTimeField(DateTime value)
        {
            var rtn = GetObject();
            rtn.Value = value;
            return rtn;
        }

        public override int GetLength(bool includeTag)
        {
            // The size is fixed: 8 bytes of ticks, or 10 bytes with the tag.
            int length = FieldDataLength;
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
            // A short buffer returns the negative count of missing bytes and leaves Value
            // unchanged; with only 5 of the 8 bytes left, it returns -3.
            if (buff.Length < offset + FieldDataLength) return buff.Length - (offset + FieldDataLength);
            unsafe
            {
                fixed (byte* d = &buff[offset])
                {
                    // Reads the 8 bytes in place as a long through a pinned pointer, in the
                    // machine's byte order.
                    var ticks = *((long*)d);
                    // long.MaxValue ticks means null, and Value then falls back to
                    // DateTime.MinValue so it still holds a valid date.
                    isNull = (ticks == long.MaxValue);
                    if (isNull) Value = DateTime.MinValue; 
                    else Value = new DateTime(ticks);
                }
            }
            offset += FieldDataLength;
            return offset - index;
        }

        internal override void WriteToStream(BinaryWriter bw, bool includeTag)
        {
            if (includeTag) bw.Write(TagNum);
            // A null field is written as long.MaxValue, which ReadFromBuffer turns back into a
            // null field.
            bw.Write(isNull ? long.MaxValue : Value.Ticks);
        }

        public override object Clone()
        {
            // isNull is set after construction so that a null field stays null in the copy.
            var clone = new DateTimeField(TagNum, Value);
            clone.isNull = isNull;
            return clone;
        }

        public override void Dispose()
        {
            base.Dispose();
            ObjectPool<DateTimeField> pool = ObjectPool<DateTimeField>.Instance;
            if (pool != null) pool.PutOne(this);
        }
    }
}
