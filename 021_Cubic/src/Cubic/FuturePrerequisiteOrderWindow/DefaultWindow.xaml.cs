/*
 * Keeps one editable ConditionOrderItem in Item and the listed ones in Items. AddCommand resolves
 * the typed contract codes, validates with ConditionOrderInput.Check, moves Item into Items and
 * replaces it with a fresh one. Execute is the one place that registers or unregisters a row's
 * ConditionCode with Manager, and Manager_OnSentOrderEvent reports back so row checkboxes follow
 * the manager. Manager and Items are only set in OnFirstActived, so the commands rely on the
 * window having been activated first; the list is saved after each add, each delete and on
 * dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Trade.BaseBusiness.ConditionOrder;
using Cubic.Trade.ViewInterface;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;

namespace Cubic.FuturePrerequisiteOrderWindow
{
    /// <summary>
    /// 期货条件单 (menu FuturePrerequisiteOrder): builds a ConditionOrderItem (account, contract,
    /// order, conditions), hands its order and conditions to 010's UCConditionOrderManager, keeps
    /// the list in FutureConditionOrder (DataAccess) and opens OrderRecord. A row's CheckBox
    /// starts or stops its monitoring; rows read back at start are stopped.
    /// </summary>
    public class DefaultWindow : WindowBase
    {
        /// <summary>
        /// The form binds to this instance; AddCommand moves it into Items and assigns a new one,
        /// so a listed row and the form never share an object.
        /// </summary>
        public static readonly DependencyProperty ItemProperty = DependencyProperty.Register("Item", typeof(ConditionOrderItem), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 正在输入的条件单
        /// </summary>
        public ConditionOrderItem Item
        {
            get { return (ConditionOrderItem)GetValue(ItemProperty); }
            set { SetValue(ItemProperty, value); }
        }

        /// <summary>
        /// Null until OnFirstActived loads it from DataAccess; AddCommand, DelCommand and the
        /// sent-order handler all work on this collection.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register("Items", typeof(ObservableCollection<ConditionOrderItem>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public ObservableCollection<ConditionOrderItem> Items
        {
            get { return (ObservableCollection<ConditionOrderItem>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(ConditionOrderItem), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public ConditionOrderItem SelectedItem
        {
            get { return (ConditionOrderItem)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public static readonly DependencyProperty AccountsProperty = DependencyProperty.Register("Accounts", typeof(List<AcctIDBase>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 期货资金帐号
        /// </summary>
        public List<AcctIDBase> Accounts
        {
            get { return (List<AcctIDBase>)GetValue(AccountsProperty); }
            set { SetValue(AccountsProperty, value); }
        }

        /// <summary>
        /// AddCommand trims this and looks it up; blank text leaves both OrderSymbol and
        /// SourceSymbol null, which Check reports as a missing contract.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 交易合约 (ServerCode), also the contract the conditions watch
        /// </summary>
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }

        /// <summary>
        /// Only reaches the manager when the item's Spread condition is checked; otherwise a typed
        /// code is resolved and checked but then ignored.
        /// </summary>
        public static readonly DependencyProperty CompareSymbolIDProperty = DependencyProperty.Register("CompareSymbolID", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 价差的对比合约 (ServerCode)
        /// </summary>
        public string CompareSymbolID
        {
            get { return (string)GetValue(CompareSymbolIDProperty); }
            set { SetValue(CompareSymbolIDProperty, value); }
        }

        /// <summary>
        /// A new array on every read, but its elements are the shared ModeFactory instances, so a
        /// selected option matches by reference across reads. Relations works the same way.
        /// </summary>
        public ModeBase[] Options { get { return new ModeBase[] { ModeFactory._GradeOrEqual, ModeFactory._LessOrEqual }; } }

        public ModeBase[] Relations { get { return new ModeBase[] { ModeFactory._And, ModeFactory._Or }; } }

        /// <summary>
        /// Created on first activation and set back to null in OnDispose; that null is also what
        /// tells OnDispose whether there is a loaded list to save.
        /// </summary>
        private UCConditionOrderManager Manager;

        public DefaultWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));
            // Gives the form a complete item with every condition object before activation, so
            // bindings have targets from the start.
            Item = NewItem();
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            Accounts = BusinessCenter.TradeCenter.GetAcctIDBaseByMarket('F');
            Manager = new UCConditionOrderManager(this);
            Manager.OnSentOrderEvent += Manager_OnSentOrderEvent;
            // Rows read back are not handed to Manager here; each one starts monitoring only when
            // its checkbox is ticked and ExecuteCommand runs.
            Items = DataAccess.GetData();
        }

        public override void OnDispose()
        {
            // A window disposed without ever being activated has no Manager and no loaded Items,
            // so nothing is saved over the stored list.
            if (Manager != null)
            {
                Manager.Dispose();
                Manager = null;
                DataAccess.SaveData(Items);
            }
            base.OnDispose();
        }

        /// <summary>
        /// All eight condition objects are created so Check and GetConditionDetails see each of
        /// them; Check still requires at least one to be IsChecked.
        /// </summary>
        private static ConditionOrderItem NewItem()
        {
            return new ConditionOrderItem
            {
                BSType = 'B',
                OCFlag = 'O',
                MktPrice = NorraBex.Trade.LimitOrderFalg,
                KnockPrice = new CKnockPrice(),
                Diff = new CDiff(),
                DiffRate = new CDiffRate(),
                SellPrice = new CSellPrice(),
                BuyPrice = new CBuyPrice(),
                TotalKnockQty = new CTotalKnockQty(),
                Spread = new CSpread(),
                Time = new CTime()
            };
        }

        /// <summary>
        /// Checks the inputs, lists and saves the item and starts monitoring it.
        /// </summary>
        public IControlCommand AddCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    var item = Item;
                    // One symbol object is used for both the contract ordered and the contract
                    // watched.
                    item.OrderSymbol = item.SourceSymbol = string.IsNullOrWhiteSpace(SymbolID) ? null : QuotationCenter.QuotCenter.GetSymbol(SymbolID.Trim());
                    item.CompareSymbol = string.IsNullOrWhiteSpace(CompareSymbolID) ? null : QuotationCenter.QuotCenter.GetSymbol(CompareSymbolID.Trim());
                    string error = ConditionOrderInput.Check(item);
                    if (error != null)
                    {
                        MessageBox.Show(error, "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                    item.Refreash();
                    Items.Add(item);
                    // Set before Execute because Execute branches on IsChecked; left false, the
                    // new row would be removed from the manager instead of added.
                    item.IsChecked = true;
                    Execute(item);
                    DataAccess.SaveData(Items);
                    // A fresh item keeps further edits in the form from changing the row just
                    // listed.
                    Item = NewItem();
                });
            }
        }

        /// <summary>
        /// Runs after the row's CheckBox has changed IsChecked: true starts monitoring, false stops it.
        /// </summary>
        public IControlCommand ExecuteCommand
        {
            get { return new ControlCommand<ConditionOrderItem>((cc, item) => Execute(item)); }
        }

        private void Execute(ConditionOrderItem item)
        {
            if (item == null)
                return;
            if (item.IsChecked)
            {
                // Keeps each ConditionCode registered at most once, so ticking an already
                // monitored row adds nothing.
                if (!Manager.ContainsCondition(item.ConditionCode))
                    Manager.AddCondition(item.ConditionCode, item.ExecStr, ConditionOrderInput.GetOrderInput(item), item.SourceSymbol,
                        ConditionOrderInput.GetConditionDetails(item), item.Spread.IsChecked ? item.CompareSymbol : null);
            }
            else
            {
                // Unticking removes the condition by code.
                Manager.RemoveConditionByCode(item.ConditionCode);
            }
        }

        public IControlCommand DelCommand
        {
            get
            {
                return new ControlCommand<ConditionOrderItem>((cc, item) =>
                {
                    if (item == null)
                        return;
                    // Monitoring is stopped before the row leaves the list, so no condition stays
                    // registered for a row that is no longer shown or saved.
                    Manager.RemoveConditionByCode(item.ConditionCode);
                    Items.Remove(item);
                    DataAccess.SaveData(Items);
                });
            }
        }

        public IControlCommand OrderRecordCommand
        {
            get { return new ControlCommand(cc => new OrderRecord().Show(this)); }
        }

        /// <summary>
        /// A condition that was sent (or dropped) is no longer monitored: its row is stopped.
        /// </summary>
        private void Manager_OnSentOrderEvent(object sender, ConditionOrderEventArgs e)
        {
            // With NotSentNotDelete the manager keeps the condition, so the row stays checked.
            if (e.OrderResult == ConfirmResult.NotSentNotDelete)
                return;
            // Row state is bound to the UI, so the update is queued on the shared dispatcher.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                var item = Items.FirstOrDefault(x => x.ConditionCode == e.ConditionCode);
                // Checked again when the queued action runs: if the code was registered again in
                // between, for example by re-ticking, the row is left checked.
                if (item != null && !Manager.ContainsCondition(item.ConditionCode))
                    item.IsChecked = false;
            }));
        }
    }
}
