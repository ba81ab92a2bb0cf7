/*
 * Reference-counts live instances in one shared counter, so that AccountCenter's IsUpdateLocalInfo
 * flag stays on while any instance is undisposed. Construction can turn the flag on, but only once
 * the quotation center's market-building worker exists and has finished. Disposing the last
 * instance turns it off.
 */
using System;
using System.Linq;
using Cubic.Quotation;

namespace Cubic.Account.Position
{
    /// <summary>
    /// 自动升恒持仓浮动盈亏等信息
    /// 将持仓盈亏指标修改
    /// </summary>
    public sealed class AutoUpdatePositionLocalInfo : IDisposable
    {
        /// <summary>
        /// Shared by all instances and changed only while lockobj is held.
        /// </summary>
        static int Count { get; set; }
        static readonly object lockobj = new object();

        public bool IsDisposed { get; private set; }

        public AutoUpdatePositionLocalInfo()
        {
            this.IsDisposed = false;
            lock (lockobj)
            {
                Count++;
                if (!AccountCenter.Instance.IsUpdateLocalInfo)
                {
                    if (null != QuotationCenter.QuotCenter.BuildMarketsWorker)
                    {
                        // Join(0) checks whether the worker has ended without waiting for it. If
                        // the worker is still running, Count still rises, but the flag stays off.
                        if (QuotationCenter.QuotCenter.BuildMarketsWorker.IsFinishied || QuotationCenter.QuotCenter.BuildMarketsWorker.Join(0))
                        {
                            AccountCenter.Instance.IsUpdateLocalInfo = true;
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            lock (lockobj)
            {
                // Makes a repeat Dispose do nothing, so each instance lowers Count at most once.
                if (this.IsDisposed) return;
                Count--;
                if (Count == 0)
                {
                    AccountCenter.Instance.IsUpdateLocalInfo = false;
                }
                else if (Count < 0)
                {
                    throw new Exception("这是什么情况！");
                }
                this.IsDisposed = true;
            }
        }


        /// <summary>
        /// Never lowers Count itself, so the flag stays set until Dispose is called.
        /// </summary>
        ~AutoUpdatePositionLocalInfo()
        {
            if (!this.IsDisposed)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Break();
                }
            }
        }



    }
}
