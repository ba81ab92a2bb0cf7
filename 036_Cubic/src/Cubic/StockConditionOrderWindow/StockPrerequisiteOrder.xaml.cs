/*
 * Defines a window class whose constructor builds its content from the StockPrerequisiteOrder.xaml
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cubic.StockConditionOrderWindow 
{
    #region using

    using System;
    using System.ComponentModel.Design;
    using System.Net.NetworkInformation;
    using System.Runtime.Remoting;
    using System.Resources;
    using System.Timers;
    using System.Diagnostics.CodeAnalysis;

    using BLToolkit.Data;
    using BLToolkit.DataAccess;
  
    #endregion

    #region using Cubic

    using Cubic.Business;
    using Cubic.Wizard;
    using Cubic.GlobalInfo;

    #endregion using Cubic

    public class StockPrerequisiteOrder : WindowBase
    {
        public StockPrerequisiteOrder()
        {
            // LoadComponent fills this existing instance from the markup instead of creating a new
            // object, so the window's content and settings come from the XAML file.
            System.Windows.Application.LoadComponent(this, QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri(@"StockPrerequisiteOrder.xaml", UriKind.Relative));
        }
    }
}
