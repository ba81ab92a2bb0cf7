/*
 * Shows the options for one underlying as rows of strike prices, each row pairing a call and a
 * put. Setting SelectedOptions, directly or through UnderlyingID, leads to
 * SelectedOptionsChangedHandler once the window has first been activated. The handler rebuilds the
 * rows, switches the quote subscriptions for the underlying and the options, and marks the strikes
 * nearest the underlying's price. Double-clicks on the grid and the knock-order commands act on
 * SelectedRiskMetricsWindowData, opening a trend window or an order window for that row's call or
 * put. RiskConverterExPrice formats a row's strike with its option's decimal places.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;

using Cubic.Quotation;
using QuadeRia.Common.Utils;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;
using Cubic.Business;
using Cubic.Config.User;
using Cubic.Config;

namespace Cubic.OptionQuotationWindow
{
    public partial class RiskMetricsWindow : WindowBase
    {
        #region 依赖属性

        /// <summary>
        /// Holds the options to display. It binds two-way by default and is journaled. Its change
        /// callback is the shared DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty SelectedOptionsProperty = DependencyProperty.Register("SelectedOptions", typeof (List<CNOSymbol>),
            typeof (RiskMetricsWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// When true, rows are sorted by expiry and then strike, and a separator row goes between
        /// months. When false, rows are sorted by strike alone.
        /// </summary>
        public static readonly DependencyProperty IsMultiMonthProperty= DependencyProperty.Register("IsMultiMonth", typeof (bool),
            typeof (RiskMetricsWindow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// The grid's current row, read by every default command below. It has no change callback.
        /// </summary>
        public static readonly DependencyProperty SelectedRiskMetricsWindowDataProperty = DependencyProperty.Register("SelectedRiskMetricsWindowData", typeof (RiskMetricsWindowData),
            typeof (RiskMetricsWindow), new PropertyMetadata());

        /// <summary>
        /// The double-click and knock-order command properties start with the Default* commands
        /// from the constructor. A binding or setter may replace them.
        /// </summary>
        public static readonly DependencyProperty CallSymbolDoubleClickCommandProperty = DependencyProperty.Register("CallSymbolDoubleClickCommand", typeof(ICommand), typeof(RiskMetricsWindow), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));      
        public static readonly DependencyProperty PutSymbolDoubleClickCommandProperty = DependencyProperty.Register("PutSymbolDoubleClickCommand", typeof(ICommand), typeof(RiskMetricsWindow), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        public static readonly DependencyProperty CallKnockOrderProperty = DependencyProperty.Register("CallKnockOrder", typeof(ICommand), typeof(RiskMetricsWindow), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));
        public static readonly DependencyProperty PutKnockOrderProperty = DependencyProperty.Register("PutKnockOrder", typeof(ICommand), typeof(RiskMetricsWindow), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        #endregion

        #region private remark
        /// <summary>
        /// The first non-null BasicStk among the selected options. It is replaced only when that
        /// symbol changes, so its subscription is not redone needlessly.
        /// </summary>
        private SymbolBase _underlyingSymbol;//标的
        private CNOSymbol firstCNOSymbol;//第一个期权单

        /// <summary>
        /// OnFirstActived hooks SelectedOptionsChangedHandler to this event.
        /// </summary>
        public event PropertyChangedHandler SelectedOptionsChanged;
        public event PropertyChangedHandler IsMultiMonthChanged;
        private OptionSetting _optionSetting;
       
        /// <summary>
        /// Backing list for RiskMetricsWindowDatas. Each rebuild clears and refills this same
        /// instance instead of assigning a new one.
        /// </summary>
        private ObservableCollection<RiskMetricsWindowData> _tQuotesDatas = new ObservableCollection<RiskMetricsWindowData>();
        private char _konckAreaFlag;
        private double _closestExecPrice;
        /// <summary>
        /// The underlying and the options have separate proxies over the same four fields, so each
        /// set can be unsubscribed on its own.
        /// </summary>
        private SubscribeProxy _underlyingSubscribeProxy = new SubscribeProxy(new[] { SymbolField.KnockPrice, SymbolField.BuyPrice1, SymbolField.SellPrice1, SymbolField.ClosePrice });
        private SubscribeProxy _optionsSubscribeProxy = new SubscribeProxy(new[] { SymbolField.KnockPrice, SymbolField.BuyPrice1, SymbolField.SellPrice1, SymbolField.ClosePrice });
        /// <summary>
        /// User config node that supplies KnockAreaFlag. It is re-read on every property change
        /// until disposal.
        /// </summary>
        private Cubic.Config.User.SaleCategory MyConfig;
        #endregion

        #region 构造
        public RiskMetricsWindow()
        {
            // Loads the XAML before the default commands are assigned, so the visual tree exists
            // when the command properties are set.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("RiskMetricsWindow.xaml", UriKind.Relative));

            // Each Default* getter builds a new command, so these four reads create one instance
            // apiece for this window.
            CallSymbolDoubleClickCommand = DefaultCallSymbolDoubleClickCommand;
            PutSymbolDoubleClickCommand = DefaultPutSymbolDoubleClickCommand;
            CallKnockOrder = DefaultCallKnockOrder;
            PutKnockOrder = DefaultPutKnockOrder;
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
           
            // The config is loaded and watched before the first rebuild, so KnockAreaFlag is
            // already set when rows appear.
            ConfigTool.GetNodeInUserConfig(out MyConfig);
            MyConfig.PropertyChanged += MyConfig_PropertyChanged;
            LoadConfig();

            OptionSetting = QuotationCenter.QuotCenter.OptionSetting;


            // Options set before the first activation raised no rebuild, so the handler is hooked
            // and then run once by hand to show them.
            SelectedOptionsChanged += SelectedOptionsChangedHandler;
            SelectedOptionsChangedHandler();
        }
        #region MyRegion
        /// <summary>
        /// 主题变化时的处理事件,方便自定制主题
        /// </summary>
        protected override void OnResourceLoaded()
        {
            // Takes theme entries keyed by OptionListWindow's full type name plus "_" plus
            // ResourceKey. Each entry and merged dictionary is added to both Resources and
            // DynamicResource.
            if (Resources != null)
            {
                var resourceKey = typeof(CommonComponents.OptionListWindow).FullName + "_" + ResourceKey;
                var findDic = ThemeManager.FindResourceDictionaryByKey(resourceKey);
                if (findDic != null)
                {
                    foreach (var key in findDic.Keys)
                    {
                        Resources.Add(key, findDic[key]);
                        DynamicResource.Add(key, findDic[key]);
                    }
                    foreach (var md in findDic.MergedDictionaries)
                    {
                        Resources.MergedDictionaries.Add(md);
                        DynamicResource.MergedDictionaries.Add(md);
                    }
                }
            }
        }
        #endregion
        #endregion

        #region 改变事件
        /// <summary>
        /// Rebuilds the rows from SelectedOptions. It runs inside a lock on the collection's
        /// SyncRoot, which serializes the rebuild with any other code that locks the same root.
        /// After the lock it updates the subscriptions, ClosestExecPrice and the IsJustPrice flags.
        /// The ordering and grouping decide both row order and which options share a row.
        /// </summary>
        private void SelectedOptionsChangedHandler()
        {
            lock (((System.Collections.ICollection)RiskMetricsWindowDatas).SyncRoot)
            {
                // Rows are cleared before anything else, so an empty or null selection leaves the
                // grid empty.
                RiskMetricsWindowDatas.Clear();                
                
                if (SelectedOptions == null || !SelectedOptions.Any()) 
                {
                    // With nothing selected, only the underlying's subscription and price marker
                    // are reset before returning.
                    _underlyingSubscribeProxy.UnSubscribeAll();
                    UnderlyingSymbol = null;
                    ClosestExecPrice = 0;
                    return;
                }

                FirstCNOSymbol = SelectedOptions.FirstOrDefault();
                // Sorting before grouping keeps the groups in order, because GroupBy yields groups
                // in order of first appearance.
                var all = !IsMultiMonth ? SelectedOptions.OrderBy(x => x.ExecPrice).ToList() : SelectedOptions.OrderBy(x => x.EndDate).ThenBy(x=>x.ExecPrice).ToList();

                // Options with the same expiry and strike share a row. For example, a call and a
                // put at 2.5 expiring in March become one row, and SetSymbol places each option on
                // the row.
                foreach (var gp in all.GroupBy(x => new{x.EndDate,x.ExecPrice}))
                {
                    RiskMetricsWindowData data;
                    if (IsMultiMonth)
                    {
                        var symbol = gp.FirstOrDefault(x => x.EndDate != null);
                        data = new RiskMetricsWindowData(symbol.ExecPrice, symbol.EndDate);
                    }
                    else
                    {
                        var symbol = gp.FirstOrDefault();
                        data = new RiskMetricsWindowData(symbol.ExecPrice, null);
                    }                    
                    foreach (var opt in gp)
                    {
                        data.SetSymbol(opt);
                    }
                    // The month check runs only once more than one row is already present. For
                    // example, March 2.5, March 2.6 and April 2.5 become March 2.5, March 2.6, a
                    // blank row, then April 2.5.
                    if(IsMultiMonth&&RiskMetricsWindowDatas.Count>1)
                    {
                        if(RiskMetricsWindowDatas[RiskMetricsWindowDatas.Count-1].EndDate!=null&&data.EndDate!=null&& RiskMetricsWindowDatas[RiskMetricsWindowDatas.Count-1].EndDate.Value.Month!=data.EndDate.Value.Month)
                        {
                            RiskMetricsWindowDatas.Add(new RiskMetricsWindowData());
                        }
                    }
                    RiskMetricsWindowDatas.Add(data);
                }
            }

            // Takes the first option that has a BasicStk, so options lacking one do not leave the
            // window without an underlying.
            var temp = SelectedOptions.Select(x => x.BasicStk).FirstOrDefault(x => x != null);

            if (UnderlyingSymbol != temp)
            {
                _underlyingSubscribeProxy.UnSubscribeAll();
                UnderlyingSymbol = temp;
                if (UnderlyingSymbol != null)
                {
                    _underlyingSubscribeProxy.SubscribeAsync(UnderlyingSymbol);
                }
            }

                if (UnderlyingSymbol != null && RiskMetricsWindowDatas.Count != 0)
                {
                    // This uses the underlying's close price, while IsJustPrice below uses the
                    // last price, so the two can mark different strikes. Example: strikes 2.5,
                    // 2.6, 2.7 with a close of 2.63 gives 2.6. It is recomputed on every rebuild
                    // of the rows.
                    ClosestExecPrice = (RiskMetricsWindowDatas.OrderBy(x => Math.Abs(x.ExecPrice - UnderlyingSymbol.ClosePrice))).FirstOrDefault().ExecPrice;
                }
                else
                {
                    ClosestExecPrice = 0;
                }
            // Every rebuild drops all option subscriptions and resubscribes the full current
            // selection, so removed options stop receiving quotes.
            _optionsSubscribeProxy.UnSubscribeAll();
            _optionsSubscribeProxy.SubscribeAsync(SelectedOptions.ToArray());
            #region 查找最接近最新价的行权价
            // Marks the strike nearest the underlying's last price. Every row is cleared first, so
            // a mark from the previous rebuild does not linger. The marks are only recomputed when
            // this handler runs.
            if (UnderlyingSymbol != null)
            {
               
               var underlyingLP=UnderlyingSymbol.GetLastPrice();

               var difference = double.MaxValue;
               var RiskMetricsWindowDataExecPrice = (double)0;
              
               foreach (var metricsWindowData in RiskMetricsWindowDatas )
               {
                   metricsWindowData.IsJustPrice = false;
                   // The strict less-than keeps the earliest row on a tie. For example, a last
                   // price of 2.64 with strikes 2.5, 2.6 and 2.7 gives differences of 0.14, 0.04
                   // and 0.06, so 2.6 is chosen.
                   if (Math.Abs(metricsWindowData.ExecPrice - underlyingLP) <difference)
                   {
                       difference = Math.Abs(metricsWindowData.ExecPrice - underlyingLP);
                       RiskMetricsWindowDataExecPrice = metricsWindowData.ExecPrice;
                   }                

               }
               // Every row whose strike matches the chosen one by Functions.Equal is flagged. In
               // multi-month mode this flags that strike in each month.
               foreach (var metricsWindowData in RiskMetricsWindowDatas)
               {
                   if (Functions.Equal(metricsWindowData.ExecPrice,RiskMetricsWindowDataExecPrice))
                   {
                       metricsWindowData.IsJustPrice = true;
                   }
               }


            }
            #endregion
        }

        /// <summary>
        /// Copies KnockAreaCategory into KnockAreaFlag. It does nothing before MyConfig has been
        /// fetched.
        /// </summary>
        private void LoadConfig()
        {
            if (MyConfig != null)
            {
                KnockAreaFlag = MyConfig.KnockAreaCategory;
            }
        }

        /// <summary>
        /// Reloads on any config property change, whatever its name.
        /// </summary>
        private void MyConfig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            LoadConfig();
        }
        #endregion

        #region 属性获取
        /// <summary>
        /// Raises a change notification on every set, even when the value is the same.
        /// </summary>
        public SymbolBase UnderlyingSymbol
        {
            get { return _underlyingSymbol; }
            set
            {
                _underlyingSymbol = value;
                OnPropertyChanged("UnderlyingSymbol");
            }
        }
        /// <summary>
        /// 标的代码 entered on the view: the rows are that underlying's options.
        /// </summary>
        public string UnderlyingID
        {
            // Reads the underlying's ServerCode. The setter filters all known CNOSymbols by
            // BasicStkId and assigns the result to SelectedOptions. A value with no matching
            // options yields an empty list, which clears the rows.
            get { return UnderlyingSymbol == null ? null : UnderlyingSymbol.ServerCode; }
            set { SelectedOptions = QuotationCenter.QuotCenter.AllSymbols.OfType<CNOSymbol>().Where(x => x.BasicStkId == value).ToList(); }
        }
        public CNOSymbol FirstCNOSymbol
        {
            get { return firstCNOSymbol; }
            set
            {
                // This setter and the ones for OptionSetting, KnockAreaFlag,
                // RiskMetricsWindowDatas and ClosestExecPrice skip the notification when the value
                // is unchanged.
                if (firstCNOSymbol == value) return;
                firstCNOSymbol = value;
                OnPropertyChanged("FirstCNOSymbol");
            }
        }
        public new List<CNOSymbol> SelectedOptions
        {
            get { return (List<CNOSymbol>)GetValue(SelectedOptionsProperty); }
            set { SetValue(SelectedOptionsProperty, value); }
        }

        public new bool IsMultiMonth
        {
            get { return (bool)GetValue(IsMultiMonthProperty); }
            set { SetValue(IsMultiMonthProperty, value); }
        }
        public OptionSetting OptionSetting
        {
            get { return _optionSetting; }
            set
            {
                if (_optionSetting == value) return;
                _optionSetting = value;
                OnPropertyChanged("OptionSetting");
            }
        }
     
        public RiskMetricsWindowData SelectedRiskMetricsWindowData
        {
            get { return (RiskMetricsWindowData)GetValue(SelectedRiskMetricsWindowDataProperty); }
            set { SetValue(SelectedRiskMetricsWindowDataProperty, value); }
        }
        public char KnockAreaFlag
        {
            get { return _konckAreaFlag; }
            set
            {
                if (_konckAreaFlag == value) return;
                _konckAreaFlag = value;
                OnPropertyChanged("KnockAreaFlag");
            }
        }
        /// <summary>
        /// Assigning a different collection changes which SyncRoot the rebuild locks, since it
        /// locks whatever instance this returns.
        /// </summary>
        public ObservableCollection<RiskMetricsWindowData> RiskMetricsWindowDatas
        {
            get { return _tQuotesDatas; }
            set
            {
                if (_tQuotesDatas == value) return;
                _tQuotesDatas = value;
                OnPropertyChanged("RiskMetricsWindowDatas");
            }
        }

        public double ClosestExecPrice
        {
            get { return _closestExecPrice; }
            set
            {
                if (_closestExecPrice == value) return;
                _closestExecPrice = value;
                OnPropertyChanged("ClosestExecPrice");
            }
        }

        #endregion

        #region 命令
        public ICommand CallSymbolDoubleClickCommand
        {
            get { return (ICommand)GetValue(CallSymbolDoubleClickCommandProperty); }
            set { SetValue(CallSymbolDoubleClickCommandProperty, value); }
        }

        /// <summary>
        /// A double-click on the call columns (before the strike in the grid's Columns, wherever the
        /// user has moved them) runs CallSymbolDoubleClickCommand, on the put columns (after it)
        /// PutSymbolDoubleClickCommand.
        /// </summary>
        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Walks up from the clicked element to its DataGridCell. Double-clicks outside a cell,
            // such as on a header, do nothing.
            var cell = e.OriginalSource is DependencyObject ? ((DependencyObject)e.OriginalSource).TryFindParentWPF<System.Windows.Controls.DataGridCell>() : null;
            if (cell == null)
                return;
            int column = ((System.Windows.Controls.DataGrid)sender).Columns.IndexOf(cell.Column);
            // Index 9 of Columns is the dividing column. For example, index 3 runs the call
            // command, 12 runs the put command, and 9 runs neither.
            ICommand command = column < 9 ? CallSymbolDoubleClickCommand : column > 9 ? PutSymbolDoubleClickCommand : null;
            if (command != null)
                command.Execute(new object[] { sender, e });
        }

        public ICommand DefaultCallSymbolDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<object, MouseButtonEventArgs>((s, e) =>
                {
                    // Returns when the click was already handled, no row is selected, or the row
                    // has no call. Otherwise it opens the call's trend window with Window as
                    // owner.
                    if (e.Handled == true)
                        return;

                    if (SelectedRiskMetricsWindowData == null)
                        return;

                    if (SelectedRiskMetricsWindowData.CallSymbol != null)
                    {
                        SymbolTendencyWindow.Show(SelectedRiskMetricsWindowData.CallSymbol, Window);
                    }
                });
            }
        }

        public ICommand PutSymbolDoubleClickCommand
        {
            get { return (ICommand)GetValue(PutSymbolDoubleClickCommandProperty); }
            set { SetValue(PutSymbolDoubleClickCommandProperty, value); }
        }
        public ICommand DefaultPutSymbolDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<object, MouseButtonEventArgs>((s, e) =>
                {
                    // Same checks as the call version, applied to the selected row's put.
                    if (e.Handled == true)
                        return;

                    if (SelectedRiskMetricsWindowData == null)
                        return;

                    if (SelectedRiskMetricsWindowData.PutSymbol != null)
                    {
                        SymbolTendencyWindow.Show(SelectedRiskMetricsWindowData.PutSymbol, Window);
                    }
                });
            }
        }


        public ICommand CallKnockOrder
        {
            get { return (ICommand)GetValue(CallKnockOrderProperty); }
            set { SetValue(CallKnockOrderProperty, value); }
        }

        public ICommand DefaultCallKnockOrder
        {
            get
            {
                // The command's double parameter goes to OrderWindow.Show along with the selected
                // call's ServerCode and BSArea.SellArea, with this window as owner. Nothing opens
                // without a selected row that has a call.
                return new DelegateCommand<double>(cc =>
                {
                    if (SelectedRiskMetricsWindowData == null)
                        return;

                    if (SelectedRiskMetricsWindowData.CallSymbol != null)
                    {                        
                        OrderWindow.Show(SelectedRiskMetricsWindowData.CallSymbol.ServerCode, cc, true, BSArea.SellArea, this);
                    }
                });
            }
        }
        public ICommand PutKnockOrder
        {
            get { return (ICommand)GetValue(PutKnockOrderProperty); }
            set { SetValue(PutKnockOrderProperty, value); }
        }

        public ICommand DefaultPutKnockOrder
        {
            get
            {
                // Same as the call knock order but for the selected row's put, again with
                // BSArea.SellArea.
                return new DelegateCommand<double>(cc =>
                {
                    if (SelectedRiskMetricsWindowData == null)
                        return;

                    if (SelectedRiskMetricsWindowData.PutSymbol != null)
                    {                      
                        OrderWindow.Show(SelectedRiskMetricsWindowData.PutSymbol.ServerCode, cc, true, BSArea.SellArea, this);
                    }
                });
            }

        }

        #endregion

        #region Dispose
        public override void OnDispose()
        {
            base.OnDispose();
            // Each proxy is disposed only if it is not already disposed, then set to null, so a
            // second OnDispose skips it.
            if (_optionsSubscribeProxy != null&&!_optionsSubscribeProxy.IsDisposed)
            {
                _optionsSubscribeProxy.Dispose();
                _optionsSubscribeProxy = null;
            }
            if (_underlyingSubscribeProxy != null&&!_underlyingSubscribeProxy.IsDisposed)
            {
                _underlyingSubscribeProxy.Dispose();
                _underlyingSubscribeProxy = null;
            }
            if (MyConfig != null)
            {
                // Detaching stops config changes from calling LoadConfig on a disposed window.
                MyConfig.PropertyChanged -= MyConfig_PropertyChanged;
            }
        }
        #endregion
    }

    public class RiskConverterExPrice : System.Windows.Markup.MarkupExtension, System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// One-way converter from a row to its strike text. A null value returns UnsetValue, and a
        /// value that is not a row returns null. The decimal count comes from the call, or from the
        /// put when there is no call. For example, Decimal 3 and ExecPrice 2.5 give "2.500".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return DependencyProperty.UnsetValue;
            if (value is RiskMetricsWindowData)
            {
                var metricsWindowData = value as RiskMetricsWindowData;
                var decimalCount = 0;
                // A row with neither a call nor a put shows no strike text, for example a row
                // built with no symbol set.
                if (metricsWindowData.CallSymbol == null && metricsWindowData.PutSymbol == null)
                {
                    return null;
                }
                if (metricsWindowData.CallSymbol != null)
                {
                    decimalCount = metricsWindowData.CallSymbol.Decimal;
                }
                else if (metricsWindowData.PutSymbol != null)
                {
                    decimalCount = metricsWindowData.PutSymbol.Decimal;
                }
                return string.Format("{0:F" + decimalCount + "}",metricsWindowData.ExecPrice);
            }
            
            return null;
        }

        /// <summary>
        /// 继承MarkupExtension必须复写这个方法
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Each XAML use of the extension gets its own converter instance.
            return new RiskConverterExPrice();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings are supported, so any write back throws NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
