/*
 * A WPF chart window that draws two one-column series for the asset held in its Asset dependency
 * property. On first activation it finds the chart element named "chart", hooks AssetChanged, and
 * runs the change handler once. The handler moves its AssetUpdate subscription from the previous
 * asset to the new one, then calls Refresh to rebuild the series from the asset's TypeInfo. The
 * Chart and CurrentAsset fields carry state between these steps, so nothing is drawn until
 * OnFirstActived has run; OnDispose removes the last subscription.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Data;
using System.Windows.Documents;

using Cubic.Wizard;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.Current.Asset;
using Cubic.GlobalInfo;
using QuadeRia.Common.Helpers;
using QuadeRia.Common;

namespace Cubic.AssetReportWindow.Components
{
    /// <summary>
    /// ColumnChart.xaml 的交互逻辑
    /// </summary>
    public class ColumnChart : WindowBase
    {
        #region AssetProperty
        /// <summary>
        /// 资产对象
        /// </summary>
        public IAsset Asset
        {
            get { return (IAsset)GetValue(AssetProperty); }
            set { SetValue(AssetProperty, value); }
        }

        /// <summary>
        /// The default value is null, so Refresh draws nothing until a binding or a caller supplies
        /// an asset.
        /// </summary>
        public static readonly DependencyProperty AssetProperty = DependencyProperty.Register(
            "Asset",
            typeof(IAsset),
            typeof(ColumnChart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public event PropertyChangedHandler AssetChanged;
        /// <summary>
        /// Holds the asset whose AssetUpdate event this control is subscribed to. It is kept apart
        /// from Asset so the handler can still detach from the old value after Asset has already
        /// changed.
        /// </summary>
        private IAsset CurrentAsset;
        #endregion

        public ColumnChart():base()
        {
            // Loads the XAML markup into this instance from the relative URI that XamlHelper
            // builds; the chart element itself is looked up later, in OnFirstActived.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Components\\ColumnChart.xaml", UriKind.Relative));
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            // Refresh returns early while this is null, so an asset set before the first
            // activation is drawn only by the direct handler call below.
            this.Chart = this.GetElementByName<Chart>("chart");

            this.AssetChanged += new PropertyChangedHandler(ColumnChart_AssetChanged);

            // Applies whatever Asset already holds. If Asset is still null, CurrentAsset is also
            // null, so the equality check returns at once and the chart stays empty.
            ColumnChart_AssetChanged();
        }

        private void ColumnChart_AssetChanged()
        {
            // Setting the same asset instance again neither resubscribes nor redraws, so the
            // handler is never attached twice to one asset.
            if (CurrentAsset == Asset)
            { return; }
            // The old asset must be detached before CurrentAsset is overwritten, because after the
            // assignment the reference to it is gone.
            if (CurrentAsset != null)
            { CurrentAsset.AssetUpdate -= new EventHandler<AssetUpdateArgs>(CurrentAsset_AssetUpdate); }
            CurrentAsset = Asset;
            if (CurrentAsset != null)
            { CurrentAsset.AssetUpdate += new EventHandler<AssetUpdateArgs>(CurrentAsset_AssetUpdate); }
            // Refresh still runs when the new asset is null, but it returns before clearing, so
            // the previous series stay on screen.
            this.Refresh();
        }

        private void CurrentAsset_AssetUpdate(object sender, Current.Asset.AssetUpdateArgs e)
        {
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                IAsset asset = e.Asset;
                IAsset currentasset = this.CurrentAsset;
                return;
            }));
        }

        /// <summary>
        /// 图表对象
        /// </summary>
        private Chart Chart;

        /// <summary>
        /// Rebuilds the chart as two series, each holding one DataItem. The item's ColumnName is
        /// the category, and its BindingPath reads a value through DataItem.Asset. SAccount and
        /// CAccount pair UsableAmt with StkValue, while OAccount and FAccount pair UsableAmt with
        /// MarginUsedAmt. For any other TypeInfo, nothing is cleared or added.
        /// </summary>
        private void Refresh()
        {
            if (Chart == null) { return; }
            if (Asset == null) { return; }
            if (Asset.TypeInfo == AccountTypeInfo.SAccount)
            {
                // Clearing first keeps repeated refreshes from stacking extra series on the chart.
                this.Chart.Series.Clear();

                ColumnSeries valueseries = new ColumnSeries();
                ColumnSeries marketvalueseries = new ColumnSeries();

                DataItem valueitem = new DataItem("现金", "UsableAmt");
                valueitem.Asset = Asset;
                valueseries.Title = valueitem.ColumnName;
                valueseries.IndependentValueBinding = new Binding("ColumnName");
                // BindingPath is already "Asset.UsableAmt", so this binding is evaluated against
                // the DataItem and reaches the value through the item's Asset property.
                valueseries.DependentValueBinding = new Binding(valueitem.BindingPath);
                valueseries.ItemsSource = new List<DataItem>() { valueitem };
                // SetResourceReference looks the style up by key in the resources reachable from
                // the series, and a later change to that resource is picked up.
                valueseries.SetResourceReference(DataPointSeries.DataPointStyleProperty, "CashColmun");

                DataItem marketvalueitem = new DataItem("市值", "StkValue");
                marketvalueitem.Asset = Asset;
                marketvalueseries.Title = marketvalueitem.ColumnName;
                marketvalueseries.IndependentValueBinding = new Binding("ColumnName");
                marketvalueseries.DependentValueBinding = new Binding(marketvalueitem.BindingPath);
                marketvalueseries.ItemsSource = new List<DataItem>() { marketvalueitem };
                marketvalueseries.SetResourceReference(DataPointSeries.DataPointStyleProperty, "MarketValueColmun");

                // The second series is added before the cash series, so it comes first in
                // Chart.Series.
                this.Chart.Series.Add(marketvalueseries);
                this.Chart.Series.Add(valueseries);
            }
            else if (Asset.TypeInfo == AccountTypeInfo.CAccount)
            {
                this.Chart.Series.Clear();

                ColumnSeries valueseries = new ColumnSeries();
                ColumnSeries marketvalueseries = new ColumnSeries();

                DataItem valueitem = new DataItem("现金", "UsableAmt");
                valueitem.Asset = Asset;
                valueseries.Title = valueitem.ColumnName;
                valueseries.IndependentValueBinding = new Binding("ColumnName");
                valueseries.DependentValueBinding = new Binding(valueitem.BindingPath);
                valueseries.ItemsSource = new List<DataItem>() { valueitem };
                valueseries.SetResourceReference(DataPointSeries.DataPointStyleProperty, "CashColmun");

                DataItem marketvalueitem = new DataItem("市值", "StkValue");
                marketvalueitem.Asset = Asset;
                marketvalueseries.Title = marketvalueitem.ColumnName;
                marketvalueseries.IndependentValueBinding = new Binding("ColumnName");
                marketvalueseries.DependentValueBinding = new Binding(marketvalueitem.BindingPath);
                marketvalueseries.ItemsSource = new List<DataItem>() { marketvalueitem };
                marketvalueseries.SetResourceReference(DataPointSeries.DataPointStyleProperty, "MarketValueColmun");

                this.Chart.Series.Add(marketvalueseries);
                this.Chart.Series.Add(valueseries);
            }
            else if (Asset.TypeInfo == AccountTypeInfo.OAccount)
            {
                this.Chart.Series.Clear();

                ColumnSeries valueseries = new ColumnSeries();
                ColumnSeries marketvalueseries = new ColumnSeries();

                DataItem valueitem = new DataItem("现金", "UsableAmt");
                valueitem.Asset = Asset;
                valueseries.Title = valueitem.ColumnName;
                valueseries.IndependentValueBinding = new Binding("ColumnName");
                valueseries.DependentValueBinding = new Binding(valueitem.BindingPath);
                valueseries.ItemsSource = new List<DataItem>() { valueitem };
                valueseries.SetResourceReference(DataPointSeries.DataPointStyleProperty, "CashColmun");

                // Same layout as the branches above, except that the second column is labelled
                // "保证" and bound to Asset.MarginUsedAmt; it keeps the MarketValueColmun style.
                DataItem marketvalueitem = new DataItem("保证", "MarginUsedAmt");
                marketvalueitem.Asset = Asset;
                marketvalueseries.Title = marketvalueitem.ColumnName;
                marketvalueseries.IndependentValueBinding = new Binding("ColumnName");
                marketvalueseries.DependentValueBinding = new Binding(marketvalueitem.BindingPath);
                marketvalueseries.ItemsSource = new List<DataItem>() { marketvalueitem };
                marketvalueseries.SetResourceReference(DataPointSeries.DataPointStyleProperty, "MarketValueColmun");

                this.Chart.Series.Add(marketvalueseries);
                this.Chart.Series.Add(valueseries);
            }
            else if (Asset.TypeInfo == AccountTypeInfo.FAccount)
            {
                this.Chart.Series.Clear();

                ColumnSeries valueseries = new ColumnSeries();
                ColumnSeries marketvalueseries = new ColumnSeries();

                DataItem valueitem = new DataItem("现金", "UsableAmt");
                valueitem.Asset = Asset;
                valueseries.Title = valueitem.ColumnName;
                valueseries.IndependentValueBinding = new Binding("ColumnName");
                valueseries.DependentValueBinding = new Binding(valueitem.BindingPath);
                valueseries.ItemsSource = new List<DataItem>() { valueitem };
                valueseries.SetResourceReference(DataPointSeries.DataPointStyleProperty, "CashColmun");

                DataItem marketvalueitem = new DataItem("保证", "MarginUsedAmt");
                marketvalueitem.Asset = Asset;
                marketvalueseries.Title = marketvalueitem.ColumnName;
                marketvalueseries.IndependentValueBinding = new Binding("ColumnName");
                marketvalueseries.DependentValueBinding = new Binding(marketvalueitem.BindingPath);
                marketvalueseries.ItemsSource = new List<DataItem>() { marketvalueitem };
                marketvalueseries.SetResourceReference(DataPointSeries.DataPointStyleProperty, "MarketValueColmun");

                this.Chart.Series.Add(marketvalueseries);
                this.Chart.Series.Add(valueseries);
            }
        }

        public override void OnDispose()
        {
            // Detaches from the asset still held in CurrentAsset, so that asset's AssetUpdate
            // event no longer refers to this control after disposal.
            if (CurrentAsset != null)
            { CurrentAsset.AssetUpdate -= new EventHandler<AssetUpdateArgs>(CurrentAsset_AssetUpdate); }

            base.OnDispose();
        }
    }
}
