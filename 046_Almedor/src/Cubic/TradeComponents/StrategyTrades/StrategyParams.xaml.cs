/*
 * Dialog that edits one or more strategies' script parameters. Callers add parameter groups with
 * AddStrategyParameters between BeginInit and EndInit. OnInitializeData turns each ScriptParameter
 * into a ParamInfo row holding its value as text. When the user confirms, OnSure converts each row
 * back with DataTypeConverter and maps option text to ids through Functions.ParseId. It assigns
 * the result to the matching ScriptParameter and then calls base.OnSure.
 * ShowDetailStrategyParamsDialog wraps this flow for a single detail strategy and restores its
 * original values if the dialog is cancelled.
 */
namespace Cubic.TradeComponents.StrategyTrades
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Cubic.Quotation;
    using Cubic.Wizard;
    using Formula;
    using global::StrategyTrade;
    using QuadeRia.Common.Utils;

    /// <summary>
    /// StrategyParams.xaml 的交互逻辑
    /// </summary>
    public partial class StrategyParams : WindowBase
    {
        /// <summary>
        /// Set to true by the constructor.
        /// </summary>
        bool _OrderConfirm;
        /// <summary>
        /// 手动策略下单确认
        /// </summary>
        public bool OrderConfirm
        {
            get { return this._OrderConfirm; }
            set { this._OrderConfirm = value; this.OnPropertyChanged("OrderConfirm"); }
        }

        /// <summary>
        /// Also set to true by the constructor.
        /// </summary>
        bool _AllowTrade;
        /// <summary>
        /// 是否允许该条策略交易
        /// </summary>
        public bool AllowTrade
        {
            get { return this._AllowTrade; }
            set { this._AllowTrade = value; this.OnPropertyChanged("AllowTrade"); }
        }

        TradeStrategy _TradeStrategy;
        /// <summary>
        /// 交易策略
        /// </summary>
		public TradeStrategy TradeStrategy
        {
            get { return this._TradeStrategy; }
            set
            {
                this._TradeStrategy = value;
                // TriggerMode is copied only when the strategy is a ScriptStrategy; otherwise the
                // previous TriggerMode value is kept.
                if (this._TradeStrategy is ScriptStrategy)
                {
                    this.TriggerMode = this._TradeStrategy.TriggerMode;
                }
                this.OnPropertyChanged("TradeStrategy");
                // IsScriptStrategy is derived from TradeStrategy, so its change is raised here as
                // well.
                this.OnPropertyChanged("IsScriptStrategy");
            }
        }

        /// <summary>
        /// 是否是脚本交易
        /// </summary>
        public bool IsScriptStrategy
        {
            get { return this._TradeStrategy is ScriptStrategy; }
        }

        global::StrategyTrade.TriggerMode _TriggerMode;
        /// <summary>
        /// 触发模式
        /// </summary>
		public global::StrategyTrade.TriggerMode TriggerMode
        {
            get { return this._TriggerMode; }
            set
            {
                this._TriggerMode = value;
                this.OnPropertyChanged("TriggerMode");
            }
        }

        string _Title;
        /// <summary>
        /// 窗口标题
        /// </summary>
        public string Title
        {
            get { return this._Title; }
            set { this._Title = value; this.OnPropertyChanged("Title"); }
        }

        /// <summary>
        /// 策略参数信息的依赖属性注册
        /// </summary>
        public static readonly DependencyProperty StrategyParamInfosProperty =
            DependencyProperty.Register("StrategyParamInfos",
            typeof(ObservableCollection<StrategyParamInfo>), typeof(StrategyParams),
            new FrameworkPropertyMetadata(
            null,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// 策略参数信息集合
        /// </summary>
        public ObservableCollection<StrategyParamInfo> StrategyParamInfos
        {
            get { return (ObservableCollection<StrategyParamInfo>)GetValue(StrategyParamInfosProperty); }
            // The setter is protected; the constructor assigns an empty collection that
            // AddStrategyParameters appends to.
            protected set { SetValue(StrategyParamInfosProperty, value); }
        }

        /// <summary>
        /// 显示明细策略参数对话框
        /// </summary>
        /// <param name="element">父元素</param>
        /// <param name="detailStrategy">明细策略</param>
        /// <returns></returns>
        public static bool ShowDetailStrategyParamsDialog(FrameworkElement element, DetailStrategyBase detailStrategy)
        {
            // Returns false without showing anything for a null element, a null strategy or an
            // empty parameter list.
            if (element == null || detailStrategy == null) return false;
            StrategyParams paramset = null;
            if (detailStrategy.Parameters.Count <= 0) return false;
            // Saves the current values by index so a cancel can put them back.
            var backup = detailStrategy.Parameters.Select(x => x.Value).ToList();
            TradeStrategy ts = null;
            DetailStrategyBase curoutter = detailStrategy;
            // Walks up the Parent chain, starting with detailStrategy itself, to the nearest
            // TradeStrategy. ts stays null if there is none.
            while (curoutter != null)
            {
                if (curoutter is TradeStrategy)
                {
                    ts = curoutter as TradeStrategy;
                    break;
                }
                curoutter = curoutter.Parent;
            }
            paramset = new StrategyParams();
            paramset.TradeStrategy = ts;
            paramset.BeginInit();
            paramset.AddStrategyParameters(detailStrategy.Name, detailStrategy.Parameters);
            // Set before EndInit; OnInitializeData only falls back to "TradeStrategy" when
            // TemplateKey is empty.
            paramset.TemplateKey = "DetailStrategy";
            paramset.EndInit();
            // AutoDisposed is off while the dialog may be shown several times, and it is switched
            // back on in finally.
            paramset.AutoDisposed = false;
            try
            {
                bool result = false;
                // The loop repeats only when ShowDialog or OnSetParameters throws a
                // TradeStrategyException. The message is shown and the same dialog opens again.
                do
                {
                    try
                    {
                        bool? ret = paramset.ShowDialog(System.Windows.Window.GetWindow(element));
                        if (!ret.HasValue || !ret.Value)
                        {
                            // On cancel or close, each value is restored by index and
                            // OnSetParameters runs again on the restored values before returning
                            // false.
                            for (int i = 0; i < backup.Count; i++) detailStrategy.Parameters[i].Value = backup[i]; // 参数还原
                            detailStrategy.OnSetParameters();
                            return false;
                        }
                        else
                        {
                            detailStrategy.OnSetParameters();
                            result = true;
                        }
                    }
                    catch (TradeStrategyException ex)
                    {
                        MessageBox.Show(ex.Message, "错误提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                } while (!result);
            }
            finally
            {
                paramset.AutoDisposed = true;
            }
            return true;
        }

        /// <summary>
        /// 构造策略参数窗口
        /// </summary>
        public StrategyParams()
            : base()
        {
            InitializeComponent();
            this.AllowTrade = true;
            this.OrderConfirm = true;
            this.StrategyParamInfos = new ObservableCollection<StrategyParamInfo>();
        }

        /// <summary>
        /// 添加策略参数细节信息
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parameters"></param>
        public void AddStrategyParameters(string name, List<ScriptParameter> parameters)
        {
            // An empty name or an empty parameter list is ignored without adding a group.
            if (string.IsNullOrEmpty(name) ||
                parameters == null || parameters.Count == 0)
                return;
            var info = new StrategyParamInfo()
            {
                Name = name,
                Parameters = parameters,
                ParamInfos = new ObservableCollection<ParamInfo>()
            };
            this.StrategyParamInfos.Add(info);
        }

        /// <summary>
        /// Builds the editable rows from each group's parameters, defaults TemplateKey, and sets
        /// the caption from Title.
        /// </summary>
        protected override void OnInitializeData()
        {
            base.OnInitializeData();
            if (string.IsNullOrEmpty(this.TemplateKey))
            {
                this.TemplateKey = "TradeStrategy";
            }
            // The symbol is null when there is no TradeStrategy, which makes InputFormat "9.0" for
            // every row.
            var symbol = this.TradeStrategy == null ? null : QuotationCenter.QuotCenter.GetSymbol(this.TradeStrategy.StkID);
            foreach (var strategyParam in this.StrategyParamInfos)
            {
                ParamInfo paramInfo;
                foreach (var p in strategyParam.Parameters)
                {
                    // Double values are shown rounded to three places; for example, 1.23456
                    // becomes "1.235". ControlType is the parameter's Type cast to int.
                    paramInfo = new ParamInfo()
                    {
                        Name = p.Name,
                        Title = p.Title,
                        DefaultValue = p.Value is double
                            ? Math.Round((double)p.Value, 3).ToString()
                            : p.Value.ToString(),
                        Description = p.Description,
                        DataType = p.DataType,
                        EnumValues = p.EnumValues
                            .Select(x => x.ToString()).ToList(),
                        ControlType = (int)p.Type,
                        InputFormat = p.Type != ScriptParameterType.PRICE || symbol == null || symbol.SymbolType != Cubic.Quotation.SymbolType.Future && symbol.SymbolType != Cubic.Quotation.SymbolType.Option ? "9.0" : "5.0"
                    };
                    // For an option list with a non-null first entry, the value text is replaced
                    // by the first option whose ParseId equals it, so the row shows the option
                    // text rather than the raw value.
                    if (paramInfo.EnumValues != null && paramInfo.EnumValues.Count > 0 && paramInfo.EnumValues[0] != null)
                    {
                        foreach (var e in paramInfo.EnumValues)
                        {
                            if (Functions.ParseId(e) == paramInfo.DefaultValue)
                            {
                                paramInfo.DefaultValue = e;
                                break;
                            }
                        }
                    }
                    strategyParam.ParamInfos.Add(paramInfo);
                }
            }
            // The caption is changed only when Title is set.
            if (!string.IsNullOrEmpty(this.Title))
            {
                this.Caption = string.Format("{0} - 参数设置", this.Title);
            }
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // Arranges at the measured DesiredSize instead of the bounds offered by the parent.
            return base.ArrangeOverride(this.DesiredSize);
        }

        /// <summary>
        /// 超链接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink link = sender as Hyperlink;
            Uri uri = link.NavigateUri;
            // Opens the link's address as written, through Process.Start; a link without a
            // NavigateUri does nothing.
            if (uri != null) System.Diagnostics.Process.Start(uri.OriginalString);
        }

        /// <summary>
        /// 参数设置较为特殊,需要些特殊的快捷键事件
        /// </summary>
        /// <param name="e">事件</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // After base handling, Enter confirms through SureCommand and Escape cancels through
            // CancelCommand.
            if (e.Key == Key.Return)
            {
                this.SureCommand.Execute(null);
            }
            else if (e.Key == Key.Escape)
            {
                this.CancelCommand.Execute(null);
            }
        }

        /// <summary>
        /// Converts each row's text and writes it into the matching ScriptParameter, then confirms
        /// through base.OnSure.
        /// </summary>
        protected override void OnSure()
        {
            object setVal;
            foreach (var strategyParam in this.StrategyParamInfos)
            {
                foreach (var pi in strategyParam.ParamInfos)
                {
                    try
                    {
                        // If one row fails to convert, the loop stops and base.OnSure is not
                        // reached. Rows handled earlier in this pass have already been written.
                        setVal = Formula.DataTypeConverter.Convert(pi.DefaultValue, pi.DataType);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(string.Format("【{0}】设置有误", pi.Title), "参数设置错误", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    // A row with no parameter of the same Name still converts but writes nothing.
                    var p = strategyParam.Parameters.FirstOrDefault(x => x.Name == pi.Name);
                    // For option rows, the selected text is turned back into its id with ParseId
                    // instead of using the converted text.
                    if (pi.EnumValues != null && pi.EnumValues.Count > 0 && pi.EnumValues[0] != null)
                    {
                        foreach (string enumVal in pi.EnumValues)
                        {
                            if (enumVal == pi.DefaultValue)
                            {
                                setVal = Functions.ParseId(enumVal);
                                break;
                            }
                        }
                    }
                    // A double whose three-place rounding still equals the text is left untouched,
                    // so an unedited 1.23456 shown as "1.235" keeps its full precision.
                    if (p != null && !(p.Value is double && Math.Round((double)p.Value, 3).ToString() == pi.DefaultValue)) p.Value = setVal;
                }
            }
            base.OnSure();
        }
    }
}
