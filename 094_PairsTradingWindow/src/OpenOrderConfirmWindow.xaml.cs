/*
 * Shows a confirmation summary for a pair open order: it takes a PairOpenOrderInfo and, on first
 * activation, totals the buy and sell legs, estimates the commission and sizes the window to the
 * number of order items. OpenOrderWindow builds this window from its frozen order info and shows
 * it modally, closing itself only when this dialog returns true. The totals and the fee are
 * exposed through properties that raise change notifications. When resources load, theme resources
 * keyed by the ConfirmStockOrder type name are copied in.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Wizard;
using PairsTradingWindow.Trade;

namespace PairsTradingWindow
{
    public class OpenOrderConfirmWindow : WindowBase
    {
        /// <summary>
        /// A null order info is rejected before the XAML is loaded, so later steps read OrderInfo
        /// without a null check.
        /// </summary>
        public OpenOrderConfirmWindow(PairOpenOrderInfo orderinfo)
        {
            if (orderinfo == null)
            {
                throw new ArgumentNullException("orderinfo");
            }

            Application.LoadComponent(this, XamlHelper.GetRelativeUri(@"OrderWindows\OpenOrderConfirmWindow.xaml",
                                                                      UriKind.Relative));

            OrderInfo = orderinfo;
        }

        private PairOpenOrderInfo _orderInfo;
        public PairOpenOrderInfo OrderInfo
        {
            get { return _orderInfo; }
            set
            {
                // Assigning the same instance again raises no notification.
                if (_orderInfo == value)
                {
                    return;
                }
                _orderInfo = value;
                OnPropertyChanged("OrderInfo");
            }
        }

        private double _totalBuyAmt = 0;
        public double TotalBuyAmt
        {
            get { return _totalBuyAmt; }
            set
            {
                if (_totalBuyAmt == value)
                {
                    return;
                }
                _totalBuyAmt = value;
                OnPropertyChanged("TotalBuyAmt");
            }
        }

        private double _totalSellAmt = 0;
        public double TotalSellAmt
        {
            get { return _totalSellAmt; }
            set
            {
                if (_totalSellAmt == value)
                {
                    return;
                }
                _totalSellAmt = value;
                OnPropertyChanged("TotalSellAmt");
            }
        }

        private int _buyQty = 0;
        public int BuyQty
        {
            get { return _buyQty; }
            set
            {
                if (_buyQty == value)
                {
                    return;
                }
                _buyQty = value;
                OnPropertyChanged("BuyQty");
            }
        }

        private int _sellQty = 0;
        public int SellQty
        {
            get { return _sellQty; }
            set
            {
                if (_sellQty == value)
                {
                    return;
                }
                _sellQty = value;
                OnPropertyChanged("SellQty");
            }
        }

        private double _estimatedTradingfee = 0;
        public double EstimatedTradingfee
        {
            get { return _estimatedTradingfee; }
            // Unlike the other setters, this one raises a change notification on every assignment,
            // even when the value has not changed.
            set
            {
                _estimatedTradingfee = value;
                OnPropertyChanged("EstimatedTradingfee");
            }
        }

        /// <summary>
        /// Runs the whole calculation once, when the window is first activated, so changes made to
        /// OrderInfo after that point are not reflected in the totals or the fee.
        /// </summary>
        protected override void OnFirstActived()
        {
            // Items are split by BSType, so an item with a value other than 'B' or 'S' is left out
            // of the counts, the amounts and the fees.
            var buylist = OrderInfo.OrderItems.Where(x => x.BSType == 'B').ToList();
            var selllist = OrderInfo.OrderItems.Where(x => x.BSType == 'S').ToList();
            // BuyQty and SellQty count order items, not shares: two buy items of 100 at 10 and 300
            // at 5 give BuyQty 2, while TotalBuyAmt sums price times OrderQty, 10 × 100 + 5 × 300
            // = 2500.
            BuyQty = buylist.Count(x => x.BSType == 'B');
            SellQty = selllist.Count(x => x.BSType == 'S');
            TotalBuyAmt = buylist.Sum(x => x.OrderPrice * x.OrderQty);
            TotalSellAmt = selllist.Sum(x => x.OrderPrice * x.OrderQty);

            // Each item's account follows its OrderTypeDetailFlag, with "00" selecting SAccount
            // and anything else CAccount; the chosen account is dereferenced directly, so it must
            // be set for every flag in use.
            SAccountInfo saccount = OrderInfo.SAccount;
            CAccountInfo caccount = OrderInfo.CAccount;
            double sellfee = 0;
            double buyfee = 0;
            double commisionrate;
            foreach (var item in buylist)
            {
                SymbolBase st = item.Symbol;
                if (item.OrderTypeDetailFlag == "00")
                {
                    // A zero rate for the item's own side falls back to the rate looked up with
                    // side code 'O', so a side-specific rate is used only when it is non-zero.
                    commisionrate = saccount.GetCustTradingFee(st.ExchID, st.Type, st.TradeType, item.BSType).CommisionRate;
                    if (commisionrate == 0)
                    {
                        commisionrate = saccount.GetCustTradingFee(st.ExchID, st.Type, st.TradeType, 'O').CommisionRate;
                    }
                }
                else
                {
                    commisionrate = caccount.GetCustTradingFee(st.ExchID, st.Type, st.TradeType, item.BSType).CommisionRate;
                    if (commisionrate == 0)
                    {
                        commisionrate = caccount.GetCustTradingFee(st.ExchID, st.Type, st.TradeType, 'O').CommisionRate;
                    }
                }
                // Each item's fee is amount times rate, e.g. 10 × 1000 × 0.0003 = 3; the two
                // accumulators are only ever used added together, so the split between them does
                // not affect EstimatedTradingfee.
                sellfee += item.OrderPrice * item.OrderQty * commisionrate;
            }
            // The sell items go through the same account choice and 'O' fallback as the buy items.
            foreach (var item in selllist)
            {
                SymbolBase st = item.Symbol;
                if (item.OrderTypeDetailFlag == "00")
                {
                    commisionrate = saccount.GetCustTradingFee(st.ExchID, st.Type, st.TradeType, item.BSType).CommisionRate;
                    if (commisionrate == 0)
                    {
                        commisionrate = saccount.GetCustTradingFee(st.ExchID, st.Type, st.TradeType, 'O').CommisionRate;
                    }
                }
                else
                {
                    commisionrate = caccount.GetCustTradingFee(st.ExchID, st.Type, st.TradeType, item.BSType).CommisionRate;
                    if (commisionrate == 0)
                    {
                        commisionrate = caccount.GetCustTradingFee(st.ExchID, st.Type, st.TradeType, 'O').CommisionRate;
                    }
                }
                buyfee += item.OrderPrice * item.OrderQty * commisionrate;
            }

            EstimatedTradingfee = buyfee + sellfee;

            // Sizing is skipped when Window is null. With 1 to 9 items the height grows by 20 per
            // item from 140, so 3 items give 200 and 9 give 320; 0 items, or 10 and more, use the
            // fixed 340.
            if (Window != null)
            {
                if (OrderInfo.OrderItems.Count > 0 && OrderInfo.OrderItems.Count < 10)
                {
                    Window.Height = 140 + 20 * OrderInfo.OrderItems.Count;
                }
                else
                {
                    Window.Height = 340;
                }
            }

            // The base hook is called only after the totals, the fee and the height have been set.
            base.OnFirstActived();
        }

        /// <summary>
        /// Copies the theme dictionary registered under the ConfirmStockOrder type's full name plus
        /// this window's ResourceKey into both Resources and DynamicResource; nothing is copied
        /// when Resources is null or no dictionary is found for that key.
        /// </summary>
        protected override void OnResourceLoaded()
        {
            if (this.Resources != null)
            {
                string key = typeof(ConfirmStockOrder).FullName + "_" + ResourceKey;
                ResourceDictionary parentDictionary = ThemeManager.FindResourceDictionaryByKey(key);
                if (parentDictionary != null)
                {
                    foreach (object dicKey in parentDictionary.Keys)
                    {
                        this.Resources.Add(dicKey, parentDictionary[dicKey]);
                        this.DynamicResource.Add(dicKey, parentDictionary[dicKey]);
                    }
                    // Merged dictionaries are attached by reference to both targets rather than
                    // copied entry by entry.
                    foreach (var dict in parentDictionary.MergedDictionaries)
                    {
                        this.Resources.MergedDictionaries.Add(dict);
                        this.DynamicResource.MergedDictionaries.Add(dict);
                    }
                }
            }
        }
    }
}
