/*
 * Lays out toolbar tiles in one row on a canvas, keeping as many as fit the width and collapsing
 * the rest into HiddenItems. Each measure pass rebuilds PositionInfos, which maps each visible
 * tile to its left, top and sequence. The swap, snap-back and position lookup methods read that
 * map, so they depend on a measure having run. Reordering and drops go through the HandyToolBar
 * found by MyPanel, which changes the underlying data. Drop points become insertion indexes by
 * comparing the pointer's X with each tile's midpoint, and dropped windows become new tiles that
 * open their window as an MDI child when clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;
namespace Cubic.CommonComponents
{
    public class HandyToolBarContent : Canvas
    {
        #region public Dictionary<HandyToolBarItem, ArrangeItemPositionInfo> PositionInfos = new Dictionary<HandyToolBarItem, ArrangeItemPositionInfo>();
        /// <summary>
        /// Rebuilt from scratch on each measure. It holds only the visible tiles, keyed by tile
        /// instance.
        /// </summary>
        public Dictionary<HandyToolBarItem, ArrangeItemPositionInfo> PositionInfos = new Dictionary<HandyToolBarItem,ArrangeItemPositionInfo>();
		#endregion
        #region public ObservableCollection<HandyToolBarItem> HiddenItems = new ObservableCollection<HandyToolBarItem>();
        /// <summary>
        /// 隐藏的菜单
        /// </summary>
        public ObservableCollection<HandyToolBarItem> HiddenItems = new ObservableCollection<HandyToolBarItem>();
        #endregion


        /// <summary>
        /// Cached ancestor toolbar, filled on first use through MyPanel.
        /// </summary>
        private HandyToolBar _MyAutoArrangePanel;

		#region protected override Size MeasureOverride(Size constraint)
		protected override Size MeasureOverride(Size constraint)
        {
            if (InternalChildren != null && InternalChildren.Count > 0)
            {
                int totalActive;
                // Every child is made visible first, so tiles collapsed by an earlier pass are
                // measured again at full size.
                for (totalActive = 0; totalActive < InternalChildren.Count; totalActive++)
                {
                    InternalChildren[totalActive].Visibility = System.Windows.Visibility.Visible;
                }
                double left = 0;
               InternalChildren[0].Measure(constraint); 
               // The column count assumes every tile is as wide as the first and truncates. A
               // 500-wide constraint with a 120-wide first tile gives 4 columns, so the fifth and
               // later tiles are hidden.
               int cols = (int)(constraint.Width / InternalChildren[0].DesiredSize.Width);
               double widthEach = constraint.Width / cols;
               PositionInfos.Clear();
               HiddenItems.Clear();
                for (int i = 0; i < InternalChildren.Count; i++)
                {
                    if (i < cols)
                    {
                        InternalChildren[i].Measure(constraint);
                        // Left is the index times this tile's own width, so tiles sit flush only
                        // when all share one width. In the example above they fall at 0, 120, 240
                        // and 360.
                        left = i * (InternalChildren[i].DesiredSize.Width);
                        // Children must be HandyToolBarItem instances; any other element yields
                        // null here and the following lines throw.
                        HandyToolBarItem item = InternalChildren[i] as HandyToolBarItem;
                        PositionInfos.Add(item, new ArrangeItemPositionInfo(left, 0, i));
                        item.Left = left;
                        item.Top = 0;
                        item.Sequence = i;
                        item.Width = item.DesiredSize.Width;
                    }
                    else
                    {
                        // Collapsed tiles get no position entry, so ReArrange and
                        // SetArrangePosition pass them by.
                        InternalChildren[i].Visibility = Visibility.Collapsed;
                        //记录隐藏的图标
                        HandyToolBarItem item = InternalChildren[i] as HandyToolBarItem;
                        HiddenItems.Add(item);  
                    }
                }

            }
            // Claims the whole constraint; an unbounded dimension is reported as zero, since a
            // desired size must be finite.
            return new Size(double.IsInfinity(constraint.Width) ? 0 : constraint.Width,
                            double.IsInfinity(constraint.Height) ? 0 : constraint.Height);
        }
		#endregion

		#region protected override Size ArrangeOverride(Size arrangeSize)
		/// <summary>
		/// Placement is left to Canvas, which positions children by their Canvas.Left and
		/// Canvas.Top attached values.
		/// </summary>
		protected override Size ArrangeOverride(Size arrangeSize)
        {
            return  base.ArrangeOverride(arrangeSize);
        }
		#endregion


        /// <summary>
        /// 选择的菜单项
        /// </summary>
        public HandyToolBarItem SelectedItem { get; set; }

        /// <summary>
        /// 获取所有菜单项（包括隐藏的）
        /// </summary>
        /// <returns></returns>
        public IList GetInternalChildren()
        {
            // Returns the live child collection in visual order, including collapsed tiles;
            // GetIndex relies on that order.
            return InternalChildren;

        }

        /// <summary>
        /// 交换内部的元素
        /// </summary>
        /// <param name="sourceItem"></param>
        /// <param name="destItem"></param>
        public void SetArrangePosition(HandyToolBarItem sourceItem, HandyToolBarItem destItem)
        {
            // Both tiles must have been visible at the last measure. Their stored positions are
            // swapped, the destination takes the source's old left, top and sequence, and the
            // source takes the destination's sequence. Then the toolbar's data moves the source's
            // child index to the destination's index.
            if (PositionInfos.Keys.Contains(sourceItem) && PositionInfos.Keys.Contains(destItem))
            {
                double left = destItem.Left;
                double top = destItem.Top;
                int seq = destItem.Sequence;
                ArrangeItemPositionInfo oldv = PositionInfos[sourceItem];
                PositionInfos[sourceItem] = PositionInfos[destItem];
                PositionInfos[destItem] = oldv;
                destItem.Left = oldv.Left;
                destItem.Top = oldv.Top;
                destItem.Sequence = oldv.Sequence;
                sourceItem.Sequence = seq;

                //交换Item位置
                int oldIndex = GetIndex(sourceItem);
                int newIndex = GetIndex(destItem);
                MyPanel.Move(oldIndex, newIndex);
            }


        }

        /// <summary>
        /// Closes every tile's delete button, including hidden tiles, and returns each visible tile
        /// to the position recorded by the last measure. The loop holds a lock on the child
        /// collection's SyncRoot.
        /// </summary>
        public void ReArrange()
        {
            lock (InternalChildren.SyncRoot)
            {
                if (InternalChildren != null)
                {
                    for (int i = 0; i < InternalChildren.Count; i++)
                    {
                        HandyToolBarItem item = InternalChildren[i] as HandyToolBarItem;
                        item.CloseDelButton();
                        if (PositionInfos.Keys.Contains(item))
                        {
                            ArrangeItemPositionInfo positionInfo = PositionInfos[item];
                            //设置元素位置
                            item.Left = positionInfo.Left;
                            item.Top = positionInfo.Top;
                        }

                    }
                }
            }

        }

        #region public HandyToolBar MyPanel
        /// <summary>
        /// Looked up through TryFindParentWPF on first access and cached. If the lookup yields
        /// null, it is repeated on the next access.
        /// </summary>
        public HandyToolBar MyPanel
        {
            get
            {
                if (_MyAutoArrangePanel == null)
                    _MyAutoArrangePanel = this.TryFindParentWPF<HandyToolBar>();
                return _MyAutoArrangePanel;
            }
        }
		#endregion
        #region public void RemoveItem(HandyToolBarItem item)
        public void RemoveItem(HandyToolBarItem item)
        {
            MyPanel.RemoveItem(item);
        }
		#endregion
        #region public void InsertItem(HandyToolBarItem item, int index)
        public void InsertItem(HandyToolBarItem item, int index)
        {

            MyPanel.InsertItem(item, index);
        }
		#endregion
        #region public int GetIndex(HandyToolBarItem item)
        /// <summary>
        /// Position within the child collection, or -1 when the tile is not a child.
        /// </summary>
        public int GetIndex(HandyToolBarItem item)
        {
            IList list = GetInternalChildren();
            return list.IndexOf(item);
        }
		#endregion
        #region public ArrangeItemPositionInfo GetPositionInfo(HandyToolBarItem item)
        /// <summary>
        /// When the tile has no entry, falls back to the last entry the map enumerates. With an
        /// empty map, Last throws InvalidOperationException.
        /// </summary>
        public ArrangeItemPositionInfo GetPositionInfo(HandyToolBarItem item)
        {
            if (PositionInfos.Keys.Contains(item))
            {
                return PositionInfos[item];
            }

            return PositionInfos.Values.Last();
        }
		#endregion
 
        

        #region public void DoOnDrop(DragEventArgs e)
        public void DoOnDrop(DragEventArgs e)
        {
            var point = e.GetPosition(this);
            // The insertion index counts the leading tiles whose midpoint is at or left of the
            // pointer. With tiles at 0, 120 and 240, each 120 wide, X = 200 passes the midpoints
            // 60 and 180 and stops at 300, giving 2.
            int index = 0;
            foreach (HandyToolBarItem item in InternalChildren)
            {
                if (item.Left + item.Width / 2 > point.X)
                {
                    break;
                }
                index++;
            }
            // A window drag adds a new tile unless a tile with the same key already exists or no
            // menu entry has that key as its CubicRelation. Each refusal shows a message and
            // returns, which also skips the move branch below.
            if (e.Data.GetDataPresent("WindowDragDropInfo"))
            {
                WindowDragDropInfo info = e.Data.GetData("WindowDragDropInfo") as WindowDragDropInfo;

                //判断是否已经添加该菜单
                foreach (HandyToolBarItem cm in InternalChildren)
                {
                    if (cm.AppKey == info.WindowKey)
                    {
                        MessageBox.Show("已经添加过此菜单！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                }

                var item = GlobalContext.UserContext.MenuInfos.FirstOrDefault(x => x.CubicRelation == info.WindowKey);
                if (item == null)
                {
                    MessageBox.Show("找不到对应的菜单信息", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                HandyToolBarItem newitem = new HandyToolBarItem(info.WindowKey, item.FuncName);
                // The handler is attached before insertion, so the new tile opens its window as
                // soon as it appears.
                newitem.Click += new RoutedEventHandler(newitem_Click);
                MyPanel.InsertItem(newitem, index);
            }

            // A tile moved within the toolbar is found in the toolbar's data list and reinserted
            // at the pointer index.
            if (e.Data.GetDataPresent("HandyToolBarMove"))
            {
                HandyToolBarItem item = e.Data.GetData("HandyToolBarMove") as HandyToolBarItem;
                //调整排序
                ObservableCollection<HandyToolBarItem> list = MyPanel.GetDataSource();
                int oldindex = list.IndexOf(item);
                // An oldindex of -1 means the entry is not in the list and nothing is moved.
                if (oldindex >= 0)
                {
                    HandyToolBarItem moveitem = list[oldindex];
                    // Removal happens before insertion, so index was computed against the list
                    // that still held the moved entry and is shifted back when dropping right.
                    if (oldindex < index)
                        index--;
                    MyPanel.RemoveItem(moveitem);
                    MyPanel.InsertItem(moveitem, index);
                }
            }

        }
		#endregion


        /// <summary>
        /// 在面板上移动菜单项
        /// </summary>
        /// <param name="point"></param>
        /// <param name="moveItem"></param>
        public void MoveMyMenuItem(Point point, HandyToolBarItem moveItem)
        {
            // Uses the same midpoint rule and index shift as the move branch of DoOnDrop, but
            // takes the point from the caller.
            int index = 0;
            foreach (HandyToolBarItem item in InternalChildren)
            {
                if (item.Left + item.Width / 2 > point.X)
                {
                    break;
                }
                index++;
            }

            ObservableCollection<HandyToolBarItem> list = MyPanel.GetDataSource();
            int oldindex = list.IndexOf(moveItem);
            if (oldindex >= 0)
            {
                HandyToolBarItem listedItem = list[oldindex];
                if (oldindex < index)
                    index--;
                MyPanel.RemoveItem(listedItem);
                MyPanel.InsertItem(listedItem, index);
            }

        }


        /// <summary>
        /// Opens the tile's window only while the user's menu infos still hold an entry whose
        /// CubicRelation matches the tile's key. If CreateWindowByKey returns null, nothing is
        /// shown either.
        /// </summary>
        private void newitem_Click(object sender, RoutedEventArgs e)
        {
            HandyToolBarItem item = sender as HandyToolBarItem;
            if (item != null)
            {
                // 使用CRoot进行显示
                WindowBase window = null;
                var menuitem = GlobalContext.UserContext.MenuInfos.FirstOrDefault(x => x.CubicRelation == item.AppKey);
                if (menuitem == null)
                {
                    return;
                }

                window = WindowManager.WindowCreator.CreateWindowByKey(item.AppKey);

                if (window != null)
                {
                    window.ShowMDI(WindowManager.MDIClient);
                }
            }
        }


    }
}
