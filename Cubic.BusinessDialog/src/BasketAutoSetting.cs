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

        public string BuyPriceStrategyInfo { get; set; }
        public int BuyWithdrawInterval { get; set; }
        public string SellPriceStrategyInfo { get; set; }
        public int SellWithdrawInterval { get; set; }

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
