/*
 * Window code-behind that keeps its strategy run log entries in an observable STRATEGYLOG
 * collection, stored in a dependency property so XAML bindings can observe and replace it.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using StrategyTrade;
using Cubic.Wizard;
using QuadeRia.Common;

namespace Cubic.TradeComponents.StrategyTrades
{
    /// <summary>
    /// 策略交易运行日志记录窗口
    /// </summary>
    public partial class TradeLogsWindow : WindowBase
    {
        /// <summary>
        /// 运行记录列表 [STRATEGYLOG]的定义参考 <seealso cref="STRATEGYLOG"/>
        /// </summary>
        public static readonly DependencyProperty TradeLogsProperty = DependencyProperty.Register("TradeLogs", typeof(ObservableCollection<STRATEGYLOG>), typeof(TradeLogsWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Wrapper over TradeLogsProperty, whose metadata defaults to null, binds two-way and sends
        /// value changes to ControlBase.DefaultPropertyChangedCallback.
        /// </summary>
        internal ObservableCollection<STRATEGYLOG> TradeLogs
        {
            get
            {
                return (ObservableCollection<STRATEGYLOG>)GetValue(TradeLogsProperty);
            }
            set
            {
                SetValue(TradeLogsProperty, value);
            }
        }

        public event PropertyChangedHandler TradeLogsChanged;

        /// <summary>
        /// 构造
        /// </summary>
        public TradeLogsWindow()
        {
            this.InitializeComponent();

            // Set after InitializeComponent, so the property starts as an empty collection rather
            // than the metadata default of null.
            TradeLogs = new ObservableCollection<STRATEGYLOG>();
        }
    }
}
