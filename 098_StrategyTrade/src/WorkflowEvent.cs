/*
 * Represents a named workflow event whose Set call passes its arguments to every subscriber.
 * Handlers owned by an Activity receive that activity's Context as sender, and all other handlers
 * receive null.
 */
using System;
using System.Linq;

namespace StrategyTrade
{
    public class WorkflowEvent
    {
        public string EventName
        {
            get;
            private set;
        }

        public WorkflowEventService EventService
        {
            get;
            private set;
        }

        public event EventHandler<WorkflowEventArgs> Notify;

        internal WorkflowEvent(WorkflowEventService wes, string eventName)
        {
            this.EventService = wes;
            this.EventName = eventName;
        }

        public void Set(params object[] items)
        {
            // With no subscribers Set does nothing. Otherwise each handler is invoked on its own
            // so the sender can be chosen per subscriber, and each call gets a fresh
            // WorkflowEventArgs built from a new list made from items.
            if (Notify != null)
                foreach (EventHandler<WorkflowEventArgs> eh in Notify.GetInvocationList())
                {
                    if (eh.Target is Activity)
                        eh((eh.Target as Activity).Context, new WorkflowEventArgs(EventName, items.ToList()));
                    else
                        eh(null, new WorkflowEventArgs(EventName, items.ToList()));
                }
        }
    }
}
