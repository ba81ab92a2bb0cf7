using System;
using System.Collections.Generic;
using System.Windows;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;
using Cubic.Trade.BaseBusiness.Basket;
using Cubic.Wizard;

namespace Cubic.BusinessDialog
{
    /// <summary>
    /// Auto fill setting: the price strategy and the withdraw interval (seconds) for buys and for
    /// sells. The caller copies the four values back when ShowDialog returns true.
    /// </summary>
    public class BasketAutoSetting : WindowBase
    {
        public BasketAutoSetting()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("BasketAutoSetting.xaml", UriKind.Relative));
        }

        // The view binds these before the caller sets them: each change is announced.
        public string BuyPriceStrategyInfo
        {
            get { return buyPriceStrategyInfo; }
            set { buyPriceStrategyInfo = value; OnPropertyChanged("BuyPriceStrategyInfo"); }
        }
        private string buyPriceStrategyInfo;

        public int BuyWithdrawInterval
        {
            get { return buyWithdrawInterval; }
            set { buyWithdrawInterval = value; OnPropertyChanged("BuyWithdrawInterval"); }
        }
        private int buyWithdrawInterval;

        public string SellPriceStrategyInfo
        {
            get { return sellPriceStrategyInfo; }
            set { sellPriceStrategyInfo = value; OnPropertyChanged("SellPriceStrategyInfo"); }
        }
        private string sellPriceStrategyInfo;

        public int SellWithdrawInterval
        {
            get { return sellWithdrawInterval; }
            set { sellWithdrawInterval = value; OnPropertyChanged("SellWithdrawInterval"); }
        }
        private int sellWithdrawInterval;

        /// <summary>Takes the four values of a basket group's setting.</summary>
        public BasketAutoSet BasketSetting
        {
            set
            {
                BuyPriceStrategyInfo = value.BuypriceStrategy;
                BuyWithdrawInterval = value.BuyWithdrawInterval;
                SellPriceStrategyInfo = value.SellpriceStrategy;
                SellWithdrawInterval = value.SellWithdrawInterval;
            }
        }

        public List<GlobalConst> Strategies
        {
            get { return GlobalConst.GetGlobalConstDataList("PriceStrategy") ?? new List<GlobalConst>(); }
        }
    }
}
