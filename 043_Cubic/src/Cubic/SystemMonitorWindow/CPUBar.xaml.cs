/*
 * A WPF element whose double ProcessorTimePercentage is backed by a dependency property, with its
 * markup loaded from Controls/CPUBar.xaml when it is constructed.
 */
using System.Windows;
using Cubic.Wizard;
using System;
using Mgmt.Models;
using System.Windows.Controls.DataVisualization.Charting;
using QuadeRia.Common.Helpers;
using QUABETRO;

namespace Cubic.SystemMonitorWindow
{
    public class CPUBar : WindowBase 
    {
        /// <summary>
        /// The default is 0.0. Bindings are two-way unless they say otherwise, the value is
        /// journaled, and each change runs ControlBase.DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty ProcessorTimePercentageProperty =
            DependencyProperty.Register("ProcessorTimePercentage",
            typeof(double),
            typeof(CPUBar),
            new FrameworkPropertyMetadata(0.0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public CPUBar()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Controls/CPUBar.xaml", UriKind.Relative));
        }

        public double ProcessorTimePercentage
        {
            get { return (double)GetValue(ProcessorTimePercentageProperty); }
            set { SetValue(ProcessorTimePercentageProperty, value); }
        }

        public event PropertyChangedHandler ProcessorTimePercentageChanged;
    }
}
