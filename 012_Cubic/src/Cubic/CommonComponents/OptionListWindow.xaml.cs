/*
 * Shows a pop-up picker of the option contracts on one underlying as a T-shaped board: calls on
 * the left, strike prices in a middle column, puts on the right, with one row per strike and one
 * column per expiry on each side. On first activation the window caches its named XAML elements
 * and styles, subscribes to SymbolIDChanged and builds the board, and that handler clears and
 * rebuilds it from the quotation center's symbol list. Double-clicking a contract label stores the
 * chosen symbol in Result, sets DialogResult and closes the window, and losing activation also
 * closes it. A small converter at the end maps empty text to a collapsed visibility.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cubic.Quotation;
using Cubic.Business;
using System.Windows.Markup;
using System.Windows.Data;
using Cubic.Wizard;
using QuadeRia.Common.Commands;
using System.Windows.Input;
using QuadeRia.Common.Utils;
using QuadeRia.Common.Helpers;

namespace Cubic.CommonComponents
{
    public class OptionListWindow : WindowBase
    {
        #region Property

        /// <summary>
        /// SymbolID is the underlying whose options are listed. The board builder only reacts
        /// through SymbolIDChanged, which is subscribed in OnFirstActived, so a value set before
        /// then is picked up by the initial build there.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID",
                      typeof(string), typeof(OptionListWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                          DefaultPropertyChangedCallback));

        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }

        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// Each board cell's option is compared by reference with CurrentSymbol to decide whether
        /// the cell gets the selected style.
        /// </summary>
        public static readonly DependencyProperty CurrentSymbolProperty = DependencyProperty.Register("CurrentSymbol",
                      typeof(SymbolBase), typeof(OptionListWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                          DefaultPropertyChangedCallback));

        public SymbolBase CurrentSymbol
        {
            get { return (SymbolBase)GetValue(CurrentSymbolProperty); }
            set { SetValue(CurrentSymbolProperty, value); }
        }

        public event PropertyChangedHandler CurrentSymbolChanged;

        public static readonly DependencyProperty ProductIdFilterProperty = DependencyProperty.Register("ProductIdFilter",
                      typeof(string), typeof(OptionListWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                          DefaultPropertyChangedCallback));

        public string ProductIdFilter
        {
            get { return (string)GetValue(ProductIdFilterProperty); }
            set { SetValue(ProductIdFilterProperty, value); }
        }

        public event PropertyChangedHandler ProductIdFilterChanged;

        /// <summary>
        /// 选中的期权行权价
        /// </summary>
        private double _closestExecPrice;
        /// <summary>
        /// Set on each rebuild to the call strike nearest the underlying's close price, or 0 when
        /// there is no underlying or no call; assigning an equal value raises no notification.
        /// </summary>
        public double ClosestExecPrice
        {
            get { return _closestExecPrice; }
            set
            {
                if (_closestExecPrice == value)
                {
                    return;
                }
                _closestExecPrice = value;
                OnPropertyChanged("ClosestExecPrice");
            }
        }

        /// <summary>
        /// 指示期权
        /// </summary>
        public SymbolBase Result
        {
            get;
            private set;
        }

        #endregion

        #region Field
        /// <summary>
        /// Header strips above the call and put halves, filled in opposite orders so each mirrors
        /// its half of the grid.
        /// </summary>
        private StackPanel cPanel;
        private StackPanel pPanel;
        private Grid valueGrid;
        /// <summary>
        /// Ensures the Deactivated handler is attached only once, even though keyboard focus can
        /// arrive many times.
        /// </summary>
        bool IsFirst = true;
        Style headerLabelStyle;
        Style contentLabelStyle;
        Style exPriceLabelStyle;

        Style backGroundGrid0;
        Style backGroundGrid1;
        Style cLabelStyle;
        Style pLabelStyle;
        Style selectedLabelStyle;
        Style selectedExPriceLabelStyle;

        /// <summary>
        /// Every option contract of the current underlying, refilled on each rebuild and searched
        /// by both the call and the put layout loops.
        /// </summary>
        readonly List<CNOSymbol> SelectedOptions = new List<CNOSymbol>();

        /// <summary>
        /// Width of each expiry column and height of each strike row; both also drive the window
        /// size computed in the builder.
        /// </summary>
        double perWidth = 60.0;
        double perHeight = 23.0;
        #endregion

        #region Ctor
        public OptionListWindow()
        {
            // Loads the markup by relative URI onto this instance, which the named-element lookups
            // in OnFirstActived depend on.
            System.Windows.Application.LoadComponent(this, QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri(@"OptionListWindow.xaml", UriKind.Relative));

            // Each read of DefaultDataGridDoubleClickCommand builds a new command, so it is read
            // once here and kept in the dependency property.
            DataGridDoubleClickCommand = DefaultDataGridDoubleClickCommand;
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Elements and styles are resolved here, not in the constructor, and the builder uses
        /// these fields, so it must not run before this method; FindResource throws if a key is
        /// absent.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            _dataGrid = GetElementByName<DataGrid>("DgOptionList");
            _grid = GetElementByName<Grid>("GdContainer");
            _buyLabel = GetElementByName<Label>("buyLb");
            _sellLabel = GetElementByName<Label>("sellLb");
            cPanel = GetElementByName<StackPanel>("cHeader");
            pPanel = GetElementByName<StackPanel>("pHeader");
            valueGrid = GetElementByName<Grid>("valueGrid");

            headerLabelStyle = FindResource("headerLabelStyle") as Style;
            contentLabelStyle = FindResource("contentLabelStyle") as Style;
            exPriceLabelStyle = FindResource("exPriceLabelStyle") as Style;
            backGroundGrid0 = FindResource("backGroundGrid0") as Style;
            backGroundGrid1 = FindResource("backGroundGrid1") as Style;
            cLabelStyle = FindResource("cLabelStyle") as Style;
            pLabelStyle = FindResource("pLabelStyle") as Style;
            selectedLabelStyle = FindResource("selectedLabelStyle") as Style;
            selectedExPriceLabelStyle = FindResource("selectedExPriceLabelStyle") as Style;

            SymbolIDChanged += OptionListWindow_SymbolIDChanged;
            // Runs the build once directly so a SymbolID that was set before the subscription
            // still produces a board.
            OptionListWindow_SymbolIDChanged();
        }

        /// <summary>
        /// Rebuilds the whole board for the current SymbolID: it gathers the options, sets the
        /// header strips, sizes the window, defines rows and columns, then places call cells, the
        /// strike cell and put cells row by row.
        /// </summary>
        void OptionListWindow_SymbolIDChanged()
        {
            ClosestExecPrice = 0;
            SelectedOptions.Clear();
            var underlyingSymbol = BusinessCenter.QuotationCenter.GetSymbol(this.SymbolID);
            // Cast assumes every Option-type symbol is a CNOSymbol and throws InvalidCastException
            // on any other type.
            SelectedOptions.AddRange(BusinessCenter.QuotationCenter.AllSymbols
                .Where(x => x.SymbolType == SymbolType.Option).Cast<CNOSymbol>()
                .Where(x => x.BasicStkId == SymbolID));

            _grid.Visibility = Visibility.Visible;

            // With no options the container is hidden and nothing else is rebuilt.
            if (SelectedOptions.Count == 0)
            {
                _grid.Visibility = Visibility.Collapsed;
                return;
            }
            if (SelectedOptions.Count > 0 && underlyingSymbol != null)
            {
                // Example: close 2.53 and call strikes 2.40, 2.50 and 2.60 give distances 0.13,
                // 0.03 and 0.07, so 2.50 is chosen; with no calls FirstOrDefault yields 0.
                ClosestExecPrice = SelectedOptions.Where(x => x.OptionCPFlag == 'C').OrderBy(x => Math.Abs(x.ExecPrice - underlyingSymbol.ClosePrice)).Select(x => x.ExecPrice).FirstOrDefault();
            }
            else
            {
                ClosestExecPrice = 0;
            }
            //日期
            var allMonths = SelectedOptions.Where(x => x.EndDate.HasValue).Select(x => x.EndDate).Distinct().OrderByDescending(x => x.Value).ToList();
            // Expiries are sorted latest first. Call headers are appended in that order while put
            // headers are inserted at the front, so three expiries A<B<C read C B A over the calls
            // and A B C over the puts, with the nearest expiry beside the strike column on both
            // sides.
            cPanel.Children.Clear();
            pPanel.Children.Clear();
            foreach (var item in allMonths)
            {
                Label header = new Label();
                // The header shows a two-digit year followed by a two-digit month.
                header.Content = item.Value.ToString("yyMM");
                header.Style = headerLabelStyle;
                cPanel.Children.Add(header);
                header = new Label();
                header.Content = item.Value.ToString("yyMM");
                header.Style = headerLabelStyle;
                pPanel.Children.Insert(0, header);
            }

            //行权价
            var priceList = SelectedOptions.OrderBy(x => x.ExecPrice).Select(x => x.ExecPrice).Distinct().ToList();

            if (priceList.Count == 0)
            {
                return;
            }

            // Example: 3 expiries give 60·3·2 + 100 + 10 = 470 wide, where 100 matches the strike
            // column; 10 strikes give 23·10 + 120 = 350 high.
            Window.Width = perWidth * allMonths.Count * 2 + 100 + 10;
            Window.Height = perHeight * priceList.Count + 120;
            // Row and column definitions and children are cleared before the grid is rebuilt for
            // the current expiries and strikes.
            valueGrid.ColumnDefinitions.Clear();
            valueGrid.RowDefinitions.Clear();
            valueGrid.Children.Clear();

            // One background grid per strike row spans all 2N+1 columns and alternates two styles;
            // it is added before the labels, so the labels render on top of it.
            for (int i = 0; i < priceList.Count; i++)
            {
                valueGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(perHeight) });//添加Grid行
                Grid child_grid = new Grid();
                valueGrid.Children.Add(child_grid);
                Grid.SetRow(child_grid, i);
                Grid.SetColumnSpan(child_grid, allMonths.Count * 2 + 1);
                if (i % 2 == 0)
                {
                    child_grid.Style = backGroundGrid0;
                }
                else
                {
                    child_grid.Style = backGroundGrid1;
                }
            }

            // The column layout is N call columns at 0..N-1, the 100-wide strike column at index
            // N, and N put columns at N+1..2N.
            for (int i = 0; i < allMonths.Count; i++)
            {
                valueGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(perWidth) });
            }
            valueGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });//Button
            for (int i = 0; i < allMonths.Count; i++)
            {
                valueGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(perWidth) });
            }
            // setPice is the strike nearest the underlying's last price and marks the highlighted
            // strike cell. Ties keep the first option found, because the comparison is strict. If
            // the symbol is missing the price is NaN, no comparison succeeds, and setPice stays 0.
            SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(SymbolID);
            double price = symbol != null ? symbol.GetLastPrice() : double.NaN;
            double setPice = 0;
            double difference = double.MaxValue;
            foreach (var item in SelectedOptions)
            {
                if (Math.Abs(item.ExecPrice - price) < difference)
                {
                    difference = Math.Abs(item.ExecPrice - price);
                    setPice = item.ExecPrice;
                }
            }
            for (int i = 0; i < priceList.Count; i++)
            {
                for (int j = 0; j < allMonths.Count; j++)
                {
                    // Call for expiry j goes to column j, so the latest expiry sits at column 0;
                    // the Tag holds the option itself, which the double-click handler reads back.
                    var s = SelectedOptions.FirstOrDefault(x => x.ExecPrice.Equal(priceList[i]) && x.EndDate == allMonths[j] && x.OptionCPFlag == 'C');
                    if (s != null)
                    {
                        Label label = new Label();
                        label.Tag = s;
                        label.Style = (label.Tag as SymbolBase == CurrentSymbol) ? selectedLabelStyle : cLabelStyle;
                        label.MouseDoubleClick += pHeader_MouseDoubleClick;
                        valueGrid.Children.Add(label);
                        Grid.SetRow(label, i);
                        Grid.SetColumn(label, j);
                    }
                }
                Label exPrice = new Label();
                // N2 formats 2.5 as "2.50", using the current culture's separators.
                exPrice.Content = string.Format("{0:N2}", priceList[i]);
                if (priceList[i].Equal(setPice))
                {
                    exPrice.Style = selectedExPriceLabelStyle;
                }
                else
                {
                    exPrice.Style = exPriceLabelStyle;
                }
                valueGrid.Children.Add(exPrice);
                Grid.SetRow(exPrice, i);
                Grid.SetColumn(exPrice, allMonths.Count);
                for (int j = 0; j < allMonths.Count; j++)
                {
                    // A put goes to column 2N−j. With N=3, j=0 (latest) lands at column 6, the far
                    // right, and j=2 (earliest) lands at column 4, next to the strike column at 3.
                    var s = SelectedOptions.FirstOrDefault(x => x.ExecPrice == priceList[i] && x.EndDate == allMonths[j] && x.OptionCPFlag == 'P');
                    if (s != null)
                    {
                        Label label = new Label();
                        label.Tag = s;
                        label.Style = (label.Tag as SymbolBase == CurrentSymbol) ? selectedLabelStyle : pLabelStyle;
                        label.MouseDoubleClick += pHeader_MouseDoubleClick;
                        valueGrid.Children.Add(label);
                        Grid.SetRow(label, i);
                        Grid.SetColumn(label, (allMonths.Count * 2 - j));
                    }
                }
            }
        }

        /// <summary>
        /// A double-click can land on an element inside the label, so the handler walks up the
        /// parents to the nearest Label and takes the option from its Tag.
        /// </summary>
        void pHeader_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }
            DependencyObject child = (DependencyObject)e.OriginalSource;
            while (child != null && !(child is Label))
            {
                child = ViewHelper.GetParentObject(child);

            }

            // A click with no Label ancestor, or a label without a symbol Tag, is marked handled
            // and ignored.
            if (child == null)
            {
                e.Handled = true;
                return;
            }
            var sb = (child as Label).Tag as SymbolBase;

            if (sb == null)
            {
                e.Handled = true;
                return;
            }

            // The window closes only if still visible, since a Deactivated close may already have
            // happened.
            DialogResult = true;
            Result = sb;
            if (Window.IsVisible)
            {
                Window.Close();
            }
        }

        /// <summary>
        /// Window may still be null before the control is hosted, so the subscription waits for a
        /// focus event that comes when Window is set.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            if (Window != null && IsFirst)
            {
                Window.Deactivated += Window_Deactivated;
                IsFirst = false;
            }
        }

        /// <summary>
        /// Closes the picker as soon as it loses activation, so clicking elsewhere dismisses it
        /// without a selection.
        /// </summary>
        void Window_Deactivated(object sender, EventArgs e)
        {
            if (Window.IsVisible)
            {
                Window.Close();
            }
        }

        #endregion

        #region DataGrid
        DataGrid _dataGrid;
        Grid _grid;

        public ICommand DataGridDoubleClickCommand
        {
            get { return (ICommand)GetValue(DataGridDoubleClickCommandProperty); }
            set { SetValue(DataGridDoubleClickCommandProperty, value); }
        }

        /// <summary>
        /// Unlike the board cells, this command expects the label's Tag to be a symbol ID string
        /// and resolves it through the quotation center; a Tag of any other type reaches GetSymbol
        /// as null.
        /// </summary>
        public ICommand DefaultDataGridDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<object, MouseButtonEventArgs>((s, e) =>
                {
                    if (e.Handled)
                    {
                        return;
                    }
                    DependencyObject child = (DependencyObject)e.OriginalSource;


                    while (child != null && !(child is Label))
                    {
                        child = ViewHelper.GetParentObject(child);

                    }

                    if (child == null)
                    {
                        e.Handled = true;
                        return;
                    }
                    var sb = QuotationCenter.QuotCenter.GetSymbol((child as Label).Tag as string);

                    if (sb == null)
                    {
                        e.Handled = true;
                        return;
                    }

                    DialogResult = true;
                    Result = sb;
                    if (Window.IsVisible)
                    {
                        Window.Close();
                    }
                });
            }
        }

        /// <summary>
        /// Changes to the command go through DefaultControlCommandChangedCallback.
        /// </summary>
        public static readonly DependencyProperty DataGridDoubleClickCommandProperty = DependencyProperty.Register("DataGridDoubleClickCommand",
                         typeof(ICommand), typeof(OptionListWindow), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));
        #endregion

        // Label Buy
        Label _buyLabel;

        // Label Sell
        Label _sellLabel;
    }

    /// <summary>
    /// Null, non-string or empty values map to Collapsed and any other string maps to Visible;
    /// ConvertBack returns null, and ProvideValue returns this instance, so the converter can be
    /// written inline in XAML as a markup extension.
    /// </summary>
    public class StringNullOrEmptyToVisibilityConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var str = value as string;
            return string.IsNullOrEmpty(str) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
