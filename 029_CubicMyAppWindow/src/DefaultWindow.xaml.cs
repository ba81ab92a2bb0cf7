/*
 * Fills a start window with three menu lists built from the signed-in user's menu entries, and
 * takes over mouse-wheel scrolling. The constructor loads the XAML and creates empty collections
 * so the bindings have targets. On first activation the entries are filtered, split by display
 * category, sorted by function code and appended as caption and window-key pairs. The named scroll
 * viewer is also looked up there, and the wheel handler then scrolls that viewer directly.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;
using Cubic.Wizard;

namespace Cubic.MyAppWindow
{
    /// <summary>
    /// DefaultWindow.xaml 的交互逻辑
    /// </summary>
    public class DefaultWindow : WindowBase
    {
        /// <summary>
        /// Assigned only in OnFirstActived, so the wheel handler depends on first activation having
        /// run.
        /// </summary>
        public ScrollViewer scrollViewer;

        public ObservableCollection<MenuItemInfo> QuotationList
        {
            get { return (ObservableCollection<MenuItemInfo>)GetValue(QuotationListProperty); }
            set { SetValue(QuotationListProperty, value); }
        }
        public ObservableCollection<MenuItemInfo> SettingList
        {
            get { return (ObservableCollection<MenuItemInfo>)GetValue(SettingListProperty); }
            set { SetValue(SettingListProperty, value); }
        }
        public ObservableCollection<MenuItemInfo> FeaturedList
        {
            get { return (ObservableCollection<MenuItemInfo>)GetValue(FeaturedListProperty); }
            set { SetValue(FeaturedListProperty, value); }
        }

        public DefaultWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));

            QuotationList = new ObservableCollection<MenuItemInfo>();
            SettingList = new ObservableCollection<MenuItemInfo>();
            FeaturedList = new ObservableCollection<MenuItemInfo>();
        }

        /// <summary>
        /// Moves the viewer by the raw wheel delta. With an offset of 300 and a delta of 120 (one
        /// notch away from the user), the new offset is 180, which scrolls toward the top.
        /// </summary>
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            MouseWheelEventArgs eventArg = e;
            //鼠标滚轮滚动偏移量
            double justValue = eventArg.Delta;
            //进度条移动的距离值
            double newVValue = scrollViewer.VerticalOffset;
            scrollViewer.ScrollToVerticalOffset(newVValue - justValue);
            // Marking the preview event handled also stops the bubbling wheel event, so nested
            // controls don't scroll a second time.
            e.Handled = true;
            base.OnPreviewMouseWheel(e);
        }

        protected override void OnFirstActived()
        {
            #region 根据权限代码Enable状态初始化按钮的Visible
            // Keeps entries of product type '0' whose function type is not 8 and whose display
            // flag reads "Y" in any case, so "y" also passes.
            var menus = GlobalContext.UserContext.MenuInfos
                    .Where(x => x.ProductType == '0' && x.FuncType != 8 && x.IsDisplay.ToString().ToUpper() == "Y");
            if (menus == null)
                return;
            //行情服务
            var QuotationList1 = menus
                .Where(x => x.DisplayCategory == 1)
                .OrderBy(x => x.FuncCode);
            // Category 1 fills QuotationList, 2 fills FeaturedList and 3 fills SettingList. Items
            // are appended, so entries already in a list stay.
            if (QuotationList1 != null)
            {
                foreach (SysMenuItem item in QuotationList1)
                    QuotationList.Add(new MenuItemInfo { Caption = item.FuncName, AppWindowKey = item.CubicRelation });
            }
            //常用功能
            var FeaturedList1 = menus
                .Where(x => x.DisplayCategory == 2)
                .OrderBy(x => x.FuncCode);
            if (FeaturedList1 != null)
            {
                foreach (SysMenuItem item in FeaturedList1)
                    FeaturedList.Add(new MenuItemInfo { Caption = item.FuncName, AppWindowKey = item.CubicRelation });
            }
            //高级设置
            var SettingList1 = menus
                .Where(x => x.DisplayCategory == 3)
                .OrderBy(x => x.FuncCode);
            if (SettingList1 != null)
            {
                foreach (SysMenuItem item in SettingList1)
                    SettingList.Add(new MenuItemInfo { Caption = item.FuncName, AppWindowKey = item.CubicRelation });
            }

            scrollViewer = this.GetElementByName<ScrollViewer>("scrollViewer");
            #endregion
            base.OnFirstActived();
        }
        /// <summary>
        /// The three list properties default to null and bind two-way, which is why the constructor
        /// sets each of them to an empty collection.
        /// </summary>
        public static readonly DependencyProperty
               QuotationListProperty =
               DependencyProperty.Register("QuotationList", typeof(ObservableCollection<MenuItemInfo>),
               typeof(DefaultWindow), new FrameworkPropertyMetadata(null,
                   FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public static readonly DependencyProperty
               SettingListProperty =
               DependencyProperty.Register("SettingList", typeof(ObservableCollection<MenuItemInfo>),
               typeof(DefaultWindow), new FrameworkPropertyMetadata(null,
                   FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public static readonly DependencyProperty
               FeaturedListProperty =
               DependencyProperty.Register("FeaturedList", typeof(ObservableCollection<MenuItemInfo>),
               typeof(DefaultWindow), new FrameworkPropertyMetadata(null,
                   FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
    }

    /// <summary>
    /// One entry shown in the lists: Caption comes from the menu entry's function name and
    /// AppWindowKey from its relation key.
    /// </summary>
    public class MenuItemInfo
    {
        public string Caption { get; set; }
        public string AppWindowKey { get; set; }
    }
}
