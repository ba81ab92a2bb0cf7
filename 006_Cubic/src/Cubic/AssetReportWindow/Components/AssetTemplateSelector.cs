/*
 * Two template selectors build a resource key from the bound item and look it up on the window
 * given to their constructors. Header templates are keyed by the asset's type value, and position
 * templates by the position's type name. Items of any other type get no template.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cubic.AssetReportWindow.Current.Asset;
using Cubic.Wizard;

namespace Cubic.AssetReportWindow.Components
{
    public class AssetHeaderTemplateSelector : DataTemplateSelector
    {
        private WindowBase Window;

        public AssetHeaderTemplateSelector(Cubic.Wizard.WindowBase wb)
        {
            if (wb == null) throw new ArgumentNullException("wb");

            this.Window = wb;
        }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            IAsset asset = item as IAsset;

            if (asset != null)
            {
                // A type value of Bond gives the key BondAssetHeaderTemplate. If no resource
                // matches that key, TryFindResource returns null.
                string template = string.Format("{0}AssetHeaderTemplate", asset.TypeInfo.Value);
                return Window.TryFindResource(template) as DataTemplate;
            }

            // Returning null leaves WPF to present the item without a selected template.
            return null;
        }
    }

    public class AssetPositionTemplateSelector : DataTemplateSelector
    {
        private WindowBase Window;

        public AssetPositionTemplateSelector(Cubic.Wizard.WindowBase wb)
        {
            if (wb == null) throw new ArgumentNullException("wb");

            this.Window = wb;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            IPosition position = item as IPosition;

            if (position != null)
            {
                // Same key scheme as the header selector: a position type name of Cash gives
                // CashPositionTemplate.
                string template = string.Format("{0}PositionTemplate", position.GetPositionTypeName());
                return Window.TryFindResource(template) as DataTemplate;
            }

            return null;
        }
    }
}
