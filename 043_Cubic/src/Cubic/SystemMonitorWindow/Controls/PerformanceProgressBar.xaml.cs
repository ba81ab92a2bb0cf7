/*
 * Defines a user control whose Percentage value is a WPF dependency property, so it can be set
 * through data binding or styles.
 */
namespace Cubic.SystemMonitorWindow.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PerformanceProgressBar.xaml
    /// </summary>
    public partial class PerformanceProgressBar : UserControl
    {
        /// <summary>
        /// Registered without metadata, so the default is 0.0 and any double is stored with no
        /// validation or change callback.
        /// </summary>
        public static readonly DependencyProperty PercentageProperty = DependencyProperty.Register("Percentage", typeof(double), typeof(PerformanceProgressBar));

        public double Percentage
        {
            get { return (double)GetValue(PercentageProperty); }
            set { SetValue(PercentageProperty, value); }
        }

        public PerformanceProgressBar()
        {
            InitializeComponent();
        }
    }
}
