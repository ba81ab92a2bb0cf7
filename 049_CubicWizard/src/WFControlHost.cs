/*
 * Hosts a Windows Forms control inside a WPF layout by putting it in a non-top-level form that is
 * parented to the enclosing WPF Window and moved over this element's bounds. Setting Content to a
 * WinForms control goes through the Child setter into the child-changed handler, which moves the
 * control into that form. Loaded creates the form once, or shows it again, then syncs its enabled
 * state and position, while Unloaded only hides it. Each arrange resizes the control and queues a
 * reposition, and closing the window detaches the control and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using QuadeRia.Common.Helpers;

namespace Cubic.Wizard
{
    /// <summary>
    /// WindowsForms控件包装器
    /// </summary>
    public class WFControlHost : ControlBase
    {
        private System.Windows.Forms.Control _Child;
        public System.Windows.Forms.Control Child
        {
            get { return _Child; }
            set
            {
                // The previous value is captured before assignment so the handler can detach it
                // from the view form; reassigning the same control passes it as both old and new,
                // and the handler then skips removal.
                System.Windows.Forms.Control oldValue = _Child;
                _Child = value;
                WFControlHost_ChildChanged(this, new ChildChangedEventArgs(oldValue));
            }
        }
        /// <summary>
        /// Window控件
        /// </summary>
        public ControlHostForm ViewWindow { get; private set; }
        /// <summary>
        /// Set in the Loaded handler from the nearest Window ancestor; it is the reference for
        /// bounding rectangles and is cleared when the window closes.
        /// </summary>
        private Window ParentWindow;
        /// <summary>
        /// The parent Window's Content when that is a WindowBase; its Disposed event disposes
        /// Child, and its InUserDIY flag disables the view form.
        /// </summary>
        private WindowBase ParentWindowBase;

        /// <summary>
        /// 鼠标左键按下事件
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            //获取所有父控件
            List<ControlBase> parents = new List<ControlBase>();
            // Walks up the ControlBase ancestors, inserting each at index 0 so the outermost
            // ancestor ends up first.
            for (var cb = ViewHelper.TryFindParentWPF<ControlBase>(this); cb != null; cb = ViewHelper.TryFindParentWPF<ControlBase>(cb))
                parents.Insert(0, cb);
            //从最顶层开始触发鼠标左键按下事件
            MouseButtonEventArgs nmbea = new MouseButtonEventArgs(InputManager.Current.PrimaryMouseDevice, 0, MouseButton.Left);
            nmbea.RoutedEvent = e.RoutedEvent;
            foreach (ControlBase cb in parents)
            {
                // The same event args are raised on each ancestor in turn, outermost first, with
                // Source set to that ancestor, before this control's own base handling runs.
                e.Source = cb;
                cb.RaiseEvent(e);
            }
            base.OnPreviewMouseLeftButtonDown(e);
        }
        /// <summary>
        /// 测算子控件大小
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            // A collapsed host, or one with no control, takes no space.
            if (Visibility == Visibility.Collapsed || Child == null)
                return new Size(0, 0);
            // The constraint is cast to Int32; an infinite constraint is treated as Int32.MaxValue,
            // so the child's preferred size is used unclamped in that direction.
            var max_width = Double.IsInfinity(constraint.Width) ? Int32.MaxValue : (Int32)constraint.Width;
            var max_height = Double.IsInfinity(constraint.Height) ? Int32.MaxValue : (Int32)constraint.Height;
            var child_size = Child.GetPreferredSize(new System.Drawing.Size(max_width, max_height));
            // Clamps the child's answer to the constraint: a child preferring 500×80 under a 300×∞
            // constraint measures as 300×80.
            child_size.Width = Math.Min(child_size.Width, max_width);
            child_size.Height = Math.Min(child_size.Height, max_height);
            return new Size(child_size.Width, child_size.Height);
        }
        /// <summary>
        /// 布局子控件
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            if (Visibility == Visibility.Collapsed || Child == null)
                return new Size(0, 0);
            // The final size is truncated to whole pixels, so a width of 120.7 becomes 120.
            Child.Size = new System.Drawing.Size((Int32)finalSize.Width, (Int32)finalSize.Height);
            // Repositioning is queued at Loaded priority so it runs after the pending layout work,
            // when this element's bounds reflect the new arrangement.
            this.Dispatcher.BeginInvoke(new Action(() =>
           {
               MoveViewWindow();
           }), DispatcherPriority.Loaded);
            return finalSize;
        }
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            // Only WinForms content is forwarded to Child; any other content leaves Child
            // unchanged.
            if (newContent is System.Windows.Forms.Control)
            {
                //触发ChildChanged
                this.Child = newContent as System.Windows.Forms.Control;
                this.InvalidateVisual();
            }
        }

        private void EnableViewWindow()
        {
            // Does nothing until Loaded has created the form and found a WindowBase. The form is
            // enabled only while this control is enabled and the parent is not in InUserDIY mode.
            if (ViewWindow != null && ParentWindowBase != null)
                ViewWindow.Enabled = (this.IsEnabled && !ParentWindowBase.InUserDIY);
        }
        #region 事件处理
        /// <summary>
        /// 控件变化
        /// </summary>
        private void WFControlHost_ChildChanged(object sender, ChildChangedEventArgs e)
        {
            WFControlHost uc = sender as WFControlHost;
            // Only changes on this very instance are handled.
            if (uc == null || uc != this)
                return;
            var oldChild = e.PreviousChild as System.Windows.Forms.Control;
            // The old control is removed only when it differs from the new one and is still
            // parented to the view form.
            if (ViewWindow != null && oldChild != null && oldChild != Child && oldChild.Parent == ViewWindow)
                ViewWindow.Controls.Remove(oldChild);
            //加载窗口控件
            if (Child != null && Child.Parent != ViewWindow)
                ViewWindow.Controls.Add(Child);
            if (ViewWindow != null)
                ViewWindow.Invalidate();
        }
        /// <summary>
        /// 加载控件
        /// </summary>
        private void WFControlHost_Loaded(object sender, RoutedEventArgs e)
        {
            WFControlHost wfControlHost = sender as WFControlHost;
            if (wfControlHost == null || wfControlHost != this)
                return;
            ParentWindow = ViewHelper.TryFindParentWPF<Window>(this);
            if (ParentWindow != null)
            {
                ParentWindowBase = ParentWindow.Content as WindowBase;
                // ParentWindowBase is the Window's Content cast with "as", so it is null when the
                // content is not a WindowBase.
                if (ParentWindowBase != null)
                {
                    // Unsubscribing before subscribing keeps exactly one handler attached when
                    // Loaded fires again for the same WindowBase.
                    ParentWindowBase.Disposed -= ParentWindowBase_Disposed;
                    ParentWindowBase.Disposed += ParentWindowBase_Disposed;
                }
                // The form is created only on the first load, and later loads just show it again.
                // The creating path calls the child-changed handler with Child as the previous
                // value, so nothing is removed and Child is only added to the new form.
                if (ViewWindow == null)
                {
                    //没有显示窗口则创建
                    ViewWindow = new ControlHostForm();
                    ViewWindow.TopLevel = false;
                    ViewWindow.Text = "WinFormHostViewWindow";
                    //指定窗口Width,Height为零，否则会导致窗口跳屏
                    ViewWindow.Width = ViewWindow.Height = 0;
                    //设置窗体坐标使其不可见
                    ViewWindow.Left = ViewWindow.Top = -100;
                    // Tag links the form back to this host.
                    ViewWindow.Tag = this;
                    ViewWindow.Show();
                    //设置父窗体
                    ViewHelper.SetParent(ViewWindow, ParentWindow);
                    //窗口加载控件
                    WFControlHost_ChildChanged(this, new ChildChangedEventArgs(Child));
                }
                else
                {
                    //恢复显示窗体
                    ViewWindow.Visible = true;
                }
                //根据控件是否可以编辑，设置视图窗口是否可用
                EnableViewWindow();
                //设置窗体区域
                MoveViewWindow();
            }
        }
        /// <summary>
        /// 所属窗体遭到了释放
        /// </summary>
        private void ParentWindowBase_Disposed(object sender, RoutedEventArgs e)
        {
            // Events from a WindowBase this host no longer belongs to are ignored; when the
            // current one is disposed, the hosted control is disposed with it.
            if (ParentWindowBase != sender)
                return;
            //释放子控件
            if (Child != null) Child.Dispose();
        }
        /// <summary>
        /// 卸载控件
        /// </summary>
        private void WFControlHost_Unloaded(object sender, RoutedEventArgs e)
        {
            //隐藏窗体
            if (ViewWindow != null)
                ViewWindow.Visible = false;
        }
        /// <summary>
        /// 窗体关闭触发事件
        /// </summary>
        protected override void OnWindowClosed()
        {
            //释放子窗体
            if (ViewWindow != null)
            {
                // Child is detached from the form before it is closed, and the field is cleared so
                // the next Loaded builds a new form.
                ViewWindow.Controls.Clear();
                ViewWindow.Close();
                ViewWindow = null;
            }
            ParentWindow = null;
            base.OnWindowClosed();
        }
        /// <summary>
        /// Enable属性值改变
        /// </summary>
        private void WFControlHost_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Keeps the form's enabled state in step with this control's IsEnabled.
            EnableViewWindow();
        }
        /// <summary>
        /// 窗体布局更新
        /// </summary>
        private void WFControlHost_LayoutUpdated(object sender, EventArgs e)
        {
        }
        #endregion
        /// <summary>
        /// 移动窗口控件
        /// </summary>
        private void MoveViewWindow()
        {
            // Positioning needs the form, a control and a live presentation source; without a
            // source the element is not connected to a window and its bounds cannot be computed.
            if (ViewWindow != null && Child != null && PresentationSource.FromVisual(this) != null)
            {
                // Bounds of this element relative to the parent Window; the form's native window
                // is moved to cover them.
                Rect boundingRect = ViewHelper.GetBoundingRect(ParentWindow, new List<FrameworkElement>() { this });
                ViewHelper.MoveWindow(ViewWindow.Handle, boundingRect);
                Rect childRect = ViewHelper.GetBoundingRect(ParentWindow, new List<FrameworkElement>() { this });
                // Both rectangles come from the same call, so the offset places the child
                // rectangle at the form's origin with the same size, and the control fills the
                // form.
                childRect.Offset(-boundingRect.X, -boundingRect.Y);
                ViewHelper.MoveWindow(Child.Handle, childRect);
                // The form is invalidated and both the parent window and the form are redrawn so
                // the screen catches up with the native move.
                ViewWindow.Invalidate(true);
                ViewHelper.RedrawWindow(ParentWindow, true);
                ViewHelper.RedrawWindow(ViewWindow.Handle);
            }
        }

        /// <summary>
        /// Sets a transparent background, initializes the inherited trigger list and cache with
        /// recursive triggering on, and wires the lifecycle handlers that drive the view form.
        /// </summary>
        public WFControlHost()
        {
            Background = System.Windows.Media.Brushes.Transparent;
            Triggers = new List<string>();
            TriggerCaches = new Dictionary<string, object>();
            IsRecursiveTriggerEnabled = true;
            this.Loaded += new RoutedEventHandler(WFControlHost_Loaded);
            this.Unloaded += new RoutedEventHandler(WFControlHost_Unloaded);
            this.LayoutUpdated += new EventHandler(WFControlHost_LayoutUpdated);
            this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(WFControlHost_IsEnabledChanged);
        }
    }
}
