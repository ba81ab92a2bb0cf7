/*
 * Tag-number registry plus hand-written JSON output. TagManager keeps, per developer key, arrays
 * indexed by tag number (Tag objects, names, seed fields, their null objects) and a
 * case-insensitive name-to-Tag map. Its static constructor fills the default tables: a Tag for
 * each number 0–65534, the reserved fields by name, number text for unnamed slots, and typed seeds
 * from CreateBaseField for empty ones. GetSnapshot gives other developers a copy. TagSnapshot
 * resolves names and numbers over one developer's tables and creates fields by cloning seeds.
 * JSONSerializer builds JSON in a StringBuilder and shares the thread-static CurScene with the
 * Json.NET converters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace QUABETRO
{
    [DebuggerNonUserCode]
    public static class TagManager
    {
        
        /// <summary>
        /// Key of the default tables. GetSnapshot copies the default contents into the tables for
        /// every other key.
        /// </summary>
        internal const string DefaultDeveloper = "";

        /// <summary>
        /// 默认的快照对象
        /// </summary>
        internal static TagManager.TagSnapshot DefaultSnapshot = null;

        #region static
        /// <summary>
        /// Each array holds ushort.MaxValue (65535) slots, indexed by tag number 0–65534.
        /// TagSnapshot instances hold these same arrays and the same map by reference, so Register
        /// through a snapshot changes the stored tables for that developer.
        /// </summary>
        private static Dictionary<string, Tag[]> Tags = new Dictionary<string, Tag[]>();
        private static Dictionary<string, string[]> TagNames = new Dictionary<string, string[]>();
        private static Dictionary<string, Dictionary<string, Tag>> TagNameMap = new Dictionary<string, Dictionary<string, Tag>>();
        private static Dictionary<string, FieldBase[]> DictFields = new Dictionary<string, FieldBase[]>();
        private static Dictionary<string, FieldBase[]> DictNullFields = new Dictionary<string, FieldBase[]>();

        /// <summary>
        /// 初始化公共域
        /// </summary>
        /// <param name="snapshot"></param>
        private static void InitReserveFields(TagSnapshot snapshot)
        {
            // Each reserved number gets a name and a seed. Register also stores the seed's null
            // object and maps the name to the number's Tag. A later Register for the same number
            // overwrites its name and seed.
            snapshot.Register(ReserveFieldNumbers.MsgCode, "MsgCode", new UInt32Field(ReserveFieldNumbers.MsgCode));
            snapshot.Register(ReserveFieldNumbers.PackageLength, "PackageLength", new UInt32Field(ReserveFieldNumbers.PackageLength));
            snapshot.Register(ReserveFieldNumbers.TotalPackNum, "TotalPackNum", new UInt16Field(ReserveFieldNumbers.TotalPackNum));
            snapshot.Register(ReserveFieldNumbers.CurPackNum, "CurPackNum", new UInt16Field(ReserveFieldNumbers.CurPackNum));
            snapshot.Register(ReserveFieldNumbers.DataLength, "DataLength", new UInt32Field(ReserveFieldNumbers.DataLength));
            snapshot.Register(ReserveFieldNumbers.OriDataLength, "OriDataLength", new UInt32Field(ReserveFieldNumbers.OriDataLength));
            snapshot.Register(ReserveFieldNumbers.CheckSum, "CheckSum", new Int32Field(ReserveFieldNumbers.CheckSum));
            snapshot.Register(ReserveFieldNumbers.CompressFlag, "CompressFlag", new BoolField(ReserveFieldNumbers.CompressFlag));
            snapshot.Register(ReserveFieldNumbers.Signature, "Signature", new BinaryField(ReserveFieldNumbers.Signature));
            snapshot.Register(ReserveFieldNumbers.Scene, "Scene", new StringField(ReserveFieldNumbers.Scene));
            snapshot.Register(ReserveFieldNumbers.Developer, "Developer", new StringField(ReserveFieldNumbers.Developer));
            // Header, DynamicComponent and DynamicGroup seeds are built without a tag number.
            // CreateField sets TagNum on each clone, so the seed's own number isn't used there.
            snapshot.Register(ReserveFieldNumbers.Header, "Header", new Header());
            snapshot.Register(ReserveFieldNumbers.DynamicComponent, "DynamicComponent", new DynamicComponent());
            snapshot.Register(ReserveFieldNumbers.DynamicGroup, "DynamicGroup", new DynamicGroup());
            // A null seed leaves the slot for the static constructor, which fills it from
            // CreateBaseField only if the number falls in one of that method's typed ranges.
            // Otherwise CreateField for this name returns null.
            snapshot.Register(ReserveFieldNumbers.InnerComponent0, "InnerComponent0", null);
            snapshot.Register(ReserveFieldNumbers.InnerComponent1, "InnerComponent1", null);
            snapshot.Register(ReserveFieldNumbers.InnerComponent2, "InnerComponent2", null);
            snapshot.Register(ReserveFieldNumbers.InnerComponent3, "InnerComponent3", null);
            snapshot.Register(ReserveFieldNumbers.InnerComponent4, "InnerComponent4", null);
            snapshot.Register(ReserveFieldNumbers.Int16Field, "Int16Field", new Int16Field(ReserveFieldNumbers.Int16Field));
            snapshot.Register(ReserveFieldNumbers.UInt16Field, "UInt16Field", new UInt16Field(ReserveFieldNumbers.UInt16Field));
            snapshot.Register(ReserveFieldNumbers.CharField, "CharField", new CharField(ReserveFieldNumbers.CharField));
            snapshot.Register(ReserveFieldNumbers.BoolField, "BoolField", new BoolField(ReserveFieldNumbers.BoolField));
            snapshot.Register(ReserveFieldNumbers.Int32Field, "Int32Field", new Int32Field(ReserveFieldNumbers.Int32Field));
            snapshot.Register(ReserveFieldNumbers.UInt32Field, "UInt32Field", new UInt32Field(ReserveFieldNumbers.UInt32Field));
            snapshot.Register(ReserveFieldNumbers.Int64Field, "Int64Field", new Int64Field(ReserveFieldNumbers.Int64Field));
            snapshot.Register(ReserveFieldNumbers.FloatField, "FloatField", new FloatField(ReserveFieldNumbers.FloatField));
            snapshot.Register(ReserveFieldNumbers.DoubleField, "DoubleField", new DoubleField(ReserveFieldNumbers.DoubleField));
            snapshot.Register(ReserveFieldNumbers.DateTimeField, "DateTimeField", new DateTimeField(ReserveFieldNumbers.DateTimeField));
            snapshot.Register(ReserveFieldNumbers.StringField, "StringField", new StringField(ReserveFieldNumbers.StringField));
            snapshot.Register(ReserveFieldNumbers.BinaryField, "BinaryField", new BinaryField(ReserveFieldNumbers.BinaryField));
            snapshot.Register(ReserveFieldNumbers.LongBinaryField, "LongBinaryField", new LongBinaryField(ReserveFieldNumbers.LongBinaryField));
        }
        #endregion

        /// <summary>
        /// 当外部手动执行初始化时，必须保证加载完所有扩展程序集之后调用此方法
        /// </summary>
        public static void Initialize()
        {
            
        }

        /// <summary>
        /// 默认域初始化
        /// </summary>
        static TagManager()
        {
            // Creates the default tables. Because the key is DefaultDeveloper, the copy from
            // DefaultSnapshot is skipped, which matters since DefaultSnapshot is still null at
            // this point.
            DefaultSnapshot = GetSnapshot(DefaultDeveloper);
            for (int i = 0, length = ushort.MaxValue; i < length; i++)
            {
                // One Tag per number 0–65534, each built with the default snapshot. Snapshots
                // created later for other developers share these same Tag instances.
                DefaultSnapshot.Tags[i] = new Tag(DefaultSnapshot, (ushort)i);
            }

            // Reserved names and seeds go in before the fill loop, so that loop supplies number
            // names and base seeds only for slots they left empty.
            InitReserveFields(DefaultSnapshot);

            for (ushort i = 0, length = ushort.MaxValue; i < length; i++)
            {
                if (string.IsNullOrWhiteSpace(DefaultSnapshot.TagNames[i]))
                {
                    // Unnamed slots get their number as text but are not added to TagNameMap. For
                    // example, an unnamed slot 7 reports "7" from ConvertToName, yet
                    // ConvertToTag("7") doesn't find it and falls back to Tags[0].
                    DefaultSnapshot.TagNames[i] = i.ToString();
                }
                else
                {
                    // Only registered names enter the map, which GetSnapshot created
                    // case-insensitive.
                    DefaultSnapshot.TagNameMap[DefaultSnapshot.TagNames[i]] = (Tag)i;
                }
                if (DefaultSnapshot.DictFields[i] == null)
                {
                    // CreateBaseField returns null for numbers outside its typed ranges, leaving
                    // the slot without a seed.
                    DefaultSnapshot.DictFields[i] = CreateBaseField(i);
                }
                if (DefaultSnapshot.DictFields[i] != null)
                {
                    // The null object is computed once per seed. Struct.WriteToStream writes it
                    // for slots with no field.
                    DefaultSnapshot.DictNullFields[i] = DefaultSnapshot.DictFields[i].GetNullObject();
                }
            }
            
        }

        /// <summary>
        /// Returns a view of the developer's tables, creating them first if the key is new. An
        /// existing key gets a new TagSnapshot over the same arrays, so nothing is copied or reset.
        /// A new key other than DefaultDeveloper starts as a copy of the default tables. The copy
        /// is shallow, so Tag and seed objects are shared, but the arrays and map are separate, so
        /// Register on the new snapshot leaves the defaults unchanged.
        /// </summary>
        internal static TagSnapshot GetSnapshot(string developer)
        {
            TagSnapshot snapshot = null;
            if(TagNames.ContainsKey(developer))
            {
                snapshot = new TagSnapshot(developer);
            }
            else
            {
                TagSnapshot _DefaultSnapshot = DefaultSnapshot;
                Tags[developer] = new Tag[ushort.MaxValue];
                DictFields[developer] = new FieldBase[ushort.MaxValue];
                TagNames[developer] = new string[ushort.MaxValue];
                DictNullFields[developer] = new FieldBase[ushort.MaxValue];
                // Lookups ignore case, so "msgcode" and "MsgCode" resolve to the same entry.
                TagNameMap[developer] = new Dictionary<string, Tag>(ushort.MaxValue, StringComparer.OrdinalIgnoreCase);
                snapshot = new TagSnapshot(developer);
                if (!developer.Equals(DefaultDeveloper))
                {
                    // Copies every slot 0–65534 element by element into the freshly allocated
                    // arrays.
                    for (var i = 0; i < ushort.MaxValue; i++)
                    {
                        snapshot.Tags[i] = _DefaultSnapshot.Tags[i];
                        snapshot.DictFields[i] = _DefaultSnapshot.DictFields[i];
                        snapshot.TagNames[i] = _DefaultSnapshot.TagNames[i];
                        snapshot.DictNullFields[i] = _DefaultSnapshot.DictNullFields[i];
                    }
                    // The name map entries are copied into the case-insensitive dictionary created
                    // just above, which is the instance stored in the static TagNameMap.
                    foreach (var pair in _DefaultSnapshot.TagNameMap)
                    {
                        snapshot.TagNameMap[pair.Key] = pair.Value;
                    }
                }
                
            }
            return snapshot;
        }

        /// <summary>
        /// Picks a field type for an unregistered tag number by range, across three bands. For
        /// example, 50 gives Int32Field (43–84), 5000 gives BinaryField (4096–8191) and 30500 gives
        /// DoubleField (30001–32000). Number 0 and numbers above 40000 reach no branch and give
        /// null.
        /// </summary>
        internal static FieldBase CreateBaseField(ushort _tagNum)
        {
            FieldBase value = null;
            
            // First band, 1–500: six blocks of 42 numbers cover 1–252, and 253–500 get no field.
            if (_tagNum > 0 && _tagNum <= 500)
            {
                if (_tagNum >= 1 && _tagNum <= 42)
                {
                    value = new DoubleField(_tagNum);
                }
                else if (_tagNum >= 43 && _tagNum <= 84)
                {
                    value = new Int32Field(_tagNum);
                }
                else if (_tagNum >= 85 && _tagNum <= 126)
                {
                    value = new CharField(_tagNum);
                }
                else if (_tagNum >= 127 && _tagNum <= 168)
                {
                    value = new Int16Field(_tagNum);
                }
                else if (_tagNum >= 169 && _tagNum <= 210)
                {
                    value = new BinaryField(_tagNum);
                }
                else if (_tagNum >= 211 && _tagNum <= 252)
                {
                    value = new LongBinaryField(_tagNum);
                }
                else if (_tagNum >= 253 && _tagNum <= 500)
                {
                }
            }
            else if (_tagNum >= 501 && _tagNum <= 30000)
            {
                // Second band, 501–30000: after the first block, each block spans 4096 numbers,
                // and 24576–30000 get no field.
                if (_tagNum >= 501 && _tagNum <= 4095)
                {
                    value = new DoubleField(_tagNum);
                }
                else if (_tagNum >= 4096 && _tagNum <= 8191)
                {
                    value = new BinaryField(_tagNum);
                }
                else if (_tagNum >= 8192 && _tagNum <= 12287)
                {
                    value = new LongBinaryField(_tagNum);
                }
                else if (_tagNum >= 12288 && _tagNum <= 16383)
                {
                    value = new Int32Field(_tagNum);
                }
                else if (_tagNum >= 16384 && _tagNum <= 20479)
                {
                    value = new CharField(_tagNum);
                }
                else if (_tagNum >= 20480 && _tagNum <= 24575)
                {
                    value = new Int16Field(_tagNum);
                }
                else if (_tagNum >= 24576 && _tagNum <= 30000)
                {
                }
            }
            else if (_tagNum >= 30000 && _tagNum <= 40000)
            {
                // Third band: 30000 itself is already caught by the second band, so only
                // 30001–40000 arrive here, and 38001–40000 get no field.
                if (_tagNum >= 30001 && _tagNum <= 32000)
                {
                    value = new DoubleField(_tagNum);
                }
                else if (_tagNum >= 32001 && _tagNum <= 33000)
                {
                    value = new BinaryField(_tagNum);
                }
                else if (_tagNum >= 33001 && _tagNum <= 35000)
                {
                    value = new LongBinaryField(_tagNum);
                }
                else if (_tagNum >= 35001 && _tagNum <= 36000)
                {
                    value = new Int32Field(_tagNum);
                }
                else if (_tagNum >= 36001 && _tagNum <= 37000)
                {
                    value = new CharField(_tagNum);
                }
                else if (_tagNum >= 37001 && _tagNum <= 38000)
                {
                    value = new Int16Field(_tagNum);
                }
                else if (_tagNum >= 38001)
                {
                }
            } 

            return value;
        }

        /// <summary>
        /// View over one developer's tables. Its fields reference the arrays and map stored in
        /// TagManager, so writes through it are shared by every snapshot of the same developer.
        /// </summary>
        public sealed class TagSnapshot
        {
            internal string Developer { get; private set; }
            internal Tag[] Tags;
            internal string[] TagNames;
            internal Dictionary<string, Tag> TagNameMap;
            internal FieldBase[] DictFields;
            internal FieldBase[] DictNullFields;

            /// <summary>
            /// Indexing the static dictionaries throws KeyNotFoundException if GetSnapshot hasn't
            /// created tables for this developer yet.
            /// </summary>
            internal TagSnapshot(string developer)
            {
                Developer = developer;
                Tags = TagManager.Tags[developer];
                TagNames = TagManager.TagNames[developer];
                TagNameMap = TagManager.TagNameMap[developer];
                DictFields = TagManager.DictFields[developer];
                DictNullFields = TagManager.DictNullFields[developer];
            }
            /// <summary>
            /// A blank name makes the call do nothing, seed included. Registering a new name for a
            /// number leaves the old name's map entry in place, so both names then resolve to that
            /// number.
            /// </summary>
            internal void Register(ushort tagNum, string name, FieldBase seed)
            {
                if (string.IsNullOrWhiteSpace(name)) { return; }
                DictFields[tagNum] = seed;
                // The null object is stored alongside the seed so GetNullField doesn't build one
                // per call.
                DictNullFields[tagNum] = seed == null ? null : seed.GetNullObject();
                TagNames[tagNum] = name;
                TagNameMap[name] = (Tag)tagNum;
            }

            /// <summary>
            /// 根据内码创建对应的域
            /// </summary>
            /// <param name="tagNum"></param>
            /// <returns>返回null表示创建失败，一般是由于内码超过表格定义的范围</returns>
            public FieldBase CreateField(int tagNum)
            {
                // The cast wraps the number modulo 65536, e.g. 65537 reads slot 1.
                var seed = DictFields[(ushort)tagNum];
                if (seed == null)
                {
                    return null;
                }
                // Each call returns a new object from the seed's NewObject, with TagNum set to the
                // requested number, so one seed can serve whichever slot it fills.
                var newfield = (seed.NewObject() as FieldBase);
                newfield.TagNum = (ushort)tagNum;
                return newfield;
            }

            internal FieldBase GetNullField(int tagNum)
            {
                // Returns the stored null object itself, the same instance on every call. There is
                // no ushort cast here, so the index must already be 0–65534.
                return DictNullFields[tagNum];
            }

            /// <summary>
            /// 根据名称创建对应的域
            /// </summary>
            /// <param name="tagName"></param>
            /// <returns>返回null表示创建失败，一般是由于内码超过表格定义的范围</returns>
            public FieldBase CreateField(string tagName)
            {
                var tag = ConvertToTag(tagName);
                // Blank names give null from ConvertToTag and unknown names give Tags[0]. Both,
                // and any name mapped to number 0, produce no field.
                if (tag == null || tag.Num == 0)
                {
                    return null;
                }
                return this.CreateField(tag.Num);
            }


            public Tag ConvertToTag(string tagName)
            {
                if (string.IsNullOrWhiteSpace(tagName))
                {
                    return null;
                }
                Tag tag;
                if (TagNameMap.TryGetValue(tagName, out tag))
                {
                    return tag;
                }
                Trace.WriteLine(string.Format("未知的数据字典：{0}", tagName));
                // Unknown names are traced and mapped to the tag in slot 0 instead of null.
                // CreateField(string) rejects a tag whose Num is 0.
                return Tags[0];
            }

            public Tag ConvertToTag(ushort tagNum)
            {
                return Tags[tagNum];
            }

            public string ConvertToName(ushort tagNum)
            {
                // For default-derived tables, unnamed numbers return their number as text, set by
                // the static constructor.
                return this.TagNames[tagNum];
            }
        }
    }

    /// <summary>
    /// 提供一些静态方法来辅助二进制序列化
    /// </summary>
    public static class SerializeHelper
    {
        /// <summary>
        /// 定义DMP标准统一的命名空间
        /// </summary>
        public const string DMPNamespace = @"http://hts.dorsanex.com/DMP";

        /// <summary>
        /// 支持的序列化类型集合
        /// </summary>
        private static List<Type> _SerializeTypes = new List<Type>();

        public static List<Type> SerializeTypes
        {
            get { return _SerializeTypes; }
            // Only code in this assembly can replace the list, but the getter hands out the list
            // itself, so callers can still add or remove types.
            internal set { _SerializeTypes = value; }
        }
    }

    /// <summary>
    /// 辅助JSON序列化的类
    /// </summary>
    public class JSONSerializer
    {

        private const bool _useEscapedUnicode = false;
        private string Scene;
        private StringBuilder sb;

        /// <summary>
        /// Thread-static, so conversions on different threads keep separate scenes;
        /// MessageJSONConverter and ComponentJSONConverter read it as well. The initializer runs
        /// only on the thread that initializes the type, so on other threads it starts as null,
        /// which, like an empty value, disables filtering.
        /// </summary>
        [ThreadStatic]
        internal static string CurScene = "";

        public JSONSerializer(string scene)
        {
            this.Scene = scene;
        }

        public string ConvertToJSON(object obj)
        {
            try
            {
                // The scene is set for this call only and cleared in finally, even when writing
                // throws, so it doesn't filter later serializations on the thread. sb is an
                // instance field, so two conversions running at once on one instance would share
                // the builder.
                CurScene = Scene;
                sb = new StringBuilder();
                WriteObject(obj);
                return sb.ToString();
            }
            finally
            {
                CurScene = null;
            }
            
        }

        
        private void WriteObject(object obj)
        {
            // A null object writes nothing, so ConvertToJSON(null) returns an empty string.
            if (obj == null) return;
            // Messages are tested first because a message is also an IComponent, as the cast below
            // shows, and would otherwise take the component branch without its Code.
            if (obj is IMessage)
            {
                sb.Append("{");
                // Code is always written first, which lets every field pair below start with a
                // comma.
                WritePair("Code", (obj as IMessage).Code);
                foreach (FieldBase field in (obj as IMessage).GetFields().Where(x => x != null && !x.IsNULL))
                {
                    if (string.IsNullOrWhiteSpace(CurScene) || ((IComponent)obj).IsUsedInScene(CurScene, field.TagNum))
                    {
                        sb.Append(",");
                        if (field is IGroup)
                        {
                            WriteObjectPair(field.Name + "Group", (field as IGroup));
                        }
                        else if (field is IComponent)
                        {
                            WriteObjectPair(field.Name, field);
                        }
                        else
                        {
                            // Scalar values are always written as quoted, escaped strings from
                            // ToJsonValue, numbers included.
                            WriteStringPair(field.Name, field.ToJsonValue());
                        }
                    }
                }
                sb.Append("}");
            }
            else if (obj is IGroup)
            {
                WriteArray(obj as IGroup);
            }
            else if (obj is IComponent)
            {
                sb.Append("{");

                // isFirst turns true after the first pair is written, so a comma precedes each
                // later pair. A component with no written fields produces {}.
                bool isFirst = false;
                foreach (FieldBase field in (obj as IComponent).GetFields().Where(x => x != null && !x.IsNULL))
                {
                    if (string.IsNullOrWhiteSpace(CurScene) || ((IComponent)obj).IsUsedInScene(CurScene, field.TagNum))
                    {
                        if (isFirst)
                        {
                            sb.Append(",");
                        }
                        if (field is IGroup)
                        {
                            WriteObjectPair(field.Name + "Group", (field as IGroup));
                        }
                        else if (field is IComponent)
                        {
                            WriteObjectPair(field.Name, field);
                        }
                        else
                        {
                            WriteStringPair(field.Name, field.ToJsonValue());
                        }
                        isFirst = true;
                    }
                }

                sb.Append("}");
            }
            else if (obj is Package)
            {
                sb.Append("{");
                // The package's Message goes through WriteValue, which passes it back to
                // WriteObject.
                WritePair("Message", (obj as Package).Message);
                sb.Append("}");

            }




        }

        private void WriteValue(object obj)
        {
            if (obj is int || obj is long || obj is double || obj is decimal ||
                obj is float || obj is byte || obj is short || obj is sbyte ||
                obj is ushort || obj is uint || obj is ulong)
            {
                sb.Append(obj.ToString());
            }
            else if (obj is string || obj is char)
            {
                // A char is written as a one-character string.
                WriteString(obj.ToString());
            }
            else if (obj is bool)
            {
                sb.Append((bool)obj ? "true" : "false");
            }
            else if (obj is Byte[])
            {
                // Byte arrays become quoted Base64 text.
                WriteBytes((Byte[])obj);
            }
            else if (obj == null)
            {
                sb.Append("null");
            }

            else
            {
                // Any other value is handed to WriteObject, which appends nothing for types it
                // doesn't recognise.
                WriteObject(obj);
            }


        }
        private void WriteBytes(byte[] bytes)
        {
            sb.Append('\"')
                .Append(Convert.ToBase64String(bytes, 0, bytes.Length, Base64FormattingOptions.None))
                .Append('\"');
        }

        /// <summary>
        /// Escapes only tab, CR, LF, double quote and backslash; every other character is copied
        /// unchanged in runs.
        /// </summary>
        private void WriteString(string s)
        {
            sb.Append('\"');

            // Start of the pending run of unescaped characters, or -1 when there is none; each run
            // is appended with one call. Example: for a"b the run a is flushed at the quote, the
            // escaped quote is appended, and b is flushed after the loop.
            int runIndex = -1;

            var n = s.Length;
            for (var i = 0; i < n; ++i)
            {
                var c = s[i];

                switch (c)
                {
                    case '\t':
                    case '\n':
                    case '\r':
                    case '"':
                    case '\\':
                        {
                            if (runIndex != -1)
                            {
                                sb.Append(s, runIndex, i - runIndex);
                                runIndex = -1;
                            }

                            switch (c)
                            {
                                case '\t': sb.Append("\\t"); break;
                                case '\r': sb.Append("\\r"); break;
                                case '\n': sb.Append("\\n"); break;
                                case '"':
                                case '\\':
                                    sb.Append('\\');
                                    sb.Append(c);
                                    break;
                            }
                            break;
                        }
                    default:
                        {
                            if (runIndex == -1)
                                runIndex = i;

                            continue;
                        }
                }
                continue;
            }

            // Flushes a run that reaches the end of the string.
            if (runIndex != -1)
            {
                sb.Append(s, runIndex, s.Length - runIndex);
            }

            sb.Append('\"');
        }

        private void WritePair(string name, object value)
        {
            // The name is appended without escaping, unlike values.
            sb.Append(@"""").Append(name).Append(@""":");
            WriteValue(value);
        }

        private void WriteStringPair(string name, string s)
        {
            sb.Append(@"""").Append(name).Append(@""":"); ;
            WriteString(s);
        }

        private void WriteObjectPair(string name, object value)
        {
            sb.Append(@"""").Append(name).Append(@""":");
            WriteObject(value);
        }

        private void WriteArrayPair(string name, System.Collections.IEnumerable array)
        {
            sb.Append(@"""").Append(name).Append(@""":{");
            WriteArray(array);
            sb.Append(@"}");
        }

        /// <summary>
        /// Separates elements with commas and writes each through WriteValue, so nested groups and
        /// components recurse. An empty sequence gives [].
        /// </summary>
        private void WriteArray(System.Collections.IEnumerable array)
        {
            sb.Append('[');

            bool isFirst = false;
            foreach (object obj in array)
            {
                if (isFirst)
                {
                    sb.Append(',');
                }

                WriteValue(obj);
                isFirst = true;
            }
            sb.Append(']');
        }
    }
}
