/*
 * Extends the formula data context with a one-shot timer that reschedules itself and raises
 * OnTimer on this context and, recursively, on its child strategy contexts. It also finds the
 * nearest strategy context and lets ScriptStrategy fall back to one higher up. EnableTimer creates
 * the timer and schedules the first tick, and TimerCallback runs the handlers and schedules the
 * next. PauseTimer, ResumeTimer and DisableTimer move the shared status field between 1 (running),
 * 2 (paused) and 0 (off). The callback, PauseTimer and ResumeTimer take a lock on the Timer
 * object, and a tick is skipped when the symbol's market is not open or a sleep period is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Formula;
using System.Diagnostics;

namespace StrategyTrade
{
    public class StrategyDataContext : FormulaDataContext
    {
        private Action<StrategyDataContext> cx;
        private int status;
        private ScriptStrategy _ScriptStrategy;

        /// <summary>
        /// Walks up the Parent chain, starting with the given context itself, and returns the first
        /// strategy context found; it returns null if there is none, and also when dataContext is
        /// null.
        /// </summary>
        public static StrategyDataContext GetStrategyDataContext(FormulaDataContext dataContext)
        {
            for (FormulaDataContext ctx = dataContext; ctx != null; ctx = ctx.Parent) 
            {
                if (ctx is StrategyDataContext)
                {
                    return ctx as StrategyDataContext;
                }
            }
            return null;
        }

        /// <summary>
        /// Handlers are kept in cx through a compare-and-swap loop: if another thread changes cx
        /// between the read and the exchange, the combine or remove is retried on the new value, so
        /// concurrent subscribe and unsubscribe calls are not lost.
        /// </summary>
        public event Action<StrategyDataContext> OnTimer
        {
            add
            {
                Action<StrategyDataContext> oldValue;
                Action<StrategyDataContext> newValue;
                do
                {
                    oldValue = cx;
                    newValue = (Action<StrategyDataContext>)Delegate.Combine(oldValue, value);
                }
                while (Interlocked.CompareExchange(ref cx, newValue, oldValue) != oldValue);
            }
            remove
            {
                Action<StrategyDataContext> oldValue;
                Action<StrategyDataContext> newValue;
                do
                {
                    oldValue = cx;
                    newValue = (Action<StrategyDataContext>)Delegate.Remove(oldValue, value);
                }
                while (Interlocked.CompareExchange(ref cx, newValue, oldValue) != oldValue);
            }
        }

        public Timer Timer
        {
            get;
            private set;
        }

        public StrategyDataContext()
        {
            
        }

        public int? OrderMode { get; set; }
        public long BatchSerialNo { get; set; }

        /// <summary>
        /// Runs this context's own handlers first, then recurses depth-first into child strategy
        /// contexts; other kinds of child context are skipped, and so are their descendants.
        /// </summary>
        public void RaiseOnTimerEvent()
        {
            if (cx != null)
            {
                this.cx(this);
            }
            foreach (FormulaDataContext ctx in Children)
            {
                if (ctx is StrategyDataContext)
                {
                    (ctx as StrategyDataContext).RaiseOnTimerEvent();
                }
            }
        }

        /// <summary>
        /// Holds the period in milliseconds; EnableTimer sets it from seconds, and DisableTimer
        /// resets it to 0.
        /// </summary>
        private int TimerPeriod = -1;

        private void TimerCallback(object state)
        {
            if (Timer == null || IsDisposed)
            {
                return;
            }
            try
            {
                // The lock keeps a tick from overlapping PauseTimer or ResumeTimer, and the status
                // check inside it drops a tick that was already queued when the timer was paused.
                lock (this.Timer)
                {
                    if (status != 1)
                    {
                        return;
                    }
                    long start = Stopwatch.GetTimestamp();
                    ILineDataSource lineDataSource = GetDataSourceByStkID("");
                    ISymbol iSymbol = Quotation.GetSymbol(lineDataSource.StkID);
                    // Returns without calling Change, so no further tick is scheduled.
                    if (iSymbol.Market.Status == MarketStatus.NotOpen)
                    {
                        return;
                    }
                    // During a sleep period the timer is pushed out by the remaining sleep wait, clamped
                    // to between 0 and one day (86400000 ms), and the event is skipped.
                    if (iSymbol.LatestSleepPeriod.TotalSeconds > 0)
                    {
                        Timer.Change(Math.Min(86400000L, Math.Max(0, (long)iSymbol.LatestSleepWait.TotalMilliseconds)), -1);
                        return;
                    }
                    try
                    {
                        RaiseOnTimerEvent();
                    }
                    catch (Exception ec)
                    {
                        LogHelper.LogErrMsg(ec, "StrategyDataContext.TimerCallback执行异常：{0}", ec.Message);
                    }
                    // Checked again because a handler may have disabled the timer or disposed the
                    // context while the event ran.
                    if (Timer == null || IsDisposed)
                    {
                        return;
                    }
                    // The next one-shot tick is due after the period minus the time this run took,
                    // with Stopwatch ticks converted to milliseconds; for example a 5000 ms period
                    // and a 1200 ms run give 3800 ms, and a run longer than the period gives 0, so
                    // the next tick fires at once.
                    Timer.Change(Math.Max(0, TimerPeriod - (Stopwatch.GetTimestamp() - start) * 1000 / Stopwatch.Frequency), -1);
                }
            }
            catch (Exception ex)
            {
                // An exception raised after disposal, or when there is no logger, is swallowed
                // without logging.
                if (IsDisposed || LogHelper == null)
                {
                    return;
                }
                LogHelper.LogErrMsg(ex, "StrategyDataContext.TimerCallback执行异常：{0}", ex.Message);
            }
        }

        /// <summary>
        /// period is in seconds, so 3 becomes 3000 ms; any existing timer is disposed first, and a
        /// period of zero or less leaves the timer off.
        /// </summary>
        public void EnableTimer(int period)
        {
            DisableTimer();
            if (period <= 0)
            {
                return;
            }
            TimerPeriod = period * 1000;
            // A timer built with this constructor is unscheduled; nothing fires until a Change
            // call below gives it a due time.
            Timer = new Timer(TimerCallback);
            status = 1;
            ILineDataSource lineDataSource = GetDataSourceByStkID("");
            ISymbol iSymbol = Quotation.GetSymbol(lineDataSource.StkID);
            // When the market is not open the timer stays unscheduled with status 1.
            if (iSymbol.Market.Status == MarketStatus.NotOpen)
            {
                return;
            }
            TimeSpan ts = iSymbol.LatestSleepPeriod;
            if (ts.TotalSeconds > 0)
            {
                // Like the callback, this waits for LatestSleepWait rather than
                // LatestSleepPeriod, with the same one-day cap.
                Timer.Change(Math.Min(86400000L, Math.Max(0, (long)iSymbol.LatestSleepWait.TotalMilliseconds)), -1);
                return;
            }
            // A period of -1 makes each tick one-shot; the callback schedules the one after it.
            Timer.Change(TimerPeriod, -1);
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public void PauseTimer()
        {
            if (Timer == null || IsDisposed || status != 1)
            {
                return;
            }
            lock (Timer)
            {
                status = 2;
                // Change(-1, -1) stops the timer without disposing it, so ResumeTimer can start it
                // again.
                Timer.Change(-1, -1);
            }
        }

        public void ResumeTimer()
        {
            if (Timer == null || IsDisposed || status != 2)
            {
                return;
            }
            lock (Timer)
            {
                status = 1;
                // Resuming waits a full period, not the time that was left when the timer was
                // paused.
                Timer.Change(TimerPeriod, -1);
            }
        }

        /// <summary>
        /// Does nothing when there is no timer; otherwise it disposes the timer and sets status
        /// back to 0, so Pause and Resume do nothing until EnableTimer runs again.
        /// </summary>
        public void DisableTimer()
        {
            if (Timer != null)
            {
                Timer.Dispose();
                Timer = null;
                TimerPeriod = 0;
                status = 0;
            }
        }

        public override void Dispose()
        {
            // The timer is disposed before the base context, so no further tick is scheduled.
            DisableTimer();
            base.Dispose();
        }

        public ScriptStrategy ScriptStrategy
        {
            get
            {
                // When nothing is set here, the value comes from the nearest strategy context
                // above this one, which applies the same fallback; the result is null if no
                // context in the chain has one.
                if (this._ScriptStrategy == null)
                {
                    StrategyDataContext ctx = StrategyDataContext.GetStrategyDataContext(Parent);
                    if (ctx != null)
                    {
                        return ctx.ScriptStrategy;
                    }
                }
                return _ScriptStrategy;
            }
            set
            {
                this._ScriptStrategy = value;
            }
        }
    }
}
