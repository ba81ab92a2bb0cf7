/*
 * Lists, filters and cancels an account's pre-orders through the window's bound properties and
 * commands. The search and cancel commands build protocol requests from AcctID and the chosen
 * statuses, send them through ConnectionHelper, then update PreStockOrders or show the result in a
 * message box. Every cancel path picks rows with status id "0", asks the user to confirm and
 * passes them to CancelPreOrders. CancelPreOrders lets its exceptions reach the calling command,
 * which logs them and shows an error box.
 */
using Cubic.GlobalInfo;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Protocol;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Cubic.Account;
using Cubic.Connection;
using QUABETRO;

namespace Cubic.StockSimpleOrderWindow
{
    public partial class StockPreOrderManagement : WindowBase
    {




        #region DependencyProperties
        /// <summary>
        /// Full list of pre-order statuses for the status box, filled from global constants in
        /// OnFirstActived. Unlike most properties here, it registers no change callback.
        /// </summary>
        public static readonly DependencyProperty PreOrderStatusProperty =
            DependencyProperty.Register("PreOrderStatus", typeof(List<GlobalConst>), typeof(StockPreOrderManagement),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        public List<GlobalConst> PreOrderStatus
        {
            get
            {
                return (List<GlobalConst>)GetValue(PreOrderStatusProperty);
            }
            set
            {
                SetValue(PreOrderStatusProperty, value);
            }
        }
        public event PropertyChangedHandler PreOrderStatusChanged;

        /// <summary>
        /// Status filter for queries, set when the status box selection changes. SearchPreOrders
        /// sends every entry, while the first load sends only the first.
        /// </summary>
        public static readonly DependencyProperty SelectedPreOrderStatusProperty =
            DependencyProperty.Register("SelectedPreOrderStatus", typeof(List<GlobalConst>), typeof(StockPreOrderManagement),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        public List<GlobalConst> SelectedPreOrderStatus
        {
            get
            {
                return (List<GlobalConst>)GetValue(SelectedPreOrderStatusProperty);
            }
            set
            {
                SetValue(SelectedPreOrderStatusProperty, value);
            }
        }
        public event PropertyChangedHandler SelectedPreOrderStatusChanged;

        /// <summary>
        /// Account whose pre-orders are queried and cancelled; searches do nothing while it is
        /// null. The constructor hooks AcctIDChanged to a handler that empties PreStockOrders.
        /// </summary>
        public static readonly DependencyProperty AcctIDProperty =
            DependencyProperty.Register("AcctID", typeof(AccountInfo), typeof(StockPreOrderManagement),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public AccountInfo AcctID
        {
            get
            {
                return (AccountInfo)GetValue(AcctIDProperty);
            }
            set
            {
                SetValue(AcctIDProperty, value);
            }
        }
        public event PropertyChangedHandler AcctIDChanged;

        /// <summary>
        /// Grid rows. QueryPreOrders replaces the whole collection rather than editing it and hooks
        /// each row's PropertyChanged to keep IsSelectAll in step.
        /// </summary>
        public static readonly DependencyProperty PreStockOrdersProperty =
            DependencyProperty.Register("PreStockOrders", typeof(ObservableCollection<PreStockOrder>), typeof(StockPreOrderManagement),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public ObservableCollection<PreStockOrder> PreStockOrders
        {
            get
            {
                return (ObservableCollection<PreStockOrder>)GetValue(PreStockOrdersProperty);
            }
            set
            {
                SetValue(PreStockOrdersProperty, value);
            }
        }
        public event PropertyChangedHandler PreStockOrdersChanged;

        public static readonly DependencyProperty SelectedPreStockOrderProperty =
            DependencyProperty.Register("SelectedPreStockOrder", typeof(PreStockOrder), typeof(StockPreOrderManagement),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public PreStockOrder SelectedPreStockOrder
        {
            get
            {
                return (PreStockOrder)GetValue(SelectedPreStockOrderProperty);
            }
            set
            {
                SetValue(SelectedPreStockOrderProperty, value);
            }
        }
        public event PropertyChangedHandler SelectedPreStockOrdersChanged;


        /// <summary>
        /// The default DateTime.Now in the metadata is read once, when the property is registered,
        /// not per window. QueryPreOrders sets the real value after each query that succeeds.
        /// </summary>
        public static readonly DependencyProperty SearchTimeProperty =
           DependencyProperty.Register("SearchTime", typeof(DateTime), typeof(StockPreOrderManagement),
           new FrameworkPropertyMetadata(DateTime.Now, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public DateTime SearchTime
        {
            get
            {
                return (DateTime)GetValue(SearchTimeProperty);
            }
            set
            {
                SetValue(SearchTimeProperty, value);
            }
        }
        public event PropertyChangedHandler OccuredDateChanged;

        /// <summary>
        /// Header "select all" flag. Setting it pushes the value to every row, and rows changing
        /// IsSelected set it back only when all rows agree.
        /// </summary>
        public static readonly DependencyProperty IsSelectAllProperty =
            DependencyProperty.Register("IsSelectAll", typeof(bool), typeof(StockPreOrderManagement),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public bool IsSelectAll
        {
            get
            {
                return (bool)GetValue(IsSelectAllProperty);
            }
            set
            {
                SetValue(IsSelectAllProperty, value);
            }
        }
        public event PropertyChangedHandler IsSelectAllChanged;
        #endregion

        #region Commands
        /// <summary>
        /// Each read of the property builds a new ControlCommand wrapping SearchPreOrders.
        /// </summary>
        public IControlCommand SearchPreOrdersCommand
        {
            get
            {
                return new ControlCommand(cc =>
                    {
                        SearchPreOrders();
                    });
            }
        }
        /// <summary>
        /// Queries with the current account and every selected status. Exceptions from
        /// QueryPreOrders are caught here, logged and shown, so the command never throws.
        /// </summary>
        private void SearchPreOrders()
        {
            try
            {
                if (AcctID != null)
                {
                    QRYPreTradeOrderREQ request = new QRYPreTradeOrderREQ();
                    request.InternalAcctId = AcctID.InternalAcctId;

                    // With no status selected, PreOrderStatusList stays unset and the request
                    // carries no status filter.
                    if (this.SelectedPreOrderStatus != null && this.SelectedPreOrderStatus.Count > 0)
                    {
                        // Status ids are joined with '^', e.g. selected ids "0" and "2" give
                        // "0^2".
                        string submittedStatusesCode = string.Join("^", SelectedPreOrderStatus.Select(x => x.InteriorId).ToArray());
                        request.PreOrderStatusList = submittedStatusesCode;
                    }
                    QueryPreOrders(request);
                }

            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("查询预埋单异常 {0}", ex.Message.ToString());
                ShowErrorMessage("查询预埋单失败！");
            }
        }
        #endregion
        #region Cancel Commands
        /// <summary>
        /// 撤销预埋单
        /// </summary>
        public IControlCommand CancelPreOrdersCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    try
                    {
                        // true limits the list to rows the user ticked that also have status id
                        // "0". Ticked rows with other statuses are dropped silently.
                        List<PreStockOrder> selectedPreOrders = GetCancelablePreStockOrders(true);
                        if (selectedPreOrders.Count > 0)
                        {
                            string message = string.Format("有{0}条可撤销的委托信息，是否确定撤销委托？", selectedPreOrders.Count);
                            // If the user answers No, nothing is sent and the grid is unchanged.
                            if (ShowYesOrNoMessage(message))
                            {
                                CancelPreOrders(selectedPreOrders);
                            }
                        }
                        else
                        {
                            ShowWarningMessage("无可撤销的信息！");
                        }
                    }
                    catch (Exception ex)
                    {
                        QuadeRia.Common.Helpers.LogHelper.LogErrMsg("撤销预埋单异常 {0}", ex.Message.ToString());
                        ShowErrorMessage("撤销预埋单发生错误");
                    }
                });
            }
        }
        /// <summary>
        /// Sends one cancel request holding an item per order, each keyed by the current account
        /// and the order's serial number, to the trade service with a short timeout. A null
        /// response is turned into an exception. Every exception is logged and rethrown so the
        /// calling command shows the error box.
        /// </summary>
        private void CancelPreOrders(List<PreStockOrder> preOrders)
        {
            try
            {
                TRDCancelPreTradeOrderREQ request = new TRDCancelPreTradeOrderREQ();
                request.CancelPreOrdersGroup = new TRDCancelPreTradeOrderREQ.CancelPreOrders();
                foreach (PreStockOrder order in preOrders)
                {
                    request.CancelPreOrdersGroup.Items.Add(
                         new TRDCancelPreTradeOrderREQ.CancelPreOrders.CancelPreOrdersItem
                         {
                             InternalAcctId = AcctID.InternalAcctId,
                             SerialNo = order.SerialNo
                         });
                }
                TRDCancelPreTradeOrderANS response = ConnectionHelper.Request<TRDCancelPreTradeOrderANS>(Connection.ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade, request, Timeout.Short);
                if (response != null)
                {
                    // The summary box is shown before the local statuses are updated.
                    ShowCancelMessage(response);
                    Refresh(response, preOrders);
                }
                else
                {
                    throw new Exception("发生错误，无应答信息, response为空！");
                }
            }
            catch (Exception ex)
            {
                QuadeRia.Common.Helpers.LogHelper.LogErrMsg("撤销预埋单异常 {0}", ex.Message.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Updates row statuses in place from the cancel answer, so the grid changes without a new
        /// query.
        /// </summary>
        private void Refresh(TRDCancelPreTradeOrderANS response, List<PreStockOrder> orders)
        {
            // Full success means SuccessCount equals the number of orders sent in this request,
            // e.g. 3 of 3. In that case every sent order gets status id '1'.
            if (response.SuccessCount == orders.Count)//总成功
            {
                foreach (PreStockOrder order in orders)
                {
                    order.PreOrderStatus = GetPreOrderStatus('1');
                }
            }
            else
                if (response.SuccessCount > 0)//部分成功
                {
                    List<Int64Field> successSerialNo = response.CancelPreOrderResultsGroup.Items.Select(x => x.OrigSerialNo).ToList();
                    foreach (PreStockOrder order in orders)
                    {
                        if (!successSerialNo.Contains(order.SerialNo))
                        {
                            order.PreOrderStatus = GetPreOrderStatus('1');
                        }
                    }
                }
        }


        /// <summary>
        /// 撤销全部
        /// </summary>
        public IControlCommand CancelAllPreOrdersCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    try
                    {
                        // false ignores the check boxes and takes every row whose status id is
                        // "0".
                        List<PreStockOrder> allPreOrders = GetCancelablePreStockOrders(false);
                        if (allPreOrders.Count > 0)
                        {
                            string message = string.Format("有{0}条可撤销的委托信息，是否确定撤销委托？", allPreOrders.Count);
                            if (ShowYesOrNoMessage(message))
                            {
                                CancelPreOrders(allPreOrders);
                            }
                        }
                        else
                        {
                            ShowWarningMessage("无可撤销的信息！");
                        }
                    }
                    catch (Exception ex)
                    {
                        QuadeRia.Common.Helpers.LogHelper.LogErrMsg("撤销全部预埋单异常 {0}", ex.Message.ToString());
                        ShowErrorMessage("撤销预埋单发生错误");
                    }
                });
            }
        }


        /// <summary>
        /// Forwards a grid double-click to RowDoubleClickCommand, which cancels the current row.
        /// </summary>
        private void DataGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            RowDoubleClickCommand.Execute(null);
        }

        /// <summary>
        /// 撤销预埋单（双击）
        /// </summary>
        public IControlCommand RowDoubleClickCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    try
                    {
                        // Only a current row with status id "0" can be cancelled this way. For any
                        // other row the double-click does nothing.
                        if (SelectedPreStockOrder != null && SelectedPreStockOrder.PreOrderStatus.InteriorId == "0")
                        {
                            string message = string.Format("是否确定撤销该委托(流水号{0})？", SelectedPreStockOrder.SerialNo);
                            if (ShowYesOrNoMessage(message))
                            {
                                CancelPreOrders(new List<PreStockOrder> { SelectedPreStockOrder });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        QuadeRia.Common.Helpers.LogHelper.LogErrMsg("撤销预埋单异常 {0}", ex.Message.ToString());
                        ShowErrorMessage("撤销预埋单发生错误");
                    }
                });
            }
        }
        #endregion
        #region Message
        private void ShowWarningMessage(string text)
        {
            MessageBox.Show(text, "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
        }
        private void ShowErrorMessage(string text)
        {
            MessageBox.Show(text, "错误", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
        }
        /// <summary>
        /// The header depends on ConnectionHelper.ResponseFailed and always carries both counts.
        /// When FailCount is above zero, one line per result item (serial number and message) is
        /// added. For example, SuccessCount 2 and FailCount 1 give the header and then a line for
        /// each item in CancelPreOrderResultsGroup.
        /// </summary>
        private void ShowCancelMessage(TRDCancelPreTradeOrderANS response)
        {
            string text = string.Empty;
            if (!ConnectionHelper.ResponseFailed(response))
            {
                text = string.Format("已撤销，成功个数{0}，失败个数{1}。",
                            response.SuccessCount, response.FailCount);
            }
            else
            {
                text = string.Format("撤销预埋单发生异常，成功个数{0}，失败个数{1}。",
                    response.SuccessCount, response.FailCount);
            }
            if (response.FailCount > 0)
            {
                text += Environment.NewLine;
                text += "失败详细原因：";
                foreach (TRDCancelPreTradeOrderANS.CancelPreOrderResults.CancelPreOrderResultsItem item in response.CancelPreOrderResultsGroup.Items)
                {
                    text += Environment.NewLine;
                    text += string.Format("流水号{0}：{1}",
                        item.OrigSerialNo, item.PreOrderCancelMessage);
                }
            }
            // Both the success and the failure summaries are shown in the warning-style box.
            ShowWarningMessage(text);
        }
        private bool ShowYesOrNoMessage(string message)
        {
            // No is the default button, so pressing Enter does not confirm a cancel.
            return MessageBox.Show(message, "提示", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.Yes;
        }

        #endregion

    }
}
