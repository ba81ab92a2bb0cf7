/*
 * Displays the newest bars of a chart's data as text and a list that the window's own XAML binds
 * to. The caller passes chart data in through SetData, and clicking the button copies the symbol,
 * price range and the last RealCount entries of ChartBase into the text blocks and the DataInfos
 * property.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Cubic.Wizard;

namespace Cubic.TrendAnalysis
{
    /// <summary>
    /// ChartBaseWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ChartBaseWindow : WindowBase
    {
        public ChartBaseWindow()
        {
            InitializeComponent();
            // Makes the window its own binding source, so XAML bindings resolve against Data and
            // DataInfos.
            DataContext = this;
        }

        /// <summary>
        /// Data的DependencyProperty
        /// </summary>
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(DrawingDataProxy), typeof(ChartBaseWindow),
            new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Data属性
        /// </summary>
        public DrawingDataProxy Data
        {
            get { return (DrawingDataProxy)GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        /// <summary>
        /// Data属性发生变化的event
        /// </summary>
        public event PropertyChangedHandler DataChanged;

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="data">图形数据
        /// </param>
        public void SetData(DrawingDataProxy data)
        {
            Data = data;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                List<DataInfo> infos = new List<DataInfo>();

                // An empty or null ChartBase stops the handler here, leaving DataInfos unchanged.
                if (Data.ChartProxy.ChartBase == null || Data.ChartProxy.ChartBase.Count == 0)
                {
                    tbInfo.Text = "ChartBase为null";
                    return;
                }

                tbSymbol.Text = string.Format("{0} {1}", Data.ChartProxy.Symbol.Code, Data.ChartProxy.Symbol.Name);
                tbClosePrice.Text = Data.ChartProxy.Symbol.ClosePrice.ToString();
                tbMax.Text = Data.ChartProxy.MaxPrice.ToString();
                tbMin.Text = Data.ChartProxy.MinPrice.ToString();

                int i;
                int realIdx;
                // RealCount is expected to be at most ChartBase.Count, otherwise realIdx goes
                // negative.
                for (i = 0; i < Data.ChartProxy.RealCount; i++)
                {
                    // Walks from the end of ChartBase backwards; with Count 10 and RealCount 3,
                    // realIdx takes 9, 8, then 7.
                    realIdx = Data.ChartProxy.ChartBase.Count - i - 1;
                    DataInfo info = new DataInfo();
                    info.amount = Data.ChartProxy.ChartBase[realIdx].Amount;
                    info.volumn = Data.ChartProxy.ChartBase[realIdx].Volume;
                    info.avgprice = Data.ChartProxy.ChartBase[realIdx].KnockAvgPrice;
                    info.closeprice = Data.ChartProxy.ChartBase[realIdx].ClosePrice;
                    info.occurtime = Data.ChartProxy.ChartBase[realIdx].OccurTime;
                    // Inserting at the front undoes the backward walk, so the list ends in the
                    // original order 7, 8, 9, oldest first.
                    infos.Insert(0, info);
                }
                // Assigning a new list, rather than filling the old one, gives the dependency
                // property a new value, so bound views refresh.
                this.DataInfos = infos;
            }
            catch
            {
            }
        }
        /// <summary>
        /// DataInfos的DependencyProperty
        /// </summary>
        public static readonly DependencyProperty DataInfosProperty =
            DependencyProperty.Register("DataInfos", typeof(List<DataInfo>), typeof(ChartBaseWindow),
            new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                    FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// DataInfos属性
        /// </summary>
        public List<DataInfo> DataInfos
        {
            get { return (List<DataInfo>)GetValue(DataInfosProperty); }
            set { SetValue(DataInfosProperty, value); }
        }

        /// <summary>
        /// DataInfos属性发生变化的event
        /// </summary>
        public event PropertyChangedHandler DataInfosChanged;
    }
}
