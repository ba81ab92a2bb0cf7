/*
 * Shows one app entry as a templated tile on a canvas. Its caption and icon style come from the
 * user's menu entry whose CubicRelation matches MyCubicRelation. A double click opens that app's
 * window, and a left-button drag moves the tile. A press records the pointer in canvas and item
 * coordinates, and the next move with the button held starts a blocking drag-drop with a
 * translucent adorner. Canvas DragOver events shift that adorner, and when the drop returns the
 * tile is placed where the pointer ended.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Documents;
using QuadeRia.Common.Helpers;
using QuadeRia.Controls;
using Cubic.GlobalInfo;
using Cubic.Wizard;

namespace Cubic.MyAppWindow
{
    public class MyApp2Item : Control
    {
        private Image myImage { get; set; }
        /// <summary>
        /// Set only by the constructor; it must be in place before the template is applied, since
        /// OnApplyTemplate and the double click look the key up.
        /// </summary>
        public string MyCubicRelation { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.myImage = this.GetTemplateChild("PART_IMAGE") as Image;

            // With no matching menu entry the caption is left untouched and the image style is
            // cleared.
            var sysmenu = GlobalContext.UserContext.MenuInfos.FirstOrDefault(x => x.CubicRelation == MyCubicRelation);

            if (sysmenu != null)
            {
                this.Caption = sysmenu.FuncName;
                // Type 9 entries share the resource key "ExchangeWebsiteIcon64". Other entries use
                // their key plus "Icon64", so relation "Orders" looks up "OrdersIcon64", resolved
                // dynamically from resources.
                if (sysmenu.FuncType == 9)
                {
                    this.myImage.SetResourceReference(Image.StyleProperty, string.Format("{0}Icon64", "ExchangeWebsite"));
                }
                else
                {
                    this.myImage.SetResourceReference(Image.StyleProperty, string.Format("{0}Icon64", this.MyCubicRelation));
                }
            }
            else
            {
                this.myImage.Style = null;
            }
        }

        static MyApp2Item()
        {
            // Caption binds two-way by default. The default style key is overridden so the style
            // for MyApp2Item supplies the template that holds PART_IMAGE.
            CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(MyApp2Item),
                                                           new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MyApp2Item), new FrameworkPropertyMetadata(typeof(MyApp2Item)));

        }

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public static readonly DependencyProperty CaptionProperty;

        #region 鼠标拖拽功能

        private Canvas myCanvas = null;
        private DragAdorner dragAdorner = null;
        /// <summary>
        /// Pointer on myCanvas at press time; drag offsets are measured from it.
        /// </summary>
        private Point ptMouseDown;
        /// <summary>
        /// Pointer inside the tile at press time, subtracted on drop so the grabbed point stays
        /// under the cursor.
        /// </summary>
        private Point itemDownPoint;

        /// <summary>
        /// Set by a press and cleared when a drag finishes, so one press starts at most one drag.
        /// </summary>
        bool inArea = false;

        public MyApp2Item(System.Windows.Controls.Canvas canvas, string cubicRelation)
        {
            this.MyCubicRelation = cubicRelation;
            myCanvas = canvas;
            this.Loaded += MyApp2Item_Loaded;
            this.Unloaded += MyApp2Item_Unloaded;
        }

        void MyApp2Item_Loaded(object sender, RoutedEventArgs e)
        {
            // DragOver is hooked only while loaded, so an unloaded tile does not stay attached to
            // the canvas. Every loaded tile gets the event, but only the one holding a dragAdorner
            // moves anything.
            myCanvas.DragOver += myCanvas_DragOver;          
        }
        void MyApp2Item_Unloaded(object sender, RoutedEventArgs e)
        {
            myCanvas.DragOver -= myCanvas_DragOver;
        }

        void myCanvas_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            e.Effects = DragDropEffects.Move;
            UpdateDragAdornerLocation();
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            this.inArea = true;
            ptMouseDown = MouseHelper.GetMousePosition(this.myCanvas);
            itemDownPoint = e.GetPosition(this);
            base.OnMouseDown(e);            
        }
          
        private void UpdateDragAdornerLocation()
        {
            if (dragAdorner != null)
            {
                Point ptCurrentMousePosition = MouseHelper.GetMousePosition(this.myCanvas);
                // Offset from the press point: a press at (100, 100) with the pointer now at (130,
                // 90) gives (30, -10).
                double leftOffset = ptCurrentMousePosition.X - ptMouseDown.X;
                double topOffset = ptCurrentMousePosition.Y - ptMouseDown.Y;
                dragAdorner.SetOffsets(leftOffset, topOffset);
            }
        }

        private void FinishDragOperation(Control draggedItem, AdornerLayer adornerLayer)
        {
            inArea = false;
            if (adornerLayer != null)
            {
                adornerLayer.Remove(dragAdorner);
                dragAdorner = null;
            }

            Point ptNewLocation = MouseHelper.GetMousePosition(this.myCanvas);
            double offsetX = ptNewLocation.X - ptMouseDown.X;
            double offsetY = ptNewLocation.Y - ptMouseDown.Y;

            if (offsetX < 0)
            {
                offsetX = 0;
            }
            else if (offsetX > WindowManager.MainWindow.ActualWidth)
            {
                offsetX = WindowManager.MainWindow.ActualWidth;
            }

            if (offsetY < 0)
            {
                offsetY = 0;
            }
            else
            {
                offsetY = WindowManager.MainWindow.ActualHeight;
            }

            // The left edge is the pointer minus the grab point. Dropping at (300, 200) after
            // grabbing at (10, 5) sets Left 290 and Top 195.
            this.SetValue(Canvas.LeftProperty, ptNewLocation.X - itemDownPoint.X);
            this.SetValue(Canvas.TopProperty, ptNewLocation.Y - itemDownPoint.Y);
        }

        private AdornerLayer InitializeAdornerLayer()
        {
            // The adorner paints this tile at its own size, unstretched, at 70% opacity.
            VisualBrush elBrush = new VisualBrush(this);
            elBrush.Stretch = Stretch.None;
            dragAdorner = new DragAdorner(this, this.RenderSize, elBrush);
            dragAdorner.Opacity = 0.7;

            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this);
            adornerLayer.Add(dragAdorner);
            return adornerLayer;
        }


        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (this.inArea)
                {
                    AdornerLayer adornerLayer = InitializeAdornerLayer();
                    DragDropEffects dragDropEffects = DragDropEffects.Move | DragDropEffects.Link;
                    // DoDragDrop blocks until the drop or cancel. FinishDragOperation then removes
                    // the adorner and moves the tile either way.
                    DragDrop.DoDragDrop(this, this, dragDropEffects);
                    this.FinishDragOperation(this, adornerLayer);
                }
            }
            base.OnMouseMove(e);
        }
        #endregion

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            WindowBase window = null;

            var itemInfo = GlobalContext.UserContext.MenuInfos.FirstOrDefault(x => x.CubicRelation == this.MyCubicRelation);
            if (itemInfo == null)
            {
                return;
            }

            // Read-only entries ('Y') get a warning and no window. CreateWindowByKey may also
            // return null, and then nothing opens.
            if (itemInfo.IsReadOnly == 'Y')
            {
                MessageBox.Show("您没有该功能的授权，如需使用请联系客服！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }


            window = WindowManager.WindowCreator.CreateWindowByKey(this.MyCubicRelation);

            if (window != null)
            {
                window.ShowMDI(WindowManager.MDIClient);
            }

            base.OnMouseDoubleClick(e);
        }
    }
}
