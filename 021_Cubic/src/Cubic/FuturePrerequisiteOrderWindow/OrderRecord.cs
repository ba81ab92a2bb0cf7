/*
 * Shows a window listing order records from each account the trade center returns for market 'F',
 * with QueryFunc keeping only pre-trade orders. The record tool is built on first activation. It
 * is refilled on the UI dispatcher when a matching account's status changes, and it is disposed
 * with the window after the status handler is detached.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Cubic.Wizard;
using Cubic.Trade;
using System.Windows.Controls;
using Cubic.Trade.Tools;
using QuadeRia.Common.Helpers;
using Cubic.Business;
using Cubic.Account;
using QuadeRia.Common;

namespace Cubic.FuturePrerequisiteOrderWindow
{
    public class OrderRecord : WindowBase
    {
        #region Propertys
        /// <summary>
        /// Defaults to null and binds two-way by default, and it stays null until OnFirstActived
        /// assigns the tool's RecordList.
        /// </summary>
        public static readonly DependencyProperty OrderRecordsProperty =
            DependencyProperty.Register("OrderRecords", typeof(ObservableCollection<OrderRecordBase>), typeof(OrderRecord),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public event PropertyChangedHandler OrderRecordsChanged;


        public ObservableCollection<OrderRecordBase> OrderRecords
        {
            get
            {
                return (ObservableCollection<OrderRecordBase>)GetValue(OrderRecordsProperty);
            }
            set
            {
                SetValue(OrderRecordsProperty, value);

            }
        }
        #endregion

        public OrderRecord()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OrderRecord.xaml", UriKind.Relative));
        }


        MultiAcctRecordTool _MulitAcctID;

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // The tool keeps only the records for which QueryFunc returns true.
            _MulitAcctID = new MultiAcctRecordTool(QueryFunc);
            BusinessCenter.TradeCenter.GetAcctIDBaseByMarket('F').ForEach(x => _MulitAcctID.Add(x));
            OrderRecords = _MulitAcctID.RecordList;

            AccountCenter.Instance.AccountStatusChangedEvent += Instance_AccountStatusChangedEvent;

        }

        private void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
        {
            // Reacts only to login-checked accounts whose attribute is 'F', and any other status
            // change leaves the list unchanged.
            if (e.NewAccount.IsLoginCheck&& e.NewAccount.AcctAttribute.Equals('F'))
            {
                // Runs synchronously on the dispatcher thread, because the dependency property set
                // inside must happen on the thread that owns the window.
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    BusinessCenter.TradeCenter.GetAcctIDBaseByMarket('F').ForEach(x => _MulitAcctID.Add(x));
                    OrderRecords = _MulitAcctID.RecordList;

                }), new object[0]);
            }
        }

        public override void OnDispose()
        {
            base.OnDispose();
            // Detaching first stops a late status event from reaching the handler after the tool
            // is set to null below.
            AccountCenter.Instance.AccountStatusChangedEvent -= Instance_AccountStatusChangedEvent;

            // The tool is still null if the window was never activated.
            if (_MulitAcctID != null)
            {
                _MulitAcctID.Dispose();
                _MulitAcctID = null;
            }
        }

        /// <summary>
        /// Returns true only for a non-null record whose OrderMode equals PreTradeOrder, and
        /// rejects a null record.
        /// </summary>
        bool QueryFunc(OrderRecordBase orb)
        {
            bool result = false;
            if (orb != null && orb.OrderMode == (int)OrderMode.PreTradeOrder)
            {
                result = true;
            }
            return result;
        }


    }


}
