/*
 * A single chart point that pairs a display label with a binding path routed through its own Asset
 * property, and raises PropertyChanged when Asset is replaced.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;

using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.Current.Asset;

namespace Cubic.AssetReportWindow.Components
{
    public sealed class DataItem : NotifyObject
    {
        /// <summary>
        /// 资产对象
        /// </summary>
        private IAsset asset;

        public IAsset Asset
        {
            get { return asset; }
            internal set
            {
                // Assigning the same instance raises no notification.
                if (asset == value) { return; }
                asset = value;
                OnPropertyChanged("Asset");
            }
        }

        /// <summary>
        /// 栏位名称
        /// </summary>
        public string ColumnName { get; private set; }

        /// <summary>
        /// 绑定路径
        /// </summary>
        public string BindingPath { get; private set; }

        internal DataItem(string columnname, string bindingpath)
        {
            ColumnName = columnname;
            // Prefixes the path with "Asset.", so ("现金", "UsableAmt") stores "Asset.UsableAmt" for
            // bindings whose source is this item.
            BindingPath = string.Format("Asset.{0}", bindingpath);
        }
    }
}
