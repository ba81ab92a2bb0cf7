using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using QuadeRia.Common.Helpers;

namespace Cubic.Wizard
{
    /// <summary>
    /// 承载WindowBase的窗体:标题栏(分组、MDI、最小化、最大化、关闭按钮)由WindowBase的开关决定,
    /// 并把触发信息在窗体内容与全局触发管理器之间传递
    /// </summary>
    public class GroupWindow : Window, ITriggerScope
    {
        /// <summary>
        /// These routed commands are for the title-bar buttons of the GroupWindow template. Each
        /// one is handled by a binding added in the constructor.
        /// </summary>
        public static readonly RoutedCommand MinimizeCommand = new RoutedCommand("Minimize", typeof(GroupWindow));
        public static readonly RoutedCommand MaximizeCommand = new RoutedCommand("Maximize", typeof(GroupWindow));
        public static readonly RoutedCommand CloseCommand = new RoutedCommand("Close", typeof(GroupWindow));
        public static readonly RoutedCommand MDICommand = new RoutedCommand("MDI", typeof(GroupWindow));

        static GroupWindow()
        {
            // The window takes its default style by its own type. PART_CaptionBar, used in
            // OnApplyTemplate, comes from that style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GroupWindow), new FrameworkPropertyMetadata(typeof(GroupWindow)));
        }

        public GroupWindow()
        {
            ChildTriggerScopes = new List<ITriggerScope>();
            UnloadedControls = new List<ControlBase>();
            CommandBindings.Add(new CommandBinding(MinimizeCommand, (s, e) => WindowState = WindowState.Minimized));
            // Toggles between maximized and normal; a minimized window goes straight to maximized.
            CommandBindings.Add(new CommandBinding(MaximizeCommand, (s, e) => WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized));
            CommandBindings.Add(new CommandBinding(CloseCommand, (s, e) => Close()));
            // The MDI command is disabled while WindowManager.MDIClient is null, so SwitchMDI can
            // use the client without checking it.
            CommandBindings.Add(new CommandBinding(MDICommand, (s, e) => SwitchMDI(), (s, e) => e.CanExecute = WindowManager.MDIClient != null));
            // Keys the content leaves unhandled go to the global hotkeys, as in the main window.
            KeyDown += (s, e) => e.Handled = HotkeyCenter.ProcessHotkey(e.Key);
        }

        /// <summary>
        /// MDI区域的宿主窗体;不在MDI区域中时为null
        /// </summary>
        public MDIParent MDIParent { get; set; }

        /// <summary>
        /// 已卸载但未释放的元件,窗体关闭时一并释放
        /// </summary>
        public List<ControlBase> UnloadedControls { get; private set; }

        private WindowBase WindowContent
        {
            // Null while the content is anything other than a WindowBase. Group, WindowKey and
            // ShowGroupMenu then fall back to empty, null and false.
            get { return Content as WindowBase; }
        }

        public string Group
        {
            get { return WindowContent == null ? string.Empty : WindowContent.Group; }
        }

        public string WindowKey
        {
            get { return WindowContent == null ? null : WindowContent.WindowKey; }
        }

        public bool ShowGroupMenu
        {
            get { return WindowContent != null && WindowContent.ShowGroupMenu; }
        }

        /// <summary>
        /// 窗体所在的工作区域:MDI宿主的区域或屏幕工作区
        /// </summary>
        public Rect WorkingArea
        {
            // Inside an MDI host this is the host's rectangle; otherwise it is the screen work
            // area.
            get { return MDIParent != null ? ViewHelper.GetWindowRect(MDIParent) : SystemParameters.WorkArea; }
        }

        /// <summary>
        /// 移动窗体并设置大小(rect为窗体坐标)
        /// </summary>
        public void ResizeWindow(Rect rect)
        {
            ViewHelper.MoveWindow(this, rect);
        }

        /// <summary>
        /// 把窗体放到owner窗体(为null时为屏幕工作区)的右下角
        /// </summary>
        public void RightBottomCornerWindow(HwndSource owner)
        {
            // Example: with a work area of 0,0,1920,1040 and a 400x300 window, the window moves to
            // (1520, 740).
            Rect area = owner == null ? SystemParameters.WorkArea : ViewHelper.GetWindowRect(owner.Handle);
            Rect rect = ViewHelper.GetWindowRect(this);
            this.MoveWindow(new Point(area.Right - rect.Width, area.Bottom - rect.Height));
        }

        private void SwitchMDI()
        {
            // A non-null MDIParent means the window is in the MDI area, so the command takes it
            // out; otherwise the command puts it in.
            if (MDIParent != null)
            {
                WindowManager.MDIClient.RemoveMDIWindow(this);
            }
            else
            {
                WindowManager.MDIClient.AddMDIWindow(this);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            UIElement captionBar = GetTemplateChild("PART_CaptionBar") as UIElement;
            if (captionBar != null)
            {
                captionBar.MouseLeftButtonDown += (s, e) =>
                {
                    // DragMove needs the left button to be down, so it is called only in that
                    // state.
                    if (e.ButtonState == MouseButtonState.Pressed)
                    {
                        DragMove();
                    }
                };
            }
        }

        #region ITriggerScope
        public List<ITriggerScope> ChildTriggerScopes { get; private set; }

        public event TriggerHandler Triggered;

        public ITriggerScope FindParentTriggerScope()
        {
            // The parent scope is always the global trigger manager, whatever the window's owner.
            return TriggerManager.GlobalTriggerManager;
        }

        public IEnumerable<ITriggerScope> EnumChildTriggerScopes()
        {
            return ChildTriggerScopes;
        }

        /// <summary>
        /// 内容向外发出的触发交给全局触发管理器在同组窗体间传递,向内的触发交给内容
        /// </summary>
        public void OnTrigger(TriggerInfo source, string name, object value)
        {
            // The return keeps an outward trigger from also going straight into this window's own
            // content.
            if (source.Orientation == TriggerOrientation.Outer)
            {
                TriggerManager.GlobalTriggerManager.OnTrigger(source, name, value, Group);
                return;
            }
            OnTrigger(source, name, value, Group);
        }

        /// <summary>
        /// 向窗体内容传递分组触发信息
        /// </summary>
        public void OnTrigger(TriggerInfo source, string name, object value, string group)
        {
            if (Triggered != null)
            {
                Triggered(source, name, value, group);
            }
            // Iterates over a copy, so a handler can add or remove child scopes without breaking
            // the loop.
            foreach (ITriggerScope item in new List<ITriggerScope>(EnumChildTriggerScopes()))
            {
                // Each child gets a fresh TriggerInfo marked Inner, with this window as Source and
                // the first sender kept as OriSource. The group is not passed on, because the
                // three-argument overload is called.
                item.OnTrigger(new TriggerInfo() { OriSource = source.OriSource, Source = this, Orientation = TriggerOrientation.Inner }, name, value);
            }
        }
        #endregion
    }
}
