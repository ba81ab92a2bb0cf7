/*
 * Implements a chart overlay on which the user draws, selects, drags and deletes annotation graphs
 * (GraphBase), and stores each graph's anchor points as GRAPHICINFO rows keyed by stock ID and
 * period. A non-None GraphToolType makes GraphicCanvas_GraphToolTypeChanged create a DrawingGraph.
 * The canvas mouse handlers then fill Pos0, Pos1 and Pos2 in order from CursorXValue and
 * CursorYValue. Resetting the tool to None inserts the row. The three handle rectangles Pos0..Pos2
 * mark the selected graph's anchors; dragging a handle or the whole graph rewrites the row when
 * the button is released. Graphs, SelectedGraph, DrawingGraph and mouse capture are shared by
 * every handler, and a DataSourceChanged reloads the whole list from the database.
 */
using BLToolkit.Data.Linq;
using Cubic.TechnicalAnalysis.DBModels;
using Cubic.TechnicalAnalysis.Graph;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Formula;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// GraphicCanvas.xaml 的交互逻辑
    /// </summary>
    public partial class GraphicCanvas : ControlBase
    {
        #region Properties
        /// <summary>
        ///  FormulaDataContext 依赖属性
        /// </summary>
        public static readonly DependencyProperty FormulaDataContextProperty =
                DependencyProperty.Register(
                    "FormulaDataContext",
                    typeof(FormulaDataContext),
                    typeof(GraphicCanvas),
                    new FrameworkPropertyMetadata(
                        null,
                        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                        Cubic.Wizard.ControlBase.DefaultPropertyChangedCallback)
                );
        /// <summary>
        /// 数据上下文
        /// </summary>
        public FormulaDataContext FormulaDataContext
        {
            get
            {
                return (FormulaDataContext)GetValue(FormulaDataContextProperty);
            }
            set
            {
                SetValue(FormulaDataContextProperty, value);
            }
        }
        /// <summary>
        /// FormulaDataContext触发器
        /// </summary>
        public event PropertyChangedHandler FormulaDataContextChanged;

        /// <summary>
        ///  CursorXValue 依赖属性
        /// </summary>
        public static readonly DependencyProperty CursorXValueProperty =
                DependencyProperty.Register(
                    "CursorXValue",
                    typeof(int),
                    typeof(GraphicCanvas),
                    new FrameworkPropertyMetadata(
                        default(int),
                        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                        delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
                        {
                        })
                );
        /// <summary>
        /// 监控指量。X坐标。价格 Y 坐标
        /// </summary>
        public int CursorXValue
        {
            // Read as an index into FormulaDataContext.DataView, so it counts from the first
            // visible bar; adding DataViewInfo.Start gives the absolute series index kept in
            // GraphicLinePosition.X. For example, Start 200 and CursorXValue 10 store X = 210.
            get
            {
                return (int)GetValue(CursorXValueProperty);
            }
            set
            {
                SetValue(CursorXValueProperty, value);
            }
        }

        /// <summary>
        ///  CursorYValue 依赖属性
        /// </summary>
        public static readonly DependencyProperty CursorYValueProperty =
                DependencyProperty.Register(
                    "CursorYValue",
                    typeof(double),
                    typeof(GraphicCanvas),
                    new FrameworkPropertyMetadata(
                        0d,
                        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                        Cubic.Wizard.ControlBase.DefaultPropertyChangedCallback)
                );
        /// <summary>
        /// 价格 Y 坐标
        /// </summary>
        public double CursorYValue
        {
            // Holds a value in price units, not pixels. It is copied unchanged into
            // GraphicLinePosition.Y and converted to pixels only in
            // GraphicCanvas_SelectedGraphChanged through MaxYValue and TransPositionScale.
            get
            {
                return (double)GetValue(CursorYValueProperty);
            }
            set
            {
                SetValue(CursorYValueProperty, value);
            }
        }
        /// <summary>
        /// CursorYValue触发器
        /// </summary>
        public event PropertyChangedHandler CursorYValueChanged;

        /// <summary>
        ///  SelectedGraph 依赖属性
        /// </summary>
        public static readonly DependencyProperty SelectedGraphProperty =
                DependencyProperty.Register(
                    "SelectedGraph",
                    typeof(GraphBase),
                    typeof(GraphicCanvas),
                    new FrameworkPropertyMetadata(
                        default(GraphBase),
                        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                        Cubic.Wizard.ControlBase.DefaultPropertyChangedCallback)
                );
        /// <summary>
        /// 已经选择的图形
        /// </summary>
        public GraphBase SelectedGraph
        {
            // OnInitializeData hooks SelectedGraphChanged to GraphicCanvas_SelectedGraphChanged,
            // which refreshes the IsSelected flags and moves the handle rectangles to this graph's
            // anchors.
            get
            {
                return (GraphBase)GetValue(SelectedGraphProperty);
            }
            set
            {
                SetValue(SelectedGraphProperty, value);
            }
        }
        /// <summary>
        ///  SelectedGraph 触发器
        /// </summary>
        public event PropertyChangedHandler SelectedGraphChanged;

        /// <summary>
        ///  DrawingGraph 依赖属性
        /// </summary>
        public static readonly DependencyProperty DrawingGraphProperty =
                DependencyProperty.Register(
                    "DrawingGraph",
                    typeof(GraphBase),
                    typeof(GraphicCanvas),
                    new FrameworkPropertyMetadata(
                        default(GraphBase),
                        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                        Cubic.Wizard.ControlBase.DefaultPropertyChangedCallback)
                );
        /// <summary>
        /// 正在画图
        /// </summary>
        public GraphBase DrawingGraph
        {
            // Non-null only while a drawing tool is active. GraphicCanvas_GraphToolTypeChanged
            // creates it and clears it on None, and a right button release clears it as well. Its
            // SelectedPos says which anchor the next mouse step fills: 0, then 1, then 2.
            get
            {
                return (GraphBase)GetValue(DrawingGraphProperty);
            }
            set
            {
                SetValue(DrawingGraphProperty, value);
            }
        }

        /// <summary>
        ///  DrawingGraph 触发器
        /// </summary>
        public event PropertyChangedHandler DrawingGraphChanged;

        /// <summary>
        ///  CanvasInfo 依赖属性
        /// </summary>
        public static readonly DependencyProperty CanvasInfoProperty =
                DependencyProperty.Register(
                    "CanvasInfo",
                    typeof(CanvasInfo),
                    typeof(GraphicCanvas),
                    new FrameworkPropertyMetadata(
                        default(CanvasInfo),
                        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                        DefaultPropertyChangedCallback)
                );
        /// <summary>
        /// 图形班布局信息
        /// </summary>
        public CanvasInfo CanvasInfo
        {
            // Supplies the pixel geometry used in every conversion here: XAxisInfo.PerWidth is the
            // pixels per bar, YAxisInfo.TransPositionScale is the pixels per price unit, and
            // MaxYValue, Top and HeaderHeight place the plot area.
            get
            {
                return (CanvasInfo)GetValue(CanvasInfoProperty);
            }
            set
            {
                SetValue(CanvasInfoProperty, value);
            }
        }
        /// <summary>
        ///  CanvasInfo 触发器
        /// </summary>
        public event PropertyChangedHandler CanvasInfoChanged;

        /// <summary>
        ///  GraphToolType 依赖属性
        /// </summary>
        public static readonly DependencyProperty GraphToolTypeProperty =
                DependencyProperty.Register(
                    "GraphToolType",
                    typeof(GraphType),
                    typeof(GraphicCanvas),
                    new FrameworkPropertyMetadata(
                        GraphType.None,
                        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                        DefaultPropertyChangedCallback)
                );
        /// <summary>
        /// 指定绘图类型。
        /// </summary>
        [AutoTrigger("GraphToolType", AutoTriggerMode.TwoWay)]
        public GraphType GraphToolType
        {
            // None ends drawing and stores the drawn graph, Delete removes the selected graph, and
            // any other value starts a new drawing; GraphicCanvas_GraphToolTypeChanged acts on
            // each case.
            get
            {
                return (GraphType)GetValue(GraphToolTypeProperty);
            }
            set
            {
                SetValue(GraphToolTypeProperty, value);
            }
        }
        /// <summary>
        ///  GraphToolType 触发器
        /// </summary>
        public event PropertyChangedHandler GraphToolTypeChanged;
        #endregion

        #region Fields
        /// <summary>
        /// Every graph whose visual is on GraphCanvas. Each add and remove below changes this list
        /// and GraphCanvas.Children together, so the two stay in step.
        /// </summary>
        protected List<GraphBase> Graphs=new List<GraphBase>();

        #region Local
        /// <summary>
        /// Loaded in the constructor; it stays null in design mode or off the main thread, and then
        /// drawing mode shows the default cursor.
        /// </summary>
        private Cursor PenCursor;
        /// <summary>
        /// Start of a whole-graph drag, in this control's coordinates. OnMouseMove moves it forward
        /// only by the whole bars and price units it actually applied, so the leftover pixels carry
        /// over into the next move.
        /// </summary>
        System.Windows.Point MouseMoveStartPoint = new System.Windows.Point();
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// New一个GraphicCanvas对象
        /// </summary>
        public GraphicCanvas()
        {
            this.InitializeComponent();

            // In the designer, or when built off the UI thread, the resource load below is
            // skipped.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            // The pen cursor comes from an application resource stream rather than from a file on
            // disk.
            var streamResourceInfo = Application.GetResourceStream(XamlHelper.GetRelativeUri("TechnicalAnalysis/Icons/pen.cur", UriKind.Relative));

            PenCursor = new Cursor(streamResourceInfo.Stream);
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// The data-context and selection handlers run once at once so that the current values take
        /// effect. GraphToolTypeChanged is only subscribed, so the starting None value never
        /// reaches the branch that inserts a row.
        /// </summary>
        protected override void OnInitializeData()
        {
            base.OnInitializeData();
            FormulaDataContextChanged += GraphicCanvas_FormulaDataContextChanged;
            GraphicCanvas_FormulaDataContextChanged();
            SelectedGraphChanged += GraphicCanvas_SelectedGraphChanged;
            GraphicCanvas_SelectedGraphChanged();
            GraphToolTypeChanged += GraphicCanvas_GraphToolTypeChanged;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Pos0..Pos2 are the drag handles for the selected graph's anchors; each one's string
            // Tag "0", "1" or "2" tells the handlers which position it edits.
            var pos = new[] { Pos0, Pos1, Pos2 };
            foreach (var item in pos)
            {
                item.MouseLeftButtonDown += Pos_MouseLeftButtonDown;
                item.MouseMove += Pos_MouseMove;
                item.MouseLeftButtonUp += Pos_MouseLeftButtonUp;
            }
        }

        /// <summary>
        /// Ends a handle drag. The selected graph's new positions are written to its row as "X:Y"
        /// with Y rounded to five places, so X 210 and Y 45.1234567 become "210:45.12346". Capture
        /// is released even when nothing is selected.
        /// </summary>
        private void Pos_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (CanvasInfo == null || FormulaDataContext == null) return;
            Rectangle rect = sender as Rectangle;
            if (rect == null)
            {
                return;
            }

            // Only the handle that took capture in Pos_MouseLeftButtonDown can end the drag; a
            // release over another handle is ignored.
            if (Mouse.Captured != rect)
                return;

            if (SelectedGraph != null)
            {
                using (GlobalInfo.GlobalContext.UserContext.UserDB.GetConnection())
                {
                    int id = SelectedGraph.Id;
                    // The row is matched by SequenceNo equal to the graph's Id. If no row matches,
                    // nothing is written, but the capture is still released.
                    GRAPHICINFO gPxX = GRAPHICINFO.Records.FirstOrDefault(x => x.SequenceNo == id);
                    if (gPxX != null)
                    {
                        if (SelectedGraph.Pos0 != null)
                        { gPxX.Pos0 = string.Format("{0}:{1}", SelectedGraph.Pos0.X, Math.Round(SelectedGraph.Pos0.Y, 5)); }
                        if (SelectedGraph.Pos1 != null)
                        { gPxX.Pos1 = string.Format("{0}:{1}", SelectedGraph.Pos1.X, Math.Round(SelectedGraph.Pos1.Y, 5)); }
                        if (SelectedGraph.Pos2 != null)
                        { gPxX.Pos2 = string.Format("{0}:{1}", SelectedGraph.Pos2.X, Math.Round(SelectedGraph.Pos2.Y, 5)); }
                        gPxX.Update();
                    }
                }

                e.Handled = true;
            }

            Mouse.Capture(null);
        }

        /// <summary>
        /// Moves a handle while it is dragged. The handle snaps to the centre of the bar under the
        /// cursor: CursorXValue 10 with PerWidth 8 gives X = (10 + 0.5) * 8 = 84. Y follows the
        /// mouse freely.
        /// </summary>
        private void Pos_MouseMove(object sender, MouseEventArgs e)
        {
            if (CanvasInfo == null || FormulaDataContext == null)
                return;

            Rectangle rect = sender as Rectangle;
            if (rect == null)
            {
                return;
            }

            if ((Mouse.Captured != rect) ||
                (e.LeftButton != MouseButtonState.Pressed) ||
                SelectedGraph == null ||
                this.CanvasInfo == null)
                return;

            Point point = e.GetPosition(GraphCanvas);
            point.X = (CursorXValue + 0.5) * CanvasInfo.XAxisInfo.PerWidth;

            Canvas.SetLeft(rect, point.X - rect.ActualWidth / 2);
            Canvas.SetTop(rect, point.Y - rect.ActualHeight / 2);

            // The stored position comes from the cursor values, not from the mouse point; DateTime
            // is read from the visible DataView at the same relative index.
            var gpos = new GraphicLinePosition
            {
                X = CursorXValue + FormulaDataContext.DataViewInfo.Start,
                DateTime = FormulaDataContext.DataView[CursorXValue].DateTime,
                Y = CursorYValue
            };
            // The handle's Tag picks which anchor is replaced; a tag other than "0", "1" or "2"
            // changes nothing, but the graph is still redrawn.
            if (rect.Tag as String == "0")
            { SelectedGraph.Pos0 = gpos; }
            else if (rect.Tag as String == "1")
            { SelectedGraph.Pos1 = gpos; }
            else if (rect.Tag as String == "2")
            { SelectedGraph.Pos2 = gpos; }
            // Redrawing first and then re-running the selection refresh puts all three handles
            // back on the graph's new anchor pixels.
            SelectedGraph.Draw(CanvasInfo);
            GraphicCanvas_SelectedGraphChanged();
        }

        /// <summary>
        /// Starts a handle drag only if nothing holds capture yet, so a handle press during a
        /// drawing, when the canvas has capture, is ignored.
        /// </summary>
        private void Pos_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (CanvasInfo == null || FormulaDataContext == null)
                return;
            Rectangle rect = sender as Rectangle;
            if (rect == null)
            {
                return;
            }

            if (Mouse.Captured != null || SelectedGraph == null)
                return;

            Mouse.Capture(rect);
            // Marking the press handled keeps this control's OnMouseLeftButtonDown from running
            // its hit-test selection and whole-graph drag for the same click.
            e.Handled = true;
        }

        /// <summary>
        /// Clips drawing to the plot area below the header. With Rect.Top 0, Rect.Height 300 and
        /// HeaderHeight 20, the clip runs from y 20 to 300, spanning XAxisInfo.Left and Width. When
        /// the canvas is shorter than the header, the default clip is used, so the height is never
        /// negative.
        /// </summary>
        protected override Geometry GetLayoutClip(System.Windows.Size layoutSlotSize)
        {
            if (CanvasInfo != null && FormulaDataContext != null
                && !(CanvasInfo.Rect.Height < CanvasInfo.YAxisInfo.HeaderHeight))
            {
                RectangleGeometry rect = new RectangleGeometry(
                    new Rect(
                        CanvasInfo.XAxisInfo.Left,
                        CanvasInfo.Rect.Top + CanvasInfo.YAxisInfo.HeaderHeight,
                        CanvasInfo.XAxisInfo.Width,
                        CanvasInfo.Rect.Height - CanvasInfo.YAxisInfo.HeaderHeight));
                return rect;
            }
            return base.GetLayoutClip(layoutSlotSize);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Taking keyboard focus lets OnPreviewKeyDown see Delete and Escape after a click on
            // the chart.
            base.Focus();
            if (this.CanvasInfo == null || FormulaDataContext == null || FormulaDataContext.DataView == null) return;

            if (DrawingGraph != null)
            {
                // The first click of a drawing sets Pos0, puts the new graph on the canvas and in
                // Graphs, selects it and captures the mouse. For graphs with two or more anchors,
                // the next point to fill becomes Pos1.
                if (DrawingGraph.SelectedPos == 0 && Mouse.Captured == null)
                {
                    DrawingGraph.Pos0 = new GraphicLinePosition
                    {
                        X = CursorXValue + FormulaDataContext.DataViewInfo.Start,
                        DateTime = FormulaDataContext.DataView[CursorXValue].DateTime,
                        Y = CursorYValue
                    };
                    if (DrawingGraph.PositionCount > 1)
                    {
                        DrawingGraph.SelectedPos = 1;
                    }
                    GraphCanvas.Children.Add(DrawingGraph.Graph);
                    DrawingGraph.DataContext = FormulaDataContext;
                    Graphs.Add(DrawingGraph);
                    SelectedGraph = DrawingGraph;
                    Mouse.Capture(this);
                    e.Handled = true;
                }
                else
                    if (DrawingGraph.PositionCount >= 2 && DrawingGraph.SelectedPos == 2 && Mouse.Captured == this)
                    {
                        DrawingGraph.Pos2 = new GraphicLinePosition
                                {
                                    X = CursorXValue + FormulaDataContext.DataViewInfo.Start,
                                    DateTime = FormulaDataContext.DataView[CursorXValue].DateTime,
                                    Y = CursorYValue
                                };
                        DrawingGraph.Draw(CanvasInfo);
                        SelectedGraph = DrawingGraph;
                        // Setting the tool back to None is what stores the new graph: the None
                        // branch of GraphicCanvas_GraphToolTypeChanged inserts its row and clears
                        // DrawingGraph.
                        GraphToolType = GraphType.None;
                        Mouse.Capture(null);
                        e.Handled = true;
                    }
            }
            else
            {
                // With no drawing active, a click selects a graph by hit test. The walk climbs
                // parents until it reaches an element whose Tag holds a GraphBase, which is how
                // graph visuals are tagged; a click on empty space clears the selection.
                IInputElement element = GraphCanvas.InputHitTest(e.GetPosition(GraphCanvas));
                if (element != null)
                {
                    FrameworkElement ui = element as FrameworkElement;
                    while (ui != null && !(ui.Tag is GraphBase))
                    {
                        ui = ui.TryFindParentWPF<FrameworkElement>();
                    }
                    if (ui != null && ui.Tag is GraphBase)
                    {
                        SelectedGraph = ui.Tag as GraphBase;
                    }
                    else
                    {
                        SelectedGraph = null;
                    }
                }
                else
                {
                    SelectedGraph = null;
                }

                // Recording the start point and capturing here begins a whole-graph drag, which
                // OnMouseMove carries on.
                if (SelectedGraph != null)
                {
                    MouseMoveStartPoint = e.GetPosition(this);
                    Mouse.Capture(this);
                    e.Handled = true;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Every case below needs this control to hold capture, which a drawing click or the
            // selection of a graph provides.
            if (this.CanvasInfo == null || FormulaDataContext == null || Mouse.Captured != this)
                return;
            // A one-point graph is rubber-banded: Pos0 follows the cursor from the first press
            // until the release in OnMouseLeftButtonUp finishes it.
            if (DrawingGraph != null && DrawingGraph.SelectedPos == 0 && DrawingGraph.PositionCount == 1)
            {
                DrawingGraph.Pos0 = new GraphicLinePosition
                {
                    X = CursorXValue + FormulaDataContext.DataViewInfo.Start,
                    DateTime = FormulaDataContext.DataView[CursorXValue].DateTime,
                    Y = CursorYValue
                };
                DrawingGraph.Draw(CanvasInfo);
                e.Handled = true;
            }
            else
                if (DrawingGraph != null && DrawingGraph.SelectedPos > 0 && DrawingGraph.PositionCount >= 2)
                {
                    if (FormulaDataContext == null)
                        return;
                    // While the first press is held, Pos1 follows the cursor, so a two-point line
                    // stretches from Pos0 to the pointer.
                    if (DrawingGraph.SelectedPos == 1 && e.LeftButton == MouseButtonState.Pressed)
                    {
                        DrawingGraph.Pos1 = new GraphicLinePosition
                        {
                            X = CursorXValue + FormulaDataContext.DataViewInfo.Start,
                            DateTime = FormulaDataContext.DataView[CursorXValue].DateTime,
                            Y = CursorYValue
                        };
                        DrawingGraph.Draw(CanvasInfo);
                        GraphicCanvas_SelectedGraphChanged();
                        e.Handled = true;
                        return;
                    }
                    else if (DrawingGraph.SelectedPos == 2 && e.LeftButton != MouseButtonState.Pressed)
                    {
                        DrawingGraph.Pos2 = new GraphicLinePosition
                        {
                            X = CursorXValue + FormulaDataContext.DataViewInfo.Start,
                            DateTime = FormulaDataContext.DataView[CursorXValue].DateTime,
                            Y = CursorYValue
                        };
                        DrawingGraph.Draw(CanvasInfo);
                        GraphicCanvas_SelectedGraphChanged();
                        e.Handled = true;
                        return;
                    }
                }
                else
                    if (SelectedGraph != null && DrawingGraph == null && e.LeftButton == MouseButtonState.Pressed && Mouse.Captured == this)
                    {
                        Point point = e.GetPosition(this);
                        // Converts the pixels moved to whole bars: 20 px at PerWidth 8 is 2.5, and
                        // Math.Round's default midpoint rounding gives 2.
                        int x = (int)Math.Round((point.X - MouseMoveStartPoint.X) / this.CanvasInfo.XAxisInfo.PerWidth, 0);
                        // Converts the vertical pixels to price units: 30 px at TransPositionScale
                        // 10 is 3. It is subtracted below because screen Y grows downward while
                        // price grows upward.
                        double y = (point.Y - MouseMoveStartPoint.Y) / this.CanvasInfo.YAxisInfo.TransPositionScale;
                        var poss = new List<GraphicLinePosition> { SelectedGraph.Pos0, SelectedGraph.Pos1, SelectedGraph.Pos2 };
                        // If any anchor would leave the range 0 to DataSource.Count - 1, the whole
                        // horizontal shift is dropped for this move, so the shape keeps its form.
                        // The vertical shift still applies.
                        foreach (var item in poss)
                        {
                            if (item != null)
                            {
                                if (item.X + x < 0 || item.X + x > FormulaDataContext.DataSource.Count - 1)
                                {
                                    x = 0;
                                }
                            }
                        }

                        var poss1 = new List<GraphicLinePosition> { SelectedGraph.Pos0, SelectedGraph.Pos1, SelectedGraph.Pos2 };
                        foreach (var item in poss1)
                        {
                            if (item != null)
                            {
                                item.X += x;
                                item.Y -= y;
                                // DateTime is looked up by absolute index in the full DataSource,
                                // not in the visible DataView used elsewhere.
                                item.DateTime = FormulaDataContext.DataSource[item.X].DateTime;
                            }
                        }
                        SelectedGraph.Draw(CanvasInfo);
                        GraphicCanvas_SelectedGraphChanged();
                        // Only the applied part of the shift moves the start point: with 20 px,
                        // PerWidth 8 and x = 2, it moves 16 px and the 4 px left over count
                        // towards the next move. When x was dropped, the start point stays and the
                        // travel keeps adding up.
                        MouseMoveStartPoint.X += x * this.CanvasInfo.XAxisInfo.PerWidth;
                        MouseMoveStartPoint.Y += y * this.CanvasInfo.YAxisInfo.TransPositionScale;
                        e.Handled = true;
                    }
        }

        /// <summary>
        /// Handles the release for both a drawing and a drag, then writes the selected graph's
        /// positions to its row.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (this.CanvasInfo == null || FormulaDataContext == null || Mouse.Captured != this) return;
            if (DrawingGraph != null)
            {
                // Releasing the first press of a two- or three-point graph fixes Pos1 and moves on
                // to Pos2.
                if (DrawingGraph.PositionCount >= 2 && DrawingGraph.SelectedPos == 1)
                {
                    DrawingGraph.Pos1 = new GraphicLinePosition
                    {
                        X = CursorXValue + FormulaDataContext.DataViewInfo.Start,
                        DateTime = FormulaDataContext.DataView[CursorXValue].DateTime,
                        Y = CursorYValue
                    };
                    DrawingGraph.SelectedPos = 2;
                    GraphicCanvas_SelectedGraphChanged();
                }
                // Graphs with one or two anchors finish at release. A three-point graph keeps
                // capture here so that the next click in OnMouseLeftButtonDown can fix Pos2.
                if (DrawingGraph.PositionCount <= 2)
                {
                    DrawingGraph.Draw(CanvasInfo);
                    SelectedGraph = DrawingGraph;
                    GraphToolType = GraphType.None;
                    Mouse.Capture(null);

                }
                e.Handled = true;
            }

            if (SelectedGraph != null)
            {
                using (GlobalInfo.GlobalContext.UserContext.UserDB.GetConnection())
                {
                    int id = SelectedGraph.Id;
                    // Updates only an existing row matched by SequenceNo; if nothing matches,
                    // nothing is written.
                    GRAPHICINFO gPxX = GRAPHICINFO.Records.FirstOrDefault(x => x.SequenceNo == id);
                    if (gPxX != null)
                    {
                        if (SelectedGraph.Pos0 != null)
                        { gPxX.Pos0 = string.Format("{0}:{1}", SelectedGraph.Pos0.X, Math.Round(SelectedGraph.Pos0.Y, 5)); }
                        if (SelectedGraph.Pos1 != null)
                        { gPxX.Pos1 = string.Format("{0}:{1}", SelectedGraph.Pos1.X, Math.Round(SelectedGraph.Pos1.Y, 5)); }
                        if (SelectedGraph.Pos2 != null)
                        { gPxX.Pos2 = string.Format("{0}:{1}", SelectedGraph.Pos2.X, Math.Round(SelectedGraph.Pos2.Y, 5)); }
                        gPxX.Update();
                    }
                }

                e.Handled = true;
            }

            // A whole-graph drag ends here; capture during a drawing is left to the drawing logic
            // above.
            if (SelectedGraph != null && DrawingGraph == null && Mouse.Captured == this)
            {
                Mouse.Capture(null);
            }
        }

        /// <summary>
        /// Acts only while drawing. After the first click, SelectedGraph is the graph being drawn,
        /// so this removes it from the database, the canvas and Graphs; before that click, it only
        /// clears the selection.
        /// </summary>
        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonDown(e);
            if (DrawingGraph != null)
            {
                if (SelectedGraph != null)
                {
                    using (GlobalInfo.GlobalContext.UserContext.UserDB.GetConnection())
                    {
                        int id = SelectedGraph.Id;
                        GRAPHICINFO.Records.Delete(x => x.SequenceNo == id);
                    }
                    GraphCanvas.Children.Remove(SelectedGraph.Graph);
                    Graphs.Remove(SelectedGraph);
                }
                SelectedGraph = null;
                e.Handled = true;
            }
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);
            if (DrawingGraph != null)
            {
                // DrawingGraph is cleared before the tool is reset to None, so the None branch of
                // GraphicCanvas_GraphToolTypeChanged finds no drawing and inserts no row for the
                // cancelled graph.
                DrawingGraph = null;
                GraphToolType = GraphType.None;
                if (Mouse.Captured == this)
                {
                    Mouse.Capture(null);
                }
                e.Handled = true;
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            // Delete first resets any active tool. With DrawingGraph still set, the None branch
            // stores the graph drawn so far and gives it an Id; the code below then deletes the
            // selected graph's row, its visual and its list entry.
            if ((e.Key == Key.Delete))
            {
                if (DrawingGraph != null)
                {
                    GraphToolType = GraphType.None;
                }
                if (SelectedGraph != null)
                {
                    using (GlobalInfo.GlobalContext.UserContext.UserDB.GetConnection())
                    {
                        int id = SelectedGraph.Id;
                        GRAPHICINFO.Records.Delete(x => x.SequenceNo == id);
                    }
                    GraphCanvas.Children.Remove(SelectedGraph.Graph);
                    Graphs.Remove(SelectedGraph);
                    SelectedGraph = null;
                    e.Handled = true;
                }
                if (Mouse.Captured == this)
                {
                    Mouse.Capture(null);
                }
            }
            else if (e.Key == Key.Escape)
            {
                if (DrawingGraph != null)
                {
                    GraphToolType = GraphType.None;
                }
                if (Mouse.Captured == this)
                {
                    Mouse.Capture(null);
                }
                e.Handled = true;
            }
        }
        /// <summary>
        /// Losing keyboard focus clears the selection, unless focus moves to a Button whose content
        /// text equals the literal below; that way a command issued from that button still finds
        /// SelectedGraph.
        /// </summary>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            if (e.NewFocus is Button && 
                (e.NewFocus as Button).Content != null &&
                (e.NewFocus as Button).Content.ToString() == "删")
            {
                return;
            }
            SelectedGraph = null;
        }
        #endregion

        #region Methods
        /// <summary>
        /// 重新绘图
        /// </summary>
        public void ReDraw()
        {
            if (this.CanvasInfo == null || FormulaDataContext == null) return;
            foreach (var item in Graphs.Where(x => x.Graph != null && x.Graph.Parent == null))
            {
                item.DataContext = FormulaDataContext;
                GraphCanvas.Children.Add(item.Graph);
            }
            foreach (UIElement child in GraphCanvas.Children)
            {
                if (child is FrameworkElement && (child as FrameworkElement).Tag is GraphBase)
                {
                    GraphBase graph = (child as FrameworkElement).Tag as GraphBase;
                    graph.Draw(CanvasInfo);
                }
            }
            GraphicCanvas_SelectedGraphChanged();
        }
        #endregion

        /// <summary>
        /// Reacts to a tool change. None stores any pending drawing and leaves drawing mode, Delete
        /// removes the selected graph, and any other type starts a new DrawingGraph.
        /// </summary>
        private void GraphicCanvas_GraphToolTypeChanged()
        {
            if (GraphToolType == GraphType.None)
            {
                if (DrawingGraph != null && DrawingGraph.GraphType != GraphType.None)
                {
                    using (GlobalInfo.GlobalContext.UserContext.UserDB.GetConnection())
                    {
                        // The row is keyed by the same period and stock ID strings that
                        // FormulaDataContext_DataSourceChanged filters on, so the graph reloads
                        // whenever that symbol and period are shown.
                        GRAPHICINFO gPxX =
                                new GRAPHICINFO
                                {
                                    GraphicType = DrawingGraph.GraphType.ToString(),
                                    Period = FormulaDataContext.DataSource.Period.ToString(),
                                    ServerCode = FormulaDataContext.DataSource.StkID
                                };
                        if (DrawingGraph.Pos0 != null)
                        { gPxX.Pos0 = string.Format("{0}:{1}", DrawingGraph.Pos0.X, Math.Round(DrawingGraph.Pos0.Y, 5)); }
                        if (DrawingGraph.Pos1 != null)
                        { gPxX.Pos1 = string.Format("{0}:{1}", DrawingGraph.Pos1.X, Math.Round(DrawingGraph.Pos1.Y, 5)); }
                        if (DrawingGraph.Pos2 != null)
                        { gPxX.Pos2 = string.Format("{0}:{1}", DrawingGraph.Pos2.X, Math.Round(DrawingGraph.Pos2.Y, 5)); }
                        // InsertWithIdentity returns the new key, and it becomes the graph's Id;
                        // later updates and deletes find the row by matching it against
                        // SequenceNo.
                        DrawingGraph.Id = gPxX.InsertWithIdentity();
                    }
                }
                // A null Background makes empty canvas areas non-hit-testable again; the
                // Transparent brush set when drawing starts makes the whole area take clicks.
                Background = null;
                DrawingGraph = null;
                Cursor = null;
            }
            else
                if (GraphToolType == GraphType.Delete)
                {
                    // Resetting to None during a Delete runs the None branch first, which stores
                    // and clears the pending drawing before the selected graph is removed.
                    if (DrawingGraph != null)
                    {
                        GraphToolType = GraphType.None;
                    }
                    if (SelectedGraph != null)
                    {
                        using (GlobalInfo.GlobalContext.UserContext.UserDB.GetConnection())
                        {
                            int id = SelectedGraph.Id;
                            GRAPHICINFO.Records.Delete(x => x.SequenceNo == id);
                        }
                        GraphCanvas.Children.Remove(SelectedGraph.Graph);
                        Graphs.Remove(SelectedGraph);
                        SelectedGraph = null;
                    }
                    if (Mouse.Captured == this)
                    {
                        Mouse.Capture(null);
                    }
                }
                else
                {
                    // The factory picks the graph class from the tool type. If it returns null,
                    // the selection, background and cursor stay as they were.
                    DrawingGraph = GraphFactory.CreateGraph(GraphToolType);
                    if (DrawingGraph != null)
                    {
                        DrawingGraph.IsSelected = false;
                        DrawingGraph.SelectedPos = 0;
                        SelectedGraph = null;
                        Background = Brushes.Transparent;
                        Cursor = PenCursor;
                    }
                }
        }

        /// <summary>
        /// Sets each graph's IsSelected flag to match SelectedGraph and redraws only the graphs
        /// whose flag changed. Then it places one handle on each anchor the selected graph uses.
        /// </summary>
        private void GraphicCanvas_SelectedGraphChanged()
        {
            if (this.CanvasInfo == null || FormulaDataContext == null) return;
            foreach (var item in Graphs)
            {
                if (item.IsSelected != (item == SelectedGraph))
                {
                    item.IsSelected = (item == SelectedGraph);
                    item.Draw(this.CanvasInfo);
                }
            }

            #region 画图操作辅助点
            double top = this.CanvasInfo.YAxisInfo.Top;
            double perWidth = this.CanvasInfo.XAxisInfo.PerWidth;
            double yv = this.CanvasInfo.YAxisInfo.TransPositionScale;
            double maxYv = this.CanvasInfo.YAxisInfo.MaxYValue;
            // The plot rectangle excludes the header strip at the top and the Y-axis strip at the
            // right; handles outside it are faded.
            Rect rect = new Rect(this.CanvasInfo.Rect.Left,
                                this.CanvasInfo.YAxisInfo.HeaderHeight,
                                this.CanvasInfo.Rect.Width - this.CanvasInfo.YAxisInfo.Width,
                                this.CanvasInfo.Rect.Height - this.CanvasInfo.YAxisInfo.HeaderHeight);

            if (SelectedGraph == null || this.CanvasInfo == null)
            {
                Pos0.Visibility = Pos1.Visibility = Pos2.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                int i = 0;
                var positions = new List<GraphicLinePosition> { SelectedGraph.Pos0, SelectedGraph.Pos1, SelectedGraph.Pos2 };
                var pos = new List<Rectangle> { Pos0, Pos1, Pos2 };
                foreach (var item in pos)
                {
                    // Only the first PositionCount handles are shown, and only when that position
                    // has been set.
                    if ((SelectedGraph.PositionCount > i) && positions[i] != null)
                    {
                        // Turns a stored position into pixels. X 210 with Start 200 and PerWidth 8
                        // gives (10 + 0.5) * 8 = 84; MaxYValue 50, Y 45, TransPositionScale 10 and
                        // Top 20 give (50 - 45) * 10 + 20 = 70.
                        Point p = new Point((positions[i].X - FormulaDataContext.DataViewInfo.Start + 0.5) * perWidth,
                                            (maxYv - positions[i].Y) * yv + top);
                        Canvas.SetLeft(item, p.X - item.ActualWidth / 2);
                        Canvas.SetTop(item, p.Y - item.ActualHeight / 2);
                        // A handle outside the plot area goes nearly transparent but stays
                        // Visible, since WPF hit testing ignores opacity and the handle can still
                        // be grabbed.
                        item.Opacity = rect.Contains(p) ? 1d : 0.01;
                        item.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        item.Visibility = System.Windows.Visibility.Hidden;
                    }
                    i++;
                }
            }
            #endregion
        }

        private void GraphicCanvas_FormulaDataContextChanged()
        {
            if (FormulaDataContext != null)
            {
                // Removing the handler before adding it keeps exactly one subscription, even
                // though this runs at initialisation and again on every context change.
                FormulaDataContext.DataSourceChanged -= FormulaDataContext_DataSourceChanged;
                FormulaDataContext.DataSourceChanged += FormulaDataContext_DataSourceChanged;
            }
        }

        private void FormulaDataContext_DataSourceChanged(FormulaDataContext dataContext)
        {
            // Events from a context that is no longer current unsubscribe themselves and are
            // otherwise ignored.
            if (dataContext != FormulaDataContext)
            {
                dataContext.DataSourceChanged -= FormulaDataContext_DataSourceChanged;
                return;
            }
            if (FormulaDataContext == null || FormulaDataContext.DataSource == null)
            {
                return;
            }
            // Every existing graph and the drawing state are dropped before the graphs stored for
            // the new symbol and period are loaded.
            foreach (GraphBase graph in Graphs)
            {
                GraphCanvas.Children.Remove(graph.Graph);
            }
            Graphs.Clear();
            DrawingGraph = SelectedGraph = null;
            using (var db = GlobalInfo.GlobalContext.UserContext.UserDB.GetConnection())
            {
                string period = FormulaDataContext.DataSource.Period.ToString();
                string stkid = FormulaDataContext.DataSource.StkID;
                var list = (from m in GRAPHICINFO.Records
                            where m.ServerCode == stkid &&
                                    m.Period == period
                            select m).ToList();

                foreach (var item in list)
                {
                    // Enum.Parse reverses the GraphType.ToString() used on insert; a stored name
                    // that matches no GraphType member makes it throw.
                    var gp = GraphFactory.CreateGraph((GraphType)Enum.Parse(typeof(GraphType), item.GraphicType));
                    gp.Id = item.SequenceNo;
                    gp.DataContext = FormulaDataContext;

                    string[] poss = null;
                    if (!string.IsNullOrWhiteSpace(item.Pos0))
                    {
                        // Parses the "X:Y" form written on save, so "210:45.5" gives X 210 and Y
                        // 45.5. Both sides use the current culture's number format, and DateTime
                        // is not restored here.
                        poss = item.Pos0.Split(':');
                        gp.Pos0 = new GraphicLinePosition { X = int.Parse(poss[0]), Y = double.Parse(poss[1]) };
                    }
                    if (!string.IsNullOrWhiteSpace(item.Pos1))
                    {
                        poss = item.Pos1.Split(':');
                        gp.Pos1 = new GraphicLinePosition { X = int.Parse(poss[0]), Y = double.Parse(poss[1]) };
                    }
                    if (!string.IsNullOrWhiteSpace(item.Pos2))
                    {
                        poss = item.Pos2.Split(':');
                        gp.Pos2 = new GraphicLinePosition { X = int.Parse(poss[0]), Y = double.Parse(poss[1]) };
                    }
                    // Loaded graphs are attached but not drawn here; ReDraw draws them once
                    // CanvasInfo is known.
                    GraphCanvas.Children.Add(gp.Graph);
                    Graphs.Add(gp);
                }
            }
        }
    }
}
