/*
 * A WPF tile for one application, placed on a canvas inside an ArrangeContent parent, which the
 * user can click, drag to reorder, drop into a delete rectangle, or drag above the panel to start
 * an OLE drag-and-drop. The constructor picks the icon mode: if the key matches an extension app,
 * a bitmap is loaded from that app's icon file; otherwise OnApplyTemplate gives the template image
 * a keyed resource style. While dragging, the mouse handlers move the tile through Left/Top, which
 * mirror into the Canvas attached properties. A floating click-through window follows the cursor,
 * the tile swaps places with a tile it overlaps, and ResetStatus restores everything on release.
 * BitmapCursor separately wraps an HICON built from a GDI bitmap so it can be used as a WPF
 * Cursor.
 */
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;
using Cubic.Wizard;
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using AppInfo = UpgradeUtilities.AppInfo;
using UpgradeProxy = UpgradeUtilities.UpgradeProxy;
using Point = System.Windows.Point;
namespace Cubic.CommonComponents
{
    public class AutoArrangeItem : ButtonBase
    {
        /// <summary>
        /// Bitmap read from the extension app's icon file; it stays null for non-extension keys or
        /// when loading fails, and is only used while isStyleModel is false.
        /// </summary>
        private BitmapImage MySource;
        /// <summary>
        /// Throws for a null or whitespace key, then looks the key up by ID in the upgrade proxy's
        /// extension list; a match switches the item to bitmap mode.
        /// </summary>
        public AutoArrangeItem(string appKey, string caption)
        {
            if (string.IsNullOrWhiteSpace(appKey))
            {
                throw new ArgumentNullException("appKey");
            }
            this.AppKey = appKey;
            this.Caption = caption;

            var upgradeProxy = UpgradeUtilities.UpgradeProxy.GetInstance();
            var extens = upgradeProxy.GetExtensionAppList();

            if (extens != null && extens.Any(x => x.ID == this.AppKey))
            {
                try
                {
                    // Cleared before the bitmap is loaded, so if the Uri or image load throws, the
                    // item stays in bitmap mode with MySource null and its template image gets no
                    // source.
                    isStyleModel = false;
                    var appinfo = extens.FirstOrDefault(x => x.ID == this.AppKey);
                    this.MySource = new BitmapImage(new Uri(appinfo.IconFilePath));
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(string.Format("产品图标Source错误：{0}", ex.Message));
                }
            }

        }


        public static readonly DependencyProperty AppKeyProperty = DependencyProperty.Register(
                                "AppKey", typeof(string), typeof(AutoArrangeItem),
                                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                                | FrameworkPropertyMetadataOptions.Journal));

        public string AppKey
        {
            set { this.SetValue(AppKeyProperty, value); }
            get { return (string)this.GetValue(AppKeyProperty); }
        }

