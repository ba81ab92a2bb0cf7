/*
 * Declares a named queue of reference-type items handled by worker threads. Callers add items with
 * Enqueue, which reports whether the item was accepted, and control processing with StartProcess
 * and StopProcess. SyncRoot, ThreadPriority and ThreadsCount expose the lock object and the worker
 * settings.
 */
using System;
using System.Threading;

namespace Cubic.Server
{
    /// <summary>
    /// TData is limited to reference types.
    /// </summary>
    public interface IAutoQueue<TData> where TData : class
    {
        /// <summary>同步根对象</summary>
        Object SyncRoot { get; }
        /// <summary>线程优先级</summary>
        ThreadPriority ThreadPriority { get; set; }
        /// <summary>计数</summary>
        int Count { get; }
        /// <summary>线程数</summary>
        int ThreadsCount { get; }
        /// <summary>对象队列的名称,用于辨识队列</summary>
        String QueueName { get; }
        /// <summary>关联的对象队列的控制对象</summary>
        Object BindingObject { get; }
        /// <summary>将项目数据对象加入队列</summary>
        /// <param name="item">项目数据对象</param>
        /// <returns>项目数据是否已经加入队列的状态</returns>
        Boolean Enqueue(TData item);
        /// <summary>从队列中取出项目数据对象</summary>
        TData Dequeue();
        /// <summary>清空队列的项目数据对象</summary>
        void Clear();
        /// <summary>停止处理队列中的项目数据,</summary>
        /// <returns>处理的状态</returns>
        Boolean StopProcess();
        /// <summary>开始处理队列中的项目数据,</summary>
        /// <returns>处理的状态</returns>
        Boolean StartProcess();
    }
}
