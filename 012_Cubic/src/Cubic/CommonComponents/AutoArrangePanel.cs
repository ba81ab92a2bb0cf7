/*
 * Provides an items control that shows draggable tiles inside a templated scroll viewer and
 * content panel, with a dustbin border that serves as a delete target. OnApplyTemplate must run
 * before layout or any member that touches the template parts. It fills the part fields and the
 * two dustbin styles that MeasureOverride, ArrangeOverride, ShowDelSytle and Resort rely on. Each
 * arrange pass records the dustbin's offset in RelVector. The insert, move, remove and lookup
 * helpers change or read the bound ItemsSource directly, and they act only when it has the
 * expected collection type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
namespace Cubic.CommonComponents
{
	[TemplatePart(Name = "PART_SCROLLVIEWER", Type = typeof(ScrollViewer))]
    [TemplatePart(Name = "PART_ARRANGECONTENT", Type = typeof(Panel))]
    public class AutoArrangePanel : ItemsControl
	{
        /// <summary>
        /// Content panel found under the name PART_ARRANGECONTENT. The cast leaves it null if that
        /// element is not an ArrangeContent, and MeasureOverride and Resort dereference it, so the
        /// template must supply one.
        /// </summary>
        private ArrangeContent MyContent;
        private ScrollViewer MyScrollViewer;
        /// <summary>
        /// Dustbin border taken from PART_DUSTBIN. ShowDelSytle swaps its style between the two
        /// styles below.
        /// </summary>
        public Border MyRectangle;
        /// <summary>
        /// Taken from the dustbin border's own resources under the keys comborder and
        /// dustbinborder. ShowDelSytle uses the first for the normal look and the second for the
        /// delete look.
        /// </summary>
        private Style comborder;
        private Style dustbinborder;

        /// <summary>
        /// 是否自动调整图片
        /// </summary>
        public static readonly DependencyProperty IsAutoResizeProperty = DependencyProperty.Register("IsAutoResize", typeof(bool), typeof(AutoArrangePanel), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// 动态计算后的面板宽度
        /// </summary>
        public static readonly DependencyProperty AutoWidthProperty = DependencyProperty.Register("AutoWidth", typeof(double), typeof(AutoArrangePanel), new FrameworkPropertyMetadata 
            (0.0,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            (x, y) =>
            {
                 
            }));
        /// <summary>
        /// 动态计算后的面板高度
        /// </summary>
        public static readonly DependencyProperty AutoHeightProperty = DependencyProperty.Register("AutoHeight", typeof(double), typeof(AutoArrangePanel), new FrameworkPropertyMetadata
            (0.0,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            (x, y) =>
            {
                
            }));

        /// <summary>
        /// 动态计算后的面板内容宽度
        /// </summary>
        public static readonly DependencyProperty AutoContentWidthProperty = DependencyProperty.Register("AutoContentWidth", typeof(double), typeof(AutoArrangePanel), new FrameworkPropertyMetadata
            (0.0,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            (x, y) =>
            {
                
            }));

        /// <summary>
        /// 动态计算后的面板内容高度
        /// </summary>
        public static readonly DependencyProperty AutoContentHeightProperty = DependencyProperty.Register("AutoContentHeight", typeof(double), typeof(AutoArrangePanel), new FrameworkPropertyMetadata
            (0.0,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            (x, y) =>
            {
                
            }));

        /// <summary>
        /// 是否显示图标签文字
        /// </summary>
        public static readonly DependencyProperty ShowCaptionProperty = DependencyProperty.Register("ShowCaption", typeof(Visibility), typeof(AutoArrangePanel), new FrameworkPropertyMetadata
            (Visibility.Visible,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            (x, y) =>
            {
                
            }));

        /// <summary>
        /// Item图片和容器之间的间距
        /// </summary>
        public static readonly DependencyProperty AutoMarginProperty = DependencyProperty.Register("AutoMargin", typeof(Thickness), typeof(AutoArrangePanel), new FrameworkPropertyMetadata
            (new Thickness(0),
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            (x, y) =>
            {
                 
            }));


        /// <summary>
        /// 图标单击事件
        /// </summary>
        public static readonly DependencyProperty MyAppClickHandlerProperty = DependencyProperty.Register("MyAppClickHandler", typeof(RoutedEventHandler), typeof(AutoArrangePanel), new FrameworkPropertyMetadata
            (null,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            (x, y) =>
            {

            }));



	   #region static AutoArrangePanel()
	    /// <summary>
	    /// Sets the default style key to this type, so the theme style for AutoArrangePanel, which
	    /// holds the template with the named parts, is applied instead of the ItemsControl one.
	    /// </summary>
	    static AutoArrangePanel()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(AutoArrangePanel), new FrameworkPropertyMetadata(typeof(AutoArrangePanel)));
        }
		#endregion


        #region public override void OnApplyTemplate()
        /// <summary>
        /// Looks up the template parts by name before calling the base. A template without a
        /// PART_DUSTBIN Border stops at the ToolTip assignment, so that part is required. The other
        /// two casts yield null when the part is absent or of another type.
        /// </summary>
        public override void OnApplyTemplate()
        {
            MyContent = this.Template.FindName("PART_ARRANGECONTENT", this) as ArrangeContent;
            MyScrollViewer = this.Template.FindName("PART_SCROLLVIEWER", this) as ScrollViewer; 
            MyRectangle = this.Template.FindName("PART_DUSTBIN", this) as Border;
            MyRectangle.ToolTip = "拖拽图标到垃圾桶可删除图标";
            // A missing key gives null, and ShowDelSytle would then clear the border's style.
            comborder=MyRectangle.Resources["comborder"] as Style;
            dustbinborder = MyRectangle.Resources["dustbinborder"] as Style;
 
            base.OnApplyTemplate();
        }
		#endregion

		#region protected override Size MeasureOverride(Size constraint)
		/// <summary>
		/// Forces the scroll viewer and the content panel to the width offered by the parent, when
		/// finite, before the base measure runs, so the content wraps tiles against that width instead
		/// of growing sideways. This needs OnApplyTemplate to have run first, since both fields are set there.
		/// </summary>
		protected override Size MeasureOverride(Size constraint)
        {
            // NaN restores automatic sizing when the parent offers unbounded width, for example
            // inside a horizontal StackPanel. A finite width such as 800 pins both elements to
            // 800.
            MyScrollViewer.Width = double.IsInfinity(constraint.Width) ? double.NaN : constraint.Width;
             MyContent.Width = double.IsInfinity(constraint.Width) ? double.NaN : constraint.Width;
            return base.MeasureOverride(constraint);

        }
		#endregion

		#region protected override Size ArrangeOverride(Size arrangeBounds)
		/// <summary>
		/// Stores the dustbin border's offset from its visual parent on every arrange pass. The
		/// value is read before the base arrange places the template, so it holds the offset from
		/// the preceding pass.
		/// </summary>
		protected override Size ArrangeOverride(Size arrangeBounds)
        {
            RelVector = VisualTreeHelper.GetOffset(MyRectangle);
            return base.ArrangeOverride(arrangeBounds);
        }
		#endregion



       /// <summary>
       /// Shows the delete look when isDel is true and the normal look when it is false, using the
       /// styles cached in OnApplyTemplate.
       /// </summary>
       public void ShowDelSytle(bool isDel)
       {
           MyRectangle.Style = isDel ? dustbinborder : comborder;
       }


        /// <summary>
        /// MyRectangle偏移量
        /// </summary>
        public Vector RelVector
        {
            get;
            set;
        }


		#region private class SequenceComparer : Comparer<AutoArrangeItem>
		/// <summary>
		/// Orders tiles by ascending Sequence, and both arguments are dereferenced, so null entries
		/// are not allowed. Equal sequences compare as 0, and List.Sort is not stable, so such
		/// tiles may change their relative order.
		/// </summary>
		private class SequenceComparer : Comparer<AutoArrangeItem>
        {
            public override int Compare(AutoArrangeItem x, AutoArrangeItem y)
            {
                return x.Sequence.CompareTo(y.Sequence);
            }
        }
		#endregion

		#region public void Resort()
		/// <summary>
		/// Sorts in place only when the source is a List of AutoArrangeItem; any other collection
		/// type is left as it is. The content panel's measure is invalidated whenever ItemsSource
		/// is set, because sorting a plain List raises no change notification that would start
		/// layout.
		/// </summary>
		public void Resort()
        {
            if (ItemsSource != null)
            {
                List<AutoArrangeItem> source = ItemsSource as List<AutoArrangeItem>;
                if (source != null)
                {
                    source.Sort(new SequenceComparer());
                }
                MyContent.InvalidateMeasure();
            }
        }
		#endregion
        
        /// <summary>
        /// 元素插入
        /// </summary>
        /// <param name="item"></param>
        /// <param name="index"></param>
        public void InsertItem(AutoArrangeItem item, int index)
        {
            // Insert follows IList rules: index must lie between 0 and Count, or
            // ArgumentOutOfRangeException is thrown. A source of any other type ignores the call.
            IList<AutoArrangeItem> items = ItemsSource as IList<AutoArrangeItem>;
            if (items != null)
            {
                items.Insert(index, item);
            }
        }

        /// <summary>
        /// 交换位置
        /// </summary>
        /// <param name="oldIndex"></param>
        /// <param name="newIndex"></param>
        public void Move(int oldIndex, int newIndex)
        {
            // Only an ObservableCollection source is moved. With items A, B, C, Move(0, 2) gives
            // B, C, A; any other source type ignores the call.
            ObservableCollection<AutoArrangeItem> items = ItemsSource as ObservableCollection<AutoArrangeItem>;
            if (items != null)
            {
                items.Move(oldIndex, newIndex);
            }
        }

        /// <summary>
        /// 移除Item
        /// </summary>
        /// <param name="item"></param>
        public void RemoveItem(AutoArrangeItem item)
        {
            // Removes only the first match by the collection's equality. An item that is not
            // present is ignored.
            IList<AutoArrangeItem> items = ItemsSource as IList<AutoArrangeItem>;
            if (items != null)
            {
                items.Remove(item);
            }
        }

        /// <summary>
        /// 判断用户菜单是否存在
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool Contain(string key)
        {
            // Scans the items in order, comparing AppKey with ordinal string equality. Returns
            // false both when nothing matches and when the source is not an IList of
            // AutoArrangeItem.
            IList<AutoArrangeItem> items = ItemsSource as IList<AutoArrangeItem>;
            if (items != null)
            {
                foreach (AutoArrangeItem item in items)
                {
                    if (item.AppKey == key)
                    {
                        return true;
                    }
                }
            }
            return false;
        }



        #region public bool IsAutoResize
        /// <summary>
        /// Like the other properties here, it is registered to bind two-way by default and has an
        /// empty change callback, so setting it starts no work in this class.
        /// </summary>
        public bool IsAutoResize
        {
            get
            {
                return (bool)GetValue(IsAutoResizeProperty);
            }
            set
            {
                SetValue(IsAutoResizeProperty, value);
            }
        }
		#endregion
        #region public double AutoWidth
        public double AutoWidth
        {
            get
            {
                return (double)GetValue(AutoWidthProperty);
            }
            set
            {
                SetValue(AutoWidthProperty, value);
            }
        }
        #endregion

        #region public double AutoHeight
        public double AutoHeight
        {
            get
            {
                return (double)GetValue(AutoHeightProperty);
            }
            set
            {
                SetValue(AutoHeightProperty, value);
            }
        }
        #endregion

        #region public double AutoContentWidth
        public double AutoContentWidth
        {
            get
            {
                return (double)GetValue(AutoContentWidthProperty);
            }
            set
            {
                SetValue(AutoContentWidthProperty, value);
            }
        }
        #endregion
        #region public double AutoContentHeight
        public double AutoContentHeight
        {
            get
            {
                return (double)GetValue(AutoContentHeightProperty);
            }
            set
            {
                SetValue(AutoContentHeightProperty, value);
            }
        }
        #endregion

        #region public Visibility  ShowCaption
        public Visibility ShowCaption
        {
            get
            {
                return (Visibility)GetValue(ShowCaptionProperty);
            }
            set
            {
                SetValue(ShowCaptionProperty, value);
            }
        }
        #endregion

        #region public Thickness AutoMargin
        public Thickness AutoMargin
        {
            get
            {
                return (Thickness)GetValue(AutoMarginProperty);
            }
            set
            {
                SetValue(AutoMarginProperty, value);
            }
        }
        #endregion

        #region public RoutedEventHandler MyAppClickHandler
        /// <summary>
        /// Holds a click handler as a property value rather than as an event, so it can be set
        /// through a binding.
        /// </summary>
        public RoutedEventHandler MyAppClickHandler
        {
            get
            {
                return (RoutedEventHandler)GetValue(MyAppClickHandlerProperty);
            }
            set
            {
                SetValue(MyAppClickHandlerProperty, value);
            }
        }
        #endregion
    }
}
