/*
 * Connects a scroll bar to a DataGrid's internal scroll viewer. Setting BindingDataGrid hooks the
 * grid's Loaded and Unloaded events. On Loaded, the code finds "DG_ScrollViewer" in the grid's
 * template and binds it to BoundScrollViewerProperty. On Unloaded, it runs UnLoad, which resets
 * that binding.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Cubic.QuotationComponents
{
    public class TQuoteScrollBar : BindableScrollBar
    {
        #region 來自WPF Structure Visualizer專案的調整

        public static readonly DependencyProperty BindingDataGridProperty = DependencyProperty.Register("BindingDataGrid", typeof(DataGrid), typeof(TQuoteScrollBar), new UIPropertyMetadata(null, PropertyChangedCallback));

        public DataGrid BindingDataGrid
        {
            get { return (DataGrid)GetValue(BindingDataGridProperty); }
            set { SetValue(BindingDataGridProperty, value); }
        }
        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            TQuoteScrollBar TQSB = dependencyObject as TQuoteScrollBar;
            DataGrid DG = dependencyPropertyChangedEventArgs.NewValue as DataGrid;

            if (null != TQSB && null != DG)
            {
                // Removing each handler before adding it keeps it from being attached twice when
                // the same grid is assigned again.
                DG.Loaded -= TQSB.datagrid_Loaded;
                DG.Loaded += TQSB.datagrid_Loaded;
                DG.Unloaded -= TQSB.datagrid_Unloaded;
                DG.Unloaded += TQSB.datagrid_Unloaded;
            }

        }
        private void datagrid_Unloaded(object sender, RoutedEventArgs e)
        {
            UnLoad();
        }
        protected override void UnLoad()
        {
            base.UnLoad();
            SetBinding(BoundScrollViewerProperty, (string)null);
        }

        private void datagrid_Loaded(object sender, RoutedEventArgs e)
        {
            //綁定ScrollViewer
            object ScrollViewer = BindingDataGrid.Template.FindName("DG_ScrollViewer", BindingDataGrid);

            // If the grid's template has no part with this name, the binding is left unchanged.
            if (null == ScrollViewer)
            {
                return;
            }
            // The path "." binds to the source object itself, so BoundScrollViewerProperty
            // receives the scroll viewer instance.
            Binding binding = new Binding(".");
            binding.Source = ScrollViewer;
            SetBinding(BoundScrollViewerProperty, binding);
        }
        #endregion
    }
}
