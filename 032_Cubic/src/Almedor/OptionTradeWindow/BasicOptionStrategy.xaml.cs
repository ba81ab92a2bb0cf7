using System;
using System.Windows;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;
using Cubic.Wizard.Helpers;

namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// 期权基础策略
    /// </summary>
    public class BasicOptionStrategy : WindowBase
    {
        /// <summary>
        /// Loads the window layout from XAML relative to this assembly; no other setup is done
        /// here.
        /// </summary>
        public BasicOptionStrategy()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("BasicOptionStrategy.xaml", UriKind.Relative));
        }
    }
}
