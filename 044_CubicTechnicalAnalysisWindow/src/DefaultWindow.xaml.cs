/*
 * Hosts a technical-analysis chart for one symbol, together with the tools around it. These tools
 * are a shelf of indicator formulas that can be added to the chart, commands to create, edit and
 * delete formulas, chart menu actions, and adding or removing the symbol from the user's
 * self-stock groups. SymbolID drives the display: whether set from the default codes, the window
 * Parameters or the ShowChart methods, it is resolved through QuotationCenter into Symbol. The
 * chart control and popup are looked up by name only in OnFirstActived, so members that touch
 * TechnicalAnalysic depend on that having run. AddToSelfStock and DeleteFromSelfStock fill
 * SelfGroups and set a mode flag that OKButtonCommand later reads to apply the checked groups and
 * close the popup.
 */
namespace Cubic.TechnicalAnalysisWindow
{
    using Cubic.Business;
    using Cubic.GlobalInfo;
    using Cubic.Quotation;
    using Cubic.TechnicalAnalysis;
    using Cubic.Wizard;
    using Cubic.Connection;
    using QuadeRia.Controls;
    using QuadeRia.Common.Commands;
    using QuadeRia.Common.Helpers;
    using QUABETRO;
    using Formula;
    using Formula.Extends;
    using Protocol;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// DefaultWindow.xaml 的交互逻辑
    /// </summary>
    public class DefaultWindow : WindowBase
    {
        /// <summary>
        /// AllGroups holds the indicator categories shown in the shelf. Each TechIndicator's
        /// Formulas list is what DeleteCommand searches and removes from after a successful server
        /// delete.
        /// </summary>
        public static readonly DependencyProperty AllGroupsProperty = DependencyProperty.Register("AllGroups", typeof(System.Collections.ObjectModel.ObservableCollection<TechIndicator>), typeof(DefaultWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));
        public static readonly DependencyProperty UserGroupsProperty = DependencyProperty.Register("UserGroups", typeof(System.Collections.ObjectModel.ObservableCollection<TechIndicator>), typeof(DefaultWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Starts Collapsed; IsShowTechnicalCommand switches it between Visible and Collapsed.
        /// </summary>
        public static readonly DependencyProperty GridVisibilityProperty = DependencyProperty.Register("GridVisibility", typeof(Visibility), typeof(DefaultWindow), new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// SymbolID is the string entry point for changing the displayed instrument.
        /// DefaultWindow_SymbolIDChanged resolves it into the Symbol property.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(DefaultWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// The checklist of self-stock groups shown in the popup. The add and delete commands
        /// rebuild it, and OKButtonCommand clears it after applying the choices.
        /// </summary>
        public static readonly DependencyProperty SelfGroupsProperty = DependencyProperty.Register("SelfGroups", typeof(System.Collections.ObjectModel.ObservableCollection<SelectSelfGroup>), typeof(DefaultWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Despite its name, this holds a single formula. It is set by a double-click in the shelf,
        /// required by UpdateCommand and DeleteCommand, and reset to null after a successful
        /// delete.
        /// </summary>
        public static readonly DependencyProperty SelectedTechIndicatorGroupProperty = DependencyProperty.Register("SelectedTechIndicatorGroup", typeof(TechIndicatorFormula), typeof(DefaultWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Defaults to true. The metadata default is written as a bool? literal, which boxes to a
        /// plain bool matching the property type. Each change copies the value into IsSelect of
        /// every SelfGroups entry.
        /// </summary>
        public static readonly DependencyProperty AllSelectProperty = DependencyProperty.Register("AllSelect", typeof(bool), typeof(DefaultWindow), new FrameworkPropertyMetadata((bool?)true, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// The resolved instrument. It stays null until some SymbolID matches a known symbol, and
        /// the commands return early or skip their work while it is null.
        /// </summary>
        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(DefaultWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Chart control taken from the XAML tree in OnFirstActived and null before then. SetFocus,
        /// ShowChart and the shelf double-click check it for null; SetExType and
        /// MenuItemClickCommand use it directly, so they need the window to have been activated
        /// first.
        /// </summary>
        private TechnicalAnalysic TechnicalAnalysic;

        public System.Collections.ObjectModel.ObservableCollection<TechIndicator> AllGroups
        {
            get
            {
                return (System.Collections.ObjectModel.ObservableCollection<TechIndicator>)this.GetValue(AllGroupsProperty);
            }
            set
            {
                this.SetValue(AllGroupsProperty, value);
            }
        }
#pragma warning disable CS0067
        public event PropertyChangedHandler AllGroupsChanged;
#pragma warning restore CS0067
        public System.Collections.ObjectModel.ObservableCollection<TechIndicator> UserGroups
        {
            get
            {
                return (System.Collections.ObjectModel.ObservableCollection<TechIndicator>)this.GetValue(UserGroupsProperty);
            }
            set
            {
                this.SetValue(UserGroupsProperty, value);
            }
        }
#pragma warning disable CS0067
        public event PropertyChangedHandler UserGroupsChanged;
#pragma warning restore CS0067
        public Visibility GridVisibility
        {
            get
            {
                return (Visibility)this.GetValue(GridVisibilityProperty);
            }
            set
            {
                this.SetValue(GridVisibilityProperty, value);
            }
        }
#pragma warning disable CS0067
        public event PropertyChangedHandler GridVisibilityChanged;
#pragma warning restore CS0067

        public string SymbolID
        {
            get
            {
                return (string)this.GetValue(SymbolIDProperty);
            }
            set
            {
                this.SetValue(SymbolIDProperty, value);
            }
        }
#pragma warning disable CS0067
        public event PropertyChangedHandler SymbolIDChanged;
#pragma warning restore CS0067
        public System.Collections.ObjectModel.ObservableCollection<SelectSelfGroup> SelfGroups
        {
            get
            {
                return (System.Collections.ObjectModel.ObservableCollection<SelectSelfGroup>)this.GetValue(SelfGroupsProperty);
            }
            set
            {
                this.SetValue(SelfGroupsProperty, value);
            }
        }
#pragma warning disable CS0067
        public event PropertyChangedHandler SelfGroupsChanged;
#pragma warning restore CS0067
        public TechIndicatorFormula SelectedTechIndicatorGroup
        {
            get
            {
                return (TechIndicatorFormula)this.GetValue(SelectedTechIndicatorGroupProperty);
            }
            set
            {
                this.SetValue(SelectedTechIndicatorGroupProperty, value);
            }
        }
#pragma warning disable CS0067
        public event PropertyChangedHandler SelectedTechIndicatorGroupChanged;
#pragma warning restore CS0067
        /// <summary>
        /// Mode flag read by OKButtonCommand. AddToSelfStock sets it true and IsDeleteFromSelfStock
        /// false just before opening the popup.
        /// </summary>
        public bool IsAddToSelfStock
        {
            get;
            private set;
        }
        /// <summary>
        /// Counterpart mode flag, set true by DeleteFromSelfStock (which clears IsAddToSelfStock)
        /// and reset by OKButtonCommand once the removals are applied.
        /// </summary>
        public bool IsDeleteFromSelfStock
        {
            get;
            private set;
        }

        /// <summary>
        /// Popup holding the group checklist. OnFirstActived sets its DataContext to this window,
        /// so the popup's bindings resolve against SelfGroups, AllSelect and OKButtonCommand here.
        /// </summary>
        protected PopupWindow PopupWindow { get; set; }

        public bool AllSelect
        {
            get
            {
                return (bool)this.GetValue(AllSelectProperty);
            }
            set
            {
                this.SetValue(AllSelectProperty, value);
            }
        }
#pragma warning disable CS0067
        public event PropertyChangedHandler AllSelectChanged;
#pragma warning restore CS0067

        public SymbolBase Symbol
        {
            get
            {
                return (SymbolBase)this.GetValue(SymbolProperty);
            }
            set
            {
                this.SetValue(SymbolProperty, value);
            }
        }
#pragma warning disable CS0067
        public event PropertyChangedHandler SymbolChanged;
#pragma warning restore CS0067

        public DefaultWindow()
        {
            // The XAML must be loaded before any GetElementByName call, otherwise the TechShelf
            // lookup on the next line finds nothing.
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));
            // A double-click on a formula in the shelf adds its indicator to the chart.
            GetElementByName<TechIndicatorGroupShelf>("TechShelf").MouseDoubleClick += (s, e) => SelectTechIndicatorCommand.Execute(new object[] { s, e });

            // The collections are created before the handlers below are attached, so
            // DefaultWindow_AllSelectChanged never iterates a null SelfGroups.
            this.AllGroups = new System.Collections.ObjectModel.ObservableCollection<TechIndicator>();
            this.UserGroups = new System.Collections.ObjectModel.ObservableCollection<TechIndicator>();
            this.SelfGroups = new System.Collections.ObjectModel.ObservableCollection<SelectSelfGroup>();
            // Handlers are attached before the default-code assignment below, so that assignment
            // can already go through DefaultWindow_SymbolIDChanged.
            this.SymbolIDChanged += DefaultWindow_SymbolIDChanged;
            this.AllSelectChanged += DefaultWindow_AllSelectChanged;
            this.ParametersChanged += Default_ParametersChanged;

            // The default stock code wins over the default futures code. If both are blank,
            // SymbolID stays null until Parameters or a ShowChart call supplies one.
            if (!string.IsNullOrWhiteSpace(GlobalContext.DefaultStockCode))
            {
                this.SymbolID = GlobalContext.DefaultStockCode;
            }
            else if (!string.IsNullOrWhiteSpace(GlobalContext.DefaultFutureCode))
            {
                this.SymbolID = GlobalContext.DefaultFutureCode;
            }
        }

        /// <summary>
        /// Pushes the master select-all value down to each group in the popup checklist,
        /// overwriting any individual choices.
        /// </summary>
        private void DefaultWindow_AllSelectChanged()
        {
            foreach (SelectSelfGroup group in this.SelfGroups)
            {
                group.IsSelect = AllSelect;
            }
        }

        /// <summary>
        /// Parameters is consumed once: a non-blank value becomes SymbolID, then Parameters is
        /// cleared. If clearing it raises ParametersChanged again, the blank check turns that call
        /// into a no-op.
        /// </summary>
        private void Default_ParametersChanged()
        {
            if (!string.IsNullOrWhiteSpace(this.Parameters))
            {
                this.SymbolID = this.Parameters;
                this.Parameters = null;
            }
        }

        /// <summary>
        /// Resolves SymbolID into a SymbolBase. An ID the quotation center does not know, which
        /// yields null, leaves the previous Symbol in place. An equal symbol is not reassigned, so
        /// Symbol is set only when the instrument actually changes.
        /// </summary>
        private void DefaultWindow_SymbolIDChanged()
        {
            SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(this.SymbolID);
            if (symbol != null)
            {
                if (!symbol.Equals(this.Symbol))
                {
                    this.Symbol = symbol;
                }
            }
        }

        /// <summary>
        /// Runs on first activation only. It fills AllGroups with a new collection built from the
        /// static TechIndicator.TechIndicators, and takes the chart and popup from the visual tree.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            AllGroups = new System.Collections.ObjectModel.ObservableCollection<TechIndicator>(TechIndicator.TechIndicators);
            this.TechnicalAnalysic = this.GetElementByName<TechnicalAnalysic>("TechnicalAnalysic");
            // Enter is caught in the preview phase, before the chart itself handles the key.
            this.TechnicalAnalysic.PreviewKeyDown += TechnicalAnalysic_PreviewKeyDown;

            this.PopupWindow = this.GetElementByName<PopupWindow>("PopupWindow");
            if (this.PopupWindow != null)
            {
                (this.PopupWindow).DataContext = this;
            }
        }

        /// <summary>
        /// Enter with a symbol opens SymbolTendencyWindow for it, owned by this.Window, and marks
        /// the key handled so the chart does not also process it. With no symbol, Enter passes on
        /// untouched.
        /// </summary>
        private void TechnicalAnalysic_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (Symbol != null)
                {
                    SymbolTendencyWindow.Show(Symbol, this.Window);
                    e.Handled = true;
                }
            }
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // Keyboard focus arriving at the window is redirected to the chart, so chart keys such
            // as Enter work without clicking it first.
            this.SetDefaultKeyboardFocusedElement(this.TechnicalAnalysic);
            base.OnGotKeyboardFocus(e);
        }

        /// <summary>
        /// Each read builds a new ControlCommand, with s passed as its name. Hidden is treated the
        /// same as Collapsed, so any non-visible state toggles to Visible and Visible toggles to
        /// Collapsed.
        /// </summary>
        public System.Windows.Input.ICommand IsShowTechnicalCommand
        {
            get
            {
                string s = "IsShowTechnicalCommand";
                return new ControlCommand((cc) =>
                {
                    if (this.GridVisibility == Visibility.Collapsed || this.GridVisibility == Visibility.Hidden)
                    {
                        this.GridVisibility = Visibility.Visible;
                    }
                    else
                    {
                        this.GridVisibility = Visibility.Collapsed;
                    }
                }, null, false, s);
            }
        }

        /// <summary>
        /// Opens the formula editor modally in the mode selected by Flag 0, with no formula
        /// preloaded.
        /// </summary>
        public System.Windows.Input.ICommand AddCommand
        {
            get
            {
                return new ControlCommand((cc) =>
                {
                    FormulaEditor formulaEditor = new FormulaEditor();
                    formulaEditor.Flag = 0;
                    formulaEditor.ShowDialog();
                }, null, false, "");
            }
        }

        /// <summary>
        /// Opens the editor with Flag 2 and the selected formula as SelectedGroup. With no
        /// selection, it shows a prompt asking the user to select an indicator first, and the
        /// editor instance is never shown.
        /// </summary>
        public System.Windows.Input.ICommand UpdateCommand
        {
            get
            {
                return new ControlCommand((cc) =>
                {
                    FormulaEditor formulaEditor = new FormulaEditor();
                    if (this.SelectedTechIndicatorGroup != null)
                    {
                        formulaEditor.Flag = 2;
                        formulaEditor.SelectedGroup = this.SelectedTechIndicatorGroup;
                        formulaEditor.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show("请选中指标后再选择修改", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }

                }, null, false, "");
            }
        }

        /// <summary>
        /// Deletes the selected formula on the server after an OK/Cancel confirmation. The request
        /// carries the formula id and UpdateFlag '1' and is sent with Timeout.Short.
        /// </summary>
        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                return new ControlCommand((cc) =>
                {
                    if (this.SelectedTechIndicatorGroup != null)
                    {
                        if (MessageBox.Show("确认要删除此指标？", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                        {
                            SetTechIndicatorFormulaREQ req = new SetTechIndicatorFormulaREQ();
                            req.formulaId = this.SelectedTechIndicatorGroup.FormulaId;
                            req.UpdateFlag = '1';
                            SetTechIndicatorFormulaANS ans = null;
                            // If the request throws, the message is shown and ans stays null. A
                            // null reply, or a reply of another type (the as cast yields null),
                            // also ends the command here with nothing changed locally.
                            try
                            {
                                ans = Cubic.GlobalInfo.RequestCenter.ReqCenter.Request(req, Timeout.Short) as SetTechIndicatorFormulaANS;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            if (ans != null)
                            {
                                // Only after the server reports success is the local shelf
                                // updated. The first category whose Formulas contains the id loses
                                // that formula, and the loop breaks, so the same id in any later
                                // category is left in place.
                                if (!ans.ResponseFailed())
                                {
                                    foreach (TechIndicator item in this.AllGroups)
                                    {
                                        // The lambda reads SelectedTechIndicatorGroup on each
                                        // iteration, which is why the selection is cleared only
                                        // after the loop.
                                        var techIndicatorFormula = item.Formulas.FirstOrDefault(p => p.FormulaId == this.SelectedTechIndicatorGroup.FormulaId);
                                        if (techIndicatorFormula != null)
                                        {
                                            item.Formulas.Remove(techIndicatorFormula);
                                            break;
                                        }
                                    }
                                    this.SelectedTechIndicatorGroup = null;
                                    MessageBox.Show("删除成功!", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                }
                                else
                                {
                                    // A failed response shows the server's error text from
                                    // ErrorMessage.ErrMsg.
                                    MessageBox.Show((ans.ErrorMessage.ErrMsg).ToString(), "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("请选中指标后再选择删除", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }, null, false, "");
            }
        }

        /// <summary>
        /// Bound to the shelf's MouseDoubleClick in the constructor. It walks up the visual tree
        /// from the clicked element to the enclosing ListBoxItem, so a double-click on any part of
        /// an item's template finds the item, and a click outside every item returns without
        /// effect.
        /// </summary>
        public System.Windows.Input.ICommand SelectTechIndicatorCommand
        {
            get
            {
                return new DelegateCommand<object, MouseButtonEventArgs>((cc, e) =>
                {
                    DependencyObject obj = (DependencyObject)e.OriginalSource;
                    while (obj != null && !(obj is ListBoxItem))
                    {
                        obj = VisualTreeHelper.GetParent(obj);
                    }
                    if (obj == null)
                    {
                        return;
                    }
                    // Only items whose Content is a TechIndicatorFormula are acted on. The chart
                    // must already have been found, since the selection and the script are both
                    // skipped otherwise.
                    TechIndicatorFormula data = (obj as ListBoxItem).Content as TechIndicatorFormula;
                    if (data != null)
                    {
                        if (this.TechnicalAnalysic != null)
                        {
                            this.SelectedTechIndicatorGroup = data;
                            StringBuilder paramsstr = new StringBuilder();
                            if (data.Parameters != null && data.Parameters.Count > 0)
                            {
                                paramsstr.Append("Input:");
                                foreach (TechIndicatorParameter param in data.Parameters)
                                {
                                    paramsstr.Append(param.ParameterName + "=" + param.ParameterDefault + ",");
                                }
                                // The last trailing comma becomes a semicolon before the script is
                                // appended. Example: parameters N=12 and M=26 give
                                // "Input:N=12,M=26;" followed by FormulaScript. A formula with no
                                // parameters sends the script alone.
                                paramsstr.Replace(',', ';', paramsstr.Length - 1, 1);
                            }
                            paramsstr.Append(data.FormulaScript);
                            // The composed script goes into an ExtendIndex named after the
                            // formula, with an empty double array, and AddIndexCanvas adds it to
                            // the chart.
                            TechnicalAnalysic.AddIndexCanvas(new Formula.Extends.ExtendIndex(data.FormulaName, paramsstr.ToString(), new double[0]));
                            Console.WriteLine(data.FormulaName);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Dispatches on the menu item's Tag. Only DRAWINGLINE is matched case-insensitively
        /// through ToUpper; the other tags must match exactly. The three ex-dividend tags set
        /// ExType on the chart, and any unrecognised tag just shows the item's header in a message
        /// box.
        /// </summary>
        public System.Windows.Input.ICommand MenuItemClickCommand
        {
            get
            {
                return new DelegateCommand<object, MouseButtonEventArgs>((cc, e) =>
                {
                    if (cc != null)
                    {
                        if (cc is MenuItem)
                        {
                            MenuItem item = cc as MenuItem;
                            if (item != null && item.Tag != null)
                            {
                                if (item.Tag.ToString().ToUpper() == "DRAWINGLINE")
                                {
                                    this.TechnicalAnalysic.ShowGraphToolsPanel();
                                }
                                else if (item.Tag.ToString() == "SUPPRESSKLINE")
                                {
                                    this.TechnicalAnalysic.AttachKLine();
                                }
                                else if (item.Tag.ToString() == "DIVIDEND")
                                {
                                    this.TechnicalAnalysic.ExType = ExdividendType.Dividend;
                                }
                                else if (item.Tag.ToString() == "FORWARD")
                                {
                                    this.TechnicalAnalysic.ExType = ExdividendType.Forward;
                                }
                                else if (item.Tag.ToString() == "BACKWARD")
                                {
                                    this.TechnicalAnalysic.ExType = ExdividendType.Backward;
                                }
                                else
                                {
                                    MessageBox.Show((cc as MenuItem).Header + "", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                }
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Offers the groups that do not yet contain Symbol, all pre-checked. With more than one
        /// group, it opens the popup anchored on the clicked button in add mode. With exactly one
        /// group, it adds the symbol straight away through SelfStockGroupHelper and to that group's
        /// in-memory SymbolList. With no groups, it only clears SelfGroups.
        /// </summary>
        public System.Windows.Input.ICommand AddToSelfStock
        {
            get
            {
                return new DelegateCommand<Button>(
                    (x) =>
                    {
                        if (x == null)
                        {
                            return;
                        }
                        if (this.Symbol == null)
                        {
                            return;
                        }
                        // GetSelfGroupList returns the groups that currently contain the symbol.
                        // Membership of each group is tested with Contains on that result.
                        var selfGroups = SelfStockGroup.GetSelfGroupList(this.Symbol);
                        this.SelfGroups.Clear();
                        foreach (var item in BusinessCenter.QuotationCenter.SelfStock)
                        {
                            if (!selfGroups.Contains(item))
                            {
                                this.SelfGroups.Add(new SelectSelfGroup { IsSelect = true, Group = item });
                            }
                        }
                        if (BusinessCenter.QuotationCenter.SelfStock.Count > 1)
                        {
                            if (this.PopupWindow != null)
                            {
                                this.IsAddToSelfStock = true;
                                this.IsDeleteFromSelfStock = false;
                                this.PopupWindow.Popup(x, null);
                            }
                        }
                        else if (BusinessCenter.QuotationCenter.SelfStock.Count == 1)
                        {
                            SelfStockGroupHelper.AddSelfStock(this.Symbol, BusinessCenter.QuotationCenter.SelfStock.FirstOrDefault().GroupName);
                            BusinessCenter.QuotationCenter.SelfStock.FirstOrDefault().SymbolList.Add(this.Symbol);
                        }
                    }
                    );
            }
        }

        /// <summary>
        /// Mirror of AddToSelfStock: it lists only the groups that already contain Symbol. With one
        /// group, it removes the symbol from both the helper store and the group's SymbolList. With
        /// several groups and no popup found, the list is filled but nothing opens.
        /// </summary>
        public System.Windows.Input.ICommand DeleteFromSelfStock
        {
            get
            {
                return new DelegateCommand<Button>(
                    (x) =>
                    {
                        if (this.Symbol == null)
                        {
                            return;
                        }
                        var selfGroups = SelfStockGroup.GetSelfGroupList(this.Symbol);
                        this.SelfGroups.Clear();
                        foreach (var item in BusinessCenter.QuotationCenter.SelfStock)
                        {
                            if (selfGroups.Contains(item))
                            {
                                this.SelfGroups.Add(new SelectSelfGroup { IsSelect = true, Group = item });
                            }
                        }
                        if (BusinessCenter.QuotationCenter.SelfStock.Count > 1)
                        {
                            if (this.PopupWindow != null)
                            {
                                this.IsDeleteFromSelfStock = true;
                                this.IsAddToSelfStock = false;
                                this.PopupWindow.Popup(x, null);
                            }
                        }
                        else if (BusinessCenter.QuotationCenter.SelfStock.Count == 1)
                        {
                            SelfStockGroupHelper.DeleteSigleSelfStock(this.Symbol, BusinessCenter.QuotationCenter.SelfStock.FirstOrDefault().GroupName);
                            BusinessCenter.QuotationCenter.SelfStock.FirstOrDefault().SymbolList.Remove(this.Symbol);
                        }
                    }
                    );
            }
        }

        /// <summary>
        /// Returns (true, ServerCode) only when Symbol is a stock or an index. For any other symbol
        /// type, or when there is no symbol, it returns null rather than a tuple, so callers must
        /// check for null.
        /// </summary>
        public System.Func<Tuple<bool, string>> GetF10SymbolID
        {
            get
            {
                return () =>
                {
                    if (this.Symbol != null)
                    {
                        if (this.Symbol.SymbolType == SymbolType.Stock || this.Symbol.SymbolType == SymbolType.Index)
                        {
                            return new Tuple<bool, string>(true, this.Symbol.ServerCode);
                        }
                    }
                    return null;
                };
            }
        }

        /// <summary>
        /// Applies the popup's choices for whichever mode is active. Each checked group is updated
        /// both through SelfStockGroupHelper and in its in-memory SymbolList, then the flag is
        /// reset, the list cleared and the popup closed. The opening commands always leave one flag
        /// false, so at most one block runs.
        /// </summary>
        public IControlCommand OKButtonCommand
        {
            get
            {
                string s = "OKButtonCommand";
                return new ControlCommand((cc) =>
                {
                    if (this.IsAddToSelfStock)
                    {
                        foreach (var item in this.SelfGroups)
                        {
                            if (item != null && item.IsSelect)
                            {
                                SelfStockGroupHelper.AddSelfStock(this.Symbol, item.Group.GroupName);
                                item.Group.SymbolList.Add(this.Symbol);
                            }
                        }
                        this.IsAddToSelfStock = false;
                        this.SelfGroups.Clear();
                        this.PopupWindow.Close();
                    }
                    if (this.IsDeleteFromSelfStock)
                    {
                        foreach (var item in this.SelfGroups)
                        {
                            if (item != null && item.IsSelect)
                            {
                                SelfStockGroupHelper.DeleteSigleSelfStock(this.Symbol, item.Group.GroupName);
                                item.Group.SymbolList.Remove(this.Symbol);
                            }
                        }
                        this.IsDeleteFromSelfStock = false;
                        this.SelfGroups.Clear();
                        this.PopupWindow.Close();
                    }
                }, null, false, s);
            }
        }

        /// <summary>
        /// Sets the symbol and period, then waits for the next DataSourceLoaded to place the focus
        /// range. If the chart has not been found yet, only SymbolID is set and the focus request
        /// is dropped.
        /// </summary>
        public void ShowChartWithFocus(string symbolID, DateTime focusEndDateTime, int focusedDaysCount, Formula.Period period)
        {
            this.SymbolID = symbolID;
            if (this.TechnicalAnalysic != null)
            {
                this.TechnicalAnalysic.Period = period;
                // The handler variable is declared first so the lambda can refer to itself. It
                // unsubscribes before calling SetFocus, so it runs for one load only.
                EventHandler<LineDataSourceEventArgs> handler = null;
                handler = (delegate (object d, LineDataSourceEventArgs e)
                {
                    this.TechnicalAnalysic.DataSourceLoaded -= handler;
                    this.SetFocus(focusEndDateTime, focusedDaysCount);
                });
                this.TechnicalAnalysic.DataSourceLoaded += handler;
            }
        }

        /// <summary>
        /// Same as ShowChartWithFocus without the focus step. The period is applied only once the
        /// chart exists.
        /// </summary>
        public void ShowChart(string symbolID, Formula.Period period)
        {
            this.SymbolID = symbolID;
            if (this.TechnicalAnalysic != null)
            {
                this.TechnicalAnalysic.Period = period;
            }
        }

        /// <summary>
        /// Scans from the newest point backwards for the last one at or before focusEndDateTime,
        /// then selects a window of focusedPointsCount points ending there, clamped at 0. For
        /// example, with a match at index 80 and a count of 30, the range is 51..80; with a count
        /// of 100, it becomes 0..80.
        /// </summary>
        public void SetFocus(DateTime focusEndDateTime, int focusedPointsCount)
        {
            if (this.TechnicalAnalysic == null)
            {
                return;
            }
            if (this.TechnicalAnalysic.DataSource != null && this.TechnicalAnalysic.DataSource.Count > 0)
            {
                int pointsCount = this.TechnicalAnalysic.DataSource.Count;
                int index = -1;
                int startIndex = -1;
                for (int i = pointsCount - 1; i >= 0; i--)
                {
                    if (this.TechnicalAnalysic.DataSource[i].DateTime <= focusEndDateTime)
                    {
                        index = i;
                        break;
                    }
                }
                // A match at index 0 or no match at all leaves startIndex at -1, and that value is
                // passed on to SelectFocusRange unchanged.
                if (index > 0)
                {
                    startIndex = index - focusedPointsCount + 1;
                    if (startIndex < 0)
                    {
                        startIndex = 0;
                    }
                }
                this.TechnicalAnalysic.SelectFocusRange(startIndex, index);
            }
        }

        public void SetExType(ExdividendType type)
        {
            // Forwards to the chart without a null check, so this requires OnFirstActived to have
            // run.
            this.TechnicalAnalysic.SetExType(type);
        }
    }
}
