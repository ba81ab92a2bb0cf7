/*
 * Builds the pre-order window, wires its events and loads statuses and the first query result once
 * it is first activated. QueryPreOrders turns each answer item into a PreStockOrder row and hooks
 * the row's selection changes. The helpers at the end look up status and market-order names in
 * global constant lists and pick the rows that can be cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using QuadeRia.Common;
using Cubic.Wizard;
using Cubic.GlobalInfo;
using Protocol;
using Cubic.Connection;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using QuadeRia.Common.Helpers;
using QUABETRO;


namespace Cubic.StockSimpleOrderWindow
{
    public partial class StockPreOrderManagement : WindowBase
    {
        /// <summary>
        /// The XAML has to load before PreOrderStatusBox is used, because the box is created by
        /// that load.
        /// </summary>
        public StockPreOrderManagement()
        {
            Application.LoadComponent(this, QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri("StockPreOrderManagement.xaml", UriKind.Relative));
            // The status picked in the view is the filter SearchPreOrders sends.
            PreOrderStatusBox.SelectionChanged += (s, e) => SelectedPreOrderStatus = PreOrderStatusBox.SelectedItem == null ? null : new List<GlobalConst> { (GlobalConst)PreOrderStatusBox.SelectedItem };
            AcctIDChanged += new PropertyChangedHandler(StockPreOrderManagement_AcctIDChanged);
            IsSelectAllChanged += new PropertyChangedHandler(StockPreOrderManagement_IsSelectAllChanged);

        }

        #region event
        /// <summary>
        /// Copies the header flag to every row. Each row's change then raises
        /// order_PropertyChanged, which only sets IsSelectAll to the value it already has.
        /// </summary>
        private void StockPreOrderManagement_IsSelectAllChanged()
        {
            if (PreStockOrders == null)
            {
                return;
            }
            foreach (PreStockOrder order in PreStockOrders)
            {
                order.IsSelected = this.IsSelectAll;
            }
        }

        /// <summary>
        /// A new account starts with an empty grid until the next search.
        /// </summary>
        private void StockPreOrderManagement_AcctIDChanged()
        {
            PreStockOrders = new ObservableCollection<PreStockOrder>();
        }
        #endregion

        #region OnLoad
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // The initial load is queued on the dispatcher, so it runs after activation finishes
            // rather than inside it.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                PreOrderStatus = GetPreOrderStatus();
                // Defaults the filter to status id "0", the same id the cancel paths treat as
                // cancellable, and shows it in the status box.
                SelectedPreOrderStatus = PreOrderStatus.Where(p => p.InteriorId == "0").ToList();
                // Setting SelectedItem raises SelectionChanged, which writes
                // SelectedPreOrderStatus again as a one-item list of the same status.
                PreOrderStatusBox.SelectedItem = SelectedPreOrderStatus.FirstOrDefault();
                PreStockOrders = new ObservableCollection<PreStockOrder>();
                if (AcctID != null)
                {
                    try
                    {
                        QRYPreTradeOrderREQ request = new QRYPreTradeOrderREQ();
                        request.InternalAcctId = AcctID.InternalAcctId;
                        if (this.SelectedPreOrderStatus != null && this.SelectedPreOrderStatus.Count > 0)
                        {
                            // Only the first selected id is sent here, without the '^' joining
                            // SearchPreOrders uses.
                            request.PreOrderStatusList = SelectedPreOrderStatus.FirstOrDefault().InteriorId;
                        }
                        QueryPreOrders(request);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg("查询预埋单异常 {0}", ex.Message.ToString());
                        ShowErrorMessage("查询预埋单失败！");
                    }
                }
            }));
        }
        /// <summary>
        /// Sends the query to the query service with a short timeout and rebuilds PreStockOrders
        /// from the answer. If the answer has no PreOrdersGroup, the grid is left empty. SearchTime
        /// changes only when the whole mapping succeeds, and errors are logged and rethrown to the
        /// caller.
        /// </summary>
        private void QueryPreOrders(QRYPreTradeOrderREQ request)
        {
            try
            {
                QRYPreTradeOrderANS response = ConnectionHelper.Request<QRYPreTradeOrderANS>(Connection.ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Query, request, Timeout.Short);
                PreStockOrders = new ObservableCollection<PreStockOrder>();
                if (response.PreOrdersGroup != null)
                {
                    foreach (QRYPreTradeOrderANS.PreOrders.PreOrdersItem item in response.PreOrdersGroup)
                    {
                        PreStockOrder order = new PreStockOrder();
                        order.BSType = (char)item.BSType;
                        order.ExchId = (char)item.ExchID;
                        order.MktOrderName = GetMarketOrderName((char)item.ExchID, (char)item.MktOrderFlag);
                        order.OccuredTime = DateTimeHelper.ToDateTime(item.OccurTime);
                        order.OrderPrice = item.OrderPrice;
                        order.OrderQty = item.OrderQty;
                        order.SerialNo = item.SerialNo;
                        // A status char with no matching constant leaves PreOrderStatus null.
                        order.PreOrderStatus = GetPreOrderStatus((char)item.PreOrderStatus);
                        order.StkId = item.StkID;
                        order.StkName = item.StkName;
                        order.Memo = item.memo;
                        order.PropertyChanged +=new System.ComponentModel.PropertyChangedEventHandler(order_PropertyChanged);
                        PreStockOrders.Add(order);
                    }
                }
                SearchTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("查询预埋单异常 {0}", ex.Message.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Sets IsSelectAll only when all rows are ticked or all are unticked. With a mix, the flag
        /// keeps its last value, so clearing one row does not untick the rest.
        /// </summary>
        void order_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                if (PreStockOrders.All(p => !p.IsSelected))
                {
                    IsSelectAll = false;
                }
                if (PreStockOrders.All(p => p.IsSelected))
                {
                    IsSelectAll = true;
                }
            }
        }

        #endregion


        private List<GlobalConst> GetPreOrderStatus()
        {
            return GlobalConst.GetGlobalConstDataList("PreOrderStatus");
        }
        /// <summary>
        /// Compares the char as a one-character string with InteriorId. Returns null when no status
        /// matches.
        /// </summary>
        private GlobalConst GetPreOrderStatus(char status)
        {
            List<GlobalConst> statusList = GlobalConst.GetGlobalConstDataList("PreOrderStatus");
            return statusList.FirstOrDefault(p => p.InteriorId == status.ToString());
        }
        /// <summary>
        /// Returns an empty list, never null, when there are no rows.
        /// </summary>
        private List<PreStockOrder> GetCancelablePreStockOrders(bool selectedCheckNeeded = true)
        {
            List<PreStockOrder> selectedPreOrders = new List<PreStockOrder>();
            if (PreStockOrders == null || PreStockOrders.Count == 0)
            {
                return selectedPreOrders;
            }
            if (selectedCheckNeeded)
            {
                selectedPreOrders = PreStockOrders.Where(p => p.IsSelected && p.PreOrderStatus.InteriorId == "0").ToList();
            }
            else
            {
                selectedPreOrders = PreStockOrders.Where(p => p.PreOrderStatus.InteriorId == "0").ToList();
            }
            return selectedPreOrders;
        }
        /// <summary>
        /// Two lookups: the exchange id first gives the name of a second constant list, and the
        /// market-order flag is then translated within that list.
        /// </summary>
        private string GetMarketOrderName(char exchId, char marketOrderFlag)
        {
            string exchType = GlobalConst.TransGlobalConstById("Exch_Mkt", exchId.ToString());
            return GlobalConst.TransGlobalConstById(exchType, marketOrderFlag.ToString());
        }
    }
}
