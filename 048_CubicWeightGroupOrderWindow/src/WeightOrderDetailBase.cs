/*
 * Holds one security and its target weight, raising change notification for the weight. It
 * subscribes to the last, bid-one and ask-one quote fields for that security from construction
 * until Dispose.
 */
using System;
using Cubic.Quotation;
using QuadeRia.Common;
using Cubic.Business;
using Cubic.GlobalInfo;

namespace Cubic.WeightGroupOrderWindow
{
    public class WeightOrderDetailBase : NotifyObjectBase, IDisposable
    {
        SubscribeProxy subscribeProxy = new SubscribeProxy(new SymbolField[] {
            SymbolField.KnockPrice,//最新价
            SymbolField.BuyPrice1,//买一价
            SymbolField.SellPrice1//卖一价
        });
        public WeightOrderDetailBase(Cubic.Quotation.SymbolBase symbol, double targetWeight)
        {
            // A null security is rejected before any subscription is made.
            if (symbol == null)
            {
                throw new Exception("添加证券信息为空");
            }
            this.Symbol = symbol;
            this.TargetWeight = targetWeight;
            subscribeProxy.SubscribeAsync(this.Symbol);
        }
        /// <summary>
        /// 证券对象
        /// </summary>
        public SymbolBase Symbol { get; set; }
        /// <summary>
        /// 目标权重
        /// </summary>
        private double targetWeight;

        public double TargetWeight
        {
            get { return targetWeight; }
            set
            {
                targetWeight = value;
                OnPropertyChanged("TargetWeight");
            }
        }

        #region IDisposable 成员

        public virtual void Dispose()
        {
            // The security is unsubscribed before the proxy that holds the subscription is
            // disposed.
            subscribeProxy.UnSubscribe(Symbol);
            subscribeProxy.Dispose();
        }

        #endregion
    }
}
