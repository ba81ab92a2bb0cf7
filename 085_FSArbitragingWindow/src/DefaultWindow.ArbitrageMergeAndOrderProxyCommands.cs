/*
 * Handles the arbitrage window's user commands: double-clicking a grid row, exporting the grid,
 * opening the combined-quotation window, syncing the select-all flag, merging arbitrages, and
 * withdrawing or filling orders. A double-click finds the selected arbitrage's order proxy in
 * ArbitragingOrderProxys, or takes it from CacheProxy if the arbitrage is from today, then selects
 * it and switches to the proxy tab. A merge runs its checks in a fixed order, asks the user to
 * confirm, and sends one request to the trade service. After a successful merge it reloads the
 * lists from DataManager and drops the proxies of the arbitrages that were merged away. Withdraw
 * and fill both act on SelectedOrderProxy. Fill builds the order list and, for some statuses, asks
 * for confirmation before calling the proxy's FillOrder.
 */
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Business;
using Cubic.Trade;
using Cubic.Wizard;
using FSArbMessages;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FSArbitragingWindow
{
    public partial class DefaultWindow : WindowBase
    {
        /// <summary>
        /// Packs the sender and event args into an array for the double-click command, so the mouse
        /// handler and the command share one code path.
        /// </summary>
        private void ArbitragingGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataGridDoubleClickCommand.Execute(new object[] { sender, e });
        }

        /// <summary>
        /// 双击DG行时产生委托事件
        /// </summary>
        public ICommand DataGridDoubleClickCommand
        {
            // Each read of this property builds a new command object.
            get
            {
                return new DelegateCommand<DataGrid, MouseButtonEventArgs>((s, e) =>
                {
                    // Walks up from the clicked element to the nearest DataGridRow. Clicks on
                    // headers or empty grid space end at null and do nothing.
                    var originalSource = (DependencyObject)e.OriginalSource;
                    while (originalSource != null && !(originalSource is DataGridRow))
                        originalSource = ViewHelper.GetParentObject(originalSource);
                    if (originalSource is DataGridRow)
                    {
                        // Looks up the proxy by SelectedItem's number, not by the row found above,
                        // so it relies on the grid selection already pointing at the clicked row.
                        var orderproxy = ArbitragingOrderProxys.FirstOrDefault(p => p.ArbitragingNo == SelectedItem.ArbitrageNo);
                        if (orderproxy != null)
                        {
                            Dispatcher.BeginInvoke(() =>
                            {
                                IsProxyItemTabSelected = true;
                            });
                            SelectedOrderProxy = orderproxy;
                        }
                        else
                        {
                            // If the proxy is not open, it is reopened from CacheProxy only when
                            // the arbitrage was created today. Dates are compared as short date
                            // strings, so a record created yesterday at 23:59 is skipped. If
                            // CreateTime is null, CloseBeginTime is tested by the same rule.
                            if (SelectedItem.CreateTime != null)
                            {
                                if (SelectedItem.CreateTime.Value.ToShortDateString() == DateTime.Now.ToShortDateString())
                                {
                                    var proxy = CacheProxy.FirstOrDefault(p => p.ArbitragingNo == SelectedItem.ArbitrageNo);
                                    if (proxy != null)
                                    {
                                        // Adding the cached proxy to the open list means the next
                                        // double-click on this row takes the first branch instead.
                                        ArbitragingOrderProxys.Add(proxy);
                                        Dispatcher.BeginInvoke(() =>
                                        {
                                            IsProxyItemTabSelected = true;
                                        });
                                        SelectedOrderProxy = proxy;
                                    }
                                }
                            }
                            else
                            {
                                if (SelectedItem.CloseBeginTime != null)
                                {
                                    if (SelectedItem.CloseBeginTime.Value.ToShortDateString() == DateTime.Now.ToShortDateString())
                                    {
                                        var proxy = CacheProxy.FirstOrDefault(p => p.ArbitragingNo == SelectedItem.ArbitrageNo);
                                        if (proxy != null)
                                        {
                                            ArbitragingOrderProxys.Add(proxy);
                                            Dispatcher.BeginInvoke(() =>
                                            {
                                                IsProxyItemTabSelected = true;
                                            });
                                            SelectedOrderProxy = proxy;
                                        }
                                    }
                                }
                            }
                        }
                    }
                });
            }
        }



        public IControlCommand ExportCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // The dialog defaults to xlsx and also offers the older xls format.
                    var saveDlg = new SaveFileDialog
                    {
                        Title = "请选择您要导出文件的位置",
                        DefaultExt = "xlsx",
                        AddExtension = true,
                        Filter = "*.xlsx(2007 工作簿)|*.xlsx|*.xls(Excel 97-2003 工作簿)|*.xls"
                    };
                    var result = saveDlg.ShowDialog();
                    if (result == true)
                    {
                        // Checks only the name after the last backslash for characters in the
                        // list. On a match it warns and exports nothing.
                        if (saveDlg.FileName.Substring(saveDlg.FileName.LastIndexOf("\\") + 1).IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '|', '<', '>', }) > 0)
                        {
                            MessageBox.Show("文件名字带有特殊字符,不能作为Excel名字保存！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }
                        // Exports the whole ArbitragingList, checked or not.
                        ExcelHelper.SaveToExcel(saveDlg.FileName, ArbitragingList);
                    }
                });
            }
        }

        public IControlCommand CombineCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    WindowBase window = null;
                    // Opens the window only if the user's menus include an entry with this
                    // relation key. Otherwise the command does nothing and shows no message.
                    var menu = GlobalContext.UserContext.MenuInfos.FirstOrDefault(x => x.CubicRelation == "MKTCombineQuotation");
                    if (menu == null)
                        return;
                    window = WindowManager.WindowCreator.CreateWindowByKey("MKTCombineQuotation");
                    if (window != null)
                    {
                        // The new window opens in the normal state as an MDI child of the main
                        // client area.
                        window.WindowStartState = WindowState.Normal;
                        window.ShowMDI(WindowManager.MDIClient);
                    }
                });
            }
        }

        public IControlCommand IsCheckedCommmand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // A null or empty list leaves IsAllSelect unchanged.
                    if (ArbitragingList != null && ArbitragingList.Count > 0)
                    {
                        // Detaches the handler so that setting IsAllSelect from the row states
                        // does not run DefaultWindow_IsAllSelectChanged. It is reattached below.
                        IsAllSelectChanged -= new PropertyChangedHandler(DefaultWindow_IsAllSelectChanged);

                        // On a non-empty list exactly one of these two tests is true. All rows
                        // checked sets the flag to true; any unchecked row sets it to false.
                        if (ArbitragingList.All(p => p.IsChecked))
                        {
                            IsAllSelect = true;
                        }
                        if (ArbitragingList.Any(p => p.IsChecked == false))
                        {
                            IsAllSelect = false;
                        }


                        IsAllSelectChanged += new PropertyChangedHandler(DefaultWindow_IsAllSelectChanged);
                    }
                });
            }
        }

        /// <summary>
        /// 获取或设置合并命令
        /// </summary>
        public ICommand MergeArbitrageCommand
        {
            // Stored in a dependency property so bindings can supply or replace the command.
            get { return (ICommand)GetValue(MergeArbitrageCommandProperty); }
            set { SetValue(MergeArbitrageCommandProperty, value); }
        }

        /// <summary>
        /// 合并命令处理
        /// </summary>
        void MergeArbitrageCommandOperate()
        {
            // The checks run in this order and the first failure shows its message and stops the
            // merge. The count check must come first, because IsSameArbitragingAccount reads the
            // first checked item without testing for an empty list.
            if (!IsSelectedArbitragesLargerThanTwo())
            {
                MessageBox.Show("请勾选多于1个套利单进行合并", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            if (IsSelectedArbitrageOrderInExcutation())
            {
                MessageBox.Show("选中的套利单中有执行中的委托，不允许合并！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            if (IsSeletecedArbitrageFinished())
            {
                MessageBox.Show("选中的套利单存在已经完成的套利，不允许合并！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            if (!IsSameArbitragingAccount())
            {
                MessageBox.Show("选中的套利单中资金账号不全部相同，不允许合并！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            if (!IsSameFutureContract())
            {
                MessageBox.Show("选中的套利单不全部属于同一个期货合约，不允许合并！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            bool isSuccessCombine = false;
            // Checked arbitrages are sorted by number, so the prompt and request list them in
            // ascending order, for example 3, 7, 12.
            List<FSArbitraging> orderData = ArbitragingList.Where(p => p.IsChecked).OrderBy(p => p.ArbitrageNo).ToList();
            List<int> arbitrageNums = orderData.Select(x => x.ArbitrageNo).ToList();
            var prompInfo = FormatArbitrageMergePrompt(arbitrageNums);
            if (MessageBox.Show(prompInfo, "提示", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                FSArbMergeArbitrageREQ request = new FSArbMergeArbitrageREQ();
                request.AuthCode = GlobalContext.UserContext.AuthCode;
                // The request carries the numbers joined by '^', so [3, 7, 12] becomes "3^7^12".
                request.ArbitrageNoList = string.Join("^", arbitrageNums.ToArray());
                try
                {
                    // This is a blocking request with a short timeout. Any exception it throws is
                    // handled by the catch below.
                    FSArbMergeArbitrageANS ret = ConnectionHelper.Request<FSArbMergeArbitrageANS>(
                    BusinessCenter.ConnectionCenter,
                    NorraBex.Service.ConstService.Trade,
                    request,
                    Timeout.Short);
                    // On success, DataManager updates its data first, and then the window's lists
                    // are reread from it so they match.
                    if (ret.ErrorMessage.ErrCode == Protocol.ErrorMessages.SUCCESS)
                    {
                        isSuccessCombine = true;
                        DataManager.UpdateArbitrageAfterMerge(arbitrageNums);
                        ArbitragingList = DataManager.ArbitragingList;
                        ArbFutureHolding = DataManager.ArbFutureHolding;
                        ArbStockHolding = DataManager.ArbStockHolding;
                        BatchSerialList = DataManager.BatchSerialNo;
                        // Removes the order proxies of the merged arbitrages, except the
                        // highest-numbered one that receives the holdings.
                        RemoveArbitragingOrderProxys(arbitrageNums);
                        MessageBox.Show("成功合并套利单", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show(ret.ErrorMessage.ErrMsg, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                catch (Exception exc)
                {
                    LogHelper.LogErrMsg(exc, "合并套利单发生异常！");
                    // isSuccessCombine shows whether the exception came before the server
                    // confirmed the merge or during the local refresh afterwards. The two cases
                    // show different messages.
                    if (!isSuccessCombine)
                    {
                        MessageBox.Show(exc.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        MessageBox.Show("合并套利单成功，但是从套利列表中删除已被合并的套利发生异常！", "提示", MessageBoxButton.OK, MessageBoxImage.Error);

                    }
                }

            }
        }

        private string GetFutureProductId(string futureStkId)
        {
            // Returns the part of the code before its first digit, so "IF2306" gives "IF". A code
            // with no digit gives a failed match whose Index is 0, so the result is an empty
            // string.
            int endIndex = 0;
            try
            {
                var reg = new Regex(@"\d");
                endIndex = reg.Match(futureStkId).Index;
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "期现套利获取卖出开仓合约列表失败");
            }

            return futureStkId.Substring(0, endIndex);
        }


        /// <summary>
        /// 移除已合并的套利相关的订单代理项目
        /// </summary>
        /// <param name="selectedArbitrageNums"></param>
        private void RemoveArbitragingOrderProxys(List<int> selectedArbitrageNums)
        {
            // The highest number is the merge target and keeps its proxy. For [3, 7, 12], the
            // proxies for 3 and 7 are removed from both ArbitragingOrderProxys and
            // Managaer.CacheProxy.
            var maxArbNo = selectedArbitrageNums.Max();
            var removedArbNoList = selectedArbitrageNums.Where(p => p != maxArbNo).ToList();
            var proxyOjbs = ArbitragingOrderProxys.Where(p => removedArbNoList.Contains(p.ArbitragingNo)).ToList();
            foreach (var item in proxyOjbs)
            {
                ArbitragingOrderProxys.Remove(item);
                Managaer.CacheProxy.Remove(item);
            }
        }

        /// <summary>
        /// 检查勾选的套利是否超过1笔
        /// </summary>
        /// <returns></returns>
        private bool IsSelectedArbitragesLargerThanTwo()
        {
            // Returns true when two or more arbitrages are checked.
            return ArbitragingList.Where(p => p.IsChecked).Count() > 1;
        }

        /// <summary>
        /// 检查勾选的套利是否存在完成的
        /// </summary>
        /// <returns></returns>
        private bool IsSeletecedArbitrageFinished()
        {
            // Any checked arbitrage whose ArbitrageStatus is at or above this threshold blocks the
            // merge.
            int arbitrageFinishedStatus = 6;
            return ArbitragingList.Any(p => p.IsChecked && p.ArbitrageStatus >= arbitrageFinishedStatus);
        }

        /// <summary>
        /// 检查选中的套利单中是否包含执行中的委托
        /// </summary>
        /// <returns></returns>
        private bool IsSelectedArbitrageOrderInExcutation()
        {
            // A status equal to this value on any of the four legs (stock buy, stock sell, future
            // open, future close) marks the arbitrage as executing.
            int orderExcutingStatus = 0;
            return ArbitragingList.Where(p => p.IsChecked)
                .Any(p => p.StkBuyStatus == orderExcutingStatus || p.StkSellStatus == orderExcutingStatus || p.FutCloseStatus == orderExcutingStatus || p.FutOpenStatus == orderExcutingStatus);
        }

        /// <summary>
        /// 检查选中套利单的账户信息是否完全一致
        /// </summary>
        /// <returns></returns>
        private bool IsSameArbitragingAccount()
        {
            // The first checked item sets the reference accounts. The method returns false as soon
            // as any item's stock or future account differs from them.
            var checkedList = ArbitragingList.Where(p => p.IsChecked).ToList();
            var firstStockAcctId = checkedList[0].StockAcctId;
            var firstFutureAcctId = checkedList[0].FutureAcctId;
            foreach (var item in checkedList)
            {
                if (!item.StockAcctId.Equals(firstStockAcctId))
                {
                    return false;
                }
                if (!item.FutureAcctId.Equals(firstFutureAcctId))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 检查选中套利单中的期货证券代码是否属于同一个期货合约
        /// </summary>
        /// <returns></returns>
        private bool IsSameFutureContract()
        {
            // Returns false, and so blocks the merge, when the future holdings are not loaded,
            // even though this method does not otherwise read them.
            if (DataManager.ArbFutureHolding == null)
            {
                return false;
            }

            var selectedOrders = ArbitragingList.Where(p => p.IsChecked).ToList();
            var contractIds = new List<string>();
            foreach (var item in selectedOrders)
            {
                var productId = GetFutureProductId(item.FutureStkId);
                contractIds.Add(productId);
            }
            // Compares the product prefixes, not the full codes, so "IF2306" and "IF2309" both
            // give "IF" and pass. All prefixes must be identical.
            return contractIds.Count > 0 && contractIds.Distinct().Count() == 1;
        }


        private string FormatArbitrageMergePrompt(List<int> arbitrageNums)
        {
            // The prompt lists the numbers separated by commas and names the highest one as the
            // arbitrage that receives the merged holdings.
            int maxArbitrageNo = arbitrageNums.Max();
            StringBuilder promptInfo = new StringBuilder();
            promptInfo.Append("将对以下套利进行合并：");
            promptInfo.Append(Environment.NewLine);
            string[] arbitrageNos = arbitrageNums.Select(p => p.ToString()).ToArray();
            string arbitrageNoList = string.Join(",", arbitrageNos);
            promptInfo.Append(arbitrageNoList);
            promptInfo.Append(Environment.NewLine);
            string prompt = string.Format("以上套利的持仓将统一合并到最新套利{0}上，开仓份数累加，目标数量累加，目标组合以最新套利为准，请确认是否继续？", maxArbitrageNo);
            promptInfo.Append(prompt);
            return promptInfo.ToString();
        }

        #region 补单 撤单



        /// <summary>
        /// 撤单
        /// </summary>
        public IControlCommand WithdrawOrder
        {
            get
            {
                // The constant name is passed to ControlCommand along with the action.
                const string commandName = "WithdrawOrder";
                return new ControlCommand(cc =>
                {
                    if (SelectedOrderProxy != null && SelectedOrderProxy.AllOrderProxyItems != null)
                    {
                        // Withdraw goes ahead if at least one checked item has a non-null Item
                        // that CanWithdrawOrder(true) accepts. If none qualifies, or no proxy is
                        // selected, the exception message asks the user to pick a valid code.
                        if (SelectedOrderProxy.AllOrderProxyItems.Any(x => (x as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem).IsChecked && (x as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem).Item != null && (x as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem).Item.CanWithdrawOrder(true)))
                        {
                            SelectedOrderProxy.WithdrawOrder();
                            return;
                        }
                    }
                    throw new Exception("请选择满足撤单条件（挂单数量大于零）的证券代码");
                }, name: commandName);
            }
        }
        /// <summary>
        /// 补单
        /// </summary>
        public IControlCommand FillOrder
        {
            get
            {
                const string commandName = "FillOrder";
                return new ControlCommand(cc =>
                {
                    if (SelectedOrderProxy != null)
                    {
                        #region
                        // The fill is refused with an exception unless at least one checked item
                        // has a non-null Item that CanFillOrder accepts.
                        if (!SelectedOrderProxy.AllOrderProxyItems.Any(x => x is ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem && (x as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem).IsChecked && (x as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem).Item != null && (x as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem).Item.CanFillOrder()))
                        {
                            throw new Exception("请选择满足补单条件（差额大于零，并且挂单数量等于零）的证券代码");
                        }
                        // Orders are built in two passes: first the futures items (ExchID 'F'),
                        // then all others. Futures orders therefore come first in the list.
                        var orderItems = new List<OrderItem>();
                        foreach (ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem p in SelectedOrderProxy.AllOrderProxyItems)
                        {
                            if (p.IsChecked && p.Item != null && p.Item.CanFillOrder() && p.Item.ExchID == 'F')
                            {
                                // The price strategy comes from the configuration. "MP" sets the
                                // market-order flag to 'A'; any other strategy leaves it blank.
                                var priceType = GetArbOrderType(p.Item.Symbol.SymbolType, p.Item.BSType);
                                var orderItem = new OrderItem
                                {
                                    InternalAcctId = p.Item.AcctID.Account.InternalAcctId,
                                    StkID = p.Item.StkId,
                                    BSType = p.Item.BSType,
                                    ExchID = p.Item.ExchID,
                                    OrderPrice = OrderPrice.GetStrategyPrice(p.Item.Symbol, priceType, p.Item.BSType, p.Item.DiffQty).Item1,
                                    MktOrderFlag = priceType == "MP" ? 'A' : ' ',
                                    OrderQty = p.Item.DiffQty,
                                    OrderTypeFlag = "0",
                                    OrderTypeDetailFlag = "00",
                                    PriceStrategy = priceType
                                };
                                // If a futures registration is found for the account, its RegID
                                // and hedge flag are set on the order. Otherwise those fields keep
                                // their defaults.
                                var currentFutureReg = CommonHelper.GetFutureReg(p.Item.AcctID.Account.InternalAcctId);
                                if (currentFutureReg != null)
                                {
                                    orderItem.RegID = currentFutureReg.RegID;
                                    orderItem.HedgeFlag = currentFutureReg.F_hedgeFlag;
                                }
                                orderItems.Add(orderItem);
                            }
                        }
                        foreach (ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem p in SelectedOrderProxy.AllOrderProxyItems)
                        {
                            if (p.IsChecked && p.Item != null && p.Item.CanFillOrder() && p.Item.ExchID != 'F')
                            {
                                var qty = 0L;
                                // Matches the position whose exchange ID plus stock ID equals the
                                // symbol's ServerCode. Its usable quantity caps sell orders.
                                var posRecord = p.Item.AcctID.Account.Position.Positions.FirstOrDefault(x => x.ExchID.ToString() + x.StkID == p.Item.Symbol.ServerCode) as SPositionRecord;
                                // Buy quantities are rounded by the helper. Sell quantities are
                                // adjusted against the usable quantity, which is 0 when no
                                // position is found, and the symbol's lower limit.
                                if (p.Item.BSType == 'B')
                                {
                                    qty = OrderQtyHelper.RoundBuyQty(p.Item.DiffQty, p.Item.Symbol);
                                }
                                else
                                {
                                    qty = OrderQtyHelper.AdjustSellOrderQty(p.Item.DiffQty, posRecord != null ? posRecord.UsableQty : 0, p.Item.Symbol.LowBuyQtyLimit);
                                }

                                // Unlike the futures pass, the price here is computed from DiffQty
                                // while the order quantity is the adjusted qty. The registration
                                // comes from the account's main RegID for the exchange.
                                var orderItem = new OrderItem
                                {
                                    InternalAcctId = p.Item.AcctID.Account.InternalAcctId,
                                    StkID = p.Item.StkId,
                                    BSType = p.Item.BSType,
                                    ExchID = p.Item.ExchID,
                                    OrderPrice = OrderPrice.GetStrategyPrice(p.Item.Symbol, GetArbOrderType(p.Item.Symbol.SymbolType, p.Item.BSType), p.Item.BSType, p.Item.DiffQty).Item1,
                                    MktOrderFlag = ' ',
                                    OrderQty = qty,
                                    RegID = p.Item.AcctID.Account.GetMainRegIDByExchID(p.Item.ExchID),
                                    OrderTypeFlag = "0",
                                    OrderTypeDetailFlag = "00",
                                    PriceStrategy = GetArbOrderType(p.Item.Symbol.SymbolType, p.Item.BSType)
                                };

                                orderItems.Add(orderItem);
                            }
                        }
                        // The assembled order list is passed only to the confirmation dialog
                        // below.
                        var orderInput = new OrderInput();
                        orderInput.OrderList = orderItems;
                        #endregion
                        #region 弹出框
                        // Statuses 0, 2 and 4 show the same confirmation dialog, which stops the
                        // fill if it does not report success. Any other status goes straight to
                        // the proxy's FillOrder without a dialog.
                        if (SelectedOrderProxy.ArbitragingStatus == 0 || SelectedOrderProxy.ArbitragingStatus == 2)
                        {
                            // If the proxy's arbitrage is no longer in ArbitragingList, the fill
                            // stops with a message. The FutureStkId lookup below relies on this
                            // check.
                            var arbitrageSinle = ArbitragingList.FirstOrDefault(x => x.ArbitrageNo == SelectedOrderProxy.ArbitragingNo);
                            if (arbitrageSinle == null)
                            {
                                MessageBox.Show("套利列表中不存在该套利，不能补单！", "提示");
                                return;
                            }
                            var confirmWindow = new ConfirmSimpleOrder(isCombinationNeedFuture: true)
                            {
                                Input = orderInput,
                                BasketName = SelectedOrderProxy.BasketName,
                                OrderType = GetArbOrderType(SelectedOrderProxy.ArbitragingStatus),
                                ArbitragingNo = SelectedOrderProxy.ArbitragingNo,
                                FutureStkId = ArbitragingList.FirstOrDefault(x => x.ArbitrageNo == SelectedOrderProxy.ArbitragingNo).FutureStkId
                            };
                            confirmWindow.ShowDialog(GlobalInfo.MainWindowInstance);
                            if (!confirmWindow.IsSuccess)
                                return;
                        }
                        else if (SelectedOrderProxy.ArbitragingStatus == 4)
                        {
                            var arbitrageSinle = ArbitragingList.FirstOrDefault(x => x.ArbitrageNo == SelectedOrderProxy.ArbitragingNo);
                            if (arbitrageSinle == null)
                            {
                                MessageBox.Show("套利列表中不存在该套利，不能补单！", "提示");
                                return;
                            }
                            var confirmWindow = new ConfirmSimpleOrder(isCombinationNeedFuture: true)
                            {
                                Input = orderInput,
                                BasketName = SelectedOrderProxy.BasketName,
                                OrderType = GetArbOrderType(SelectedOrderProxy.ArbitragingStatus),
                                ArbitragingNo = SelectedOrderProxy.ArbitragingNo,
                                FutureStkId = ArbitragingList.FirstOrDefault(x => x.ArbitrageNo == SelectedOrderProxy.ArbitragingNo).FutureStkId
                            };
                            confirmWindow.ShowDialog(GlobalInfo.MainWindowInstance);
                            if (!confirmWindow.IsSuccess)
                                return;

                        }
                        #endregion
                        SelectedOrderProxy.FillOrder();
                    }
                }, name: commandName);
            }
        }
        #endregion

        /// <summary>
        /// Returns "AT" when there is no configuration or when bsType is neither 'B' nor 'S'. Stock
        /// symbols use the stock strategies; every other symbol type uses the futures ones.
        /// </summary>
        private string GetArbOrderType(SymbolType type, char bsType)
        {
            if (GlobalInfo.Config == null)
                return "AT";
            if (bsType == 'B')
            {
                return type == SymbolType.Stock ? GlobalInfo.Config.SBuyPriceStrategy : GlobalInfo.Config.FBuyPriceStrategy;
            }
            else if (bsType == 'S')
            {
                return type == SymbolType.Stock ? GlobalInfo.Config.SSellPriceStrategy : GlobalInfo.Config.FSellPriceStrategy;
            }
            return "AT";
        }
    }
}
