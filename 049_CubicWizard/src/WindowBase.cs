/*
 * Base of the interface windows: it shows itself inside a GroupWindow that CreateWindow builds
 * from its settings. Show, ShowDialog and ShowMDI activate a window that is still open and
 * otherwise build a new GroupWindow. Window_Closed marks the window closed, disposes the controls
 * kept on the window and this control, then detaches the content so it can be shown again.
 * DialogResult reaches the GroupWindow only while the window is modal. After initialization, a
 * Group change pulls in the values already cached for that group.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using QuadeRia.Common.Commands;

namespace Cubic.Wizard
{
    /// <summary>
    /// 所有界面窗体的基类：内容放在一个GroupWindow中显示(普通、模式或MDI方式)
    /// </summary>
    public class WindowBase : ControlBase
    {
        public WindowBase()
        {
            // The defaults give a normal, resizable window with every title-bar feature on.
            // CreateWindow reads these flags only when it builds the window, so they must be
            // changed before showing.
            this.ShowActivated = true;
            this.ShowGroupMenu = true;
            this.ShowInTaskBar = true;
            this.ShowMDIButton = true;
            this.ShowMinimizeButton = true;
            this.ShowCaptionBar = true;
            this.ResizeMode = ResizeMode.Normal;
            this.WindowStartState = WindowState.Normal;
            // Sure and Cancel go through the virtual OnSure and OnCancel, so subclasses change the
            // behaviour there.
            this.SureCommand = new DelegateCommand(OnSure);
            this.CancelCommand = new DelegateCommand(OnCancel);
        }

        #region 窗体属性
        /// <summary>
        /// 承载本窗体的GroupWindow,第一次显示时创建
        /// </summary>
        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GroupWindow Window { get; private set; }

        /// <summary>
        /// Two-way binding by default, with changes sent through DefaultPropertyChangedCallback.
        /// CreateWindow binds the GroupWindow title to this property.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(WindowBase),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 窗体标题
        /// </summary>
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public event PropertyChangedHandler CaptionChanged;

        public static readonly DependencyProperty ParametersProperty = DependencyProperty.Register("Parameters", typeof(string), typeof(WindowBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 打开窗体时传入的参数
        /// </summary>
        public string Parameters
        {
            get { return (string)GetValue(ParametersProperty); }
            set { SetValue(ParametersProperty, value); }
        }

        public event PropertyChangedHandler ParametersChanged;

        public static readonly DependencyProperty GroupProperty = DependencyProperty.Register("Group", typeof(string), typeof(WindowBase),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 联动分组,同组窗体之间传递触发信息
        /// </summary>
        public string Group
        {
            get { return (string)GetValue(GroupProperty); }
            set { SetValue(GroupProperty, value); }
        }

        public event PropertyChangedHandler GroupChanged;

        /// <summary>
        /// 窗体的菜单键
        /// </summary>
        public string WindowKey { get; set; }

        public WindowState WindowStartState { get; set; }

        public bool ShowActivated { get; set; }

        public bool ShowAtRightBottomCorner { get; set; }

        /// <summary>
        /// 是否处于用户自定义窗体的设计状态
        /// </summary>
        public bool InUserDIY { get; set; }

        public bool ShowGroupMenu { get; set; }

        public bool ShowInTaskBar { get; set; }

        public bool ShowMDIButton { get; set; }

        public bool ShowMinimizeButton { get; set; }

        public bool ShowCaptionBar { get; set; }

        public ResizeMode ResizeMode { get; set; }

        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICommand SureCommand { get; private set; }

        [XmlIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICommand CancelCommand { get; private set; }

        public bool IsWindowLoaded
        {
            // False before the first show and once the hosting window has unloaded.
            get { return Window != null && Window.IsLoaded; }
        }

        /// <summary>
        /// 模式窗体的结果;设置后关闭模式窗体
        /// </summary>
        public bool? DialogResult
        {
            get { return dialogResult; }
            set
            {
                dialogResult = value;
                // The value is forwarded only while a modal window is visible, and setting
                // Window.DialogResult closes that window. Otherwise it is only stored.
                if (isDialog && Window != null && Window.IsVisible)
                {
                    Window.DialogResult = value;
                }
            }
        }
        private bool? dialogResult;
        /// <summary>
        /// True only while ShowDialog is running; it is reset in its finally.
        /// </summary>
        private bool isDialog;
        /// <summary>
        /// Set by Window_Closed and cleared by CreateWindow. It tells an open window from one that
        /// must be rebuilt.
        /// </summary>
        private bool isClosed;
        #endregion

        #region 显示与关闭
        /// <summary>
        /// 非模式显示;已显示的窗体被激活
        /// </summary>
        public virtual void Show(Window owner = null, bool keepRelation = false, Rect? rect = null)
        {
            // An open window is only activated. A closed or never-shown one gets a new
            // GroupWindow, and the owner, keepRelation and rect arguments are used only then.
            if (Window != null && !isClosed)
            {
                ActiveWindow();
                return;
            }
            CreateWindow(owner, keepRelation, rect);
            Window.Show();
        }

        /// <summary>
        /// 模式显示,owner可以是Window、WindowBase或其中的元素
        /// </summary>
        public bool? ShowDialog(object owner = null, Rect? rect = null)
        {
            // The owner is resolved in this order: a Window as given, the hosting window of a
            // WindowBase, the window that contains a DependencyObject, then the main window. A
            // WindowBase not yet shown has no Window, so the main window is used.
            Window ownerWindow = owner as Window;
            if (owner is WindowBase)
            {
                ownerWindow = (owner as WindowBase).Window;
            }
            else if (ownerWindow == null && owner is DependencyObject)
            {
                ownerWindow = System.Windows.Window.GetWindow(owner as DependencyObject);
            }
            if (ownerWindow == null)
            {
                ownerWindow = WindowManager.MainWindow;
            }
            isDialog = true;
            // keepRelation is true, so the dialog stays owned for as long as it is open.
            CreateWindow(ownerWindow, true, rect);
            // The window is listed as a dialog only while it is modal. The finally removes it even
            // when ShowDialog throws.
            WindowManager.DialogWindows.Add(Window);
            try
            {
                OnShowDialog();
                Window.ShowDialog();
            }
            finally
            {
                WindowManager.DialogWindows.Remove(Window);
                isDialog = false;
            }
            // Returns the value set through DialogResult, not the return of Window.ShowDialog.
            // Closing from the title bar without setting it gives null, because CreateWindow
            // cleared it.
            return dialogResult;
        }

        /// <summary>
        /// 在MDI区域中显示;没有MDI区域时普通显示
        /// </summary>
        public void ShowMDI(MDIClient client, Rect? rect = null)
        {
            if (client == null)
            {
                // Without an MDI client the window opens as a normal unowned window.
                Show(null, false, rect);
                return;
            }
            if (Window != null && !isClosed)
            {
                ActiveWindow();
                return;
            }
            // The rect is given to AddMDIWindow rather than to CreateWindow, so the MDI client
            // places the window.
            CreateWindow(null, false, null);
            Window.Show();
            client.AddMDIWindow(Window, rect);
        }

        public void Close()
        {
            // Closing a window that was never shown or is already closed does nothing.
            if (Window != null && !isClosed)
            {
                Window.Close();
            }
        }

        /// <summary>
        /// 激活窗体,最小化的窗体先恢复
        /// </summary>
        public void ActiveWindow()
        {
            if (Window == null || isClosed)
            {
                return;
            }
            // A minimized window is restored before Activate so it actually appears.
            if (Window.WindowState == WindowState.Minimized)
            {
                Window.WindowState = WindowState.Normal;
            }
            if (Window.Visibility != Visibility.Visible)
            {
                Window.Visibility = Visibility.Visible;
            }
            Window.Activate();
        }

        private void CreateWindow(Window owner, bool keepRelation, Rect? rect)
        {
            // Reset on each creation so that a window shown again starts open and with no result.
            isClosed = false;
            dialogResult = null;
            GroupWindow gw = new GroupWindow();
            gw.ShowActivated = ShowActivated;
            gw.ShowInTaskbar = ShowInTaskBar;
            // Every mode other than NoResize maps to CanResize.
            gw.ResizeMode = ResizeMode == ResizeMode.NoResize ? System.Windows.ResizeMode.NoResize : System.Windows.ResizeMode.CanResize;
            // The window first takes the size of its content; a resizable window's content then
            // follows the window.
            gw.SizeToContent = SizeToContent.WidthAndHeight;
            // Only Normal windows switch to manual sizing after load. Their content's fixed size
            // is cleared to NaN so it stretches with the window; other modes keep fitting their
            // content.
            if (ResizeMode == ResizeMode.Normal)
            {
                gw.Loaded += (s, e) =>
                {
                    gw.SizeToContent = SizeToContent.Manual;
                    Width = Height = double.NaN;
                };
            }
            gw.Content = this;
            gw.SetBinding(System.Windows.Window.TitleProperty, new System.Windows.Data.Binding("Caption") { Source = this });
            // An owner that has not loaded is ignored and the window centers on screen.
            if (owner != null && owner.IsLoaded)
            {
                // Without keepRelation the owner only places the window; it does not stay owned.
                gw.Owner = owner;
                gw.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                if (!keepRelation)
                {
                    gw.Loaded += (s, e) => gw.Owner = null;
                }
            }
            else
            {
                gw.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            // Example: a rect of (NaN, 100, NaN, NaN) sets only Top. Location becomes manual and
            // the size still follows the content.
            if (rect != null)
            {
                // NaN parts keep the window's own value.
                Rect r = rect.Value;
                gw.WindowStartupLocation = WindowStartupLocation.Manual;
                if (!double.IsNaN(r.X)) gw.Left = r.X;
                if (!double.IsNaN(r.Y)) gw.Top = r.Y;
                if (!double.IsNaN(r.Width) && !double.IsNaN(r.Height) && !r.IsEmpty)
                {
                    gw.SizeToContent = SizeToContent.Manual;
                    gw.Width = r.Width;
                    gw.Height = r.Height;
                }
            }
            else if (ShowAtRightBottomCorner)
            {
                gw.WindowStartupLocation = WindowStartupLocation.Manual;
                gw.Loaded += (s, e) => gw.RightBottomCornerWindow(null);
            }
            // WindowStartState is applied before Show, so a window can open minimized or
            // maximized.
            gw.WindowState = WindowStartState;
            gw.Activated += (s, e) => OnWindowActivated();
            gw.Deactivated += (s, e) => OnWindowDeactivated();
            gw.StateChanged += (s, e) => OnWindowStateChanged();
            gw.LocationChanged += (s, e) => OnWindowLocationChanged();
            gw.PreviewKeyDown += (s, e) => OnWindowPreviewKeyDown(e);
            gw.Closing += (s, e) => OnWindowClosing(e);
            gw.Closed += Window_Closed;
            Window = gw;
            // Registered with WindowManager at creation; Window_Closed removes it again.
            WindowManager.AddActiveWindow(gw);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // isClosed is set first, so Show, Close or ActiveWindow called from the close handlers
            // treat the window as closed.
            isClosed = true;
            GroupWindow gw = sender as GroupWindow;
            OnWindowClosed();
            WindowManager.RemoveActiveWindow(gw);
            // Controls that were unloaded but kept for reuse go with the window.
            foreach (ControlBase item in gw.UnloadedControls.ToArray())
            {
                // The loop works on a copy, so disposing a control may change the list without
                // breaking it.
                item.Dispose();
            }
            // Cleared after the controls are disposed, so the window keeps no disposed controls.
            gw.UnloadedControls.Clear();
            this.Dispose();
            // Released from the closed window, so that a window kept alive (AutoDisposed false)
            // can be shown again in a new one.
            gw.Content = null;
        }
        #endregion

        #region 可覆写的过程
        /// <summary>
        /// 是否支持指定的功能点
        /// </summary>
        public virtual bool IsSupportFuncCode(string funccode)
        {
            // By default no function code is supported; subclasses override this.
            return false;
        }

        /// <summary>
        /// 确定:结果为true并关闭窗体
        /// </summary>
        protected virtual void OnSure()
        {
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// 取消:结果为false并关闭窗体
        /// </summary>
        protected virtual void OnCancel()
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// 分组联动:outer为true时把本窗体缓存的触发值发给同组窗体,否则取同组已有的值
        /// </summary>
        protected virtual void GroupTrigger(bool outer)
        {
            if (outer)
            {
                // Sends a copy of TriggerCaches, so triggers that update the cache during the loop
                // do not break it. Each entry goes to the global manager as an Outer trigger with
                // this window's Group.
                foreach (var item in new System.Collections.Generic.Dictionary<string, object>(TriggerCaches))
                {
                    TriggerManager.GlobalTriggerManager.OnTrigger(new TriggerInfo() { OriSource = this, Source = this, Orientation = TriggerOrientation.Outer }, item.Key, item.Value, Group);
                }
            }
            else
            {
                foreach (var item in new System.Collections.Generic.Dictionary<string, object>(TriggerManager.GlobalTriggerManager.GetGroupTriggerCaches(Group)))
                {
                    // Each value cached for the group is replayed into this window as an Inner
                    // trigger from the global manager.
                    OnTrigger(new TriggerInfo() { OriSource = TriggerManager.GlobalTriggerManager, Source = TriggerManager.GlobalTriggerManager, Orientation = TriggerOrientation.Inner }, item.Key, item.Value);
                }
            }
        }

        protected override void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(d, e);
            // Group changes are acted on only once bInitialized is set; before that they are
            // neither replayed nor reported.
            if (e.Property == GroupProperty && bInitialized)
            {
                // A window that joins a group takes the values the group already has.
                if (!String.IsNullOrEmpty(Group) && Group != "-")
                {
                    GroupTrigger(false);
                }
                // Runs for every Group change after initialization, including changes to an empty
                // group or "-".
                OnWindowGroupChanged();
            }
        }
        #endregion
    }

    public static class WindowBaseExtension
    {
        /// <summary>
        /// 模式显示,窗体关闭后调用closed
        /// </summary>
        public static bool? ShowDialog(this WindowBase window, object owner, Action closed)
        {
            // closed runs after the dialog returns, whatever the result, but not when ShowDialog
            // throws.
            bool? result = window.ShowDialog(owner);
            if (closed != null)
            {
                closed();
            }
            return result;
        }

        /// <summary>
        /// 显示,owner为WindowBase或其中的控件时以其所在窗体为所有者
        /// </summary>
        public static void Show(this WindowBase window, ControlBase owner, bool keepRelation = false, Rect? rect = null)
        {
            WindowBase ownerWindow = owner as WindowBase;
            // A WindowBase owner that has not been shown passes a null owner, so the new window
            // centers on screen.
            window.Show(ownerWindow != null ? ownerWindow.Window : System.Windows.Window.GetWindow(owner), keepRelation, rect);
        }
    }
}
