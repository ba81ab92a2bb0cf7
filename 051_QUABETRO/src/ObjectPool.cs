/*
 * Provides a per-thread stack of reusable pooled objects. GetOne pops from the top, and when the
 * stack is empty it refills it with new objects, growing by 20% up to MaxCapacity. PutOne pushes
 * an object back, using the InPool flag to turn away an object that is already in the pool.
 */
using System;
using System.Runtime.Serialization;
namespace QUABETRO
{
    [DataContract(Namespace = "http://dmp.example/DMP")]
    [System.Diagnostics.DebuggerNonUserCode]
    public class ObjectPool<TObject> where TObject : PoolObjectBase, new()
    {
        /// <summary>
        /// Each thread sees its own Instance, so Initialize must run on every thread that uses the
        /// pool.
        /// </summary>
        [ThreadStatic]
        public static ObjectPool<TObject> Instance;
        
        public static void Initialize(UInt32 initCapacity, UInt32 maxCapacity = 200000)
        {
            Instance = new ObjectPool<TObject>(initCapacity, maxCapacity);
        }

        public static void UnInitialize()
        {
            Instance = null;
        }

        public UInt32 Capacity { get; private set; }            //当前分配的总对象数
        public UInt32 MaxCapacity { get; private set; }         //最大对象数

        TObject[] Objects;      //对象池
        int Position;           //当前位置
        private ObjectPool(UInt32 initCapacity = 100, UInt32 maxCapacity = 200000)
        {
            // 设置对象池初始容量和最大容量
            Capacity = Math.Max(100, Math.Min(maxCapacity, initCapacity));
            MaxCapacity = Math.Max(Capacity, maxCapacity);

            Objects = new TObject[Capacity];
            for (int i = 0; i < Capacity; i++)
            {
                Objects[i] = new TObject();
            }

            Position = (int)Capacity - 1;
        }

        private void Expand()
        {
            if (Position < 0)
            {
                if (Capacity < MaxCapacity)
                {
                    // Capacity 1000 grows to 1200. At MaxCapacity the existing array is instead
                    // refilled with new objects of the same size.
                    Capacity = (UInt32)Math.Min(MaxCapacity, 1.2 * Capacity);
                    Objects = new TObject[Capacity];
                }
                else
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("对象池[{0}]达到上限{1}", typeof(TObject).FullName, MaxCapacity));
                }
                for (int i = 0; i < Capacity; i++)
                {
                    Objects[i] = new TObject();
                }
                Position = (int)Capacity - 1;
            }
        }

        //取对象
        public TObject GetOne()
        {
            TObject obj = null;
            if (Position < 0)
                Expand();

            obj = Objects[Position--];
            obj.InPool = false;
            return obj;
        }

        //归还对象
        public void PutOne(TObject obj)
        {
            if (obj == null)
                return;
            // When the stack is already full, the object is simply not kept.
            if (Position + 1 >= Capacity)
                return;
            if (obj.InPool)
                return;
            obj.InPool = true;
            Objects[++Position] = obj;
        }
    }
}
