/*
 * Runs a tree of Activity objects on a BackgroundWorker, can repeat the run several times, and
 * tracks progress through a WorkflowState that raises StateChanged on every assignment. Start
 * registers new queuing and event services and launches the worker. If the caller waits, Start
 * pumps the shared Dispatcher until the worker body returns; that body calls OnStart, executes
 * Root in a new ActivityExecutionContext and raises Refresh. When Root closes, Root_Closed either
 * marks the run Completed or, while IsLoopable holds, calls OnIterated, which advances the loop
 * and starts the next pass on a new worker. Outside code feeds a running workflow through
 * EnqueueItem and SetEvent, which find the services by type. Pause, Resume, Abort, Reset and
 * Restart move the state, and subclasses hook in through the virtual On methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Threading;
using System.ComponentModel;
using StrategyTrade.Interfaces;

namespace StrategyTrade
{
    /// <summary>
    /// 工作流类
    /// </summary>
    [DataContract]
    public class Workflow : IDisposable
    {
        /// <summary>
        /// 工作流服务的集合
        /// </summary>
        [IgnoreDataMember]
        List<IWorkflowService> Services = new List<IWorkflowService>();

        /// <summary>
        /// Backing field that is written only through Root, so replacing the tree always goes
        /// through the abort and state reset.
        /// </summary>
        Activity _Root;

        /// <summary>
        /// Written only by the State setter, so every change raises StateChanged.
        /// </summary>
        WorkflowState _State;

        /// <summary>
        /// 指示是否工作结束了
        /// </summary>
        [IgnoreDataMember]
        bool IsWorkerCompleted = false;

        /// <summary>
        /// 迭代次数
        /// </summary>
        [IgnoreDataMember]
        protected int iterator = 0;

        /// <summary>
        /// 状态改变事件
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// 刷新事件
        /// </summary>
        public event EventHandler Refresh;

        /// <summary>
        /// 内部使用的活动执行上下文
        /// </summary>
        [IgnoreDataMember]
        ActivityExecutionContext Context;

        /// <summary>
        /// 授权码
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string AuthCode { get; set; }

        /// <summary>
        /// 账户标识
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 2)]
        public long AcctId { get; set; }

        /// <summary>
        /// 序列号
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 3)]
        public long SequenceNo { get; set; } = -1;

        /// <summary>
        /// 证券代码
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string StkId { get; set; }

        /// <summary>
        /// 指示是否已经释放资源了
        /// </summary>
        public bool IsDisposed { get; private set; } = false;

        /// <summary>
        /// 指示是否处于可以被执行的状态
        /// </summary>
        public bool IsActived
        {
            get
            {
                // Active means not disposed, not Aborted, Completed or Paused, and at least one
                // StrategyActivity in the tree currently executing; a Running workflow whose
                // strategies are all idle reports false.
                if (IsDisposed) return false;
                if (State == WorkflowState.Aborted || State == WorkflowState.Completed || State == WorkflowState.Paused) return false;
                if (Root == null) return false;
                var actExecutings = Root.GetExecutingActivity<StrategyActivity>();
                return actExecutings.Any();
            }
        }

        /// <summary>
        /// 获取或设置该工作流的根Activity
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public Activity Root
        {
            get { return _Root; }
            set
            {
                // Replacing a root calls Abort first, but Abort acts only when Running, so in any
                // other state the old tree is dropped without being cancelled.
                if (_Root != null)
                {
                    // 中止该Activity
                    Abort();
                }

                _Root = value;
                // Any assignment, null included, puts the workflow back to Initialized so Start
                // can launch it.
                State = WorkflowState.Initialized;
                if (_Root != null)
                {
                    // Detaches the new root so it is the top of its tree.
                    _Root.Parent = null;
                }
            }
        }

        /// <summary>
        /// 循环次数
        /// </summary>
        [IgnoreDataMember]
        internal int LoopCount { get; set; } = 1;

        /// <summary>
        /// 指示是否可以继续跑循环
        /// </summary>
        [IgnoreDataMember]
        public virtual bool IsLoopable
        {
            get
            {
                if (Root == null) return false;
                if (Root is Sequence && (Root as Sequence).Activities.Count == 0)
                {
                    return false;
                }
                // Counts passes: with LoopCount 3, iterator 0 and 1 give true and iterator 2 gives
                // false, so the root runs three times; the default LoopCount of 1 never loops.
                return (this.LoopCount > this.iterator + 1);
            }
        }

        /// <summary>
        /// 获取或设置当前的状态
        /// </summary>
        [IgnoreDataMember]
        public WorkflowState State
        {
            get { return _State; }
            set
            {
                _State = value;
                if (StateChanged != null)
                {
                    // Raised synchronously on whichever thread sets State, including the worker
                    // thread inside Workflow_DoWork.
                    StateChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 获取内部使用的工作线程
        /// </summary>
        [IgnoreDataMember]
        protected BackgroundWorker Worker { get; private set; }

        /// <summary>
        /// 获取或设置一个值来指示是否处于循环过程中
        /// </summary>
        public bool IsInLoopProcess { get; protected set; } = false;

        #region 重载方法

        /// <summary>
        /// 初始化类型
        /// </summary>
        public Workflow()
        {
            InitWorker();
        }

        /// <summary>
        /// 初始化类型
        /// </summary>
        public Workflow(Activity rootActivity)
            : this()
        {
            Root = rootActivity;
        }
        #endregion

        /// <summary>
        /// A busy BackgroundWorker cannot be started again, so each pass and each reset gets a new
        /// worker; CancelAsync only sets a flag, which Workflow_DoWork does not read.
        /// </summary>
        void InitWorker()
        {
            if (Worker != null)
            {
                Worker.CancelAsync();
                Worker.Dispose();
                Worker = null;
            }
            Worker = new BackgroundWorker();
            Worker.WorkerSupportsCancellation = true;
            Worker.DoWork += Workflow_DoWork;
        }

        /// <summary>
        /// Called by the serializer after a data-contract load; it forwards to the virtual
        /// OnDeserialized so subclasses can rebuild their own state.
        /// </summary>
        [OnDeserialized]
        private void Deserialized(StreamingContext context)
        {
            OnDeserialized(context);
        }

        /// <summary>
        /// 反序列化完成后处理
        /// </summary>
        protected virtual void OnDeserialized(StreamingContext context)
        {
            // Services and the worker are not serialized, and deserialization runs neither
            // constructors nor field initializers, so both must be rebuilt before Start.
            this.Services = new List<IWorkflowService>();
            this.InitWorker();
        }

        /// <summary>
        /// 开始迭代/递归处理
        /// </summary>
        void Workflow_DoWork(object sender, DoWorkEventArgs e)
        {
            // Running is set on the worker thread, so after Start(false) returns the caller can
            // still briefly read Initialized.
            State = WorkflowState.Running;
            IsWorkerCompleted = false;
            try
            {
                // OnStart still sees whether this is a repeat pass; the flag is cleared right
                // after, so loop-only logic fires once per pass.
                OnStart();
                IsInLoopProcess = false;
                if (Root != null)
                {
                    Context = new ActivityExecutionContext(this, null, null);
                    // Subscribed anew on each pass; Root_Closed detaches itself, so the handler is
                    // not attached twice.
                    Root.Closed += Root_Closed;
                    Context.ExecuteActivity(Root);
                }

                if (Refresh != null)
                {
                    Refresh(this, EventArgs.Empty);
                }
            }
            finally
            {
                // Set in finally so a waiting Start stops pumping even if OnStart or the execution
                // throws.
                IsWorkerCompleted = true;
            }
        }

        void Root_Closed(object sender, ActivityEventArgs e)
        {
            // Detaches before checking the sender, so a close from any activity removes the
            // handler.
            e.Activity.Closed -= Root_Closed;
            if (e.Activity != Root)
                return;

            // Chooses between another pass and completion; for example, with LoopCount 2 after the
            // first pass IsLoopable is true and a second run starts.
            if (this.IsLoopable)
            {
                // 不算第一次执行，是否在循环过程中
                IsInLoopProcess = true;
                OnIterated();
            }
            else
            {
                // Completed is set before OnFinishied, so overrides see the final state.
                State = WorkflowState.Completed;
                OnFinishied();
            }
        }

        /// <summary>
        /// 开始任务时被调用
        /// </summary>
        protected virtual void OnStart()
        {
            // Only repeat passes reset the root; the first pass runs the tree as built or as left
            // by Reset.
            if (this.IsInLoopProcess)
            {
                Root.Reset();
            }
        }

        /// <summary>
        /// 任务执行结束时被调用
        /// </summary>
        protected virtual void OnFinishied()
        {
        }

        /// <summary>
        /// 当迭代任务时被调用
        /// </summary>
        protected virtual void OnIterated()
        {
            // OnEndLoop runs before the new worker starts, so the iterator or subclass bookkeeping
            // is advanced before the next pass's OnStart.
            OnEndLoop();
            InitWorker();
            Worker.RunWorkerAsync();
        }

        /// <summary>
        /// 当前轮询结束时被调用
        /// </summary>
        protected virtual void OnEndLoop()
        {
            iterator++;
        }

        /// <summary>
        /// 获取工作流服务
        /// </summary>
        /// <typeparam name="T">工作流服务的类型</typeparam>
        /// <returns>指定的工作流服务或默认值</returns>
        internal T GetService<T>() where T : IWorkflowService
        {
            // Returns the first registered service of that type, or null if none is registered.
            return Services.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// 为此Workflow添加一个 IWorkflowService 实例
        /// </summary>
        /// <param name="service">要添加的IWorkflowService实例</param>
        public void AddService(IWorkflowService service)
        {
            // Duplicates are kept, and GetService returns the earliest one.
            Services.Add(service);
        }

        /// <summary>
        /// 从该Workflow中移除一个 IWorkflowService 的实例
        /// </summary>
        /// <param name="service">要移除的IWorkflowService实例</param>
        public void RemoveService(IWorkflowService service)
        {
            Services.Remove(service);
        }

        /// <summary>
        /// 开始此任务
        /// </summary>
        /// <param name="wait">指示调用方是否等待此任务执行结束</param>
        public void Start(bool wait = true)
        {
            if (Root == null) return;

            // Only Initialized or Aborted workflows launch a worker; a Paused one is resumed, and
            // Running or Completed ones are left alone.
            if (this.State == WorkflowState.Aborted || this.State == WorkflowState.Initialized)
            {
                IsWorkerCompleted = false;
                // Services are replaced on each launch, so queues and events from an earlier run
                // do not carry over, and services added before Start are dropped.
                Services.Clear();
                this.AddService(new WorkflowQueuingService());
                this.AddService(new WorkflowEventService());
                Worker.RunWorkerAsync();
                if (!wait) return;

                // Yields the rest of the time slice so the worker can begin before the pumping
                // loop.
                Thread.Sleep(0);
                // Pumps the dispatcher instead of blocking, so work queued for this thread keeps
                // running; the wait ends when the finally in Workflow_DoWork sets
                // IsWorkerCompleted.
                while (!IsWorkerCompleted)
                {
                    StrategyTradeCenter.Dispatcher.DoEvent();
                }
            }
            else if (this.State == WorkflowState.Paused)
            {
                Resume();
            }
        }

        /// <summary>
        /// 暂停任务
        /// </summary>
        public void Pause()
        {
            if (Root == null) return;

            // Pause only changes State and does not stop the worker; EnqueueItem and SetEvent
            // ignore input until Resume.
            if (State != WorkflowState.Running) return;

            State = WorkflowState.Paused;
        }

        /// <summary>
        /// 恢复任务
        /// </summary>
        public void Resume()
        {
            if (Root == null) return;

            if (State == WorkflowState.Paused)
            {
                State = WorkflowState.Running;
            }
        }

        /// <summary>
        /// 中止任务
        /// </summary>
        public void Abort()
        {
            if (Root == null) return;

            // Only a Running workflow is cancelled; Paused, Completed and Initialized workflows
            // keep their state.
            if (State == WorkflowState.Running && Root != null)
            {
                // 检查此任务的状态是否处于活动状态，或者不处于暂停状态，
                // 则中止此任务。
                Root.Closed -= Root_Closed;
                // The handler was detached first, so cancelling the root cannot mark the run
                // Completed or start another pass through Root_Closed.
                Context.CancelActivity(Root);
                State = WorkflowState.Aborted;
            }
        }

        /// <summary>
        /// 重启任务
        /// </summary>
        public void Restart()
        {
            if (Root == null) return;

            // Abort, then Reset to Initialized with a new worker, then a Start that waits.
            Abort();
            Reset();
            Start(true);
        }

        /// <summary>
        /// 重置
        /// </summary>
        public virtual void Reset()
        {
            if (Root == null) return;

            State = WorkflowState.Initialized;
            // Zeroing the iterator restores the full LoopCount for the next Start.
            iterator = 0;
            InitWorker();
            Root.Reset();
        }

        /// <summary>
        /// 将项放置到队列中
        /// </summary>
        /// <param name="queueName">队列名称</param>
        /// <param name="item">队列项</param>
        public void EnqueueItem(string queueName, object item)
        {
            // Locks this instance, so concurrent enqueues are serialized against each other;
            // SetEvent takes no such lock.
            lock (this)
            {
                // Items sent while the workflow is not Running are discarded, not buffered.
                if (State != WorkflowState.Running)
                    return;

                WorkflowQueuingService svc = GetService<WorkflowQueuingService>();
                WorkflowQueue queue = svc.GetWorkflowQueue(queueName);
                // Unknown queue names are ignored.
                if (queue != null)
                    queue.Enqueue(item);
            }
        }

        /// <summary>
        /// 设置某事件
        /// </summary>
        /// <param name="evtName">事件名称</param>
        /// <param name="items">事件参数</param>
        public void SetEvent(string evtName, params object[] items)
        {
            if (State != WorkflowState.Running)
                return;

            WorkflowEventService svc = GetService<WorkflowEventService>();
            WorkflowEvent e = svc.GetWorkflowEvent(evtName);
            // Unknown event names are ignored; the items go to Set as given.
            if (e != null)
                e.Set(items);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            if (IsDisposed) return;

            // IsDisposed is set only when a root exists, so disposing an empty workflow leaves it
            // false and Dispose can run again later.
            if (Root != null)
            {
                IsDisposed = true;

                Root.Dispose();
                // Assigning null runs the Root setter after the tree is disposed: Abort is
                // attempted if the workflow is Running, then State becomes Initialized and
                // StateChanged fires.
                Root = null;
            }
        }
    }
}
