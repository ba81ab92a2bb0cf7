/*
 * Keeps named WorkflowEvent objects in a dictionary keyed by name. WorkflowEventArgs carries an
 * event name with a list of arguments.
 */
namespace StrategyTrade
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class WorkflowEventService : IWorkflowService
    {
        public Dictionary<string, WorkflowEvent> Events { get; private set; }

        public WorkflowEventService()
        {
            Events = new Dictionary<string, WorkflowEvent>();
        }

        /// <summary>
        /// Creating an event under a name that already exists replaces the stored event.
        /// </summary>
        public WorkflowEvent CreateWorkflowEvent(string eventName)
        {
            var item = new WorkflowEvent(this, eventName);
            Events[eventName] = item;
            return item;
        }

        /// <summary>
        /// Returns null when no event has that name.
        /// </summary>
        public WorkflowEvent GetWorkflowEvent(string name)
        {
            WorkflowEvent task;
            Events.TryGetValue(name, out task);
            return task;
        }

        public void DeleteWorkflowQueue(string name)
        {
            Events.Remove(name);
        }

        public bool Exists(string name)
        {
            return Events.Keys.Contains(name);
        }

    }

    public class WorkflowEventArgs : EventArgs
    {
        public IComparable EventName { get; private set; }

        public List<object> Args { get; private set; }

        /// <summary>
        /// The list is stored as given, not copied.
        /// </summary>
        public WorkflowEventArgs(string eventName, List<object> items)
        {
            this.EventName = eventName;
            this.Args = items;
        }
    }
}
