/*
 * Provides a reusable popup that lists the available themes and applies the one the user picks.
 * The constructor fills ThemeList from ThemeManager and checks the current theme. On the first
 * Show the window is created off-screen, placed next to OpenButton by SetLocation and hooked to
 * Deactivated; later calls re-show a hidden window. Choosing a theme through SelectedTheme applies
 * it, saves its name to the user config and hides or closes the popup. OwnerWindow, when assigned,
 * hides the popup when the owner is minimized and closes it when the owner closes.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Interop;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Config.User;
using Cubic.Wizard;
using Cubic.Config;
namespace Cubic

{
    /// <summary>
    /// ThemePopupWindow.xaml 的交互逻辑
    /// </summary>
    public class ThemePopupWindow : WindowBase
    {
        /// <summary>
        /// Backing field for OwnerWindow; its setter moves the StateChanged and Closed handlers
        /// whenever it changes.
        /// </summary>
        private Window ownerWindow;
        private ObservableCollection<ThemeItem> themeList = new ObservableCollection<ThemeItem>();
        public ObservableCollection<ThemeItem> ThemeList
        {
            get { return themeList; }
            private set
            {
                themeList = value;
                OnPropertyChanged("ThemeList");
            }
        }

        /// <summary>
        /// Anchor for placement; if null or not inside a window, SetLocation centres the popup in
        /// the work area instead.
        /// </summary>
        public System.Windows.Controls.Control OpenButton
        {
            get;
            set;
        }

        public ThemePopupWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("MainWindow\\ThemePopupWindow.xaml", UriKind.Relative));
            foreach (ThemeInfo info in ThemeManager.AllThemeInfo)
            {
                // Marks as checked only the entry whose name matches the currently active theme.
                ThemeList.Add(new ThemeItem(info) { IsCheck = ThemeManager.ThemeName == info.ThemeName });
            }
            // With reuse on, losing focus only hides the window, so the next Show takes the
            // cheaper re-show branch.
            IsReuse = true;//默认弹出窗口重用
        }

        /// <summary>
        /// 弹出窗体
        /// </summary>
        /// <param name="owner">窗体弹出时的所有者</param>
        public override void Show(Window owner = null, bool keepRelation = false, Rect? rect = null)
        {
            if (Window == null)
            {
                // The caller's owner is discarded here; ownership is tracked separately through
                // OwnerWindow.
                owner = null;
                // Creates the window far off-screen so it can be measured and then moved by
                // SetLocation without first appearing at a visible spot.
                base.Show(owner, keepRelation, new Rect() { X = -10000, Y = -10000, Width = double.NaN, Height = double.NaN });
                SetLocation();
                if (Window != null)
                {
                    Window.SizeToContent = SizeToContent.WidthAndHeight;
                    // BeginInvoke queues the subscription on the dispatcher instead of attaching
                    // it during Show.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Window.Deactivated += Window_Deactivated;
                    }));
                }
            }
            else if (Window != null && Window.Visibility == Visibility.Hidden)
            {
                // Refreshes layout so SetLocation reads current ActualWidth and ActualHeight.
                Window.UpdateLayout();
                SetLocation();
                Window.Visibility = Visibility.Visible;
                Window.UpdateLayout();
            }
        }


        public Window OwnerWindow
        {
            get
            {
                return ownerWindow;
            }
            set
            {
                // Detaches from the previous owner first, so a replaced owner no longer hides or
                // closes this popup.
                if (ownerWindow != null)
                {
                    ownerWindow.StateChanged -= OwnerWindow_StateChanged;
                    ownerWindow.Closed -= ownerWindow_Closed;
                }

                ownerWindow = value;
                if (ownerWindow != null)
                {
                    ownerWindow.StateChanged += OwnerWindow_StateChanged;
                    ownerWindow.Closed += ownerWindow_Closed;
                }

            }
        }



        private void OwnerWindow_StateChanged(object sender, EventArgs e)
        {
            // Only minimizing hides the popup; restoring the owner does not show it again.
            if (Window != null && OwnerWindow.WindowState == WindowState.Minimized)
            {
                Window.Visibility = Visibility.Hidden;
            }
        }
        private void ownerWindow_Closed(object sender, EventArgs e)
        {
            // Closes the popup whether or not IsReuse is set.
            base.Close();
        }

        public bool IsReuse
        {
            get;
            set;
        }

        private void CloseWindow()
        {
            // Nothing happens when the popup is already hidden.
            if (Window.IsVisible)
            {
                if (IsReuse)
                {
                    Window.Visibility = Visibility.Hidden;
                }
                else
                {
                    base.Close();
                }
            }
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            CloseWindow();
        }

        private ThemeItem _selectedTheme;
        public ThemeItem SelectedTheme
        {
            get
            {
                return _selectedTheme;

            }
            set
            {
                // Ignores null and the current selection, so picking the same theme again neither
                // reapplies it nor rewrites the config.
                if ((value == null) || (value == _selectedTheme))
                {
                    return;
                }
                _selectedTheme = value;
                ThemeManager.SetCurrentTheme(_selectedTheme.Theme);
                ThemeSetting userTheme;
                // Reads the stored ThemeSetting node, replaces only its CurrentTheme name and
                // saves it back.
                ConfigTool.GetNodeInUserConfig<ThemeSetting>(out userTheme);
                userTheme.CurrentTheme = _selectedTheme.Theme.ThemeName;
                ConfigTool.SaveUserConfig<ThemeSetting>(userTheme);

                CloseWindow();
            }
        }

        public void SetLocation()
        {
            // Only the position changes; the current width and height are reused for the move.
            Rect rect = ViewHelper.GetWindowRect(Window);
            // PointToScreen needs the button to be inside a displayed window, which is why this
            // check guards it.
            if (OpenButton != null && System.Windows.Window.GetWindow(OpenButton) != null)
            {
                var buttonPoint = OpenButton.PointToScreen(new Point(0, 0));
                double x = 0;
                double y;
                // If the popup fits right of the button's left edge, it is shifted 50 to the left.
                // Example: button X 300, popup width 200, work area 1920 gives 502 < 1920, so x =
                // 250.
                if (buttonPoint.X + Window.ActualWidth + 2 < System.Windows.SystemParameters.WorkArea.Width)
                {
                    x = buttonPoint.X - 50;
                    // Places the popup above the button when there is room, otherwise below it.
                    // Example: button Y 400, popup height 150 gives y = 250.
                    if (buttonPoint.Y > Window.ActualHeight + 2)  //  表示上下还有能放置确认窗体的区域
                    {
                        y = buttonPoint.Y - Window.ActualHeight;
                    }
                    else
                    {
                        y = (buttonPoint.Y + OpenButton.ActualHeight);   //  精确划定Y轴
                    }
                }
                else if (buttonPoint.X + OpenButton.ActualWidth > Window.ActualWidth)
                {
                    x = buttonPoint.X + OpenButton.ActualWidth - Window.ActualWidth;
                    if (buttonPoint.Y > Window.ActualHeight + 2)  //  表示上下还有能放置确认窗体的区域
                    {
                        y = buttonPoint.Y - Window.ActualHeight;
                    }
                    else
                    {
                        y = (buttonPoint.Y + OpenButton.ActualHeight);
                    }
                }
                else
                {
                    // Neither side fits, so the popup is centred in the work area.
                    x = (System.Windows.SystemParameters.WorkArea.Width - this.ActualWidth) / 2;
                    y = (System.Windows.SystemParameters.WorkArea.Height - Window.ActualHeight) / 2;
                }
                Rect r = new Rect { X = x, Y = y, Width = rect.Width, Height = rect.Height };
                ViewHelper.MoveWindow(new WindowInteropHelper(Window).Handle, r);
            }
            else
            {
                //窗体优先居中            
                var p = new Point((System.Windows.SystemParameters.WorkArea.Width - this.ActualWidth) / 2, (System.Windows.SystemParameters.WorkArea.Height - Window.ActualHeight) / 2);
                Rect r = new Rect { X = p.X, Y = p.Y, Width = rect.Width, Height = rect.Height };
                ViewHelper.MoveWindow(new WindowInteropHelper(Window).Handle, r);
            }

        }
    }
}
