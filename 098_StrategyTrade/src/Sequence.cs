/*
 * Runs child activities one after another, each starting only when the one before it has closed.
 * Execute initializes every child and starts the first one, hooking ContinueAt to its Closed
 * event. ContinueAt copies the closed child's parameters into the Sequence's context and starts
 * the next child still in the Initialized state. When no such child is left, ContinueAt closes the
 * Sequence. Editing Activities while the Sequence runs can start the next child or close the
 * Sequence.
 */
namespace StrategyTrade
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [DataContract]
    public class Sequence : Activity
    {
        #region Properties

        /// <summary>
        /// Not written when null, and placed at position 2 in the serialized order.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 2)]
        [XmlArray]
        [XmlArrayItem]
        public ObservableCollection<Activity> Activities { get; private set; }

        #endregion

        #region Constructors
        public Sequence()
        {
            Activities = new ObservableCollection<Activity>();
            Activities.CollectionChanged += new NotifyCollectionChangedEventHandler(Activities_CollectionChanged);
        }
        #endregion

        #region Methods
        /// <summary>
        /// The constructor is skipped during data-contract deserialization, so the handler is
        /// attached again here.
        /// </summary>
        protected override void OnDeserialized(StreamingContext context)
        {
            base.OnDeserialized(context);
            Activities.CollectionChanged += new NotifyCollectionChangedEventHandler(Activities_CollectionChanged);
        }

        private void Activities_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Re-parents every child after any change. Each added child is then initialized, which
            // puts it in line to run.
            foreach (Activity activity in Activities)
            {
                activity.Parent = this;
            }
            if (e.NewItems != null)
            {
                foreach (Activity activity in e.NewItems)
                {
                    activity.Initialize();
                }
            }
            // Example: if the running child was removed and the remaining children are [Closed,
            // Initialized], the Initialized one starts. If they are all Closed, the Sequence
            // closes.
            if (State == ActivityState.Executing)
            {
                var currentActivity = Activities.FirstOrDefault(x => x.State == ActivityState.Executing);
                var unexecutedActivity = Activities.FirstOrDefault(x => x.State == ActivityState.Initialized);
                if (currentActivity == null && unexecutedActivity == null)
                {
                    Context.CloseActivity();
                }
                else if (currentActivity == null && unexecutedActivity != null)
                {
                    unexecutedActivity.Closed -= new EventHandler<ActivityEventArgs>(ContinueAt);
                    unexecutedActivity.Closed += new EventHandler<ActivityEventArgs>(ContinueAt);
                    Context.ExecuteActivity(unexecutedActivity);
                }
            }
        }
        #endregion

        /// <summary>
        /// Flattens the descendants of all children in collection order.
        /// </summary>
        public override IEnumerable<T> EnumChildActivity<T>()
        {
            foreach (Activity act in Activities)
            {
                foreach (var item in act.EnumChildActivity<T>())
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Returns the items of the first child that yields any. Example: with children A, B and C,
        /// where A yields none and B yields two, the result is B's two items and C is not asked.
        /// </summary>
        public override IEnumerable<T> GetNextChildActivity<T>()
        {
            foreach (Activity activity in Activities)
            {
                List<T> actiData = activity.GetNextChildActivity<T>().ToList();
                if (actiData != null && actiData.Count > 0)
                {
                    foreach (var item in actiData)
                    {
                        yield return item;
                    }
                    break;
                }
            }
            yield break;
        }

        /// <summary>
        /// Reports only the first child that has not closed. Because children run in order, that
        /// child is the current or next one.
        /// </summary>
        public override IEnumerable<T> GetExecutingActivity<T>()
        {
            foreach (Activity act in Activities)
            {
                if (act.State == ActivityState.Closed) continue;
                foreach (var item in act.GetExecutingActivity<T>())
                {
                    yield return item;
                }
                break;
            }
            yield break;
        }

        /// <summary>
        /// Children are initialized before the Sequence itself.
        /// </summary>
        protected internal override void Initialize()
        {
            foreach (Activity child in Activities)
            {
                child.Initialize();
            }
            base.Initialize();
        }

        protected internal override void Reset()
        {
            foreach (Activity child in Activities)
            {
                // Detaches ContinueAt before each reset, so a child that closes later cannot move
                // this Sequence forward.
                child.Closed -= new EventHandler<ActivityEventArgs>(ContinueAt);
                child.Reset();
            }
            base.Reset();
        }

        protected internal override void Cancel(ActivityExecutionContext context)
        {
            foreach (Activity child in Activities)
            {
                child.Closed -= new EventHandler<ActivityEventArgs>(ContinueAt);
                context.CancelActivity(child);
            }
        }

        /// <summary>
        /// An empty Sequence finishes at once with Closed. Otherwise every child is reset to
        /// Initialized, which lets ContinueAt find the next child by state.
        /// </summary>
        protected internal override ActivityState Execute(ActivityExecutionContext context)
        {
            if (Activities.Count == 0) return ActivityState.Closed;
            foreach (Activity child in Activities)
            {
                child.Initialize();
            }
            var firstActivity = Activities[0];
            firstActivity.Closed -= new EventHandler<ActivityEventArgs>(ContinueAt);
            firstActivity.Closed += new EventHandler<ActivityEventArgs>(ContinueAt);
            context.ExecuteActivity(firstActivity);
            return ActivityState.Executing;
        }

        /// <summary>
        /// The next child is chosen by state, not by position. Example: children [Closed A,
        /// Initialized B, Initialized C] start B next.
        /// </summary>
        private void ContinueAt(object sender, ActivityEventArgs e)
        {
            e.Activity.Closed -= new EventHandler<ActivityEventArgs>(ContinueAt);
            var context = sender as ActivityExecutionContext;
            var index = Activities.IndexOf(e.Activity);
            // Parameters from the closed child flow into the Sequence's context, so later children
            // and the parent can read them.
            foreach (var kvp in e.Activity.Context.Parameters)
            {
                context.SetParameter(kvp.Key, kvp.Value);
            }
            var nextActivity = Activities.FirstOrDefault(x => x.State == ActivityState.Initialized);
            if (nextActivity != null)
            {
                nextActivity.Closed -= new EventHandler<ActivityEventArgs>(ContinueAt);
                nextActivity.Closed += new EventHandler<ActivityEventArgs>(ContinueAt);
                context.ExecuteActivity(nextActivity);
            }
            else
            {
                context.CloseActivity();
            }
        }

        /// <summary>
        /// Disposes every child and then empties Activities.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            foreach (var actit in Activities)
            {
                actit.Dispose();
            }
            Activities.Clear();
        }
    }
}
