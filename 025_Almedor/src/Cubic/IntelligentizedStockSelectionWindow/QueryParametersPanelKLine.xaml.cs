/*
 * Hosts a K-line stock-selection query panel whose visual tree comes from a XAML file loaded in
 * the constructor. It holds its query inputs as dependency properties: a security code, a
 * reference date, a list of follow-on day counts with one selected value, and a collection of
 * chosen trend-shape line data. The value properties are journaled, bind two-way by default, and
 * send every change through ControlBase.DefaultPropertyChangedCallback. Two ICommand properties
 * let the host supply the query and show-parameters actions. When the panel is first activated,
 * the security code is filled from the global default.
 */
using System;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows;

using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;
using Cubic.Wizard;
using Formula;

namespace Cubic.IntelligentizedStockSelectionWindow
{
    /// <summary>
    /// QueryParametersPanelKLine.xaml 的交互逻辑
    /// </summary>
    public class QueryParametersPanelKLine : WindowBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public QueryParametersPanelKLine()
        {
            // Loads the markup from a path relative to this assembly into this existing instance,
            // so the XAML's elements and bindings attach to this object; anything that touches
            // named parts must run after this call.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("QueryParametersPanelKLine.xaml", UriKind.Relative));
        }

        #region WindowBase Member
        protected override void OnFirstActived()
        {
            // The base first-activation logic runs before the symbol is assigned, so any setup it
            // does is in place when the property-changed callback fires.
            base.OnFirstActived();

            // Runs once on first activation rather than at construction. Under a two-way binding,
            // WPF writes this value back to the bound source instead of dropping the binding, so
            // the host's model also receives the default code.
            this.SymbolID = GlobalContext.DefaultStockCode;
        }
        #endregion WindowBase Member

        #region 依赖属性定义
        /// <summary>
        /// 证券代码 依赖属性
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(QueryParametersPanelKLine), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 证券代码
        /// </summary>
        public string SymbolID
        {
            get
            {
                // Returns null until first activation or a binding supplies a code, because the
                // registered default is null.
                return (string)GetValue(SymbolIDProperty);
            }
            set
            {
                SetValue(SymbolIDProperty, value);
            }
        }

        /// <summary>
        /// 证券代码变化事件
        /// </summary>
        public event PropertyChangedHandler SymbolIDChanged;




        /// <summary>
        /// 基准日期 依赖属性
        /// </summary>
        public static readonly DependencyProperty DatumDateProperty = DependencyProperty.Register("DatumDate", typeof(DateTime), typeof(QueryParametersPanelKLine), new FrameworkPropertyMetadata(DateTimeHelper.Now, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 基准日期
        /// </summary>
        public DateTime DatumDate
        {
            get
            {
                // The default comes from DateTimeHelper.Now, which is evaluated once when the
                // static metadata is created. Every panel without a local or bound value therefore
                // shows that moment, not the time it opened.
                return (DateTime)GetValue(DatumDateProperty);
            }
            set
            {
                SetValue(DatumDateProperty, value);
            }
        }

        /// <summary>
        /// 基准日期变化事件
        /// </summary>
        public event PropertyChangedHandler DatumDateChanged;




        /// <summary>
        /// 后期天数集合 依赖属性
        /// </summary>
        public static readonly DependencyProperty AvailableSearchIntervalsProperty = DependencyProperty.Register("AvailableSearchIntervals", typeof(ObservableCollection<int>), typeof(QueryParametersPanelKLine), new FrameworkPropertyMetadata(new ObservableCollection<int>() { 20, 30, 40, 50, 60, 70, 80, 90, 100 }, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 后期天数集合
        /// </summary>
        public ObservableCollection<int> AvailableSearchIntervals
        {
            get
            {
                // The default list of 20 through 100 in steps of 10 is a single instance held in
                // the metadata. Panels with no local value share it, so adding or removing items
                // on one panel changes the list for all of them.
                return (ObservableCollection<int>)GetValue(AvailableSearchIntervalsProperty);
            }
            set
            {
                SetValue(AvailableSearchIntervalsProperty, value);
            }
        }

        /// <summary>
        /// 后期天数集合变化事件
        /// </summary>
        public event PropertyChangedHandler AvailableSearchIntervalsChanged;




        /// <summary>
        /// 后期天数 依赖属性
        /// </summary>
        public static readonly DependencyProperty SelectedSearchIntervalProperty = DependencyProperty.Register("SelectedSearchInterval", typeof(int), typeof(QueryParametersPanelKLine), new FrameworkPropertyMetadata(20, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 后期天数
        /// </summary>
        public int SelectedSearchInterval
        {
            get
            {
                // Defaults to 20, the first entry of the default interval list. The setter does
                // not check the value against AvailableSearchIntervals, so any int is accepted.
                return (int)GetValue(SelectedSearchIntervalProperty);
            }
            set
            {
                SetValue(SelectedSearchIntervalProperty, value);
            }
        }

        /// <summary>
        /// 后期天数变化事件
        /// </summary>
        public event PropertyChangedHandler SelectedSearchIntervalChanged;




        /// <summary>
        /// 选定走势形态集合 依赖属性
        /// </summary>
        public static readonly DependencyProperty SelectedPointsProperty = DependencyProperty.Register("SelectedPoints", typeof(ObservableCollection<LineData>), typeof(QueryParametersPanelKLine), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 选定走势形态集合
        /// </summary>
        public ObservableCollection<LineData> SelectedPoints
        {
            get
            {
                // Stays null until a collection is assigned or bound, because the registered
                // default is null; readers must handle the empty case.
                return (ObservableCollection<LineData>)GetValue(SelectedPointsProperty);
            }
            set
            {
                SetValue(SelectedPointsProperty, value);
            }
        }

        /// <summary>
        /// 选定走势形态集合变化事件
        /// </summary>
        public event PropertyChangedHandler SelectedPointsChanged;

        #endregion 依赖属性定义


        #region 依赖命令定义
        /// <summary>
        /// 查询证券 依赖属性
        /// </summary>
        public static readonly DependencyProperty QueryStocksCommandProperty = DependencyProperty.Register("QueryStocksCommand", typeof(ICommand), typeof(QueryParametersPanelKLine), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// 查询证券
        /// </summary>
        public ICommand QueryStocksCommand
        {
            get
            {
                // No default command is registered, so this is null until the host binds or
                // assigns one. Changes go through
                // ControlBase.DefaultControlCommandChangedCallback.
                return (ICommand)GetValue(QueryStocksCommandProperty);
            }
            set
            {
                SetValue(QueryStocksCommandProperty, value);
            }
        }
        #endregion 依赖命令定义


        #region 附加依赖命令定义
        /// <summary>
        /// 呼出查询参数面板 依赖属性
        /// </summary>
        public static readonly DependencyProperty ShowQueryPamametersCommandProperty = DependencyProperty.Register("ShowQueryPamametersCommand", typeof(ICommand), typeof(QueryParametersPanelKLine), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// 呼出查询参数面板
        /// </summary>
        public ICommand ShowQueryPamametersCommand
        {
            get
            {
                // Like QueryStocksCommand, this is null until supplied, and its change
                // notification uses the same control-command callback.
                return (ICommand)GetValue(ShowQueryPamametersCommandProperty);
            }
            set
            {
                SetValue(ShowQueryPamametersCommandProperty, value);
            }
        }
        #endregion 附加依赖命令定义
    }
}
