/*
 * Builds a designer window whose content and layout come entirely from FutureTradeInquire.xaml,
 * adding nothing to WindowBase beyond loading it.
 */
using System;
using System.Windows;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.DiyComponents
{
    /// <summary>
    /// 期货交易查询（088 Component.cs 的设计器组件）：TradeInquire 的期货方式，如 StockTradeInquire 之于股票。
    /// </summary>
    public class FutureTradeInquire : WindowBase
    {
        public FutureTradeInquire()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("FutureTradeInquire.xaml", UriKind.Relative));
        }
    }
}
