/*
 * Lists the option contracts of the selected basic strategy and keeps one current contract code.
 * Whenever SelectedBasicStrategyBase changes, the handler hooked on first activation empties
 * SourceSymbols and refills it with each strategy item's option symbol in item order. It then sets
 * SymbolID to the first symbol's server code, or to null when the list is empty.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cubic.Wizard;
using Cubic.Quotation;
using Cubic.Connection;
using QuadeRia.Common.Helpers;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    /// <summary>
    /// OptionQuotationComponent.xaml 的交互逻辑
    /// </summary>
    public class OptionQuotationComponent : WindowBase
    {
        /// <summary>
        /// 期权筹码SymbolBase源
        /// </summary>
        public ObservableCollection<SymbolBase> SourceSymbols
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(SourceSymbolsProperty); }
            set { SetValue(SourceSymbolsProperty, value); }
        }

        public event PropertyChangedHandler SourceSymbolsChanged;

        /// <summary>
        /// 选中合约
        /// </summary>
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }

        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// 基础策略
        /// </summary>
        public BasicStrategyBase SelectedBasicStrategyBase
        {
            get { return (BasicStrategyBase)GetValue(SelectedBasicStrategyBaseProperty); }
            set { SetValue(SelectedBasicStrategyBaseProperty, value); }
        }

        public event PropertyChangedHandler SelectedBasicStrategyBaseChanged;

        public OptionQuotationComponent()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("BasicOptionStrategyComponents\\OptionQuotationComponent.xaml", UriKind.Relative));

            // The handler clears this instance rather than replacing it, so it must exist before
            // first activation.
            this.SourceSymbols = new ObservableCollection<SymbolBase>();
        }

        public static readonly DependencyProperty SourceSymbolsProperty = DependencyProperty.Register("SourceSymbols",
typeof(ObservableCollection<SymbolBase>), typeof(OptionQuotationComponent),
new FrameworkPropertyMetadata(null,
FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
FrameworkPropertyMetadataOptions.Journal,
ControlBase.DefaultPropertyChangedCallback));

        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID",
typeof(string), typeof(OptionQuotationComponent),
new FrameworkPropertyMetadata(null,
FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
FrameworkPropertyMetadataOptions.Journal,
ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// All three properties bind two-way by default, so the SymbolID chosen by the handler is
        /// written back to a bound source.
        /// </summary>
        public static readonly DependencyProperty SelectedBasicStrategyBaseProperty = DependencyProperty.Register("SelectedBasicStrategyBase",
typeof(BasicStrategyBase), typeof(OptionQuotationComponent),
new FrameworkPropertyMetadata(null,
FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
FrameworkPropertyMetadataOptions.Journal,
ControlBase.DefaultPropertyChangedCallback));

        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            // The handler is hooked for later strategy changes and then run once, so a strategy
            // assigned before activation is also listed.
            this.SelectedBasicStrategyBaseChanged += OptionQuotationComponent_SelectedBasicStrategyBaseChanged;
            OptionQuotationComponent_SelectedBasicStrategyBaseChanged();
        }

        private void OptionQuotationComponent_SelectedBasicStrategyBaseChanged()
        {
            SourceSymbols.Clear();
            // A null strategy leaves the list empty, and the empty list then sets SymbolID to
            // null.
            if (this.SelectedBasicStrategyBase != null)
            {
                foreach (var item in SelectedBasicStrategyBase.StrategyItems.Select(x => x.OptionSymbol))
                {
                    SourceSymbols.Add(item);
                }
            }

            if(SourceSymbols.Count > 0)
            {
                // A strategy with two items selects the first item's contract. Symbols are added
                // without a duplicate check, so a contract shared by two items appears twice.
                SymbolID = SourceSymbols.FirstOrDefault().ServerCode;
            }
            else
            {
                SymbolID = null;
            }
        }
    }
}
