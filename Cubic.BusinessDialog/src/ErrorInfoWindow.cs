using System;
using System.Collections.Generic;
using System.Windows;
using QuadeRia.Common.Helpers;
using Cubic.Trade.ViewInterface;
using Cubic.Wizard;

namespace Cubic.BusinessDialog
{
    /// <summary>
    /// Shown when a basket is added and some items cannot be ordered in full: lists each symbol
    /// with its order and executable quantities; the basket is added only if the user confirms.
    /// </summary>
    public class ErrorInfoWindow : WindowBase, IBasketAddConfirmation
    {
        public ErrorInfoWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ErrorInfoWindow.xaml", UriKind.Relative));
        }

        public IEnumerable<BasketAddConfirmationItem> Items
        {
            get { return items; }
            private set { items = value; OnPropertyChanged("Items"); }
        }
        private IEnumerable<BasketAddConfirmationItem> items;

        public bool BasketAddConfirmation(BasketAddConfirmationInfo info)
        {
            Items = info.Items;
            return ShowDialog() == true;
        }
    }
}
