using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cubic.Quotation;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    /// <summary>
    /// Base of the strategy makers: holds the option contracts handed over by SetInfo, their
    /// distinct strikes (AllPrice) and the strategy type chosen; a maker builds the strategies of
    /// that type (GetStrategyPackage) and counts the profitable ones (StrategyMonitorText).
    /// StrategyTypeChanged tells the window to fetch the package again.
    /// </summary>
    public abstract class StrategyMakerBase : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// The legs are priced at the contracts' last price, so that price is kept live.
        /// </summary>
        private SubscribeProxy newPriceProxy = new SubscribeProxy(new[] { SymbolField.KnockPrice });

        protected StrategyMakerBase()
        {
            AllPrice = new List<double>();
        }

        /// <summary>
        /// 期权合约
        /// </summary>
        protected List<CNOSymbol> Symbols { get; private set; }

        /// <summary>
        /// 全部行权价 (the makers fill it in SetInfo, ascending)
        /// </summary>
        protected List<double> AllPrice { get; private set; }

        private BasicStrategyType selectedStrategyType;

        /// <summary>
        /// 选中的策略类型
        /// </summary>
        public BasicStrategyType SelectedStrategyType
        {
            get { return selectedStrategyType; }
            set
            {
                if (selectedStrategyType == value)
                    return;
                selectedStrategyType = value;
                OnPropertyChanged("SelectedStrategyType");
                OnStrategyTypeChanged();
            }
        }

        private string strategyMonitorText;

        /// <summary>
        /// 策略监控数 (how many strategies can profit)
        /// </summary>
        public string StrategyMonitorText
        {
            get { return strategyMonitorText; }
            protected set
            {
                if (strategyMonitorText == value)
                    return;
                strategyMonitorText = value;
                OnPropertyChanged("StrategyMonitorText");
            }
        }

        /// <summary>
        /// Raised when the strategies to show change: another type, another level, other contracts.
        /// </summary>
        public event EventHandler StrategyTypeChanged;

        protected void OnStrategyTypeChanged()
        {
            RefreshStrategyMonitorText();
            var handler = StrategyTypeChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        internal abstract StrategyPackage GetStrategyPackage();

        internal abstract void RefreshStrategyMonitorText();

        protected abstract bool IsAnyProfit(BasicStrategyBase strategybase);

        /// <summary>
        /// 设置期权合约
        /// </summary>
        internal virtual void SetInfo(List<CNOSymbol> symbols)
        {
            Symbols = symbols;
        }

        /// <summary>
        /// 刷新合约最新价: subscribes the contracts' last price.
        /// </summary>
        protected void RefreshSymbolNewPrice()
        {
            if (Symbols == null || newPriceProxy == null)
                return;
            // Contracts already subscribed are skipped by the proxy.
            newPriceProxy.SubscribeAsync(Symbols.Cast<SymbolBase>().ToList());
        }

        public void Dispose()
        {
            if (newPriceProxy != null && !newPriceProxy.IsDisposed)
            {
                newPriceProxy.Dispose();
                newPriceProxy = null;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
