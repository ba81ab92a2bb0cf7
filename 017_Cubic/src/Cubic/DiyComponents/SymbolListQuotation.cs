/*
 * Lists a set of quote symbols in a designer window and keeps one quote subscription for that set.
 * The Symbols setter is the only place the list changes. It drops every current subscription,
 * stores the new list, subscribes it asynchronously when it is non-empty and raises
 * PropertyChanged. The exchange subclasses fill the list once, on first activation, with the
 * futures of one exchange ID. SelfStockQuotation fills it from the selected group, starting with
 * the first group. Disposal drops the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.DiyComponents
{
    /// <summary>
    /// 设计器的行情列表组件（088 Component.cs）：一个交易所的期货，或一个自选股分组，列出并订阅其行情。
    /// </summary>
    public abstract class SymbolListQuotation : WindowBase
    {
        /// <summary>
        /// Quotes are requested for these five fields only, for every symbol in the list.
        /// </summary>
        private readonly SubscribeProxy _subscribeProxy = new SubscribeProxy(new[] {
            SymbolField.KnockPrice, SymbolField.BuyPrice1, SymbolField.SellPrice1, SymbolField.TotalKnockQty, SymbolField.ClosePrice });
        private List<SymbolBase> _symbols = new List<SymbolBase>();

        protected SymbolListQuotation()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("SymbolListQuotation.xaml", UriKind.Relative));
        }

        public List<SymbolBase> Symbols
        {
            get { return _symbols; }
            protected set
            {
                // Unsubscribing before the swap stops updates for symbols dropped from the list. A
                // symbol in both the old and new lists is unsubscribed and then subscribed again.
                _subscribeProxy.UnSubscribeAll();
                _symbols = value;
                // An empty list, such as an empty self-stock group, leaves no subscription at all.
                if (_symbols.Count > 0)
                {
                    _subscribeProxy.SubscribeAsync(_symbols.ToArray());
                }
                OnPropertyChanged("Symbols");
            }
        }

        /// <summary>
        /// Collapsed here; only SelfStockQuotation returns Visible to show its group picker.
        /// </summary>
        public virtual Visibility GroupVisibility
        {
            get { return Visibility.Collapsed; }
        }

        public override void OnDispose()
        {
            _subscribeProxy.UnSubscribeAll();
            base.OnDispose();
        }
    }

    /// <summary>一个交易所的期货行情（ExchID 取 095 QuotationCenter 的市场对应）。</summary>
    public abstract class FutureExchangeQuotation : SymbolListQuotation
    {
        private readonly char _exchId;

        protected FutureExchangeQuotation(char exchId)
        {
            _exchId = exchId;
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // Runs on first activation, not in the constructor. For example, ZJSFutureQuotation
            // keeps symbols whose type is Future and whose ExchID is 'F'.
            Symbols = QuotationCenter.QuotCenter.AllSymbols.Where(x => x.SymbolType == SymbolType.Future && x.ExchID == _exchId).ToList();
        }
    }

    /// <summary>中金所期货行情（QFF）。</summary>
    public class ZJSFutureQuotation : FutureExchangeQuotation
    {
        public ZJSFutureQuotation() : base('F') { }
    }

    /// <summary>上海期货行情（QSF）。</summary>
    public class SHFutureQuotation : FutureExchangeQuotation
    {
        public SHFutureQuotation() : base('S') { }
    }

    /// <summary>郑州期货行情（QZF）。</summary>
    public class ZZFutureQuotation : FutureExchangeQuotation
    {
        public ZZFutureQuotation() : base('Z') { }
    }

    /// <summary>大连期货行情（QDF）。</summary>
    public class DLFutureQuotation : FutureExchangeQuotation
    {
        public DLFutureQuotation() : base('D') { }
    }

    /// <summary>自选股行情：选一个自选股分组（QuotationCenter.SelfStock），列出其商品。</summary>
    public class SelfStockQuotation : SymbolListQuotation
    {
        private SelfStockGroup _selectedGroup;

        public ObservableCollection<SelfStockGroup> Groups
        {
            get { return QuotationCenter.QuotCenter.SelfStock; }
        }

        public SelfStockGroup SelectedGroup
        {
            get { return _selectedGroup; }
            set
            {
                _selectedGroup = value;
                // A null group clears the list and its subscriptions. ToList copies the group's
                // symbols, so the list changes only when a group is selected again.
                Symbols = value == null ? new List<SymbolBase>() : value.SymbolList.ToList();
                OnPropertyChanged("SelectedGroup");
            }
        }

        public override Visibility GroupVisibility
        {
            get { return Visibility.Visible; }
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // With no groups, FirstOrDefault gives null, which leaves Symbols empty.
            SelectedGroup = Groups.FirstOrDefault();
        }
    }
}
