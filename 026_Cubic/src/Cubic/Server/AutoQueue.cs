/*
 * Holds a locked FIFO of items and a pool of TDealThread workers that drain it. Producers call
 * Enqueue, which stores the item and sets the shared NewDataEvent; a waiting worker wakes and
 * pulls items through Dequeue until it gets null. StartProcess builds ThreadsCount workers by
 * reflection, and StopProcess stops and disposes them all. A worker that exits through a thread
 * abort is replaced by a new one in OnThreadExit. The queue's SyncRoot guards the items, while
 * lock(this) guards the worker list.
 */
using Log4cb;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Cubic.Server
{
    /// <summary>
    /// 自动队列。支持事件自动触发处理线程，
    /// </summary>
    /// <remarks>
    /// 满足处理过程一层线程的队列。
    /// </remarks>
    public class AutoQueue<TData, TDealThread> : IAutoQueue<TData>
        where TData : class
        where TDealThread : QueueThreadBase<TData>
    {
        #region members
        /// <summary>
        /// 队列
        /// </summary>
        private Queue<TData> Datas;
        /// <summary>
        /// AutoResetEvent shared with every worker: one Set releases a single waiting worker, which
        /// then drains the queue, and Dequeue resets it once the queue is found empty.
        /// </summary>
        public AutoResetEvent NewDataEvent;
        private ILog4cbHelper LogHelper;
        #endregion

        #region properties
        /// <summary>
        /// Workers read this when they start and again after each item, so a change takes effect
        /// from the next item.
        /// </summary>
        public ThreadPriority ThreadPriority { get; set; }
        /// <summary>
        /// When true, Enqueue yields the rest of the producer's time slice after signalling, so a
        /// woken worker can run at once.
        /// </summary>
        public bool IsImmediatelyResponse { get; set; }
        #endregion

        #region IAutoQueue
        /// <summary>
        /// This is the object that Clear, Enqueue and Dequeue lock on, so outside code can lock it
        /// to act on the queue atomically.
        /// </summary>
        public object SyncRoot { get { return ((ICollection)Datas).SyncRoot; } }
        public List<TDealThread>  DealThreads { get; private set; }
        public string QueueName { get; private set; }
        public int ThreadsCount { get; private set; }
        public int Count { get { return Datas.Count; } }
        #endregion

        public object BindingObject { get; private set; }

        public AutoQueue(string name, int threadCount, ILog4cbHelper logHelper)
            :this(name, threadCount, logHelper, null)
        {
        }
        public AutoQueue(string name, int threadCount, ILog4cbHelper logHelper, object bindingObject)
        {
            QueueName = name;
            BindingObject = bindingObject;
            // 10000 is only the initial capacity; the queue still grows past it.
            Datas = new Queue<TData>(10000);
            ThreadPriority = ThreadPriority.Normal;
            IsImmediatelyResponse = false;

            NewDataEvent = new AutoResetEvent(false);
            LogHelper = logHelper;
            ThreadsCount = threadCount;
            DealThreads = new List<TDealThread>(ThreadsCount);
        }

        public void Clear()
        {
            lock (((ICollection)Datas).SyncRoot)
            {
                Datas.Clear();
            }
        }

        public bool StopProcess()
        {
            lock (this)
            {
                Parallel.ForEach(DealThreads, x =>
                {
                    try
                    {
                        x.StopProcess();
                        x.Dispose();
                    }
                    catch(Exception ex)
                    {
                        LogHelper.LogErrMsg("停止处理数据异常, {0}", ex.ToString());
                    }
                });
                DealThreads.Clear();
            }
            return true;
        }

        public bool StartProcess()
        {
            lock (this)
            {
                try
                {
                    for (var i = 0; i < ThreadsCount; i++)
                    {
                        var ps = new object[] { this, NewDataEvent, LogHelper };
                        // Workers need a public constructor taking (AutoQueue, AutoResetEvent,
                        // ILog4cbHelper) in that order, or CreateInstance throws and the catch
                        // below wraps the error; workers started before a failure stay in
                        // DealThreads.
                        var thread = Activator.CreateInstance(typeof(TDealThread), ps) as TDealThread;
                        if (thread != null)
                        {
                            thread.OnExit += OnThreadExit;
                            thread.StartProcess();
                            DealThreads.Add(thread);
                        }
                    }
                }
                catch (Exception ex)
                {
                    var err = string.Format("创建队列({1})处理线程出错，错误信息：{0}", ex.Message, QueueName);
                    LogHelper.LogErrMsg(err);
                    throw new Exception(err, ex);
                }
            }
            return true;
        }

        private void OnThreadExit(QueueThreadBase<TData> thread, Exception error)
        {
            // Only exits caused by ThreadAbortException lead to a replacement; a worker that ends
            // after its stop signal reports a null error and is left alone.
            if(thread == null || error == null || !(error is ThreadAbortException)) return;
            lock (this)
            {
                // Once StopProcess has cleared the list, an exiting worker is no longer found
                // here, so no replacement is started.
                if (DealThreads.Contains(thread))
                {
                    DealThreads.Remove(thread as TDealThread);

                    var ps = new object[] {this, NewDataEvent, LogHelper};
                    var threadNew = Activator.CreateInstance(typeof (TDealThread), ps) as TDealThread;
                    if (threadNew != null)
                    {
                        threadNew.OnExit += OnThreadExit;
                        threadNew.StartProcess();
                        DealThreads.Add(threadNew);
                    }
                }
            }
        }

        #region Queue Op
        /// <summary>
        /// 进入队列
        /// </summary>
        /// <param name="item">数据元素</param>
        public bool Enqueue(TData item)
        {
            return Enqueue(item, true);
        }

        public bool Enqueue(TData item, bool bAutoNotify)
        {
            if (item == null)
            {
                // A null item is dropped yet reported as success; if it were queued, a worker's
                // Dequeue would return it and read that as an empty queue.
                return true;
            }
            lock (((ICollection)Datas).SyncRoot)
            {
                Datas.Enqueue(item);
            }
            // With false, the item is stored but no worker is woken until NewDataEvent is set by
            // another call.
            if (bAutoNotify)
            {
                NewDataEvent.Set();
                if (IsImmediatelyResponse && DealThreads.Count > 0)
                {
                    Thread.Sleep(0);
                }
            }
            return true;
        }

        public TData Dequeue()
        {
            TData result;
            lock (((ICollection)Datas).SyncRoot)
            {
                if (Datas.Count == 0)
                {
                    // Resetting here stops workers from waking again on a signal left over from
                    // items that have already been taken.
                    NewDataEvent.Reset();
                    result = default(TData);
                    return result;
                }
                result = Datas.Dequeue();
            }
            return result;
        }


        #endregion

    }

}
