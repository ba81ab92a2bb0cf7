/*
 * Arbitrage chart window whose constructor fills the DataSource dependency property with sample
 * data. That data is one UniversalInfo built from 100 pseudo-random values. The fixed seed means
 * the window opens with the same series on every run.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Cubic.Wizard;
using Cubic.Quotation;
using System.Windows.Media.Animation;

namespace Cubic.TrendAnalysis
{
    /// <summary>
    /// ArbChart.xaml 的交互逻辑
    /// </summary>
    public partial class ArbChart : WindowBase
    {
        #region 标准构造函数
        /// <summary>
        /// 标准构造函数
        /// </summary>
        public ArbChart()
        {
            InitializeComponent();

            List<double> list = new List<double>();
            // Seed 100 repeats the same sequence on every run, and Next(0, 100) yields integers
            // from 0 to 99.
            Random random = new Random(100);
            for (int i = 0; i < 100; i++)
            {
                list.Add(random.Next(0, 100));
            }

            // The list is assigned before the item is added, so the property-changed callback sees
            // an empty list, and the later Add raises no property change.
            DataSource = new List<UniversalInfo>();
            UniversalInfo uniInfo1 = new UniversalInfo("", 50, 49, 240, 100, 100, 0, Brushes.Yellow, new Pen(Brushes.Red, 1), list);
            DataSource.Add(uniInfo1);
        }

        #endregion

        #region DependencyProperty

        /// <summary>
        /// Binds two-way by default and is journaled, and every change is routed to
        /// ControlBase.DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(List<UniversalInfo>), typeof(ArbChart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 数据源
        /// </summary>
        public List<UniversalInfo> DataSource
        {
            get { return (List<UniversalInfo>)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }

        }

        /// <summary>
        /// 事件
        /// </summary>
        public event PropertyChangedHandler DataSourceChanged;

        #endregion
    }
}
