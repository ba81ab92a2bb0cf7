/*
 * Abstract base for every workflow step. It carries the parent link, the run state, the execution
 * context, two internal events and a manual-reset wait handle that is signalled once the activity
 * closes. Both the constructor and data-contract deserialization go through OnConstruct, so the
 * handle and the Initialized state exist however the object was created. Subclasses override
 * Execute, Cancel, Close and the child-enumeration methods; the defaults here yield no children
 * and finish at once. Initialize and Reset clear the context and all event subscribers and re-arm
 * the handle, so an activity can be run again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Threading;

namespace StrategyTrade
{
    /// <summary>
    /// 工作流活动
    /// </summary>
    [DataContract]
    [KnownType(typeof(Sequence))]
    [KnownType(typeof(Pick))]
    [XmlInclude(typeof(Sequence))]
    [XmlInclude(typeof(Pick))]
    public abstract class Activity : IDisposable
    {
        #region 动态属性及事件

        /// <summary>
        /// 对父类的引用
        /// </summary>
        [XmlIgnore]
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public Activity Parent { get; internal set; }

        /// <summary>
        /// 当前状态
        /// </summary>
        [XmlIgnore]
        public ActivityState State { get; internal set; }

        /// <summary>
        /// 活动执行环境
        /// </summary>
        [XmlIgnore]
        public ActivityExecutionContext Context { get; internal set; }

        /// <summary>
        /// 活动结束事件
        /// </summary>
        internal event EventHandler<ActivityEventArgs> Closed;

        /// <summary>
        /// 活动被触发事件
        /// </summary>
        internal event EventHandler<ActivityEventArgs> Triggered;        

        /// <summary>
        /// 最终结束事件句柄
        /// </summary>
        private ManualResetEvent FinishEvent { get; set; }

        #endregion

        #region 构造 初始化

        /// <summary>
        /// 初始化 Activity 类的新实例。
        /// </summary>
        protected Activity()
            : base()
        {
            this.Parent = null;
            // OnConstruct is virtual, so a derived override runs here before the derived
            // constructor body and must not depend on fields that body sets.
            OnConstruct();
        }

        /// <summary>
        /// The data-contract serializer does not run constructors, so this hook is where
        /// OnConstruct gets called for deserialized instances.
        /// </summary>
        [OnDeserializing]
        private void Deserializing(StreamingContext context)
        {
            OnDeserializing(context);
        }

        [OnDeserialized]
        private void Deserialized(StreamingContext context)
        {
            OnDeserialized(context);
        }

        /// <summary>
        /// 反序列化按过程，方便子类扩展
        /// </summary>
        /// <param name="context"></param>
        protected virtual void OnDeserializing(StreamingContext context)
        {
            OnConstruct();
        }

        /// <summary>
        /// 反序列化完成过程，方便子类扩展
        /// </summary>
        /// <param name="context"></param>
        protected virtual void OnDeserialized(StreamingContext context)
        {          
        }

        /// <summary>
        /// 构造，方便子类扩展
        /// </summary>
        protected internal virtual void OnConstruct()
        {
            // The handle starts unsignalled; RaiseClosedEvent sets it, and Initialize or Reset
            // clear it again.
            FinishEvent = new ManualResetEvent(false);
            State =  ActivityState.Initialized;
        }

        #endregion

        #region 功能

        #region 静态功能

        /// <summary>
        /// 获取当前所有下级，包含下级的下级
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public virtual IEnumerable<T> EnumChildActivity<T>() where T : Activity
        {
            // Leaf default: no descendants; container activities override this.
            yield break;
        }

        /// <summary>
        /// 获取当前下级
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public virtual IEnumerable<T> GetNextChildActivity<T>() where T : Activity
        {
            yield break;
        }

        #endregion

        #region 动态功能

        /// <summary>
        /// The default yields nothing, so an activity that does not override this is never reported
        /// as executing.
        /// </summary>
        public virtual IEnumerable<T> GetExecutingActivity<T>() where T : Activity
        {
            yield break;
        }

        protected void Trigger()
        {
            // This needs Context, which is null after Initialize or Reset until one is assigned
            // again.
            this.Context.TriggerActivity();
        }

        /// <summary>
        /// 引发Closed事件
        /// </summary>
        internal void RaiseClosedEvent(ActivityExecutionContext context)
        {
            if (Closed != null)
            {
                // The context, not the activity, is the sender; the activity travels in the event
                // args.
                Closed(context, new ActivityEventArgs(this));
            }
            // The handle is signalled after the handlers return, so anything waiting on it sees
            // the close only once subscribers have run.
            FinishEvent.Set();
        }

        internal void RaiseTriggeredEvent(ActivityExecutionContext context)
        {
            if (Triggered != null)
            {
                Triggered(context, new ActivityEventArgs(this));
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        protected internal virtual void Initialize()
        {
            State = ActivityState.Initialized;
            // Dropping the delegates removes every subscriber, so anything that listens must
            // subscribe again after this call.
            Closed = null;
            Triggered = null;
            Context = null;
            FinishEvent.Reset();
        }

        /// <summary>
        /// 重置
        /// </summary>
        protected internal virtual void Reset()
        {
            // Reset takes the same steps as Initialize; subclasses override the two separately.
            State = ActivityState.Initialized;
            Closed = null;
            Triggered = null;
            Context = null;
            FinishEvent.Reset();
        }

        /// <summary>
        /// 运行活动
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected internal virtual ActivityState Execute(ActivityExecutionContext context)
        {
            // The base behaviour finishes synchronously: an activity that does not override
            // Execute is closed as soon as it runs.
            return ActivityState.Closed;
        }

        /// <summary>
        /// 取消执行中的活动
        /// </summary>
        /// <param name="context"></param>
        protected internal virtual void Cancel(ActivityExecutionContext context)
        {
        }

        /// <summary>
        ///  关闭活动。
        /// </summary>
        /// <param name="context"></param>
        protected internal virtual void Close(ActivityExecutionContext context)
        {
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        protected internal virtual void Uninitialize()
        {
        }        

        public virtual void Dispose()
        {
        }

        #endregion

        #endregion
    }
}
