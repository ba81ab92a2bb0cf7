/*
 * Shows the confirmation step for closing one or more pairs. The constructor takes a non-empty
 * list of close orders, stores it in OrderInfos for the XAML bindings and then loads the window's
 * markup. When resources are loaded it copies a theme resource dictionary into the window. On
 * first activation it sizes the window height to the number of orders, capped at ten rows.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Cubic.Business;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using PairsTradingWindow.Trade;

namespace PairsTradingWindow
{
    /// <summary>
    /// CloseOrderConfirmWindow.xaml 的交互逻辑
    /// </summary>
    public class CloseOrderConfirmWindow : WindowBase
    {
        #region 属性

        private List<PairCloseOrderInfo> _orderInfos;

        public List<PairCloseOrderInfo> OrderInfos
        {
            get { return _orderInfos; }
            set
            {
                // Assigning the same list again is ignored, so PropertyChanged is raised only when
                // a different list is set.
                if (_orderInfos == value)
                {
                    return;
                }
                _orderInfos = value;
                OnPropertyChanged("OrderInfos");
            }
        }
        #endregion

        #region 构造方法
        public CloseOrderConfirmWindow(List<PairCloseOrderInfo> orderinfos)
        {
            if (orderinfos == null || orderinfos.Count == 0)
            {
                throw new System.ArgumentException("orderinfos");
            }

            // The list is set before the markup is loaded, so bindings created while LoadComponent
            // runs see the orders from the start.
            OrderInfos = orderinfos;
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OrderWindows\\CloseOrderConfirmWindow.xaml", UriKind.Relative));
        }
        #endregion

        #region 方法
        protected override void OnResourceLoaded()
        {
            if (Resources != null)
            {
                var key = typeof(ConfirmStockOrder).FullName + "_" + ResourceKey;
                var rd = ThemeManager.FindResourceDictionaryByKey(key);
                if (rd != null)
                {
                    // Resources.Add throws on a key that is already present, so this copy relies
                    // on the window not yet holding any of the theme's keys.
                    foreach (var item in rd.Keys)
                    {
                        this.Resources.Add(item, rd[item]);
                        DynamicResource.Add(item, rd[item]);
                    }
                    foreach (ResourceDictionary item in rd.MergedDictionaries)
                    {
                        this.Resources.MergedDictionaries.Add(item);
                        DynamicResource.MergedDictionaries.Add(item);
                    }
                }
            }
        }
        #endregion

        protected override void OnFirstActived()
        {
            if (Window != null)
            {
                // Height is 190 plus 20 per row: 3 orders give 250 and 9 give 370. Ten or more
                // fall to the else branch and stay at 390, so the window stops growing after ten
                // rows.
                if (OrderInfos.Count > 0 && OrderInfos.Count < 10)
                {
                    Window.Height = 190 + 20 * OrderInfos.Count;
                }
                else {
                    Window.Height = 190 + 20 * 10;
                }
            }

            base.OnFirstActived();
        }
    }
}
