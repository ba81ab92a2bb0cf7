/*
 * This window loads its visual content from a XAML resource when it is constructed. It exposes a
 * canvas description and a drawing detail as dependency properties for that XAML and its callers
 * to bind to. Both properties bind two-way and are journaled by default, and their changes go
 * through the shared ControlBase callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;
namespace Cubic.TrendAnalysis
{
    /// <summary>
    /// Interaction logic for DetailControl.xaml
    /// </summary>
    public class DetailControl : WindowBase
    {
        #region Properties
        /// <summary>
        /// BindsTwoWayByDefault means a binding on this property writes values back to its source
        /// without Mode=TwoWay being set.
        /// </summary>
        public static readonly DependencyProperty MyCanvasInfoProperty = DependencyProperty.Register("MyCanvasInfo", typeof(CanvasInfo), typeof(DetailControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public CanvasInfo MyCanvasInfo
        {
            get { return (CanvasInfo)GetValue(MyCanvasInfoProperty); }
            set { SetValue(MyCanvasInfoProperty, value); }
        }
        public event PropertyChangedHandler MyCanvasInfoChanged;
        public static readonly DependencyProperty MyDrawingDetailProperty = DependencyProperty.Register("MyDrawingDetail", typeof(DrawingDetail), typeof(DetailControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public DrawingDetail MyDrawingDetail
        {
            get { return (DrawingDetail)GetValue(MyDrawingDetailProperty); }
            set { SetValue(MyDrawingDetailProperty, value); }
        }
        #endregion
        #region Constructors
        public DetailControl()
        {
            // The content comes from the XAML at this relative path inside the assembly, so moving
            // or renaming that resource makes construction fail.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("TrendAnalysis/Control/DetailControl.xaml",UriKind.Relative));
        }
        #endregion
    }
}
