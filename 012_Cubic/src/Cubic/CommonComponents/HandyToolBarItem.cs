/*
 * A draggable toolbar button that shows an application icon inside a parent HandyToolBarContent,
 * which it uses to reorder, rearrange or remove items. The constructor picks the icon source: a
 * bitmap from the extension app list when AppKey matches one, otherwise a style resource applied
 * once the template is loaded. A left press records the drag offsets and raises the item above its
 * siblings. Moving inside the content's height slides Left and asks the content to swap places
 * with a sibling; leaving that height flips InTheContentAear, which opens a click-through floating
 * icon window at the cursor. Mouse up either confirms deletion or restores the slot, then Reset
 * rearranges and closes the window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;
using Cubic.GlobalInfo;

namespace Cubic.CommonComponents
{
    public class HandyToolBarItem : ButtonBase
    {
        /// <summary>
        /// Bitmap loaded from the matching extension app's icon file; it is used only when
        /// isStyleModel is false.
        /// </summary>
        BitmapImage MySource;
        /// <summary>
        /// True by default, meaning the icon comes from a "{AppKey}Icon32" style resource; cleared
        /// as soon as AppKey matches an extension app, even if loading the bitmap then fails and
        /// MySource stays null.
        /// </summary>
        bool isStyleModel = true;
        
        /// <summary>
        /// Throws on a null, empty or whitespace appKey, then asks the UpgradeProxy singleton for
        /// extension apps to decide how the icon is sourced.
        /// </summary>
        public HandyToolBarItem(string appKey,string caption)
        {
            if (string.IsNullOrWhiteSpace(appKey))
            {
                throw new ArgumentNullException("AppKey");
            }
            this.AppKey = appKey;
            this.Caption = caption;

            UpgradeUtilities.UpgradeProxy upgradeProxy = UpgradeUtilities.UpgradeProxy.GetInstance();
            IEnumerable<UpgradeUtilities.AppInfo> list = upgradeProxy.GetExtensionAppList();
            if (list != null)
            {
                if (list.Any(x => x.ID == this.AppKey))
                {
                    try
                    {
                        isStyleModel = false;
                        // The Any check above guarantees a match here, so info is not null.
                        UpgradeUtilities.AppInfo info = list.FirstOrDefault(x => x.ID == this.AppKey);
                        // new Uri throws for a relative or malformed path; the catch below logs it
                        // and leaves MySource null.
                        MySource = new BitmapImage(new Uri(info.IconFilePath));
                    }
                    catch (Exception ex)
                    {
                        QuadeRia.Common.Helpers.LogHelper.LogErrMsg(string.Format("产品图标Source错误：{0}", ex.Message));
                    }
                }
            }
        }
        public string AppKey
        {
            get;
            private set;
        }
        public string Caption
        {
            get;
            private set;
        }
        private Image BackImage
        {
            get;
            set;
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // PART_IMAGE must exist in the template, because the branches below dereference
            // BackImage without a null check.
            BackImage = this.GetTemplateChild("PART_IMAGE") as Image;
            if (isStyleModel)
            {
                // The first user menu entry whose CubicRelation equals AppKey decides the style;
                // with no match the image style is cleared instead.
                SysMenuItem item = GlobalInfo.GlobalContext.UserContext.MenuInfos.FirstOrDefault(x => x.CubicRelation == this.AppKey);
                if (item != null)
                {
                    // Menu entries with FuncType 9 share the "ExchangeWebsiteIcon32" style instead
                    // of one keyed by AppKey; for example AppKey "Mail" would otherwise resolve
                    // "MailIcon32".
                    if (item.FuncType == 9)
                    {
                        BackImage.SetResourceReference(FrameworkElement.StyleProperty, string.Format("{0}Icon32", "ExchangeWebsite"));
                        return;
                    }
                    BackImage.SetResourceReference(FrameworkElement.StyleProperty, string.Format("{0}Icon32", this.AppKey));
                }
                else
                {
                    BackImage.Style = null;
                }
            }
            else
            {
                try
                {
                    BackImage.Source = MySource;
                }
                catch (Exception ex)
                {
                    QuadeRia.Common.Helpers.LogHelper.LogErrMsg(string.Format("产品图标Source错误：{0}", ex.Message));
                }
            }
        }
        /// <summary>
        /// Default 0 and two-way by default; the change callback copies the value into Canvas.Left
        /// so the parent panel places the item there.
        /// </summary>
        public static readonly DependencyProperty LeftProperty =
          DependencyProperty.Register("Left",
                                      typeof(double),
                                      typeof(HandyToolBarItem),
                                      new FrameworkPropertyMetadata(0.0,
                                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                                                                    | FrameworkPropertyMetadataOptions.Journal,
                                                                    (x, y) =>
                                                                    {
                                                                        HandyToolBarItem obj = x as HandyToolBarItem;
                                                                        obj.SetValue(Canvas.LeftProperty, obj.Left);
                                                                    }));

        public double Left
        {
            get { return (double)GetValue(LeftProperty); }
            set { SetValue(LeftProperty, value); }
        }
        /// <summary>
        /// Mirrors Left: each change is copied into Canvas.Top.
        /// </summary>
        public static readonly DependencyProperty TopProperty =
        DependencyProperty.Register("Top",
                                    typeof(double),
                                    typeof(HandyToolBarItem),
                                    new FrameworkPropertyMetadata(0.0,
                                                                  FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                  (x, y) =>
                                                                  {
                                                                      HandyToolBarItem obj = x as HandyToolBarItem;
                                                                      obj.SetValue(Canvas.TopProperty, obj.Top);
                                                                  }));

        public double Top
        {
            get { return (double)GetValue(TopProperty); }
            set { SetValue(TopProperty, value); }
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            // Positions are taken relative to the content panel so they compare directly with Left
            // and Top. Example: pressing at X=130 while Left=100 gives leftDiff 30, so a later
            // cursor X of 180 puts Left at 150.
            StartPoint = e.GetPosition(MyContent);
            leftDiff = StartPoint.X - Left;
            topDiff = StartPoint.Y - Top;
            IsOnthisAreaDown = true;
            // Raises the item above its siblings while dragging; ResetStatus puts the z-index back
            // to 1.
            SetValue(Panel.ZIndexProperty, 1000);
            this.MyContent.SelectedItem = this;
            base.OnMouseLeftButtonDown(e);
        }
        /// <summary>
        /// Default true. The callback runs only when the value actually changes: true snaps Top
        /// back to the slot reported by GetPositionInfo and clears the delete flag; false moves Top
        /// to ActualHeight + 10, marks the item for deletion and shows the floating window with the
        /// delete badge.
        /// </summary>
        public static readonly DependencyProperty InTheContentAearProperty =
            DependencyProperty.Register("InTheContentAear", typeof(bool), typeof(HandyToolBarItem), new FrameworkPropertyMetadata(true,
                                                                  FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                  (x, y) =>
                                                                  {
                                                                      HandyToolBarItem obj = x as HandyToolBarItem;
                                                                      if (obj.InTheContentAear)
                                                                      {
                                                                          obj.IsDelete = false;
                                                                          var item = obj.MyContent.GetPositionInfo(obj);
                                                                          obj.Top = item.Top;
                                                                          // While this item is being dragged the floating
                                                                          // window is closed on return to the content area;
                                                                          // otherwise it is shown without the badge.
                                                                          if (obj.IsOnthisAreaDown)
                                                                          {
                                                                              obj.CloseDelButton();
                                                                          }
                                                                          if (!obj.IsOnthisAreaDown)
                                                                          {
                                                                              obj.ShowDelButton(false);
                                                                          }
                                                                      }
                                                                      else
                                                                      {
                                                                          obj.Top = obj.ActualHeight + 10;
                                                                          obj.IsDelete = true;
                                                                          obj.ShowDelButton();
                                                                      }
                                                                  }
                                                                  )
                                                        );

        public bool InTheContentAear
        {
            get { return (bool)GetValue(InTheContentAearProperty); }
            set { SetValue(InTheContentAearProperty, value); }
        }
        public void CloseDelButton()
        {
            // Closing and nulling the window makes the next ShowDelButton build a fresh one.
            if (_dragdropWindow != null)
            {
                _dragdropWindow.Close();
                _dragdropWindow = null;
            }
        }
        /// <summary>
        /// The window is created once and reused until CloseDelButton; its content is rebuilt on
        /// every call, so the badge can be added or dropped between calls.
        /// </summary>
        public void ShowDelButton(bool delImage = true)
        {
            if (_dragdropWindow == null)
            {
                _dragdropWindow = new Window();
                _dragdropWindow.Width = 32;
                _dragdropWindow.Height = 32;

                _dragdropWindow.WindowStyle = WindowStyle.None;
                _dragdropWindow.AllowsTransparency = true;
                _dragdropWindow.AllowDrop = false;
                _dragdropWindow.Background = null;
                _dragdropWindow.IsHitTestVisible = false;
                // SizeToContent sizes the window to the grid, overriding the 32 by 32 set above.
                _dragdropWindow.SizeToContent = SizeToContent.WidthAndHeight;
                _dragdropWindow.Topmost = true;
                _dragdropWindow.ShowInTaskbar = false;
                _dragdropWindow.ShowActivated = false;
                _dragdropWindow.LayoutTransform = WindowManager.LayoutTransform;

                // Once the native handle exists, WS_EX_LAYERED plus WS_EX_TRANSPARENT make the
                // window ignore mouse input, so it can sit under the cursor without taking events
                // from the item being dragged.
                _dragdropWindow.SourceInitialized += new EventHandler(delegate(object sender, EventArgs args)
                {

                    var wndSource = System.Windows.PresentationSource.FromVisual(_dragdropWindow);
                    var wih = ((System.Windows.Interop.HwndSource)wndSource).Handle;

                    int extendedStyle = Win32.GetWindowLong(wih, Win32.GWL_EXSTYLE);
                    Win32.SetWindowLong(wih, Win32.GWL_EXSTYLE, extendedStyle | Win32.WS_EX_LAYERED | Win32.WS_EX_TRANSPARENT);
                });
            }

            _dragdropWindow.Content = null;

            Image backImage = new Image()
            {
                Width = 32,
                Height = 32,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
            if (this.isStyleModel)
            {
                // Uses the AppKey style key directly, without the FuncType 9 substitution made in
                // OnApplyTemplate.
                backImage.SetResourceReference(FrameworkElement.StyleProperty, string.Format("{0}Icon32", AppKey));
            }
            else
            {
                backImage.Source = MySource;
            }
            Grid grid = new Grid();
            grid.Children.Add(backImage);
            if (delImage)
            {
                DelBackImage = new Image()
                {
                    Width = 16,
                    Height = 16,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    VerticalAlignment = VerticalAlignment.Top
                };
                // TryFindResource returns null when "FockImage" is not found, leaving the badge
                // blank.
                BitmapSource bitmap = TryFindResource("FockImage") as BitmapSource;
                DelBackImage.Source = bitmap;
                grid.Children.Add(DelBackImage);
            }
            _dragdropWindow.Content = grid;
            _dragdropWindow.Show();
        }
        static HandyToolBarItem()
        {

            // Makes the theme style keyed by this type, which supplies the template with
            // PART_IMAGE, the default.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HandyToolBarItem),
            new FrameworkPropertyMetadata(typeof(HandyToolBarItem)));
        }
        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            MyMousemove(e);
        }
        public void MyMousemove(MouseEventArgs e)
        {
            // Acts only while the left button is held and the drag began on this item.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed && IsOnthisAreaDown)
            {
                var Current = e.GetPosition(MyContent);
                // Only the vertical position decides whether the item is still inside the content
                // area; horizontal position is not bounded.
                if (Current.Y > 0 && Current.Y < MyContent.ActualHeight)
                {
                    InTheContentAear = true;
                    if (MyContent != null && IsOnthisAreaDown)
                    {
                        // Moves of 1 pixel or less from the press point are ignored, so a click
                        // does not nudge the item.
                        if (Math.Abs(Current.X - StartPoint.X) > 1)
                        {
                            this.Left = Current.X - leftDiff;
                            var items = MyContent.GetInternalChildren();
                            foreach (var item in items)
                            {
                                HandyToolBarItem next = item as HandyToolBarItem;
                                // The first sibling whose Left lies within half its own Width of
                                // this item's Left is swapped with it. Example: next.Left 200 and
                                // Width 64 match any Left between 168 and 232.
                                if (next != this && Math.Abs(next.Left - this.Left) < next.Width / 2)
                                {
                                    MyContent.SetArrangePosition(this, next);
                                    break;
                                }
                            }
                            return;
                        }
                    }
                    if (!IsOnthisAreaDown)
                    {
                        MoveDragdropWindow(false);
                    }
                }
                else
                {
                    InTheContentAear = false;
                    // Outside the area the floating window follows the cursor with the delete
                    // badge.
                    MoveDragdropWindow();
                }
            }
        }
        /// <summary>
        /// Shows or refreshes the floating window, then puts its top-left corner at the screen
        /// cursor position; if GetCursorPos fails, the window stays where it was.
        /// </summary>
        void MoveDragdropWindow(bool isDel = true)
        {
            ShowDelButton(isDel);
            if (_dragdropWindow != null)
            {
                Win32.POINT lpPoint;
                if (!Win32.GetCursorPos(out lpPoint))
                {
                    return;
                }
                _dragdropWindow.Left = lpPoint.X;
                _dragdropWindow.Top = lpPoint.Y;
            }
        }

        protected override void OnMouseUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            // Releases that did not start with a press on this item are ignored.
            if (!IsOnthisAreaDown)
            {
                return;
            }
            MyMouseUp(e);
        }
        public void MyMouseUp(MouseButtonEventArgs e)
        {
            // Stored for OnClick, which compares it with StartPoint.
            EndPoint = e.GetPosition(MyContent);

            if (IsDelete)
            {
                // Answering No restores the slot's Top and sets InTheContentAear, whose callback
                // closes the window because IsOnthisAreaDown is still true at this point; Yes
                // removes the item from the content panel.
                var result = MessageBox.Show("是否删除快捷方式", "提示", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, MessageBoxOptions.DefaultDesktopOnly);
                if (result == MessageBoxResult.No)
                {
                    var lastitem = MyContent.GetPositionInfo(this);
                    this.Top = lastitem.Top;
                    InTheContentAear = true;
                }
                else
                {
                    MyContent.RemoveItem(this);
                }
            }
            else if (InTheContentAear && !IsOnthisAreaDown)
            {
                // Reached only when this item has no drag in progress, so the content panel places
                // it at the release point.
                MyContent.MoveMyMenuItem(EndPoint, this);
            }
            // Cleared only after the branches above, which rely on it still being set.
            IsOnthisAreaDown = false;
            Reset();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Rearranges the content panel, restores z-index and selection, and closes any floating
        /// window.
        /// </summary>
        public void Reset()
        {
            ResetStatus();
            CloseDelButton();
        }
        private void ResetStatus()
        {
            if (MyContent != null)
            {
                MyContent.ReArrange();
            }
            SetValue(Panel.ZIndexProperty, 1);
            IsOnthisAreaDown = false;
            // MyContent is dereferenced here without the null check used a few lines above.
            MyContent.SelectedItem = null;
        }
        /// <summary>
        /// Raises Click only when the release point stays within 1 pixel horizontally (inclusive)
        /// and under 1 pixel vertically. Example: press at (50,20), release at (51,20.5) clicks;
        /// release at (50,21) does not.
        /// </summary>
        protected override void OnClick()
        {
            Point startpoint = this.StartPoint;
            if (Math.Abs(startpoint.X - EndPoint.X) <= 1)
            {
                Point startpoint1 = this.StartPoint;
                if (Math.Abs(startpoint1.Y - EndPoint.Y) < 1)
                {
                    base.OnClick();
                }
            }
        }


        /// <summary>
        /// Cache for MyContent; see its getter.
        /// </summary>
        private HandyToolBarContent _MyContent;
        public int Sequence { get; set; }

        public Point StartPoint { get; set; }

        public Point EndPoint { get; set; }

        /// <summary>
        /// 当前按钮左边距与鼠标X轴的差异
        /// </summary>
        public double leftDiff { get; set; }
        /// <summary>
        /// 当前按钮Top边距与鼠标Y轴的差异
        /// </summary>
        public double topDiff { get; set; }

        /// <summary>
        /// 是否由于按本按钮开始移动内容
        /// </summary>
        public bool IsOnthisAreaDown { get; set; }
        /// <summary>
        /// Walks up the visual tree on first access and caches the result; while no parent is found
        /// it stays null and the search repeats on the next access.
        /// </summary>
        HandyToolBarContent MyContent
        {
            get
            {
                if (_MyContent == null)
                {
                    _MyContent = ViewHelper.TryFindParentWPF<HandyToolBarContent>(this);
                }
                return _MyContent;
            }
        }

        public Image DelBackImage { get; set; }
        /// <summary>
        /// Floating icon window that follows the cursor; null whenever none is shown.
        /// </summary>
        public Window _dragdropWindow { get; set; }

        /// <summary>
        /// Set when the item leaves the content area; read on mouse up to decide whether to ask
        /// about deleting it.
        /// </summary>
        private bool IsDelete;
    }
}
