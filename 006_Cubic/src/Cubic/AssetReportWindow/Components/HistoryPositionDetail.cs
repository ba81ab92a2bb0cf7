/*
 * Defines a window showing one history position, plus a selector that picks that position's
 * template from the window's resources. Position is a two-way, journaled dependency property.
 * SelectDate is a plain property that raises change notification. The selector is built before the
 * window's XAML is loaded. It turns a position's type name into a resource key, and falls back to
 * the S key when the item is not a position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuadeRia.Common.Helpers;
using Cubic.AssetReportWindow.History;
using Cubic.Wizard;

namespace Cubic.AssetReportWindow.Components
{
    public class HistoryPositionDetail : WindowBase
    {
        public IPosition Position
        {
            get { return (IPosition)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }
        /// <summary>
        /// Changes go through ControlBase's shared callback. BindsTwoWayByDefault makes bindings to
        /// Position write back to their source without an explicit mode.
        /// </summary>
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register("Position", typeof(IPosition), typeof(HistoryPositionDetail),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler PositionChanged;

        private DateTime? selectDate = null;
        public DateTime? SelectDate
        {
            get { return selectDate; }
            set
            {
                selectDate = value;
                OnPropertyChanged("SelectDate");
            }
        }

        public PositionTemplateSelector PositionTemplateSelector { get; private set; }

        public HistoryPositionDetail()
        {
            // Assigned before LoadComponent because this property raises no change notification,
            // so markup read during loading must already find it set.
            PositionTemplateSelector = new PositionTemplateSelector(this);
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Components\\HistoryPositionDetail.xaml", UriKind.Relative));
        }
    }

    public sealed class PositionTemplateSelector : DataTemplateSelector
    {
        private WindowBase Window;

        public PositionTemplateSelector(Cubic.Wizard.WindowBase wb)
        {
            if (wb == null) throw new ArgumentNullException("wb");

            this.Window = wb;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            IPosition position = item as IPosition;

            string template = null;

            if (position != null)
            {
                // A type name of Bond gives BondPositionTemplate.
                template = string.Format("{0}PositionTemplate", position.PositionTypeName);
            }
            else
            {
                // Null and non-position items both use the SPositionTemplate key.
                template = string.Format("{0}PositionTemplate", "S");
            }
            // A key with no matching resource, or a resource that is not a DataTemplate, yields
            // null.
            return Window.TryFindResource(template) as DataTemplate;
        }
    }
}
