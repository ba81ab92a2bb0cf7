/*
 * A settings dialog that loads its layout from XAML, copies the buy and sell withdraw intervals
 * from the shared pair-trading config into its own properties, and writes them back and saves the
 * config when confirmed.
 */
using System;
using System.Windows;
using Cubic.Wizard;
using PairsTradingWindow.Core;
using QuadeRia.Common.Helpers;

namespace PairsTradingWindow.Control
{
    /// <summary>
    /// 自动补单设置：买卖单的撤单间隔（秒），确定时写回配对交易配置
    /// </summary>
    public class AutoFillSetting : WindowBase
    {
        public AutoFillSetting()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Control\\AutoFillSetting.xaml", UriKind.Relative));
            // The dialog edits these copies, so the shared config changes only in OnSure.
            BuyWithdrawInterval = PairManagementCore.Config.BuyWithdrawInterval;
            SellWithdrawInterval = PairManagementCore.Config.SellWithdrawInterval;
        }

        public int BuyWithdrawInterval { get; set; }

        public int SellWithdrawInterval { get; set; }

        protected override void OnSure()
        {
            PairManagementCore.Config.BuyWithdrawInterval = BuyWithdrawInterval;
            PairManagementCore.Config.SellWithdrawInterval = SellWithdrawInterval;
            // Save runs before base.OnSure, so both intervals are stored before the base confirm
            // handling.
            PairManagementCore.Config.Save();
            base.OnSure();
        }
    }
}
