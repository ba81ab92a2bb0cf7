using System.Windows;
using System.Windows.Controls;

namespace Almedor.StockConditionOrderWindow 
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
    using BLToolkit.Reflection;
    using BLToolkit.DataAccess;
    using BLToolkit.EditableObjects;
    using BLToolkit.Mapping;
    using BLToolkit.ComponentModel;
  
    #endregion

    #region using Almedor

    using Almedor.Business;
    using Almedor.Wizard;
    using Almedor.GlobalInfo.Core;
    using Almedor.GlobalInfo;

    #endregion using Almedor

    /// <summary>
    /// Window for placing conditional stock orders; its layout comes from
    /// StockPrerequisiteOrder.xaml rather than generated partial code.
    /// </summary>
    public class StockPrerequisiteOrder : WindowBase
    {
        public StockPrerequisiteOrder()
        {
            // Loading the markup by relative URI here is what builds the visual tree, so controls
            // exist only after this call returns.
            System.Windows.Application.LoadComponent(this, QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri(@"StockPrerequisiteOrder.xaml", UriKind.Relative));
        }
    }
}
