/*
 * A shortcut tile for one menu entry, chosen by AppWindowKey. When the key changes, the matching
 * menu item is looked up in the user's menu list; that lookup sets the icon style and decides
 * whether the add button shows. Double-clicking opens the item's window. The add command puts the
 * key into the shared MyAppManager, and that manager's change event keeps the add button's
 * visibility in step with its contents. Dragging the tile with the left button carries the window
 * key to a drop target. The constructor attaches the handlers and OnDispose removes them.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadeRia.Common.Commands;
using Cubic.CommonComponents;
using Cubic.GlobalInfo;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using System.Windows.Threading;

namespace Cubic.MyAppWindow
{
    public class ShortCutButton:WindowBase
    {
        /// <summary>
        /// Set only by the AppWindowKey handler; null means no menu entry matched, and then the
        /// commands and dragging do nothing.
        /// </summary>
        private SysMenuItem MenuItem;
        #region "依赖属性"
        /// <summary>
        /// 图标
        /// </summary>
        public static readonly DependencyProperty ImageStyleProperty = DependencyProperty.Register ("ImageStyle", typeof(Style), typeof(ShortCutButton), new FrameworkPropertyMetadata (null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public Style ImageStyle {
            get { return (Style)GetValue (ImageStyleProperty); }
            set { this.SetValue (ImageStyleProperty, value); }
        }

        /// <summary>
        /// 加号 可见
        /// </summary>
        public static readonly DependencyProperty AddButtonVisibleProperty = DependencyProperty.Register("AddButtonVisible", typeof(Visibility), typeof(ShortCutButton), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public Visibility AddButtonVisible
        {
            get { return (Visibility)GetValue(AddButtonVisibleProperty); }
            set { this.SetValue(AddButtonVisibleProperty, value); }
        }
        public event PropertyChangedHandler AddButtonVisibleChanged;

        /// <summary>
        /// 窗体Caption
        /// </summary>
        public static readonly DependencyProperty WinCaptionProperty = DependencyProperty.Register("WinCaption", typeof(string), typeof(ShortCutButton), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public string WinCaption
        {
            get { return (string)GetValue(WinCaptionProperty); }
            set { this.SetValue(WinCaptionProperty, value); }
        }

        public static readonly DependencyProperty AppWindowKeyProperty = DependencyProperty.Register("AppWindowKey", typeof(string), typeof(ShortCutButton), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public string AppWindowKey
        {
            get { return (string)GetValue(AppWindowKeyProperty); }
            set { this.SetValue(AppWindowKeyProperty, value); }
        }
        public event PropertyChangedHandler AppWindowKeyChanged;
        #endregion

        /// <summary>
        /// The XAML has to be loaded before the handlers attach. The handler on the static manager
        /// event must be removed in OnDispose, or the manager keeps calling into this disposed
        /// tile.
        /// </summary>
        public ShortCutButton():base()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ShortCutButton.xaml", UriKind.Relative));
            MyAppManager.MyAppMgr.MyAppChangedEvent += MyAppMgr_MyAppChangedEvent;
            AppWindowKeyChanged += ShortCutButton_AppWindowKeyChanged;
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
        }
        public override void OnDispose()
        {
            base.OnDispose();
            AppWindowKeyChanged -= ShortCutButton_AppWindowKeyChanged;
            MyAppManager.MyAppMgr.MyAppChangedEvent -= MyAppMgr_MyAppChangedEvent;
        }

        /// <summary>
        /// Works out visibility again from the manager's current contents on every change, whatever
        /// the args say, so adding and removing both end up correct.
        /// </summary>
        void MyAppMgr_MyAppChangedEvent(object sender, MyAppChangedArgs e)
        {
            if (MyAppManager.MyAppMgr.Contains(AppWindowKey))
                AddButtonVisible = Visibility.Collapsed;
            else
                AddButtonVisible = Visibility.Visible;
        }

        /// <summary>
        /// Runs when AppWindowKeyChanged is raised. It matches the key against CubicRelation and
        /// takes the first hit.
        /// </summary>
        void ShortCutButton_AppWindowKeyChanged()
        {
            MenuItem = GlobalContext.UserContext.MenuInfos.FirstOrDefault(x => x.CubicRelation == AppWindowKey);
            if (MenuItem != null)
            {
                //外部链接图标特殊处理
                if (MenuItem.FuncType == 9)
                {
                    // Items with FuncType 9 share one fixed icon resource instead of a per-key
                    // one.
                    SetResourceReference(ImageStyleProperty, string.Format("{0}Icon64", "ExchangeWebsite"));
                }
                else
                {
                    // Binds to the resource named key plus "Icon64"; for key "Foo" that is
                    // "FooIcon64". It is a resource reference, so it resolves later or updates if
                    // the resource changes.
                    SetResourceReference(ImageStyleProperty, string.Format("{0}Icon64", AppWindowKey));
                }

                // Only collapses here. The property's default is Visible, so a key that is not yet
                // added keeps the button shown.
                if (MyAppManager.MyAppMgr.Contains(AppWindowKey))
                    AddButtonVisible = Visibility.Collapsed;
            }
            else
            {
                // With no matching menu entry there is nothing to show or add, so the icon is
                // cleared and the button hidden.
                ImageStyle = null;
                AddButtonVisible = Visibility.Collapsed;
            }
        }
        public ICommand ImageDoubleClickCommand
        {
            get
            {
                // A new command object is built on each get.
                return new DelegateCommand(() =>
                {
                    if (MenuItem == null)
                    {
                        return;
                    }
                    // A 'Y' flag blocks opening and shows a no-authorization prompt instead.
                    if (MenuItem.IsReadOnly == 'Y')
                    {
                        MessageBox.Show("您没有该功能的授权，如需使用请联系客服！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                    WindowBase win = null;
                    // The creator may return null, and then nothing is shown.
                    win = WindowManager.WindowCreator.CreateWindowByKey(AppWindowKey, null, false);
                    if (win != null)
                    {
                        win.Show(this, false);
                    }
                });
            }
        }

        public IControlCommand AddButtonCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    if (MenuItem == null)
                        return;

                    // The button hides only when Add reports success. On failure it stays visible
                    // so the user can try again.
                    if (MyAppManager.MyAppMgr.Add(MenuItem.CubicRelation))
                        AddButtonVisible = Visibility.Collapsed ;
                }, null, false, "");
            }
        }

        #region 拖动时使用
        private Point StartPoint { get; set; }
        private Point EndPoint { get; set; }
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            this.StartPoint = e.GetPosition(this);
            base.OnMouseLeftButtonDown(e);
        }
        /// <summary>
        /// Starts a drag on any move while the left button is down and an item is bound. DoDragDrop
        /// blocks until the drop ends, and then the base handler runs.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && MenuItem != null)
            {
                // The drag source is a new AutoArrangeItem built from the item's key and FuncName.
                // Only the window key goes into the data, under the format name
                // "WindowDragDropInfo", which a drop target must ask for by that name.
                AutoArrangeItem draggedItem = new AutoArrangeItem(MenuItem.CubicRelation,MenuItem.FuncName);
                WindowDragDropInfo info = new WindowDragDropInfo();
                info.WindowKey = MenuItem.CubicRelation;
                DataObject dragData = new DataObject("WindowDragDropInfo", info);
                DragDrop.DoDragDrop(draggedItem, dragData, DragDropEffects.Move);
            }
            base.OnMouseMove(e);
        }
        #endregion
    }

    /// <summary>
    /// Kinds of change to the my-app collection.
    /// </summary>
    public enum MyAppChangedType
    {
        Add,
        Remove,
    }
}
