/*
 * Window whose content is loaded from RSOrder.xaml in the constructor.
 */
using System;
using System.Windows;
using Cubic.Trade;
using Cubic.Quotation;
using Cubic.Business;
using Cubic.Wizard;
using Cubic.GlobalInfo;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
namespace Cubic.StockSimpleOrderWindow
{
    public class RSOrder : WindowBase
    {
        public RSOrder()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("RSOrder.xaml", UriKind.Relative));
            // Outside the designer, reads IsInMainThread; the ToString result is discarded.
            if (!ViewHelper.IsInDesignMode)
                ApplicaionHelper.IsInMainThread.ToString();
        }
    }
}
