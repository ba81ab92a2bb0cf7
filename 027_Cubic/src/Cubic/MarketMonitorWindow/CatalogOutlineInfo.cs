/*
 * Holds the header summary for one category in the market monitor's drawdown list: a display
 * brush, a name, and, for each of the 假网 and 真网 groups, a symbol count, total traded quantity and
 * total traded amount. Nothing is computed here; the caller assigns each total directly. Each
 * setter stores the value and then raises PropertyChanged with that property's name, so a bound
 * view refreshes just that field.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace Cubic.MarketMonitorWindow
{
    /// <summary>
    /// 市场监视窗口 回撤列表 类别名称-头部统计类
    /// </summary>
    public class CatalogOutlineInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// A WPF Brush, so a binding can use it directly as a fill or foreground for the category
        /// header.
        /// </summary>
        private Brush _catalogColor;
        /// <summary>
        /// 类别颜色
        /// </summary>
        public Brush CatalogColor
        {
            get {
                return _catalogColor;
            }
            set
            {
                _catalogColor = value;
                // The event is raised on every assignment, even when the new value equals the old
                // one.
                NotifyPropertyChanged("CatalogColor");
            }
        }

        private string _catalogName;
        /// <summary>
        /// 类别名称
        /// </summary>
        public string CatalogName
        {
            get {
                return _catalogName;
            }
            set
            {
                _catalogName = value;
                NotifyPropertyChanged("CatalogName");
            }
        }

        private int _totalSymbols;
        /// <summary>
        /// 假网总数量
        /// </summary>
        public int TotalSymbols
        {
            get {
                return _totalSymbols;
            }
            set
            {
                _totalSymbols = value;
                NotifyPropertyChanged("TotalSymbols");
            }
        }

        /// <summary>
        /// Quantities and amounts are doubles while the symbol counts are ints, so fractional
        /// totals are kept as they are.
        /// </summary>
        private double _totalKnockQty;
        /// <summary>
        /// 假网成交总手
        /// </summary>
        public double TotalKnockQty
        {
            get {
                return _totalKnockQty;
            }
            set
            {
                _totalKnockQty = value;
                NotifyPropertyChanged("TotalKnockQty");
            }
        }

        private double _totalKnockAmt;
        /// <summary>
        /// 假网成交总额
        /// </summary>
        public double TotalKnockAmt
        {
            get {
                return _totalKnockAmt;
            }
            set
            {
                _totalKnockAmt = value;
                NotifyPropertyChanged("TotalKnockAmt");
            }
        }

        private int _totalOtherSymbols;
        /// <summary>
        /// 真网总数量
        /// </summary>
        public int TotalOtherSymbols
        {
            get {
                return _totalOtherSymbols;
            }
            set
            {
                _totalOtherSymbols = value;
                NotifyPropertyChanged("TotalOtherSymbols");
            }
        }

        private double _totalOtherKnockQty;
        /// <summary>
        /// 真网成交总手
        /// </summary>
        public double TotalOtherKnockQty
        {
            get {
                return _totalOtherKnockQty;
            }
            set
            {
                _totalOtherKnockQty = value;
                NotifyPropertyChanged("TotalOtherKnockQty");
            }
        }

        private double _totalOtherKnockAmt;
        /// <summary>
        /// 真网成交总额
        /// </summary>
        public double TotalOtherKnockAmt
        {
            get { return _totalOtherKnockAmt; }
            set
            {
                _totalOtherKnockAmt = value;
                // Each literal must match its property name exactly; a mismatch leaves the bound
                // field showing its old value.
                NotifyPropertyChanged("TotalOtherKnockAmt");
            }
        }


        /// <summary>
        /// Subscribed to by bindings or other listeners that want per-property change notices.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性值变更通知
        /// </summary>
        /// <param name="info"></param>
        private void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event is null, so a setter only stores its value and no
            // notice is sent.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

    }
}
