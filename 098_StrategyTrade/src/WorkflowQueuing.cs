/*
 * Keeps named in-memory first-in-first-out queues in a dictionary held by a queuing service, which
 * creates them and looks them up by name. Enqueue stores an item, then raises QueueItemAvailable
 * for each subscriber, with an Activity's Context or null as sender. It then raises
 * QueueItemArrived with the queue itself as sender.
 */
using System;
using System.Collections.Generic;

namespace StrategyTrade
{
    public class WorkflowQueuingService : IWorkflowService
    {
        public Dictionary<string, WorkflowQueue> Queues
        {
            get;
            private set;
        }

        public WorkflowQueuingService() 
        {
            Queues = new Dictionary<string, WorkflowQueue>();
        }

        internal WorkflowQueue CreateWorkflowQueue(string name)
        {
            WorkflowQueue wqueue = new WorkflowQueue(this, name);
            // Assigning through the indexer replaces any queue already registered under that name,
            // so GetWorkflowQueue no longer returns the earlier queue.
            Queues[name] = wqueue;
            return wqueue;
        }

        public WorkflowQueue GetWorkflowQueue(string name)
        {
            WorkflowQueue wqueue;
            // TryGetValue leaves wqueue null for an unknown name, so callers get null rather than
            // an exception.
            Queues.TryGetValue(name, out wqueue);
            return wqueue;
        }

    }

    public class QueueEventArgs : EventArgs
    {
        public IComparable QueueName
        {
            get;
            private set;
        }

        public QueueEventArgs(string queueName) 
        {
            // The string name is stored as IComparable, which string implements.
            QueueName = queueName;
        }
    }

    public class WorkflowQueue
    {
        public string QueueName
        {
            get;
            private set;
        }

        public WorkflowQueuingService QueuingService
        {
            get;
            private set;
        }

        Queue<object> Data
        {
            get;
            set;
        }

        public event EventHandler<QueueEventArgs> QueueItemArrived;
        public event EventHandler<QueueEventArgs> QueueItemAvailable;

        internal WorkflowQueue(WorkflowQueuingService wqs, string queueName)
        {
            QueuingService = wqs;
            QueueName = queueName;
            Data = new Queue<object>();
        }

        public void Enqueue(object item)
        {
            // The item is queued before any handler runs, so handlers can already Peek or Dequeue
            // it.
            Data.Enqueue(item);

            if (QueueItemAvailable != null)
            {
                foreach (EventHandler<QueueEventArgs> eh in QueueItemAvailable.GetInvocationList())
                {
                    if (eh.Target is Activity)
                        eh((eh.Target as Activity).Context, new QueueEventArgs(this.QueueName));
                    else
                        eh(null, new QueueEventArgs(this.QueueName));
                }
            }
            if (QueueItemArrived != null)
                this.QueueItemArrived(this, new QueueEventArgs(this.QueueName));

        }

        public object Dequeue()
        {
            // Throws InvalidOperationException when the queue is empty, as Peek does.
            return Data.Dequeue();
        }

        public object Peek()
        {
            return Data.Peek();
        }

    }
}
