/*
 * Hosts a borderless, maximized MDIParent window inside the WPF window that contains this panel,
 * and keeps it sized to the panel's bounds in device pixels. GroupWindow children are reparented
 * into MDIParent through AddMDIWindow and detached through RemoveMDIWindow. While a child is
 * attached, its activation, close, minimize and move events decide which child counts as
 * ActivedWindow and which windows are redrawn. The Loaded handler must run first: it creates
 * MDIParent, and until then adding or removing children returns false. A hook on the host window
 * reacts to one specific position change by cycling activation through a hidden FocusWindow.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using QuadeRia.Common.Helpers;
using static QuadeRia.Common.Utils.API;
using Windows = System.Windows;


namespace Cubic.Wizard
{
	/// <summary>
	/// 提供一个MDIClient面板
	/// </summary>
	public class MDIClient : Panel, INotifyPropertyChanged
	{
	    /// <summary>
	    /// The Loaded handler installs this on the host window's HwndSource. Because it is static,
	    /// it finds the MDIClient by searching the window's WPF children. It never sets handled, so
	    /// every message still reaches the other handlers.
	    /// </summary>
	    private static IntPtr MainWindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
	    {
	        var i = msg;

	        switch (i)
	        {
                case 0x0046: //WM_WINDOWPOSCHANGED
	                {
	                    // Reads the WINDOWPOS that lParam points to. Processing continues only
	                    // when both x and y equal -32000; any other position leaves the switch.
	                    var pos = (WINDOWPOS)Marshal.PtrToStructure(lParam, typeof (WINDOWPOS));
	                    if (pos.x != -32000 || pos.y != -32000)
	                        break;

	                    var currentWindow = hwnd.TransHwndToWindow();
	                    if (currentWindow == null)
	                        return IntPtr.Zero;
	                    // Only the first MDIClient found under the window is used.
	                    var mdi =
	                        currentWindow.EnumWPFChildObject<MDIClient>(false, true).FirstOrDefault();
	                    if (mdi != null)
	                    {
	                        mdi.FocusWindow.Visibility = Visibility.Visible; //为了激活窗体, 需要设置成可视的
	                        // FocusWindow is activated and hidden again, and then the host window
	                        // is activated, so activation ends on the host window.
	                        mdi.FocusWindow.Activate();
	                        mdi.FocusWindow.Visibility = Visibility.Hidden;
	                        currentWindow.Activate();
	                    }

	                    break;
	                }
	        }
	        return IntPtr.Zero;
	    }

        HwndSource hwndSource = null;
        /// <summary>
        /// Created once by the Loaded handler and cleared by the Unloaded handler. While it is
        /// null, AddMDIWindow, RemoveMDIWindow and ActiveTopChildWindow do nothing.
        /// </summary>
        public MDIParent MDIParent { get; private set; }
        public Window ParentWindow { get; set; }

        /// <summary>
        /// Children that are attached to MDIParent. FocusWindow is reparented but never added to
        /// this collection.
        /// </summary>
        public readonly ObservableCollection<GroupWindow> MDIChildren = new ObservableCollection<GroupWindow>();

        #region WindowAddedEvent/WindowRemovedEvent/GetActivedWindow
        //当MDI子窗体被添加时引发此事件
        public event Action<GroupWindow> AddWindowEvent;
        void OnAddWindow(GroupWindow gw)
        {
            if (AddWindowEvent != null)
                AddWindowEvent(gw);
        }

        //当MDI子窗体被删除时引发此事件
        public event Action<GroupWindow> RemoveWindowEvent;
        void OnRemoveWindow(GroupWindow gw)
        {
            if (RemoveWindowEvent != null)
                RemoveWindowEvent(gw);
        }

        /// <summary>
        /// The setter raises PropertyChanged and then ActivedWindowChanged on every assignment,
        /// even when the value does not change.
        /// </summary>
        public GroupWindow ActivedWindow { get { return _ActivedWindow; } protected set { _ActivedWindow = value; OnPropertyChanged("ActivedWindow"); if (ActivedWindowChanged != null) ActivedWindowChanged(); } }
        GroupWindow _ActivedWindow;
        public event PropertyChangedHandler ActivedWindowChanged;//获取当前最上层激活的窗体
        #endregion

        public MDIClient()
        {
            this.Unloaded += (s, e) =>
                {
					if (this.MDIParent != null)
					{
						// The Closing handler cancels every close, so it has to be detached before
						// Close() can take effect.
						this.MDIParent.Closing -= MDIParent_Closing;
						this.MDIParent.Close();
						this.MDIParent = null;
					}
                };
            this.Loaded += (s, e) =>
                {
                    hwndSource = PresentationSource.FromVisual(this) as HwndSource;
                    if (hwndSource == null) return;
                    ParentWindow = this.TryFindParentWPF<Window>();
                    if (ParentWindow == null)
                        return;
                    var nativeWindow = HwndSource.FromHwnd(new WindowInteropHelper(ParentWindow).Handle);
                    // Loaded can run more than once. Removing the hook and the event handlers
                    // before adding them keeps them registered only once, and MDIParent is created
                    // only while it is null.
                    nativeWindow.RemoveHook(MainWindowProc);
                    nativeWindow.AddHook(MainWindowProc);
                    //set parent window event
                    ParentWindow.PreviewKeyDown -= OnParentWindowPreviewKeyDown;
                    ParentWindow.StateChanged -= OnParentWindowStateChanged;
                    ParentWindow.PreviewKeyDown += OnParentWindowPreviewKeyDown;
                    ParentWindow.StateChanged += OnParentWindowStateChanged;

                    if (this.MDIParent == null)
                    {
                        this.MDIParent = new MDIParent(this, ParentWindow);
                        this.MDIParent.SetResourceReference(FrameworkElement.StyleProperty, "MDIParentWindowStyle");

                        //Set propriety 
                        this.MDIParent.WindowStyle = System.Windows.WindowStyle.None;
                        this.MDIParent.ShowInTaskbar = false;
                        this.MDIParent.ResizeMode = System.Windows.ResizeMode.NoResize;
                        this.MDIParent.BorderThickness = new Thickness(0);
                        this.MDIParent.Title = "MDIClient";
                        this.MDIParent.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        
                        // MDIParent is shown maximized, owned by the host window, and its Tag
                        // points back to this panel. The host window is reactivated after Show.
                        this.MDIParent.WindowState = System.Windows.WindowState.Maximized;
                        this.MDIParent.Show();
                        this.MDIParent.Closing += MDIParent_Closing;
                        this.MDIParent.Tag = this;
                        this.MDIParent.Owner = ParentWindow;
                        ParentWindow.Activate();
                    }
                    ViewHelper.SetParent(this.MDIParent, ParentWindow);
                    ViewHelper.SetWindowChildStyle(this.MDIParent);
                    //Set location
                    var rect = ParentWindow.GetBoundingRect(new List<FrameworkElement> { this });
                    var size = rect.Size;
                    rect.Size = new Size(size.Width * WindowManager.TransformToDevice.M11, rect.Size.Height * WindowManager.TransformToDevice.M22);
                    ViewHelper.MoveWindow(this.MDIParent, rect);
                    // Measure and Arrange are forced with the new size so the window lays out at
                    // once.
                    this.MDIParent.Measure(rect.Size);
                    this.MDIParent.Arrange(new Rect(rect.Size));
                    this.MDIParent.InvalidateVisual();

                    //add empty window to set gui back to previous status
                    FocusWindow = new GroupWindow()
						{
							Width = 0, Height = 0,
							WindowStyle = WindowStyle.None,
							ShowInTaskbar = false,
							ShowActivated = false,
							Visibility = System.Windows.Visibility.Collapsed
						};
                    FocusWindow.Show();
                    AddMDIWindow(FocusWindow);
                    FocusWindow.Visibility = System.Windows.Visibility.Collapsed;
                };
        }

        private GroupWindow FocusWindow;

		/// <summary>
		/// Cancels every close request on MDIParent. Only the Unloaded handler detaches this before
		/// closing it.
		/// </summary>
		private void MDIParent_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true; //不响应父窗体的关闭事件
        }

        private void OnParentWindowStateChanged(object sender, EventArgs e)
        {
            var windowState = ParentWindow.WindowState;
        }
        /// <summary>
        /// Keys pressed in the host window go to HotkeyCenter first. A key it reports as processed
        /// goes no further.
        /// </summary>
        private void OnParentWindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (HotkeyCenter.ProcessHotkey(e.Key))
                e.Handled = true;
        }

	    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
		{
			base.OnRenderSizeChanged(sizeInfo);

			// 为使子窗口大小正常适应控件大小变化加入此条件
			// 常规子窗口中的控件大小变化通过下面的逻辑无法获取正常值
			if (MDIParent != null && ParentWindow != null)
			{
				// Refits MDIParent with the same size calculation used by the Loaded handler.
				var rect = ParentWindow.GetBoundingRect(new List<FrameworkElement> { this });
				var size = rect.Size;
				rect.Size = new Size(size.Width * WindowManager.TransformToDevice.M11, rect.Size.Height * WindowManager.TransformToDevice.M22);
				ViewHelper.MoveWindow(MDIParent, rect);
				MDIParent.Measure(rect.Size);
				MDIParent.Arrange(new Rect(rect.Size));
				MDIParent.InvalidateVisual();
				foreach (var child in this.MDIChildren)
				{
					// Children that are minimized or invisible are skipped.
					if (child.WindowState == WindowState.Minimized || child.IsVisible == false)
						continue;
					if (child.WindowState == WindowState.Maximized)
					{
						//transform window pos
                        child.ResizeWindow(new Rect(new System.Windows.Point(ParentWindow.WindowState == System.Windows.WindowState.Maximized ? 1 : 0, 0), rect.Size));
					}
					else
					{
						//repaint windows
						var parentBounds = ViewHelper.GetWindowRect(MDIParent);
						// The child's screen position is converted to coordinates relative to
						// MDIParent. The child is then moved one pixel right and straight back, so
						// it ends where it started.
						var childBounds = ViewHelper.GetWindowRect(child);
						var location = childBounds.TopLeft;
						location.Offset(-parentBounds.Left, -parentBounds.Top);
						location.Offset(1, 0);
						ViewHelper.MoveWindow(child, new Rect(location, childBounds.Size));
						location.Offset(-1, 0);
						ViewHelper.MoveWindow(child, new Rect(location, childBounds.Size));
					}
				}
				
				ParentWindow.RedrawWindow();
				MDIParent.RedrawWindow();
			}
		}
        #region Move MDIChildWindow
        /// <summary>
        /// rect is in screen coordinates. A window that is not in MDIChildren is moved with it
        /// directly. A tracked child with a MDIParent is moved relative to this panel's MDIParent;
        /// a tracked child without one is not moved.
        /// </summary>
        internal void MoveWindow(GroupWindow gw, Rect rect,bool ensureAllVisible=false)
        {
			if (gw == null)
				return;

            if (!MDIChildren.Contains(gw))
            {
                //easy window
                ViewHelper.MoveWindow(gw, rect);
                return;
            }

            if (gw.MDIParent != null)
			{
                var bounds = ViewHelper.GetWindowRect(MDIParent);
				//Transfrom rect to actual size
				var location = rect.Location;
                location.Offset(-bounds.Location.X, -bounds.Location.Y);
				rect.Location = location;
				//move window with max size checked
				if (ensureAllVisible)
				{
					var left = rect.Left;
					var top = rect.Top;
					// Only the right and bottom edges are clamped. For example, with bounds 1000
					// wide, left 900 and width 300, the right edge is 1200, so left becomes 700. A
					// rect larger than the bounds ends up with a negative position.
					if (rect.Right > bounds.Width)
						left = bounds.Width - rect.Width;
					if (rect.Bottom > bounds.Height)
						top = bounds.Height - rect.Height;
					rect.Location = new Point(left,top);
				}
				ViewHelper.MoveWindow(gw, rect);
			}
        }
        /// <summary>
        /// Manual placement is left alone. For CenterOwner with an owner and a MDIParent, the child
        /// is centered on MDIParent's screen rect: parent at (100,50) sized 1000x800 and child
        /// 400x300 gives (400,300). Every other case, including CenterScreen, centers relative to
        /// this panel's HwndSource.
        /// </summary>
        private void CenterWindow(GroupWindow gw, Window owner = null)
        {
            if (gw == null || gw.WindowStartupLocation == WindowStartupLocation.Manual)
                return;
            owner = owner ?? gw.Owner;
            if (gw.MDIParent != null && owner != null && gw.WindowStartupLocation == WindowStartupLocation.CenterOwner)
            {
                var parentBounds = ViewHelper.GetWindowRect(gw.MDIParent);
                var groupBounds = ViewHelper.GetWindowRect(gw);
                double left = 0;
                double top = 0;
                left = parentBounds.Left + ((parentBounds.Width - groupBounds.Width) / 2);
                top = parentBounds.Top + ((parentBounds.Height - groupBounds.Height) / 2);
                groupBounds.Location = new System.Windows.Point(left, top);
                MoveWindow(gw, groupBounds);
            }
            else
            {
                gw.CenterWindow(PresentationSource.FromVisual(this) as HwndSource);
            }
        }
        /// <summary>
        /// Uses the same condition as CenterWindow but has no Manual check. It aligns the child's
        /// right and bottom edges with MDIParent's: a parent with right 1100 and bottom 850 and a
        /// 400x300 child gives (700,550).
        /// </summary>
        private void RightBottomCornerWindow(GroupWindow gw, Window owner = null)
        {
            if (gw == null)
                return;
            owner = owner ?? gw.Owner;
            if (gw.MDIParent != null && owner != null && gw.WindowStartupLocation == WindowStartupLocation.CenterOwner)
            {
                var parentBounds = ViewHelper.GetWindowRect(gw.MDIParent);
                var groupBounds = ViewHelper.GetWindowRect(gw);
                double left = 0;
                double top = 0;
                left = parentBounds.Right - groupBounds.Width;
                top = parentBounds.Bottom - groupBounds.Height;
                groupBounds.Location = new System.Windows.Point(left, top);
                MoveWindow(gw, groupBounds);
            }
            else
            {
                gw.RightBottomCornerWindow(PresentationSource.FromVisual(this) as HwndSource);
            }
        }
        #endregion

		/// <summary>
		/// Returns false only when gw or MDIParent is null, and true for a window that is not
		/// tracked. A maximized child is made transparent and set to Normal while it is detached,
		/// then maximized again and made opaque.
		/// </summary>
		public bool RemoveMDIWindow(GroupWindow gw)
		{
			if (gw == null || this.MDIParent == null)
				return false;
			if (!MDIChildren.Contains(gw))
				return true;

			MDIChildren.Remove(gw);
			OnRemoveWindow(gw);
			var oldState = gw.WindowState;
			if (oldState == System.Windows.WindowState.Maximized)
			{
				gw.Opacity = 0;
				gw.WindowState = System.Windows.WindowState.Normal;
			}
			gw.MDIParent = null;
			gw.StateChanged -= ChildWindow_StateChanged;
            gw.Closed -= ChildWindow_Closed;
			gw.Activated -= ChildWindow_Activated;
			gw.LocationChanged -= ChildWindow_LocationChanged;
            // Once the parent and owner are cleared, CenterWindow takes its fallback branch and
            // centers against this panel's HwndSource.
            ViewHelper.SetParent(gw, null);
			gw.Owner = null;
			

			// Whether gw was active is recorded before ActivedWindow is cleared and another top
			// child is activated.
			var wasActived = ActivedWindow == gw;
			if (ActivedWindow == gw)
			{
				ActivedWindow = null;
				ActiveTopChildWindow();
			}

			CenterWindow(gw);

			if (oldState == System.Windows.WindowState.Maximized)
			{
				gw.Opacity = 1;
				gw.WindowState = System.Windows.WindowState.Maximized;
			}

			// A window that was active before removal is activated again as a top-level window.
			if (wasActived && !gw.IsActive)
			{
				gw.Activate();
			}
            return true;
		}


		//将MDI设置为父窗体所要做的事情
		//pixel scale should be TransformToDevice.M11
		// 原先设计的rect大小相对绝对大小偏小，原因可能是是vs2013目标框架支持高DPI所致
		internal bool AddMDIWindow(GroupWindow w, Rect? rect = null, Window owner = null)
		{
			if (w == null ||this.MDIParent == null)
				return false;
			if (MDIChildren.Contains(w))
				return true;

			if (ParentWindow.WindowState == System.Windows.WindowState.Minimized)
				ParentWindow.RestoreWindow();
			if (w.IsActive)
				ParentWindow.SetForegroundWindow();
			var oldState = w.WindowState;
			if (oldState == System.Windows.WindowState.Maximized)
			{
				w.Opacity = 0;
				w.WindowState = System.Windows.WindowState.Normal;
			}

			// An existing owner is kept, so a dialog owned by a GroupWindow stays owned by it.
			// ChildWindow_Closed relies on that owner.
			if (w.Owner == null)
				w.Owner = MDIParent;

			ViewHelper.SetParent(w,MDIParent);
			w.MDIParent = MDIParent;
			w.RedrawWindow();

			// FocusWindow is kept out of MDIChildren but still raises AddWindowEvent and gets the
			// handlers.
			if( w != FocusWindow )
				MDIChildren.Add(w);
			OnAddWindow(w);
			w.StateChanged += ChildWindow_StateChanged;
            w.Closed += ChildWindow_Closed;
			w.Activated += ChildWindow_Activated;
			w.LocationChanged += ChildWindow_LocationChanged;
			// Any NaN component falls back to the window's current Left, Top, ActualWidth or
			// ActualHeight. Width and height are scaled to device pixels and the location is not:
			// (NaN, 20, 400, NaN) at a scale of 1.5 gives (w.Left, 20, 600, w.ActualHeight). The
			// size is applied only when the window is resizable.
			if (rect != null)           
			{
			    var pxScale = WindowManager.TransformToDevice;
				var value = rect.Value;
				value = new Rect(double.IsNaN(value.Left) ? w.Left : value.Left,
				                 double.IsNaN(value.Top) ? w.Top : value.Top,
				                 double.IsNaN(value.Width) ? w.ActualWidth : value.Width * pxScale.M11,
				                 double.IsNaN(value.Height) ? w.ActualHeight : value.Height * pxScale.M22);
				if (w.ResizeMode != System.Windows.ResizeMode.NoResize)
				{
					w.Width = value.Width;
					w.Height = value.Height;
				}
				w.MoveWindow(value.Location);
				if (oldState == System.Windows.WindowState.Maximized)
				{
					w.Opacity = 1;
					w.WindowState = System.Windows.WindowState.Maximized;
				}
			}
			else
			{
                //Calculate pixel size
				if (w.ResizeMode != System.Windows.ResizeMode.NoResize)
				{
					// A resizable child larger than MDIParent is shrunk to MDIParent's size,
					// unless its minimum is at least that size. For example, MDIParent 800 wide,
					// child 1000 and MinWidth 900 gives a width of 900.
					if (w.ActualWidth > MDIParent.ActualWidth)
					{
						if (double.IsNaN(w.MinWidth) || w.MinWidth < MDIParent.ActualWidth)
							w.Width = MDIParent.ActualWidth;
						else
							w.Width = w.MinWidth;
					}
					if (w.ActualHeight > MDIParent.ActualHeight)
					{
						if (double.IsNaN(w.MinHeight) || w.MinHeight < MDIParent.ActualHeight)
							w.Height = MDIParent.ActualHeight;
						else
							w.Height = w.MinHeight;
					}
				}
                // Content that asks for the bottom-right corner is placed there. Otherwise
                // CenterOwner or CenterScreen is centered, and Manual stays where it is.
                if (w.Content is WindowBase && (w.Content as WindowBase).ShowAtRightBottomCorner)
			        RightBottomCornerWindow(w,owner);
                else if (w.WindowStartupLocation == WindowStartupLocation.CenterOwner || w.WindowStartupLocation == WindowStartupLocation.CenterScreen)
				    CenterWindow(w,owner);
				if (oldState == System.Windows.WindowState.Maximized)
				{
					w.Opacity = 1;
					w.WindowState = System.Windows.WindowState.Maximized;
				}
			}
		    return true;
		}

		/// <summary>
		/// Redraws MDIParent and then each window before the sender, following GetPrevWindow until
		/// it returns null.
		/// </summary>
		void ChildWindow_LocationChanged(object sender, EventArgs e)
		{
			MDIParent.RedrawWindow();
			var window = sender as Window;
			if (window == null)
				return;
			var wnd = window.GetPrevWindow();
			while (wnd != null)
			{
				wnd.RedrawWindow();
				wnd = wnd.GetPrevWindow();
			}
		}

		/// <summary>
		/// Does nothing while IsActivingChildWindow is set. A window shown in the taskbar becomes
		/// ActivedWindow. One owned directly by MDIParent clears ActivedWindow. A window owned by
		/// another GroupWindow leaves ActivedWindow unchanged.
		/// </summary>
		private void ChildWindow_Activated(object sender, EventArgs e)
		{
			var window = sender as GroupWindow;
			if (window == null || IsActivingChildWindow)
				return;
			if (window.ShowInTaskbar) //only those show in taskbar console active, because those GroupParent windows eg. GVProp,GVGeometry not show in Taskbar
				ActivedWindow = window;
			else if (window.Owner == MDIParent)
				ActivedWindow = null;

			//hack 解决ShowInTaskbar窗口未将其打开子窗体设置成Active的问题
            if (MDIParent != null)
                this.TryFindParentWPF<Window>().SetForegroundWindow();
		}

		/// <summary>
		/// Walks the z-order from MDIParent's top child downward, skipping windows that don't
		/// activate on show, aren't Visible, or are minimized, so FocusWindow is always skipped.
		/// The walk stops at the first window that is not a GroupWindow.
		/// </summary>
		public void ActiveTopChildWindow(bool defaultActiveParentWindow = false)
		{
			if (this.MDIParent == null)
				return;
			
			try
			{
				GroupWindow wnd = this.MDIParent.GetTopChildWindow() as GroupWindow;
				while (wnd != null && (!wnd.ShowActivated || wnd.Visibility != Visibility.Visible /*only show*/ || wnd.WindowState == System.Windows.WindowState.Minimized))
					wnd = wnd.GetBehindWindow() as GroupWindow;
				// If the chosen window is already ActivedWindow, it is only activated when it is
				// not active.
				if (wnd == ActivedWindow)
				{
					if (wnd != null && !wnd.IsActive)
						wnd.Activate();
					return;
				}

				ActivedWindow = null;
				if (wnd != null)
				{
					// Activating the window runs ChildWindow_Activated, which may set
					// ActivedWindow again.
					wnd.Activate();
		            wnd.RedrawWindow();
				}
			}
			finally
			{
				// If no child ended up as ActivedWindow, the host window is activated when the
				// caller asked for it.
				if( ActivedWindow == null )
				{
					 if( defaultActiveParentWindow )
						 ParentWindow.Activate();
				}
			}
		}
		
		public void ActiveWindow(GroupWindow gw)
		{
			if (gw == null)
                return;
			
			gw.Activate();
		}

		/// <summary>
		/// AddMDIWindow attaches this handler. RemoveWindowEvent is raised even when the window was
		/// not in MDIChildren.
		/// </summary>
		void ChildWindow_Closed(object sender, EventArgs e)
		{
			if (ActivedWindow == sender)
				ActivedWindow = null;
			MDIChildren.Remove(sender as GroupWindow);
			OnRemoveWindow(sender as GroupWindow);
			// Activation passes first to a remaining ActivedWindow, then to the closed window's
			// GroupWindow owner. If the owner is null or MDIParent, the top child is activated,
			// falling back to the host window. Any other owner type gets nothing.
			if (ActivedWindow != null)
				ActivedWindow.Activate();
			else
			{
				var owner = (sender as Window).Owner;
				if (owner is GroupWindow)
				{
					ActiveWindow(owner as GroupWindow);
				}
				else if (owner == null || owner is MDIParent)
				{
					MDIParent.RedrawWindow();
					ActiveTopChildWindow(true);
				}
			}
		}

		void ChildWindow_StateChanged(object sender, EventArgs e)
		{
			var wnd = sender as Window;
			if (wnd == null)
				return;
			// Reacts only when a child is minimized while the host window is not. Activation then
			// moves to the next eligible top child, falling back to the host window.
			if (wnd.WindowState == System.Windows.WindowState.Minimized && ParentWindow.WindowState != System.Windows.WindowState.Minimized)
			{
				if (ActivedWindow == wnd)
					ActivedWindow = null;
				ActiveTopChildWindow(true);
			}
		}

		/// <summary>
		/// While true, ChildWindow_Activated ignores activations.
		/// </summary>
		private bool IsActivingChildWindow;

        #region PropertyNotify
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called by the ActivedWindow setter with the property name.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
