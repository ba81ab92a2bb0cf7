/*
 * Lets callers invoke delegates and yield. The default runs the delegate directly with
 * DynamicInvoke, and DoEvent just calls Thread.Sleep(0).
 */
namespace StrategyTrade.Interfaces
{
    using System;
    using System.Threading;

    public abstract class DispatcherBase
    {
        protected DispatcherBase()
        {
        }

        public abstract void DoEvent();
        public abstract object Invoke(Delegate method, params object[] args);
    }

    internal class DefaultDispatcher : DispatcherBase
    {
        public override void DoEvent()
        {
            Thread.Sleep(0);
        }

        public override object Invoke(Delegate method, params object[] args)
        {
            return method.DynamicInvoke(args);
        }
    }
}
