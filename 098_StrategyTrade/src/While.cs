/*
 * Repeats Content while Condition is true. Execute runs Condition, and when Condition closes,
 * ExecuteContent reads Condition.Result. A false result closes the While, and a true one runs
 * Content. When Content closes, ExecuteCondition resets both Condition and Content and runs
 * Condition again. Without Content, Condition is reset and rerun directly, and a null Condition
 * closes the While at once.
 */
namespace StrategyTrade
{
    using System;

    public class While : Activity
    {
        #region Properties

        private Condition _Condition;
        public Condition Condition
        {
            get
            {
                return _Condition;
            }
            // Setting Condition also makes this While its Parent.
            set
            {
                _Condition = value;
                if (_Condition != null)
                    _Condition.Parent = this;
            }
        }

        private Activity _Content;
        public Activity Content
        {
            get
            {
                return _Content;
            }
            // Setting Content also makes this While its Parent.
            set
            {
                _Content = value;
                if (_Content != null)
                    _Content.Parent = this;
            }
        }
        #endregion

        #region Methods
        protected internal override void Reset()
        {
            if (Condition != null)
                Condition.Reset();
            if (Content != null)
                Content.Reset();
            base.Reset();
        }

        protected internal override void Initialize()
        {
            if (Condition != null)
                Condition.Initialize();
            if (Content != null)
                Content.Initialize();
            base.Initialize();
        }

        /// <summary>
        /// Without a Condition the loop never starts and the While reports Closed. Otherwise it
        /// stays Executing until ExecuteContent sees a false result.
        /// </summary>
        protected internal override ActivityState Execute(ActivityExecutionContext context)
        {
            if (Condition == null) return ActivityState.Closed;
            Condition.Closed -= new EventHandler<ActivityEventArgs>(ExecuteContent);
            Condition.Closed += new EventHandler<ActivityEventArgs>(ExecuteContent);
            context.ExecuteActivity(Condition);
            return ActivityState.Executing;
        }

        /// <summary>
        /// Runs each time Condition closes. Condition.Result decides whether to stop or to run the
        /// body once more.
        /// </summary>
        void ExecuteContent(object sender, ActivityEventArgs e)
        {
            e.Activity.Closed -= new EventHandler<ActivityEventArgs>(ExecuteContent);
            var context = sender as ActivityExecutionContext;
            if (!Condition.Result)
            {
                context.CloseActivity();
                return;
            }
            if (Content != null)
            {
                Content.Closed -= new EventHandler<ActivityEventArgs>(ExecuteCondition);
                Content.Closed += new EventHandler<ActivityEventArgs>(ExecuteCondition);
                context.ExecuteActivity(Content);
            }
            else
            {
                // Condition is reset before it runs again, so it evaluates afresh instead of
                // staying Closed.
                Condition.Reset();
                Condition.Closed -= new EventHandler<ActivityEventArgs>(ExecuteContent);
                Condition.Closed += new EventHandler<ActivityEventArgs>(ExecuteContent);
                context.ExecuteActivity(Condition);
            }
        }

        /// <summary>
        /// Runs when Content closes and starts the next check of Condition. The While closes
        /// instead if Condition has been set to null in the meantime.
        /// </summary>
        void ExecuteCondition(object sender, ActivityEventArgs e)
        {
            e.Activity.Closed -= new EventHandler<ActivityEventArgs>(ExecuteContent);
            var context = sender as ActivityExecutionContext;
            if (Condition == null)
            {
                context.CloseActivity();
                return;
            }
            // Both Condition and Content are reset so they can run again on the next pass.
            Condition.Reset();
            if (Content != null)
                Content.Reset();
            Condition.Closed -= new EventHandler<ActivityEventArgs>(ExecuteContent);
            Condition.Closed += new EventHandler<ActivityEventArgs>(ExecuteContent);
            context.ExecuteActivity(Condition);
        }
        #endregion
    }

}
