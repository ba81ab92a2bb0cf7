/*
 * Backs a window for viewing and editing standard futures commission rows. The constructor queries
 * the server once and fills Commisions, and the grid, buttons and form fields bind to this window
 * through DataContext. Add and Edit put a row into the form's dependency properties, track it in
 * _editItem and block further edits through _isEditing. Sure sends the form to the server and
 * writes it back into the row, Cancel undoes it, and Delete sends a removal and reloads the list.
 * AddOrUpdate holds the window's mode, with Delete as the idle mode, and rates are shown
 * multiplied by 10000 and divided back before each send.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.Business;
using Cubic.FoundSetting.DataInfo;
using Cubic.AccountManage;
using Cubic.GlobalInfo;
using static Cubic.GlobalInfo.RequestCenter;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using Protocol;
using System.Collections.Generic;

namespace Cubic.FoundSetting {
    /// <summary>
    ///     股指期货费用设置
    /// </summary>
    public partial class StandardFuturesCostsSetting : WindowBase {
        #region Fields

        /// <summary>
        /// Set when an add or edit starts and cleared by Sure, Cancel or Delete. While it is true,
        /// AddButtonClick and EditCommision return at once, so only one row is open at a time.
        /// </summary>
        private bool _isEditing;
        /// <summary>
        /// The row being added or edited. SureButtonClick writes the form values into it,
        /// CancelButtonClick restores or removes it, and SetCommisionFeeTypeChanged updates its
        /// FeeType as soon as the form changes.
        /// </summary>
        private Commision _editItem;
        /// <summary>
        /// Snapshot of the edited row's fee values, taken in EditCommision so CancelButtonClick can
        /// put them back; it is created on the first edit and reused for every later one.
        /// </summary>
        private Commision _saveItem;

        #endregion

        #region Dependency property definition

        /// <summary>
        ///     操作源 判断操作是新增、修改、查询
        /// </summary>
        public static readonly DependencyProperty AddOrUpdateProperty =
            DependencyProperty.Register("AddOrUpdate", typeof(OperationMode), typeof(StandardFuturesCostsSetting),
                                        new FrameworkPropertyMetadata(OperationMode.Null,
                                                                      FrameworkPropertyMetadataOptions.
                                                                          BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        ///     交易所
        /// </summary>
        public static readonly DependencyProperty ExchIDProperty =
            DependencyProperty.Register("ExchID", typeof(char), typeof(StandardFuturesCostsSetting),
                new FrameworkPropertyMetadata(' ',
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal,
                                              ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        ///     品种ID
        /// </summary>
        public static readonly DependencyProperty F_ProductIDProperty =
            DependencyProperty.Register("F_ProductID", typeof(string), typeof(StandardFuturesCostsSetting),
                new FrameworkPropertyMetadata(null,
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal,
                                              ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        ///     优先级
        /// </summary>
        public static readonly DependencyProperty SortSerialProperty =
            DependencyProperty.Register("SortSerial", typeof(int), typeof(StandardFuturesCostsSetting),
                new FrameworkPropertyMetadata(0,
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal,
                                              ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        ///     费用方式 按金额、按比例
        /// </summary>
        public static readonly DependencyProperty FeeTypeProperty =
            DependencyProperty.Register("FeeType", typeof(char), typeof(StandardFuturesCostsSetting),
                new FrameworkPropertyMetadata(' ',
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal,
                                              ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        ///     开平仓收取比例
        /// </summary>
        public static readonly DependencyProperty OpenCloseRateProperty =
            DependencyProperty.Register("OpenCloseRate", typeof(double), typeof(StandardFuturesCostsSetting),
                new FrameworkPropertyMetadata(0.0d,
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal,
                                              ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        ///     开仓收取金额
        /// </summary>
        public static readonly DependencyProperty OpenCloseFeeProperty =
            DependencyProperty.Register("OpenCloseFee", typeof(double), typeof(StandardFuturesCostsSetting),
                new FrameworkPropertyMetadata(0.0d,
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal,
                                              ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        ///     平今收取比例
        /// </summary>
        public static readonly DependencyProperty CloseTodayRateProperty =
            DependencyProperty.Register("CloseTodayRate", typeof(double), typeof(StandardFuturesCostsSetting),
                new FrameworkPropertyMetadata(0.0d,
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal,
                                              ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        ///     平今收取金额
        /// </summary>
        public static readonly DependencyProperty CloseTodayFeeProperty =
            DependencyProperty.Register("CloseTodayFee", typeof(double), typeof(StandardFuturesCostsSetting),
                new FrameworkPropertyMetadata(0.0d,
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal,
                                              ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        ///     交割收取比例
        /// </summary>
        public static readonly DependencyProperty DeliverRateProperty =
            DependencyProperty.Register("DeliverRate", typeof(double), typeof(StandardFuturesCostsSetting),
                new FrameworkPropertyMetadata(0.0d,
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal,
                                              ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        ///     交割收取金额
        /// </summary>
        public static readonly DependencyProperty DeliverFeeProperty =
            DependencyProperty.Register("DeliverFee", typeof(double), typeof(StandardFuturesCostsSetting),
                new FrameworkPropertyMetadata(0.0d,
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                              FrameworkPropertyMetadataOptions.Journal,
                                              ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        ///     品种集合
        /// </summary>
        public static readonly DependencyProperty ProductIDsProperty =
            DependencyProperty.Register("ProductIDs", typeof(ObservableCollection<GlobalConst>),
                                        typeof(StandardFuturesCostsSetting),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.
                                                                          BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        ///     费用数据集合
        /// </summary>
        public static readonly DependencyProperty CommisionsProperty =
            DependencyProperty.Register("Commisions", typeof(ObservableCollection<Commision>),
                                        typeof(StandardFuturesCostsSetting),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.
                                                                          BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      ControlBase.DefaultPropertyChangedCallback));

        #endregion

        #region Constructors

        /// <summary>
        ///     初始化 <see cref="StandardFuturesCostsSetting" /> 类的新实例。
        /// </summary>
        public StandardFuturesCostsSetting() {
            // The view is loaded once, by InitializeComponent, so the named controls exist for the
            // later steps.
            InitializeComponent();
            // Handlers are attached before InitData so they are in place if its assignments raise
            // the change events. They reach named controls such as AddButton, which is why
            // InitializeComponent runs first.
            InitEvent();
            // InitData creates the empty Commisions collection that the loop below adds to, so it
            // must run before the query.
            InitData();
            try {
                var req = new QRYFutureStdCommisionREQ();
                // Blocking query with the short timeout; this load goes through
                // BusinessCenter.RequestCenter, while the other methods use ReqCenter.
                var resMessage = BusinessCenter.RequestCenter.Request(req, Cubic.Connection.Timeout.Short);
                var ans = resMessage as QRYFutureStdCommisionANS;
                // A reply of another type, or one without a group, leaves the grid empty but still
                // yields a usable window.
                if (ans == null || ans.StdFutureCommisionInfoGroup == null) {
                    return;
                }
                foreach (var info in ans.StdFutureCommisionInfoGroup) {
                    // Each row is marked 'D' with ValueType '0', the same values that settled rows
                    // get in GetCommision and SureButtonClick. The three rates are multiplied by
                    // 10000 for display, so 0.00025 from the server shows as 2.5. Unlike
                    // GetCommision, this load keeps the server's order.
                    Commisions.Add(new Commision{
                        AddOrUpdate = 'D',
                        CloseTodayFee = info.CloseTodayFee,
                        ExchID = info.ExchID,
                        CloseTodayRate = info.CloseTodayRate*10000,
                        DeliverFee = info.DeliveryFee,
                        F_ProductID = info.F_productId,
                        FeeType = info.FeeType,
                        DeliverRate = info.DeliveryRate*10000,
                        OpenCloseFee = info.OpenCloseFee,
                        OpenCloseRate = info.OpenCloseRate*10000,
                        SortSerial = info.sortSerial,
                        ValueType = '0'
                    });
                }
            } catch (RequestException ex) {
                // Only RequestException is wrapped here, so a failed query makes the constructor
                // throw and no window is created; any other exception propagates unwrapped.
                throw new Exception("获取器或费用信息失败,请稍候再试！", ex);
            }
        }
        #endregion

        #region Properites

        /// <summary>
        /// 账户内存ID
        /// </summary>
        public long InternalAcctID { get; set; }

        /// <summary>
        /// 账户
        /// </summary>
        public string AcctID { get; set; }

        /// <summary>
        /// 费用类型
        /// </summary>
        public List<GlobalConst> FeeTypes { get; set; }

        /// <summary>
        /// 交易所
        /// </summary>
        public List<CodeOrName> ExchIDs { get; set; }
        /// <summary>
        /// 选中项
        /// </summary>
        public Commision SelectedItem { get; set; }

        /// <summary>
        ///     操作方式 新增、更新、删除、无操作
        /// </summary>
        public OperationMode AddOrUpdate {
            // SetCommisionAddOrUpdateChanged reads the mode to enable or disable the Add and Edit
            // buttons, and SureButtonClick reads it to pick the request's UpdateFlag. Add and
            // Update mean a row is open; any other value counts as idle.
            get { return (OperationMode)GetValue(AddOrUpdateProperty); }
            set { SetValue(AddOrUpdateProperty, value); }
        }

        /// <summary>
        /// 值发生变化
        /// </summary>
        public event PropertyChangedHandler AddOrUpdateChanged;

        /// <summary>
        ///     交易所
        /// </summary>
        public char ExchID {
            // ExchIDChanged is handled by OnExchIdChanged, which reloads ProductIDs and resets
            // F_ProductID to the first entry of that list.
            get { return (char)GetValue(ExchIDProperty); }
            set { SetValue(ExchIDProperty, value); }
        }

        /// <summary>
        /// 值发生变化
        /// </summary>
        public event PropertyChangedHandler ExchIDChanged;

        /// <summary>
        ///     品种ID
        /// </summary>
        public string F_ProductID {
            // EditCommision sets this after ExchID, because the exchange handler overwrites it
            // with the first product of the new list.
            get { return (string)GetValue(F_ProductIDProperty); }
            set { SetValue(F_ProductIDProperty, value); }
        }

        /// <summary>
        /// 值发生变化
        /// </summary>
        public event PropertyChangedHandler F_ProductIDChanged;

        /// <summary>
        ///     优先级
        /// </summary>
        public int SortSerial {
            // Together with ExchID and F_ProductID, this is the key for the duplicate check on add
            // and the only data sent on delete.
            get { return (int)GetValue(SortSerialProperty); }
            set { SetValue(SortSerialProperty, value); }
        }

        /// <summary>
        /// 值发生变化
        /// </summary>
        public event PropertyChangedHandler SortSerialChanged;

        /// <summary>
        ///     费用方式 按金额、按比例
        /// </summary>
        public char FeeType {
            // FeeTypeChanged is handled by SetCommisionFeeTypeChanged, which pushes the chosen
            // type into the open row at once.
            get { return (char)GetValue(FeeTypeProperty); }
            set { SetValue(FeeTypeProperty, value); }
        }

        /// <summary>
        /// 值发生变化
        /// </summary>
        public event PropertyChangedHandler FeeTypeChanged;

        /// <summary>
        ///     开平仓收取比例
        /// </summary>
        public double OpenCloseRate {
            // The rate properties hold the display value, which is the server value times 10000;
            // SureButtonClick divides by 10000 before sending.
            get { return (double)GetValue(OpenCloseRateProperty); }
            set { SetValue(OpenCloseRateProperty, value); }
        }

        /// <summary>
        /// 值发生变化
        /// </summary>
        public event PropertyChangedHandler OpenCloseRateChanged;

        /// <summary>
        ///     开仓收取金额
        /// </summary>
        public double OpenCloseFee {
            get { return (double)GetValue(OpenCloseFeeProperty); }
            set { SetValue(OpenCloseFeeProperty, value); }
        }

        /// <summary>
        /// 值发生变化
        /// </summary>
        public event PropertyChangedHandler OpenCloseFeeChanged;

        /// <summary>
        ///     平今收取比例
        /// </summary>
        public double CloseTodayRate {
            get { return (double)GetValue(CloseTodayRateProperty); }
            set { SetValue(CloseTodayRateProperty, value); }
        }

        /// <summary>
        /// 值发生变化
        /// </summary>
        public event PropertyChangedHandler CloseTodayRateChanged;

        /// <summary>
        ///     平今收取金额
        /// </summary>
        public double CloseTodayFee {
            get { return (double)GetValue(CloseTodayFeeProperty); }
            set { SetValue(CloseTodayFeeProperty, value); }
        }

        /// <summary>
        /// 值发生变化
        /// </summary>
        public event PropertyChangedHandler CloseTodayFeeChanged;

        /// <summary>
        ///     交割收取比例
        /// </summary>
        public double DeliverRate {
            get { return (double)GetValue(DeliverRateProperty); }
            set { SetValue(DeliverRateProperty, value); }
        }

        /// <summary>
        /// 值发生变化
        /// </summary>
        public event PropertyChangedHandler DeliverRateChanged;

        /// <summary>
        ///     交割收取金额
        /// </summary>
        public double DeliverFee {
            get { return (double)GetValue(DeliverFeeProperty); }
            set { SetValue(DeliverFeeProperty, value); }
        }

        /// <summary>
        /// 值发生变化
        /// </summary>
        public event PropertyChangedHandler DeliverFeeChanged;

        /// <summary>
        ///     品种集合
        /// </summary>
        public ObservableCollection<GlobalConst> ProductIDs {
            get { return (ObservableCollection<GlobalConst>)GetValue(ProductIDsProperty); }
            set { SetValue(ProductIDsProperty, value); }
        }

        /// <summary>
        /// 值发生变化
        /// </summary>
        public event PropertyChangedHandler ProductIDsChanged;

        /// <summary>
        ///     费用数据集合
        /// </summary>
        public ObservableCollection<Commision> Commisions {
            // This collection object is replaced after each save and by GetCommision. Anything
            // still holding the previous instance won't see later changes, though a save carries
            // the same row objects over.
            get { return (ObservableCollection<Commision>)GetValue(CommisionsProperty); }
            set { SetValue(CommisionsProperty, value); }
        }

        /// <summary>
        /// 值发生变化
        /// </summary>
        public event PropertyChangedHandler CommisionsChanged;
        #endregion

        #region Private Methods

        /// <summary>
        ///     初始化数据
        /// </summary>
        private void InitData() {
            Commisions = new ObservableCollection<Commision>();
            // Fee type choices come from the "FutureFeeType" constant list. AddButtonClick takes
            // its first entry as the default, so this list must not be empty.
            FeeTypes = GlobalConst.GetGlobalConstDataList("FutureFeeType");
            ProductIDs = new ObservableCollection<GlobalConst>();
            // The same rule holds for exchanges: AddButtonClick reads ExchIDs[0].
            ExchIDs = StaticInfo.ExchIDs;
            // Starts in the idle mode, in which SetCommisionAddOrUpdateChanged enables Add and
            // Edit.
            AddOrUpdate = OperationMode.Delete;
            // The window is its own binding source, so the XAML binds directly to the dependency
            // properties declared here.
            DataContext = this;
        }

        /// <summary>
        ///     初始化Event
        /// </summary>
        private void InitEvent() {
            // Only these three Changed events get a handler in this class.
            FeeTypeChanged += SetCommisionFeeTypeChanged;
            AddOrUpdateChanged += SetCommisionAddOrUpdateChanged;
            ExchIDChanged += OnExchIdChanged;
        }

        /// <summary>
        ///     设置操作状态
        /// </summary>
        private void SetCommisionAddOrUpdateChanged() {
            // While a row is open, Add and Edit are disabled so a second row can't be started.
            // Every other mode, including the idle Delete, enables both.
            if (AddOrUpdate == OperationMode.Add || AddOrUpdate == OperationMode.Update) {
                AddButton.IsEnabled = false;
                EditButton.IsEnabled = false;
            } else {
                AddButton.IsEnabled = true;
                EditButton.IsEnabled = true;
            }
        }


        /// <summary>
        ///     设置费用方式
        /// </summary>
        private void SetCommisionFeeTypeChanged() {
            // IndexOf gives -1 when no row is open or the new row isn't inserted yet.
            // AddButtonClick sets FeeType before inserting, so that call stops here and relies on
            // the FeeType already set in the row's initializer.
            var index = Commisions.IndexOf(_editItem);
            if (index < 0) {
                return;
            }
            _editItem.FeeType = FeeType;
            // The row is re-rendered so the grid shows the new fee type straight away.
            ControlHelper.RefreshDataGridRowTemplate(CommisionDataGrid, index);
        }

        /// <summary>
        ///     获取费用信息
        /// </summary>
        private void GetCommision() {
            try {
                var req = new QRYFutureStdCommisionREQ();
                // Reloads every row from the server; DeleteButtonClick calls this after a removal.
                var resMessage = ReqCenter.Request(req, Cubic.Connection.Timeout.Short);
                var ans = resMessage as QRYFutureStdCommisionANS;
                // Uses the same mapping as the constructor load, with each rate multiplied by
                // 10000.
                var coms = from x in ans.StdFutureCommisionInfoGroup
                           select new Commision {
                               AddOrUpdate = 'D',
                               CloseTodayFee = x.CloseTodayFee,
                               CloseTodayRate = x.CloseTodayRate * 10000,
                               DeliverFee = x.DeliveryFee,
                               DeliverRate = x.DeliveryRate * 10000,
                               ExchID = x.ExchID,
                               F_ProductID = x.F_productId,
                               FeeType = x.FeeType,
                               OpenCloseFee = x.OpenCloseFee,
                               OpenCloseRate = x.OpenCloseRate * 10000,
                               SortSerial = x.sortSerial,
                               ValueType = '0'
                           };
                // Sorts by exchange, then product, then priority, the same order SureButtonClick
                // restores. For example, rows F/IF/2, F/IC/1 and F/IC/0 come out as F/IC/0, F/IC/1
                // and F/IF/2.
                coms = from x in coms
                       where x.ValueType != '2'
                       orderby x.ExchID, x.F_ProductID, x.SortSerial
                       select x;
                // Replacing the collection drops any unsaved row that AddButtonClick inserted.
                Commisions = new ObservableCollection<Commision>(coms);
            } catch (Exception ex) {
                // Errors are shown and the current list is kept, so callers carry on after a
                // failed reload.
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        ///     交易所代码变化事件
        /// </summary>
        private void OnExchIdChanged() {
            // Each exchange code's product list is built once and kept in StaticInfo.ProduceIDs,
            // so later switches to the same exchange reuse that collection.
            if (StaticInfo.ProduceIDs.ContainsKey(ExchID)) {
                ProductIDs = StaticInfo.ProduceIDs[ExchID];
            } else {
                // Only 'F', 'S', 'D' and 'Z' have a constant list here. Any other code leaves
                // ProductIDs as it was, and the default product below then comes from that earlier
                // list.
                switch (ExchID) {
                case 'F':
                    ProductIDs = new ObservableCollection<GlobalConst>();
                    foreach (var globalConst in GlobalConst.GetGlobalConstDataList("F_productId")) {
                        ProductIDs.Add(globalConst);
                    }
                    // Stored right after it is built, so the ContainsKey branch serves the next
                    // change to this exchange.
                    StaticInfo.ProduceIDs.Add(ExchID, ProductIDs);
                    break;
                case 'S':
                    ProductIDs = new ObservableCollection<GlobalConst>();
                    foreach (var globalConst in GlobalConst.GetGlobalConstDataList("S_F_productId")) {
                        ProductIDs.Add(globalConst);
                    }
                    StaticInfo.ProduceIDs.Add(ExchID, ProductIDs);
                    break;
                case 'D':
                    ProductIDs = new ObservableCollection<GlobalConst>();
                    foreach (var globalConst in GlobalConst.GetGlobalConstDataList("D_F_productId")) {
                        ProductIDs.Add(globalConst);
                    }
                    StaticInfo.ProduceIDs.Add(ExchID, ProductIDs);
                    break;
                case 'Z':
                    ProductIDs = new ObservableCollection<GlobalConst>();
                    foreach (var globalConst in GlobalConst.GetGlobalConstDataList("Z_F_productId")) {
                        ProductIDs.Add(globalConst);
                    }
                    StaticInfo.ProduceIDs.Add(ExchID, ProductIDs);
                    break;
                }
            }
            // Picks the first product as the default, or null when the list is empty.
            F_ProductID = ProductIDs.Select(item => item.InteriorId).FirstOrDefault();
        }

        /// <summary>
        ///     编辑费用信息
        /// </summary>
        private void EditCommision() {
            try {
                // Does nothing while another row is open or nothing is selected.
                if (_isEditing || SelectedItem == null) {
                    return;
                }
                // Rows with ValueType '1' can't be edited here.
                if (SelectedItem.ValueType == '1') {
                    return;
                }
                _isEditing = true;
                AddOrUpdate = OperationMode.Update;
                // The selected row becomes the edit target, and the index check confirms it
                // belongs to the current collection.
                _editItem = SelectedItem;
                int index = Commisions.IndexOf(_editItem);
                if (index < 0) {
                    return;
                }
                // Only the seven fee values are snapshotted; ExchID, F_ProductID and SortSerial
                // are not part of what Cancel restores.
                if (_saveItem == null) {
                    _saveItem = new Commision();
                }
                _saveItem.CloseTodayFee = _editItem.CloseTodayFee;
                _saveItem.CloseTodayRate = _editItem.CloseTodayRate;
                _saveItem.DeliverFee = _editItem.DeliverFee;
                _saveItem.DeliverRate = _editItem.DeliverRate;
                _saveItem.OpenCloseFee = _editItem.OpenCloseFee;
                _saveItem.OpenCloseRate = _editItem.OpenCloseRate;
                _saveItem.FeeType = _editItem.FeeType;
                // The row is marked 'U', and the refresh at the end re-renders it with that mark.
                _editItem.AddOrUpdate = 'U';
                // ExchID goes first because its change handler resets F_ProductID; the row's own
                // product is assigned on the next line.
                ExchID = _editItem.ExchID;
                F_ProductID = _editItem.F_ProductID;
                CloseTodayFee = _editItem.CloseTodayFee;
                CloseTodayRate = _editItem.CloseTodayRate;
                DeliverFee = _editItem.DeliverFee;
                DeliverRate = _editItem.DeliverRate;
                FeeType = _editItem.FeeType;
                OpenCloseFee = _editItem.OpenCloseFee;
                OpenCloseRate = _editItem.OpenCloseRate;
                SortSerial = _editItem.SortSerial;
                // Redraws the row after it has been marked and the form has been filled.
                ControlHelper.RefreshDataGridRowTemplate(CommisionDataGrid, index);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// 新增按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddButtonClick(object sender, RoutedEventArgs e) {
            if (_isEditing) {
                return;
            }
            _isEditing = true;
            AddOrUpdate = OperationMode.Add;
            // The new row gets mark 'A' and the first fee type. Its exchange, product and fee
            // values are filled in only when it is saved.
            var commison = new Commision {
                AddOrUpdate = 'A',
                FeeType = FeeTypes[0].InteriorId.ToCharArray()[0],
                ValueType = '0'
            };
            _editItem = commison;
            // The fee type handler runs before the row is inserted, finds index -1 and returns.
            FeeType = FeeTypes[0].InteriorId.ToCharArray()[0];
            // Setting ExchID loads that exchange's product list and selects its first product.
            ExchID = ExchIDs[0].Code;
            // Inserted at index 0. CancelButtonClick removes index 0, so the new row must stay on
            // top until save or cancel; sorting happens only on save or reload.
            Commisions.Insert(0, commison);
        }

        /// <summary>
        /// 确定按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SureButtonClick(object sender, RoutedEventArgs e) {
            try {
                // The duplicate check applies on add only. Another settled row (ValueType '0')
                // with the same exchange, product and priority blocks the save.
                if (AddOrUpdate == OperationMode.Add) {
                    if (Commisions.Any(t =>
                                       t.ExchID.Equals(ExchID) && t.F_ProductID.Equals(F_ProductID) && t.SortSerial.Equals(SortSerial) &&
                                       t.ValueType == '0')) {
                        MessageBox.Show("已存在相对应的记录！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                }
                // The form values are sent with each rate divided by 10000, so 2.5 goes out as
                // 0.00025.
                var req = new SETFutureStdCommisionREQ();
                req.CloseTodayFee = CloseTodayFee;
                req.CloseTodayRate = CloseTodayRate / 10000;
                req.DeliveryFee = DeliverFee;
                req.DeliveryRate = DeliverRate / 10000;
                req.ExchID = ExchID;
                req.F_productId = F_ProductID;
                req.FeeType = FeeType;
                req.OpenCloseFee = OpenCloseFee;
                req.OpenCloseRate = OpenCloseRate / 10000;
                req.sortSerial = SortSerial;
                // UpdateFlag is '0' for add and '2' for update, while DeleteButtonClick uses '1'.
                // In any other mode this method sets no flag.
                if (AddOrUpdate == OperationMode.Add) {
                    req.UpdateFlag = '0';
                } else if (AddOrUpdate == OperationMode.Update) {
                    req.UpdateFlag = '2';
                }
                // The reply is not inspected; only an exception stops the steps below. In that
                // case the row stays open, so the user can retry or cancel.
                ReqCenter.Request(req, Cubic.Connection.Timeout.Short);
                // After the send, the form values are written back into the row at display scale,
                // and the row is marked as settled.
                _editItem.AddOrUpdate = 'D';
                _editItem.CloseTodayFee = CloseTodayFee;
                _editItem.CloseTodayRate = CloseTodayRate;
                _editItem.DeliverFee = DeliverFee;
                _editItem.DeliverRate = DeliverRate;
                _editItem.ExchID = ExchID;
                _editItem.F_ProductID = F_ProductID;
                _editItem.FeeType = FeeType;
                _editItem.OpenCloseFee = OpenCloseFee;
                _editItem.OpenCloseRate = OpenCloseRate;
                _editItem.SortSerial = SortSerial;
                _editItem.ValueType = '0';
                // The row is redrawn before the edit flag is cleared.
                var index = Commisions.IndexOf(_editItem);
                ControlHelper.RefreshDataGridRowTemplate(CommisionDataGrid, index);
                _isEditing = false;
                // Replaces the collection with a sorted copy of the same row objects, so a new row
                // moves from the top into its place.
                Commisions = new ObservableCollection<Commision>(Commisions.OrderBy(x => x.ExchID).ThenBy(x => x.F_ProductID).ThenBy(x => x.SortSerial));
                // Returns to idle, which enables Add and Edit again.
                AddOrUpdate = OperationMode.Delete;
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// 取消按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButtonClick(object sender, RoutedEventArgs e) {
            // Nothing is undone when no row is open or the row is no longer in the collection, for
            // example after a reload.
            var index = Commisions.IndexOf(_editItem);
            if (index < 0) {
                return;
            }
            _editItem.AddOrUpdate = 'D';
            _isEditing = false;
            if (AddOrUpdate == OperationMode.Add) {
                // While adding, the new row is always at index 0.
                Commisions.RemoveAt(0);
            } else if (AddOrUpdate == OperationMode.Update) {
                // Restores the snapshot, including FeeType, which SetCommisionFeeTypeChanged may
                // have changed while editing.
                if (_saveItem != null) {
                    _editItem.CloseTodayFee = _saveItem.CloseTodayFee;
                    _editItem.CloseTodayRate = _saveItem.CloseTodayRate;
                    _editItem.DeliverFee = _saveItem.DeliverFee;
                    _editItem.DeliverRate = _saveItem.DeliverRate;
                    _editItem.OpenCloseFee = _saveItem.OpenCloseFee;
                    _editItem.OpenCloseRate = _saveItem.OpenCloseRate;
                    _editItem.FeeType = _saveItem.FeeType;
                }
                ControlHelper.RefreshDataGridRowTemplate(CommisionDataGrid, index);
            }
            // Returns to idle, which enables Add and Edit again.
            AddOrUpdate = OperationMode.Delete;
        }

        /// <summary>
        ///     编辑按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditButtonClick(object sender, RoutedEventArgs e) {
            // Takes the same path as a double-click on a row.
            EditCommision();
        }

        /// <summary>
        ///     表格双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MarginDataGridMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // Acts only on double clicks while the left button is held.
            if (e.ClickCount == 2 && e.LeftButton == MouseButtonState.Pressed) {
                IInputElement element = e.MouseDevice.DirectlyOver;
                // Looks for a grid row under the pointer, so double clicks outside rows are
                // ignored. EditCommision then uses SelectedItem, not the row found here.
                var row = ControlHelper.TryFindParent<DataGridRow>(element as DependencyObject);
                if (row != null) {
                    EditCommision();
                }
            }
        }

        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteButtonClick(object sender, RoutedEventArgs e) {
            try {
                // The confirmation defaults to No, so pressing Enter keeps the row.
                MessageBoxResult dr = MessageBox.Show("确认删除信息！", "删除",
                    MessageBoxButton.YesNo, MessageBoxImage.Question,
                    MessageBoxResult.No, MessageBoxOptions.DefaultDesktopOnly);
                if (dr == MessageBoxResult.No) { return; }
                var btn = sender as Button;
                // Each row's delete button carries that row's Commision in its Tag.
                var item = btn.Tag as Commision;
                // Only the key fields are sent, with UpdateFlag '1'.
                var req = new SETFutureStdCommisionREQ();
                req.ExchID = item.ExchID;
                req.sortSerial = item.SortSerial;
                req.F_productId = item.F_ProductID;
                req.UpdateFlag = '1';
                ReqCenter.Request(req, Cubic.Connection.Timeout.Short);
                // Reloads from the server instead of removing the row locally. This also drops any
                // unsaved new row, so the edit state is reset after it.
                GetCommision();
                _isEditing = false;
                AddOrUpdate = OperationMode.Delete;
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion
    }
}
