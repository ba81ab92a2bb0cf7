/*
 * Base class for a queue worker that owns one background thread. StartProcess creates StopEvent
 * and ExitEvent, then starts a loop that waits on the stop signal or on the queue's shared
 * NewDataEvent. The loop drains the IAutoQueue through Dequeue, passes each item to OnDealData,
 * and calls OnIdle on timeouts or when the queue runs dry. StopProcess signals stop, waits for
 * ExitEvent, and aborts the thread if it does not exit in time. Subclasses supply OnDealData,
 * OnIdle and PrepareExecution, and OnExit reports the thread's end to the owning queue.
 */
using System;
using System.Threading;
using System.Runtime.ExceptionServices;
using Log4cb;

namespace Cubic.Server
{
    /// <summary>
    /// 异步队列线程类，需要实现一个队列集合。
    /// </summary>
    /// <typeparam name="TData"></typeparam>
    public abstract class QueueThreadBase<TData> : IDisposable
        where TData : class
    {
        #region members
        protected ILog4cbHelper LogHelper;
        protected AutoResetEvent NewDataEvent;
        #endregion

        #region properties
        /// <summary>
        /// 是否停止
        /// </summary>
        ManualResetEvent StopEvent { get; set; }

        /// <summary>
        /// 退出事件
        /// </summary>
        ManualResetEvent ExitEvent { get; set; }

        /// <summary>
        /// 线程退出事件。
        /// </summary>
        internal event Action<QueueThreadBase<TData>, Exception> OnExit;
        /// <summary>
        /// 关联队列
        /// </summary>
        protected IAutoQueue<TData> AutoQueue;
        /// <summary>
        /// 队列线程
        /// </summary>
        protected Thread ProcessThread;
        public string QueueName { get; set; }
        #endregion

        public QueueThreadBase(IAutoQueue<TData> queue, AutoResetEvent dataEvent, ILog4cbHelper logHelper)
        {
            AutoQueue = queue;
            // A null logger falls back to the ServerContext logger.
            LogHelper = logHelper ?? ServerContext.LogHelper;
            NewDataEvent = dataEvent;
            QueueName = queue.QueueName;
        }
        
        /// <summary>
        /// 预创建时执行的操作。
        /// </summary>
        protected internal virtual void PrepareExecution()
        {
        }

        #region virtual functions
        /// <summary>
        /// 启动处理线程。
        /// </summary>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        protected internal virtual void StartProcess()
        {
            // A second call while the thread is running does nothing; after the thread ends,
            // ProcessThread is null and a new thread is built.
            if (ProcessThread != null && ProcessThread.IsAlive) return;
            StopEvent = new ManualResetEvent(false);
            ExitEvent = new ManualResetEvent(false);
            
            ProcessThread = new Thread(() =>
            {
                // Seeding from a Guid hash gives workers started at the same time different
                // timeout sequences.
                var rand = new Random(Guid.NewGuid().GetHashCode());
                // StopEvent comes first because WaitAny returns the lowest signalled index, so a
                // stop wins over pending data.
                var eventsToWait = new WaitHandle[] { StopEvent, NewDataEvent };

                try
                {
                    // A failing PrepareExecution is only logged, and the loop still starts.
                    PrepareExecution();
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg("准备执行异常, {0}", ex.ToString());
                }

                while (true)
                {
                    try
                    {
                        //等待事件信号
                        var nReason = WaitHandle.WaitAny(eventsToWait, rand.Next(5000, 10000), false);
                        // The wait lasts 5000 to 9999 ms, and index 0 is the stop signal. A
                        // timeout does not exit: if items are queued they are drained, as they
                        // would be after a data signal.
                        if (nReason == 0)
                        {
                            break;
                        }
                        //检查是否有需要处理的数据，如果没有，则认为是超时，进入处理过期数据过程。
                        if (AutoQueue.Count == 0)
                        {
                            // Also reached when another worker has already taken the items the
                            // signal was for.
                            this.OnIdle();
                            continue;
                        }
                        TData data = null;
                        // Drains until Dequeue returns null, so one wake-up handles every item
                        // queued in the meantime.
                        while (true)
                        {
                            data = AutoQueue.Dequeue();
                            //如果返回为NULL，进入处理过期数据过程。
                            if (data == null)
                            {
                                this.OnIdle();
                                break;
                            }
                            //处理队列数据。
                            try
                            {
                                this.OnDealData(data);
                            }
                            catch (ThreadAbortException)
                            {
                                // A ThreadAbortException is passed on to the outer handler so the
                                // thread can report its exit.
                                throw;
                            }
                            catch (Exception ex)
                            {
                                LogHelper?.LogErrMsg("队列（{1}）数据处理出错，错误信息：{0}", ex.Message, QueueName);
                            }
                            finally
                            {
                                // Resets the priority after each item in case OnDealData changed
                                // it, using the queue's current ThreadPriority.
                                Thread.CurrentThread.Priority = AutoQueue.ThreadPriority;
                            }
                        }
                    }
                    catch (ThreadAbortException ex)
                    {
                        //线程要求终结，则退出线程。
                        OnExitThread(ex);
                        // The abort exception goes to OnExit, which AutoQueue uses to start a
                        // replacement worker.
                        break;
                    }
                    catch (Exception ex)
                    {
                        LogHelper?.LogErrMsg("队列（{0}）处理线程异常，原因：{1}", QueueName, ex.Message);
                    }
                }
                try
                {
                    OnExitThread(null);
                }
                catch (Exception  ex)
                {
                    LogHelper.LogErrMsg("线程退出处理异常, {0}", ex.ToString());
                }
                // StopProcess disposes and nulls ExitEvent once it finishes, so the event may
                // already be gone here.
                if (ExitEvent != null)
                {
                    ExitEvent.Set();
                }
                ProcessThread = null;
            });
            ProcessThread.Priority = AutoQueue.ThreadPriority;
            ProcessThread.IsBackground = true;
            ProcessThread.Start();
        }
        /// <summary>
        /// 停止处理线程。
        /// </summary>
        /// <param name="timeout">超时。</param>
        /// <returns></returns>
        protected internal virtual bool StopProcess(int timeout = 5000)
        {
            if (ProcessThread == null || !ProcessThread.IsAlive)
            {
                return true;
            }

            //设置停止信号。
            StopEvent.Set();
            try
            {
                // Waits up to timeout ms (5000 by default) for the thread to set ExitEvent; if it
                // does not, the thread is aborted.
                if (!ExitEvent.WaitOne(timeout))
                {
                    //直接终止线程
                    ProcessThread.Abort();    
                }
            }
            catch (Exception) { }
            finally
            {
                ProcessThread = null;
            }
            // The events are disposed and nulled so that the next StartProcess creates new ones.
            StopEvent.Dispose();
            StopEvent = null;
            ExitEvent.Dispose();
            ExitEvent = null;
            return true;
        }
        /// <summary>
        /// 处理数据队列
        /// </summary>
        /// <param name="data"></param>
        protected virtual void OnDealData(TData data)
        {
        }
        /// <summary>
        /// Queue空闲的时间处理过程
        /// </summary>
        protected virtual void OnIdle()
        { }

        /// <summary>
        /// 线程退出时调用。
        /// </summary>
        protected virtual void OnExitThread(Exception error)
        {
            //通知线程退出
            if (OnExit != null)
            {
                // Handlers run on the worker thread itself.
                OnExit(this, error);
            }
        }
        #endregion

        public void Dispose()
        {
            // Dispose stops with the default 5000 ms timeout; a second call finds no running
            // thread and returns.
            StopProcess();
        }
    }
}
