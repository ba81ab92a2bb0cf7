/*
 * Turns the checked futures-stock arbitrage rows into stock rebalancing orders behind a window
 * command. For each checked row with status below 4, it compares the current stock holdings with a
 * target. The target is the basket's per-unit ExecuteQty times the row's OrderQty, with quantities
 * already held by the row's order proxy taken into account. Excess or out-of-basket stock becomes
 * sell lines, and shortfall or unheld basket stock becomes buy lines. The lines pass through a
 * confirmation dialog, and in adjust-only mode the sells are first booked with a synchronous
 * adjust-quantity request. The remaining lines go to GroupOrder in one batch, and on success the
 * window's holdings, statuses, batch serials and selected order proxy are updated from the
 * answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cubic;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.Business;
using Cubic.Connection;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using FSArbMessages;
using QUABETRO;

namespace FSArbitragingWindow
{
	public partial class DefaultWindow : Cubic.Wizard.WindowBase
	{
		
		/// <summary>
		/// Each read of this property builds a new ControlCommand around a fresh closure. All the
		/// work, including the modal dialog and the network requests, runs synchronously on the
		/// thread that executes the command.
		/// </summary>
		public IControlCommand StockOpenCommand
        {
            get
            {
                // The closure reads ArbitragingList, ArbStockHolding, ArbitragingOrderProxys and
                // GlobalInfo when the command runs, so it always works on the current selection
                // and configuration.
                Action<ControlCommand> execute = new Action<ControlCommand>((ControlCommand cc) =>
                {
                    // Materialized once; the same list is used at the end to clear the check marks
                    // after orders are placed.
                    var checkArb = this.ArbitragingList.Where(p => p.IsChecked).ToList();
                    List<ConfirmStockInfo> confirmStockList = new List<ConfirmStockInfo>();
                    // Scratch list reused for every arbitrage. It is cleared at the top of each
                    // iteration, and its entries are added one by one into that arbitrage's own
                    // DetailInfos.
                    List<ConfirmStockDetailInfo> confirmStockDetails = new List<ConfirmStockDetailInfo>();
                    // With nothing checked, the command warns and stops before any dialog or
                    // request.
                    if (checkArb.Count < 1)
                    {
                        MessageBox.Show("请勾选几支套利信息再选择现货一键调仓", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                    //计算每组期现套利需要
                    foreach (var item in checkArb)
                    {
                        // Cleared before the status check, so a row that skips the calculation
                        // starts with no lines and is then left out of confirmStockList by the
                        // count check further down.
                        confirmStockDetails.Clear();
                        // Only rows with ArbitrageStatus below 4 are rebalanced. A row at 4 or
                        // above produces no detail lines and therefore no group.
                        if (item.ArbitrageStatus < 4)
                        {
                            //套利的现货持仓
                            var stockHoldings = this.ArbStockHolding.Where(p => p.ArbitrageNo == item.ArbitrageNo).ToList();
                            //筹码股串包
                            var stockchiCode = CustomComboSymbol.CustomComboSymbols.FirstOrDefault(p => p.ServerCode.Substring(1) == item.BasketId);
                            // allSymbol holds every stock code to evaluate. Basket members are
                            // added first, without a duplicate check, then held stocks whose code
                            // is not already present.
                            List<string> allSymbol = new List<string>();
                            // With no matching basket, the basket part stays empty, so every held
                            // stock later counts as outside the basket and is sold down.
                            if(stockchiCode != null)
                            {
                                foreach (var symbolItem in stockchiCode.Items.ToList())
                                {
                                    if (symbolItem.Symbol != null)
                                    {
                                        // The key is ExchID followed by Code. Later steps match it
                                        // against ServerCode and strip the first character as the
                                        // exchange prefix, so the two forms must agree.
                                        allSymbol.Add(symbolItem.Symbol.ExchID + symbolItem.Symbol.Code);
                                    }
                                }
                            }
                            //调仓数量以最新实际持仓为准，最新持仓没有这股股票的以0数量为准
							if(stockHoldings != null)
							{
	                            foreach (var stoclHolding in stockHoldings)
	                            {
	                                // Holdings with a null Symbol are never added here and never
	                                // matched below, so they produce no line.
	                                if (stoclHolding.Symbol != null && !allSymbol.Contains(stoclHolding.Symbol.ServerCode))
	                                {
	                                    allSymbol.Add(stoclHolding.Symbol.ServerCode);
	                                }
	                            }
							}
							
 
                            // Each code falls into a case by whether it is held (currentHolding)
                            // and whether it is in the basket (sigstock). Held and in the basket
                            // can sell the excess or buy the shortfall, held only is sold, and
                            // basket only is bought in full.
                            foreach (var stkCode in allSymbol)
                            {
                                //期现套利里持仓选代码有的
                                var currentHolding = stockHoldings == null ? null : stockHoldings.FirstOrDefault(p => p.Symbol != null && p.Symbol.ServerCode == stkCode);
                                //筹码股串里有股票代码
                                var sigstock = stockchiCode == null ? null : stockchiCode.Items.FirstOrDefault(p => p.Symbol != null && p.Symbol.ServerCode == stkCode);
                                // A code the quotation center cannot resolve is skipped, even if
                                // it is held.
                                var symbol = QuotationCenter.QuotCenter.GetSymbol(stkCode);
                                if (symbol == null)
                                {
                                    continue;
                                }
                                //过滤掉停盘的
                                if (symbol.Status == SymbolStatus.Normal && symbol.SuspendedFlag == 'T')
                                {
                                    // A symbol in Normal status with SuspendedFlag 'T' is treated
                                    // as suspended and skipped for both buys and sells.
                                    continue;
                                }
                                // This is the sell side of the held-and-in-basket case. The target
                                // is ExecuteQty times OrderQty, rounded by RoundBuyQty in the
                                // user's quantity type.
                                if (currentHolding != null && sigstock != null)
                                {
                                    // Only the first proxy with this arbitrage number is
                                    // consulted. Its sell quantity for the stock is subtracted so
                                    // that quantity already assigned to the proxy is not sold
                                    // again.
                                    var currentProxyInfo = ArbitragingOrderProxys.FirstOrDefault(p => p.ArbitragingNo == item.ArbitrageNo);
                                    //已经代理的数量
                                    var proxyQty = currentProxyInfo == null ? 0 : currentProxyInfo.GetNeedQty(item.ArbitrageNo, symbol.Code, 'S');
                                    //计算出来期现套利港股通现货不日内买卖需要卖出的股票数量
                                    var needSellQty = currentHolding.CurrentQty - proxyQty - OrderQtyHelper.RoundBuyQty(sigstock.ExecuteQty * item.OrderQty, sigstock.Symbol, UserHelper.GetQtyType());
                                    // Example: CurrentQty 1000, a proxy sell of 0 and a target of
                                    // 600 give needSellQty 400. When holdings minus the proxy
                                    // quantity are at or below the target, nothing is sold here.
                                    if (needSellQty > 0)
                                    {
                                        //非T+0 可卖数量
                                        long needExsitSellQty = 0;
                                        // needExsitSellQty stays 0 for a negative StkDeliveryDays,
                                        // so no sell follows. With delivery days above zero,
                                        // today's buys are excluded: CurrentQty 1000, TodayBuyQty
                                        // 700 and a proxy sell of 0 leave 300 sellable.
                                        if (symbol.StkDeliveryDays > 0)
                                        {
                                            needExsitSellQty = currentHolding.CurrentQty - currentHolding.TodayBuyQty - proxyQty;
                                        }
                                        //T+0 可卖数量
                                        if (symbol.StkDeliveryDays == 0)
                                        {
                                            // With same-day delivery, today's buys may also be
                                            // sold, so only the proxy sell quantity is subtracted.
                                            needExsitSellQty = currentHolding.CurrentQty - proxyQty;
                                        }
                                        if (needExsitSellQty > 0)
                                        {
                                            // The usable quantity comes from the stock account's
                                            // position, matched by ExchID plus StkID against
                                            // ServerCode. With no account or no matching
                                            // SPositionRecord, 0 is passed instead.
                                            var currentAcct = AccountCenter.Instance.GetAccount(item.StockInternalAcctId);
                                            SPositionRecord currentPosition = currentAcct == null ? null : currentAcct.Position.Positions.FirstOrDefault(x => (x.ExchID + x.StkID) == symbol.ServerCode) as SPositionRecord;
                                            // The requested quantity is the smaller of the
                                            // sellable and the excess quantities; 300 and 400 from
                                            // the examples give 300. AdjustSellOrderQty then fits
                                            // it to the usable quantity and LowBuyQtyLimit, and a
                                            // result of 0 or less adds no line.
                                            var adjustQty = OrderQtyHelper.AdjustSellOrderQty(Math.Min(needExsitSellQty, needSellQty), currentPosition == null ? 0 : currentPosition.UsableQty, symbol.LowBuyQtyLimit);
                                            if (adjustQty > 0)
                                            {
                                                // This sell line carries the basket target as
                                                // ShouldQty. SellQty and AdjustQty both start at the
                                                // adjusted quantity, and the price comes from the
                                                // configured sell price strategy.
                                                confirmStockDetails.Add(
                                                    new ConfirmStockDetailInfo
                                                    {
                                                        StkID = symbol.Code,
                                                        BSType = 'S',
                                                        ExchID = symbol.ExchID,
                                                        ShouldQty = OrderQtyHelper.RoundBuyQty(sigstock.ExecuteQty * item.OrderQty, sigstock.Symbol, UserHelper.GetQtyType()),
                                                        OrderPrice = Convert.ToDouble(OrderPrice.GetStrategyPrice(symbol, GlobalInfo.Config.SSellPriceStrategy, 'S', 100L, 0).Item1),
                                                        SellQty = adjustQty,
                                                        AdjustQty = adjustQty,
                                                    }
                                                );
                                            }
                                            
                                        }
                                    }
                                }
                                 //买入处理
                                if (currentHolding != null && sigstock != null)
                                {
                                    // This is the buy side of the same case. It uses the proxy's
                                    // buy quantity, looked up by the holding's StkId rather than
                                    // the symbol's Code.
                                    var curProxyInfo = ArbitragingOrderProxys.FirstOrDefault(p => p.ArbitragingNo == item.ArbitrageNo);
                                    //已经代理的数量
                                    var proxyQty = curProxyInfo == null ? 0 : curProxyInfo.GetNeedQty(item.ArbitrageNo, currentHolding.StkId, 'B');

                                    // A MayBuyQty below zero means that holdings plus the proxy
                                    // buys fall short of the target. For example, CurrentQty 300,
                                    // a proxy buy of 50 and a target of 600 give -250.
                                    var MayBuyQty = currentHolding.CurrentQty + proxyQty - OrderQtyHelper.RoundBuyQty(sigstock.ExecuteQty * item.OrderQty, sigstock.Symbol, UserHelper.GetQtyType());
                                    if(MayBuyQty < 0)
                                    {
                                        // needQty repeats the proxyQty lookup, so currentBuyQty
                                        // below equals the shortfall, the negation of MayBuyQty,
                                        // which is 250 in the example.
                                        var curnProxyInfo = ArbitragingOrderProxys.FirstOrDefault(p => p.ArbitragingNo == item.ArbitrageNo);
                                        //当前未处理的买入代理
                                        var needQty = curnProxyInfo == null ? 0 : curnProxyInfo.GetNeedQty(item.ArbitrageNo, currentHolding.StkId, 'B');
                                        //需要买入的股票数量
                                        long currentBuyQty = OrderQtyHelper.RoundBuyQty(sigstock.ExecuteQty * item.OrderQty, sigstock.Symbol, UserHelper.GetQtyType()) - (currentHolding.CurrentQty + needQty);                                     
                                        // The shortfall is rounded up to a whole multiple of
                                        // ConvertQty. With 250 and ConvertQty 100, 250 % 100 is
                                        // 50, so the result is (2 + 1) * 100 = 300; an exact
                                        // multiple is left unchanged.
                                        if(currentBuyQty%symbol.ConvertQty!=0)
                                        {
                                            currentBuyQty = (currentBuyQty/symbol.ConvertQty + 1)*symbol.ConvertQty;
                                        }
                                        if (currentBuyQty > 0)
                                        {
                                            // StkID drops the code's first character as the
                                            // exchange prefix. AdjustQty and SellQty both hold the
                                            // rounded-up shortfall, passed through RoundBuyQty
                                            // again with the quotation symbol.
                                            confirmStockDetails.Add(
                                                new ConfirmStockDetailInfo
                                                {
                                                    StkID = stkCode.Substring(1),
                                                    BSType = 'B',
                                                    ExchID = symbol.ExchID,
                                                    ShouldQty = OrderQtyHelper.RoundBuyQty(sigstock.ExecuteQty * item.OrderQty, sigstock.Symbol, UserHelper.GetQtyType()),
                                                    OrderPrice = Convert.ToDouble(OrderPrice.GetStrategyPrice(symbol, GlobalInfo.Config.SBuyPriceStrategy, 'B', 100L, 0).Item1),
                                                    AdjustQty = OrderQtyHelper.RoundBuyQty(currentBuyQty, symbol, UserHelper.GetQtyType()),
                                                    SellQty = OrderQtyHelper.RoundBuyQty(currentBuyQty, symbol, UserHelper.GetQtyType())
                                                }
                                            );
                                        }
                                    }
                                }

                                // For a stock that is held but not in the basket, the whole
                                // sellable quantity is sold, with no target to compare against.
                                if (currentHolding != null && sigstock == null)
                                {
                                    // 不在筹码股里面，当做卖出处理
                                    long needExsitSellQty = 0, needAdjustQty = 0;
                                    // This uses the same proxy sell lookup as the basket case. The
                                    // sellable quantity follows the same delivery-day rule, so
                                    // today's buys are kept when delivery days are above zero.
                                    var aProxyInfo =ArbitragingOrderProxys.FirstOrDefault(p => p.ArbitragingNo == item.ArbitrageNo);
                                    //已经代理的数量
                                    var proxyQty = aProxyInfo == null ? 0 : aProxyInfo.GetNeedQty(item.ArbitrageNo, symbol.Code, 'S');
                                    //T + 1 可卖数量
                                    if (symbol.StkDeliveryDays > 0)
                                    {
                                        needExsitSellQty = currentHolding.CurrentQty - currentHolding.TodayBuyQty - proxyQty;
                                    }
                                    //T + 0 可卖数量
                                    if (symbol.StkDeliveryDays == 0)
                                    {
                                        needExsitSellQty = currentHolding.CurrentQty - proxyQty;
                                    }

                                    if (needExsitSellQty > 0)
                                    {
                                        var currentAcct = AccountCenter.Instance.GetAccount(item.StockInternalAcctId);
                                        SPositionRecord currentPosition = currentAcct == null ? null : currentAcct.Position.Positions.FirstOrDefault(x => (x.ExchID + x.StkID) == symbol.ServerCode) as SPositionRecord;
                                        // The full sellable quantity, not a difference to a
                                        // target, is fitted to the usable position and
                                        // LowBuyQtyLimit.
                                        needAdjustQty = OrderQtyHelper.AdjustSellOrderQty(needExsitSellQty, currentPosition == null ? 0 : currentPosition.UsableQty, symbol.LowBuyQtyLimit);
                                        if (needAdjustQty > 0)
                                        {
                                            // ShouldQty is left unset on this line, unlike the
                                            // basket sell line.
                                            confirmStockDetails.Add(
                                                new ConfirmStockDetailInfo
                                                {
                                                    StkID = symbol.Code,
                                                    BSType = 'S',
                                                    ExchID = symbol.ExchID,
                                                    OrderPrice = Convert.ToDouble(OrderPrice.GetStrategyPrice(symbol, GlobalInfo.Config.SSellPriceStrategy, 'S', 100L, 0).Item1),
                                                    SellQty = needAdjustQty,
                                                    AdjustQty = needAdjustQty
                                                }
                                            );
                                        }
                                    }
                                }

                                // The basket stock is not held, so the full target is bought. The
                                // AdjustQty, SellQty and ShouldQty values here all round in the
                                // user's quantity type.
                                if (currentHolding == null && sigstock != null && (sigstock.ExecuteQty * item.OrderQty) > 0)
                                {
                                    //这里是不在持仓里面的买入
                                    confirmStockDetails.Add(
                                        new ConfirmStockDetailInfo
                                        {
                                            StkID = stkCode.Substring(1),
                                            BSType = 'B',
                                            ExchID = symbol.ExchID,
                                            ShouldQty = OrderQtyHelper.RoundBuyQty(sigstock.ExecuteQty * item.OrderQty, sigstock.Symbol, UserHelper.GetQtyType()),
                                            AdjustQty = OrderQtyHelper.RoundBuyQty(sigstock.ExecuteQty * item.OrderQty, symbol, UserHelper.GetQtyType()),
                                            SellQty = OrderQtyHelper.RoundBuyQty(sigstock.ExecuteQty * item.OrderQty, symbol, UserHelper.GetQtyType()),
                                            OrderPrice = Convert.ToDouble(OrderPrice.GetStrategyPrice(symbol, GlobalInfo.Config.SBuyPriceStrategy, 'B', 100L, 0).Item1)
                                        }
                                    );
                                }
                            }

                        }

                        // A group object is built for every checked row, including rows skipped by
                        // the status check, but it is kept only when it has at least one detail
                        // line.
                        ConfirmStockInfo confirmStock = new ConfirmStockInfo();
                        confirmStock.FutureInternalAcctId = item.FutureInternalAcctId;
                        confirmStock.FutureExchID = item.FutureExchId;
                        confirmStock.StockInternalAcctId = item.StockInternalAcctId;
                        confirmStock.ExchID = item.ExchId;
                        confirmStock.OrderQty = item.OrderQty;
                        confirmStock.ConvertQty = item.ConvertQty;
                        confirmStock.ArbitrageNo = item.ArbitrageNo;
                        confirmStock.BasketId = item.BasketId;
                        confirmStock.FutureStkID = item.FutureStkId;
                        confirmStock.BasketName = item.BasketName;
                        if (confirmStockDetails.Count != 0)
                        {
                            foreach (var confirmDetail in confirmStockDetails)
                            {
                                // Adding the lines one at a time keeps them in the group after the
                                // next iteration clears the scratch list.
                                confirmStock.DetailInfos.Add(confirmDetail);
                            }
                            confirmStockList.Add(confirmStock);
                        }
                        
                    }


                    //至少有1条记录调用界面确认参数
                    if (confirmStockList.Count == 0)
                    {
                        // This is reached when no checked row produced a line, for example because
                        // every stock was suspended, unknown or already at its target, or the rows
                        // were at status 4 or above.
                        MessageBox.Show("没有套利信息能进行现货一键调仓", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                    if (confirmStockList.Count > 0)
                    {

                        // The dialog receives the same ConfirmStockInfo objects. Everything below
                        // reads the groups and their lines from this list after the dialog closes.
                        ConfirmMultiOrder dlgone = new ConfirmMultiOrder()
                        {
                            Input = confirmStockList,
                            OrderType = OrderTypeInfo.T
                        };
                        dlgone.ShowDialog(GlobalInfo.MainWindowInstance, null);
                        // If the dialog does not report success, nothing is sent and no state
                        // changes.
                        if (!dlgone.IsSuccess)
                        {
                            return;
                        }

                        // Adjust-only mode applies when IsAdjustOnly is 'Y'. It books each group's
                        // sell lines through an adjust-quantity request before any order is built.
                        if (GlobalInfo.IsAdjustOnly == 'Y')
                        {
                            //计算模型持仓
                            foreach (var group in confirmStockList.ToList())
                            {
                                // The loop runs over a ToList copy because a failed group is
                                // removed from confirmStockList inside it, and removing from the
                                // list being enumerated would throw.
                                var request = new FSArbMessages.FSArbTRDAdjustQtyREQ();
                                request.FutureInternalAcctId = group.FutureInternalAcctId;
                                request.StockInternalAcctId = group.StockInternalAcctId;
                                request.ArbitrageNo = group.ArbitrageNo;
                                // Every adjust request is sent with BatchSerialNo 0,
                                // ArbitrageStatus 2 and BSType 'S'.
                                request.BatchSerialNo = (Int64Field)0;
                                request.ExchID = group.ExchID;
                                request.BasketId = group.BasketId;
                                request.BasketName = group.BasketName;
                                request.FutureExchID = group.FutureExchID;
                                request.FutureStkID = group.FutureStkID;
                                request.ArbitrageStatus = (Int16Field)2;
                                request.OrderQty = (Int64Field)group.OrderQty;
                                request.convertQty = (Int32Field)group.ConvertQty;
                                request.BSType = 'S';
                                // Only sell lines are copied, and buy lines stay in the group for
                                // the order step. RegID is the stock account's main registration
                                // ID for the line's exchange, and the quantity sent is AdjustQty.
                                request.FSArbAdjustQtyDetailsGroup = new FSArbMessages.FSArbTRDAdjustQtyREQ.FSArbAdjustQtyDetails();
                                foreach (var row in group.DetailInfos)
                                {
                                    if (row.BSType == 'S')
                                    {
                                        request.FSArbAdjustQtyDetailsGroup.Items.Add(
                                            new FSArbMessages.FSArbTRDAdjustQtyREQ.FSArbAdjustQtyDetails.FSArbAdjustQtyDetailsItem
                                            {
                                                RegID = TradeCenter.TraCenter.GetAcctID(group.StockInternalAcctId).Account.GetMainRegIDByExchID(row.ExchID),
                                                ExchID = row.ExchID,
                                                StkID = row.StkID,
                                                OrderPrice = (DoubleField)row.OrderPrice,
                                                OrderQty = (Int64Field)row.AdjustQty
                                            }
                                        );
                                    }
                                }
                                // A group without sell lines sends no adjust request and keeps all
                                // its lines for the order step.
                                if (request.FSArbAdjustQtyDetailsGroup.Items.Count() > 0)
                                {
                                    try
                                    {
                                        // This call blocks the UI thread for up to 10 seconds. On
                                        // failure, the exception is logged and shown, no local
                                        // quantities change, and the arbitrage's buys are not sent.
                                        var response = ConnectionHelper.Request<FSArbMessages.FSArbTRDAdjustQtyANS>(BusinessCenter.ConnectionCenter, NorraBex.Service.ConstService.Trade, request, Timeout.Short);
                                        // After a reply, each booked sell is deducted locally from
                                        // the holding with the same StkId for this arbitrage.
                                        // Lines with no matching holding change nothing.
                                        var selecthold = this.ArbStockHolding.Where(p => p.ArbitrageNo == group.ArbitrageNo);
                                        var selectarb = this.ArbitragingList.FirstOrDefault(p => p.ArbitrageNo == group.ArbitrageNo);
                                        foreach (var detail in request.FSArbAdjustQtyDetailsGroup.Items)
                                        {
                                            if (selecthold != null && selectarb != null)
                                            {
                                                var currentHolding = selecthold.FirstOrDefault(p => p.StkId == detail.StkID);
                                                if (currentHolding != null)
                                                {
                                                    // Example: ShouldQty 600, CurrentQty 1000 and a
                                                    // booked sell of 300 leave 300 and 700.
                                                    currentHolding.ShouldQty = currentHolding.ShouldQty - (long)detail.OrderQty;
                                                    currentHolding.CurrentQty = currentHolding.CurrentQty - (long)detail.OrderQty;
                                                }
                                            }
                                        }

                                        // When every line of the group was a sell, the arbitrage
                                        // moves from status 0 to 2, or from any other value to 3,
                                        // and takes the reply's StkSellStatus. Groups that also
                                        // have buys keep their status until the order answers
                                        // arrive.
                                        if (request.FSArbAdjustQtyDetailsGroup.Items.Count() == group.DetailInfos.Count())
                                        {
                                            var selectArbitraging = this.ArbitragingList.FirstOrDefault(p => p.ArbitrageNo == group.ArbitrageNo);
                                            if (selectArbitraging != null)
                                            {
                                                selectArbitraging.ArbitrageStatus = selectArbitraging.ArbitrageStatus == 0 ? 2 : 3;
                                                selectArbitraging.StkSellStatus = (int)response.StkSellStatus;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The error is logged with the arbitrage number and then
                                        // shown to the user.
                                        LogHelper.LogErrMsg(ex, "期现套利调仓失败，套利号{0}", request.ArbitrageNo);
                                        MessageBox.Show(ex.Message, "期现套利", MessageBoxButton.OK, MessageBoxImage.Error);
                                        // Removing the group keeps its buy lines out of the order
                                        // requests built next.
                                        confirmStockList.Remove(group);
                                    }
                                    
                                }
                                
                            }
                        }
                        // proxyResult stays null unless GroupOrder returns, and that gates every
                        // post-order update at the end.
                        List<Tuple<OrderProxyInfo, FSArbMessages.FSArbTRDTradeOrderANS>> proxyResult = null;
                        List<FSArbMessages.FSArbTRDOrderREQ> requests = new List<FSArbMessages.FSArbTRDOrderREQ>();

                        // These two scratch lists are cleared for each group, and their items are
                        // added one by one into each request, so clearing them does not empty
                        // requests already built.
                        List<FSArbMessages.FSArbTRDOrderREQ.FSArbOrderDetails.FSArbOrderDetailsItem> arbOrderDetailsGroup = new List<FSArbMessages.FSArbTRDOrderREQ.FSArbOrderDetails.FSArbOrderDetailsItem>();
                        List<FSArbMessages.FSArbTRDOrderREQ.FSStockShouldQtyGroup.FSStockShouldQtyGroupItem> stockShouldQtyGroup = new List<FSArbMessages.FSArbTRDOrderREQ.FSStockShouldQtyGroup.FSStockShouldQtyGroupItem>();
                        
                        if (GlobalInfo.IsAdjustOnly == 'Y')
                        {
                            foreach (var group in confirmStockList)
                            {
                                // In adjust-only mode, sells were already booked above, so only
                                // groups with buy lines produce order requests. A group whose
                                // adjust failed was dropped above.
                                if (group.DetailInfos.Count(x => x.BSType == 'B') > 0)
                                {
                                    arbOrderDetailsGroup.Clear(); stockShouldQtyGroup.Clear();
                                    //买
                                    foreach (var confirmItem in group.DetailInfos.Where(x => x.BSType == 'B'))
                                    {
                                        arbOrderDetailsGroup.Add(new FSArbMessages.FSArbTRDOrderREQ.FSArbOrderDetails.FSArbOrderDetailsItem()
                                        {
                                            StkID = confirmItem.StkID,
                                            BSType = 'B',
                                            ExchID = confirmItem.ExchID,
                                            OrderQty = confirmItem.AdjustQty,
                                            OrderPrice = (DoubleField)confirmItem.OrderPrice,
                                        });

                                        // In adjust-only mode, a ShouldQty entry is sent only for
                                        // buy lines with a positive target.
                                        if (confirmItem.ShouldQty > 0)
                                        {
                                            stockShouldQtyGroup.Add(new FSArbMessages.FSArbTRDOrderREQ.FSStockShouldQtyGroup.FSStockShouldQtyGroupItem()
                                            {
                                                StkID = confirmItem.StkID,
                                                ShouldQty = confirmItem.ShouldQty,
                                                ExchID = confirmItem.ExchID
                                            });
                                        }
                                    }

                                    // Both modes fill the request header the same way: OrderFlag
                                    // 'N', ArbitrageStatus 2, UpdateFlag char 1, Channel 'E' and
                                    // Source 'C', with accounts, arbitrage number, basket and
                                    // future code taken from the group.
                                    var FSArbTRDOrder = new FSArbMessages.FSArbTRDOrderREQ();
                                    FSArbTRDOrder.FutureInternalAcctId = (Int64Field)group.FutureInternalAcctId;
                                    FSArbTRDOrder.StockInternalAcctId = (Int64Field)group.StockInternalAcctId;
                                    FSArbTRDOrder.ArbitrageNo = (Int32Field)group.ArbitrageNo;
                                    FSArbTRDOrder.OrderFlag = (CharField)'N';
                                    FSArbTRDOrder.ArbitrageStatus = (Int16Field)2;
                                    FSArbTRDOrder.BasketId = (StringField)group.BasketId;
                                    FSArbTRDOrder.FutureStkID = (StringField)group.FutureStkID;
                                    FSArbTRDOrder.BasketName = (StringField)group.BasketName;
                                    FSArbTRDOrder.UpdateFlag = (CharField)(char)1;
                                    FSArbTRDOrder.Channel = (CharField)'E';
                                    FSArbTRDOrder.Source = (CharField)'C';

                                    FSArbTRDOrder.FSArbOrderDetailsGroup = new FSArbMessages.FSArbTRDOrderREQ.FSArbOrderDetails();
                                    FSArbTRDOrder.FSStockShouldQtyGroupGroup = new FSArbMessages.FSArbTRDOrderREQ.FSStockShouldQtyGroup();
                                    if (arbOrderDetailsGroup.Count != 0)
                                    {
                                        foreach (var multiItem in arbOrderDetailsGroup)
                                        {
                                            FSArbTRDOrder.FSArbOrderDetailsGroup.Items.Add(multiItem);
                                        }
                                        
                                        if (stockShouldQtyGroup != null && stockShouldQtyGroup.Count > 0)
                                        {
                                            foreach (var multiItem in stockShouldQtyGroup)
                                            {
                                                FSArbTRDOrder.FSStockShouldQtyGroupGroup.Items.Add(multiItem);
                                            }
                                        }
                                        // Only groups with at least one buy line reach this point,
                                        // so each of them adds one request.
                                        requests.Add(FSArbTRDOrder);
                                    }

                                }
                            }
                        }
                        else
                        {
                            foreach (var group in confirmStockList)
                            {
                                // Outside adjust-only mode, a group yields a request when it has a
                                // buy line or a sell line with a positive SellQty. Sell lines
                                // whose SellQty is 0 or less are left out.
                                if (group.DetailInfos.Count(x => x.BSType == 'B' || (x.BSType == 'S' && x.SellQty > 0)) > 0)
                                {
                                    arbOrderDetailsGroup.Clear(); stockShouldQtyGroup.Clear();
                                    foreach (var confirmItem in group.DetailInfos.Where(x => x.BSType == 'B' || (x.BSType == 'S' && x.SellQty > 0)))
                                    {
                                        arbOrderDetailsGroup.Add(new FSArbMessages.FSArbTRDOrderREQ.FSArbOrderDetails.FSArbOrderDetailsItem()
                                        {
                                            StkID = confirmItem.StkID,
                                            BSType = confirmItem.BSType,
                                            ExchID = confirmItem.ExchID,
                                            OrderQty = confirmItem.AdjustQty,
                                            OrderPrice = (DoubleField)confirmItem.OrderPrice,
                                        });
                                        // Unlike adjust-only mode, a ShouldQty entry is sent for
                                        // every selected line, including held stocks outside the
                                        // basket whose ShouldQty was left unset.
                                        stockShouldQtyGroup.Add(new FSArbMessages.FSArbTRDOrderREQ.FSStockShouldQtyGroup.FSStockShouldQtyGroupItem()
                                        {
                                            StkID = confirmItem.StkID,
                                            ShouldQty = confirmItem.ShouldQty,
                                            ExchID = confirmItem.ExchID
                                        });
                                    }

                                    FSArbMessages.FSArbTRDOrderREQ FSArbTRDOrder = new FSArbMessages.FSArbTRDOrderREQ();
                                    FSArbTRDOrder.FutureInternalAcctId = (Int64Field)group.FutureInternalAcctId;
                                    FSArbTRDOrder.StockInternalAcctId = (Int64Field)group.StockInternalAcctId;
                                    FSArbTRDOrder.ArbitrageNo = (Int32Field)group.ArbitrageNo;
                                    FSArbTRDOrder.OrderFlag = (CharField)'N';
                                    FSArbTRDOrder.ArbitrageStatus = (Int16Field)2;
                                    FSArbTRDOrder.BasketId = (StringField)group.BasketId;
                                    FSArbTRDOrder.FutureStkID = (StringField)group.FutureStkID;
                                    FSArbTRDOrder.BasketName = (StringField)group.BasketName;
                                    FSArbTRDOrder.UpdateFlag = (CharField)(char)1;
                                    FSArbTRDOrder.Channel = (CharField)'E';
                                    FSArbTRDOrder.Source = (CharField)'C';
                                    FSArbTRDOrder.FSArbOrderDetailsGroup = new FSArbMessages.FSArbTRDOrderREQ.FSArbOrderDetails();
                                    FSArbTRDOrder.FSStockShouldQtyGroupGroup = new FSArbMessages.FSArbTRDOrderREQ.FSStockShouldQtyGroup();

                                    // A request is added only when it has at least one order line.
                                    if (arbOrderDetailsGroup.Count != 0)
                                    {
                                        foreach (var multiItem in arbOrderDetailsGroup)
                                        {
                                            FSArbTRDOrder.FSArbOrderDetailsGroup.Items.Add(multiItem);
                                        }
                                        if (stockShouldQtyGroup != null && stockShouldQtyGroup.Count > 0)
                                        {
                                            foreach (var multiItem in stockShouldQtyGroup)
                                            {
                                                FSArbTRDOrder.FSStockShouldQtyGroupGroup.Items.Add(multiItem);
                                            }
                                        }
                                        requests.Add(FSArbTRDOrder);
                                    }

                                }
                            }
                        }

                        // An empty request list occurs in adjust-only mode when every remaining
                        // group had only sell lines, which were already booked, or when every
                        // group was dropped after a failed adjust.
                        if (requests.Count() == 0)
                        {
                            return;
                        }
                        
                        try
                        {
                            // All requests go out in one GroupOrder call with order type T. It
                            // returns pairs of an order proxy and its answer, which drive the
                            // updates below.
                            proxyResult = Managaer.GroupOrder(requests,OrderTypeInfo.T);
                        }
                        catch (RequestException ex)
                        {
                            // Error code "-1" is treated as a timeout. Statuses are reset, and the
                            // requests are refilled so the UI reflects orders that may or may not
                            // have been placed. Other request errors are shown to the user.
                            if (ex.ErrorCode == "-1")
                            {
                                // On this path, every request's arbitrage is set back to status 2
                                // and its stock buy and sell status to 0 before the refill runs.
                                SetArbitrageStatus(requests, 2);
                                SetStockBuySellStatus(requests, true, 0);
                                RequestTimeoutReFill(requests, true);
                                MessageBox.Show(ex.Message, "期现套利", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            else
                            {
                                // Other request errors are logged and shown. proxyResult stays
                                // null, so no local state changes follow.
                                LogHelper.LogErrMsg(ex, "期现套利调仓失败");
                                MessageBox.Show(ex.Message, "期现套利", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Any other exception is shown without logging and also leaves
                            // proxyResult null.
                            MessageBox.Show(ex.Message, "创建下单代理失败", MessageBoxButton.OK, MessageBoxImage.Error);
                        }

                        // Everything below runs only after a non-empty result. The check marks are
                        // cleared so that the next run starts from a new selection.
                        if (proxyResult != null && proxyResult.Count > 0)
                        {
                            if (checkArb.Count > 0)
                            {
                                // 重置状态
                                checkArb.ForEach(p => { p.IsChecked = false; });
                            }

                            foreach (var request in requests)
                            {
                                // stockHolding is a deferred Where over ArbStockHolding, so each
                                // FirstOrDefault reads the collection again and sees holdings
                                // added later in this loop.
                                var stockHolding = this.ArbStockHolding.Where(p => p.ArbitrageNo == (int)request.ArbitrageNo);
                                var arbInfo = this.ArbitragingList.FirstOrDefault(p => p.ArbitrageNo == (int)request.ArbitrageNo);
                                if (stockHolding != null && arbInfo != null)
                                {
                                    foreach (var group in request.FSStockShouldQtyGroupGroup.Items)
                                    {
                                        var found = stockHolding.FirstOrDefault(p => p.StkId == group.StkID);
                                        if (found != null)
                                        {
                                            // The holding's ShouldQty is overwritten with the
                                            // target that was sent in the request.
                                            found.ShouldQty = group.ShouldQty;
                                        }
                                        else
                                        {
                                            stockHolding.ToList().Add(new FSArbStockHolding { ExchId = (char)group.ExchID, StkId = group.StkID, ShouldQty = group.ShouldQty, });
                                        }

                                        if (arbInfo.StockHolding != null)
                                        {
                                            // The arbitrage's own StockHolding list is updated the
                                            // same way, by StkId.
                                            var foundone = arbInfo.StockHolding.FirstOrDefault(p => p.StkId == group.StkID);
                                            if (foundone != null)
                                            {
                                                foundone.ShouldQty = group.ShouldQty;
                                            }
                                            else
                                            {
                                                // A stock with no entry yet gets one new
                                                // FSArbStockHolding. The object is added to both the
                                                // window's ArbStockHolding and the arbitrage's
                                                // StockHolding, so both lists share it.
                                                FSArbStockHolding newStock = new FSArbStockHolding
                                                {
                                                    ArbitrageNo = (int)request.ArbitrageNo,
                                                    ExchId = (char)group.ExchID,
                                                    StkId = group.StkID,
                                                    ShouldQty = group.ShouldQty,
                                                };
                                                this.ArbStockHolding.Add(newStock);
                                                arbInfo.StockHolding.Add(newStock);
                                            }
                                        }
                                    }
                                }

                            }
                            //下单代理结果
                            foreach (var item in proxyResult)
                            {
                                // Each answer selects its proxy in the proxy tab, so after the
                                // loop the last proxy in proxyResult stays selected. It shows only
                                // running entries when the window's IsChecked is set, and it is
                                // filled using WithdrawTimeout.
                                IsProxyItemTabSelected = true;
                                this.SelectedOrderProxy = item.Item1;
                                this.SelectedOrderProxy.IsOnlyShowRunning = this.IsChecked;
                                this.SelectedOrderProxy.AutoFillBySetting(WithdrawTimeout);
                                OrderInfoVisible = Visibility.Visible;
                                FSArbMessages.FSArbTRDTradeOrderANS ans = item.Item2;
                                // The answer's arbitrage is set to status 2 with the sell and buy
                                // statuses from the answer. An unknown arbitrage number is skipped
                                // here, but its batch serial is still recorded below.
                                var current = this.ArbitragingList.FirstOrDefault(p => p.ArbitrageNo == (int)ans.ArbitrageNo);
                                if (current != null)
                                {
                                    current.ArbitrageStatus = 2;
                                    current.StkSellStatus = (int)ans.StkSellStatus;
                                    current.StkBuyStatus = (int)ans.StkBuyStatus;
                                }
                                // One batch serial entry is appended per answer, with no duplicate
                                // check.
                                this.BatchSerialList.Add(new FSArbBatchSerialNo
                                {
                                    ArbitragingNo = (int)ans.ArbitrageNo,
                                    BatchSerialNo = (long)ans.BatchSerialNo
                                });
                            }
                            // Both availability flags are cleared after any successful order,
                            // whatever rows were involved.
                            this.IsStockAvailable = false;
                            this.IsFutureAvailable = false;

                        }

                    }
                });

                return new ControlCommand(execute, null, false, "");
            }
        }
	}
}
