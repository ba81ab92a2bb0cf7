/*
 * Keeps a window-level observable list of futures symbols taken from the account's treasury codes.
 * On first activation it subscribes to the account's add event, then builds the list from the
 * current codes, keeping only codes that resolve to a Future symbol. Later additions come in
 * through the event and are applied on the window's dispatcher. Disposal detaches the handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using System.Windows.Threading;
using Cubic.Account;
using Cubic.Quotation;
using Cubic.Business;
namespace Cubic.DiyComponents
{
    /// <summary>
    /// FutureTreasury.xaml 的交互逻辑
    /// </summary>
    public partial class FutureTreasury : WindowBase
    {
        #region 依赖属性
        /// <summary>
        /// Binds two-way by default, so a binding can push a replacement collection back into this
        /// property.
        /// </summary>
        public static readonly DependencyProperty TreasuryStockListProperty =
            DependencyProperty.Register("TreasuryStockList", typeof(ObservableCollection<SymbolBase>), typeof(FutureTreasury),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
        public ObservableCollection<SymbolBase> TreasuryStockList
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(TreasuryStockListProperty); }
            set { SetValue(TreasuryStockListProperty, value); }
        }
        #endregion
        public event PropertyChangedHandler TreasuryStockListChanged;
        public FutureTreasury()
        {
            //初始化界面资源
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("FutureTreasury.xaml", UriKind.Relative));
            if (!ViewHelper.IsInDesignMode)
            {
                bool isMain = ApplicaionHelper.IsInMainThread;
            }
        }
        /// <summary>
        /// 任何初始化工作都优先放到此方法处理
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // Subscribing comes before the snapshot loop.
            BusinessCenter.AccountCenter.TreasuryStockAddEvent += new EventHandler<TreasuryStockAddArgs>(AccountCenter_TreasuryStockAddEvent);
            List<SymbolBase> list = new List<SymbolBase>();
            foreach (string code in BusinessCenter.AccountCenter.TreasurySymbols)
            {
                SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(code);
                // Codes with no known symbol, or with a non-future type, are skipped, so the list
                // holds only futures.
                if (symbol == null) continue;
                if (symbol.SymbolType != SymbolType.Future) continue;
                list.Add(symbol);
            }
            // Assigned once here; later additions change this same instance in place.
            TreasuryStockList = new ObservableCollection<SymbolBase>(list);
        }

        public override void OnDispose()
        {
            base.OnDispose();
            // A new delegate still detaches the one added on first activation, because delegate
            // equality compares target and method.
            BusinessCenter.AccountCenter.TreasuryStockAddEvent -= new EventHandler<TreasuryStockAddArgs>(AccountCenter_TreasuryStockAddEvent);
        }

        void AccountCenter_TreasuryStockAddEvent(object sender, TreasuryStockAddArgs e)
        {
            // Queues the update on this window's dispatcher, so the bound collection is changed on
            // its UI thread whatever thread raised the event.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(e.NewTreasuryStockServerCode);
                // Contains stops duplicates; Insert(0) puts the newest first, so [A,B] plus C
                // becomes [C,A,B].
                if (symbol != null && !TreasuryStockList.Contains(symbol) &&
                    symbol.SymbolType == SymbolType.Future)
                    TreasuryStockList.Insert(0, symbol);
            }));
        }
    }
}
