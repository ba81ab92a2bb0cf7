/*
 * Manages futures orders that are each built from two price conditions. The user fills an editor
 * made of a symbol, an account and two condition objects, adds rows to a list or edits existing
 * rows, and switches rows on to register an order group with the picked-order manager. The row
 * list is shared with the PickedManager instance obtained on first activation. It is loaded from
 * DataAccess when that manager has none and saved back on dispose. A row's IsChecked flag tracks
 * whether its group is registered: the execute and stop commands keep it in step, and update or
 * delete is refused for checked rows. A 10-second timer calls ViewHelper.PreventSystemSleep while
 * any row's group is registered, and ViewHelper.AllowSystemSleep once none remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cubic.Wizard;
using Cubic.Trade;
using Cubic.Quotation;
using System.Collections.ObjectModel;
using Cubic.Business;
using Cubic.Account;
using QuadeRia.Common.Commands;
using System.Windows.Input;
using QuadeRia.Common.Helpers;
using Cubic.Trade.Tools;
using Cubic.GlobalInfo;
using Cubic.CommonComponents;
using System.Windows.Threading;
using QuadeRia.Common;
namespace Cubic.FutureUCPickedOrderWindow
{
    public partial class FutureUCPickedOrder : WindowBase
    {
        /// <summary>
        /// 选中的项
        /// </summary>
        public UCPickedOrderInfo UCPickedSelectedItem
        {
            get { return (UCPickedOrderInfo)GetValue(UCPickedSelectedItemProperty); }
            set { SetValue(UCPickedSelectedItemProperty, value); }
        }

        /// <summary>
        /// Besides binding, AddCommandExecute writes the newly added row here.
        /// </summary>
        public static readonly DependencyProperty UCPickedSelectedItemProperty = DependencyProperty.Register("UCPickedSelectedItem",
                       typeof(UCPickedOrderInfo), typeof(FutureUCPickedOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));
        public event PropertyChangedHandler UCPickedSelectedItemChanged;

        /// <summary>
        /// Assigned in OnFirstActived and nulled in OnDispose; its Manager holds the registered
        /// order groups keyed by each row's UniqueCode.
        /// </summary>
        private PickedManager OrderManager { get; set; }

        /// <summary>
        /// The timer's Tag records whether the last tick turned sleep prevention on, so
        /// AllowSystemSleep runs once on the change rather than on every idle tick.
        /// </summary>
        private DispatcherTimer PreventPowerStateChangeTimer;

        public FutureUCPickedOrder()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("FutureUCPickedOrder.xaml", UriKind.Relative));
            UCPickedOrderInfos = new ObservableCollection<UCPickedOrderInfo>();
            ConditionFirst = new FirstCondition();
            ConditionSecond = new SecondCondition();
            // A new symbol clears both conditions, so prices and quantities typed for the previous
            // contract are not carried over.
            SymbolIDChanged += new PropertyChangedHandler(_SymbolIDChanged);
            IsConfirmChanged += FutureUCPickedOrder_IsConfirmChanged;
            // The timer starts enabled here and fires every 10 seconds from then on.
            PreventPowerStateChangeTimer = new DispatcherTimer();
            PreventPowerStateChangeTimer.Interval = TimeSpan.FromSeconds(10);
            PreventPowerStateChangeTimer.IsEnabled = true;
            PreventPowerStateChangeTimer.Tick += new EventHandler(PreventPowerStateChangeTimer_Tick);
        }

        private void PreventPowerStateChangeTimer_Tick(object sender, EventArgs e)
        {
            // The tick checks whether at least one row's UniqueCode is still a group in the
            // manager.
            if (this.UCPickedOrderInfos != null && this.UCPickedOrderInfos.Any(x => OrderManager.Manager.ContainsGroup(x.UniqueCode)))
            {
                ViewHelper.PreventSystemSleep(false);
                this.PreventPowerStateChangeTimer.Tag = true;
            }
            else
            {
                // Tag is null until a tick first turns prevention on, so this check guards the
                // cast and skips AllowSystemSleep when nothing was prevented.
                if (this.PreventPowerStateChangeTimer.Tag != null && (bool)this.PreventPowerStateChangeTimer.Tag)
                {
                    ViewHelper.AllowSystemSleep();
                    this.PreventPowerStateChangeTimer.Tag = false;
                }
            }
        }

        /// <summary>
        /// Saves the manual-confirm choice under the menu key "FuturePrerequisiteOrder" and pushes
        /// it to the manager. Switching it off needs the user's OK; on cancel the flag is set back
        /// to true.
        /// </summary>
        private void FutureUCPickedOrder_IsConfirmChanged()
        {
            if (!IsConfirm)
            {
                if (MessageBox.Show("请确认是否取消人工确认委托，系统满足条件自动下单？", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question) == System.Windows.MessageBoxResult.OK)
                {
                    // IsConfirm is false in this branch, so 'N' is stored.
                    Cubic.Business.DataManage.SaveCONFIRMORDERData(new Business.CONFIRMORDER { MeunName = "FuturePrerequisiteOrder", DirectOrder = IsConfirm == true ? 'Y' : 'N' });
                    OrderManager.Manager.SetConfirm(IsConfirm);
                }
                else
                {
                    // Restores manual confirmation without saving 'N' or calling
                    // SetConfirm(false).
                    IsConfirm = true;
                }
            }

            else
            {
                Cubic.Business.DataManage.SaveCONFIRMORDERData(new Business.CONFIRMORDER { MeunName = "FuturePrerequisiteOrder", DirectOrder = IsConfirm == true ? 'Y' : 'N' });
                OrderManager.Manager.SetConfirm(IsConfirm);
            }
        }

        private void _SymbolIDChanged()
        {
            ConditionFirst.Clear();
            ConditionSecond.Clear();
        }

        /// <summary>
        /// Runs on first activation. It binds the row list to the shared manager, subscribes to
        /// account changes, and builds the record tool from every 'F' market account. It then loads
        /// the confirm setting.
        /// </summary>
        protected override void OnFirstActived()
        {
            this.OrderManager = PickedManager.GetInstance(this);
            // A manager that already has rows keeps them; otherwise the saved rows are loaded.
            if (OrderManager.UCPickedOrderInfos == null || OrderManager.UCPickedOrderInfos.Count == 0)
            {
                // The same collection instance is given to both the manager and the window, so
                // rows added here are visible to the manager.
                this.OrderManager.UCPickedOrderInfos = this.UCPickedOrderInfos = DataAccess.GetData();
                if (this.UCPickedOrderInfos == null)
                {
                    this.OrderManager.UCPickedOrderInfos = this.UCPickedOrderInfos = new ObservableCollection<UCPickedOrderInfo>();
                }
            }
            else
                this.UCPickedOrderInfos = OrderManager.UCPickedOrderInfos;

            AccountCenter.Instance.AccountStatusChangedEvent += Instance_AccountStatusChangedEvent;
            // The record tool keeps only records that QueryFunc accepts, which are those with
            // OrderMode 4.
            _MulitAcctID = new MultiAcctRecordTool(QueryFunc);
            BusinessCenter.TradeCenter.GetAcctIDBaseByMarket('F').ForEach(x =>
            {
                _MulitAcctID.Add(x);
            });
            this.RecordList = this._MulitAcctID.RecordList;
            Cubic.Business.CONFIRMORDER c= Cubic.Business.DataManage.GetCONFIRMORDERData("FuturePrerequisiteOrder");
            // With no saved record, the window defaults to manual confirmation; otherwise only 'Y'
            // means true.
            this.IsConfirm =c==null||c.DirectOrder == 'Y';
            base.OnFirstActived();
        }


        private void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
        {
            // Acts only for a logged-in account whose attribute is 'F'.
            if (e.NewAccount.IsLoginCheck)
            {
                if (e.NewAccount.AcctAttribute.Equals('F'))
                {
                    // The work runs through the common dispatcher because the row collection and
                    // RecordList are bound to the UI.
                    QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                    {
                        // Re-reads the saved rows and appends those whose account ID matches the
                        // newly logged-in account.
                        var lstAccountInfo = from p in DataAccess.GetData() where p.AcctID.Account.AcctID == e.NewAccount.AcctID select p;
                        if (lstAccountInfo != null)
                        {
                            foreach (var item in lstAccountInfo)
                            {
                                this.UCPickedOrderInfos.Add(item);
                            }
                        }

                        this.OrderManager.UCPickedOrderInfos = this.UCPickedOrderInfos;

                        // Re-adds every 'F' market account to the record tool and rebinds
                        // RecordList.
                        BusinessCenter.TradeCenter.GetAcctIDBaseByMarket('F').ForEach(x =>
                        {
                            _MulitAcctID.Add(x);
                        });
                        this.RecordList = this._MulitAcctID.RecordList;
                    }));
                }
            }
        }

        /// <summary>
        /// Stops the timer and releases sleep prevention before the manager is disposed, so no tick
        /// runs against a null manager.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            this.PreventPowerStateChangeTimer.Stop();
            ViewHelper.AllowSystemSleep();
            AccountCenter.Instance.AccountStatusChangedEvent -= Instance_AccountStatusChangedEvent;

            // Registered groups are removed and every row is unchecked before saving, so the saved
            // rows are stored as not executing.
            foreach (var item in UCPickedOrderInfos)
            {
                if (item.IsChecked)
                {
                    OrderManager.Manager.RemoveGroupByCode(item.UniqueCode);
                }
                item.IsChecked = false;
            }
            DataAccess.SaveData(UCPickedOrderInfos);
            if (this._MulitAcctID != null)
            {
                this._MulitAcctID.Dispose();
                this._MulitAcctID = null;
            }
            if (this.OrderManager != null)
            {
                this.OrderManager.Dispose();
                this.OrderManager = null;
            }
        }

        MultiAcctRecordTool _MulitAcctID = null;

        /// <summary>
        /// Returns true only for a non-null record with OrderMode 4, the mode GetOrderInput sets.
        /// </summary>
        bool QueryFunc(OrderRecordBase orb)
        {
            bool result = false;
            if (orb != null && orb.OrderMode == 4) result = true;
            return result;
        }

        /// <summary>
        /// 已填写的条件单
        /// </summary>
        public ObservableCollection<UCPickedOrderInfo> UCPickedOrderInfos
        {
            get { return (ObservableCollection<UCPickedOrderInfo>)GetValue(UCPickedOrderInfosProperty); }
            set { SetValue(UCPickedOrderInfosProperty, value); }
        }

        public static readonly DependencyProperty UCPickedOrderInfosProperty = DependencyProperty.Register("UCPickedOrderInfos",
                  typeof(ObservableCollection<UCPickedOrderInfo>), typeof(FutureUCPickedOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));
        public event PropertyChangedHandler UCPickedOrderInfosChanged;


        /// <summary>
        /// 选定的资金账号
        /// </summary>
        public AccountInfo AcctID
        {
            get { return (AccountInfo)GetValue(AcctIDProperty); }
            set { SetValue(AcctIDProperty, value); }
        }

        public static readonly DependencyProperty AcctIDProperty = DependencyProperty.Register("AcctID",
                  typeof(AccountInfo), typeof(FutureUCPickedOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));
        public event PropertyChangedHandler AcctIDChanged;


        /// <summary>
        /// 条件一
        /// </summary>
        public FirstCondition ConditionFirst
        {
            get { return (FirstCondition)GetValue(ConditonFirstProperty); }
            set { SetValue(ConditonFirstProperty, value); }
        }

        public static readonly DependencyProperty ConditonFirstProperty = DependencyProperty.Register("ConditionFirst",
                  typeof(FirstCondition), typeof(FutureUCPickedOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));
        public event PropertyChangedHandler ConditonFirstChanged;


        /// <summary>
        /// 条件二
        /// </summary>
        public SecondCondition ConditionSecond
        {
            get { return (SecondCondition)GetValue(ConditionSecondProperty); }
            set { SetValue(ConditionSecondProperty, value); }
        }

        public static readonly DependencyProperty ConditionSecondProperty = DependencyProperty.Register("ConditionSecond",
                  typeof(SecondCondition), typeof(FutureUCPickedOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));
        public event PropertyChangedHandler ConditionSecondChanged;



        /// <summary>
        /// 选定的证券代码
        /// </summary>
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }

        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID",
                  typeof(string), typeof(FutureUCPickedOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));
        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// 是否需要显示“删除”按钮
        /// </summary>
        public bool IsAvailable
        {
            get { return (bool)GetValue(IsAvailableProperty); }
            set { SetValue(IsAvailableProperty, value); }
        }

        public static readonly DependencyProperty IsAvailableProperty = DependencyProperty.Register("IsAvailable",
                  typeof(bool), typeof(FutureUCPickedOrder), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));
        public event PropertyChangedHandler IsAvailableChanged;


        /// <summary>
        /// 是否人工确认
        /// </summary>
        public bool IsConfirm
        {
            get { return (bool)GetValue(IsConfirmProperty); }
            set { SetValue(IsConfirmProperty, value); }
        }

        public static readonly DependencyProperty IsConfirmProperty = DependencyProperty.Register("IsConfirm",
                  typeof(bool), typeof(FutureUCPickedOrder), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));
        public event PropertyChangedHandler IsConfirmChanged;
        /// <summary>
        /// 添加
        /// </summary>
        public IControlCommand AddCommand
        {
            // Each access to a command property builds a new command object around the matching
            // execute method.
            get { return new ControlCommand(cc => AddCommandExecute(cc)); }
        }

        /// <summary>
        /// 修改
        /// </summary>
        public IControlCommand UpdateCommand
        {
            get { return new ControlCommand(cc => UpdateCommandExecute(cc)); }
        }
        /// <summary>
        /// 全删
        /// </summary>
        public IControlCommand DelAllCommand
        {
            get { return new ControlCommand(p => DelAllCommandExecute(p)); }
        }
        /// <summary>
        /// 双击项
        /// </summary>
        public UCPickedOrderInfo DoubleClickSelectedItem
        {
            get;
            set;
        }
        /// <summary>
        /// 删除 
        /// </summary>
        public IControlCommand DelCommand
        {
            get { return new ControlCommand<object>((sender, args) => DelCommandExecute(sender, args)); }
        }

        /// <summary>
        /// 委托
        /// </summary>
        public IControlCommand ExecuteCommand
        {
            get { return new ControlCommand<object>((cc, args) => ExecuteCommandExecute(cc, args)); }
        }

        /// <summary>
        /// 全部委托
        /// </summary>
        public IControlCommand ExecuteAllCommand
        {
            get { return new ControlCommand(args => ExecuteAllCommandExecute(args)); }
        }
        /// <summary>
        /// 全撤
        /// </summary>
        public IControlCommand StopAllCommand
        {
            get { return new ControlCommand(cc => StopAllCommandExecute(cc)); }
        }

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The sender and the event args are passed as one array for the two-argument command
            // below.
            DataGridDoubleClickCommand.Execute(new object[] { sender, e });
        }

        /// <summary>
        ///  双击项
        /// </summary>
        public ICommand DataGridDoubleClickCommand
        {
            get
            {
                // Opens the row under the cursor for editing. A pending edit of another row is
                // first offered for saving, then the chosen row's values are copied into the
                // editor.
                return new DelegateCommand<DataGrid, MouseButtonEventArgs>((s, e) =>
                {
                    DependencyObject o = (DependencyObject)e.OriginalSource;
                    // Walks up the visual tree from the clicked element. A click outside any
                    // DataGridRow, such as on a header, reaches null and is ignored.
                    while (o != null && !(o is DataGridRow))
                    {
                        o = ViewHelper.GetParentObject(o);
                    }
                    if (o == null)
                    {
                        return;
                    }
                    if (this.DoubleClickSelectedItem != null)
                    {
                        // IsModify returns true when nothing differs, so the negation means the
                        // editor holds unsaved changes for the previous row.
                        if (!IsModify(this.DoubleClickSelectedItem, this.AcctID.InternalAcctId, this.ConditionFirst, this.ConditionSecond, SymbolID))
                        {
                            if (MessageBox.Show("是否要保存上一条修改但没有保存的记录？", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question) == System.Windows.MessageBoxResult.OK)
                            {
                                // Invalid editor input aborts the whole double-click and leaves
                                // the previous row in edit mode.
                                if (!illegal())
                                    return;
                                ModifyUCPickedOrderInfo(this.DoubleClickSelectedItem);
                            }
                        }
                        this.DoubleClickSelectedItem.IsEditing = false;
                        this.DoubleClickSelectedItem = null;
                    }

                    var item = s.SelectedItem as UCPickedOrderInfo;
                    if (item == null)
                        return;
                    // A row that is executing has its group removed and is unchecked, so editing
                    // it cannot change a live order group.
                    if (item.IsChecked)
                    {
                        OrderManager.Manager.RemoveGroupByCode(item.UniqueCode);
                        item.IsChecked = false;
                    }
                    this.SymbolID = item.Symbol.ServerCode;
                    // Clones are edited, so the row itself changes only when
                    // ModifyUCPickedOrderInfo writes the editor back.
                    this.ConditionFirst = item.First_Condition.Clone() as FirstCondition;
                    this.ConditionSecond = item.Second_Condition.Clone() as SecondCondition;
                    this.AcctID = item.AcctID.Account;
                    this.DoubleClickSelectedItem = item;
                    this.DoubleClickSelectedItem.IsEditing = true;
                    // IsAvailable true shows the delete button while a row is being edited.
                    this.IsAvailable = true;
                });
            }
        }

        /// <summary>
        /// 获取下单数据
        /// </summary>
        private OrderInput[] GetOrderInput(UCPickedOrderInfo info)
        {
            // Builds one OrderInput per condition: index 0 comes from the first condition and
            // index 1 from the second. Both use the row's account, its symbol's exchange and trade
            // code, and the main registration for that exchange.
            OrderInput[] inputs = new OrderInput[2];
            inputs[0] = new OrderInput();
            inputs[1] = new OrderInput();
            // OrderMode 4 is the value QueryFunc filters on, so these orders appear in RecordList.
            inputs[0].OrderMode = 4;
            inputs[1].OrderMode = 4;
            var regID = info.AcctID.Account.GetMainRegIDByExchID(info.Symbol.ExchID, null);
            var firstItem = new OrderItem();
            firstItem.InternalAcctId = info.AcctID.Account.InternalAcctId;
            firstItem.RegID = regID; 
            firstItem.ExchID = info.Symbol.ExchID;
            firstItem.BSType = info.First_Condition.BSType;
            firstItem.OCFlag = info.First_Condition.OCFlag;
            firstItem.OrderPrice = (ExDouble)(double)info.First_Condition.OrderPrice;
            firstItem.MktOrderFlag = info.First_Condition.MktPrice;
            firstItem.OrderQty = info.First_Condition.OrderQty;
            firstItem.StkID = info.Symbol.TradeCode;
            firstItem.OrderTypeFlag = "0";
            firstItem.OrderTypeDetailFlag = "00";
            inputs[0].OrderList.Add(firstItem);

            var secondItem = new OrderItem();
            secondItem.InternalAcctId = info.AcctID.Account.InternalAcctId;
            secondItem.RegID = regID;
            secondItem.ExchID = info.Symbol.ExchID;
            secondItem.BSType = info.Second_Condition.BSType;
            secondItem.OCFlag = info.Second_Condition.OCFlag;
            secondItem.OrderPrice =(ExDouble)(double)info.Second_Condition.OrderPrice;
            secondItem.MktOrderFlag = info.Second_Condition.MktPrice;
            secondItem.OrderQty = info.Second_Condition.OrderQty;
            secondItem.StkID = info.Symbol.TradeCode;
            secondItem.OrderTypeFlag = "0";
            secondItem.OrderTypeDetailFlag = "00";
            inputs[1].OrderList.Add(secondItem);
            // HedgeFlag is set only when a registration ID was found. It is read from the
            // account's registration entry with that ID and shared by both items.
            if (!string.IsNullOrEmpty(regID))
            {
                var hedgeFlag = info.AcctID.Account.RegList.FirstOrDefault(p => p.RegID == regID).F_hedgeFlag;
                firstItem.HedgeFlag = hedgeFlag;
                secondItem.HedgeFlag = hedgeFlag;
            }
            foreach (OrderInput input in inputs)
            {
                // Each input gets its own TrySplitOrder call after all of its items are in place.
                input.TrySplitOrder();
            }
            return inputs;
        }

        /// <summary>
        /// 添加
        /// </summary>
        private void AddCommandExecute(ControlCommand cc)
        {            
           // illegal returns true when the editor is valid, so false stops the add.
           if(!illegal()) return;

            if (this.UCPickedOrderInfos == null)
            {
                this.UCPickedOrderInfos = new ObservableCollection<UCPickedOrderInfo>();
            }
            // The new row copies the editor's condition fields one by one into new condition
            // objects, so later editor changes do not reach it.
            var item = new UCPickedOrderInfo();
            // New rows start unregistered; IsChecked false means no order group exists for them
            // yet.
            item.IsChecked = false;
            item.AcctID = BusinessCenter.TradeCenter.GetAcctID(this.AcctID.InternalAcctId) as CNAcctID;
            item.SymbolID = this.SymbolID;

            item.Caution = true;

            item.First_Condition = new FirstCondition();
            item.First_Condition.BSType = this.ConditionFirst.BSType;
            item.First_Condition.OCFlag = this.ConditionFirst.OCFlag;
            item.First_Condition.ConditionName = this.ConditionFirst.ConditionName;
            item.First_Condition.Mark = this.ConditionFirst.Mark;
            item.First_Condition.MktPrice = this.ConditionFirst.MktPrice;
            item.First_Condition.OrderPrice = this.ConditionFirst.OrderPrice;
            item.First_Condition.OrderQty = this.ConditionFirst.OrderQty;
            item.First_Condition.Value = this.ConditionFirst.Value;

            item.Second_Condition = new SecondCondition();
            item.Second_Condition.BSType = this.ConditionSecond.BSType;
            item.Second_Condition.OCFlag = this.ConditionSecond.OCFlag;
            item.Second_Condition.ConditionName = this.ConditionSecond.ConditionName;
            item.Second_Condition.Mark = this.ConditionSecond.Mark;
            item.Second_Condition.MktPrice = this.ConditionSecond.MktPrice;
            item.Second_Condition.OrderPrice = this.ConditionSecond.OrderPrice;
            item.Second_Condition.OrderQty = this.ConditionSecond.OrderQty;
            item.Second_Condition.Value = this.ConditionSecond.Value;            
                                       
            this.UCPickedOrderInfos.Add(item);
            UCPickedSelectedItem = item;

        }

        /// <summary>
        /// Writes the editor back into a row. The account is replaced only when one is selected,
        /// and the symbol is looked up again from SymbolID. The row is unchecked and flagged with
        /// Caution.
        /// </summary>
        private void ModifyUCPickedOrderInfo(UCPickedOrderInfo info)
        {
            if (info == null) return;
            if (this.AcctID != null)
            {
                info.AcctID = BusinessCenter.TradeCenter.GetAcctID(this.AcctID.InternalAcctId) as CNAcctID;
            }
            info.Symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            info.First_Condition = this.ConditionFirst.Clone() as FirstCondition;
            info.Second_Condition = this.ConditionSecond.Clone() as SecondCondition;
            info.IsChecked = false;
            info.Caution = true;
        }

        /// <summary>
        /// Saves the editor into the row opened by double-click, then ends edit mode and hides the
        /// delete button. A row that is executing is refused.
        /// </summary>
        private void UpdateCommandExecute(ControlCommand cc)
        {
            if (this.DoubleClickSelectedItem != null)
            {
                if (this.DoubleClickSelectedItem.IsChecked == true)
                {
                    System.Windows.MessageBox.Show("执行状体不能修改！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }

                if (!illegal())
                    return;
                ModifyUCPickedOrderInfo(this.DoubleClickSelectedItem);

                if (this.DoubleClickSelectedItem != null)
                {
                    this.DoubleClickSelectedItem.IsEditing = false;
                    this.DoubleClickSelectedItem = null;
                }
                IsAvailable = false;
            }
        }

        private void DelAllCommandExecute(ControlCommand para)
        {
            if (this.UCPickedOrderInfos.Count == 0)
                return;
            // Deleting all is refused while any row is registered with the manager.
            if (this.UCPickedOrderInfos.Count(p => p.IsChecked == true) > 0)
            {
                System.Windows.MessageBox.Show("有正在执行项，不能全部删除！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                return;
            }
            System.Windows.MessageBoxResult msr = System.Windows.MessageBox.Show("确定删除?", "信息", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question);
            if (msr == MessageBoxResult.Cancel)
                return;
            // Removes from a copied list, because removing from the collection while enumerating
            // it would throw.
            var list = this.UCPickedOrderInfos.Where(x => x.IsChecked == false).ToList();
            foreach (var item in list)
            {
                this.UCPickedOrderInfos.Remove(item);
            }
            IsAvailable = false;
        }

        /// <summary>
        /// Deletes the row given as the command parameter unless it is executing, then hides the
        /// delete button.
        /// </summary>
        private void DelCommandExecute(ControlCommand<object> sender, object args)
        {
            var ucpickedorderinfo = args as UCPickedOrderInfo;
            if (ucpickedorderinfo != null && ucpickedorderinfo.IsChecked)
            {
                MessageBox.Show(@"正在执行，不能删除!", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            this.UCPickedOrderInfos.Remove(ucpickedorderinfo);
            IsAvailable = false;
        }

        /// <summary>
        /// Called with a row whose IsChecked has just been toggled. Checked registers the row's two
        /// orders as a group, and unchecked removes the group.
        /// </summary>
        private void ExecuteCommandExecute(ControlCommand<object> cc, object args)
        {
            var item = args as UCPickedOrderInfo;
            if (item.IsChecked)
            {
                OrderInput[] inputs = this.GetOrderInput(item);
                // The group is keyed by UniqueCode and gets the two condition Values as comparison
                // prices, with the first-condition order before the second.
                OrderManager.Manager.AddOrderGroup(item.UniqueCode, item.Symbol, item.First_Condition.Value, item.Second_Condition.Value, inputs[0], inputs[1], item.Caution);                
            }
            else
            {
                OrderManager.Manager.RemoveGroupByCode(item.UniqueCode);
            }

            // Moves focus back to the symbol toolbar when it is found.
            var symboltoolbar = GetElementByName<SymbolSelectToolBar>("symboltoolbar");
            if (symboltoolbar != null)
                symboltoolbar.Focus();
        }

        private void ExecuteAllCommandExecute(ControlCommand args)
        {
            // Only rows not yet executing are registered, from a copy taken before the loop sets
            // IsChecked. Already checked rows are not added a second time.
            var execute = this.UCPickedOrderInfos.Where(x => x.IsChecked == false).ToList();
            foreach (var item in execute)
            {
                OrderInput[] inputs = this.GetOrderInput(item);
                OrderManager.Manager.AddOrderGroup(item.UniqueCode, item.Symbol, item.First_Condition.Value, item.Second_Condition.Value, inputs[0], inputs[1], item.Caution);
                item.IsChecked = true;
            }
        }

        private void StopAllCommandExecute(ControlCommand cc)
        {
            // Clears every group in the manager at once, then unchecks every row to match.
            OrderManager.Manager.RemoveAllGroup();
            foreach (var item in UCPickedOrderInfos)
            {
                item.IsChecked = false;
            }
        }

        /// <summary>
        /// Bound to the record tool's RecordList, which holds the filtered OrderMode 4 order
        /// records.
        /// </summary>
        public ObservableCollection<OrderRecordBase> RecordList
        {
            get { return (ObservableCollection<OrderRecordBase>)GetValue(RecordListProperty); }
            set { SetValue(RecordListProperty, value); }
        }

        public static readonly DependencyProperty RecordListProperty = DependencyProperty.Register("RecordList",
                  typeof(ObservableCollection<OrderRecordBase>), typeof(FutureUCPickedOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));
        public event PropertyChangedHandler RecordListChanged;

        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            // A SymbolID trigger for a known non-future symbol is dropped. An unknown symbol, or
            // any other trigger, goes on to the base class.
            if (name == "SymbolID" && value != null)
            {
                var symbol = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                if (symbol != null && symbol.SymbolType != SymbolType.Future)
                {
                    return;
                }
            }
            base.OnTrigger(source, name, value);
        }

        /// <summary>
        /// 判断是否已经修改
        /// </summary>
        public bool IsModify(UCPickedOrderInfo selected, long AcctID, FirstCondition first, SecondCondition second, string symbolID)
        {
            // Returns false at the first field that differs between the row and the editor values,
            // and true only when every compared field matches.
            if (!selected.AcctID.Equals(AcctID))
                return false;
            char bstype = selected.First_Condition.BSType;
            if (!bstype.Equals(first.BSType))
                return false;

            char bstype2 = selected.Second_Condition.BSType;
            if (!bstype2.Equals(second.BSType))
                return false;
            char mktorder = selected.First_Condition.MktPrice;
            if (!mktorder.Equals(first.MktPrice))
                return false;
            char mktorder2 = selected.Second_Condition.MktPrice;
            if (!mktorder2.Equals(second.MktPrice))
                return false;
            double orderprice = selected.First_Condition.OrderPrice;
            // Prices and comparison values are compared as exact doubles, so any tiny difference
            // counts as a change.
            if (!orderprice.Equals(first.OrderPrice))
                return false;
            double orderprice2 = selected.Second_Condition.OrderPrice;
            if (!orderprice2.Equals(second.OrderPrice))
                return false;
            long orderqty = selected.First_Condition.OrderQty;
            if (!orderqty.Equals(first.OrderQty))
                return false;
            if (!selected.Second_Condition.OrderQty.Equals(second.OrderQty))
                return false;
            char ocflag = selected.First_Condition.OCFlag;
            if (!ocflag.Equals(first.OCFlag))
                return false;
            if (!selected.Second_Condition.OCFlag.Equals(second.OCFlag))
                return false;
            // The row's ServerCode is compared with its first character dropped.
            if (!selected.Symbol.ServerCode.Substring(1).Equals(symbolID))
                return false;
            double value = selected.First_Condition.Value;
            if (!value.Equals(first.Value))
                return false;
            if (!selected.Second_Condition.Value.Equals(second.Value))
                return false;
            return true;
        }


        /// <summary>
        /// Despite its name, this returns true when the editor is valid. It shows a message box and
        /// returns false at the first failing check.
        /// </summary>
        private bool illegal()
        {

            var symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            if (symbol == null)
            {
                MessageBox.Show("证券代码不存在！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }

            if (this.AcctID == null)
            {
                MessageBox.Show("资金账号不存在,无法下单！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            char mk1 = ConditionFirst.MktPrice;
            // A MktPrice of ' ' means a limit price is used, so a positive OrderPrice is then
            // required. Any other MktPrice skips the price check.
            if (mk1.Equals(' ') && this.ConditionFirst.OrderPrice <= 0)
            {
                MessageBox.Show("请填写条件一的委托价格！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }
            if (this.ConditionSecond.MktPrice.Equals(' ') && this.ConditionSecond.OrderPrice <= 0)
            {
                MessageBox.Show("请填写条件二的委托价格", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }
            if (this.ConditionFirst.OrderQty <= 0)
            {
                MessageBox.Show("请填写条件一委托数量！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }
            if (this.ConditionSecond.OrderQty <= 0)
            {
                MessageBox.Show("请填写条件二的委托数量", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }

            if (ConditionFirst.Value <= 0)
            {
                MessageBox.Show("请填写条件一的对比价格", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }
            if (ConditionSecond.Value <= 0)
            {
                MessageBox.Show("请填写条件二的对比价格", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }
            // The first condition's comparison value must be greater than the second's according
            // to GreatThen. For example, a first value of 3500 with a second of 3600 is rejected
            // here.
            if (!QuadeRia.Common.Utils.Functions.GreatThen(ConditionFirst.Value, ConditionSecond.Value))
            {
                MessageBox.Show("条件1的对比价格应大于条件2的对比价格", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }
            return true;
        }
    }
}
