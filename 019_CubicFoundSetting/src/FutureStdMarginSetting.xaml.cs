/*
 * Lets the user list, add, edit and delete standard futures margin rows. The grid shows Margins,
 * which a server query loads in the constructor. The editors bind to the window's own ExchID,
 * F_ProductID, SortSerial, FeeType, MarginRate and MarginAmt, not to a row. Add or Edit copies
 * values into these properties and marks one edit row, 'A' for new or 'U' for existing. Sure sends
 * a SET request, copies the values into the row only after the request returns, and re-sorts.
 * Delete sends a request and reloads the whole list.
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
    ///     期货标准保证金率 (key FutureStdMargin), after StandardFuturesCostsSetting: the editors
    ///     bind to the window's values, which are written to the row once the server took them.
    /// </summary>
    public partial class FutureStdMarginSetting : WindowBase {
        /// <summary>
        /// The row being added or edited, or null when none is open. Only SetEditing assigns it.
        /// </summary>
        private FutureMargin _editItem;
        private char _exchID;
        private string _productID;
        private int _sortSerial;
        private char _feeType;
        private double _marginRate;
        private double _marginAmt;
        /// <summary>
        /// Replaced rather than refilled when the exchange changes. The instances come from the
        /// shared StaticInfo.ProduceIDs cache.
        /// </summary>
        private ObservableCollection<GlobalConst> _productIDs = new ObservableCollection<GlobalConst>();

        public FutureStdMarginSetting() {
            InitializeComponent();
            Margins = new ObservableCollection<FutureMargin>();
            FeeTypes = StaticInfo.FeeTypes;
            ExchIDs = StaticInfo.ExchIDs;
            DataContext = this;
            // Only a RequestException is wrapped with a user message. Either way the constructor
            // throws, so no window is built without its initial list.
            try {
                LoadMargins();
            } catch (RequestException ex) {
                throw new Exception("获取标准保证金信息失败,请稍候再试！", ex);
            }
        }

        public ObservableCollection<FutureMargin> Margins { get; private set; }
        public FutureMargin SelectedItem { get; set; }
        public List<GlobalConst> FeeTypes { get; private set; }
        public List<CodeOrName> ExchIDs { get; private set; }

        public ObservableCollection<GlobalConst> ProductIDs {
            get { return _productIDs; }
            private set { _productIDs = value; OnPropertyChanged("ProductIDs"); }
        }

        /// <summary>交易所: a new exchange loads its products and picks the first.</summary>
        public char ExchID {
            get { return _exchID; }
            set {
                _exchID = value;
                OnPropertyChanged("ExchID");
                ObservableCollection<GlobalConst> products;
                // Each exchange's product list is looked up once and then served from
                // StaticInfo.ProduceIDs.
                if (!StaticInfo.ProduceIDs.TryGetValue(value, out products)) {
                    // Exchange 'F' uses the key F_productId. Any other exchange prefixes its ID,
                    // so 'S' gives S_F_productId.
                    products = new ObservableCollection<GlobalConst>(GlobalConst.GetGlobalConstDataList(value == 'F' ? "F_productId" : value + "_F_productId"));
                    StaticInfo.ProduceIDs.Add(value, products);
                }
                ProductIDs = products;
                // Resets the product to the first entry of the new list, or null if the list is
                // empty. EditButtonClick therefore sets ExchID before F_ProductID, so this reset
                // does not overwrite the row's product.
                F_ProductID = products.Select(item => item.InteriorId).FirstOrDefault();
            }
        }

        public string F_ProductID {
            get { return _productID; }
            set { _productID = value; OnPropertyChanged("F_ProductID"); }
        }

        public int SortSerial {
            get { return _sortSerial; }
            set { _sortSerial = value; OnPropertyChanged("SortSerial"); }
        }

        public char FeeType {
            get { return _feeType; }
            set { _feeType = value; OnPropertyChanged("FeeType"); }
        }

        public double MarginRate {
            get { return _marginRate; }
            set { _marginRate = value; OnPropertyChanged("MarginRate"); }
        }

        public double MarginAmt {
            get { return _marginAmt; }
            set { _marginAmt = value; OnPropertyChanged("MarginAmt"); }
        }

        /// <summary>
        /// Clears and refills the same collection so bindings to Margins stay attached. If the
        /// request throws, the old rows are kept. An answer of another type becomes null and clears
        /// the grid.
        /// </summary>
        private void LoadMargins() {
            var ans = ReqCenter.Request(new QRYFutureStdMarginREQ(), Cubic.Connection.Timeout.Short) as QRYFutureStdMarginANS;
            Margins.Clear();
            foreach (var margin in StdSettingInfo.ToMargins(ans)) {
                Margins.Add(margin);
            }
        }

        /// <summary>Add and Edit stay disabled while a row is open, so one change is pending at a time.</summary>
        private void SetEditing(FutureMargin item, char mode) {
            // Ending an edit (item null) stamps the mode on the previous edit row. Starting an
            // edit stamps it on the new row.
            var row = item ?? _editItem;
            if (row != null) {
                row.AddOrUpdate = mode;
            }
            _editItem = item;
            AddButton.IsEnabled = EditButton.IsEnabled = item == null;
            // Redraws the grid so the rows show their new AddOrUpdate mark.
            MarginDataGrid.Items.Refresh();
        }

        private void AddButtonClick(object sender, RoutedEventArgs e) {
            // Does nothing while another row is open or when either picker list is empty, because
            // the defaults below read index 0.
            if (_editItem != null || FeeTypes.Count == 0 || ExchIDs.Count == 0) {
                return;
            }
            var item = new FutureMargin { ValueType = '0' };
            // FeeType keeps only the first character of the constant's InteriorId. Setting ExchID
            // also picks that exchange's first product.
            FeeType = FeeTypes[0].InteriorId[0];
            ExchID = ExchIDs[0].Code;
            SortSerial = 0;
            MarginRate = MarginAmt = 0;
            // The new blank row goes to the top of the grid. Its fields stay empty until Sure
            // succeeds.
            Margins.Insert(0, item);
            SetEditing(item, 'A');
        }

        private void EditButtonClick(object sender, RoutedEventArgs e) {
            var item = SelectedItem;
            if (_editItem != null || item == null) {
                return;
            }
            ExchID = item.ExchID;
            F_ProductID = item.F_ProductId;
            SortSerial = item.SortSerial;
            FeeType = item.FeeType;
            MarginRate = item.MarginRate;
            MarginAmt = item.MarginAmt;
            SetEditing(item, 'U');
        }

        private void SureButtonClick(object sender, RoutedEventArgs e) {
            try {
                bool adding = _editItem.AddOrUpdate == 'A';
                // The duplicate check runs only for adds. It matches on exchange, product and sort
                // serial and excludes the open row itself.
                if (adding && Margins.Any(t => t != _editItem && t.ExchID == ExchID && t.F_ProductId == F_ProductID && t.SortSerial == SortSerial)) {
                    MessageBox.Show("已存在相对应的记录！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // Values go into a separate object first, so a failed request leaves the grid row
                // unchanged and still open.
                var row = new FutureMargin {
                    ExchID = ExchID, F_ProductId = F_ProductID, SortSerial = SortSerial,
                    FeeType = FeeType, MarginRate = MarginRate, MarginAmt = MarginAmt
                };
                // The answer is not read. Any exception, including a request failure, ends in the
                // error box below.
                ReqCenter.Request(StdSettingInfo.ToRequest(row, adding ? '0' : '2'), Cubic.Connection.Timeout.Short);
                _editItem.ExchID = row.ExchID;
                _editItem.F_ProductId = row.F_ProductId;
                _editItem.SortSerial = row.SortSerial;
                _editItem.FeeType = row.FeeType;
                _editItem.MarginRate = row.MarginRate;
                _editItem.MarginAmt = row.MarginAmt;
                // Closes the edit: the row is marked 'D' and Add and Edit are enabled again.
                SetEditing(null, 'D');
                // Re-sorts by the same keys as StdSettingInfo.ToMargins, so a new or re-keyed row
                // moves into place.
                var sorted = Margins.OrderBy(x => x.ExchID).ThenBy(x => x.F_ProductId).ThenBy(x => x.SortSerial).ToList();
                Margins.Clear();
                sorted.ForEach(Margins.Add);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e) {
            if (_editItem == null) {
                return;
            }
            // A new row exists only in the grid, so Cancel removes it. An edited row needs no
            // restore, because its fields were never changed.
            if (_editItem.AddOrUpdate == 'A') {
                Margins.Remove(_editItem);
            }
            SetEditing(null, 'D');
        }

        private void DeleteButtonClick(object sender, RoutedEventArgs e) {
            // The row comes from the clicked button's Tag. No is the default answer.
            var item = (sender as Button).Tag as FutureMargin;
            if (item == null || MessageBox.Show("确认删除信息！", "删除", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes) {
                return;
            }
            try {
                ReqCenter.Request(StdSettingInfo.ToRequest(item, '1'), Cubic.Connection.Timeout.Short);
                // Reloads from the server instead of removing the row locally.
                LoadMargins();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
