using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Threading;

namespace QuadeRia.Common
{
    /// <summary>
    /// A tree of works run on background threads. Current is the root that CreateChildWork adds
    /// to (or, inside a running work, that work). A child waits for the works it depends on; a
    /// child with a time-out (seconds) that does not end in time fails the tree. Join waits for a
    /// work and all its children and throws AsyncWorkerException when one of them failed.
    /// </summary>
    public class AsyncWorker
    {
        public class AsyncWorkerException : Exception
        {
            public AsyncWorkerException(string message, Exception innerException)
                : base(message, innerException)
            {
            }
        }

        [ThreadStatic]
        private static AsyncWorker running;

        private readonly object sync = new object();
        private readonly List<AsyncWorker> children = new List<AsyncWorker>();
        private readonly ManualResetEvent done = new ManualResetEvent(false);
        private AsyncWorker parent;
        private AsyncWorker[] dependencies = new AsyncWorker[0];
        private bool started;
        private int pending;
        private Exception error;

        public AsyncWorker(string description, int timeout)
        {
            ActionDescription = description;
            Timeout = timeout;
            Report = true;
        }

        public static AsyncWorker Current { get; private set; }

        /// <summary>
        /// Starts a new, empty root for the works to come.
        /// </summary>
        public static void Initialize()
        {
            Current = new AsyncWorker(null, 0);
        }

        public Action<AsyncWorker> Action { get; set; }

        public string ActionDescription { get; private set; }

        /// <summary>
        /// Seconds the work may run; 0: no limit.
        /// </summary>
        public int Timeout { get; private set; }

        /// <summary>
        /// Whether the start of the work is told through the root's Info event.
        /// </summary>
        public bool Report { get; set; }

        public bool IsFinishied { get; private set; }

        public bool IsCanceled { get; private set; }

        /// <summary>
        /// Raised on the root when a work that reports starts; the sender is that work.
        /// </summary>
        public event EventHandler Info;

        /// <summary>
        /// Raised when the work and all its children have ended.
        /// </summary>
        public event EventHandler Finishied;

        public static AsyncWorker CreateChildWork(Action<AsyncWorker> work, string description = null, int timeout = 0, params AsyncWorker[] dependencies)
        {
            var child = new AsyncWorker(description, timeout) { Action = work, dependencies = dependencies ?? new AsyncWorker[0] };
            AsyncWorker parent = running ?? Current;
            if (parent != null)
            {
                parent.AddChild(child);
            }
            return child;
        }

        public static AsyncWorker CreateChildWork(Action<AsyncWorker> work, string description, int timeout, bool report)
        {
            AsyncWorker child = CreateChildWork(work, description, timeout);
            child.Report = report;
            return child;
        }

        /// <summary>
        /// Runs action on the main (UI) thread, without waiting for it.
        /// </summary>
        public static void Invoke(Action action)
        {
            CommonDispatcher.Dispatcher.BeginInvoke(action);
        }

        private void AddChild(AsyncWorker child)
        {
            bool start;
            lock (sync)
            {
                child.parent = this;
                children.Add(child);
                pending++;
                start = started;
            }
            if (start)
            {
                child.Start(true);
            }
        }

        private AsyncWorker Root
        {
            get
            {
                AsyncWorker root = this;
                while (root.parent != null)
                    root = root.parent;
                return root;
            }
        }

        /// <summary>
        /// Starts the work and its children, on background threads when isAsync, else the work's
        /// own action on this thread. A work starts once.
        /// </summary>
        public void Start(bool isAsync)
        {
            List<AsyncWorker> toStart;
            lock (sync)
            {
                if (started)
                    return;
                started = true;
                pending++;
                toStart = children.ToList();
            }
            foreach (AsyncWorker child in toStart)
            {
                child.Start(true);
            }
            if (isAsync)
            {
                var thread = new Thread(Run) { IsBackground = true, Name = ActionDescription ?? "AsyncWorker" };
                thread.Start();
            }
            else
            {
                Run();
            }
        }

        private void Run()
        {
            Exception failure = null;
            foreach (AsyncWorker dependency in dependencies)
            {
                dependency.done.WaitOne();
                if (dependency.error != null)
                {
                    failure = dependency.error;
                    break;
                }
            }
            if (failure == null && Action != null && !Root.IsCanceled)
            {
                if (Report)
                {
                    Root.OnInfo(this);
                }
                failure = Timeout > 0 ? RunWithTimeout() : RunAction();
            }
            Ended(failure);
        }

        private Exception RunAction()
        {
            AsyncWorker outer = running;
            running = this;
            try
            {
                Action(this);
                return null;
            }
            catch (Exception ex)
            {
                return new AsyncWorkerException(ex.Message, ex);
            }
            finally
            {
                running = outer;
            }
        }

        private Exception RunWithTimeout()
        {
            Exception failure = null;
            var thread = new Thread(() => failure = RunAction()) { IsBackground = true, Name = ActionDescription ?? "AsyncWorker" };
            thread.Start();
            if (!thread.Join(Timeout * 1000))
            {
                return new AsyncWorkerException(string.Format("{0}超时", ActionDescription), null);
            }
            return failure;
        }

        /// <summary>
        /// One of the work's parts (its own action or a child) has ended.
        /// </summary>
        private void Ended(Exception failure)
        {
            bool finished;
            lock (sync)
            {
                if (failure != null && error == null)
                    error = failure;
                finished = --pending == 0 && started && !IsFinishied;
                if (finished)
                    IsFinishied = true;
            }
            if (!finished)
                return;
            done.Set();
            var handler = Finishied;
            if (handler != null)
                handler(this, EventArgs.Empty);
            if (parent != null)
                parent.Ended(error);
        }

        private void OnInfo(AsyncWorker worker)
        {
            var handler = Info;
            if (handler != null)
                handler(worker, EventArgs.Empty);
        }

        public void Join()
        {
            Join(System.Threading.Timeout.Infinite);
        }

        /// <summary>
        /// Waits for the work and its children: false when millisecondsTimeout passed first. On a
        /// dispatcher's thread the dispatcher keeps running while it waits.
        /// </summary>
        public bool Join(int millisecondsTimeout)
        {
            bool ended;
            if (Dispatcher.FromThread(Thread.CurrentThread) != null)
            {
                var until = DateTime.Now.AddMilliseconds(millisecondsTimeout);
                while (!(ended = done.WaitOne(50)) && (millisecondsTimeout < 0 || DateTime.Now < until))
                {
                    ApplicaionHelper.DoEvents(DispatcherPriority.Background);
                }
            }
            else
            {
                ended = done.WaitOne(millisecondsTimeout);
            }
            if (ended && error != null && !IsCanceled)
            {
                throw error as AsyncWorkerException ?? new AsyncWorkerException(error.Message, error);
            }
            return ended;
        }

        /// <summary>
        /// Cancels the work: works not yet begun do not run, and Join returns at once.
        /// </summary>
        public void Clear()
        {
            lock (sync)
            {
                IsCanceled = true;
                children.Clear();
                IsFinishied = true;
            }
            done.Set();
        }
    }
}
