/*
 * Holds a two-byte unsigned value with a tag number, reads and writes it in BinaryWriter's byte
 * order, and marks null with the wire value UInt16.MaxValue, so a real value of 65535 reads back
 * as null. Instances come from ObjectPool<UInt16Field> when a pool exists and go back to it on
 * Dispose. GetObject, NewObject and the implicit conversion from UInt16 all take that route, while
 * Clone builds a new object.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace QUABETRO
{
    /// <summary>
    /// A two-byte unsigned field whose null marker is UInt16.MaxValue.
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class UInt16Field : Field<UInt16>
    {
        /// <summary>
        /// Shared instance handed out by GetNullObject; its isNull flag is set once here.
        /// </summary>
        internal readonly static UInt16Field NullValue = new UInt16Field() { isNull = true };

        public UInt16Field()
            : this(0)
        {
        }

        /// <summary>
        /// A null tag gives tag number 0.
        /// </summary>
        public UInt16Field(Tag tag)
            : this(tag == null ? (ushort)0 : tag.Num)
        {
        }

        public UInt16Field(ushort tag)
            : base(tag, default(UInt16))
        {
        }

        public UInt16Field(ushort tag, UInt16 value)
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
            // An empty or missing element text leaves Value as it was.
            if (string.IsNullOrEmpty(value)) return;
            Value = UInt16.Parse(value);
        }

        internal override FieldBase GetNullObject()
        {
            return NullValue;
        }

        protected internal override object NewObject()
        {
            return GetObject();
        }

        public static UInt16Field GetObject()
        {
            ObjectPool<UInt16Field> pool = ObjectPool<UInt16Field>.Instance;
            if (pool != null) return pool.GetOne();
            return new UInt16Field();
        }

        public override void SetValue(object value)
        {
            Value = Convert.ToUInt16(value);
        }

        public static implicit operator UInt16Field(UInt16 value)
        {
            var rtn = GetObject();
            rtn.Value = value;
            return rtn;
        }

        public static implicit operator UInt16(UInt16Field value)
        {
            // A null field converts to 0.
            return (object)value == null ? default(UInt16) : value.Value;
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
            // With too few bytes the result is minus the shortfall: a 3-byte buffer read from
            // index 0 with its tag needs 4 bytes and returns -1.
            if (buff.Length < offset + FieldDataLength) return buff.Length - (offset + FieldDataLength);
            Value = BitConverter.ToUInt16(buff, offset);
            offset += FieldDataLength;
            isNull = (Value == UInt16.MaxValue);
            return offset - index;
        }

        internal override void WriteToStream(BinaryWriter bw, bool includeTag)
        {
            if (includeTag) bw.Write(TagNum);
            // Null is written as UInt16.MaxValue, the marker that ReadFromBuffer turns back into
            // isNull.
            bw.Write(isNull ? UInt16.MaxValue : Value);
        }

        public override object Clone()
        {
            return new UInt16Field(TagNum, Value) { isNull = isNull };
        }

        public override void Dispose()
        {
            base.Dispose();
            ObjectPool<UInt16Field> pool = ObjectPool<UInt16Field>.Instance;
            if (pool != null) pool.PutOne(this);
        }
    }
}
