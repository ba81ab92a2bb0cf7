/*
 * A progress view whose look comes from QueryResultExportProgress.xaml. It exposes Minimum,
 * Maximum and Progress as two-way, journaled double dependency properties with defaults 0, 100 and
 * 0, so a fresh instance reads Progress as a percentage. Nothing here clamps or checks the values:
 * a Progress outside Minimum..Maximum, or a Minimum above Maximum, is stored as given. Each
 * property has a plain get/set wrapper over GetValue and SetValue.
 */
using System;
using System.Windows;

using QuadeRia.Common.Helpers;
using Cubic.Wizard;

namespace Cubic.CommonComponents 
{
    /// <summary>
    /// 进度样式
    /// </summary>
    public class QueryResultExportProgress : WindowBase
    {
        public QueryResultExportProgress()
        {
            // The layout is loaded into this instance, and the properties below are available for
            // its bindings.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("CommonQuery\\QueryResultExportProgress.xaml", UriKind.Relative));
        }

        #region 进度最小值

        /// <summary>
        /// 进度最小值
        /// </summary>
        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// The default is written 0d because a registered default must match the property type
        /// exactly, and an int 0 would be rejected at registration.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =  DependencyProperty.Register("Minimum", typeof(double), typeof(QueryResultExportProgress), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        #endregion

        #region 进度最大值

        /// <summary>
        /// 进度最大值
        /// </summary>
        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }
        /// <summary>
        /// Default 100 pairs with Minimum 0, so Progress values from 0 to 100 span the whole range
        /// unless a binding changes the bounds.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(QueryResultExportProgress), new FrameworkPropertyMetadata(100d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        #endregion

        #region 当前进度

        /// <summary>
        /// 当前进度
        /// </summary>
        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }
        /// <summary>
        /// Starts at 0, the same as Minimum's default, so a new view shows no progress until a
        /// value is set.
        /// </summary>
        public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register("Progress", typeof(double), typeof(QueryResultExportProgress), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        #endregion
    }
}
