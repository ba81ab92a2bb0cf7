/*
 * Chooses an asset panel template from resources on the owning window: IAsset items get the
 * selected-item template, and all other items get the all-account template.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cubic.AssetReportWindow.Current.Asset;
using Cubic.Wizard;

namespace Cubic.AssetReportWindow.Components
{
    public class AssetPanelTemplateSelector : DataTemplateSelector
    {
        private WindowBase Window;

        public AssetPanelTemplateSelector(Cubic.Wizard.WindowBase wb)
        {
            if (wb == null) throw new ArgumentNullException("wb");

            this.Window = wb;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item != null && item is IAsset)
            {
                // A missing key makes TryFindResource return null, so the panel gets no template
                // instead of an exception.
                return Window.TryFindResource("SelectedItemTemplate") as DataTemplate;
            }

            return Window.TryFindResource("AllAccountTemplate") as DataTemplate;
        }
    }
}
