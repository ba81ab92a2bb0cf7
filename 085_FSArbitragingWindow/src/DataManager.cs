/*
 * Holds the shared, bindable state of futures–spot arbitrage orders in static
 * ObservableCollections: the order list, per-order stock and future holdings, and a map from batch
 * serial number to order number. The static constructor fills everything once through
 * GetArbitraging, which replaces each collection from one unfiltered query. GetArbitrageAfterKnock
 * and UpdateArbitrageAfterMerge later query a single order and merge the answer in place with
 * AddOrUpdate, marshalling list changes through CommonDispatcher.Dispatcher.Invoke. Holdings must
 * always be loaded before orders, because CreateArbitrages reads ArbStockHolding and
 * ArbFutureHolding to compute cost and to copy each order's holding snapshot. GetGroupProxyData
 * builds order proxy groups from the answer kept by the last full load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.Business;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using static Cubic.GlobalInfo.RequestCenter;
using Cubic.Trade;
using QUABETRO;
using FSArbMessages;
using Protocol;
using FSArbitragingWindow;


namespace FSArbitragingWindow
{
    /// <summary>
    /// Every member is static, so all windows that use these collections see and change the same
    /// data.
    /// </summary>
    public class DataManager
    {
        public static ObservableCollection<FSArbitraging> ArbitragingList { get; set; }
        public static ObservableCollection<FSArbStockHolding> ArbStockHolding { get; set; }
        public static ObservableCollection<FSArbFutureHolding> ArbFutureHolding { get; set; }
        /// <summary>
        /// Caches which order each batch serial number belongs to, so GetArbitrageAfterKnock can
        /// answer without a server request for batches it has already seen.
        /// </summary>
        public static ObservableCollection<FSArbBatchSerialNo> BatchSerialNo { get; set; }


        /// <summary>
        /// Last answer from the full load in GetArbitraging; GetGroupProxyData reads it, so it
        /// reflects the state at that load and not any later merge.
        /// </summary>
        private static QRYFSArbInfoANS ans;

        /// <summary>
        /// Runs on first access; the collections are created before GetArbitraging because that
        /// method clears and fills them, and if its request throws they stay empty.
        /// </summary>
        static DataManager()

        {
            ArbitragingList = new ObservableCollection<FSArbitraging>();
            ArbStockHolding = new ObservableCollection<FSArbStockHolding>();
            ArbFutureHolding = new ObservableCollection<FSArbFutureHolding>();
            BatchSerialNo = new ObservableCollection<FSArbBatchSerialNo>();
            GetArbitraging();
        }

        /// <summary>
        /// Resolves a batch serial number to its order's number, status and basket name. A cached
        /// batch is read straight from ArbitragingList; otherwise the server is queried by batch
        /// serial. When isArbitrageExisted is false the order and its holdings are also merged into
        /// the lists. On any failure the returned object keeps its default values.
        /// </summary>
        internal static RestoreArbitrageInfo GetArbitrageAfterKnock(long batchSerialNo,bool isArbitrageExisted)
        {
            RestoreArbitrageInfo rai = new RestoreArbitrageInfo();
            try
            {
                if (BatchSerialNo.Any(p => p.BatchSerialNo == batchSerialNo))
                {
                    // Example: if BatchSerialNo holds {BatchSerialNo 9001, ArbitragingNo 12}, then
                    // 9001 resolves to order 12 and the three result fields come from that order's
                    // list entry.
                    int arbNo = BatchSerialNo.FirstOrDefault(p => p.BatchSerialNo == batchSerialNo).ArbitragingNo;
                    FSArbitraging arb = ArbitragingList.FirstOrDefault(p => p.ArbitrageNo == arbNo);

                    rai.ArbitrageNo = arb.ArbitrageNo;
                    rai.ArbitrageStatus =(short) arb.ArbitrageStatus;
                    rai.BasketName = arb.BasketName;
                    return rai;
                }

                QRYFSArbInfoREQ req = new QRYFSArbInfoREQ();
                req.BatchSerialNo = batchSerialNo;

                QRYFSArbInfoANS responese = Cubic.GlobalInfo.RequestCenter.ReqCenter.Request(req, Timeout.Short) as QRYFSArbInfoANS;

                // Success needs a non-null answer, a non-null ErrorMessage and an ErrCode equal to
                // SUCCESS; anything else goes to the else branch.
                if (responese != null && responese.ErrorMessage != null && responese.ErrorMessage.ErrCode == ErrorMessages.SUCCESS)
                {
                    if(responese.FSArbitragingInfosGroup!=null)
                    {
                        // Only the first order in the answer supplies the result and decides which
                        // batch serials are cached below.
                        var arbitrage = responese.FSArbitragingInfosGroup.Items.FirstOrDefault();
                        if(arbitrage!=null)
                        {
                            rai.ArbitrageNo =arbitrage.ArbitrageNo;
                            rai.ArbitrageStatus = (short)arbitrage.ArbitrageStatus;
                            rai.BasketName = arbitrage.BasketName;

                            // When the caller says the order already exists, the lists are left
                            // alone and only the result and the batch cache are filled.
                            if (!isArbitrageExisted)
                            {
                                // Invoke is synchronous, so the order list and holdings are
                                // updated before the batch cache below and before the method
                                // returns; collections bound to the UI are changed on the
                                // dispatcher thread.
                                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                                {
                                    if (ArbitragingList == null)
                                    {
                                        ArbitragingList = new ObservableCollection<FSArbitraging>();
                                    }

                                    // CreateArbitrages can drop orders (accounts not logged in, or
                                    // status 0 created on an earlier day), so this may yield
                                    // nothing to insert.
                                    var arbs = CreateArbitrages(responese.FSArbitragingInfosGroup);

                                    foreach (var item in arbs)
                                    {
                                        if (!ArbitragingList.Any(p => p.ArbitrageNo == item.ArbitrageNo))
                                        {
                                            // Inserting at index 0 puts newly seen orders at the
                                            // top; an order number already in the list is skipped.
                                            ArbitragingList.Insert(0, item);
                                        }
                                    }

                                    // UpdateArbitrage merges the holdings and then rebuilds the
                                    // orders through AddOrUpdate, replacing the entry just
                                    // inserted with one whose cost and snapshots use the freshly
                                    // merged holdings.
                                    UpdateArbitrage(responese, arbitrage.ArbitrageNo);
                                }), new object[0]);
                            }

                            // Adds only uncached batch serials that belong to the resolved order,
                            // so later lookups of any batch of that order hit the cache; this runs
                            // on the calling thread, not the dispatcher.
                            if (responese.FSArbBatchSerialNoGroupGroup != null)
                            {
                                foreach (var item in responese.FSArbBatchSerialNoGroupGroup)
                                {
                                    if (!BatchSerialNo.Any(p => p.BatchSerialNo == item.BatchSerialNo))
                                    {
                                        if (item.ArbitrageNo == arbitrage.ArbitrageNo)
                                        {
                                            BatchSerialNo.Add(new FSArbBatchSerialNo()
                                            {
                                                ArbitragingNo = item.ArbitrageNo,
                                                BatchSerialNo = item.BatchSerialNo
                                            });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The error is logged and a warning box is shown; the caller gets the
                    // default-valued result.
                    GlobalInfo.PlatformProxy.LogErrMsg(responese.ErrorMessage.ErrMsg, "获取期现套利单异常");
                    MessageBox.Show("获取期现套利单异常", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception e)
            {
                GlobalInfo.PlatformProxy.LogErrMsg(e, "获取期现套利单异常");
                MessageBox.Show("获取期现套利单异常", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            return rai;
        }

        /// <summary>
        /// After several orders are merged, the one with the largest number is kept. Example: [5,
        /// 9, 7] queries order 9, removes 5 and 7 locally and merges 9's new data. An empty list
        /// makes Max throw InvalidOperationException, which the catch logs and reports.
        /// </summary>
        internal static void UpdateArbitrageAfterMerge(List<int> arbitrageNoList)
        {
            try
            {  
                int maxArbNo = arbitrageNoList.Max();

                QRYFSArbInfoREQ req = new QRYFSArbInfoREQ();
                req.ArbitrageNo = maxArbNo;

                QRYFSArbInfoANS responese = Cubic.GlobalInfo.RequestCenter.ReqCenter.Request(req, Timeout.Short) as QRYFSArbInfoANS;

                if (responese != null && responese.ErrorMessage != null && responese.ErrorMessage.ErrCode == ErrorMessages.SUCCESS)
                {
                    CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                    {
                        // Removal runs before the merge so the absorbed orders and their holdings
                        // disappear before the surviving order's updated entry is written.
                        RemoveMergedArbitrages(arbitrageNoList);       

                        UpdateArbitrage(responese, maxArbNo);
                    }), new object[0]);
                }
                else
                {
                    GlobalInfo.PlatformProxy.LogErrMsg(responese.ErrorMessage.ErrMsg, "获取期现套利单异常");
                    MessageBox.Show("获取期现套利单异常", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception e)
            {
                GlobalInfo.PlatformProxy.LogErrMsg(e, "获取期现套利单异常");
                MessageBox.Show("获取期现套利单异常", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }            
        }

        /// <summary>
        /// Recomputes the largest order number on its own and removes every other listed number
        /// from all four collections; rows of the surviving order are kept.
        /// </summary>
        private static void RemoveMergedArbitrages(List<int> arbitrageNoList)
        {
            int maxArbNo = arbitrageNoList.Max();

            var removedArbNoList = arbitrageNoList.Where(p => p != maxArbNo).ToList();

            if (ArbitragingList != null)
            {
                var arb = ArbitragingList.Where(p => removedArbNoList.Contains(p.ArbitrageNo)).ToList();

                RemoveCollection(ArbitragingList, arb);
            }

            if (ArbStockHolding != null)
            {
                var sh = ArbStockHolding.Where(p => removedArbNoList.Contains(p.ArbitrageNo)).ToList();
                RemoveCollection(ArbStockHolding, sh);
            }

            if (ArbFutureHolding != null)
            {
                var fh = ArbFutureHolding.Where(p => removedArbNoList.Contains(p.ArbitrageNo)).ToList();
                RemoveCollection(ArbFutureHolding, fh);
            }

            if (BatchSerialNo != null)
            {
                var bt = BatchSerialNo.Where(p => removedArbNoList.Contains(p.ArbitragingNo)).ToList();
                RemoveCollection(BatchSerialNo, bt);
            }

        }

        /// <summary>
        /// Merges a query answer into the shared collections. arbNo selects the one order whose
        /// StockHolding and FutureHolding snapshots are rebuilt here, sorted by StkId; other orders
        /// in the answer keep the unsorted snapshots made by CreateArbitrages. Exceptions are
        /// logged and passed on to the caller's handler.
        /// </summary>
        private static void UpdateArbitrage(QRYFSArbInfoANS response, int arbNo)
        {
            try
            {
                if (response != null)
                {
                    // Holdings are merged before the order list because CreateArbitrages computes
                    // cost and holding snapshots from them.
                    if (response.FSArbStockHoldingInfosGroup != null)
                    {
                        var stockHoldings = CreateStockHoldings(response.FSArbStockHoldingInfosGroup);

                        foreach (var item in stockHoldings)
                        {
                            // The key is exchange, stock and order number together, so the same
                            // stock held by two orders stays as two separate rows.
                            AddOrUpdate(ArbStockHolding, item, p => p.ExchId == item.ExchId && p.StkId == item.StkId && p.ArbitrageNo == item.ArbitrageNo);
                        }
                    }

                    if (response.FSArbFutureHoldingInfosGroup != null)
                    {
                        var futureHoldings = CreateFutureHoldings(response.FSArbFutureHoldingInfosGroup);

                        foreach (var item in futureHoldings)
                        {
                            AddOrUpdate(ArbFutureHolding, item, p => p.ExchId == item.ExchId && p.StkId == item.StkId && p.ArbitrageNo == item.ArbitrageNo);
                        }
                    }

                    #region ArbitrageList

                    if (response.FSArbitragingInfosGroup != null)
                    {
                        var arbs = CreateArbitrages(response.FSArbitragingInfosGroup);

                        foreach (var item in arbs)
                        {
                            // Replacing by order number keeps the entry's position in the list
                            // instead of moving it to the end.
                            AddOrUpdate(ArbitragingList, item, p => p.ArbitrageNo == item.ArbitrageNo);
                        }


                    }

                    // Refers to the entry just written by AddOrUpdate; it is null when
                    // CreateArbitrages filtered the order out, and then no snapshot is rebuilt.
                    var arb = ArbitragingList.FirstOrDefault(p => p.ArbitrageNo == arbNo);
                    #endregion

                    #region stockholding

                    if (response.FSArbStockHoldingInfosGroup != null)
                    {
                        if (arb != null)
                        {
                            // Sorted by StkId, whereas the snapshot from CreateArbitrages keeps
                            // collection order.
                            var target = ArbStockHolding.Where(p => p.ArbitrageNo == arbNo)
                                                        .OrderBy(p => p.StkId);

                            arb.StockHolding = new ObservableCollection<FSArbStockHolding>(target);
                        }
                    }
                    #endregion

                    #region futureholding
                    if (response.FSArbFutureHoldingInfosGroup != null)
                    {
                        if (arb != null)
                        {
                            var target = ArbFutureHolding.Where(p => p.ArbitrageNo == arbNo)
                                                         .OrderBy(p => p.StkId);

                            arb.FutureHolding = new ObservableCollection<FSArbFutureHolding>(target);
                        }
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                GlobalInfo.PlatformProxy.LogErrMsg(e, "获取期现套利单异常");
                // Rethrows after logging, so the caller's catch also shows its warning box.
                throw e;
            }

           
        }

        /// <summary>
        /// Removes each listed item from source by the list's own equality; items not present are
        /// ignored. Callers pass a list built with ToList, so source is not enumerated while it
        /// changes.
        /// </summary>
        private static void RemoveCollection<T>(IList<T> source, IList<T> removeCollection)
        {
            foreach (var item in removeCollection)
            {
                source.Remove(item);
            }
        }

        /// <summary>
        /// Replaces the first element matching the predicate at its current index, otherwise
        /// appends. Example: for [order 3, order 5], an item for order 5 replaces index 1, while an
        /// item for order 8 is added at the end. Replacing in place makes an ObservableCollection
        /// raise a single replace change.
        /// </summary>
        private static void AddOrUpdate<T>(IList<T> targeCollection, T addOrUpdateItem, Func<T, bool> itemExistedPredicate)
        {
            var existItem = targeCollection.FirstOrDefault(itemExistedPredicate);

            if (existItem != null)
            {
                var index = targeCollection.IndexOf(existItem);
                if (index > -1 && index < targeCollection.Count)
                {
                    targeCollection[index] = addOrUpdateItem;
                }
            }
            else
            {
                targeCollection.Add(addOrUpdateItem);
            }
        }


        /// <summary>
        /// Full reload: the request carries no batch serial or order number. Each collection is
        /// cleared and refilled only when its group is present in the answer, so a missing group
        /// leaves old contents. The order is holdings, then batch serials, then orders, because
        /// order building reads the holdings.
        /// </summary>
        internal static void GetArbitraging()
        {
            QRYFSArbInfoREQ req = new QRYFSArbInfoREQ();

            try
            {
                // A null answer, or one of another type (which the as cast turns into null),
                // changes nothing; a thrown request is logged, reported and leaves ans as it was.
                ans = Cubic.GlobalInfo.RequestCenter.ReqCenter.Request(req, Timeout.Short) as QRYFSArbInfoANS;
            }
            catch (Exception e)
            {

                GlobalInfo.PlatformProxy.LogErrMsg(e, "获取期现套利列表异常：{0}", e.ToString());
                MessageBox.Show("获取期现套利列表异常", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (ans != null)
            {
                if (ans.FSArbStockHoldingInfosGroup != null)
                {
                    ArbStockHolding.Clear();
                    var stockHoldins = CreateStockHoldings(ans.FSArbStockHoldingInfosGroup);

                    foreach (var item in stockHoldins)
                    {
                        ArbStockHolding.Add(item);
                    }
                }

                if (ans.FSArbFutureHoldingInfosGroup != null)
                {
                    ArbFutureHolding.Clear();
                    var futureHoldings = CreateFutureHoldings(ans.FSArbFutureHoldingInfosGroup);

                    foreach (var item in futureHoldings)
                    {
                        ArbFutureHolding.Add(item);
                    }
                }

                #region loadBatchSerialNo

                // Rebuilds the batch cache in full, without the order filter used by
                // GetArbitrageAfterKnock.
                if (ans.FSArbBatchSerialNoGroupGroup != null)
                {
                    BatchSerialNo.Clear();
                    foreach (var item in ans.FSArbBatchSerialNoGroupGroup)
                    {
                        BatchSerialNo.Add(new FSArbBatchSerialNo()
                        {
                            ArbitragingNo = item.ArbitrageNo,
                            BatchSerialNo = item.BatchSerialNo
                        });
                    }
                }  

                #endregion

                if (ans.FSArbitragingInfosGroup != null)
                {
                    ArbitragingList.Clear();
                    var arbs = CreateArbitrages(ans.FSArbitragingInfosGroup);

                    foreach (var item in arbs)
                    {
                        ArbitragingList.Add(item);
                    }
                }
            }
        }


        /// <summary>
        /// Copies each server stock holding into a bindable FSArbStockHolding field by field;
        /// ExchID and StkID map to ExchId and StkId.
        /// </summary>
        private static List<FSArbStockHolding> CreateStockHoldings(QRYFSArbInfoANS.FSArbStockHoldingInfos stockHoldingGroup)
        {
            List<FSArbStockHolding> buffer = new List<FSArbStockHolding>();

            foreach (var item in stockHoldingGroup)
            {
                buffer.Add(new FSArbStockHolding
                {
                    ArbitrageNo = item.ArbitrageNo,
                    ExchId = item.ExchID,
                    StkId = item.StkID,
                    BuyAmt = item.BuyAmt,
                    BuyQty = item.BuyQty,
                    CostPrice = item.CostPrice,
                    LastKnockTime = item.LastKnockTime,
                    RealizedIncome = item.RealizedIncome,
                    ReplaceCash = item.ReplaceCash,
                    SellAmt = item.SellAmt,
                    ShouldQty = item.ShouldQty,
                    StockInternalAcctId = item.StockInternalAcctId,
                    TodayBuyAmt = item.TodayBuyAmt,
                    TodayBuyQty = item.TodayBuyQty,
                    TodaySellAmt = item.TodaySellAmt,
                    TodaySellQty = item.TodaySellQty,
                    TotalBuyFee = item.TotalBuyFee,
                    TotalSellFee = item.TotalSellFee,
                    CurrentQty = item.CurrentQty
                });

            }
            return buffer;
        }

        /// <summary>
        /// Same copy for futures holdings; the server's CloseAmt is stored in SellAmt.
        /// </summary>
        private static List<FSArbFutureHolding> CreateFutureHoldings(QRYFSArbInfoANS.FSArbFutureHoldingInfos futureHoldingGroup)
        {
            List<FSArbFutureHolding> buffer = new List<FSArbFutureHolding>();

            foreach (var item in futureHoldingGroup)
            {
                buffer.Add(new FSArbFutureHolding
                {
                    ArbitrageNo = item.ArbitrageNo,
                    ExchId = item.ExchID,
                    StkId = item.StkID,
                    OpenAmt = item.OpenAmt,
                    OpenQty = item.OpenQty,
                    BSType = item.BSType,
                    CurrentQty =item.CurrentQty,
                    FutureCostPrice = item.FutureCostPrice,
                    LastKnockTime = item.LastKnockTime,
                    RealizedIncome = item.RealizedIncome,
                    SellAmt =item.CloseAmt,
                    CloseQty = item.CloseQty,
                    FutureInternalAcctId = item.FutureInternalAcctId,
                    TodayOpenAmt = item.TodayOpenAmt,
                    TodayOpenQty = item.TodayOpenQty,
                    TodayCloseAmt = item.TodayCloseAmt,
                    TodayCloseQty = item.TodayCloseQty,
                    TotalOpenFee = item.TotalOpenFee, 
                    TotalCloseFee = item.TotalCloseFee
                    
                });

            }
            return buffer;
        }

        /// <summary>
        /// Builds bindable orders. An order is kept only when both its stock and futures accounts
        /// are found in AccountCenter and pass IsLoginCheck, and an order with status 0 is dropped
        /// unless it was created on today's local date. For status below 4 the cost is computed
        /// from current holdings; otherwise the server's FactCost is used.
        /// </summary>
        private static List<FSArbitraging> CreateArbitrages(QRYFSArbInfoANS.FSArbitragingInfos arbInfoGroup)
        {
            List<FSArbitraging> buffer = new List<FSArbitraging>();

            foreach (var item in arbInfoGroup)
            {
                var sAccountInfo = AccountCenter.Instance.AccountInfos.FirstOrDefault(p => p.InternalAcctId == item.StockInternalAcctId);
                var fAccountInfo = AccountCenter.Instance.AccountInfos.FirstOrDefault(p => p.InternalAcctId == item.FutureInternalAcctId);

                if (sAccountInfo != null && sAccountInfo.IsLoginCheck && fAccountInfo != null && fAccountInfo.IsLoginCheck)
                {
                    DateTime createTime = DateTimeHelper.ToDateTime(item.CreateTime);

                    if (createTime.Date != DateTime.Now.Date && item.ArbitrageStatus == 0)
                    {
                        continue;
                    }

                    double cost = 0;

                    // Futures margin part: with fee type '0' each holding adds CurrentQty ×
                    // FutureCostPrice × ContractTimes × MarginRate, e.g. 2 × 4000 × 300 × 0.12 =
                    // 288000; any other type adds CurrentQty × MarginAmt, e.g. 2 × 150000 =
                    // 300000. With no symbol found the margin part stays 0.
                    if (item.ArbitrageStatus < 4)
                    {
                        // The quotation symbol is looked up by futures exchange id followed by
                        // futures stock id.
                        var symbol = QuotationCenter.QuotCenter.GetSymbol(item.FutureExchID + (string)item.FutureStkID);

                        if (symbol != null)
                        {
                            FCustMargin margin = FutureTradingFee.GetCustMargin(symbol.Code, symbol.ExchID, symbol.ProductID, symbol.ContractSerialNo, "SPEC");

                            if (margin.FeeType == '0')
                            {
                                cost = ArbFutureHolding.Where(p => p.ArbitrageNo == item.ArbitrageNo)
                                    .Sum(x => x.CurrentQty * x.FutureCostPrice * symbol.ContractTimes * margin.MarginRate);
                            }
                            else
                            {
                                cost = ArbFutureHolding.Where(p => p.ArbitrageNo == item.ArbitrageNo)
                                   .Sum(x => x.CurrentQty * margin.MarginAmt);
                            }
                        }

                        // Stock position value (CurrentQty × CostPrice), stock buy fees and
                        // futures open fees are always added, even when no symbol was found.
                        cost += ArbStockHolding.Where(p => p.ArbitrageNo == item.ArbitrageNo)
                                          .Sum(x => x.CurrentQty * x.CostPrice) +
                                ArbStockHolding.Where(p => p.ArbitrageNo == item.ArbitrageNo)
                                          .Sum(x => x.TotalBuyFee) +
                                ArbFutureHolding.Where(p => p.ArbitrageNo == item.ArbitrageNo)
                                          .Sum(x => x.TotalOpenFee);
                    }

                    buffer.Add(new FSArbitraging
                    {
                        IsChecked = false,
                        ArbitrageNo = item.ArbitrageNo,
                        ArbitrageType = item.ArbitrageType,
                        ArbitrageStatus = item.ArbitrageStatus,
                        BasketId = item.BasketId,
                        BasketName = item.BasketName,
                        CloseBeginTime = item.CloseBeginTime<=0?null: DateTimeHelper.ToDateTime(item.CloseBeginTime),
                        ConvertQty = item.convertQty,
                        CreateTime = item.CreateTime<=0?null: DateTimeHelper.ToDateTime(item.CreateTime),
                        ExchId = item.ExchID,
                        ExpectedAnnualIncomeRate = item.ExpectedAnnualIncomeRate,
                        ExpectedIncome = item.ExpectedIncome,
                        FutureExchId = item.FutureExchID,
                        FactAnnualIncomeRate = item.FactAnnualIncomeRate,
                        FactBuyAmt = item.FactBuyAmt,
                        FactSellAmt = item.FactSellAmt,
                        FactCloseAmt = item.FactCloseAmt,
                        FactFutureCloseFee = item.FactFutureCloseFee,
                        FactFutureOpenFee = item.FactFutureOpenFee,
                        FactIncome = item.FactIncome,
                        FactOpenAmt = item.FactOpenAmt,
                        FactReplaceCash = item.FactReplaceCash,
                        FactStkBuyFee = item.FactStkBuyFee,
                        FactStkSellFee = item.FactStkSellFee,
                        FactTotalFee = item.FactTotalFee,
                        FutCloseStatus = item.FutCloseStatus,
                        FutOpenStatus = item.FutOpenStatus,
                        FutureInternalAcctId = item.FutureInternalAcctId,
                        FutureStkId = item.FutureStkID,
                        OrderQty = item.OrderQty,
                        StkBuyStatus = item.StkBuyStatus,
                        StkSellStatus = item.StkSellStatus,
                        StockInternalAcctId = item.StockInternalAcctId,

                        StockAcctId = sAccountInfo.AcctID,
                        FutureAcctId = fAccountInfo.AcctID,
                        FactCost = item.ArbitrageStatus < 4 ? cost : item.FactCost,
                        StockHolding = new ObservableCollection<FSArbStockHolding>(ArbStockHolding.Where(p => p.ArbitrageNo == item.ArbitrageNo)),
                        FutureHolding = new ObservableCollection<FSArbFutureHolding>(ArbFutureHolding.Where(p => p.ArbitrageNo == item.ArbitrageNo))
                    });
                }
            }

            return buffer;
        }

        /// <summary>
        /// Groups order proxies by order number from the last full answer, so it skips the account
        /// and date filters of CreateArbitrages. Example: order 12 with batches 9001 and 9002
        /// yields one OrderProxyInfo built for 9001 holding two ArbitragingOrderProxyInfo entries.
        /// An exception while handling one order is swallowed, so that order ends with whatever
        /// entries were added before the failure.
        /// </summary>
        internal static ObservableCollection<OrderProxyInfo> GetGroupProxyData()
        {
            ObservableCollection<OrderProxyInfo> buffer = new ObservableCollection<OrderProxyInfo>();

            if (ans != null && ans.FSArbitragingInfosGroup != null)
            {
                foreach (var item in ans.FSArbitragingInfosGroup)
                {
                    try
                    {
                        var batchSerialNoList = ans.FSArbBatchSerialNoGroupGroup.Where(p => p.ArbitrageNo == item.ArbitrageNo).Select(p => p.BatchSerialNo);

                        if (batchSerialNoList != null)
                        {
                            foreach (long batchSerialNo in batchSerialNoList)
                            {
                                var bop = new BatchOrderProxyMgr();
                                // Each batch gets its own BatchOrderProxyMgr, reloaded from that
                                // batch serial number.
                                bop.ReloadInit(batchSerialNo, null, FillType.None, null);

                                if (bop != null)
                                {
                                    // The first batch of an order creates its group; later batches
                                    // of the same order are appended to that group.
                                    var target = buffer.FirstOrDefault(p => p.ArbitragingNo == item.ArbitrageNo);

                                    if (target != null)
                                    {
                                        target.OrderInfo.Add(new ArbitragingOrderProxyInfo(bop, item.BasketName, item.ArbitrageNo, item.ArbitrageStatus,batchSerialNo));
                                    }
                                    else
                                    {
                                        OrderProxyInfo proxyInfo = new OrderProxyInfo(batchSerialNo);
                                        proxyInfo.OrderInfo.Add(new ArbitragingOrderProxyInfo(bop, item.BasketName, item.ArbitrageNo, item.ArbitrageStatus,batchSerialNo));
                                        buffer.Add(proxyInfo);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            return buffer;
        }
    }
}
