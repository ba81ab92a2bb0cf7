/*
 * A WindowBase whose content is loaded at construction from DefaultWindow.xaml, resolved to a
 * relative URI by XamlHelper.
 */
using System;
using System.Windows;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.CombinQuotationWindow
{
    public class DefaultWindow : WindowBase
    {
        public DefaultWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));
        }
    }
}
