/*
 * Window whose layout is loaded from PreOrderManagement.xaml into this instance by relative URI in
 * the constructor.
 */
using System;
using System.Windows;

using Cubic.Wizard;
using Cubic.Account;
using Cubic.Quotation;
using Cubic.GlobalInfo;
using Cubic.Business;
using Cubic.Trade;
using QuadeRia.Common.Helpers;

namespace Cubic.StockSimpleOrderWindow
{
    public class PreOrderManagement : WindowBase
    {
        public PreOrderManagement()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("PreOrderManagement.xaml", UriKind.Relative));
        }
    }
}
