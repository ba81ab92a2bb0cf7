/*
 * Runs branches that compete with each other. Execute starts the Trigger of every branch at once.
 * The first Trigger to fire becomes SelectedBranch, and the other Triggers are detached and
 * cancelled. When the selected Trigger closes, its context parameters are copied into the Pick's
 * context and its Action runs. The Pick closes once that Action closes, or at once if the branch
 * has no Action. SelectedBranch is the shared state that these event handlers check. Editing
 * Branches while the Pick executes can start new Triggers or close the Pick.
 */
namespace StrategyTrade
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Only Branches goes through the data contract; SelectedBranch is excluded, so a deserialized
    /// Pick starts with no branch chosen.
    /// </summary>
    [DataContract]
    public class Pick : Activity
    {
        #region Properties

        [DataMember]
        [XmlArray]
        [XmlArrayItem]
        public ObservableCollection<PickBranch> Branches { get; private set; }

        /// <summary>
        /// Null until a Trigger fires. Trigger_Triggered sets it and Initialize clears it. Once
        /// set, it blocks any later Trigger from taking over.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public PickBranch SelectedBranch { get; internal set; }
        #endregion

        #region Constructors

        public Pick()
        {
            Branches = new ObservableCollection<PickBranch>();
            // Keeps parent links and running state in step with later edits to Branches.
            Branches.CollectionChanged += new NotifyCollectionChangedEventHandler(Branches_CollectionChanged);
        }
        #endregion

        #region Methods
        /// <summary>
        /// DataContractSerializer does not run the constructor, so the collection handler must be
        /// attached again here or edits after loading would be ignored.
        /// </summary>
        protected override void OnDeserialized(StreamingContext context)
        {
            base.OnDeserialized(context);
            Branches.CollectionChanged += new NotifyCollectionChangedEventHandler(Branches_CollectionChanged);
        }

        private void Branches_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every branch is re-parented on each change, not only the added ones, so a Trigger or
            // Action can always reach this Pick as its Parent.
            foreach (PickBranch branch in Branches)
            {
                branch.Trigger.Parent = this;
                if (branch.Action != null)
                    branch.Action.Parent = this;
            }
            
            if (e.NewItems != null)
            {
                lock (this)
                {
                    foreach (PickBranch branch in e.NewItems)
                    {
                        branch.Initialize();
                        // A branch added while the Pick waits, with nothing yet selected, is
                        // started at once so it can compete. Removing the handler before adding it
                        // keeps one subscription even if the Trigger was started earlier.
                        if (State == ActivityState.Executing && SelectedBranch == null)
                        {
                            branch.Trigger.Triggered -= new EventHandler<ActivityEventArgs>(Trigger_Triggered);
                            branch.Trigger.Triggered += new EventHandler<ActivityEventArgs>(Trigger_Triggered);
                            Context.ExecuteActivity(branch.Trigger);
                        }
                    }
                }
            }
            // While executing, the Pick closes if its last branch is removed or if the selected
            // branch is taken out of Branches.
            if (State == ActivityState.Executing)
            {
                if (Branches.Count == 0)
                    Context.CloseActivity();
                if (SelectedBranch != null && !Branches.Contains(SelectedBranch))
                    Context.CloseActivity();
            }
            
        }
        #endregion


        /// <summary>
        /// Lists each branch's Trigger descendants, followed by its Action descendants when it has
        /// an Action.
        /// </summary>
        public override IEnumerable<T> EnumChildActivity<T>()
        {
            foreach (var pb in Branches)
            {
                foreach (var item in pb.Trigger.EnumChildActivity<T>())
                    yield return item;
                // A branch without an Action lists only its Trigger.
                if (pb.Action != null)
                    foreach (var item in pb.Action.EnumChildActivity<T>())
                        yield return item;
            }
        }

        /// <summary>
        /// Only Triggers are reported, because an Action runs only after its branch has been
        /// selected.
        /// </summary>
        public override IEnumerable<T> GetNextChildActivity<T>()
        {
            foreach (var pb in Branches)
            {
                foreach (var item in pb.Trigger.GetNextChildActivity<T>())
                    yield return item;
            }
            yield break;
        }

        public override IEnumerable<T> GetExecutingActivity<T>()
        {
            // After a selection, only the chosen Action's executing activities count; a chosen
            // branch without an Action yields nothing.
            if (SelectedBranch != null)
                foreach (T activity in (SelectedBranch.Action != null ? SelectedBranch.Action.GetExecutingActivity<T>() : Enumerable.Empty<T>()))
                    yield return activity;
            else
            {
                foreach (PickBranch branch in Branches)
                {
                    // Before a selection, every Trigger that has not closed yet is still a
                    // candidate.
                    if (branch.Trigger.State == ActivityState.Closed) continue;
                    foreach (T activity in branch.Trigger.GetExecutingActivity<T>())
                        yield return activity;
                }
                yield break;
            }
        }

        protected internal override void Initialize()
        {
            base.Initialize();
            // Iterates over a copy so that changes to Branches made while branches initialize do
            // not break the loop.
            foreach (var branch in Branches.ToList())
            {
                branch.Initialize();
            }
            // Clearing the selection lets the next run pick a branch again.
            SelectedBranch = null;
        }

        protected internal override void Reset()
        {
            foreach (PickBranch branch in Branches)
            {
                if (branch.Trigger != null) branch.Trigger.Reset();
                if (branch.Action != null) branch.Action.Reset();
            }
            base.Reset();
        }

        /// <summary>
        /// Each Trigger's handlers are removed before it is cancelled, so events it raises
        /// afterwards cannot select a branch or start an Action.
        /// </summary>
        protected internal override void Cancel(ActivityExecutionContext context)
        {
            lock (this)
            {
                foreach (PickBranch branch in Branches.ToList())
                {
                    branch.Trigger.Triggered -= new EventHandler<ActivityEventArgs>(Trigger_Triggered);
                    branch.Trigger.Closed -= new EventHandler<ActivityEventArgs>(Trigger_Closed);
                    context.CancelActivity(branch.Trigger);
                }
                // The selected Action is cancelled only while it is still executing.
                if (SelectedBranch != null && SelectedBranch.Action != null && SelectedBranch.Action.State == ActivityState.Executing)
                {
                    SelectedBranch.Action.Closed -= new EventHandler<ActivityEventArgs>(Action_Closed);
                    context.CancelActivity(SelectedBranch.Action);
                }
            }
        }

        /// <summary>
        /// Starts every Trigger under the lock, so Trigger_Triggered cannot change the selection
        /// while the Triggers start. The Pick stays Executing until a handler closes it.
        /// </summary>
        protected internal override ActivityState Execute(ActivityExecutionContext context)
        {
            lock (this)
            {
                var _Branches = Branches.ToList();
                foreach (PickBranch branch in _Branches)
                {
                    branch.Trigger.Triggered -= new EventHandler<ActivityEventArgs>(Trigger_Triggered);
                    branch.Trigger.Triggered += new EventHandler<ActivityEventArgs>(Trigger_Triggered);
                    context.ExecuteActivity(branch.Trigger);
                }
            }
            return ActivityState.Executing;
        }

        /// <summary>
        /// Example: branches A and B both run. A fires first, so SelectedBranch becomes A, and B is
        /// detached and cancelled. A later firing of B is never handled.
        /// </summary>
        void Trigger_Triggered(object sender, ActivityEventArgs e)
        {
            e.Activity.Triggered -= new EventHandler<ActivityEventArgs>(Trigger_Triggered);
            // SelectedBranch is checked before and again inside the lock, so only the first
            // Trigger to fire wins when two fire close together.
            if (SelectedBranch != null) return;

            lock (this)
            {
                if (SelectedBranch != null) return;
                SelectedBranch = Branches.FirstOrDefault(x => x.Trigger == e.Activity);
                // A Trigger that is no longer in Branches leaves the selection empty and changes
                // nothing.
                if (SelectedBranch == null) return;
                SelectedBranch.Trigger.Closed -= new EventHandler<ActivityEventArgs>(Trigger_Closed);
                SelectedBranch.Trigger.Closed += new EventHandler<ActivityEventArgs>(Trigger_Closed);

                // The event sender is used as the Pick's execution context for cancelling the
                // other branches.
                ActivityExecutionContext ctx = sender as ActivityExecutionContext;
                foreach (PickBranch curBranch in Branches.ToList())
                {
                    if (curBranch.Trigger != e.Activity)
                    {
                        curBranch.Trigger.Triggered -= new EventHandler<ActivityEventArgs>(Trigger_Triggered);
                        ctx.CancelActivity(curBranch.Trigger);
                    }
                }
            }
        }

        /// <summary>
        /// Ignores any Trigger other than the selected one. It then passes the Trigger's output
        /// parameters on to the Pick's context before the next step.
        /// </summary>
        void Trigger_Closed(object sender, ActivityEventArgs e)
        {
            e.Activity.Closed -= new EventHandler<ActivityEventArgs>(Trigger_Closed);
            if (SelectedBranch == null || SelectedBranch.Trigger != e.Activity) return;
            ActivityExecutionContext ctx = sender as ActivityExecutionContext;

            lock (this)
            {
                foreach (KeyValuePair<string, object> kvp in e.Activity.Context.Parameters)
                    ctx.SetParameter(kvp.Key, kvp.Value);
                // A branch without an Action ends the Pick as soon as its Trigger closes.
                if (SelectedBranch.Action == null)
                    ctx.CloseActivity();
                else
                {
                    SelectedBranch.Action.Closed -= new EventHandler<ActivityEventArgs>(Action_Closed);
                    SelectedBranch.Action.Closed += new EventHandler<ActivityEventArgs>(Action_Closed);
                    ctx.ExecuteActivity(SelectedBranch.Action);
                }
            }
        }

        /// <summary>
        /// Copies the Action's parameters into the Pick's context, then closes the Pick.
        /// </summary>
        void Action_Closed(object sender, ActivityEventArgs e)
        {
            e.Activity.Closed -= new EventHandler<ActivityEventArgs>(Trigger_Closed);
            ActivityExecutionContext ctx = sender as ActivityExecutionContext;
            foreach (KeyValuePair<string, object> kvp in e.Activity.Context.Parameters)
                ctx.SetParameter(kvp.Key, kvp.Value);
            ctx.CloseActivity();
        }

        /// <summary>
        /// Disposes each branch, which also clears its Trigger and Action, and then empties
        /// Branches.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            foreach (var branch in Branches)
            {
                branch.Dispose();
            }
            Branches.Clear();
        }
    }

    /// <summary>
    /// Pairs a Trigger activity, whose firing selects the branch, with an optional Action that runs
    /// after that Trigger closes.
    /// </summary>
    public class PickBranch : IDisposable
    {
        [XmlElement]
        public Activity Trigger { get; set; }

        [XmlElement]
        public Activity Action { get; set; }

        internal virtual void Initialize()
        {
            if (Trigger != null)
                Trigger.Initialize();
            if (Action != null)
                Action.Initialize();
        }

        /// <summary>
        /// Sets both references to null after disposing them.
        /// </summary>
        public void Dispose()
        {
            if (Trigger != null)
            {
                Trigger.Dispose();
                Trigger = null;
            }
            if (Action != null)
            {
                Action.Dispose();
                Action = null;
            }
        }
    }
}
