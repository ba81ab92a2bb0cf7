/*
 * Shows category-by-category text information for one stock or fund. Whenever SymbolID settles on
 * a new symbol, OnSymbolIDChanged resolves it and moves the quote subscription to it. It then
 * requests the category list and picks a category, restoring the previous one by name when it can.
 * Category text is fetched lazily: selecting a category with empty text sends one more request for
 * that category alone, and GetFirstNotNullInfomationPage may fetch several in turn. The last
 * symbol ID lives in a static field shared across window instances, and ExportCommand saves the
 * selected category to a text file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Cubic.Quotation;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Commands;
using Cubic.Wizard;
using Protocol;
using System.Windows.Input;
using Cubic.Connection;
using System.Collections.ObjectModel;
using QuadeRia.Common;
using Microsoft.Win32;
using System.IO;
using Cubic.GlobalInfo;
using Cubic.Business;

namespace Cubic.DailyInformation
{
    public class DefaultWindow : WindowBase
    {
        /// <summary>
        /// SymbolID, Symbol, SymbolAllInfomation and SelectedCatalog are all registered two-way and
        /// journaled, and they share the same change callback.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register(
                "SymbolID", typeof(string), typeof(DefaultWindow),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    DefaultPropertyChangedCallback));
        [AutoTrigger("SymbolID", AutoTriggerMode.ExceptStartup)]
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }
        public event PropertyChangedHandler SymbolIDChanged;

        public static readonly DependencyProperty SymbolProperty =
           DependencyProperty.Register(
               "Symbol", typeof(SymbolBase), typeof(DefaultWindow),
               new FrameworkPropertyMetadata(null,
                   FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                   DefaultPropertyChangedCallback));
        public SymbolBase Symbol
        {
            get { return (SymbolBase)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }
        public event PropertyChangedHandler SymbolChanged;

        public static readonly DependencyProperty SymbolAllInfomationProperty =
           DependencyProperty.Register(
               "SymbolAllInfomation", typeof(ObservableCollection<SymbolInfomation>), typeof(DefaultWindow),
               new FrameworkPropertyMetadata(null,
                   FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                   DefaultPropertyChangedCallback));
        public ObservableCollection<SymbolInfomation> SymbolAllInfomation
        {
            get { return (ObservableCollection<SymbolInfomation>)GetValue(SymbolAllInfomationProperty); }
            set { SetValue(SymbolAllInfomationProperty, value); }
        }
        public event PropertyChangedHandler SymbolAllInfomationChanged;

        public static readonly DependencyProperty SelectedCatalogProperty =
           DependencyProperty.Register(
               "SelectedCatalog", typeof(SymbolInfomation), typeof(DefaultWindow),
               new FrameworkPropertyMetadata(null,
                   FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                   DefaultPropertyChangedCallback));
        public SymbolInfomation SelectedCatalog
        {
            get { return (SymbolInfomation)GetValue(SelectedCatalogProperty); }
            set { SetValue(SelectedCatalogProperty, value); }
        }
        public event PropertyChangedHandler SelectedCatalogChanged;

        /// <summary>
        /// SubscribeFields is static, so it is already initialized when this instance field runs,
        /// even though it is declared further down.
        /// </summary>
        private SubscribeProxy SP = new SubscribeProxy(SubscribeFields);
        /// <summary>
        /// Static, so every window instance shares it: OnDispose stores the current ID here, and
        /// the next window constructed starts with that ID.
        /// </summary>
        private static string LastSymbolID = "";
        public DefaultWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri(@"DefaultWindow.xaml", UriKind.Relative));
            if (!string.IsNullOrWhiteSpace(LastSymbolID))
                SymbolID = LastSymbolID;
            // The window starts with an empty collection so that OnSymbolIDChanged can call Clear
            // before the first list has loaded.
            SymbolAllInfomation = new ObservableCollection<SymbolInfomation>();
            SelectedCatalogChanged += new PropertyChangedHandler(DefaultWindow_SelectedCatalogChanged);
        }

        /// <summary>
        /// When a category is selected and its text is null or empty, this fetches the text for
        /// that category alone and then scrolls the viewer back to the top-left. The answer is used
        /// only when it holds exactly one item; otherwise the text stays as it was. Null bytes are
        /// stored as "", so the category is requested again the next time it is selected.
        /// </summary>
        void DefaultWindow_SelectedCatalogChanged()
        {
            if (SelectedCatalog != null)
            {
                if (SelectedCatalog.CategoryInfomation == null || SelectedCatalog.CategoryInfomation.Length == 0)
                {
                    MKTGetStkInfomationReq req = new MKTGetStkInfomationReq();
                    req.InfoSource = "vast";
                    // Uses SymbolID here, whereas the list request uses Symbol.ServerCode.
                    req.StkID = SymbolID;
                    req.CategoryName = SelectedCatalog.CategoryName;
                    MKTGetStkInfomationANS ans = null;
                    try
                    {
                        ans = RequestCenter.ReqCenter.Request(req, Cubic.Connection.Timeout.Short) as MKTGetStkInfomationANS;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg(ex);
                        // On an exception the method logs it and returns here, so the scroll reset
                        // below is skipped.
                        return;
                    }
                    if (ans != null && ans.StkInfomationGroup != null && ans.StkInfomationGroup.Items.Count == 1)
                    {
                        SelectedCatalog.CategoryInfomation = ans.StkInfomationGroup.Items[0].CategoryInfomation == null ? "" : Encoding.UTF8.GetString(ans.StkInfomationGroup.Items[0].CategoryInfomation);
                    }
                }
            }
            this.GetElementByName<ScrollViewer>("Sv").ScrollToVerticalOffset(0);
            this.GetElementByName<ScrollViewer>("Sv").ScrollToHorizontalOffset(0);
        }

        /// <summary>
        /// Parameters are applied first, so a symbol passed in them overrides the one restored from
        /// LastSymbolID. The default stock code is used only when SymbolID is still blank. The
        /// handler is attached after SymbolID is set and is then called once directly, so the
        /// initial symbol gets loaded.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            base.ParametersChanged += new PropertyChangedHandler(SymbolIDParametersChanged);
            SymbolIDParametersChanged();
            if (string.IsNullOrWhiteSpace(SymbolID))
                SymbolID = GlobalContext.DefaultStockCode;
            SymbolIDChanged += new PropertyChangedHandler(OnSymbolIDChanged);
            OnSymbolIDChanged();
        }

        /// <summary>
        /// Parameters is looked up as a symbol, and when the lookup succeeds its ServerCode becomes
        /// SymbolID. Parameters is cleared either way, so the same value is not applied twice.
        /// </summary>
        private void SymbolIDParametersChanged()
        {
            if (!string.IsNullOrWhiteSpace(base.Parameters))
            {
                var symbol = BusinessCenter.QuotationCenter.GetSymbol(Parameters);
                if (symbol != null)
                    SymbolID = symbol.ServerCode;
                Parameters = null;
            }
        }

        /// <summary>
        /// Returns without changing anything when the ID is blank, when it resolves to no symbol,
        /// when the symbol is the one already shown, or when the symbol is neither a stock nor a
        /// fund.
        /// </summary>
        void OnSymbolIDChanged()
        {
            if (!string.IsNullOrWhiteSpace(SymbolID))
            {
                var symbol = Quotation.QuotationCenter.QuotCenter.GetSymbol(SymbolID);
                if (symbol == null || symbol == Symbol || (symbol.SymbolType != SymbolType.Stock && symbol.SymbolType != SymbolType.Fund))
                    return;
                Symbol = symbol;
                // Unsubscribing everything first leaves only the new symbol's fields subscribed.
                SP.UnSubscribeAll();
                SP.SubscribeAsync(Symbol, null, 0);
                // The name is captured before the list is cleared, so the same category can be
                // selected again on the new symbol's list.
                string lastselectedname = null;
                if (SelectedCatalog != null)
                {
                    lastselectedname = SelectedCatalog.CategoryName;
                }
                // The list is cleared before the request, so a failed or empty answer leaves it
                // empty.
                SymbolAllInfomation.Clear();
                MKTGetStkInfomationReq req = new MKTGetStkInfomationReq();
                req.InfoSource = "vsta";
                req.StkID = Symbol.ServerCode;
                MKTGetStkInfomationANS ans = null;
                try
                {
                    ans = RequestCenter.ReqCenter.Request(req, Cubic.Connection.Timeout.Short) as MKTGetStkInfomationANS;
                }
                catch (Exception ex)
                {
                    // The message box is posted with BeginInvoke, so logging and the return below
                    // do not wait for it to close.
                    CommonDispatcher.Dispatcher.BeginInvoke(new Action(() => {
                        MessageBox.Show(string.Format("请求信息失败，{0}", ex.Message),
                            "错误信息",
                             MessageBoxButton.OK,
                            MessageBoxImage.Error);
                    }));
                    LogHelper.LogErrMsg(ex);
                    return;
                }
                if (ans == null || ans.StkInfomationGroup == null || !ans.StkInfomationGroup.Any())
                {
                    return;
                }
                List<SymbolInfomation> items = new List<SymbolInfomation>();
                foreach (var it in ans.StkInfomationGroup)
                {
                    // Null bytes become "", and sortSerial is cast to int.
                    items.Add(new SymbolInfomation(it.CategoryInfomation == null ? "" : Encoding.UTF8.GetString(it.CategoryInfomation), it.CategoryName, (int)it.sortSerial));
                }
                // Sorts ascending by SortSerial, so serials 3, 1, 2 display as 1, 2, 3. OrderBy is
                // stable, so equal serials keep the order of the answer.
                SymbolAllInfomation = new ObservableCollection<SymbolInfomation>(items.OrderBy(x => x.SortSerial));
                if (!string.IsNullOrWhiteSpace(lastselectedname))
                {
                    // If the previous category is not in the new list, the first category with
                    // text is selected instead.
                    SelectedCatalog = SymbolAllInfomation.FirstOrDefault(x=>x.CategoryName==lastselectedname);
                    if (SelectedCatalog == null)
                        SelectedCatalog = GetFirstNotNullInfomationPage();
                }
                else
                    SelectedCatalog = GetFirstNotNullInfomationPage();
            }
        }

        /// <summary>
        /// Walks the categories in display order and returns the first one that already has text or
        /// whose freshly fetched text is non-empty. Each empty category costs one request. An
        /// exception is logged and the loop moves on to the next category. If no category yields
        /// text, the method returns the first item, or null when the list is empty.
        /// </summary>
        private SymbolInfomation GetFirstNotNullInfomationPage()
        {
            SymbolInfomation ret = null;
            foreach (var info in SymbolAllInfomation)
            {
                if (info.CategoryInfomation == null || info.CategoryInfomation.Length == 0)
                {
                    MKTGetStkInfomationReq req = new MKTGetStkInfomationReq();
                    req.InfoSource = "vast";
                    req.StkID = SymbolID;
                    req.CategoryName = info.CategoryName;
                    MKTGetStkInfomationANS ans = null;
                    try
                    {
                        ans = RequestCenter.ReqCenter.Request(req, Cubic.Connection.Timeout.Short) as MKTGetStkInfomationANS;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg(ex);
                        continue;
                    }
                    if (ans != null && ans.StkInfomationGroup != null && ans.StkInfomationGroup.Items.Count == 1)
                    {
                        info.CategoryInfomation = ans.StkInfomationGroup.Items[0].CategoryInfomation == null ? "" : Encoding.UTF8.GetString(ans.StkInfomationGroup.Items[0].CategoryInfomation);
                    }
                    if (info.CategoryInfomation != null && info.CategoryInfomation.Length > 0)
                    {
                        ret = info;
                        break;
                    }
                }
                else
                {
                    ret = info;
                    break;
                }
            }
            if (ret == null)
            {
                ret = SymbolAllInfomation.FirstOrDefault();
            }
            return ret;
        }

        /// <summary>
        /// Drops a SymbolID trigger whose value resolves to a symbol that is neither a stock nor a
        /// fund. Unknown symbols, null values and other trigger names pass through to the base.
        /// </summary>
        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            if (name == "SymbolID" && value != null)
            {
                SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                if (symbol != null)
                {
                    var stype = symbol.SymbolType;
                    if (stype != SymbolType.Stock && stype != SymbolType.Fund)
                        return;

                }
            }
            base.OnTrigger(source, name, value);

        }

        static Cubic.Quotation.SymbolField[] SubscribeFields = { SymbolField.OpenPrice, SymbolField.SettlementPrice, SymbolField.PreSettlementPrice, SymbolField.ClosePrice, SymbolField.ImbalanceQty, SymbolField.OverBoundRate, SymbolField.FMC, SymbolField.TotalKnockAmt, SymbolField.TotalKnockQty };
        /// <summary>
        /// The base is disposed first, then SP is disposed once and nulled. The current SymbolID is
        /// saved for the next window.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            if (SP != null && !SP.IsDisposed)
            {
                SP.Dispose();
                SP = null;
            }
            LastSymbolID = SymbolID;
        }
        /// <summary>
        /// Each get builds a new DelegateCommand. CanExecute requires a non-empty SymbolID, and
        /// execution does nothing without a selection. The file contains the category name, a blank
        /// line and then the text; StreamWriter overwrites any existing file.
        /// </summary>
        public ICommand ExportCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (SelectedCatalog == null)
                        return;
                    var file = new SaveFileDialog();
                    file.Filter = "文本文档|*.txt";
                    if (file.ShowDialog() == true)
                    {
                        using (StreamWriter sw = new StreamWriter(file.FileName))
                        {
                            sw.WriteLine(SelectedCatalog.CategoryName);
                            sw.WriteLine();
                            sw.WriteLine(SelectedCatalog.CategoryInfomation);
                        }
                    }
                }, () => { return !string.IsNullOrEmpty(SymbolID); });
            }
        }

    }
}
