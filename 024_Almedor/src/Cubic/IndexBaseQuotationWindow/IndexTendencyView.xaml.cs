/*
 * Shows a live tendency view for one index symbol, held in the SymbolId dependency property.
 * SymbolId is set from the window's Parameters on first activation, from later parameter changes,
 * from triggers and from the F3/F4 hotkeys. When SymbolIdChanged fires, the handler resolves the
 * symbol and moves the single subscription proxy to it. Two command properties open related
 * windows for whatever SymbolId holds when they run. Disposing the view releases the proxy.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.QuotationComponents;
using Cubic.Business;

namespace Cubic.IndexBaseQuotationWindow
{
    public class IndexTendencyView : WindowBase
    {
        /// <summary>
        /// Binds two-way by default, so a bound source is updated when the hotkeys or parameters
        /// change the symbol.
        /// </summary>
        public static readonly DependencyProperty SymbolIdProperty = DependencyProperty.Register("SymbolId", typeof(string), typeof(IndexTendencyView),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Static field list that every instance's proxy is built with, so all views subscribe to
        /// the same quote fields.
        /// </summary>
        private static SymbolField[] SubscribeFields = new SymbolField[]
        {
                SymbolField.ClosePrice,//昨收价
                SymbolField.OpenPrice,//开盘价
                SymbolField.HighPrice,//最高价
                SymbolField.LowPrice,//最低价
                SymbolField.KnockPrice,//最新价
                SymbolField.TotalKnockQty,//总成交量
                SymbolField.OpenPosition,//持仓量
                SymbolField.PreOpenPosition,//昨持仓量
                SymbolField.TotalKnockAmt,//总成交额
                SymbolField.TradesCount,//成交笔数
                SymbolField.Diff,//涨跌点
                SymbolField.DiffRate,//涨跌幅（%）
                SymbolField.MaxOrderPrice,//涨停价
                SymbolField.MinOrderPrice//跌停价
        };

        [AutoTrigger("SymbolID", AutoTriggerMode.TwoWay)]
        public string SymbolId
        {
            get { return (string)GetValue(SymbolIdProperty);}
            set { SetValue(SymbolIdProperty, value); }
        }
    
        public event PropertyChangedHandler SymbolIdChanged;
        /// <summary>
        /// Each view owns one proxy for its lifetime, re-pointed on each symbol change and released
        /// in OnDispose.
        /// </summary>
        SubscribeProxy SP = new SubscribeProxy(SubscribeFields);
        /// <summary>
        /// Last symbol accepted by the change handler, compared by reference to skip resubscribing
        /// to the same symbol.
        /// </summary>
        SymbolBase Symbol;

        public static readonly DependencyProperty MyCommandProperty = DependencyProperty.Register("MyCommand", typeof(IControlCommand), typeof(IndexTendencyView),
        new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public static readonly DependencyProperty QuotationButtonProperty = DependencyProperty.Register("QuotationButton", typeof(IControlCommand), typeof(IndexTendencyView),
        new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public IndexTendencyView()
        {
            Uri configUri = XamlHelper.GetRelativeUri("IndexTendencyView.xaml", UriKind.Relative);
            Application.LoadComponent(this, configUri);
            // Each read of these command getters builds a new ControlCommand, so the constructor
            // stores one instance of each in the dependency properties.
            this.MyCommand = this.ShowKnockDetail;
            this.QuotationButton = QuotationButtonCommand;
            SymbolIdChanged += new PropertyChangedHandler(SymbolBaseComponent_SymbolIdChanged);
            MyAllChartComponent = this.GetElementByName<AllChartCompotent>("allchart");
        }
        private AllChartCompotent MyAllChartComponent
        {
            get;
            set;
        }
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            if (!string.IsNullOrEmpty(this.Parameters))
            {
                SymbolId = this.Parameters;
            }
            else 
            {
                SymbolId = GlobalContext.DefaultIndexCode;
            }
            // Hooked only after the first symbol is chosen, so parameter changes before first
            // activation are not handled here.
            this.ParametersChanged += ExponentialTendency_ParametersChanged;
        }

        void ExponentialTendency_ParametersChanged()
        {
            if (!string.IsNullOrWhiteSpace(this.Parameters)) 
            {
                SymbolId = this.Parameters;
                // Clearing Parameters after use lets a later call with the same value be handled
                // again. A change event raised by this reset fails the whitespace check and does
                // nothing.
                this.Parameters = null;
            }
        }

        /// <summary>
        /// Filters incoming SymbolID triggers. A code that resolves to a non-index symbol is
        /// dropped before the base call. A code that resolves to nothing, or any other trigger
        /// name, still reaches the base.
        /// </summary>
        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            if (name == "SymbolID" && value != null)
            {
                SymbolBase indexsymbol = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                if (indexsymbol != null && indexsymbol.SymbolType != SymbolType.Index)
                {
                    return;
                }
            }
            base.OnTrigger(source, name, value);
        }

        public override void OnDispose()
        {
            // The null check and reset make a second dispose call leave the proxy alone.
            base.OnDispose();
            if (SP != null)
            {
                SP.Dispose();
                SP = null;
            }
        }

        private void SymbolBaseComponent_SymbolIdChanged()
        {
            SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(this.SymbolId);
            // A code that is unknown, already shown or not an index leaves the current
            // subscription unchanged. For example, setting the same code twice resubscribes only
            // once.
            if (symbol != null && symbol != Symbol && symbol.SymbolType == SymbolType.Index)
            {
                Symbol = symbol;
                // Unsubscribing first keeps the proxy bound to just the newly selected symbol.
                SP.UnSubscribeAll();
                SP.SubscribeAsync(Symbol);
            }
        }

        public IControlCommand ShowKnockDetail
        {
            get
            {
                string funcName = "ShowKnockDetail";
                return new ControlCommand(cc =>
                {
                    // SymbolId is read when the command runs, not when it is built, so the detail
                    // window gets the current symbol. If no window is created, nothing is shown.
                    var form = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.MKTIndexDetail, SymbolId);
                    if (form != null)
                    {
                        form.Caption = "指数明细";
                        form.Show(Window);
                    }
                }, null, false, funcName);
            }
        }

        public IControlCommand MyCommand
        {
            get { return (IControlCommand)GetValue(MyCommandProperty); }
            set { SetValue(MyCommandProperty, value); }
        }

        public IControlCommand QuotationButton
        {
            get { return (IControlCommand)GetValue(QuotationButtonProperty); }
            set { SetValue(QuotationButtonProperty, value); }
        }

        public IControlCommand QuotationButtonCommand
        {
            get
            {
                string funcName = "QuotationButtonCommand";
                return new ControlCommand(cc =>
                {
                    // Like ShowKnockDetail, this passes the current SymbolId and shows the window
                    // only when one is created.
                    var form = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.MKTIndexQuotation, SymbolId);
                    if (form != null)
                    {
                        form.Show(Window);
                    }
                }, null, false, funcName);
            }
        }

        /// <summary>
        /// 显示上证指数行情
        /// </summary>
        [HotkeyAction(new Type[] { })]
        public ICommand F3Command
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Assigning the fixed code goes through the same change handler, so it
                    // switches the subscription only if the code resolves to an index symbol.
                    SymbolId = "0000001"; 
                });
            }
        }

        /// <summary>
        /// 显示深证成指行情
        /// </summary>
        [HotkeyAction(new Type[] { })]
        public ICommand F4Command
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Each read of F4Command makes a fresh DelegateCommand. As with F3, the
                    // index-type check in the change handler decides whether the display switches.
                    SymbolId = "1399001"; 
                }); 
            }
        }
    }
}
