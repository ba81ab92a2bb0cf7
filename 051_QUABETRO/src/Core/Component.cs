/*
 * Serves as a composite field whose body holds other fields, keyed by tag number. Each closed
 * Component<T> type shares one tag list, where a tag's position is its slot in an instance's
 * StaticFields array, and one table of scene tag sets. Any other tag goes to the instance's
 * DynamicFields dictionary. ReadFromBuffer and WriteToStream frame the body with a 2- or 4-byte
 * length prefix chosen from the component's own tag. Individual fields are reached through
 * GetField, SetField, GetValue and SetValue, which send a tag either to its slot or to the
 * dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Newtonsoft.Json;

namespace QUABETRO
{
    /// <summary>
    /// The tag list of a component type; the static constructors of the messages fill it under
    /// SyncRoot, and a tag's position is its slot in StaticFields.
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class FieldTagList : List<ushort>
    {
        /// <summary>
        /// Exposes the list's ICollection lock object, so code filling the list can lock the same
        /// object other users of the list lock.
        /// </summary>
        public object SyncRoot { get { return ((ICollection)this).SyncRoot; } }
    }

    /// <summary>
    /// A field made of other fields: an Int16 (or, for tags of the long classes, Int32) byte count,
    /// then each field as tag + value. Fields of the type's tag list sit in StaticFields by position;
    /// any other tag read or set goes to DynamicFields.
    /// </summary>
    [DebuggerNonUserCode]
    [JsonConverter(typeof(ComponentJSONConverter))]
    public abstract class Component<T> : FieldBase, IComponent
    {
        /// <summary>
        /// Static per closed generic type, so every instance of one T shares this list, while a
        /// different T gets its own.
        /// </summary>
        public static readonly FieldTagList FieldTagNums = new FieldTagList();

        /// <summary>
        /// Tags written even when unset (as their null value).
        /// </summary>
        public static List<ushort> StaticRequireFieldTagNums = new List<ushort>();

        /// <summary>
        /// Keyed by the scene name trimmed and upper-cased, and shared by all instances of one T,
        /// so each access is locked.
        /// </summary>
        private static readonly Dictionary<string, HashSet<ushort>> SceneTags = new Dictionary<string, HashSet<ushort>>();

        /// <summary>
        /// Per-instance tags that WriteToStream emits as null fields when DynamicFields has no
        /// entry for them.
        /// </summary>
        public List<ushort> DynamicRequireFieldTagNums { get; set; }

        public FieldBase[] StaticFields { get; private set; }

        public Dictionary<ushort, FieldBase> DynamicFields { get; private set; }

        internal TagManager.TagSnapshot _TagSnapshot;

        /// <summary>
        /// True when the base field registered for this component's own tag is a LongBinaryField;
        /// it selects the 4-byte length prefix.
        /// </summary>
        private readonly bool _IsLongLength;

        protected Component(ushort tagNum)
            : base(tagNum)
        {
            _TagSnapshot = TagManager.DefaultSnapshot;
            // The array is sized from the tag list when the instance is built, so tags added to
            // the list afterwards have no slot here.
            StaticFields = new FieldBase[FieldTagNums.Count];
            DynamicFields = new Dictionary<ushort, FieldBase>();
            DynamicRequireFieldTagNums = new List<ushort>();
            _IsLongLength = TagManager.CreateBaseField(tagNum) is LongBinaryField;
        }

        protected Component(Tag tag)
            : this(tag == null ? (ushort)0 : tag.Num)
        {
        }

        public bool IsLongLength { get { return _IsLongLength; } }

        public int GetLengthLen() { return IsLongLength ? 4 : 2; }

        internal override int FieldDataLength { get { return IsLongLength ? -4 : -2; } }

        public TagManager.TagSnapshot TagSnapshot { get { return _TagSnapshot; } }

        /// <summary>
        /// Sets slot index: a field is stored as it is, a plain value goes into a field of the
        /// slot's tag, null empties the slot.
        /// </summary>
        public void SetStaticFieldValue<TV>(int index, TV value)
        {
            if (value == null)
            {
                StaticFields[index] = null;
                return;
            }
            FieldBase field = value as FieldBase;
            if (field == null)
            {
                // An existing field in the slot is reused so it keeps its concrete type; otherwise
                // a field is created from the slot's tag.
                field = StaticFields[index] ?? _TagSnapshot.ConvertToTag(FieldTagNums[index]).CreateField();
                field.SetValue(value);
            }
            // A FieldBase passed in is retagged with the slot's tag, whatever tag it carried.
            field.TagNum = FieldTagNums[index];
            StaticFields[index] = field;
        }

        public FieldBase GetField(Tag tag)
        {
            // Linear search; a tag that is absent from the list gives -1 and is looked up among
            // the dynamic fields.
            int index = FieldTagNums.IndexOf(tag.Num);
            if (index >= 0)
                return StaticFields[index];
            FieldBase field;
            DynamicFields.TryGetValue(tag.Num, out field);
            return field;
        }

        public void SetField(FieldBase field)
        {
            if (field == null)
                return;
            int index = FieldTagNums.IndexOf(field.TagNum);
            if (index >= 0)
                StaticFields[index] = field;
            else
                DynamicFields[field.TagNum] = field;
        }

        public IEnumerable<FieldBase> GetFields()
        {
            // Returns a copied list with static fields first in slot order, skipping empty slots,
            // followed by the dynamic fields.
            return StaticFields.Where(x => x != null).Concat(DynamicFields.Values).ToList();
        }

        public object GetValue(Tag tag, object defaultValue)
        {
            var field = GetField(tag);
            // A field that exists but holds a null value also yields defaultValue.
            return field == null || field.IsNULL ? defaultValue : field.GetValue();
        }

        public void SetValue(Tag tag, object value)
        {
            // Reuses an existing field so its type is kept; SetField then stores a new field in
            // its slot or in DynamicFields.
            var field = GetField(tag) ?? tag.CreateField();
            field.SetValue(value);
            SetField(field);
        }

        public void SceneConfig(string scene, XmlNode xmlMsg)
        {
            var tags = new HashSet<ushort>();
            // Only Field child nodes that carry a Name attribute count; each name is converted to
            // a tag number through the snapshot.
            foreach (XmlNode node in xmlMsg.SelectNodes("Field"))
            {
                var name = node.Attributes["Name"];
                if (name != null)
                    tags.Add(_TagSnapshot.ConvertToTag(name.Value).Num);
            }
            // Replaces any earlier set stored for the scene rather than merging with it.
            lock (SceneTags)
                SceneTags[scene.Trim().ToUpper()] = tags;
        }

        /// <summary>
        /// A scene that names no fields of this type uses them all.
        /// </summary>
        public bool IsUsedInScene(string scene, ushort tagNum)
        {
            HashSet<ushort> tags;
            // Only the lookup is locked; the set it returns is later read outside the lock.
            lock (SceneTags)
                if (!SceneTags.TryGetValue(scene.Trim().ToUpper(), out tags))
                    return true;
            return tags.Contains(tagNum);
        }

        /// <summary>
        /// Reads the field of tag at index; fieldNum is its slot, or -1 for a dynamic field. A null
        /// value leaves the slot empty.
        /// </summary>
        protected internal virtual int ParseField(int fieldNum, Tag tag, byte[] buff, int index)
        {
            // A tag with no registered field type gives 0, which both read loops treat as a stop.
            FieldBase field = tag.CreateField();
            if (field == null)
                return 0;
            // A non-positive length is passed through unchanged; a null field's bytes are consumed
            // but the field is not stored.
            int length = field.ReadFromBuffer(buff, index, false);
            if (length <= 0 || field.IsNULL)
                return length;
            if (fieldNum >= 0)
                StaticFields[fieldNum] = field;
            else
                DynamicFields[tag.Num] = field;
            return length;
        }

        public override int GetLength(bool includeTag)
        {
            // Encodes the whole component just to measure it.
            return GetBytes(includeTag).Length;
        }

        public override int ReadFromBuffer(byte[] buff, int index, bool includeTag)
        {
            int offset = index;
            // For example, index 10 with a tag and a long length needs 6 bytes; a 14-byte buffer
            // then returns 14 - 16 = -2.
            int need = (includeTag ? 2 : 0) + GetLengthLen();
            if (buff.Length < offset + need) return buff.Length - (offset + need);
            if (includeTag)
            {
                TagNum = Tag.ReadFromBuffer(buff, offset);
                offset += 2;
            }
            // The prefix width matches the one WriteToStream writes for the same IsLongLength
            // value.
            int length = IsLongLength ? BitConverter.ToInt32(buff, offset) : BitConverter.ToInt16(buff, offset);
            offset += GetLengthLen();
            // A negative length marks the whole component as null, and only the tag and prefix are
            // consumed.
            isNull = length < 0;
            if (isNull)
                return offset - index;
            int end = offset + length;
            // Checked before anything is cleared, so a short body leaves the current fields
            // untouched and returns the negative shortfall.
            if (buff.Length < end) return buff.Length - end;

            Array.Clear(StaticFields, 0, StaticFields.Length);
            DynamicFields.Clear();
            if (this is IStruct)
            {
                // Struct components carry no tags in the body: values appear in slot order until
                // the body ends or a read fails.
                for (int i = 0; i < FieldTagNums.Count && offset < end; i++)
                {
                    int n = ParseField(i, FieldTagNums[i], buff, offset);
                    if (n <= 0) break;
                    offset += n;
                }
            }
            else
            {
                // Each entry is a 2-byte tag followed by its value; IndexOf gives -1 for tags
                // outside the list, which ParseField stores as dynamic fields.
                while (offset + 2 <= end)
                {
                    ushort tagNum = Tag.ReadFromBuffer(buff, offset);
                    int n = ParseField(FieldTagNums.IndexOf(tagNum), _TagSnapshot.ConvertToTag(tagNum), buff, offset + 2);
                    // A tag with no known type cannot be skipped: the rest of the component is dropped.
                    if (n <= 0) break;
                    offset += 2 + n;
                }
            }
            // Always reports the full framed size, so the caller skips the whole component even
            // when parsing stopped early; for example, index 0 with a short prefix and length 20
            // returns 22.
            return end - index;
        }

        internal override void WriteToStream(BinaryWriter bw, bool includeTag)
        {
            if (includeTag) bw.Write(TagNum);
            if (isNull)
            {
                if (IsLongLength) bw.Write(-1); else bw.Write((Int16)(-1));
                return;
            }
            // A zero placeholder is written and later overwritten, since the body length is known
            // only after the fields are written.
            var lengthPos = bw.BaseStream.Position;
            if (IsLongLength) bw.Write(0); else bw.Write((Int16)0);
            var start = bw.BaseStream.Position;

            // Required static tags with no value are written as null fields, in slot order.
            for (int i = 0; i < StaticFields.Length; i++)
            {
                if (StaticFields[i] != null)
                {
                    bw.Write(FieldTagNums[i]);
                    StaticFields[i].WriteToStream(bw, false);
                }
                else if (StaticRequireFieldTagNums.Contains(FieldTagNums[i]))
                {
                    WriteNullField(bw, FieldTagNums[i]);
                }
            }
            foreach (var pair in DynamicFields)
            {
                bw.Write(pair.Key);
                pair.Value.WriteToStream(bw, false);
            }
            foreach (var tagNum in DynamicRequireFieldTagNums)
            {
                if (!DynamicFields.ContainsKey(tagNum))
                    WriteNullField(bw, tagNum);
            }

            var end = bw.BaseStream.Position;
            bw.Seek((int)lengthPos, SeekOrigin.Begin);
            // For example, lengthPos 2, start 4 and end 30 patch in a length of 26; the stream is
            // then moved back to the end.
            if (IsLongLength) bw.Write((int)(end - start)); else bw.Write((Int16)(end - start));
            bw.Seek((int)end, SeekOrigin.Begin);
        }

        private void WriteNullField(BinaryWriter bw, ushort tagNum)
        {
            var nullField = _TagSnapshot.GetNullField(tagNum);
            // A tag with no registered null field is left out entirely, even when it is required.
            if (nullField == null) return;
            bw.Write(tagNum);
            nullField.WriteToStream(bw, false);
        }

        public override object Clone()
        {
            // Every field is cloned into a fresh instance from NewObject, so the copy shares no
            // field objects with the original.
            var clone = (Component<T>)NewObject();
            clone.TagNum = TagNum;
            clone.isNull = isNull;
            for (int i = 0; i < StaticFields.Length; i++)
                clone.StaticFields[i] = StaticFields[i] == null ? null : (FieldBase)StaticFields[i].Clone();
            foreach (var pair in DynamicFields)
                clone.DynamicFields[pair.Key] = (FieldBase)pair.Value.Clone();
            return clone;
        }

        internal override void ToLogString(StringBuilder sb, string name = null, bool fullLog = false)
        {
            sb.Append(name ?? Name).Append(": ");
            // Null fields are skipped, and each logged field is followed by ", ".
            foreach (var field in GetFields().Where(x => !x.IsNULL))
            {
                field.ToLogString(sb, null, fullLog);
                sb.Append(", ");
            }
        }

        public override void Dispose()
        {
            // Each field is disposed before both stores are emptied.
            foreach (var field in GetFields())
                field.Dispose();
            Array.Clear(StaticFields, 0, StaticFields.Length);
            DynamicFields.Clear();
            base.Dispose();
        }
    }
}
