/*
 * Hosts a window whose content comes entirely from StockTradeInquire.xaml, loaded in the
 * constructor, and adds no properties or logic of its own. The design-mode and main-thread checks
 * return with nothing after them, so loading the XAML is the constructor's whole effect.
 */
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Wizard;
using Cubic.Connection;
using QUABETRO;
using Protocol;
using System;
using System.Windows;
using QuadeRia.Common.Config;
using QuadeRia.Common.Controls;
using System.Windows.Threading;
using Cubic.Business;
using System.Windows.Controls;

namespace Cubic.DiyComponents
{
    public class StockTradeInquire : WindowBase
    {
        public StockTradeInquire()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("StockTradeInquire.xaml", UriKind.Relative));
            if (ViewHelper.IsInDesignMode)
            {
                return;
            }
            if (!ApplicaionHelper.IsInMainThread)
            {
                return;
            }
        }
    }
}
