/*
 * An ItemsControl tool bar whose template supplies a HandyToolBarContent and a toggle button. The
 * content reports items in HiddenItems. The toggle button opens a context menu whose IsOpen is
 * bound two-way to IsChecked. Checking it rebuilds MyMenuItems from the hidden items, and clicking
 * one opens the matching window. Measure collapses the button, and Arrange shows it only while
 * hidden items exist. InsertItem, RemoveItem and Move edit ItemsSource only when it is an
 * ObservableCollection<HandyToolBarItem>, and each then asks for a new measure.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Cubic.Wizard;
using Cubic.GlobalInfo;
using System.Windows.Data;

namespace Cubic.CommonComponents
{
    public class HandyToolBar : ItemsControl
    {
        public static readonly DependencyProperty AutoMarginProperty = DependencyProperty.Register("AutoMargin",
            typeof(Thickness), typeof(HandyToolBar),
            new FrameworkPropertyMetadata(new Thickness(0), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// Registers the two properties and points DefaultStyleKey at this type so its theme
        /// template, with the named parts, is used.
        /// </summary>
        static HandyToolBar()
        {
            MyToggleButtonProperty = DependencyProperty.Register("MyToggleButton", typeof(ToggleButton), typeof(HandyToolBar),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

            MyMenuItemsProperty = DependencyProperty.Register("MyMenuItems", typeof(ObservableCollection<MyMenuItem>), typeof(HandyToolBar),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HandyToolBar), new FrameworkPropertyMetadata(typeof(HandyToolBar)));
        }


        public Thickness AutoMargin
        {
            get { return (Thickness)GetValue(HandyToolBar.AutoMarginProperty); }
            set { SetValue(HandyToolBar.AutoMarginProperty, value); }
        }

        private HandyToolBarContent MyContent;

        public static readonly DependencyProperty MyToggleButtonProperty;
        public ToggleButton MyToggleButton
        {
            get { return (ToggleButton)GetValue(MyToggleButtonProperty); }
            set { SetValue(MyToggleButtonProperty, value); }
        }


        public override void OnApplyTemplate()
        {
            // ArrangeOverride, the Checked handler and OnDrop use MyContent without a null check,
            // so the template must provide PART_ARRANGECONTENT.
            MyContent = Template.FindName("PART_ARRANGECONTENT", this) as HandyToolBarContent;

            //增加隐藏按钮菜单
            MyToggleButton = Template.FindName("PART_MYTOGGLEBUTTON", this) as ToggleButton;
            if (MyToggleButton != null)
            {
                // The resource must exist and be a ContextMenu, because rm is used without a null
                // check.
                ContextMenu rm = MyToggleButton.TryFindResource("myContextMenu") as ContextMenu;
                // With the tool bar as DataContext, the menu's bindings can reach MyMenuItems.
                rm.DataContext = this;
                rm.PlacementTarget = MyToggleButton;
                rm.Placement = PlacementMode.Bottom;
                // Two-way: checking the button opens the menu, and closing the menu unchecks the
                // button.
                Binding binding = new Binding()
                {
                    Source = MyToggleButton,
                    Mode = BindingMode.TwoWay,
                    Path = new PropertyPath(ToggleButton.IsCheckedProperty)
                };
                rm.SetBinding(ContextMenu.IsOpenProperty, binding);
                MyToggleButton.ContextMenu = rm;
                MyToggleButton.Checked += new RoutedEventHandler(MyToggleButton_Checked);
                MyToggleButton.Click += new RoutedEventHandler(MyToggleButton_Click);
            }

            base.OnApplyTemplate();
        }

        private void MyToggleButton_Click(object sender, RoutedEventArgs e)
        {
            // Checked fires only when the value changes. Setting false and then true makes it fire
            // on every click, so the list is rebuilt and the menu reopens even if the button was
            // already checked.
            MyToggleButton.IsChecked = false;
            MyToggleButton.IsChecked = true;
            MyToggleButton.ContextMenu.Visibility = Visibility.Visible;
        }
        #region 隐藏窗体菜单项

        public static readonly DependencyProperty MyMenuItemsProperty;

        #region 隐藏窗体菜单项菜单
        public ObservableCollection<MyMenuItem> MyMenuItems
        {
            get { return (ObservableCollection<MyMenuItem>)GetValue(MyMenuItemsProperty); }
            set { SetValue(HandyToolBar.MyMenuItemsProperty, value); }
        }

        void MyToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            // The list is created on first use and cleared each time, so it shows only the current
            // hidden items.
            if (MyMenuItems == null) MyMenuItems = new ObservableCollection<MyMenuItem>();
            MyMenuItems.Clear();
            for (int i = 0; i < MyContent.HiddenItems.Count; i++)
            {
                // Tag carries the HandyToolBarItem that mi_Click reads back. Each entry takes the
                // context menu's width.
                MyMenuItem item = new MyMenuItem() { MenuName = MyContent.HiddenItems[i].Caption, Tag = MyContent.HiddenItems[i], MyHandyToolBarItem = this };
                item.Width = MyToggleButton.ContextMenu.Width;
                item.Click += new RoutedEventHandler(mi_Click);
                MyMenuItems.Add(item);
            }
        }

        void mi_Click(object sender, RoutedEventArgs e)
        {
            MyMenuItem mi = sender as MyMenuItem;
            HandyToolBarItem item = mi.Tag as HandyToolBarItem;
            if (item != null)
            {
                //判断菜单是否存在
                WindowBase wb = null;
                // A window opens only if the item's AppKey matches a CubicRelation in the user's
                // menu list; otherwise the click does nothing.
                SysMenuItem menuItems = GlobalContext.UserContext.MenuInfos.FirstOrDefault(x => x.CubicRelation == item.AppKey);
                if (menuItems == null) return;

                wb = WindowManager.WindowCreator.CreateWindowByKey(item.AppKey);
                // CreateWindowByKey can return null; only a window that was created is shown in
                // the MDI client.
                if ((wb != null))
                {
                    wb.ShowMDI(WindowManager.MDIClient);
                }
            }
        }
        #endregion

        #endregion

        #region Arrange
        protected override Size MeasureOverride(Size constraint)
        {
            // Each layout pass starts with the button collapsed, and ArrangeOverride shows it
            // again after measuring if HiddenItems is not empty. MyToggleButton must therefore
            // exist in the template.
            MyToggleButton.Visibility = Visibility.Collapsed;
            return base.MeasureOverride(constraint);
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            //增加按钮菜单
            if (MyContent.HiddenItems.Count > 0)
            {
                MyToggleButton.Visibility = Visibility.Visible;
            }
            else
            {
                MyToggleButton.Visibility = Visibility.Collapsed;
            }
            return base.ArrangeOverride(arrangeBounds);
        }
        #endregion

        #region 添加内部功能调用专用的方法
        public void InsertItem(HandyToolBarItem item, int index)
        {
            ObservableCollection<HandyToolBarItem> ds = ItemsSource as ObservableCollection<HandyToolBarItem>;
            if (ds != null)
            {
                // An index at or past the end appends, so index 5 in a 3-item list adds the item
                // at the end. A negative index makes Insert throw.
                if (index >= ds.Count)
                {
                    ds.Add(item);
                }
                else
                {
                    ds.Insert(index, item);
                }
            }
            // This runs even when ItemsSource is not the expected collection; then nothing
            // changes, but layout is measured again.
            InvalidateMeasure();
        }

        public void RemoveItem(HandyToolBarItem item)
        {
            ObservableCollection<HandyToolBarItem> ds = ItemsSource as ObservableCollection<HandyToolBarItem>;
            if (ds != null)
            {
                ds.Remove(item);
            }
            InvalidateMeasure();
        }

        public void Move(int oldIndex, int newIndex)
        {
            ObservableCollection<HandyToolBarItem> ds = ItemsSource as ObservableCollection<HandyToolBarItem>;
            if (ds != null)
            {
                // ObservableCollection.Move throws ArgumentOutOfRangeException for an index
                // outside the list.
                ds.Move(oldIndex, newIndex);
            }
            InvalidateMeasure();
        }

        public ObservableCollection<HandyToolBarItem> GetDataSource()
        {
            return ItemsSource as ObservableCollection<HandyToolBarItem>;
        }
        #endregion

        protected override void OnDrop(DragEventArgs e)
        {
            // The content handles the drop by itself; base.OnDrop is not called.
            this.MyContent.DoOnDrop(e);
        }
    }
}
