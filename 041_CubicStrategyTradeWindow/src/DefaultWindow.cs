/*
 * Hosts a set of strategy-trade charts, one per symbol. The chart for the current symbol sits in a
 * content container as the main chart, and the others stay in StrategyTradeList as fixed-size
 * thumbnails. Changing SymbolID, on first activation or a thumbnail click, runs OpenStrategyTrade,
 * which shrinks or drops the previous main chart and restores or builds the new one from a
 * template. The same list drives a timer that keeps the system awake while workflows run, the
 * close prompt and disposal. A shared trade centre is reference-counted from construction to
 * disposal.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cubic.GlobalInfo;
using System.Windows.Threading;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.TradeComponents;
using Cubic.Wizard;
using Formula;

namespace Cubic.StrategyTradeWindow
{
    /// <summary>
    /// Interaction logic for DefaultWindow.xaml
    /// </summary>
    public class DefaultWindow : WindowBase
    {
        #region Properties

        /// <summary>
        /// Each dependency property below binds two-way by default, is journaled, and routes its
        /// changes through the shared ControlBase callback.
        /// </summary>
        public static readonly DependencyProperty AllGroupsProperty = DependencyProperty.Register("AllGroups", typeof(ObservableCollection<TechIndicator>), typeof(DefaultWindow)
                                                                                      , new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public ObservableCollection<TechIndicator> AllGroups
        {
            get
            {
                return (ObservableCollection<TechIndicator>)GetValue(AllGroupsProperty);
            }
            set
            {
                SetValue(AllGroupsProperty, value);
            }
        }

        /// <summary>
        /// Paired by name with AllGroupsProperty, like each of the other Changed events declared
        /// after a property.
        /// </summary>
        public event Wizard.PropertyChangedHandler AllGroupsChanged;


        public static readonly DependencyProperty UserGroupsProperty = DependencyProperty.Register("UserGroups", typeof(ObservableCollection<TechIndicator>), typeof(DefaultWindow)
                                                                                        , new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public ObservableCollection<TechIndicator> UserGroups
        {
            get
            {
                return (ObservableCollection<TechIndicator>)GetValue(UserGroupsProperty);
            }
            set
            {
                SetValue(UserGroupsProperty, value);
            }
        }

        public event Wizard.PropertyChangedHandler UserGroupsChanged;


        /// <summary>
        /// Shows or hides the technical grid; IsShowTechnicalCommand toggles it, and it starts
        /// Collapsed.
        /// </summary>
        public static readonly DependencyProperty GridVisibilityProperty = DependencyProperty.Register("GridVisibility", typeof(Visibility), typeof(DefaultWindow)
                                                                                      , new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public Visibility GridVisibility
        {
            get
            {
                return (Visibility)GetValue(GridVisibilityProperty);
            }
            set
            {
                SetValue(GridVisibilityProperty, value);
            }
        }

        public event Wizard.PropertyChangedHandler GridVisibilityChanged;


        /// <summary>
        /// Whether the thumbnail strip is shown. Each canvas's IsEnableThumbnailImage flag is kept
        /// in step with it, both in the commands and in RestoreThumbnailProperties.
        /// </summary>
        public static readonly DependencyProperty ThumbnailsVisibilityProperty = DependencyProperty.Register("ThumbnailsVisibility", typeof(Visibility), typeof(DefaultWindow)
                                                                                      , new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public Visibility ThumbnailsVisibility
        {
            get
            {
                return (Visibility)GetValue(ThumbnailsVisibilityProperty);
            }
            set
            {
                SetValue(ThumbnailsVisibilityProperty, value);
            }
        }
        

        /// <summary>
        /// Selecting a symbol goes through this property: the constructor hooks SymbolIDChanged to
        /// OnSymbolIDChanged, which opens that symbol's chart as the main one.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(DefaultWindow)
                                                                                        , new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        [AutoTrigger("", AutoTriggerMode.TwoWay)]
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

        public event Wizard.PropertyChangedHandler SymbolIDChanged;


        public static readonly DependencyProperty AllSelectProperty = DependencyProperty.Register("AllSelect", typeof(bool), typeof(DefaultWindow)
                                                                                        , new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public bool AllSelect
        {
            get
            {
                return (bool)GetValue(AllSelectProperty);
            }
            set
            {
                SetValue(AllSelectProperty, value);
            }
        }

        public event Wizard.PropertyChangedHandler AllSelectChanged;


        /// <summary>
        /// One entry per opened symbol, pairing the symbol's code and name with its chart control
        /// and selection flag.
        /// </summary>
        public static readonly DependencyProperty StrategyTradeListProperty = DependencyProperty.Register("StrategyTradeList", typeof(ObservableCollection<StrategyTradeInfo>), typeof(DefaultWindow)
                                                                                , new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public ObservableCollection<StrategyTradeInfo> StrategyTradeList
        {
            get
            {
                return (ObservableCollection<StrategyTradeInfo>)GetValue(StrategyTradeListProperty);
            }
            set
            {
                SetValue(StrategyTradeListProperty, value);
            }
        }

        public event Wizard.PropertyChangedHandler StrategyTradeListChanged;

        private TradeComponents.StrategyTrade _MainStrategyTrade;
        /// <summary>
        /// The chart shown in StrategyTradeContainer, or null between switches; only this class
        /// sets it.
        /// </summary>
        public TradeComponents.StrategyTrade MainStrategyTrade 
        {
            get { return _MainStrategyTrade; }
            private set
            {
                _MainStrategyTrade = value;
                OnPropertyChanged("MainStrategyTrade");
            }
        }

        /// <summary>
        /// Cached by OnApplyTemplate. OpenStrategyTrade relies on both, so it must not run before
        /// the template is applied.
        /// </summary>
        ContentControl StrategyTradeContainer;
        ControlTemplate StrategyTradeTemplate;

        /// <summary>
        /// Polls every 10 seconds whether any workflow is active; its Tag records whether sleep is
        /// currently being prevented.
        /// </summary>
        DispatcherTimer PreventPowerStateChangeTimer;

        #endregion

        #region Constructors

        /// <summary>
        /// Runs once for the type, before any window is built, so StrategyTrade is initialized
        /// before a chart is loaded from the template.
        /// </summary>
        static DefaultWindow()
        {
            TradeComponents.StrategyTrade.Initialize();
        }

        public DefaultWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));
            // A double-click on a formula in the shelf adds its indicator to the chart.
            GetElementByName<TechIndicatorGroupShelf>("TechShelf").MouseDoubleClick += (s, e) => SelectTechIndicatorCommand.Execute(new object[] { s, e });
            // Balanced by Release in OnDispose, so each window holds one reference to the trade
            // centre while it lives.
            StrategyTrade.StrategyTradeCenter.AddRef();

            StrategyTradeList = new ObservableCollection<StrategyTradeInfo>();
            AllGroups = new ObservableCollection<TechIndicator>();
            UserGroups = new ObservableCollection<TechIndicator>();

            this.SymbolIDChanged += OnSymbolIDChanged;
            PreventPowerStateChangeTimer = new DispatcherTimer();
            PreventPowerStateChangeTimer.Interval = TimeSpan.FromSeconds(10);
            // Enabling the timer starts it, so polling runs for the whole life of the window until
            // OnDispose stops it.
            PreventPowerStateChangeTimer.IsEnabled = true;
            PreventPowerStateChangeTimer.Tick += PreventPowerStateChangeTimer_Tick;
        }

        /// <summary>
        /// Prevents sleep while any chart with a canvas has an active workflow. Sleep is allowed
        /// again only once, on the first tick after activity stops, because Tag is true only while
        /// prevention is on; a null Tag at start skips the call.
        /// </summary>
        void PreventPowerStateChangeTimer_Tick(object sender, EventArgs e)
        {
            var havePlacedTask = this.StrategyTradeList.Any(x => x.StrategyTradeControl.StrategyTradeCanvas != null && x.StrategyTradeControl.StrategyTradeCanvas.WorkflowUIs.Any(y => y.Workflow.IsActived));
            if (havePlacedTask)
            {
                ViewHelper.PreventSystemSleep(false);
                PreventPowerStateChangeTimer.Tag = true;
            }
            else
            {
                if (PreventPowerStateChangeTimer.Tag != null && (bool)PreventPowerStateChangeTimer.Tag)
                {
                    ViewHelper.AllowSystemSleep();
                    PreventPowerStateChangeTimer.Tag = false;
                }
            }
        }

        #endregion

        #region Overrides

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            StrategyTradeContainer = GetElementByName<ContentControl>("StrategyTradeContainer");
            // LoadContent on this template builds a new StrategyTrade for each symbol that is
            // opened.
            StrategyTradeTemplate = StrategyTradeContainer.FindResource("StrategyTradeTemplate") as ControlTemplate;
        }

        /// <summary>
        /// When any workflow has left the Initialized state, the user picks how to close. Cancel
        /// keeps the window open. No discards every chart and empties the list. Yes closes with the
        /// charts untouched. If no workflow has started, the window closes without asking.
        /// </summary>
        protected override void OnWindowClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnWindowClosing(e);
            if (!e.Cancel)
            {
                if (StrategyTradeList.Sum(x => (x.StrategyTradeControl.StrategyTradeCanvas != null) ? x.StrategyTradeControl.StrategyTradeCanvas.WorkflowUIs.Count(y => y.Workflow.State != StrategyTrade.WorkflowState.Initialized) : 0) > 0)
                {
                    var result = MessageBox.Show("所有策略将会停止执行！\r\n是否保留所有的策略？", "确认信息", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);
                    if (result == MessageBoxResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                    else if (MessageBoxResult.No == result)
                    {
                        foreach (var item in StrategyTradeList)
                        {
                            item.StrategyTradeControl.Discard();
                        }
                        StrategyTradeList.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Order matters: stop polling and allow sleep first, dispose every chart and clear the
        /// list, then let the base dispose before releasing the trade-centre reference taken in the
        /// constructor.
        /// </summary>
        public override void OnDispose()
        {
            PreventPowerStateChangeTimer.Stop();

            ViewHelper.AllowSystemSleep();

            foreach (var item in StrategyTradeList)
            {
                item.StrategyTradeControl.Dispose();
            }
            StrategyTradeList.Clear();

            base.OnDispose();
            StrategyTrade.StrategyTradeCenter.Release();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Turns a chart into a thumbnail: a fixed 400 by 300 size, no mouse hits and every trigger
        /// denied ("*"). Its canvas stops producing a thumbnail image, because only the selected
        /// chart's image is wanted.
        /// </summary>
        void SetThumbnailProperties(TradeComponents.StrategyTrade st)
        {
            if (st == null) return;
            st.ShowMode = StrategyTradeShowMode.Thumbnail;
            st.Width = 400;
            st.Height = 300;
            st.IsHitTestVisible = false;
            Wizard.TriggerDoor.SetDeniedTriggers(st, "*");
            st.StrategyTradeCanvas.IsEnableThumbnailImage = false;
        }

        /// <summary>
        /// Returns a chart to full trade mode. NaN width and height let WPF size it to the
        /// container, and only StrategyTypeInfo triggers stay denied. The thumbnail image is turned
        /// back on only if the chart is in the list and the strip is visible.
        /// </summary>
        void RestoreThumbnailProperties(TradeComponents.StrategyTrade st)
        {
            if (st == null) return;
            st.ShowMode = StrategyTradeShowMode.Trade;
            st.Width = double.NaN;
            st.Height = double.NaN;
            st.IsHitTestVisible = true;
            Wizard.TriggerDoor.SetDeniedTriggers(st, "StrategyTypeInfo");
            foreach (var item in StrategyTradeList)
            {
                if (item.StrategyTradeControl == st && st.StrategyTradeCanvas != null)
                {
                    st.StrategyTradeCanvas.IsEnableThumbnailImage = this.ThumbnailsVisibility == Visibility.Visible;
                    break;
                }
            }
        }

        /// <summary>
        /// Detaches the main chart before another is shown. A chart with no workflows is removed
        /// from the list and disposed instead of being kept, so empty charts never pile up as
        /// thumbnails. Returns the kept entry, or null when it was dropped or no entry matches.
        /// When an entry is found, MainStrategyTrade ends up null either way.
        /// </summary>
        StrategyTradeInfo SaveCurrentStrategyTradeInfo()
        {
            if (this.MainStrategyTrade == null 
                || MainStrategyTrade.StrategyTradeCanvas == null) return null;

            this.StrategyTradeContainer.Content = null;
            var stInfo = this.StrategyTradeList.FirstOrDefault(x => x.SymbolID == MainStrategyTrade.TechnicalAnalysic.SymbolID);
            if (stInfo == null) return null;

            if (MainStrategyTrade.StrategyTradeCanvas.WorkflowUIs.Count == 0)
            {
                this.StrategyTradeList.Remove(stInfo);
                stInfo = null;

                if (this.MainStrategyTrade != null)
                {
                    this.MainStrategyTrade.OnDispose();
                    this.MainStrategyTrade = null;
                }
            }
            else
            {
                SetThumbnailProperties(MainStrategyTrade);
            }
            this.MainStrategyTrade = null;
            return stInfo;
        }

        /// <summary>
        /// Opens symbolId, as the main chart or, with asThumbnail, only into the list. Period and
        /// K-line type are read before SaveCurrentStrategyTradeInfo clears MainStrategyTrade, so a
        /// new chart inherits them. For example, switching from A on a daily period to a new symbol
        /// B detaches A and builds B with A's period and line type.
        /// </summary>
        void OpenStrategyTrade(string symbolId, bool asThumbnail = false)
        {
            if (string.IsNullOrEmpty(symbolId)) return;
            var period = MainStrategyTrade == null ? (Period?)null : MainStrategyTrade.TechnicalAnalysic.Period;
            var lineType = MainStrategyTrade == null ? (KLineType?)null : MainStrategyTrade.TechnicalAnalysic.KLineType;


            if (!asThumbnail)
            {
                this.SaveCurrentStrategyTradeInfo();

                foreach (var item in StrategyTradeList)
                {
                    item.IsSelected = false;
                }
            }

            // An existing entry is reused. In thumbnail mode nothing changes for it, so a symbol
            // listed twice by GetStrategySymbols gets only one chart.
            if (StrategyTradeList.Count(x => x.SymbolID == symbolId) == 1)
            {
                if (!asThumbnail)
                {
                    var st = this.StrategyTradeList.FirstOrDefault(x => x.SymbolID == symbolId);
                    if (st == null) return;

                    st.IsSelected = true;
                    if (st.StrategyTradeControl.StrategyTradeCanvas != null)
                    {
                        RestoreThumbnailProperties(st.StrategyTradeControl);
                    }
                    this.MainStrategyTrade = st.StrategyTradeControl;
                }
            }
            else
            {
                // A new chart is built from the template. Its symbol is assigned only in
                // OnStrategyTradeLoaded, after the control is in the visual tree.
                var st = StrategyTradeTemplate.LoadContent() as TradeComponents.StrategyTrade;
                if (period != null && lineType != null)
                {
                    st.TechnicalAnalysic.Period = period.Value;
                    st.TechnicalAnalysic.KLineType = lineType.Value;
                }

                st.Loaded += OnStrategyTradeLoaded;

                var symbol = Quotation.QuotationCenter.QuotCenter.GetSymbol(symbolId);
                var stInfo = new StrategyTradeInfo()
                {
                    IsSelected = !asThumbnail,
                    SymbolID = symbolId,
                    SymbolCode = symbol == null ? "" : symbol.Code,
                    SymbolName = symbol == null ? "" : symbol.Name,
                    StrategyTradeControl = st
                };
                StrategyTradeList.Add(stInfo);

                if (!asThumbnail)
                {
                    this.MainStrategyTrade = st;
                }
            }
            // Showing an existing chart or a newly built one both end here. In thumbnail mode the
            // container keeps its current chart.
            if (this.StrategyTradeContainer.Content != this.MainStrategyTrade)
            {
                this.StrategyTradeContainer.Content = this.MainStrategyTrade;
            }
        }

        /// <summary>
        /// Runs once per chart, because the handler unhooks itself. By load time OpenStrategyTrade
        /// may have changed the main chart, so the layout is chosen from MainStrategyTrade at that
        /// moment, not from how the chart was created.
        /// </summary>
        void OnStrategyTradeLoaded(object sender, RoutedEventArgs e)
        {
            var st = sender as TradeComponents.StrategyTrade;
            if (st == null) return;
            st.Loaded -= OnStrategyTradeLoaded;

            if (st == this.MainStrategyTrade)
            {
                RestoreThumbnailProperties(st);
            }
            else
            {
                SetThumbnailProperties(st);
            }

            var stInfo = this.StrategyTradeList.FirstOrDefault(x => x.StrategyTradeControl == st);
            if (stInfo != null)
            {
                // Giving the analysis its symbol here, after loading, is what makes the chart show
                // that symbol's data.
                st.TechnicalAnalysic.SymbolID = stInfo.SymbolID;
            }

            ScrollThumbnailIntoView(st.TechnicalAnalysic.SymbolID);
        }

        /// <summary>
        /// Once two or more charts exist, the strip is forced visible. Only the selected chart, the
        /// one just opened, keeps a thumbnail image.
        /// </summary>
        void OnSymbolIDChanged()
        {
            if (string.IsNullOrEmpty(SymbolID)) return;
            OpenStrategyTrade(SymbolID, false);
            if (StrategyTradeList.Count > 1)
            {
                this.ThumbnailsVisibility = Visibility.Visible;
                foreach (var item in StrategyTradeList)
                {
                    if (item.StrategyTradeControl.StrategyTradeCanvas != null)
                    {
                        item.StrategyTradeControl.StrategyTradeCanvas.IsEnableThumbnailImage = item.IsSelected;
                    }
                }
                ScrollThumbnailIntoView(SymbolID);
            }
        }

        /// <summary>
        /// First activation loads every technical indicator and opens each unfinished stored
        /// strategy as a thumbnail. If none exist, the default stock code is used, or else the
        /// default future code. Otherwise the first listed symbol becomes the main chart. Setting
        /// SymbolID is what opens the main chart, through OnSymbolIDChanged.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            // The option panel is shown only when the user's menus include the OptionSimpleOrder
            // relation.
            if (GlobalContext.UserContext.MenuInfos.Any(x => x.CubicRelation == "OptionSimpleOrder"))
            {
                this.OptionVisible = Visibility.Visible;
            }

            AllGroups = new ObservableCollection<TechIndicator>(TechIndicator.TechIndicators);
            foreach (var item in GetStrategySymbols())
            {
                OpenStrategyTrade(item, true);
            }
            if (this.StrategyTradeList.Count == 0)
            {
                if (!string.IsNullOrWhiteSpace(GlobalContext.DefaultStockCode))
                {
                    SymbolID = GlobalContext.DefaultStockCode;
                }
                else if (!string.IsNullOrWhiteSpace(GlobalContext.DefaultFutureCode))
                {
                    SymbolID = GlobalContext.DefaultFutureCode;
                }
            }
            else
            {
                if (StrategyTradeList.Count > 1) this.ThumbnailsVisibility = Visibility.Visible;
                SymbolID = StrategyTradeList[0].SymbolID;
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Runs after load as well, since thumbnail containers may not have existed when
            // SymbolID was first set.
            ScrollThumbnailIntoView(SymbolID);
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // Keyboard focus is directed to the main chart; while it is null, no element is set.
            this.SetDefaultKeyboardFocusedElement(this.MainStrategyTrade);
            base.OnGotKeyboardFocus(e);
        }

        /// <summary>
        /// Lists the symbols of the current user's strategies whose finish time is not later than
        /// DateTime.MinValue, so only unfinished ones are included. The query runs inside the
        /// pooled connection's scope, and ToList makes it finish before the connection is returned.
        /// Stock ids the quotation centre does not know are dropped.
        /// </summary>
        public IEnumerable<string> GetStrategySymbols()
        {
            IEnumerable<string> result;
            using (StrategyTrade.StrategyTradeCenter.DBConnectionPool.GetConnection())
            {
                var strategies = QuadeRia.Common.Database.ModelBase<StrategyTrade.STRATEGY>.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode && x.FinishiedTime <= DateTime.MinValue).ToList();


                result = strategies.Select(x => Quotation.QuotationCenter.QuotCenter.GetSymbol(x.StkId))
                                   .Where(x => x != null)
                                   .OrderBy(x => x.SymbolType)
                                   .OrderBy(x => x.ServerCode)
                                   .Select(x => x.ServerCode)
                                   .ToList();
            }
            return result;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read builds a new command. Hidden is treated like Collapsed, so the grid toggles
        /// between Visible and Collapsed only.
        /// </summary>
        public ICommand IsShowTechnicalCommand
        {
            get
            {
                var commandName = "IsShowTechnicalCommand";
                return new Wizard.ControlCommand((cc) =>
                {
                    if (this.GridVisibility == Visibility.Collapsed || this.GridVisibility == Visibility.Hidden)
                    {
                        GridVisibility = Visibility.Visible;
                    }
                    else
                    {
                        GridVisibility = Visibility.Collapsed;
                    }
                }, null, false, commandName);
            }
        }

        /// <summary>
        /// Showing the strip turns on the thumbnail image only for the selected chart. Hiding it
        /// turns the image off for every chart, so no images are produced while the strip is out of
        /// view.
        /// </summary>
        public ICommand IsShowThumbnailCommand
        {
            get
            {
                return new Wizard.ControlCommand((cc) =>
                {
                    if (this.ThumbnailsVisibility == Visibility.Collapsed || this.ThumbnailsVisibility == Visibility.Hidden)
                    {
                        this.ThumbnailsVisibility = Visibility.Visible;
                        foreach (var item in StrategyTradeList)
                        {
                            if (item.StrategyTradeControl.StrategyTradeCanvas != null)
                            {
                                item.StrategyTradeControl.StrategyTradeCanvas.IsEnableThumbnailImage = item.IsSelected;
                            }
                        }
                    }
                    else
                    {
                        this.ThumbnailsVisibility = Visibility.Collapsed;
                        foreach (var item in StrategyTradeList)
                        {
                            if (item.StrategyTradeControl.StrategyTradeCanvas != null)
                            {
                                item.StrategyTradeControl.StrategyTradeCanvas.IsEnableThumbnailImage = false;
                            }
                        }
                    }
                }, null, false, "");
            }
        }

        /// <summary>
        /// Wired to a double-click on the indicator shelf. From the clicked element it walks up the
        /// visual tree to the enclosing ListBoxItem, and does nothing when there is none or the
        /// item holds no formula.
        /// </summary>
        public ICommand SelectTechIndicatorCommand
        {
            get
            {
                return new QuadeRia.Common.Commands.DelegateCommand<object, MouseButtonEventArgs>((cc, e) =>
                    {
                        var d = (DependencyObject)e.OriginalSource;
                        while (d != null && !(d is ListBoxItem))
                        {
                            d = VisualTreeHelper.GetParent(d);
                        }
                        
                        if (d == null)
                        {
                            return;
                        }
                        var fomula = (d as ListBoxItem).Content as TechIndicatorFormula;
                        if (fomula != null && this.MainStrategyTrade != null && this.MainStrategyTrade.TechnicalAnalysic !=null)
                        {
                            StringBuilder sb = new StringBuilder();
                            // Parameters become an input header whose final comma turns into a
                            // semicolon. For example, N default 12 and M default 26 give
                            // "Input:N=12,M=26;" followed by the script. A formula without
                            // parameters contributes its script alone.
                            if (fomula.Parameters!=null && fomula.Parameters.Count>0)
                            {
                                sb.Append("Input:");
                                foreach (var item in fomula.Parameters)
                                {
                                    sb.Append(item.ParameterName + "=" + item.ParameterDefault + ",");
                                }
                                sb.Replace(',',';',sb.Length-1,1);
                            }
                            sb.Append(fomula.FormulaScript);

                            // The formula is added as a new index pane with an empty array of
                            // values.
                            MainStrategyTrade.TechnicalAnalysic.AddIndexCanvas(new Formula.Extends.ExtendIndex(fomula.FormulaName, sb.ToString(), new double[0]));
                            Console.WriteLine(fomula.FormulaName);
                        }
                    });
            }
        }
        /// <summary>
        /// The one fixed header attaches an overlay K-line to the main chart; any other menu item
        /// just shows its header in a message box. A sender that is not a MenuItem is ignored.
        /// </summary>
        public ICommand MenuItemClickCommand
        {
            get
            {
                return new QuadeRia.Common.Commands.DelegateCommand<object, MouseButtonEventArgs>((cc, e) =>
                {
                    if(cc!=null && cc is MenuItem)
                    {
                        if((cc as MenuItem).Header.ToString() == "叠加K线")
                        {
                            MainStrategyTrade.TechnicalAnalysic.AttachKLine();
                        }
                        else
                        {
                            MessageBox.Show((cc as MenuItem).Header.ToString(), "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                    }
                });
            }
        }

        public ICommand ThumbnailClickCommand
        {
            get
            {
                // Selection goes through SymbolID, so a click follows the same path as any other
                // symbol change.
                return new QuadeRia.Common.Commands.DelegateCommand<StrategyTradeInfo>((x) =>
                {
                    if (x == null) return;
                    this.SymbolID = x.SymbolID;
                });
            }
        }

        /// <summary>
        /// When the chart has workflows, the user chooses first: Cancel stops, No discards them,
        /// Yes keeps them and only removes the chart. The chart then leaves the list and is
        /// disposed.
        /// </summary>
        public ICommand DeleteThumbnailCommand
        {
            get
            {
                return new QuadeRia.Common.Commands.DelegateCommand<StrategyTradeInfo>((x) =>
                {
                    if (x == null || x.StrategyTradeControl == null) return;

                    if (x.StrategyTradeControl.StrategyTradeCanvas.WorkflowUIs.Count > 0)
                    {
                        var result = MessageBox.Show("是否需要保留策略吗？", "确认信息", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);
                        if (result == MessageBoxResult.Cancel)
                        {
                            return;
                        }
                        else if (MessageBoxResult.No == result)
                        {
                            x.StrategyTradeControl.Discard();
                        }
                    }

                    // The index is taken before any removal so the neighbour can be found. For [A,
                    // B, C], deleting main chart B (index 1) opens C, while deleting C (index 2,
                    // the last) opens B.
                    int index = StrategyTradeList.IndexOf(x); 
                    if(MainStrategyTrade == x.StrategyTradeControl)
                    {
                        // Clearing the main chart first makes SaveCurrentStrategyTradeInfo return
                        // at once inside OpenStrategyTrade, so the chart being deleted is neither
                        // shrunk nor removed there.
                        this.MainStrategyTrade = null;
                        this.StrategyTradeContainer.Content = null;

                        if (StrategyTradeList.Count == 1)
                        {
                            // With the only entry gone, reopening SymbolID builds a new, empty
                            // chart for the same symbol, so the window never ends up with no
                            // chart.
                            StrategyTradeList.Remove(x);

                            OpenStrategyTrade(SymbolID, false);
                        }
                        else if (index < StrategyTradeList.Count - 1)
                        {
                            OpenStrategyTrade(StrategyTradeList[index + 1].SymbolID, false);
                        }
                        else
                        {
                            OpenStrategyTrade(StrategyTradeList[index - 1].SymbolID, false);
                        }
                    }
                    // In the single-entry case x has already been removed, so this second Remove
                    // finds nothing.
                    StrategyTradeList.Remove(x);
                    x.StrategyTradeControl.OnDispose();
                });
            }
        }

        /// <summary>
        /// Scrolls the strip only when the symbol's thumbnail is partly or fully outside the
        /// viewport. The thumbnail's bounds are mapped into the ScrollViewer's coordinates and
        /// compared with their overlap with the viewport. It does nothing when no container has
        /// been generated for the item yet.
        /// </summary>
        void ScrollThumbnailIntoView(string symbolId)
        {
            var st = this.StrategyTradeList.FirstOrDefault(x => x.SymbolID == symbolId);
            if (st == null) return;

            var num = StrategyTradeList.IndexOf(st);
            var listBox = GetElementByName<ItemsControl>("ThumbnailList");
            var scrollViewer = ViewHelper.TryFindParentWPF<ScrollViewer>(listBox);

            var child = listBox.ItemContainerGenerator.ContainerFromItem(st) as UIElement;
            if (child == null) return;
            
            var childTransform = child.TransformToAncestor(scrollViewer);
            var childBounds = childTransform.TransformBounds(new Rect(new Point(0, 0), child.RenderSize));
            var itemRect = Rect.Intersect(new Rect(new Point(0, 0), scrollViewer.RenderSize), childBounds);

            if (itemRect != childBounds)
            {
                // Items in the later half scroll by their bottom edge, earlier ones by their top
                // edge. With 6 entries, index 4 (greater than 3) uses Bottom and index 3 uses Top.
                scrollViewer.ScrollToVerticalOffset(num > StrategyTradeList.Count / 2 ? childBounds.Bottom : childBounds.Top);
            }
        }
        #endregion

        /// <summary>
        /// Collapsed by default; OnFirstActived makes it visible for users whose menus include
        /// OptionSimpleOrder.
        /// </summary>
        public static readonly DependencyProperty OptionVisibleProperty = DependencyProperty.Register("OptionVisible", typeof(Visibility), typeof(DefaultWindow)
                                                                                    , new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public Visibility OptionVisible
        {
            get
            {
                return (Visibility)GetValue(OptionVisibleProperty);
            }
            set
            {
                SetValue(OptionVisibleProperty, value);
            }
        }
        public event Wizard.PropertyChangedHandler OptionVisibleChanged;
    }
}
