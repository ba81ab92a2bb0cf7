/*
 * A Canvas that places its AutoArrangeItem children in rows, records each one's left, top and
 * sequence in PositionInfos, and lets two items swap places. MeasureOverride works out and stores
 * the positions. SetArrangePosition swaps two stored positions and asks the enclosing
 * AutoArrangePanel to move the items to match. ReArrange puts the items back on their stored
 * positions. Adding, removing and moving items are forwarded to the AutoArrangePanel found up the
 * visual tree. The layout code here does not read the Auto* and ShowCaption dependency properties.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Collections;
using QuadeRia.Common.Helpers;


namespace Cubic.CommonComponents
{
    public class ArrangeContent : Canvas
    {
        /// <summary>
        /// Binds two-way by default and is journaled; it has no change callback.
        /// </summary>
        public static readonly DependencyProperty IsAutoResizeProperty = DependencyProperty.Register("IsAutoResize",
        typeof(bool), typeof(ArrangeContent),
        new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// The empty lambdas register change callbacks that do nothing.
        /// </summary>
        public static readonly DependencyProperty AutoWidthProperty = DependencyProperty.Register("AutoWidth",
        typeof(double), typeof(ArrangeContent),
        new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
        (x, y) =>
        {
        }));
        public static readonly DependencyProperty AutoHeightProperty = DependencyProperty.Register("AutoHeight",
        typeof(double), typeof(ArrangeContent),
        new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
        (x, y) =>
        {
        }));
        public static readonly DependencyProperty AutoContentWidthProperty = DependencyProperty.Register("AutoContentWidth",
        typeof(double), typeof(ArrangeContent),
        new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
        (x, y) =>
        {
        }));
        public static readonly DependencyProperty AutoContentHeightProperty = DependencyProperty.Register("AutoContentHeight",
        typeof(double), typeof(ArrangeContent),
        new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
        (x, y) =>
        {
        }));
        public static readonly DependencyProperty ShowCaptionProperty = DependencyProperty.Register("ShowCaption",
        typeof(Visibility), typeof(ArrangeContent),
        new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
        (x, y) =>
        {
        }));
        public static readonly DependencyProperty AutoMarginProperty = DependencyProperty.Register("AutoMargin",
            typeof(Thickness), typeof(ArrangeContent),
            new FrameworkPropertyMetadata(new Thickness(0), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            (x, y) =>
            {
            }));

        /// <summary>
        /// Hands the protected InternalChildren to outside code and to GetIndex as an IList.
        /// </summary>
        public IList GetInternalChildren()
        {
            return this.InternalChildren;
        }

        /// <summary>
        /// 自动将子项按照顺序进行排列
        /// </summary>
        /// <param name="availableSize"></param>
        /// <returns></returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (this.InternalChildren != null && this.InternalChildren.Count > 0)
            {
                //自动排列的起始原点
                int index = 0;
                double left = 0;
                double top = 0;
                //模拟计算每一个子体的尺寸，位置坐标
                this.InternalChildren[0].Measure(availableSize);
                // Items per row = available width / (first child's width + this panel's left and
                // right Margin), truncated. For example 500 / (100 + 5 + 5) gives 4. A result
                // below 1 is raised to 1.
                int rowCount = (int)(availableSize.Width / (this.InternalChildren[0].DesiredSize.Width + this.Margin.Left + this.Margin.Right));
                if (rowCount < 1) rowCount = 1;
                // Positions are cleared on every measure pass, so positions set by
                // SetArrangePosition are replaced by fresh ones the next time layout is measured.
                this.PositionInfos.Clear();

                // The foreach casts each child to AutoArrangeItem, so every child must be one.
                foreach (AutoArrangeItem item in this.InternalChildren)
                {
                    //重新测量子项的边界
                    item.Measure(availableSize);
                    // With 3 per row: index 0 goes to (0,0), 1 to (w,0), 2 to (2w,0), and 3 to
                    // (0,h). Each new row moves down by the height of the item that starts it, and
                    // within a row left grows by each item's width without the margin.
                    if (index % rowCount == 0)
                    {
                        left = 0;
                        if (index != 0) top += item.DesiredSize.Height;
                    }
                    else
                    {
                        left += item.DesiredSize.Width;
                    }

                    //保存子项到位置的字典中
                    this.PositionInfos.Add(item, new ArrangeItemPositionInfo(left, top, index));
                    //设置子项实际的位置坐标
                    item.Left = left;
                    item.Top = top;
                    //设置子项显示的顺序，保证当添加子项时按照顺序进行排列
                    item.TabIndex = index;
                    index++;
                }

                double width = 0;
                double height = 0;

                if (this.InternalChildren.Count > 0)
                {
                    //将计算的尺寸返回
                    width = this.InternalChildren.Count * this.InternalChildren[0].DesiredSize.Width;
                    height = (top + this.InternalChildren[0].DesiredSize.Height);
                }

                return new Size(width, height);
            }
            else return new Size(this.ActualWidth, this.ActualHeight);
        }
        /// <summary>
        /// 当两个子项之间互换位置时，交换相关坐标数据
        /// </summary>
        /// <param name="sourceItem"></param>
        /// <param name="destItem"></param>
        public void SetArrangePosition(AutoArrangeItem sourceItem, AutoArrangeItem destItem)
        {
            // The destination's values are saved first, because the destination is overwritten
            // before the source receives them. Both items need entries in PositionInfos from a
            // measure pass, or the indexer throws KeyNotFoundException.
            double left = destItem.Left;
            double top = destItem.Top;
            int index = destItem.Sequence;

            //交换每一个子项在位置字典中的位置
            var sourcePosition = this.PositionInfos[sourceItem];
            this.PositionInfos[sourceItem] = this.PositionInfos[destItem];
            this.PositionInfos[destItem] = sourcePosition;

            //设置子项的位置坐标
            destItem.Left = sourcePosition.Left;
            destItem.Top = sourcePosition.Top;
            sourceItem.Left = left;
            sourceItem.Top = top;
            destItem.Sequence = sourcePosition.Sequence;
            sourceItem.Sequence = index;

            // Indexes are read from the current child list and passed to the enclosing
            // AutoArrangePanel's Move.
            int sourceIndex = this.GetIndex(sourceItem);
            int destIndex = this.GetIndex(destItem);
            this.MyAutoArrangePanel.Move(sourceIndex, destIndex);
        }

        public void ReArrange()
        {
            // The loop runs under the children collection's SyncRoot lock. Every child must be an
            // AutoArrangeItem that has a stored position.
            lock (this.InternalChildren.SyncRoot)
            {
                if (this.InternalChildren != null)
                    for (int i = 0; i < this.InternalChildren.Count; i++)
                    {
                        AutoArrangeItem item = this.InternalChildren[i] as AutoArrangeItem;
                        ArrangeItemPositionInfo vi = this.PositionInfos[item];
                        item.Left = vi.Left;
                        item.Top = vi.Top;
                    }
            }
        }

        public AutoArrangeItem SelectedItem { get; set; }
        public bool IsAutoResize
        {
            get { return (bool)GetValue(ArrangeContent.IsAutoResizeProperty); }
            set { SetValue(ArrangeContent.IsAutoResizeProperty, value); }
        }

        public double AutoWidth
        {
            get { return (double)GetValue(ArrangeContent.AutoWidthProperty); }
            set { SetValue(ArrangeContent.AutoWidthProperty, value); }
        }
        public double AutoHeight
        {
            get { return (double)GetValue(ArrangeContent.AutoHeightProperty); }
            set { SetValue(ArrangeContent.AutoHeightProperty, value); }
        }
        public double AutoContentWidth
        {
            get { return (double)GetValue(ArrangeContent.AutoContentWidthProperty); }
            set { SetValue(ArrangeContent.AutoContentWidthProperty, value); }
        }
        public double AutoContentHeight
        {
            get { return (double)GetValue(ArrangeContent.AutoContentHeightProperty); }
            set { SetValue(ArrangeContent.AutoContentHeightProperty, value); }
        }
        public Visibility ShowCaption
        {
            get { return (Visibility)GetValue(ArrangeContent.ShowCaptionProperty); }
            set { SetValue(ArrangeContent.ShowCaptionProperty, value); }
        }
        public Thickness AutoMargin
        {
            get { return (Thickness)GetValue(ArrangeContent.AutoMarginProperty); }
            set { SetValue(ArrangeContent.AutoMarginProperty, value); }
        }

        /// <summary>
        /// Looked up the first time it is used and kept in _MyAutoArrangePanel. If the lookup
        /// returns null, it is tried again on the next access.
        /// </summary>
        public AutoArrangePanel MyAutoArrangePanel
        {
            get
            {
                if (this._MyAutoArrangePanel == null)
                    this._MyAutoArrangePanel = ViewHelper.TryFindParentWPF<AutoArrangePanel>(this);
                return this._MyAutoArrangePanel;
            }
        }

        /// <summary>
        /// Keyed by item and rebuilt on each measure pass; SetArrangePosition swaps whole entries.
        /// </summary>
        public Dictionary<AutoArrangeItem, ArrangeItemPositionInfo> PositionInfos = new Dictionary<AutoArrangeItem, ArrangeItemPositionInfo>();

        #region 从MyAutoArrangePanel调用来的方法
        public void RemoveItem(AutoArrangeItem item)
        {
            this.MyAutoArrangePanel.RemoveItem(item);
        }
        public void InsertItem(AutoArrangeItem item, int index)
        {
            this.MyAutoArrangePanel.InsertItem(item, index);
        }
        /// <summary>
        /// Returns the item's place in the child list, or -1 if it is not a child.
        /// </summary>
        public int GetIndex(AutoArrangeItem item)
        {
            IList lst = this.GetInternalChildren();
            return lst.IndexOf(item);
        }
        #endregion

        /// <summary>
        /// Throws KeyNotFoundException for an item that has not been measured yet.
        /// </summary>
        public ArrangeItemPositionInfo GetPositionInfo(AutoArrangeItem item)
        {
            return PositionInfos[item];
        }

        private AutoArrangePanel _MyAutoArrangePanel;
    }


    /// <summary>
    /// Immutable: moving an item swaps whole instances instead of changing one.
    /// </summary>
    public class ArrangeItemPositionInfo
    {
        public ArrangeItemPositionInfo(double left, double top, int sequence)
        {
            this.Left = left;
            this.Top = top;
            this.Sequence = sequence;
        }

        public double Left { get; private set; }
        public double Top { get; private set; }
        public int Sequence { get; private set; }
    }
}
