/*
 * Side toolbar for picking a chart drawing tool, exposing the choice as a two-way bindable
 * GraphType. A left click on a tool image selects that tool, or deselects it when it is already
 * selected. Hovering moves a focus marker to the image under the mouse, and the delete button
 * briefly sets a Delete value. Mouse-down events are marked handled so they stay inside the panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Cubic.CommonComponents;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using Cubic.TechnicalAnalysis.Graph;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// GraphToolsPanel.xaml 的交互逻辑
    /// </summary>
    public partial class GraphToolsPanel : ControlBase
    {
        /// <summary>
        /// Defaults to None and binds two-way by default, so a binding in the host sees each
        /// selection made here.
        /// </summary>
        public static readonly DependencyProperty GraphToolTypeProperty = DependencyProperty.Register("GraphToolType", typeof(GraphType), typeof(GraphToolsPanel),
            new FrameworkPropertyMetadata(GraphType.None, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        [AutoTrigger("GraphToolType", AutoTriggerMode.TwoWay)]
        public GraphType GraphToolType
        {
            get { return (GraphType)GetValue(GraphToolTypeProperty); }
            set { SetValue(GraphToolTypeProperty, value); }
        }

        public event PropertyChangedHandler GraphToolTypeChanged;

        public GraphToolsPanel()
        {
            this.InitializeComponent();
            // In the designer or off the UI thread, the panel only builds its visuals and wires no
            // handlers.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
                return;

            this.GraphToolTypeChanged += new PropertyChangedHandler(this.GraphToolsPanel_GraphToolTypeChanged);
            ContentControl.MouseLeftButtonDown += new MouseButtonEventHandler(ContentControl_MouseLeftButtonDown);
        }

        void GraphToolsPanel_GraphToolTypeChanged()
        {
            SelectedRect.Visibility = GraphToolType == GraphType.None ? Visibility.Collapsed : Visibility.Visible;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            FocusRect.Visibility = Visibility.Collapsed;
        }

        void ContentControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var item = Mouse.DirectlyOver;
            // The click may land on a child element of the image, so the nearest Image ancestor is
            // looked up.
            var image = item is Image ? (item as Image) : ViewHelper.TryFindParentWPF<Image>(item as DependencyObject);
            if (image != null)
            {
                var point = image.TranslatePoint(new Point(), Root);
                // Only the top margin moves, which slides the selection marker vertically to the
                // clicked image's row.
                SelectedRect.Margin = new Thickness(SelectedRect.Margin.Left, Math.Abs(point.Y), 0, 0);
                // Each tool image's Tag must hold a GraphType member name; a missing or unknown
                // name makes Enum.Parse throw.
                var type = (GraphType)Enum.Parse(typeof(GraphType), image.Tag as string);
                // Clicking the tool that is already active toggles the tool off.
                if (type != GraphToolType)
                    GraphToolType = type;
                else
                    GraphToolType = GraphType.None;
                SelectedRect.Visibility = GraphToolType == GraphType.None ? Visibility.Collapsed : Visibility.Visible;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Mirrors the click logic for hover: the focus rectangle follows the image under the mouse
        /// and hides over gaps.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var item = Mouse.DirectlyOver;
            var image = item is Image ? (item as Image) : ViewHelper.TryFindParentWPF<Image>(item as DependencyObject);
            if (image != null)
            {
                var point = image.TranslatePoint(new Point(), Root);
                FocusRect.Visibility = Visibility.Visible;
                FocusRect.Margin = new Thickness(FocusRect.Margin.Left, Math.Abs(point.Y), 0, 0);
            }
            else
                FocusRect.Visibility = Visibility.Collapsed;
            e.Handled = true;
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonDown(e);
            e.Handled = true;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            e.Handled = true;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Setting Delete and then None gives bound consumers a Delete change and leaves no
            // tool selected. A later delete click therefore changes the value again.
            GraphToolType = GraphType.Delete;
            GraphToolType = GraphType.None;
        }
    }
}
