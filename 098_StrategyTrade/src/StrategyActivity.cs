/*
 * Wraps one TradeStrategy as a leaf workflow activity and drives it from workflow events. Execute
 * stores the strategy in the context and hooks the strategy's events and the workflow's shared
 * tick and timer events. It then starts the strategy on the trade center's dispatcher. Each tick
 * or timer notification is forwarded to the strategy on the dispatcher under a lock, and the
 * activity closes once the strategy is Finished. Close unhooks handlers and stops the strategy;
 * Dispose also disposes it and nulls the reference, which the handlers check.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using StrategyTrade.Interfaces;
using System.Diagnostics;

namespace StrategyTrade
{
    /// <summary>
    /// 交易策略活动。此活动为策略单的工作流容器，所有策略单都应包含此活动
    /// </summary>
    [DataContract]
    public class StrategyActivity : Activity
    {
        #region 动态属性及事件

        /// <summary>
        /// 策略对象
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 2)]
        [XmlElement]
        public TradeStrategy Strategy { get; private set; }

        #endregion

        #region 构造 初始化

        public StrategyActivity()
        {
        }

        public StrategyActivity(TradeStrategy strategy)
            : this()
        {
            // The parameterless constructor leaves Strategy null, which Execute rejects.
            if (strategy == null)
            {
                throw new ArgumentNullException("strategy");
            }
            this.Strategy = strategy;
        }

        #endregion

        #region 功能

        /// <summary>
        /// As a leaf, it enumerates only itself, and only if it is of type T.
        /// </summary>
        public override IEnumerable<T> EnumChildActivity<T>()
        {
            if (this is T)
            {
                yield return this as T;
            }
        }

        public override IEnumerable<T> GetNextChildActivity<T>()
        {
            if (this is T)
            {
                yield return this as T;
            }
        }

        /// <summary>
        /// The activity is reported as executing only while it is not Closed, the strategy allows
        /// trading, and the strategy is Listening or Triggered.
        /// </summary>
        public override IEnumerable<T> GetExecutingActivity<T>()
        {
            if (
                (this is T) &&
                State != ActivityState.Closed &&
                Strategy != null && Strategy.AllowTrade &&
                (Strategy.StrategyState == StrategyState.Listening ||
                  Strategy.StrategyState == StrategyState.Triggered))
            {
                yield return this as T;
            }
        }

        /// <summary>
        /// 在调度器上执行委托，出错时抛出内部异常
        /// </summary>
        protected void Invoke(Delegate method, params object[] args)
        {
            // Runs the delegate on the dispatcher; if the caught exception wraps another, the
            // inner one is rethrown so callers see the strategy's own error.
            try
            {
                StrategyTradeCenter.Dispatcher.Invoke(method, args);                
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    throw ex.InnerException;
                }
                throw;
            }
        }

        protected T Invoke<T>(Delegate method, params object[] args)
        {
            try
            {
                // Uses the same unwrapping as the void overload; the dispatcher's result is cast
                // to T.
                return (T)StrategyTradeCenter.Dispatcher.Invoke(method, args);
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    throw ex.InnerException;
                }
                throw;
            }
        }

        private void Strategy_StateChanged(object sender, EventArgs e)
        {
            TradeStrategy strategy = sender as TradeStrategy;
            // Events from a strategy other than the current one detach this handler from that
            // strategy and are otherwise ignored.
            if (strategy != Strategy)
            {
                if (strategy != null)
                {
                    strategy.StateChanged -= new EventHandler(Strategy_StateChanged);
                }
                return;
            }

            // Only Finished matters here: it closes the activity through the context.
            switch (Strategy.StrategyState)
            {
                case StrategyState.Finished:
                    Context.CloseActivity();
                    break;
            }
        }

        private void Strategy_Triggered(object sender, TriggerEventArgs e)
        {
            // One-shot: the handler removes itself, so the activity triggers at most once per
            // Execute, which subscribes it again.
            Strategy.Triggered -= new EventHandler<TriggerEventArgs>(Strategy_Triggered);
            Trigger();
        }

        /// <summary>
        /// Each completed loop's trade info is added to the workflow's history.
        /// </summary>
        private void Strategy_OneLoopFinishied(object sender, TradeStrategy.TradeInfoEventArgs e)
        {
            (Context.Workflow as StrategyWorkflow).AddHisTradeInfo(e.Info);
        }

        protected internal override void Reset()
        {
            // Close needs Context to reach the event service, and base.Reset sets Context to null,
            // so Close must run first.
            Close();

            if (Strategy != null)
            {
                Strategy.Reset();
            }
            base.Reset();
        }

        protected internal override ActivityState Execute(ActivityExecutionContext context)
        {
            if (Strategy == null)
            {
                throw new ArgumentNullException("策略对象不能为空");
            }

            // Stores the strategy in the context under the LatestTradeStrategy parameter name.
            context.SetParameter(TradeStrategy.PARMNAME_LatestTradeStrategy, Strategy);

            // 检查下当前策略状态，用于支持在加载时候激活非运行态策略
            if (Strategy.StrategyState == StrategyState.Triggered || Strategy.StrategyState == StrategyState.Finished)
            {
                // A strategy loaded already Triggered or Finished triggers the activity at once; a
                // Finished one then closes without hooking any events.
                context.TriggerActivity();
            }
            if (Strategy.StrategyState == StrategyState.Finished)
            {
                return ActivityState.Closed;
            }

            // Removing before adding keeps one subscription per event even when Execute runs
            // again.
            Strategy.StateChanged -= new EventHandler(Strategy_StateChanged);
            Strategy.StateChanged += new EventHandler(Strategy_StateChanged);

            Strategy.Triggered -= new EventHandler<TriggerEventArgs>(Strategy_Triggered);
            Strategy.Triggered += new EventHandler<TriggerEventArgs>(Strategy_Triggered);

            Strategy.OneLoopFinishied -= new EventHandler<TradeStrategy.TradeInfoEventArgs>(Strategy_OneLoopFinishied);
            Strategy.OneLoopFinishied += new EventHandler<TradeStrategy.TradeInfoEventArgs>(Strategy_OneLoopFinishied);

            WorkflowEventService evServ = context.GetService<WorkflowEventService>();

            // The tick and timer events are shared by name in the event service and created on
            // first use.
            if (!evServ.Exists(TickEventName))
            {
                evServ.CreateWorkflowEvent(TickEventName);
            }
            WorkflowEvent ev = evServ.GetWorkflowEvent(TickEventName);
            ev.Notify -= new EventHandler<WorkflowEventArgs>(OnTick);
            ev.Notify += new EventHandler<WorkflowEventArgs>(OnTick);

            if (!evServ.Exists(TimerEventName))
            {
                evServ.CreateWorkflowEvent(TimerEventName);
            }
            WorkflowEvent ev2 = evServ.GetWorkflowEvent(TimerEventName);
            ev2.Notify -= new EventHandler<WorkflowEventArgs>(OnTimer);
            ev2.Notify += new EventHandler<WorkflowEventArgs>(OnTimer);

            Action action = () =>
                    {
                        Strategy.Start();
                    };            
            // Start runs on the dispatcher, and its exceptions surface here unwrapped.
            Invoke(action);

            // Start may finish the strategy immediately, in which case the activity closes without
            // waiting for events.
            if ((Strategy == null) || (Strategy.StrategyState == StrategyState.Finished))
            {
                return ActivityState.Closed;
            }

            return ActivityState.Executing;
        }

        /// <summary>
        /// 标记一次TICK是否已经被处理
        /// </summary>
        bool bOnTicking;

        private void OnTick(object sender, WorkflowEventArgs e)
        {
            // Skips a tick while another tick or timer call is in progress, or once the strategy
            // has been disposed.
            if (bOnTicking || Strategy == null)
            {
                return;
            }

            bOnTicking = true;
            try
            {
                // The sender is expected to be the execution context, which is used below to close
                // the activity.
                ActivityExecutionContext context = sender as ActivityExecutionContext;
                // Unprepared is treated as an error; Prepared ignores ticks until the strategy is
                // running.
                if (Strategy.StrategyState == StrategyState.Unprepared)
                {
                    throw new Exception("策略状态异常");
                }
                if (Strategy.StrategyState == StrategyState.Prepared)
                {                
                    return;
                }
                if (Strategy.StrategyState == StrategyState.Finished)
                {
                    context.CloseActivity();
                    return;
                }
                // Tick args must be exactly [bar number, shift flag]; any other shape is ignored.
                // Example: Args {12, true} leads to OnTick(12, true, "").
                if (e.Args == null || e.Args.Count != 2)
                {
                    return;
                }

                int barNum = (int)e.Args[0];
                bool isShift = (bool)e.Args[1];
                Action action = () =>
                    {
                        if (Strategy != null)
                        {
                            // The lock on the strategy serializes this call with other code that
                            // locks the same object.
                            lock (Strategy)
                            {
                                Strategy.OnTick(barNum, isShift, "");
                            }                            
                        }
                    };
                Invoke(action);

                ///如果已经结束，则注销
                if (Strategy == null || Strategy.StrategyState == StrategyState.Finished)
                {
                    // The state is checked again after the call, since the tick may have finished
                    // the strategy.
                    Context.CloseActivity();
                }
            }
            catch (Exception exp)
            {
                // A strategy disposed meanwhile ends the tick quietly. The rethrow resets the stack
                // trace.
                if (Strategy == null)
                {
                    return;
                }
                // The error is logged to the strategy's data-context log and to Trace before the
                // exception propagates to the event raiser.
                StrategyDataContext.GetStrategyDataContext(Strategy.DataContext).LogHelper.LogErrMsg(exp, "策略[{0}]处理逐笔信息发生异常，原因：{1}", Strategy.Name, exp.Message);
                Trace.WriteLine(string.Format("策略[{0}]处理逐笔信息发生异常，原因：{1}", Strategy.Name, exp.Message));
                throw exp;
            }
            finally
            {
                // The flag is cleared on every exit, including early returns and exceptions, so
                // later events are not skipped.
                bOnTicking = false;
            }
        }

        private void OnTimer(object sender, WorkflowEventArgs e)
        {
            // The timer also needs a live, undisposed data context before it does anything.
            if (bOnTicking || Strategy == null || Strategy.DataContext == null || Strategy.DataContext.IsDisposed)
            {
                return;
            }

            bOnTicking = true;
            try
            {
                ActivityExecutionContext context = sender as ActivityExecutionContext;
                if (Strategy.StrategyState == StrategyState.Unprepared)
                {
                    throw new Exception("策略状态异常");
                }
                if (Strategy.StrategyState == StrategyState.Prepared)
                {
                    return;
                }
                if (Strategy.StrategyState == StrategyState.Finished)
                {
                    context.CloseActivity();
                    return;
                }
                // Timer args must be exactly [bar number]; any other shape is ignored.
                if (e.Args == null || e.Args.Count !=  1)
                {
                    return;
                }
                int barNum = (int)e.Args[0];
                Action action = () =>
                    {
                        if (Strategy != null)
                        {
                            lock (Strategy)
                            {
                                Strategy.OnTimer(barNum);
                            }                            
                        }
                    };
                // Timer calls take the same dispatcher and lock path as ticks.
                Invoke(action);

                ///如果已经结束，则注销
                if (Strategy == null || Strategy.StrategyState == StrategyState.Finished)
                {
                    Context.CloseActivity();
                }
            }
            catch (Exception exp)
            {
                if (Strategy == null)
                {
                    return;
                }
                StrategyDataContext.GetStrategyDataContext(Strategy.DataContext).LogHelper.LogErrMsg(exp, "策略[{0}]处理Timer事件发生异常，原因：{1}", Strategy.Name, exp.Message);
                Trace.WriteLine(string.Format("策略[{0}]处理Timer事件发生异常，原因：{1}", Strategy.Name, exp.Message));
                throw exp;
            }
            finally
            {
                bOnTicking = false;
            }
        }

        protected internal override void Close(ActivityExecutionContext context)
        {
            // Base Close does nothing; the private Close does the work.
            base.Close(context);
            ///关闭处理
            Close();
        }

        #endregion

        #region 内部函数

        private void Close()
        {
            // Event handlers are detached only when a Context is set; the strategy is stopped
            // either way.
            if (Context != null)
            {
                WorkflowEventService evServ = Context.GetService<WorkflowEventService>();
                if (evServ != null)
                {
                    WorkflowEvent ev = evServ.GetWorkflowEvent(TickEventName);
                    if (ev != null)
                    {
                        ev.Notify -= new EventHandler<WorkflowEventArgs>(OnTick);
                    }
                    ev = evServ.GetWorkflowEvent(TimerEventName);
                    if (ev != null)
                    {
                        ev.Notify -= new EventHandler<WorkflowEventArgs>(OnTimer);
                    }
                }
            }

            if (Strategy != null)
            {
                // The strategy is stopped before its handlers are removed.
                Strategy.Stop(false);
                Strategy.StateChanged -= new EventHandler(Strategy_StateChanged);

                Strategy.Triggered -= new EventHandler<TriggerEventArgs>(Strategy_Triggered);

                Strategy.OneLoopFinishied -= new EventHandler<TradeStrategy.TradeInfoEventArgs>(Strategy_OneLoopFinishied);
            }
        }

        public override void Dispose()
        {
            // Close runs first so handlers are detached before the strategy is disposed; the null
            // reference then makes any pending handler return early.
            this.Close();
            if (Strategy != null)
            {
                Strategy.Dispose();
                Strategy = null;
            }
        }

        #endregion

        #region 常量定义

        /// <summary>
        /// 股票行情事件（逐笔）
        /// </summary>
        public static readonly string TickEventName = "OnTick";

        /// <summary>
        /// 时钟事件
        /// </summary>
        public static readonly string TimerEventName = "OnTimer";

        #endregion
    }
}
