/*
 * Hosts a small minute-trend window for a single symbol. Setting SymbolID looks the symbol up,
 * hands it to the DrawingDataProxy, picks a painter for PriceCanvas by symbol type and then
 * renders. Later OnRefresh notifications from the proxy re-render the canvas through the
 * dispatcher. The canvas geometry in CanvasInfo is recomputed from the window's actual size
 * whenever the window is arranged, loaded or rendered, and a double-click opens
 * SymbolTendencyWindow for the current symbol.
 */
using System;
using System.Linq;
using QuadeRia.Controls;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Cubic.Quotation;
using Cubic.Business;
using static Cubic.Quotation.ChartBase;
using Cubic.GlobalInfo;
using Cubic.TrendAnalysis.Painter;
using Cubic.Wizard;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Cubic.TrendAnalysis
{
    /// <summary>
    /// Property bag for one point's amount, volume, average price, close price and time.
    /// </summary>
    public class DataInfo
    {
        //成交金额
        public double amount { get; set; }
        //成交量
        public double volumn { get; set; }
        //均价
        public double avgprice { get; set; }
        public double closeprice { get; set; }
        //时间
        public DateTime occurtime { get; set; }
    }

    /// <summary>
    /// SimpleTrendAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class SimpleTrendAnalysis : WindowBase
    {
        //指数分钟走势图
        //绘制类
        Painter.IndexPainter MyIndexPainter = new Painter.IndexPainter();
        /// <summary>
        /// The three painters are created once per window and reused; a symbol change only swaps
        /// which one PriceCanvas uses.
        /// </summary>
        Painter.StockPainter MyStockPainter = new Painter.StockPainter();
        Painter.FuturePainter MyFuturePainter = new Painter.FuturePainter();


        /// <summary>
        /// Construction goes past InitializeComponent only outside design mode and on the main
        /// thread. Otherwise CanvasInfo, DrawingDataProxy and the handlers stay unset, and members
        /// such as the symbol handler and OnDispose expect DrawingDataProxy to exist.
        /// </summary>
        public SimpleTrendAnalysis()
        {
            InitializeComponent();

            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            CanvasInfo = new CanvasInfo();

            this.SymbolIDChanged += new PropertyChangedHandler(SimpleTrendAnalysis_SymbolIDChanged);
            DrawingDataProxy = new DrawingDataProxy();
            DrawingDataProxy.OnRefresh += new Action(DrawingDataProxy_RefeashEvent);
        }

        /// <summary>
        /// Invoke blocks until the render has run on the shared dispatcher's thread, whatever
        /// thread raised OnRefresh.
        /// </summary>
        void DrawingDataProxy_RefeashEvent()
        {
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                PriceCanvas.OnRender();
            }), new object[0]);
        }


        void SimpleTrendAnalysis_SymbolIDChanged()
        {
            SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            // A lookup that returns the instance already bound leaves the data, the painter and
            // the canvas untouched.
            if (symbol != null && !object.ReferenceEquals(symbol, this.Symbol))
            {
                this.Symbol = symbol;

                // The proxy gets the new symbol before the painter swap and the render, so the
                // first render draws that symbol's data.
                DrawingDataProxy.SetSymbol(Symbol, 1);

                if (Symbol.SymbolType == SymbolType.Future)
                {
                    PriceCanvas.SetPainter(MyFuturePainter);
                }
                else if (Symbol.SymbolType == SymbolType.Index)
                {
                    PriceCanvas.SetPainter(MyIndexPainter);
                }
                else
                {
                    // Every symbol type other than Future and Index, Stock included, falls through
                    // to StockPainter.
                    PriceCanvas.SetPainter(MyStockPainter);
                }

                PriceCanvas.OnRender();
            }

            // An unknown ID clears the symbol, the proxy's data and the painter, then renders the
            // empty canvas.
            if (symbol == null)
            {
                Symbol = null;
                DrawingDataProxy.SetSymbol(null, 1);
                PriceCanvas.SetPainter(null);
                PriceCanvas.OnRender();
            }
        }

        /// <summary>
        /// 触发器
        /// </summary>
        /// <param name="source">触发者</param>
        /// <param name="name">触发哪个属性</param>
        /// <param name="value">属性值</param>
        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            //如果是合约代码，判断输入的合约类型是否为基金，如果不是，请不要改变合约代码
            if (name == "SymbolID" && value != null)
            {
                SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                // Only an ID that resolves to a non-stock symbol is dropped here; an index ID, for
                // example, returns early. Stocks and IDs with no matching symbol reach
                // base.OnTrigger.
                if (symbol != null && symbol.SymbolType != Quotation.SymbolType.Stock)
                {
                    return;
                }
            }

            base.OnTrigger(source, name, value);
        }


        /// <summary>
        /// 未指定任何合约时，显示的合约ID,当设置此属性时，控件会主动获取合约信息，并添加订阅
        /// </summary>
        public string SymbolID
        {
            get
            {
                return (string)GetValue(SymbolIDProperty);
            }
            set
            {
                SetValue(SymbolIDProperty, value);
            }
        }
        //当SymbpID改变时
        public event PropertyChangedHandler SymbolIDChanged;


        /// <summary>
        /// 数据模型对象
        /// </summary>
        public SymbolBase Symbol
        {
            get
            {
                return (SymbolBase)GetValue(SymbolProperty);
            }
            set
            {
                SetValue(SymbolProperty, value);
            }
        }
        //当合约改变时
        public event PropertyChangedHandler SymbolChanged;


        /// <summary>
        /// 用于绘制的基本信息
        /// </summary>
        public CanvasInfo CanvasInfo
        {
            get
            {
                return (CanvasInfo)GetValue(CanvasInfoProperty);
            }
            set
            {
                SetValue(CanvasInfoProperty, value);
            }
        }
        public event PropertyChangedHandler CanvasInfoChanged;



        /// <summary>
        /// 合约类型
        /// </summary>
        public SymbolType SymbolType
        {
            get { return (SymbolType)GetValue(SymbolTypeProperty); }
            set { SetValue(SymbolTypeProperty, value); }
        }
        public event PropertyChangedHandler SymbolTypeChanged;


        /// <summary>
        /// 数据处理类
        /// </summary>
        public DrawingDataProxy DrawingDataProxy
        {
            get { return (DrawingDataProxy)GetValue(DrawingDataProxyProperty); }
            set { SetValue(DrawingDataProxyProperty, value); }
        }
        public event PropertyChangedHandler DrawingDataProxyChanged;


        /// <summary>
        /// All five properties bind two-way by default, are journaled and share
        /// ControlBase.DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(SimpleTrendAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(SimpleTrendAnalysis),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public static readonly DependencyProperty CanvasInfoProperty = DependencyProperty.Register("CanvasInfo", typeof(CanvasInfo), typeof(SimpleTrendAnalysis),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public static readonly DependencyProperty SymbolTypeProperty = DependencyProperty.Register("SymbolType", typeof(SymbolType), typeof(SimpleTrendAnalysis),
        new FrameworkPropertyMetadata(default(SymbolType), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public static readonly DependencyProperty DrawingDataProxyProperty = DependencyProperty.Register("DrawingDataProxy", typeof(DrawingDataProxy), typeof(SimpleTrendAnalysis),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// CanvasInfo refreshes its skin-dependent state before the window and the canvas are
        /// redrawn, so the redraw uses the new theme.
        /// </summary>
        protected override void OnWindowSkinsChanged(object sender, ThemeChangedArgs e)
        {
            base.OnWindowSkinsChanged(sender, e);

            if (CanvasInfo != null)
            {
                CanvasInfo.OnSkinChanged();
            }

            this.InvalidateVisual();
            PriceCanvas.OnRender();
        }

        /// <summary>
        /// Leaves a 50-pixel margin on each side of the plot. At 600 by 300, with an X axis height
        /// of 20 and a top of 10, the X axis spans 50 to 550 (width 500) and the Y axis height is
        /// 300 - 20 - 10 = 270. Widths under 100 give a negative plot width.
        /// </summary>
        private void RefreshCanvasInfo()
        {
            if (CanvasInfo == null)
            {
                // Recreated here if the constructor skipped it or it was cleared.
                CanvasInfo = new CanvasInfo();
            }
            //y轴宽度
            CanvasInfo.YAxisInfo.Width = 50;

            //x轴坐标
            CanvasInfo.XAxisInfo.Left = CanvasInfo.YAxisInfo.Width;
            CanvasInfo.XAxisInfo.Width = this.ActualWidth - CanvasInfo.YAxisInfo.Width * 2;
            CanvasInfo.XAxisInfo.Height = XAxisHeight.Height.Value;


            //y轴坐标
            CanvasInfo.YAxisInfo.Top = YAxisTop.Height.Value;
            CanvasInfo.YAxisInfo.Height = this.ActualHeight - CanvasInfo.XAxisInfo.Height - CanvasInfo.YAxisInfo.Top;
        }

        protected override System.Windows.Size ArrangeOverride(Size arrangeBounds)
        {
            // Geometry is refreshed before the base arrange so it matches the new size.
            RefreshCanvasInfo();
            return base.ArrangeOverride(arrangeBounds);
        }

        protected override void OnLoaded()
        {
            // Geometry is set before the first canvas render, so that render sees the loaded size.
            RefreshCanvasInfo();
            PriceCanvas.OnRender();
            base.OnLoaded();
        }

        /// <summary>
        /// Only recomputes geometry; PriceCanvas does the drawing. Failures are logged, then
        /// rethrown wrapped with the original as the inner exception.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            try
            {
                RefreshCanvasInfo();
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex);
                throw new Exception(string.Format("SimpleTrendAnalysis OnRender Exception{0}", ex.Message), ex);
            }
        }


        #region  怎样图双击事件实现
        /// <summary>
        /// Opens SymbolTendencyWindow for the bound symbol and does nothing when no symbol is
        /// bound.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            if (Symbol != null)
            {
                SymbolTendencyWindow.Show(Symbol, this);
            }
        }
        #endregion

        public override void OnDispose()
        {
            // The proxy is disposed before the base cleanup runs.
            DrawingDataProxy.Dispose();
            base.OnDispose();
        }
    }
}
