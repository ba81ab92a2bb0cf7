/*
 * Window that lists transfer quotations from the quotation center and opens an order window for a
 * chosen one. The constructor loads the XAML, wires SearchCommand to SearchQuotation and
 * OrderCommand to ShowTransferOrder, creates the result collection and runs a first search.
 * SearchQuotation reads the current SymbolID, BSFlag and ValidateFlag values as filters and
 * rebuilds TransferQuotations in place, so the collection the view binds to keeps the same
 * instance. ShowTransferOrder packs the chosen symbol into a caret-separated parameter string for
 * the order window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.Wizard;
using Cubic.Quotation;
using System.Windows.Markup;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using System.Collections.ObjectModel;
using QuadeRia.Common.Commands;
using Cubic.Business;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// Interaction logic for TransferQuotation.xaml
    /// </summary>
    public class TransferQuotation : WindowBase
    {
        #region DependencyProerty

        /// <summary>
        /// The filter properties bind two-way by default, so input fields in the view write back
        /// here and SearchQuotation sees the new values on its next run. The empty default applies
        /// no server code filter.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty
            = DependencyProperty.Register("SymbolID",
                                          typeof(string),
                                          typeof(TransferQuotation),
                                          new FrameworkPropertyMetadata(
                                              "",
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal,
                                              DefaultPropertyChangedCallback));

        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }

        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// SearchQuotation keeps only symbols whose OrderType string contains this character; with
        /// the default 'B', a symbol whose OrderType is "S" is dropped.
        /// </summary>
        public static readonly DependencyProperty BSFlagProperty
            = DependencyProperty.Register("BSFlag",
                                          typeof(char),
                                          typeof(TransferQuotation),
                                          new FrameworkPropertyMetadata(
                                              'B',
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal,
                                              DefaultPropertyChangedCallback));

        public char BSFlag
        {
            get { return (char)GetValue(BSFlagProperty); }
            set { SetValue(BSFlagProperty, value); }
        }

        public event PropertyChangedHandler BSFlagChanged;

        public static readonly DependencyProperty TransferTypeProperty
            = DependencyProperty.Register("TransferType",
                                          typeof(char),
                                          typeof(TransferQuotation),
                                          new FrameworkPropertyMetadata(
                                              'T',
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal,
                                              DefaultPropertyChangedCallback));

        public char TransferType
        {
            get { return (char)GetValue(TransferTypeProperty); }
            set { SetValue(TransferTypeProperty, value); }
        }

        public event PropertyChangedHandler TransferTypeChanged;

        /// <summary>
        /// Only the exact value "1" turns on the status filter in SearchQuotation; the default "0",
        /// any other value or a blank value leaves status unfiltered.
        /// </summary>
        public static readonly DependencyProperty ValidateFlagProperty
            = DependencyProperty.Register("ValidateFlag",
                                          typeof(string),
                                          typeof(TransferQuotation),
                                          new FrameworkPropertyMetadata(
                                              "0",
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal,
                                              DefaultPropertyChangedCallback));

        public string ValidateFlag
        {
            get { return (string)GetValue(ValidateFlagProperty); }
            set { SetValue(ValidateFlagProperty, value); }
        }

        public event PropertyChangedHandler ValidateFlagChanged;


        /// <summary>
        /// Starts as null; the constructor assigns a collection, and SearchQuotation clears and
        /// refills that same instance rather than replacing it.
        /// </summary>
        public static readonly DependencyProperty TransferQuotationsProperty
            = DependencyProperty.Register("TransferQuotations",
                                          typeof(ObservableCollection<TransferQuotationModel>),
                                          typeof(TransferQuotation),
                                          new FrameworkPropertyMetadata(
                                              null,
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal,
                                              DefaultPropertyChangedCallback));

        public ObservableCollection<TransferQuotationModel> TransferQuotations
        {
            get { return (ObservableCollection<TransferQuotationModel>)GetValue(TransferQuotationsProperty); }
            set { SetValue(TransferQuotationsProperty, value); }
        }

        public event PropertyChangedHandler orderTypeDetailFlagChanged;

        /// <summary>
        /// 查询
        /// </summary>
        public static readonly DependencyProperty SearchCommandProperty
            = DependencyProperty.Register("SearchCommand",
                                          typeof(ICommand),
                                          typeof(TransferQuotation),
                                          new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));
        public ICommand SearchCommand
        {
            get { return (ICommand)GetValue(SearchCommandProperty); }
            set { SetValue(SearchCommandProperty, value); }
        }

        /// <summary>
        /// 搜索区域的可见性
        /// </summary>
        public static readonly DependencyProperty SearchPanelVisibleProperty
            = DependencyProperty.Register("SearchPanelVisible",
                                          typeof(Visibility),
                                          typeof(TransferQuotation),
                                          new FrameworkPropertyMetadata(
                                              Visibility.Collapsed,
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal,
                                              DefaultPropertyChangedCallback));

        /// <summary>
        /// Starts collapsed, so the search area stays hidden until something sets this to Visible.
        /// </summary>
        public Visibility SearchPanelVisible
        {
            get { return (Visibility)GetValue(SearchPanelVisibleProperty); }
            set { SetValue(SearchPanelVisibleProperty, value); }
        }

        public event PropertyChangedHandler SearchPanelChanged;


        /// <summary>
        /// 转让下单
        /// </summary>
        public static readonly DependencyProperty OrderCommandProperty
            = DependencyProperty.Register("OrderCommand",
                                          typeof(ICommand),
                                          typeof(TransferQuotation),
                                          new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));
        public ICommand OrderCommand
        {
            get { return (ICommand)GetValue(OrderCommandProperty); }
            set { SetValue(OrderCommandProperty, value); }
        }

        #endregion

        public TransferQuotation()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("TransferQuotation.xaml", UriKind.Relative));

            // In the designer or off the main thread the constructor stops here, so both commands
            // and TransferQuotations stay null and no search runs.
            if (ViewHelper.IsInDesignMode || ApplicaionHelper.IsInMainThread == false)
            {
                return;
            }
            this.SearchCommand = new DelegateCommand(SearchQuotation);
            this.OrderCommand = new DelegateCommand<TransferSymbol>(ShowTransferOrder);
            // The collection must exist before the search below, because SearchQuotation calls
            // Clear and Add on it without a null check.
            this.TransferQuotations = new ObservableCollection<TransferQuotationModel>();
            // The first search runs with the default filters: any server code, OrderType
            // containing 'B', no status filter.
            SearchQuotation();
        }

        /// <summary>
        /// 打开转让下单窗口
        /// </summary>
        /// <param name="symbol">The selected transfer quotation.</param>
        private void ShowTransferOrder(TransferSymbol symbol)
        {
            // A null command parameter is ignored and no window opens.
            if (symbol != null)
            {
                string orderType = "";
                // Drops the first character of OrderType when it has two or more: "XY" becomes
                // "Y", while a one-character or empty value is passed on unchanged.
                if (symbol.OrderType.Length >= 2)
                {
                    orderType = symbol.OrderType.Substring(1);
                }
                else
                {
                    orderType = symbol.OrderType;
                }
                // Seven fields joined by '^' in a fixed order, ending with the literal "FIX"; for
                // example code 600001, appoint number 12, desk D1, price 10.5, quantity 100 and
                // order type Y give "600001^12^D1^10.5^100^Y^FIX". Reordering the fields changes
                // what the order window receives.
                string parameter = string.Format("{0}^{1}^{2}^{3}^{4}^{5}^{6}",
                    symbol.StkID,
                    symbol.AppointNo,
                    symbol.DeskId,
                    symbol.OrderPrice.ToString(),
                    symbol.OrderQty.ToString(),
                    orderType,
                    "FIX");
                // The order window is created by its menu key with the same parameter string;
                // creation can return null, in which case nothing is shown.
                WindowBase window = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.TransferSimpleOrder, parameter, false);
                if (window != null)
                {
                    // The parameter string is also set on Parameters after creation, so the window
                    // has it even if creation did not store it.
                    window.Parameters = parameter;
                    window.Show(this.Window, false);
                }
            }
        }

        /// <summary>
        ///  查询转让行情
        /// </summary>
        private void SearchQuotation()
        {
            // Row numbers start at 0 and follow the final sorted and filtered order.
            int no = 0;
            // ToList makes a new list sorted by Code, so the filters below replace this local list
            // and leave the quotation center's collection untouched.
            List<TransferSymbol> symbols = QuotationCenter.QuotCenter.TransferSymbols.OrderBy(x => x.Code).ToList();

            if (!string.IsNullOrWhiteSpace(SymbolID))
            {
                // Exact match against ServerCode, not against Code, which only sets the sort
                // order.
                symbols = symbols.Where(x => x.ServerCode == SymbolID).ToList();
            }

            // Applied on every search, so BSFlag always narrows the result; the character is
            // matched anywhere in OrderType.
            symbols = symbols.Where(x => x.OrderType.Contains(BSFlag)).ToList();

            // With ValidateFlag "1", only symbols whose StatusCode is also "1" remain; otherwise
            // StatusCode is not checked.
            if (!string.IsNullOrWhiteSpace(ValidateFlag) && ValidateFlag == "1")
            {
                symbols = symbols.Where(x => x.StatusCode == ValidateFlag).ToList();
            }

            // Clearing and refilling the bound collection, instead of assigning a new one, lets
            // the list update through collection change notifications and keeps existing bindings
            // attached.
            TransferQuotations.Clear();

            foreach (TransferSymbol symbol in symbols)
            {
                TransferQuotationModel model = new TransferQuotationModel();

                // Post-increment, so three matching symbols get NO 0, 1 and 2.
                model.NO = no++;
                model.Symbol = symbol;
                TransferQuotations.Add(model);
            }
        }

    }
}
