/*
 * Loads the TopologyView markup into a WindowBase window; the constructor holds all of its logic.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using QuadeRia.Common;
using Cubic.Wizard;
using Mgmt.Models;
using Mgmt.Utilities;
using TWaver;
using Mgmt.Utilities.Messaging;
using Cubic.SystemMonitorWindow.Messages;

using QuadeRia.Common.Helpers;


namespace Cubic.SystemMonitorWindow.Views
{
    /// <summary>
    /// TopologyView.xaml 的交互逻辑
    /// </summary>
    public class TopologyView : WindowBase
    {
        public TopologyView()
        {
            // The markup path is resolved relative to the Views folder.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Views\\TopologyView.xaml", UriKind.Relative));
        }
    }
}
