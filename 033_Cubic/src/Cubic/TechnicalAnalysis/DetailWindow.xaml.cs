/*
 * Code-behind for a window that binds to itself, so its XAML reaches the chart through TA. Setting
 * TA raises no change notification.
 */
using System.Windows;
using QuadeRia.Common.Utils;
using QuadeRia.Common;
using Cubic.Wizard;
using Microsoft.Win32;
using QuadeRia.Common.Controls;
using System.Windows.Media.Effects;
using Cubic.QuotationComponents;

namespace Cubic.TechnicalAnalysis
{
    public partial class DetailWindow : WindowBase
    {
        public TechnicalAnalysic TA { get; set; }

        public DetailWindow()
        {
            this.InitializeComponent();

            this.DataContext = this;
        }
    }
}
