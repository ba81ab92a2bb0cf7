/*
 * Hosts a popup-style window that opens beside a button inside an owner GroupWindow and closes
 * when it loses focus. Show creates the window off-screen and places it with SetLocation. It also
 * hooks the window procedure so proposed moves are clamped to the owner's size, and it defers the
 * Deactivated subscription. When IsFixWindow is on, the window neither closes on deactivation nor
 * drags. Owner moves and resizes shift it by its drift from FixPoint, which is recorded when
 * pinning turns on. The shared IsClosed flag stops handlers once closing has begun. ProgressBar is
 * a themed control that also lowers the default animation frame rate.
 */
using System;
using Cubic.Wizard;
using  QuadeRia.Common.Helpers;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using QuadeRia.Common.Utils;
using System.Runtime.InteropServices;
using System.Windows.Input;

namespace Cubic.Wizard
{
    public class FloatingWindow : WindowBase
    {

        /// <summary>
        /// Defaults to false and binds two-way unless a binding says otherwise.
        /// </summary>
        public static readonly DependencyProperty IsFixWindowProperty =
            DependencyProperty.Register(
                  "IsFixWindow",
                  typeof(bool),
                  typeof(FloatingWindow),
                  new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        private GroupWindow ownerWindow;

        public System.Windows.Controls.Control OpenButton { get; set; }

        public GroupWindow OwnerWindow
        {
            get
            {
                return ownerWindow;
            }
            set
            {
                // Handlers are detached from the previous owner before attaching to the new one,
                // so reassigning does not leave handlers on the old owner. Removal with a new
                // delegate works because delegates compare by target and method.
                if (ownerWindow != null)
                {

                    ownerWindow.StateChanged -= new EventHandler(OwnerWindow_StateChanged);
                    ownerWindow.LocationChanged -= new EventHandler(OwnerWindow_LocationChanged);
                    ownerWindow.SizeChanged -= new SizeChangedEventHandler(ownerWindow_SizeChanged);
                    ownerWindow.Closed -= new EventHandler(ownerWindow_Closed);
                   
                }
                ownerWindow = value;
                if (ownerWindow != null)
                {
                    ownerWindow.StateChanged += new EventHandler(OwnerWindow_StateChanged);
                    ownerWindow.LocationChanged += new EventHandler(OwnerWindow_LocationChanged);
                    ownerWindow.SizeChanged += new SizeChangedEventHandler(ownerWindow_SizeChanged);
                    ownerWindow.Closed += new EventHandler(ownerWindow_Closed);
                }
            }
        }


        /// <summary>
        /// 获取或设置是否是固定窗口
        /// </summary>
        public bool IsFixWindow
        {
            get { return (bool)GetValue(IsFixWindowProperty); }
            set { SetValue(IsFixWindowProperty, value); }
        }

        public event PropertyChangedHandler IsFixWindowChanged;

        public FloatingWindow()
        {
            // Turns off the caption bar, taskbar entry and window buttons and fixes the size; with
            // IsReuse false, losing focus closes the window instead of hiding it.
            WindowStartState = System.Windows.WindowState.Normal;
            ShowGroupMenu = false;
            ShowInTaskBar = false;
            ShowMDIButton = false;
            ShowMinimizeButton = false;
            ShowCaptionBar = false;
            ResizeMode = ResizeMode.NoResize;
            IsReuse = false;
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // Deactivated is not attached here; Show adds it on a later dispatcher pass.
            this.Window.Loaded += new RoutedEventHandler(Window_Loaded);
            IsFixWindowChanged += new PropertyChangedHandler(DetailSymbolBS_IsFixWindowChanged);
            this.Window.LocationChanged += new EventHandler(Window_LocationChanged);
            this.Window.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(Window_MouseLeftButtonDown);
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Once loaded, the window is passed with the owner to ViewHelper.SetParent, and both
            // windows are redrawn.
            ViewHelper.SetParent(this.Window, OwnerWindow);
            ViewHelper.RedrawWindow(this.Window);
            ViewHelper.RedrawWindow(OwnerWindow);
        }

        public override  void OnDispose()
        {
            base.OnDispose();
            OpenButton = null;
            // Going through the OwnerWindow setter also detaches the four owner event handlers.
            OwnerWindow = null;
          IsFixWindowChanged -= new PropertyChangedHandler(DetailSymbolBS_IsFixWindowChanged);
          if (this.Window != null)
          {
              Window.Deactivated -= new EventHandler(Window_Deactivated);
              Window.Loaded -= new RoutedEventHandler(Window_Loaded);
              Window.MouseLeftButtonDown -= new System.Windows.Input.MouseButtonEventHandler(Window_MouseLeftButtonDown);
              Window.LocationChanged -= new EventHandler(Window_LocationChanged);
          }
        }

        public override void Show(Window owner = null, bool keepRelation = false, Rect? rect = null)
        {
            if (this.Window == null)
            {
                // The first show places the window at -10000,-10000 with NaN size, off-screen, so
                // SetLocation can then read its ActualWidth and ActualHeight before moving it into
                // view.
                base.Show(owner, keepRelation, new Rect(){X = -10000,Y =-10000 , Width = Double.NaN , Height =Double.NaN});
                SetLocation();

                System.Windows.Interop.HwndSource source = PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
                // WindowProc receives the messages for this element's HWND; it is where proposed
                // positions get clamped.
                if (source != null)
                    HwndSource.FromHwnd(source.Handle).AddHook(WindowProc);
                if (Window != null)
                {
                    // Subscribing on a later dispatcher pass means a deactivation raised while the
                    // window is still being shown does not close it.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Window.Deactivated += new EventHandler(Window_Deactivated);
                    }));
                }
            }
            else
            {
                // Later calls only act on a hidden window, as left by IsReuse: it is repositioned
                // and shown again.
                if (this.Window != null && this.Window.Visibility == System.Windows.Visibility.Hidden)
                {
                    SetLocation();
                    this.Window.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        void  ownerWindow_Closed(object sender, EventArgs e)
        {
            // Closing the owner closes this window too, unless CloseWindow has already started
            // closing it.
            if (IsClosed)
                return;
            this.Window.Loaded -= new RoutedEventHandler(Window_Loaded);
            IsFixWindowChanged -= new PropertyChangedHandler(DetailSymbolBS_IsFixWindowChanged);
            this.Window.LocationChanged -= new EventHandler(Window_LocationChanged);
            this.Window.MouseLeftButtonDown -= new System.Windows.Input.MouseButtonEventHandler(Window_MouseLeftButtonDown);
             Close();
        }

        /// <summary>
        /// 主窗口位置发生变化
        /// </summary>
        private void OwnerWindow_LocationChanged(object sender, EventArgs e)
        {
            if (IsClosed)
                return;
            // p is this element's origin in owner coordinates, and subtracting its drift from
            // FixPoint moves the window back to the recorded offset. Example: FixPoint (100,50)
            // and p (130,40) give Left -= 30 and Top += 10.
            Point p = this.TranslatePoint(new Point(), OwnerWindow);
            Window.Top -= (p.Y - FixPoint.Y);
            Window.Left -= (p.X - FixPoint.X);
            ViewHelper.RedrawWindow(Window);
            ViewHelper.RedrawWindow(OwnerWindow);

        }

        void Window_LocationChanged(object sender, EventArgs e)
        {
            if (IsClosed)
                return;
            ViewHelper.RedrawWindow(Window);
            ViewHelper.RedrawWindow(OwnerWindow);
        }

        void ownerWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Same offset correction as OwnerWindow_LocationChanged, applied when the owner is
            // resized.
            Point p = this.TranslatePoint(new Point(), OwnerWindow);
            Window.Top -= (p.Y - FixPoint.Y);
            Window.Left -= (p.X - FixPoint.X);
        }

        void OwnerWindow_StateChanged(object sender, EventArgs e)
        {
            // Minimizing the owner hides this window. On restore only a fixed window reappears; an
            // unfixed one stays hidden.
            if (OwnerWindow.WindowState == WindowState.Minimized)
            {
                Window.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                if (IsFixWindow)
                {
                    Window.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Offset of this element inside the owner, captured when IsFixWindow turns on; it stays
        /// (0,0) until then.
        /// </summary>
        private Point FixPoint = new Point();
        void DetailSymbolBS_IsFixWindowChanged()
        {
            // FixPoint is refreshed only when pinning turns on and an owner is present.
            if (IsFixWindow)
            {
                if (OwnerWindow != null)
                {
                    FixPoint = this.TranslatePoint(new Point(), OwnerWindow);
                }
            }
        }

        void Window_Deactivated(object sender, EventArgs e)
        {

           // Losing focus closes or hides the window through CloseWindow.
           CloseWindow();
           
        }
        public bool IsReuse { get; set; }
        /// <summary>
        /// Set once when closing starts; handlers and the window hook check it and do nothing
        /// afterwards.
        /// </summary>
        bool IsClosed = false;
        protected void CloseWindow()
        {
            // Fixed windows and windows that are not visible are left as they are.
            if (Window.IsVisible && !IsFixWindow)
            {
                if (IsReuse)
                {
                    // Reusable windows are only hidden, so a later Show can make them visible
                    // again.
                    Window.Visibility = Visibility.Hidden;
                    return;
                }
                if (!IsClosed)
                {
                    // The window is hidden and unhooked from Deactivated at once, while Close runs
                    // on a later dispatcher pass. IsClosed keeps a second deactivation from
                    // queuing another Close.
                    IsClosed = true;
                    Window.Visibility = Visibility.Hidden;
                    Window.Deactivated -= new EventHandler(Window_Deactivated);
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Close();
                    }));
                }
            }
        }



        /// <summary>
        /// 设置窗口位置
        /// </summary>
        public void SetLocation()
        {
            Rect r = ViewHelper.GetWindowRect(Window);
            // The button-relative layout needs the button to be in a window and an owner to
            // measure against; otherwise the window is centred on the work area.
            if (OpenButton != null && System.Windows.Window.GetWindow(OpenButton) != null && OwnerWindow != null)
            {
                double top = 0;
                double left = 0;
                // p is the button's top-left in owner coordinates. The window goes right of the
                // button if it fits with 2 units to spare, else left of it if there is room, else
                // it is centred on the work area. Example: owner width 800, button x 600 and width
                // 50, window width 200 gives 852, which does not fit, and 600 > 200, so left is
                // 400.
                Point p =OpenButton.TranslatePoint(new Point(0,0), OwnerWindow);
                if (p.X + OpenButton.ActualWidth + Window.ActualWidth + 2 < OwnerWindow.ActualWidth)
                {
                    left = p.X + OpenButton.ActualWidth;
                }
                else if (p.X > Window.ActualWidth)
                {
                    left = p.X - Window.ActualWidth;
                }
                else
                {
                    System.Windows.Rect workingArea = System.Windows.SystemParameters.WorkArea;
                    left = (workingArea.Width - this.ActualWidth) / 2;
                }
                // Vertically, the window aligns its top with the button's top, else its bottom
                // with the button's bottom, else it is centred on the work-area height.
                if (p.Y + Window.ActualHeight + 2 < OwnerWindow.ActualHeight)
                {
                    top = p.Y;
                }
                else if (p.Y + OpenButton.ActualHeight > Window.ActualHeight)
                { 
                      top =p.Y + OpenButton.ActualHeight -Window.ActualHeight;
                }
                else
                {
                    System.Windows.Rect workingArea = System.Windows.SystemParameters.WorkArea;
                    top = (workingArea.Height - Window.ActualHeight) / 2;
                }
             
                // The size read from GetWindowRect is kept; only the position changes.
                ViewHelper.MoveWindow(new WindowInteropHelper(Window).Handle, new Rect { X = left, Y = top, Width = r.Width, Height = r.Height }, false);
            
            }
            else
            {

                // The top-left that centres the window on the work area is converted from screen
                // coordinates to this element, then to owner coordinates.
                Point p = this.TranslatePoint(
                    this.PointFromScreen(new Point((SystemParameters.WorkArea.Width - this.ActualWidth) / 2, (SystemParameters.WorkArea.Height - Window.ActualHeight) / 2))
                    , OwnerWindow);
                ViewHelper.MoveWindow(new WindowInteropHelper(Window).Handle, new Rect { X = p.X, Y = p.Y, Width = r.Width, Height = r.Height }, false);
            }
        }

        void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A fixed window cannot be dragged, and DragMove is only called while the left button
            // is pressed, which DragMove requires.
            if (IsFixWindow)
                return;
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                Window.DragMove();
            }
        }

        private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case 0x0046: //WINDOWPOSCHANGING
                    {
                        // Nothing is adjusted once closing has started, before the window exists,
                        // or when there is no owner to clamp against.
                        if (IsClosed)
                            return IntPtr.Zero;
                        if (Window == null)
                            return IntPtr.Zero;
                        if (OwnerWindow != null)
                        {
                            // The proposed position is read from the message's WINDOWPOS
                            // structure, adjusted, and written back to the same memory.
                            QuadeRia.Common.Utils.API.WINDOWPOS pos = (QuadeRia.Common.Utils.API.WINDOWPOS)Marshal.PtrToStructure(lParam, typeof(QuadeRia.Common.Utils.API.WINDOWPOS));
                            // Clamping applies only when bit 0x0002 of the flags is clear.
                            if ((pos.flags & 0x0002) == 0)
                            {
                                Rect bound = ViewHelper.GetWindowRect(this.Window);
                                // xx and yy are applied only when a bound is crossed, so an
                                // in-bounds position passes through unchanged.
                                double xx = 0, yy = 0;
                                bool changed = false;
                                // Left and top edges clamp to 0; right and bottom edges clamp to
                                // the owner's size minus the window's. Later checks overwrite
                                // earlier results, and every branch sets both coordinates so
                                // corners resolve together. Example: owner 800x600, window
                                // 200x100, proposed (-20,550): the left check gives (0,550), then
                                // the bottom check gives (0,500).
                                if (pos.x < 0)
                                {
                                    if (pos.y < 0)
                                    {
                                        xx = 0;
                                        yy = 0;
                                    }
                                    else
                                    {
                                        xx = 0;
                                        yy = pos.y;
                                    }
                                    changed = true;
                                }
                                if (pos.y < 0)
                                {
                                    if (pos.x < 0)
                                    {
                                        xx = 0;
                                        yy = 0;
                                    }
                                    else
                                    {
                                        xx = pos.x;
                                        yy = 0;
                                    }
                                    changed = true;
                                }



                                if (pos.x + Window.ActualWidth > OwnerWindow.ActualWidth)
                                {
                                    if (pos.y < 0)
                                    {
                                        xx = OwnerWindow.ActualWidth - Window.ActualWidth;
                                        yy = 0;
                                        changed = true;
                                    }
                                    else
                                        if (pos.y + Window.ActualHeight > OwnerWindow.ActualHeight)
                                        {
                                            xx = OwnerWindow.ActualWidth - Window.ActualWidth;
                                            yy = OwnerWindow.ActualHeight - Window.ActualHeight;
                                            changed = true;
                                        }
                                        else
                                        {
                                            xx = OwnerWindow.ActualWidth - Window.ActualWidth;
                                            yy = pos.y;
                                            changed = true;
                                        }
                                }
                                if (pos.y + Window.ActualHeight > OwnerWindow.ActualHeight)
                                {
                                    if (pos.x < 0)
                                    {
                                        xx = 0;
                                        yy = OwnerWindow.ActualHeight - Window.ActualHeight;
                                        changed = true;
                                    }
                                    else
                                        if (pos.x + Window.ActualWidth > OwnerWindow.ActualWidth)
                                        {
                                            xx = OwnerWindow.ActualWidth - Window.ActualWidth;
                                            yy = OwnerWindow.ActualHeight - Window.ActualHeight;
                                            changed = true;
                                        }
                                        else
                                        {
                                            xx = pos.x;
                                            yy = OwnerWindow.ActualHeight - Window.ActualHeight;
                                            changed = true;
                                        }
                                }
                                if (changed)
                                {
                                    pos.x = (int)xx;
                                    pos.y = (int)yy;
                                }
                                Marshal.StructureToPtr(pos, lParam, true);
                                // The message is marked handled after the position is written
                                // back.
                                handled = true;
                            }
                        }
                    }
                    break;
            }
            return IntPtr.Zero;
        }

    }

    /// <summary>
    /// Custom control whose template comes from a style keyed by its own type.
    /// </summary>
    public class ProgressBar : System.Windows.Controls.Control
    {
        static ProgressBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ProgressBar), new FrameworkPropertyMetadata(typeof(ProgressBar))
            );

            // Overrides the DesiredFrameRate metadata on Timeline itself, so once this static
            // constructor runs, every timeline in the application defaults to 20 frames per
            // second.
            Timeline.DesiredFrameRateProperty.OverrideMetadata(
                typeof(Timeline), new FrameworkPropertyMetadata
                {
                    DefaultValue = 20,
                }
             );
        }

        public ProgressBar()
        {

        }
    }
}