        /// <summary>
        /// Changing EditAble or IsCanDelete has no side effect here; IsCanDelete, default true, is
        /// read by OnMouseMove both to allow dragging this tile and to pick swap targets.
        /// </summary>
        public static readonly DependencyProperty EditAbleProperty = DependencyProperty.Register(
            "EditAble", typeof(bool), typeof(AutoArrangeItem),
            new FrameworkPropertyMetadata(false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal, (x, y) =>
            {


            }));
        public static readonly DependencyProperty IsCanDeleteProperty = DependencyProperty.Register(
            "IsCanDelete", typeof(bool), typeof(AutoArrangeItem),
            new FrameworkPropertyMetadata(true,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal, (x, y) =>
                {


                }));
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
            "Caption", typeof(string), typeof(AutoArrangeItem),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// The callback copies the new Left into Canvas.Left, so setting Left = 120 moves the tile
        /// to x 120 on an enclosing Canvas.
        /// </summary>
        public static readonly DependencyProperty LeftProperty =
                                    DependencyProperty.Register("Left", typeof(double), typeof(AutoArrangeItem),
        new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                                        | FrameworkPropertyMetadataOptions.Journal, (x, y) =>
                                        {
                                            AutoArrangeItem control = x as AutoArrangeItem;
                                            control.SetValue(Canvas.LeftProperty, control.Left);
                                        }));

        /// <summary>
        /// Mirrors Top into Canvas.Top the same way Left is mirrored into Canvas.Left.
        /// </summary>
        public static readonly DependencyProperty TopProperty =
                                    DependencyProperty.Register("Top", typeof(double), typeof(AutoArrangeItem),
        new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                                        | FrameworkPropertyMetadataOptions.Journal, (x, y) =>
        {
            AutoArrangeItem control = x as AutoArrangeItem;
            control.SetValue(Canvas.TopProperty, control.Top);
        }));


        public static readonly DependencyProperty BorderCornerRadiusProperty = DependencyProperty.Register(
            "BorderCornerRadius", typeof(double), typeof(AutoArrangeItem),
            new FrameworkPropertyMetadata(0d,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal));

        public static readonly DependencyProperty BackborderSytleProperty = DependencyProperty.Register(
            "BackborderSytle", typeof(Style), typeof(AutoArrangeItem),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal));

        public int Sequence;
        /// <summary>
        /// Cache for MyArrangeContent.
        /// </summary>
        private ArrangeContent _MyArrangeContent;
        private System.Windows.Controls.Image BackImage { get; set; }

        /// <summary>
        /// Runs once the template exists, so PART_IMAGE can be found. In style mode, the image
        /// style is a resource reference to "{AppKey}Icon64" (key "Mail" gives "MailIcon64"), or to
        /// "ExchangeWebsiteIcon64" when the matching menu entry has FuncType 9. With no matching
        /// menu entry the style is cleared. In bitmap mode the image gets MySource.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.BackImage = this.GetTemplateChild("PART_IMAGE") as System.Windows.Controls.Image;
            if (isStyleModel)
            {
                var extens = GlobalContext.UserContext.MenuInfos;
                var appinfo = extens.FirstOrDefault(x => x.CubicRelation == this.AppKey);
                if (appinfo != null)
                {
                    if (appinfo.FuncType == 9)
                    {
                        BackImage.SetResourceReference(FrameworkElement.StyleProperty, string.Format("{0}Icon64", "ExchangeWebsite"));
                    }
                    else
                    {
                        BackImage.SetResourceReference(FrameworkElement.StyleProperty, string.Format("{0}Icon64", this.AppKey));

                    }
                }
                else
                {
                    this.BackImage.Style = null;
                }
            }
            else
            {
                try
                {
                    this.BackImage.Source = MySource;
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(string.Format("产品图标Source错误：{0}", ex.Message));
                }
            }
        }

        public bool EditAble
        {
            get { return (bool)GetValue(EditAbleProperty); }
            set { SetValue(EditAbleProperty, value); }
        }
        public bool IsCanDelete
        {
            get { return (bool)GetValue(IsCanDeleteProperty); }
            set { SetValue(IsCanDeleteProperty, value); }
        }
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public double Left
        {
            get { return (double)GetValue(LeftProperty); }
            set { SetValue(LeftProperty, value); }
        }
        public double Top
        {
            get { return (double)GetValue(TopProperty); }
            set { SetValue(TopProperty, value); }
        }

        public double BorderCornerRadius
        {
            get { return (double)GetValue(BorderCornerRadiusProperty); }
            set { SetValue(BorderCornerRadiusProperty, value); }
        }

        public Style BackborderSytle
        {
            get { return (Style)GetValue(BackborderSytleProperty); }
            set { SetValue(BackborderSytleProperty, value); }
        }

        /// <summary>
        /// Finds the nearest ArrangeContent ancestor on first use and caches it; while none is
        /// found it stays null and the search repeats on each access.
        /// </summary>
        private ArrangeContent MyArrangeContent
        {
            get
            {
                if (_MyArrangeContent == null)
                {
                    _MyArrangeContent = ViewHelper.TryFindParentWPF<ArrangeContent>(this);
                }
                return _MyArrangeContent;
            }
        }


        /// <summary>
        /// Offset from the tile's top-left to the press point, kept so the grab point stays under
        /// the pointer: press at (150,80) with Left 120 and Top 60 gives (30,20), so a pointer at
        /// (200,100) places the tile at (170,80).
        /// </summary>
        double leftDiff;
        double topDiff;
        /// <summary>
        /// Both are in ArrangeContent coordinates; OnClick compares them to tell a click from a
        /// drag.
        /// </summary>
        Point StartPoint;
        Point EndPoint;


        /// <summary>
        /// True from a press on this tile until ResetStatus; OnMouseMove drags only while it is
        /// set.
        /// </summary>
        bool IsOnthisAreaDown;
        /// <summary>
        /// 鼠标按下操作
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            StartPoint = e.GetPosition(MyArrangeContent);
            leftDiff = StartPoint.X - this.Left;
            topDiff = StartPoint.Y - this.Top;
            IsOnthisAreaDown = true;
            // Raises the tile above its siblings while it is held; ResetStatus drops it back to 1.
            this.SetValue(Panel.ZIndexProperty, 1000);
            MyArrangeContent.SelectedItem = this;
            base.OnMouseLeftButtonDown(e);
        }


        /// <summary>
        /// 判断该对象是否已经位于正常摆放区域.
        /// </summary>
        public bool InTheContentAear
        {
            get { return (bool)GetValue(InTheContentAearProperty); }
            set { SetValue(InTheContentAearProperty, value); }
        }

        public bool InDragDropArea
        {
            get { return (bool)GetValue(InDragDropAreaProperty); }
            set { SetValue(InDragDropAreaProperty, value); }
        }

        /// <summary>
        /// When the value becomes true, only Top is restored from the slot ArrangeContent reports
        /// for this tile. When it becomes false, Top is set from the tile's own height, so a
        /// 64-high tile gets Top 74, and the panel is asked to lay out again.
        /// </summary>
        public static readonly DependencyProperty InTheContentAearProperty = DependencyProperty.Register(
            "InTheContentAear", typeof(bool), typeof(AutoArrangeItem),
            new FrameworkPropertyMetadata(true,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal, (x, y) =>
                {
                    AutoArrangeItem control = x as AutoArrangeItem;
                    if (control.InTheContentAear)
                    {
                        //当移动到本容器的时候，显示当前的应用到指定的地方.
                        var p = control.MyArrangeContent.GetPositionInfo(control);
                        control.Top = p.Top;
                        control.Cursor = System.Windows.Input.Cursors.Arrow;
                    }
                    else
                    {
                        //使得该图标显示到容器的下方.
                        control.Top = control.ActualHeight + 10;
                        control.MyArrangeContent.InvalidateArrange();
                    }
                }));

        /// <summary>
        /// Becoming true first resets the tile, which closes the floating window and re-arranges
        /// the tiles. It then starts a Move drag whose data, under the format name
        /// "WindowDragDropInfo", carries the app key and the panel's click handler; DoDragDrop does
        /// not return until the drop ends. Becoming false does nothing.
        /// </summary>
        public static readonly DependencyProperty InDragDropAreaProperty = DependencyProperty.Register(
        "InDragDropArea", typeof(bool), typeof(AutoArrangeItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                        | FrameworkPropertyMetadataOptions.Journal, (x, y) =>
                        {
                            AutoArrangeItem control = x as AutoArrangeItem;
                            if (control.InDragDropArea)
                            {
                                control.ResetStatus();
                                WindowDragDropInfo drag = new WindowDragDropInfo();
                                drag.WindowKey = control.AppKey;
                                drag.DoClick = control.MyArrangeContent.MyAutoArrangePanel.MyAppClickHandler;

                                var dadadrag = new System.Windows.DataObject("WindowDragDropInfo", drag);
                                DragDrop.DoDragDrop(control, dadadrag, System.Windows.DragDropEffects.Move);
                            }
                        }));

        /// <summary>
        /// Makes WPF look up the default style keyed by AutoArrangeItem, whose template is expected
        /// to supply PART_IMAGE.
        /// </summary>
        static AutoArrangeItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(AutoArrangeItem), new FrameworkPropertyMetadata(typeof(AutoArrangeItem)));
        }
        /// <summary>
        /// Set on each drag move by CheckIsDeleteArea and read on mouse up to decide removal.
        /// </summary>
        private bool IsDeleteStatus;

        /// <summary>
        /// Tiles with IsCanDelete false never drag. Only moves with the left button held count.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!IsCanDelete)
            {
                return;
            }
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var myPoint = e.GetPosition(MyArrangeContent.MyAutoArrangePanel);

                // The position is relative to the panel, so any negative Y means the pointer is
                // above the panel; the property callback runs only when the value actually flips.
                InDragDropArea = myPoint.Y < 0 ? true : false;

                if (InDragDropArea)
                {
                    return;
                }

                var p = e.GetPosition(MyArrangeContent);
                if (MyArrangeContent != null && IsOnthisAreaDown && !InDragDropArea)
                {
                    // Moves of one pixel or less from the press point are ignored, so a slightly
                    // shaky click does not start a drag.
                    if (Math.Abs(p.X - StartPoint.X) > 1 || Math.Abs(p.Y - StartPoint.Y) > 1)
                    {
                        MoveDragdropWindow();

                        CheckIsDeleteArea(myPoint);

                        // The tile is made almost invisible because the floating window now shows
                        // its icon under the cursor.
                        this.Opacity = 0.01;
                        this.Left = p.X - leftDiff;
                        this.Top = p.Y - topDiff;

                        var kids = MyArrangeContent.GetInternalChildren();

                        foreach (var child in kids)
                        {
                            var tile = child as AutoArrangeItem;
                            // A sibling counts as overlapped when both offsets are under half its
                            // size: with Width 80, Lefts of 100 and 130 differ by 30, which is
                            // under 40. Tiles with IsCanDelete false are never swap targets.
                            if (tile != this && tile.IsCanDelete && Math.Abs(tile.Left - this.Left) < tile.Width / 2 && Math.Abs(tile.Top - this.Top) < tile.Height / 2)
                            {

                                MyArrangeContent.SetArrangePosition(this, tile);
                                // Only the first overlapped tile is swapped on each move.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the delete rectangle from the panel's RelVector offset and MyRectangle size, in
        /// the same panel coordinates as the pointer. With RelVector (10,200) and a size of 100x50,
        /// a point is inside when x is strictly between 10 and 110 and y strictly between 200 and
        /// 250, so the edges do not count.
        /// </summary>
        private void CheckIsDeleteArea(Point outPoint)
        {
            Double left = MyArrangeContent.MyAutoArrangePanel.RelVector.X;
            Double right = MyArrangeContent.MyAutoArrangePanel.RelVector.X + MyArrangeContent.MyAutoArrangePanel.MyRectangle.Width;
            Double top = MyArrangeContent.MyAutoArrangePanel.RelVector.Y;
            Double bottom = MyArrangeContent.MyAutoArrangePanel.RelVector.Y + MyArrangeContent.MyAutoArrangePanel.MyRectangle.Height;

            if (outPoint.X > left && outPoint.X < right && outPoint.Y > top && outPoint.Y < bottom)
            {
                MyArrangeContent.MyAutoArrangePanel.ShowDelSytle(true);
                IsDeleteStatus = true;
            }
            else
            {
                MyArrangeContent.MyAutoArrangePanel.ShowDelSytle(false);
                IsDeleteStatus = false;
            }
        }

        /// <summary>
        /// EndPoint is recorded for OnClick. A release inside the delete rectangle removes the tile
        /// from the panel before the state is reset.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            EndPoint = e.GetPosition(MyArrangeContent);

            if (IsDeleteStatus)
            {
                MyArrangeContent.MyAutoArrangePanel.RemoveItem(this);
            }

            ResetStatus();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Floating icon window, reused across moves of one drag and null when no drag is in
        /// progress.
        /// </summary>
        private Window _dragdropWindow { get; set; }
        /// <summary>
        /// Builds the window once per drag: borderless, transparent, topmost, not activated and
        /// hidden from the taskbar. Every call, which means every drag move, replaces its content
        /// with a fresh 64x64 image and shows it again. In style mode the image uses the
        /// "{AppKey}Icon64" resource; in bitmap mode it uses MySource.
        /// </summary>
        private void CreateWindow()
        {
            if (_dragdropWindow == null)
            {
                _dragdropWindow = new Window();
                _dragdropWindow.WindowStyle = WindowStyle.None;
                _dragdropWindow.Width = 65;
                _dragdropWindow.Height = 65;
                _dragdropWindow.AllowsTransparency = true;
                _dragdropWindow.AllowDrop = false;
                _dragdropWindow.Background = null;
                _dragdropWindow.IsHitTestVisible = false;
                _dragdropWindow.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
                _dragdropWindow.Topmost = true;
                _dragdropWindow.ShowInTaskbar = false;
                _dragdropWindow.ShowActivated = false;
                _dragdropWindow.LayoutTransform = WindowManager.LayoutTransform;
                _dragdropWindow.SourceInitialized += (sender, args) =>
                {
                    var source = (HwndSource)PresentationSource.FromVisual(_dragdropWindow);
                    var helper = source.Handle;
                    //窗口穿透有关   
                    var extendedStyle = Win32.GetWindowLong(helper, Win32.GWL_EXSTYLE);
                    // Adding WS_EX_LAYERED and WS_EX_TRANSPARENT makes mouse input pass through
                    // the window to whatever lies beneath it, so it never intercepts the drag it
                    // follows.
                    Win32.SetWindowLong(helper, Win32.GWL_EXSTYLE, extendedStyle | Win32.WS_EX_LAYERED | Win32.WS_EX_TRANSPARENT);

                };
            }

            _dragdropWindow.Content = null;
            var _dragdropImg = new System.Windows.Controls.Image();
            _dragdropImg.Width = 64;
            _dragdropImg.Height = 64;
            _dragdropImg.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            _dragdropImg.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            if (isStyleModel)
            {
                _dragdropImg.SetResourceReference(FrameworkElement.StyleProperty, string.Format("{0}Icon64", this.AppKey));
            }
            else
            {
                _dragdropImg.Source = this.MySource;
            }

            var g = new Grid();
            g.Children.Add(_dragdropImg);
            _dragdropWindow.Content = g;
            _dragdropWindow.Show();
        }

        /// <summary>
        /// 销毁之前的窗口.
        /// </summary>
        public void DisposeWindow()
        {
            if (_dragdropWindow != null)
            {
                _dragdropWindow.Visibility = Visibility.Collapsed;
                _dragdropWindow.Close();
            }
            _dragdropWindow = null;
        }


        /// <summary>
        /// GetCursorPos reports screen coordinates; subtracting 32 centres the 64-pixel image on
        /// the cursor, so a cursor at (500,300) puts the window at (468,268). If the call fails,
        /// the window keeps its last position.
        /// </summary>
        private void MoveDragdropWindow(bool isDel = true)
        {
            CreateWindow();
            Win32.POINT p;
            if (!Win32.GetCursorPos(out p))
            {
                return;
            }

            _dragdropWindow.Left = p.X - 32;
            _dragdropWindow.Top = p.Y - 32;
        }


        /// <summary>
        /// Closes the floating window, restores full opacity and clears the delete highlight.
        /// ReArrange then snaps the tiles to their slots, the tile goes back to z-index 1 and the
        /// selection is cleared. Called on mouse up and when a drag leaves through the top of the
        /// panel.
        /// </summary>
        public void ResetStatus()
        {
            DisposeWindow();

            this.Opacity = 1;
            IsDeleteStatus = false;
            MyArrangeContent.MyAutoArrangePanel.ShowDelSytle(false);
            IsOnthisAreaDown = false;
            if (MyArrangeContent != null)
            {
                MyArrangeContent.ReArrange();
            }
            this.SetValue(Panel.ZIndexProperty, 1);
            IsOnthisAreaDown = false;
            MyArrangeContent.SelectedItem = null;
        }

        /// <summary>
        /// Clicks are raised only when press and release are close together: from (100,50), a
        /// release at (101,50) passes because X allows a difference of 1. A release at (100,51) is
        /// suppressed because Y requires a difference under 1.
        /// </summary>
        protected override void OnClick()
        {
            //增加移动时不执行
            if (Math.Abs(StartPoint.X - EndPoint.X) <= 1 &&
                Math.Abs(StartPoint.Y - EndPoint.Y) < 1)
            {
                base.OnClick();
            }


        }
        /// <summary>
        /// Defaults to resource-style icons; the constructor turns it off for extension apps.
        /// </summary>
        private bool isStyleModel = true;
    }

    /// <summary>
    /// Owns an HICON created from a GDI Bitmap. CreateBmpCursor hands it to
    /// CursorInteropHelper.Create to get a WPF Cursor, and ReleaseHandle destroys the icon and
    /// marks the handle invalid again. A handle value of -1 means invalid.
    /// </summary>
    internal class BitmapCursor : SafeHandle
    {
        public override bool IsInvalid
        {
            get { return handle == new IntPtr(-1); }
        }

        public static Cursor CreateBmpCursor(Bitmap cursorBitmap)
        {
            BitmapCursor intransparentBmpCursor = new BitmapCursor(cursorBitmap);
            return CursorInteropHelper.Create(intransparentBmpCursor);
        }

        [DllImport("user32")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Starts from the invalid value and owns the handle, so ReleaseHandle destroys the icon
        /// once GetHicon has stored a real one.
        /// </summary>
        protected BitmapCursor(Bitmap cursorBitmap)
            : base(new IntPtr(-1), true)
        {
            handle = cursorBitmap.GetHicon();
        }

        protected override bool ReleaseHandle()
        {
            bool destroyResult = DestroyIcon(handle);
            handle = new IntPtr(-1);
            return destroyResult;
        }
    }
}
