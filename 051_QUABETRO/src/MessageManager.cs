/*
 * Keeps the per-manager lookup tables that map tag numbers to field seeds and names, and message
 * codes to message types. It also sets up the shared object pools for field objects.
 * MessageFactory is initialized once in the static constructor before any member runs. A derived
 * manager fills its tables in its constructor and then calls Register, which hands the instance to
 * MessageFactory. Register then applies an optional per-assembly scene XML file. The scene
 * configuration is pushed into message seeds fetched back from MessageFactory, so each message
 * code must already be registered when the file loads.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace QUABETRO
{
    [System.Diagnostics.DebuggerNonUserCode]
    public abstract partial class MessageManager
    {
        static MessageManager()
        {
            // This runs before the first static or instance member of any manager is used, so the
            // factory exists before Register adds managers to it.
            MessageFactory.Initialize();
        }

        public static uint ObjectPoolCapacity
        {
            // The DoubleField pool stands in for every pool here. The pool instance is
            // thread-static, so a thread that never called InitializeObjectPools reads 0.
            get
            {
                if (ObjectPool<DoubleField>.Instance == null)
                    return 0;
                else
                    return ObjectPool<DoubleField>.Instance.Capacity;
            }
        }

        /// <summary>
        /// Every pool starts with objNumber objects, but each type gets its own ceiling. With the
        /// default 200000, DoubleField, StringField and Int32Field may grow to 200000, Int64Field
        /// and CharField to 100000, and the rest to 50000. The pools are thread-static, so only the
        /// calling thread gets them.
        /// </summary>
        public static void InitializeObjectPools(uint objNumber = 1000, uint maxObjNumber = 200000)
        {
            ObjectPool<DoubleField>.Initialize(objNumber, maxObjNumber);
            ObjectPool<StringField>.Initialize(objNumber, maxObjNumber);
            ObjectPool<Int32Field>.Initialize(objNumber, maxObjNumber);
            ObjectPool<Int64Field>.Initialize(objNumber, maxObjNumber / 2);
            ObjectPool<CharField>.Initialize(objNumber, maxObjNumber / 2);
            ObjectPool<BoolField>.Initialize(objNumber, maxObjNumber / 4);
            ObjectPool<Int16Field>.Initialize(objNumber, maxObjNumber / 4);
            ObjectPool<UInt16Field>.Initialize(objNumber, maxObjNumber / 4);
            ObjectPool<UInt32Field>.Initialize(objNumber, maxObjNumber / 4);
            ObjectPool<FloatField>.Initialize(objNumber, maxObjNumber / 4);
            ObjectPool<DateTimeField>.Initialize(objNumber, maxObjNumber / 4);
            ObjectPool<BinaryField>.Initialize(objNumber, maxObjNumber / 4);
            ObjectPool<LongBinaryField>.Initialize(objNumber, maxObjNumber / 4);
            ObjectPool<DynamicGroupItem>.Initialize(objNumber, maxObjNumber / 4);
        }

        /// <summary>
        /// This clears only the calling thread's pools. Pooled objects already handed out stay
        /// valid but can no longer be returned to a pool on this thread.
        /// </summary>
        public static void UninitializeObjectPools()
        {
            ObjectPool<DoubleField>.UnInitialize();
            ObjectPool<Int64Field>.UnInitialize();
            ObjectPool<Int32Field>.UnInitialize();
            ObjectPool<CharField>.UnInitialize();
            ObjectPool<BoolField>.UnInitialize();
            ObjectPool<Int16Field>.UnInitialize();
            ObjectPool<UInt16Field>.UnInitialize();
            ObjectPool<UInt32Field>.UnInitialize();
            ObjectPool<FloatField>.UnInitialize();
            ObjectPool<DateTimeField>.UnInitialize();
            ObjectPool<StringField>.UnInitialize();
            ObjectPool<BinaryField>.UnInitialize();
            ObjectPool<LongBinaryField>.UnInitialize();
            ObjectPool<DynamicGroupItem>.UnInitialize();
        }

        public MessageManager()
        {
            // A tag number is used directly as the array index, so a lookup by tag needs no
            // search.
            DictFields = new FieldBase[65535];
            TagNames = new string[65535];
            MessageTypes = new Dictionary<UInt32, Type>();

            // The dynamic component, the dynamic group and message code 0 are always present, so a
            // DynamicMessage can be handled before any derived registrations.
            RegisterComponent(ReserveFieldNumbers.DynamicComponent, "DynamicComponent", new DynamicComponent());
            RegisterComponent(ReserveFieldNumbers.DynamicGroup, "DynamicGroup", new DynamicGroup());
            RegisterMessage(0, typeof(DynamicMessage));
        }

        protected internal string[] TagNames;

        protected internal FieldBase[] DictFields;

        protected internal Dictionary<UInt32, Type> MessageTypes { get; set; }

        /// <summary>
        /// A later call with the same tag replaces the earlier seed and name.
        /// </summary>
        protected void RegisterDictionary(UInt16 tagNum, string name, FieldBase seed)
        {
            DictFields[tagNum] = seed;
            TagNames[tagNum] = name;
        }

        protected void RegisterComponent(UInt16 tagNum, string name, FieldBase seed)
        {
            RegisterDictionary(tagNum, name, seed);
            // SerializeTypes is shared across managers and threads, so adding to it is done under
            // the collection's SyncRoot.
            lock (((System.Collections.ICollection)SerializeHelper.SerializeTypes).SyncRoot)
            {
                SerializeHelper.SerializeTypes.Add(seed.GetType());
            }
        }

        protected void RegisterMessage(UInt32 msgCode, Type msgType)
        {
            // Registering an existing code again replaces its type.
            MessageTypes[msgCode] = msgType;
            lock (((System.Collections.ICollection)SerializeHelper.SerializeTypes).SyncRoot)
            {
                SerializeHelper.SerializeTypes.Add(msgType);
                //在类型初始化完毕后再返回
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(msgType.TypeHandle);
            }
        }

        public void Register()
        {
            MessageFactory.RegisterMessageManager(this);
            // For an assembly named Foo.dll, this looks for FooScene.xml in the folder that
            // contains Foo.dll. A missing file is skipped without an error.
            string sceneFilePath = System.IO.Path.GetFileNameWithoutExtension(this.GetType().Assembly.Location) + "Scene.xml";
            sceneFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(this.GetType().Assembly.Location), sceneFilePath);
            if (System.IO.File.Exists(sceneFilePath))
                LoadSceneConfig(sceneFilePath);
        }

        /// <summary>
        /// 加载Xml配置文件
        /// </summary>
        /// <param name="filePath"></param>
        public void LoadSceneConfig(string filePath)
        {
            // A relative path is resolved against the entry assembly's folder whenever an entry
            // assembly exists, whether or not the file is there. Otherwise it tries the executing
            // assembly's folder, then the current directory, then the AppDomain base directory,
            // and the first folder where the file exists wins.
            if (!System.IO.Path.IsPathRooted(filePath))
            {
                var asm = System.Reflection.Assembly.GetEntryAssembly();
                if (asm != null)
                    filePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(asm.Location), filePath));
                else if (System.IO.File.Exists(System.IO.Path.GetFullPath(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), filePath))))
                    filePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), filePath));
                else if (System.IO.File.Exists(System.IO.Path.GetFullPath(System.IO.Path.Combine(Environment.CurrentDirectory, filePath))))
                    filePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(System.Environment.CurrentDirectory, filePath));
                else if (System.IO.File.Exists(System.IO.Path.GetFullPath(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, filePath))))
                    filePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, filePath));
            }
            if (!System.IO.File.Exists(filePath))
                throw new Exception(string.Format("找不到文件：{0}", filePath));

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(filePath);

                string scene;
                UInt32 msgCode;
                // The XPath matches Scene elements under a Configuration element at any depth.
                foreach (XmlNode xmlScene in xmlDoc.SelectNodes("//Configuration/Scene"))
                {
                    var attrScene = xmlScene.Attributes["Name"];
                    if (attrScene != null && !string.IsNullOrWhiteSpace(attrScene.Value))
                    {
                        // Scene names are trimmed and upper-cased, so "buy " and "BUY" refer to
                        // the same scene.
                        scene = attrScene.Value.Trim().ToUpper();
                        foreach (XmlNode xmlMsg in xmlScene.SelectNodes("Message"))
                        {
                            var attrMsgCode = xmlMsg.Attributes["Code"];
                            if (attrMsgCode != null && !string.IsNullOrWhiteSpace(attrMsgCode.Value))
                            {
                                msgCode = 0;
                                // A code that does not parse, or a code of 0, is skipped, so the
                                // dynamic message never receives scene settings.
                                if (UInt32.TryParse(attrMsgCode.Value, out msgCode) && msgCode != 0)
                                    MessageFactory.GetMessageSeed("", msgCode).SceneConfig(scene, xmlMsg);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The rethrow keeps the original exception and stack trace, so load and parse
                // errors reach the caller unchanged.
                throw;
            }
        }
    }
}
