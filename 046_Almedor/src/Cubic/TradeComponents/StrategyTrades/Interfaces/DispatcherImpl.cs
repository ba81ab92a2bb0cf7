/*
 * Wraps a WPF Dispatcher for DispatcherBase callers, running delegates on the dispatcher's thread
 * and forwarding DoEvent to a shared helper.
 */
using System;
using System.Windows.Threading;
using System.Threading;
using StrategyTrade.Interfaces;

namespace Cubic.TradeComponents.StrategyTrades.Interfaces
{
    internal class DispatcherImpl : DispatcherBase
    {
        Dispatcher Dispatcher;

        public DispatcherImpl(Dispatcher dispatcher)
        {
            Dispatcher = dispatcher;
        }

        public override object Invoke(Delegate method, params object[] args)
        {
            // A null dispatcher, or a call already on the dispatcher's thread, runs the delegate
            // inline through DynamicInvoke instead of marshalling it.
            if (Dispatcher != null && Dispatcher.Thread.ManagedThreadId != Thread.CurrentThread.ManagedThreadId)
                return Dispatcher.Invoke(method, args);
            else
                return method.DynamicInvoke(args);
        }

        public override void DoEvent()
        {
            QuadeRia.Common.ApplicaionHelper.DoEvent();
        }
    }
}
