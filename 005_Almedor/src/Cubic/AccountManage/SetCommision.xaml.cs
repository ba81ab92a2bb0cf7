/*
 * Shows one account's commission records in a grid and lets the user add, edit, delete and search
 * them, reading through QRYFutureCustCommisionREQ and writing through SETFutureCustCommisionREQ.
 * InitializeInfo must run after construction; it loads the records with GetCommision, which each
 * successful save or delete calls again to rebuild the grid. Edits go through window-level
 * properties: AddButton_Click or EditCommision fill them from a row, SureButton_Click sends them
 * and writes them back, and CancelButton_Click restores the row from a snapshot. AddOrUpdate
 * tracks the mode, and rates are shown as 10000 times the server's fraction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cubic.Wizard;
using System.Collections.ObjectModel;
using Protocol;
using Cubic.Connection;
using Cubic.GlobalInfo;
using QuadeRia.Common.Core;
using QuadeRia.Common.Helpers;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cubic.AccountManage
{
    public partial class SetCommision : WindowBase
    {
        #region Parameter
        /// <summary>
        /// Starts collapsed. GetCommision makes it visible, and hides StandardVisibility, whenever
        /// the loaded data holds synchronous records (ValueType '2').
        /// </summary>
        public static readonly DependencyProperty SynchronousVisibilityProperty = DependencyProperty.Register("SynchronousVisibility", typeof(Visibility), typeof(SetCommision), new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public Visibility SynchronousVisibility
        {
            get { return (Visibility)GetValue(SynchronousVisibilityProperty); }
            set { SetValue(SynchronousVisibilityProperty, value); }
        }

        /// <summary>
        /// Starts visible as the counterpart of SynchronousVisibility; GetCommision always sets the
        /// two to opposite values.
        /// </summary>
        public static readonly DependencyProperty StandardVisibilityProperty = DependencyProperty.Register("StandardVisibility", typeof(Visibility), typeof(SetCommision), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public Visibility StandardVisibility
        {
            get { return (Visibility)GetValue(StandardVisibilityProperty); }
            set { SetValue(StandardVisibilityProperty, value); }
        }

        /// <summary>
        /// Exchange choices for the search filter, filled by the constructor; Filter compares a
        /// record's ExchID, as a string, with the chosen entry's InteriorId.
        /// </summary>
        public static readonly DependencyProperty AllExchProperty = DependencyProperty.Register("AllExch", typeof(List<GlobalConst>), typeof(SetCommision), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public List<GlobalConst> AllExch
        {
            get
            {
                return (List<GlobalConst>)GetValue(AllExchProperty);
            }
            set { SetValue(AllExchProperty, value); }
        }
        public event PropertyChangedHandler AllExchChanged;

        public static readonly DependencyProperty SelectedExchProperty = DependencyProperty.Register("SelectedDirection", typeof(GlobalConst), typeof(SetCommision), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// Exchange chosen for the search filter; null means Filter applies no exchange
        /// restriction.
        /// </summary>
        public GlobalConst SelectedExch
        {
            get
            {
                return (GlobalConst)GetValue(SelectedExchProperty);
            }
            set { SetValue(SelectedExchProperty, value); }
        }
        public event PropertyChangedHandler SelectedExchChanged;

        /// <summary>
        /// Hedge flag choices for the search filter, loaded once from the F_hedgeFlag constant list
        /// in the constructor.
        /// </summary>
        public static readonly DependencyProperty AllHedgeProperty = DependencyProperty.Register("AllHedge", typeof(List<GlobalConst>), typeof(SetCommision), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public List<GlobalConst> AllHedge
        {
            get
            {
                return (List<GlobalConst>)GetValue(AllHedgeProperty);
            }
            set { SetValue(AllHedgeProperty, value); }
        }
        public event PropertyChangedHandler AllHedgeChanged;

        public static readonly DependencyProperty SelectedHedgeProperty = DependencyProperty.Register("SelectedHedge", typeof(GlobalConst), typeof(SetCommision), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// Hedge flag chosen for the search filter; when set, Filter drops records whose flag is
        /// null or whose flag value differs from its InteriorId.
        /// </summary>
        public GlobalConst SelectedHedge
        {
            get
            {
                return (GlobalConst)GetValue(SelectedHedgeProperty);
            }
            set { SetValue(SelectedHedgeProperty, value); }
        }
        public event PropertyChangedHandler SelectedHedgeChanged;

        public static readonly DependencyProperty SelectedFutureCodeProperty = DependencyProperty.Register("SelectedFutureCode", typeof(string), typeof(SetCommision), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// Free-text contract code for the search filter, matched case-insensitively as a substring
        /// of each record's StkID; blank or whitespace means no restriction.
        /// </summary>
        public string SelectedFutureCode
        {
            get
            {
                return (string)GetValue(SelectedFutureCodeProperty);
            }
            set { SetValue(SelectedFutureCodeProperty, value); }
        }
        public event PropertyChangedHandler SelectedCodeChanged;

        /// <summary>
        /// Loads the XAML, attaches the exchange and fee-type change handlers, and fills the filter
        /// lists; the grid stays empty until InitializeInfo is called.
        /// </summary>
        public SetCommision()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("SetCommision.xaml", UriKind.Relative));
            ExchIDChanged += OnExchIdChanged;
            FeeTypeChanged += SetCommision_FeeTypeChanged;
            // Only exchanges whose InteriorId is F, S, D or Z are offered, the same four codes
            // OnExchIdChanged has product lists for.
            AllExch = new List<GlobalConst>(GlobalConst.GetGlobalConstDataList("ExchID").Where(p => p.InteriorId == "F" || p.InteriorId == "S" || p.InteriorId == "D" || p.InteriorId == "Z"));
            AllHedge = new List<GlobalConst>(GlobalConst.GetGlobalConstDataList("F_hedgeFlag"));
        }

        /// <summary>
        /// Deferred query built by GetCommision over the last query response. SearchCommand
        /// re-filters it without asking the server again, and each enumeration projects the
        /// response into new Commision objects.
        /// </summary>
        private IEnumerable<Commision> CommisionList;
        /// <summary>
        /// Server-side account key put into every query and write request.
        /// </summary>
        private long InternalAcctID;
        /// <summary>
        /// Must be called after construction and before any button is used: it sets the account,
        /// copies the fee type and exchange lookups from StaticInfo, and loads the records.
        /// AddButton_Click later reads element 0 of FeeTypes and ExchIDs, so those lists must not
        /// be empty.
        /// </summary>
        public void InitializeInfo(long internalAcctID, string acctID)
        {
            InternalAcctID = internalAcctID;
            AcctID = acctID;
            FeeTypes = StaticInfo.FeeTypes;
            ExchIDs = StaticInfo.ExchIDs;
            GetCommision();
        }

        /// <summary>
        /// Handler attached to ExchIDChanged. It refills the product choices for the current
        /// exchange and preselects the first product. Lists are built once per exchange and cached
        /// in StaticInfo.ProduceIDs, so later switches reuse the same collection.
        /// </summary>
        private void OnExchIdChanged()
        {
            // Reset first so an exchange other than F, S, D or Z ends up with an empty list
            // instead of the previous exchange's products; such an exchange is never cached, so it
            // is checked again on each change.
            ProductIDs = new ObservableCollection<GlobalConst>();
            if (StaticInfo.ProduceIDs.ContainsKey(ExchID))
            {
                ProductIDs = StaticInfo.ProduceIDs[ExchID];
            }
            else
            {
                // Each known exchange code reads its own constant list, e.g. ExchID 'S' loads
                // S_F_productId, and the result is stored in the cache under that code.
                if (ExchID == 'F')
                {
                    ProductIDs = new ObservableCollection<GlobalConst>();
                    foreach (GlobalConst g in GlobalConst.GetGlobalConstDataList("F_productId"))
                    {
                        ProductIDs.Add(g);
                    }
                    StaticInfo.ProduceIDs.Add(ExchID, ProductIDs);
                }
                if (ExchID == 'S')
                {
                    ProductIDs = new ObservableCollection<GlobalConst>();
                    foreach (GlobalConst g in GlobalConst.GetGlobalConstDataList("S_F_productId"))
                    {
                        ProductIDs.Add(g);
                    }
                    StaticInfo.ProduceIDs.Add(ExchID, ProductIDs);
                }
                if (ExchID == 'D')
                {
                    ProductIDs = new ObservableCollection<GlobalConst>();
                    foreach (GlobalConst g in GlobalConst.GetGlobalConstDataList("D_F_productId"))
                    {
                        ProductIDs.Add(g);
                    }
                    StaticInfo.ProduceIDs.Add(ExchID, ProductIDs);
                }
                if (ExchID == 'Z')
                {
                    ProductIDs = new ObservableCollection<GlobalConst>();
                    foreach (GlobalConst g in GlobalConst.GetGlobalConstDataList("Z_F_productId"))
                    {
                        ProductIDs.Add(g);
                    }
                    StaticInfo.ProduceIDs.Add(ExchID, ProductIDs);
                }
            }
            // With an empty list F_ProductID keeps its previous value.
            if (ProductIDs.Count != 0)
            {
                F_ProductID = ProductIDs[0].InteriorId;
            }
        }

        /// <summary>
        /// Handler attached to FeeTypeChanged. It pushes the new fee type into the row being added
        /// or edited and redraws that row. It does nothing when no row is under edit or the row is
        /// no longer in Commisions, e.g. after a reload replaced the collection.
        /// </summary>
        private void SetCommision_FeeTypeChanged()
        {
            int index = Commisions.IndexOf(EditItem);
            if (index < 0)
            {
                return;
            }
            EditItem.FeeType = FeeType;
            ControlHelper.RefreshDataGridRowTemplate(CommisionDataGrid, index);
        }

        /// <summary>
        /// Queries the account's records and replaces Commisions with the synchronous records or,
        /// when there are none, all other records, toggling the two visibility properties to match.
        /// Any exception, including one from a null response, is shown in an error box before
        /// Commisions or the visibilities change.
        /// </summary>
        private void GetCommision()
        {
            try
            {
                QRYFutureCustCommisionREQ reuqest = new QRYFutureCustCommisionREQ();
                reuqest.InternalAcctId = InternalAcctID;
                var response = Cubic.GlobalInfo.RequestCenter.ReqCenter.Request(reuqest, Timeout.Short) as QRYFutureCustCommisionANS;
                // Rates arrive as fractions and are scaled by 10000 for display, e.g. 0.00005
                // becomes 0.5; fees are copied unchanged. Rows start with AddOrUpdate 'D', the
                // state rows return to after a save or cancel, and an empty or whitespace hedge
                // flag becomes null.
                CommisionList = response.AcctCommisionInfoGroup.Select(x => new Commision()
                {
                    AddOrUpdate = 'D',
                    CloseTodayFee = (double)x.CloseTodayFee,
                    CloseTodayRate = (double)x.CloseTodayRate * 10000,
                    DeliverFee = (double)x.DeliveryFee,
                    DeliverRate = (double)x.DeliveryRate * 10000,
                    ExchID = x.ExchID,
                    F_ProductID = x.F_productId,
                    StkID = x.StkID,
                    F_hedgeFlag = String.IsNullOrWhiteSpace(x.F_hedgeFlag) ? null : FlagBase<string, Cubic.Account.F_HedgeFlag>.GetFlag(x.F_hedgeFlag),
                    FeeType = x.FeeType,
                    OpenCloseFee = (double)x.OpenCloseFee,
                    OpenCloseRate = (double)x.OpenCloseRate * 10000,
                    SortSerial = x.sortSerial,
                    ValueType = x.ValueType.ToString()[0]
                });
                // Both branches order by exchange, then product, then SortSerial. Count() runs the
                // query once just to choose the view, and the chosen query runs again when the
                // collection is built.
                var synchronousList = CommisionList.Where(x => x.ValueType == '2').OrderBy(x => x.ExchID).ThenBy(x => x.F_ProductID).ThenBy(x => x.SortSerial);
                if (synchronousList.Count() > 0)
                {
                    SynchronousVisibility = Visibility.Visible;
                    StandardVisibility = Visibility.Collapsed;
                    Commisions = new ObservableCollection<Commision>(synchronousList);
                }
                else
                {
                    SynchronousVisibility = Visibility.Collapsed;
                    StandardVisibility = Visibility.Visible;
                    var standardList = CommisionList.Where(x => x.ValueType != '2').OrderBy(x => x.ExchID).ThenBy(x => x.F_ProductID).ThenBy(x => x.SortSerial);
                    Commisions = new ObservableCollection<Commision>(standardList);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Fee type choices copied from StaticInfo in InitializeInfo; element 0 is the default for
        /// new rows.
        /// </summary>
        public List<GlobalConst> FeeTypes
        {
            get;
            set;
        }


        /// <summary>
        /// Product choices for the current exchange, replaced by OnExchIdChanged and announced
        /// through OnPropertyChanged since this is a plain property, not a dependency property.
        /// </summary>
        ObservableCollection<GlobalConst> _productIDs;
        public ObservableCollection<GlobalConst> ProductIDs
        {
            get { return _productIDs; }
            set { _productIDs = value; OnPropertyChanged("ProductIDs"); }
        }
        /// <summary>
        /// Exchange choices copied from StaticInfo; AddButton_Click starts a new row on element 0's
        /// Code.
        /// </summary>
        public List<CodeOrName> ExchIDs
        {
            get;
            set;
        }

        /// <summary>
        /// Row currently selected in the grid; EditCommision reads it to start an edit.
        /// </summary>
        public Commision SelectedItem
        {
            get;
            set;
        }
        /// <summary>
        /// Row being added or edited. The fee-type handler, save and cancel all act on it, and the
        /// handler and cancel skip their work when it is no longer in Commisions.
        /// </summary>
        private Commision EditItem
        {
            get;
            set;
        }
        /// <summary>
        /// Snapshot of fee, rate and fee type values taken by EditCommision, used by
        /// CancelButton_Click to restore them; one instance is reused across edits.
        /// </summary>
        private Commision SaveItem
        {
            get;
            set;
        }

        public static readonly DependencyProperty CommisionsProperty = DependencyProperty.Register("Commisions", typeof(ObservableCollection<Commision>), typeof(SetCommision), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// Rows shown in the grid; GetCommision and SearchCommand replace the whole collection
        /// rather than changing it in place.
        /// </summary>
        public ObservableCollection<Commision> Commisions
        {
            get { return (ObservableCollection<Commision>)GetValue(CommisionsProperty); }
            set { SetValue(CommisionsProperty, value); }
        }
        public event PropertyChangedHandler CommisionsChanged;

        public static readonly DependencyProperty AcctIDProperty = DependencyProperty.Register("AcctID", typeof(string), typeof(SetCommision), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public string AcctID
        {
            get
            {
                return (string)GetValue(AcctIDProperty);
            }
            set { SetValue(AcctIDProperty, value); }
        }
        public event PropertyChangedHandler AcctIDChanged;

        public static readonly DependencyProperty ExchIDProperty = DependencyProperty.Register("ExchID", typeof(char), typeof(SetCommision), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// Exchange code of the entry in the form, ' ' until a row is added or edited; the
        /// constructor attaches OnExchIdChanged to ExchIDChanged for this value.
        /// </summary>
        public char ExchID
        {
            get
            {
                return (char)GetValue(ExchIDProperty);
            }
            set { SetValue(ExchIDProperty, value); }
        }
        public event PropertyChangedHandler ExchIDChanged;

        public static readonly DependencyProperty F_ProductIDProperty = DependencyProperty.Register("F_ProductID", typeof(string), typeof(SetCommision), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public string F_ProductID
        {
            get
            {
                return (string)GetValue(F_ProductIDProperty);
            }
            set { SetValue(F_ProductIDProperty, value); }
        }
        public event PropertyChangedHandler F_ProductIDChanged;

        public static readonly DependencyProperty SortSerialProperty = DependencyProperty.Register("SortSerial", typeof(int), typeof(SetCommision), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public int SortSerial
        {
            get
            {
                return (int)GetValue(SortSerialProperty);
            }
            set { SetValue(SortSerialProperty, value); }
        }
        public event PropertyChangedHandler SortSerialChanged;

        public static readonly DependencyProperty FeeTypeProperty = DependencyProperty.Register("FeeType", typeof(char), typeof(SetCommision), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public char FeeType
        {
            get
            {
                return (char)GetValue(FeeTypeProperty);
            }
            set { SetValue(FeeTypeProperty, value); }
        }
        public event PropertyChangedHandler FeeTypeChanged;

        public static readonly DependencyProperty OpenCloseRateProperty = DependencyProperty.Register("OpenCloseRate", typeof(double), typeof(SetCommision), new FrameworkPropertyMetadata(0.00, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// Rate in display units, 10000 times the fraction exchanged with the server;
        /// CloseTodayRate and DeliverRate use the same scaling.
        /// </summary>
        public double OpenCloseRate
        {
            get
            {
                return (double)GetValue(OpenCloseRateProperty);
            }
            set { SetValue(OpenCloseRateProperty, value); }
        }
        public event PropertyChangedHandler OpenCloseRateChanged;

        public static readonly DependencyProperty OpenCloseFeeProperty = DependencyProperty.Register("OpenCloseFee", typeof(double), typeof(SetCommision), new FrameworkPropertyMetadata(0.00, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public double OpenCloseFee
        {
            get
            {
                return (double)GetValue(OpenCloseFeeProperty);
            }
            set { SetValue(OpenCloseFeeProperty, value); }
        }
        public event PropertyChangedHandler OpenCloseFeeChanged;

        public static readonly DependencyProperty CloseTodayRateProperty = DependencyProperty.Register("CloseTodayRate", typeof(double), typeof(SetCommision), new FrameworkPropertyMetadata(0.00, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public double CloseTodayRate
        {
            get
            {
                return (double)GetValue(CloseTodayRateProperty);
            }
            set { SetValue(CloseTodayRateProperty, value); }
        }
        public event PropertyChangedHandler CloseTodayRateChanged;

        public static readonly DependencyProperty CloseTodayFeeProperty = DependencyProperty.Register("CloseTodayFee", typeof(double), typeof(SetCommision), new FrameworkPropertyMetadata(0.00, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public double CloseTodayFee
        {
            get
            {
                return (double)GetValue(CloseTodayFeeProperty);
            }
            set { SetValue(CloseTodayFeeProperty, value); }
        }
        public event PropertyChangedHandler CloseTodayFeeChanged;

        public static readonly DependencyProperty DeliverRateProperty = DependencyProperty.Register("DeliverRate", typeof(double), typeof(SetCommision), new FrameworkPropertyMetadata(0.00, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public double DeliverRate
        {
            get
            {
                return (double)GetValue(DeliverRateProperty);
            }
            set { SetValue(DeliverRateProperty, value); }
        }
        public event PropertyChangedHandler DeliverRateChanged;

        public static readonly DependencyProperty DeliverFeeProperty = DependencyProperty.Register("DeliverFee", typeof(double), typeof(SetCommision), new FrameworkPropertyMetadata(0.00, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public double DeliverFee
        {
            get
            {
                return (double)GetValue(DeliverFeeProperty);
            }
            set { SetValue(DeliverFeeProperty, value); }
        }
        public event PropertyChangedHandler DeliverFeeChanged;

        public static readonly DependencyProperty AddOrUpdateProperty = DependencyProperty.Register("AddOrUpdate", typeof(OperationMode), typeof(SetCommision), new FrameworkPropertyMetadata(OperationMode.Null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// Mode of the form: Add after AddButton_Click, Update after EditCommision, and Delete once
        /// a save or cancel finishes, which serves as the resting value; Null only before the first
        /// action.
        /// </summary>
        public OperationMode AddOrUpdate
        {
            get { return (OperationMode)GetValue(AddOrUpdateProperty); }
            set { SetValue(AddOrUpdateProperty, value); }
        }
        public event PropertyChangedHandler AddOrUpdateChanged;

        #endregion

        /// <summary>
        /// Starts a new entry: inserts a blank row at index 0, marked 'A' with the first fee type,
        /// and points the form at it with the first exchange. CancelButton_Click relies on the row
        /// staying at index 0 when it removes it.
        /// </summary>
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AddOrUpdate = OperationMode.Add;
                Commision commision = new Commision();
                commision.AddOrUpdate = 'A';
                // An empty FeeTypes or ExchIDs list throws here or two lines below, before the row
                // is inserted, and ends in the error box.
                commision.FeeType = FeeTypes[0].InteriorId.ToCharArray()[0];
                commision.ValueType = '1';//设置标识为用户操作手续费，与扫描产生的角色相区分
                EditItem = commision;
                FeeType = FeeTypes[0].InteriorId.ToCharArray()[0];
                ExchID = ExchIDs[0].Code;
                Commisions.Insert(0, commision);
            }
            catch (Exception message)
            {
                MessageBox.Show(message.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Saves the form: in Add mode it first rejects a duplicate, then sends one
        /// SETFutureCustCommisionREQ, copies the form into the edited row and reloads all records
        /// from the server. Any exception shows an error box and leaves the mode unchanged, so the
        /// user can retry or cancel.
        /// </summary>
        private void SureButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (AddOrUpdate == OperationMode.Add)
                {
                    // A duplicate is a user-set record (ValueType '1') with the same exchange,
                    // product and SortSerial; records of other value types never block an add.
                    for (int i = 0; i < Commisions.Count; i++)
                    {
                        if (Commisions[i].ExchID.Equals(ExchID) && Commisions[i].F_ProductID.Equals(F_ProductID))
                        {
                            if (Commisions[i].SortSerial.Equals(SortSerial) && Commisions[i].ValueType == '1')
                            {
                                MessageBox.Show("已存在相对应的记录！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                return;
                            }
                        }
                    }
                }
                SETFutureCustCommisionREQ request = new SETFutureCustCommisionREQ();
                request.InternalAcctId = InternalAcctID;
                request.CloseTodayFee = CloseTodayFee;
                // Form rates are in display units and are divided back by 10000, e.g. 0.5 entered
                // is sent as 0.00005.
                request.CloseTodayRate = CloseTodayRate / 10000;
                request.DeliveryFee = DeliverFee;
                request.DeliveryRate = DeliverRate / 10000;
                request.ExchID = ExchID;
                request.F_productId = F_ProductID;
                request.FeeType = FeeType;
                request.InternalAcctId = InternalAcctID;
                request.OpenCloseFee = OpenCloseFee;
                request.OpenCloseRate = OpenCloseRate / 10000;
                request.sortSerial = SortSerial;
                // UpdateFlag '0' adds and '2' updates, while DeleteButton_Click uses '1'; any
                // other mode leaves the flag at its default.
                if (AddOrUpdate == OperationMode.Add)
                {
                    request.UpdateFlag = '0';
                }
                else if (AddOrUpdate == OperationMode.Update)
                {
                    request.UpdateFlag = '2';
                }
                // The reply is not inspected; only an exception stops the steps below.
                Cubic.GlobalInfo.RequestCenter.ReqCenter.Request(request, Timeout.Short);
                // The row receives the display-unit values and returns to state 'D' before being
                // redrawn; GetCommision then replaces the whole collection from the server.
                EditItem.AddOrUpdate = 'D';
                EditItem.CloseTodayFee = CloseTodayFee;
                EditItem.CloseTodayRate = CloseTodayRate;
                EditItem.DeliverFee = DeliverFee;
                EditItem.DeliverRate = DeliverRate;
                EditItem.ExchID = ExchID;
                EditItem.F_ProductID = F_ProductID;
                EditItem.FeeType = FeeType;
                EditItem.OpenCloseFee = OpenCloseFee;
                EditItem.OpenCloseRate = OpenCloseRate;
                EditItem.SortSerial = SortSerial;
                EditItem.ValueType = '1';//设置标识为用户操作手续费，与扫描产生的角色相区分
                int index = Commisions.IndexOf(EditItem);
                ControlHelper.RefreshDataGridRowTemplate(CommisionDataGrid, index);
                GetCommision();
                // Set only after every step above succeeded, marking the form as resting again.
                AddOrUpdate = OperationMode.Delete;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Abandons the current add or edit without contacting the server. It returns at once if
        /// the edited row is no longer in Commisions, leaving the mode as it was. An added row is
        /// dropped from index 0, where AddButton_Click put it; an edited row gets back the seven
        /// values snapshotted by EditCommision and is redrawn.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            int index = Commisions.IndexOf(EditItem);
            if (index < 0)
            {
                return;
            }
            EditItem.AddOrUpdate = 'D';
            // In Delete or Null mode only the row state is reset before the mode is set to Delete.
            if (AddOrUpdate == OperationMode.Add)
            {
                Commisions.RemoveAt(0);
            }
            else if (AddOrUpdate == OperationMode.Update)
            {
                if (SaveItem != null)
                {
                    EditItem.CloseTodayFee = SaveItem.CloseTodayFee;
                    EditItem.CloseTodayRate = SaveItem.CloseTodayRate;
                    EditItem.DeliverFee = SaveItem.DeliverFee;
                    EditItem.DeliverRate = SaveItem.DeliverRate;
                    EditItem.OpenCloseFee = SaveItem.OpenCloseFee;
                    EditItem.OpenCloseRate = SaveItem.OpenCloseRate;
                    EditItem.FeeType = SaveItem.FeeType;
                }
                ControlHelper.RefreshDataGridRowTemplate(CommisionDataGrid, index);
            }
            AddOrUpdate = OperationMode.Delete;
        }

        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            EditCommision();
        }

        /// <summary>
        /// Double-click handler: starts an edit only when the pointer is over an element inside a
        /// DataGridRow, so double-clicking a header or empty area does nothing.
        /// </summary>
        private void MarginDataGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2 && e.LeftButton == MouseButtonState.Pressed)
            {
                var element = e.MouseDevice.DirectlyOver;
                DataGridRow row = ControlHelper.TryFindParent<DataGridRow>(element as DependencyObject);
                if (row != null)
                {
                    EditCommision();
                }
            }
        }

        /// <summary>
        /// Copies the selected row into the form and marks it 'U'. Rows with ValueType '0' are
        /// never edited. The fee, rate and fee type values are snapshotted into SaveItem first so
        /// CancelButton_Click can restore them.
        /// </summary>
        private void EditCommision()
        {
            try
            {
                if (SelectedItem == null || (SelectedItem != null && SelectedItem.ValueType == '0'))
                {
                    return;
                }
                AddOrUpdate = OperationMode.Update;
                EditItem = SelectedItem;
                int index = Commisions.IndexOf(EditItem);
                if (index < 0)
                {
                    return;
                }
                if (SaveItem == null)
                {
                    SaveItem = new Commision();
                }
                SaveItem.CloseTodayFee = EditItem.CloseTodayFee;
                SaveItem.CloseTodayRate = EditItem.CloseTodayRate;
                SaveItem.DeliverFee = EditItem.DeliverFee;
                SaveItem.DeliverRate = EditItem.DeliverRate;
                SaveItem.OpenCloseFee = EditItem.OpenCloseFee;
                SaveItem.OpenCloseRate = EditItem.OpenCloseRate;
                SaveItem.FeeType = EditItem.FeeType;
                EditItem.AddOrUpdate = 'U';
                // Assigning ExchID can reload ProductIDs and preselect their first product, so
                // F_ProductID is set right after it to bring back the row's own product.
                ExchID = EditItem.ExchID;
                F_ProductID = EditItem.F_ProductID;
                CloseTodayFee = EditItem.CloseTodayFee;
                CloseTodayRate = EditItem.CloseTodayRate;
                DeliverFee = EditItem.DeliverFee;
                DeliverRate = EditItem.DeliverRate;
                FeeType = EditItem.FeeType;
                OpenCloseFee = EditItem.OpenCloseFee;
                OpenCloseRate = EditItem.OpenCloseRate;
                SortSerial = EditItem.SortSerial;
                ControlHelper.RefreshDataGridRowTemplate(CommisionDataGrid, index);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Deletes the record whose button was clicked after a Yes/No confirmation that defaults to
        /// No. The row comes from the button's Tag, the request identifies it by exchange, product
        /// and SortSerial with UpdateFlag '1', and the grid is reloaded from the server rather than
        /// the row being removed locally.
        /// </summary>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // DefaultDesktopOnly shows the box on the default desktop rather than as a child
                // of this window.
                var result = MessageBox.Show("确认删除信息！", "删除", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, MessageBoxOptions.DefaultDesktopOnly);
                if (result == MessageBoxResult.No)
                {
                    return;
                }
                var button = sender as Button;
                Commision item = button.Tag as Commision;
                SETFutureCustCommisionREQ request = new SETFutureCustCommisionREQ();
                request.InternalAcctId = InternalAcctID;
                request.ExchID = item.ExchID;
                request.sortSerial = item.SortSerial;
                request.F_productId = item.F_ProductID;
                request.UpdateFlag = '1';
                Cubic.GlobalInfo.RequestCenter.ReqCenter.Request(request, Timeout.Short);
                //手动触发数据刷新
                GetCommision();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }



        /// <summary>
        /// Tab and Return are marked handled before the grid acts on them, and both move focus to
        /// the next column of the selected row via TabNext.
        /// </summary>
        private void CommisionDataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ///如果不执行默认的系统Tab逻辑
            if (e.Key == Key.Tab || e.Key == Key.Return)
            {
                e.Handled = true;
                TabNext();
            }
        }

        /// <summary>
        /// Moves focus to the next column of the selected row, focusing the control inside the cell
        /// where there is one rather than the cell itself.
        /// </summary>
        private void TabNext()
        {
            DataGridCell cell;
            // Display index 0 is the operation column, so movement wraps from the last column (9)
            // back to 1. With no current cell the operation cell of the selected row is focused.
            int index = (CommisionDataGrid.CurrentCell.Column?.DisplayIndex ?? -1) + 1;
            if (index >= 10)
            {
                index = 1;
            }
            // Columns 1, 2 and 4 hold a ComboBox and 3, 5, 7 and 9 a TextBox; columns 0, 6 and 8
            // get cell focus. If the expected control is missing, focus stays where it was.
            // Example: current column 4 gives index 5, so the TextBox in column 5 is focused.
            if (index == 1 || index == 2 || index == 4)
            {
                cell = ControlHelper.GetJustCell(CommisionDataGrid, CommisionDataGrid.SelectedIndex, index);
                var valueComboBox = ControlHelper.GetVisualChild<ComboBox>(cell);
                if (valueComboBox != null)
                {
                    valueComboBox.Focus();
                    return;
                }
            }
            else if (index == 3 || index == 5 || index == 7 || index == 9)
            {
                var editCell = ControlHelper.GetJustCell(CommisionDataGrid, CommisionDataGrid.SelectedIndex, index);
                var textBox = ControlHelper.GetVisualChild<TextBox>(editCell);
                if (textBox != null)
                {
                    textBox.Focus();
                    return;
                }
            }
            else
            {
                cell = ControlHelper.GetJustCell(CommisionDataGrid, CommisionDataGrid.SelectedIndex, index);
                cell?.Focus();
            }
        }

        /// <summary>
        /// Search predicate used by SearchCommand: every criterion that is set must match, and
        /// unset ones are ignored.
        /// </summary>
        private bool Filter(Commision item)
        {
            if (item == null)
            {
                return false;
            }
            if (SelectedExch == null && SelectedHedge == null && string.IsNullOrWhiteSpace(SelectedFutureCode))
            {
                return true;
            }
            if (SelectedExch != null)
            {
                // ExchID is compared as a one-character string, e.g. 'F' matches InteriorId "F".
                if (item.ExchID.ToString() != SelectedExch.InteriorId)
                {
                    return false;
                }
            }
            if (SelectedHedge != null && (item.F_hedgeFlag == null || item.F_hedgeFlag.Value != SelectedHedge.InteriorId))
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(SelectedFutureCode))
            {
                // Upper-casing both sides makes the match case-insensitive, e.g. "ab" matches
                // StkID "XAB1".
                if (!item.StkID.ToUpper().Contains(SelectedFutureCode.ToUpper()))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each read builds a new command. It searches only the synchronous records (ValueType '2')
        /// of the last loaded data, in the same order as GetCommision, and replaces Commisions with
        /// those passing Filter without contacting the server.
        /// </summary>
        public IControlCommand SearchCommand
        {
            get
            {
                var command = new ControlCommand((cc) =>
                {
                    var synchronousList = CommisionList.Where(x => x.ValueType == '2').OrderBy(x => x.ExchID).ThenBy(x => x.F_ProductID).ThenBy(x => x.SortSerial);
                    Commisions = new ObservableCollection<Commision>(synchronousList.Where(Filter));
                }, null, false, "");
                return command;
            }
        }

    }
}
