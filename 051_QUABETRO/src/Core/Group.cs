/*
 * Models a repeating section on the wire as a list of items framed by an optional tag and a byte
 * count. The count's width, 2 or 4 bytes, is fixed at construction from the base field type the
 * dictionary gives the tag. Writing first serializes the items without tags into a buffer to learn
 * the count; reading uses that count to find the end and parses items one after another up to it.
 * Clone, logging and Dispose each walk the items, so every item is copied, printed or disposed
 * along with its group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace QUABETRO
{
    /// <summary>
    /// A repeating group: tag, Int32 byte count (Int16 for tags of the short classes), then each
    /// item as a component without its tag. Its item type must stay its base's generic argument
    /// (the JSON readers take it from there).
    /// </summary>
    [DebuggerNonUserCode]
    [JsonConverter(typeof(GroupJSONConverter))]
    public abstract class Group<T> : FieldBase, IGroup, IEnumerable<T> where T : FieldBase, new()
    {
        private readonly bool _IsLongLength;

        protected Group(ushort tagNum)
            : base(tagNum)
        {
            Items = new List<T>();
            // A LongBinaryField base type selects the 4-byte count; any other type selects 2
            // bytes.
            _IsLongLength = TagManager.CreateBaseField(tagNum) is LongBinaryField;
        }

        protected Group(Tag tag)
            : this(tag == null ? (ushort)0 : tag.Num)
        {
        }

        public List<T> Items { get; private set; }

        public int Count { get { return Items.Count; } }

        public void Add(T item)
        {
            Items.Add(item);
        }

        public void Clear()
        {
            Items.Clear();
        }

        public void AddItem(object item)
        {
            // An item of the wrong type throws InvalidCastException.
            Items.Add((T)item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        /// <summary>
        /// Negative, with its magnitude equal to the width of the byte count.
        /// </summary>
        internal override int FieldDataLength { get { return _IsLongLength ? -4 : -2; } }

        public override object GetValue()
        {
            return Items;
        }

        public override int GetLength(bool includeTag)
        {
            // Serializes the whole group just to measure it, so the cost grows with the number of
            // items.
            return GetBytes(includeTag).Length;
        }

        public override int ReadFromBuffer(byte[] buff, int index, bool includeTag)
        {
            int offset = index;
            int lengthLen = _IsLongLength ? 4 : 2;
            int need = (includeTag ? 2 : 0) + lengthLen;
            // Checks there is room for the tag and the count before reading either.
            if (buff.Length < offset + need) return buff.Length - (offset + need);
            if (includeTag)
            {
                TagNum = Tag.ReadFromBuffer(buff, offset);
                offset += 2;
            }
            int length = _IsLongLength ? BitConverter.ToInt32(buff, offset) : BitConverter.ToInt16(buff, offset);
            offset += lengthLen;
            Items.Clear();
            // A negative count means null; the items were already cleared, so a null group reads
            // back empty.
            isNull = length < 0;
            if (isNull)
                return offset - index;
            int end = offset + length;
            if (buff.Length < end) return buff.Length - end;
            while (offset < end)
            {
                var item = new T();
                int n = item.ReadFromBuffer(buff, offset, false);
                // A non-positive item result stops parsing, but the return below still skips to
                // the declared end.
                if (n <= 0) break;
                Items.Add(item);
                offset += n;
            }
            // With a tag and a 2-byte count of 10, the result is 2 + 2 + 10 = 14, whatever the
            // items consumed.
            return end - index;
        }

        internal override void WriteToStream(BinaryWriter bw, bool includeTag)
        {
            if (includeTag) bw.Write(TagNum);
            using (var ms = new MemoryStream())
            {
                using (var itemWriter = new BinaryWriter(ms))
                {
                    foreach (var item in Items)
                        item.WriteToStream(itemWriter, false);
                }
                // ToArray still works after the writer has closed the stream.
                var data = ms.ToArray();
                // Null writes -1 and no bytes, so items held by a null group are not sent.
                if (_IsLongLength) bw.Write(isNull ? -1 : data.Length); else bw.Write((Int16)(isNull ? -1 : data.Length));
                if (!isNull) bw.Write(data);
            }
        }

        public override object Clone()
        {
            var clone = (Group<T>)NewObject();
            clone.TagNum = TagNum;
            clone.isNull = isNull;
            foreach (var item in Items)
                clone.Items.Add((T)item.Clone());
            return clone;
        }

        internal override void ToLogString(StringBuilder sb, string name = null, bool fullLog = false)
        {
            sb.Append(name ?? Name).Append(": [");
            foreach (var item in Items)
            {
                item.ToLogString(sb, null, fullLog);
                sb.Append("; ");
            }
            sb.Append("]");
        }

        public override void Dispose()
        {
            foreach (var item in Items)
                item.Dispose();
            Items.Clear();
            base.Dispose();
        }
    }

    /// <summary>
    /// One item of a group; it carries the group's tag.
    /// </summary>
    [DebuggerNonUserCode]
    public abstract class GroupItem<T> : Component<T>
    {
        protected GroupItem(ushort tagNum)
            : base(tagNum)
        {
        }

        protected GroupItem(Tag tag)
            : base(tag)
        {
        }
    }
}
