/*
 * Confirmation window for the transfer orders that TransferOrderWindow hands over after computing
 * their totals. The constructor keeps the list and loads the XAML. Once resources are loaded it
 * copies in the themed resources registered under ConfirmStockOrder's type name. On first
 * activation it sizes the window to the number of orders.
 */
using System;
using System.Collections.Generic;
using PairsTradingWindow.Trade;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using System.Windows;
using System.Windows.Controls;
using Cubic.Business;
using Cubic.Account;

namespace PairsTradingWindow
{
    public class TransferOrderConfirmWindow : WindowBase
    {
        public List<PairTransferOrderInfo> OrderInfos { get; set; }

        public TransferOrderConfirmWindow(List<PairTransferOrderInfo> orderinfos)
        {
            // A null or empty list is rejected, so OnFirstActived never sees zero orders.
            if (orderinfos == null || orderinfos.Count == 0) throw new ArgumentException("orderinfos");

            OrderInfos = orderinfos;

            Application.LoadComponent(this, XamlHelper.GetRelativeUri(@"OrderWindows\TransferOrderConfirmWindow.xaml", UriKind.Relative));
        }

        protected override void OnResourceLoaded()
        {
            if (Resources != null)
            {
                // The theme key joins ConfirmStockOrder's full type name to this window's
                // ResourceKey, so this window picks up the themed resources of that dialog.
                string key = typeof(ConfirmStockOrder).FullName + "_" + base.ResourceKey;
                ResourceDictionary dic = ThemeManager.FindResourceDictionaryByKey(key);

                if (dic != null)
                {
                    // Each entry and each merged dictionary goes into both Resources and
                    // DynamicResource; when the theme has no matching dictionary, both are left
                    // unchanged.
                    foreach (object r in dic.Keys)
                    {
                        Resources.Add(r, dic[r]);
                        this.DynamicResource.Add(r, dic[r]);
                    }

                    foreach (var cd in dic.MergedDictionaries)
                    {
                        Resources.MergedDictionaries.Add(cd);
                        this.DynamicResource.MergedDictionaries.Add(cd);
                    }
                }
            }
        }
        protected override void OnFirstActived()
        {
            if (this.Window != null)
            {
                // Height grows by 20 per order from a base of 190, so 3 orders give 250 and 9 give
                // 370; 10 or more use a fixed 390, which is what 10 rows would give.
                if (OrderInfos.Count > 0 && OrderInfos.Count < 10)
                {
                    this.Window.Height = 190 + 20 * OrderInfos.Count;
                }
                else
                {
                    this.Window.Height = 390;
                }
            }

            base.OnFirstActived();
        }
    }
}
