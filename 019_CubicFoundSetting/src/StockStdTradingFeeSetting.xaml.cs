/*
 * Lets the user list, add, edit and delete standard stock trading fee rows. The grid shows
 * TradingFees, which a server query loads in the constructor. The editors bind to the window's
 * ExchID, StkType, TradeType, BsType and CommisionRate, not to a row. Add or Edit fills these
 * properties and marks one row, 'A' for new or 'U' for existing. Sure sends a SET request, copies
 * the values into the row only after the request returns, and re-sorts. Cancel removes an unsaved
 * new row. Delete sends a request and reloads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cubic.AccountManage;
using Cubic.FoundSetting.DataInfo;
using Cubic.GlobalInfo;
using static Cubic.GlobalInfo.RequestCenter;
using Cubic.Wizard;
using Protocol;

namespace Cubic.FoundSetting {
    /// <summary>
    ///     股票标准交易费率 (key StockStdTradingFee), after StandardFuturesCostsSetting: the editors
    ///     bind to the window's values, which are written to the row once the server took them.
    /// </summary>
    public partial class StockStdTradingFeeSetting : WindowBase {
        /// <summary>
        /// The row being added or edited, or null when none is open. Only SetEditing assigns it.
        /// </summary>
        private TradingFee _editItem;
        private char _exchID;
        private string _stkType;
        private string _tradeType;
        private char _bsType;
        private double _commisionRate;

        public StockStdTradingFeeSetting() {
            InitializeComponent();
            TradingFees = new ObservableCollection<TradingFee>();
            ExchIDs = StaticInfo.StockExchIDs;
            StkTypes = StaticInfo.StkTypes;
            TradeTypes = StaticInfo.TradeTypes;
            BSTypes = StaticInfo.BSTypes;
            DataContext = this;
            // A RequestException is wrapped with a user message and rethrown, so construction
            // fails without the initial list.
            try {
                LoadTradingFees();
            } catch (RequestException ex) {
                throw new Exception("获取标准交易费用信息失败,请稍候再试！", ex);
            }
        }

        public ObservableCollection<TradingFee> TradingFees { get; private set; }
        public TradingFee SelectedItem { get; set; }
        public List<CodeOrName> ExchIDs { get; private set; }
        public List<GlobalConst> StkTypes { get; private set; }
        public List<GlobalConst> TradeTypes { get; private set; }
        public List<GlobalConst> BSTypes { get; private set; }

        public char ExchID {
            get { return _exchID; }
            set { _exchID = value; OnPropertyChanged("ExchID"); }
        }

        public string StkType {
            get { return _stkType; }
            set { _stkType = value; OnPropertyChanged("StkType"); }
        }

        public string TradeType {
            get { return _tradeType; }
            set { _tradeType = value; OnPropertyChanged("TradeType"); }
        }

        public char BsType {
            get { return _bsType; }
            set { _bsType = value; OnPropertyChanged("BsType"); }
        }

        /// <summary>费率, in ten-thousandths as shown.</summary>
        public double CommisionRate {
            get { return _commisionRate; }
            set { _commisionRate = value; OnPropertyChanged("CommisionRate"); }
        }

        /// <summary>
        /// Refills the same collection instance. If the request throws, the old rows are kept. A
        /// null or differently typed answer clears the grid.
        /// </summary>
        private void LoadTradingFees() {
            var ans = ReqCenter.Request(new QRYStockStdTradingFeeREQ(), Cubic.Connection.Timeout.Short) as QRYStockStdTradingFeeANS;
            TradingFees.Clear();
            foreach (var fee in StdSettingInfo.ToTradingFees(ans)) {
                TradingFees.Add(fee);
            }
        }

        /// <summary>Add and Edit stay disabled while a row is open, so one change is pending at a time.</summary>
        private void SetEditing(TradingFee item, char mode) {
            // Ending an edit (item null) stamps the mode on the previous edit row. Starting an
            // edit stamps it on the new row.
            var row = item ?? _editItem;
            if (row != null) {
                row.AddOrUpdate = mode;
            }
            _editItem = item;
            AddButton.IsEnabled = EditButton.IsEnabled = item == null;
            // Redraws the grid so the rows show their new AddOrUpdate mark.
            FeeDataGrid.Items.Refresh();
        }

        private void AddButtonClick(object sender, RoutedEventArgs e) {
            // Ignored while a row is open or when any picker list is empty, because the defaults
            // below read index 0.
            if (_editItem != null || ExchIDs.Count == 0 || StkTypes.Count == 0 || TradeTypes.Count == 0 || BSTypes.Count == 0) {
                return;
            }
            var item = new TradingFee { ValueType = '0' };
            ExchID = ExchIDs[0].Code;
            StkType = StkTypes[0].InteriorId;
            TradeType = TradeTypes[0].InteriorId;
            // BsType keeps only the first character of the constant's InteriorId. The rate starts
            // at 0.
            BsType = BSTypes[0].InteriorId[0];
            CommisionRate = 0;
            // The blank row goes to the top of the grid and stays empty until Sure succeeds.
            TradingFees.Insert(0, item);
            SetEditing(item, 'A');
        }

        private void EditButtonClick(object sender, RoutedEventArgs e) {
            var item = SelectedItem;
            if (_editItem != null || item == null) {
                return;
            }
            ExchID = item.ExchID;
            StkType = item.StkType;
            TradeType = item.TradeType;
            BsType = item.BsType;
            CommisionRate = item.CommisionRate;
            SetEditing(item, 'U');
        }

        private void SureButtonClick(object sender, RoutedEventArgs e) {
            try {
                bool adding = _editItem.AddOrUpdate == 'A';
                // The duplicate check runs only for adds. It matches on exchange, stock type,
                // trade type and BsType and excludes the open row.
                if (adding && TradingFees.Any(t => t != _editItem && t.ExchID == ExchID && t.StkType == StkType && t.TradeType == TradeType && t.BsType == BsType)) {
                    MessageBox.Show("已存在相对应的记录！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // A separate object holds the values, so a failed request leaves the grid row
                // untouched and still open.
                var row = new TradingFee { ExchID = ExchID, StkType = StkType, TradeType = TradeType, BsType = BsType, CommisionRate = CommisionRate };
                // The rate is sent as shown, and ToRequest divides it by 10000, so 5 goes out as
                // 0.0005. Any exception ends in the error box.
                ReqCenter.Request(StdSettingInfo.ToRequest(row, adding ? '0' : '2'), Cubic.Connection.Timeout.Short);
                _editItem.ExchID = row.ExchID;
                _editItem.StkType = row.StkType;
                _editItem.TradeType = row.TradeType;
                _editItem.BsType = row.BsType;
                _editItem.CommisionRate = row.CommisionRate;
                // Closes the edit: the row is marked 'D' and Add and Edit are enabled again.
                SetEditing(null, 'D');
                // Same keys as StdSettingInfo.ToTradingFees, so a new row moves from the top into
                // place.
                var sorted = TradingFees.OrderBy(x => x.ExchID).ThenBy(x => x.StkType).ThenBy(x => x.TradeType).ToList();
                TradingFees.Clear();
                sorted.ForEach(TradingFees.Add);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e) {
            if (_editItem == null) {
                return;
            }
            // Only a new row is removed. An edited row was never changed, so it needs no restore.
            if (_editItem.AddOrUpdate == 'A') {
                TradingFees.Remove(_editItem);
            }
            SetEditing(null, 'D');
        }

        private void DeleteButtonClick(object sender, RoutedEventArgs e) {
            // The row comes from the clicked button's Tag. No is the default answer.
            var item = (sender as Button).Tag as TradingFee;
            if (item == null || MessageBox.Show("确认删除信息！", "删除", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes) {
                return;
            }
            try {
                ReqCenter.Request(StdSettingInfo.ToRequest(item, '1'), Cubic.Connection.Timeout.Short);
                // Reloads from the server instead of removing the row locally.
                LoadTradingFees();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
