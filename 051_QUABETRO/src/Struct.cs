/*
 * Fixed-layout structures built on Component<T>. Encoding and decoding always pass includeTag
 * false, so a struct's own tag is never written or read. Fields live in StaticFields by position,
 * aligned with StaticRequireFieldTagNums. Writing emits a length placeholder, writes every slot
 * (using the snapshot's null field for empty ones), then seeks back to patch the length.
 * DynamicStruct switches to a raw mode when built from bytes or a string: the bytes are written
 * back verbatim, parsing is skipped, and implicit conversions map to and from UTF-8 text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace QUABETRO
{
    /// <summary>
    /// 所有结构的抽象基类。
    /// </summary>
    [DebuggerNonUserCode]
    public abstract class Struct<T> : Component<T>, IStruct where T : class ,new()
    {
        /// <summary>
        /// Computed lazily and cached. A blank value is replaced by the runtime type name, so each
        /// subclass reports its own class name.
        /// </summary>
        private string _Name;
        public override string Name
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_Name))
                {
                    _Name = this.GetType().Name;
                }
                return _Name;
            }
        }

        /// <summary>
        /// This field is static in a generic class, so each closed Struct&lt;T&gt; has its own
        /// list. ToLogString reads it by the same index as StaticFields.
        /// </summary>
        protected static List<string> FieldNames = new List<string>();

        public Struct()
            : base(0)
        {
            // This is a copy of the type's shared tag-number list, so changes to this instance's
            // list leave Component<T>.FieldTagNums untouched.
            StaticRequireFieldTagNums = new List<ushort>(Component<T>.FieldTagNums);
            this.DynamicRequireFieldTagNums = new List<ushort>();
        }

        public override byte[] GetBytes(bool includeTag)
        {
            // The tag is left out whatever includeTag says. ReadFromBuffer does the same, so
            // encoding and decoding stay symmetric.
            return base.GetBytes(false);
        }
        public override int ReadFromBuffer(byte[] buff, int index, bool includeTag)
        {
            return base.ReadFromBuffer(buff, index, false);
        }

        #region 与编码 解码相关

        protected internal override int ParseField(int fieldNum, Tag tag, byte[] buff, int index)
        {
            int length = 0;
            FieldBase field = tag.CreateField();
            if (field == null)
            {
                // A tag with no seed field consumes nothing and returns 0.
                return 0;
            }
            length = field.ReadFromBuffer(buff, index, false);

            // A field that reads no bytes or reads a null value is not stored, so its slot keeps
            // whatever it held. The consumed length is still returned.
            if (length <= 0 || field.IsNULL)
            {
                return length;
            }

            // Stored by field position, not by tag number.
            StaticFields[fieldNum] = field;
            return length;
        }



        internal override void WriteToStream(BinaryWriter bw, bool includeTag)
        {
            //首先写入长度数据，由于要填入真实的长度数据，所以需要先用填充数据，写完各域后再seek回去进行更新
            if (IsLongLength) { bw.Write(0); } else { bw.Write((Int16)0); }
            var length_seek_pos = bw.BaseStream.Position;
            for (int i = 0; i < StaticRequireFieldTagNums.Count; i++)
            {
                var tagNum = StaticRequireFieldTagNums[i];
                // Slot i of StaticFields corresponds to StaticRequireFieldTagNums[i].
                if (StaticFields[i] != null)
                {
                    StaticFields[i].WriteToStream(bw, false);
                }
                else
                {
                    // Empty slots still take space via the null field, which keeps every later
                    // field at its expected position.
                    _TagSnapshot.GetNullField(tagNum).WriteToStream(bw, false);
                }
            }
            var seekpos = bw.BaseStream.Position;
            // The length excludes the prefix itself. Example with a short length: placeholder at
            // bytes 100–101, fields end at 112, so length is 10. Seeking back 10 + GetLengthLen()
            // from 112 must land on 100, so GetLengthLen() has to match the placeholder size: 4
            // for the Int32 write, 2 for the Int16.
            var length = (int)(bw.BaseStream.Position - length_seek_pos);
            //Seek到前面定义的长度位置后，写入之前填充的数据
            bw.Seek(-length - GetLengthLen(), SeekOrigin.Current);
            if (IsLongLength) { bw.Write(length); } else { bw.Write((Int16)length); }
            //执行完后，必须把流Seek到后面的索引位置，继续写入
            bw.Seek((int)seekpos, SeekOrigin.Begin);
        } //End WriteToStream

        #endregion

        #region To String

        /// <summary>
        /// StringBuilder、log优化
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="name">field名字</param>
        /// <param name="fullLog">是否完全输出Struct，或者是输出指定的字段</param>
        internal override void ToLogString(StringBuilder sb, string name = null, bool fullLog = false)
        {
            sb.Append(name ?? Name).Append(": ");

            for (int i = 0; i < StaticFields.Length; i++)
            {
                var field = StaticFields[i];
                if (field != null && !field.IsNULL)
                {
                    if (field is IComponent)
                        sb.Append(Environment.NewLine).Append("{");

                    // FieldNames needs an entry for every index of StaticFields that holds a
                    // field.
                    field.ToLogString(sb, Struct<T>.FieldNames[i], fullLog);

                    if (field is IComponent)
                        sb.Append(Environment.NewLine).Append("}");
                    sb.Append(", ");
                }
            }

            foreach (var field in this.DynamicFields.Values)
            {
                if (field is IComponent)
                    sb.Append(Environment.NewLine).Append("{");

                // A null name lets each field use its own Name, as this override does with name ??
                // Name.
                field.ToLogString(sb, null, fullLog);

                if (field is IComponent)
                    sb.Append(Environment.NewLine).Append("}");

                // Every entry, the last included, is followed by ", ".
                sb.Append(", ");
            }
        }

        #endregion
    }

    /// <summary>
    /// 动态域处理类，此类定义的域只会简单复制原始码流，而并不解析域的内容。
    /// 目的是为了避免节点在进行可视化转换等处理时，自定义域无法解析。
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class DynamicStruct : Struct<DynamicStruct>
    {
        /// <summary>
        /// Non-null only in raw mode, where it replaces all field handling.
        /// </summary>
        private byte[] Data = null;

        public DynamicStruct()
        {
        }

        public DynamicStruct(byte[] buff, int index = 0, ushort len = 0)
        {
            // A zero length means copy to the end of the buffer, whatever its size.
            int count = len == 0 ? buff.Length - index : len;
            this.Data = new byte[count];
            // BlockCopy throws if index plus count runs past the end of buff.
            Buffer.BlockCopy(buff, index, Data, 0, count);
        }

        protected internal override int ParseField(int fieldNum, Tag tag, byte[] buff, int index)
        {
            if (Data != null)
            {
                // Raw mode consumes nothing while parsing.
                return 0;
            }
            return base.ParseField(fieldNum, tag, buff, index);
        }

        internal override void WriteToStream(BinaryWriter bw, bool includeTag)
        {
            if (Data != null)
            {
                // Raw bytes are written alone, without the length prefix the base path adds.
                bw.Write(Data);
            }
            else
            {
                base.WriteToStream(bw, includeTag);
            }
        }
        public static implicit operator string(DynamicStruct data)
        {
            if (data != null && data.Data != null)
            {
                // A struct holding parsed fields rather than raw bytes converts to null.
                return Encoding.UTF8.GetString(data.Data);
            }
            return null;
        }

        public static implicit operator DynamicStruct(string value)
        {
            if (value != null)
            {
                // An empty string still produces raw mode with zero bytes, because a zero length
                // copies to the end of an empty buffer.
                return new DynamicStruct(Encoding.UTF8.GetBytes(value));
            }
            return null;
        }
    }
}
