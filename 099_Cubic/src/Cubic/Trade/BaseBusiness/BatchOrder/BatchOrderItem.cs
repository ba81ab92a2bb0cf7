/*
 * Rolls the order records of one combined order up into per-serial-number detail entries, then
 * sums their quantities, amounts, error text and status into this item. Records come in through
 * UpdateBatchOrderItem, which finds or creates the detail for the record's key, passes the record
 * to it and recomputes the totals. Placing orders runs as a cycle: SetFillOrderStatus, then
 * GetFillOrderItem, then a record update that calls CloseFillOrderOnTheRoad. While the in-transit
 * flag is set, IsCanFillOrder stays false, and the time the flag was set starts the automatic
 * withdraw interval. The detail list's ICollection SyncRoot is the lock for adding, repairing,
 * reconfiguring and enumerating details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Trade.BaseBusiness.BatchOrder.GroupOrder;
using Protocol;
namespace Cubic.Trade.BaseBusiness.BatchOrder
{
    /// <summary>
    /// 合并交易
    /// </summary>
    public class BatchOrderItem : BatchOrderItemBase
    {
        /// <summary>
        /// One entry per OrigSerialNo, kept in insertion order. The last entry supplies
        /// LastOrderPrice, and the last entry with a non-blank ErrorMsg supplies ErrorMsg.
        /// </summary>
        private List<BatchOrderItemDetail> batchOrderItemDetails = new List<BatchOrderItemDetail>();
        /// <summary>
        /// Assigns no symbol, account or config. IsOverWithdrawInterval dereferences AccountInfo
        /// and MyBatchOrderConfig, so those must be set before it is read.
        /// </summary>
        public BatchOrderItem() { }

        public BatchOrderItem(SymbolBase mySymbol, AccountInfo myAccountInfo, char myBsType, char myOcFlag, string myOrderTypeFlag, string myOrderTypeDetailFlag, BatchOrderConfig batchOrderConfig)
        {
            // Only the symbol, account and config are checked, each throwing a plain Exception.
            // The side, open/close flag and order type flags are stored unchecked.
            if (mySymbol == null) throw new Exception(string.Format("证券信息为空"));
            if (myAccountInfo == null) throw new Exception("账号信息为空");
            if (batchOrderConfig == null) throw new Exception("无效的配置信息");
            Symbol = mySymbol;
            AccountInfo = myAccountInfo;
            BSType = myBsType;
            OCFlag = myOcFlag;
            OrderTypeFlag = myOrderTypeFlag;
            OrderTypeDetailFlag = myOrderTypeDetailFlag;
            MyBatchOrderConfig = batchOrderConfig;

        }

        public BatchOrderItem(SymbolBase mySymbol, AccountInfo myAccountInfo, char myBsType, char myOcFlag, string myOrderTypeFlag, string myOrderTypeDetailFlag, BatchOrderConfig batchOrderConfig, long orderQty)
            : this(mySymbol, myAccountInfo, myBsType, myOcFlag, myOrderTypeFlag, myOrderTypeDetailFlag, batchOrderConfig)
        {
            // Seeds the target quantity. UpdateOrderInfos only raises it: constructed with 1000
            // while the details sum to 800, OrderQty stays 1000 and TotalDiffQty is 1000 minus the
            // knocked quantity.
            OrderQty = orderQty;
        }

        /// <summary>
        /// 所有合单交易明细
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<BatchOrderItemDetail> AllBatchOrderItemDetails
        {
            // Copies the list with ToList, so the returned collection does not change when details
            // are added later.
            get { return new System.Collections.ObjectModel.ReadOnlyCollection<BatchOrderItemDetail>(batchOrderItemDetails.ToList()); }
        }

        /// <summary>
        /// 是否能成交
        /// </summary>
        public bool IsCanFillOrder
        {
            get
            {
                // An empty list gives false. Otherwise it is true only when some detail can fill
                // and no fill request is in transit.
                if (batchOrderItemDetails.Count > 0)
                {
                    if (batchOrderItemDetails.Any(x => x.IsCanFillOrder))
                    {
                        return !FillOrderOnTheRoad;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 是否能撤单
        /// </summary>
        public bool IsCanWithdraw
        {
            // False for an empty list.
            get { return batchOrderItemDetails.Any(x => x.IsCanWithdraw); }
        }

        /// <summary>
        /// 是否超过撤单的时间间隔
        /// </summary>
        public bool IsOverWithdrawInterval
        {
            get
            {
                bool isCanAutoWithdraw = false;
                // The account attribute 'C' is checked first and uses the O intervals, the same
                // ones used for options; otherwise the symbol type picks the pair. Config values
                // are seconds and are multiplied by 1000 to compare with elapsed milliseconds.
                // Example: a stock buy with SBuyWithdrawInterval 30, filled 31 s ago, gives 31000
                // > 30000, so true. A BSType other than 'B' or 'S', or an unmatched symbol type,
                // gives false.
                if (AccountInfo.AcctAttribute == 'C')
                {
                    if (BSType == 'B')
                    {
                        // If LastFillOrderTime was never set it is DateTime.MinValue, so the
                        // elapsed time is huge and the test passes.
                        isCanAutoWithdraw = (DateTimeHelper.Now - LastFillOrderTime).TotalMilliseconds > MyBatchOrderConfig.OBuyWithdrawInterval * 1000;
                    }
                    else if (BSType == 'S')
                    {
                        isCanAutoWithdraw = (DateTimeHelper.Now - LastFillOrderTime).TotalMilliseconds > MyBatchOrderConfig.OSellWithdrawInterval * 1000;
                    }
                }
                else if (Symbol.SymbolType == SymbolType.Stock)
                {
                    //股票
                    if (BSType == 'B')
                    {
                        isCanAutoWithdraw = (DateTimeHelper.Now - LastFillOrderTime).TotalMilliseconds > MyBatchOrderConfig.SBuyWithdrawInterval * 1000;
                    }
                    else if (BSType == 'S')
                    {
                        isCanAutoWithdraw = (DateTimeHelper.Now - LastFillOrderTime).TotalMilliseconds > MyBatchOrderConfig.SSellWithdrawInterval * 1000;
                    }
                }
                else if (Symbol.SymbolType == SymbolType.Future)
                {
                    //期货
                    if (BSType == 'B')
                    {
                        isCanAutoWithdraw = (DateTimeHelper.Now - LastFillOrderTime).TotalMilliseconds > MyBatchOrderConfig.FBuyWithdrawInterval * 1000;
                    }
                    else if (BSType == 'S')
                    {
                        isCanAutoWithdraw = (DateTimeHelper.Now - LastFillOrderTime).TotalMilliseconds > MyBatchOrderConfig.FSellWithdrawInterval * 1000;
                    }
                }
                else if (Symbol.SymbolType == SymbolType.Option)
                {
                    //期权
                    if (BSType == 'B')
                    {
                        isCanAutoWithdraw = (DateTimeHelper.Now - LastFillOrderTime).TotalMilliseconds > MyBatchOrderConfig.OBuyWithdrawInterval * 1000;
                    }
                    else if (BSType == 'S')
                    {
                        isCanAutoWithdraw = (DateTimeHelper.Now - LastFillOrderTime).TotalMilliseconds > MyBatchOrderConfig.OSellWithdrawInterval * 1000;
                    }
                }
                return isCanAutoWithdraw;
            }
        }

        /// <summary>
        /// 是否能自动撤单
        /// </summary>
        public bool IsCanAutoWithdraw
        {
            // Needs both a detail asking for auto withdraw and the side/type interval having
            // elapsed since the last fill request.
            get { return batchOrderItemDetails.Any(x => x.IsCanAutoWithdraw) && IsOverWithdrawInterval; }
        }

        /// <summary>
        /// 最后成交交易时间
        /// </summary>
        public DateTime LastFillOrderTime { get; set; }

        /// <summary>
        /// 预估委托价格
        /// </summary>
        public double EstimateOrderPrice
        {
            // The price comes from the base GetPrice, sized by the quantity not yet knocked.
            get { return GetPrice(TotalUnKnockQty); }
        }

        public override void SetBatchOrderConfig(BatchOrderConfig config)
        {

            // Each detail gets the new config under the list lock before the base implementation
            // receives it.
            lock (((System.Collections.ICollection)batchOrderItemDetails).SyncRoot)
            {
                foreach (var item in batchOrderItemDetails)
                {
                    item.SetBatchOrderConfig(config);
                }
            }
            base.SetBatchOrderConfig(config);
        }

        /// <summary>
        /// 添加批量记录
        /// </summary>
        /// <param name="origSerialNo"></param>
        /// <returns></returns>
        public BatchOrderItemDetail AddBatchOrderOrigSerialNo(long origSerialNo)
        {
            // Find-or-create. A repeated serial number returns the existing entry untouched. A new
            // entry takes the current MyBatchOrderConfig and triggers a recompute of the totals,
            // still inside the lock.
            BatchOrderItemDetail item = null;
            lock (((System.Collections.ICollection)batchOrderItemDetails).SyncRoot)
            {
                item = batchOrderItemDetails.FirstOrDefault(x => x.OrigSerialNo == origSerialNo);
                if (item == null)
                {
                    item = new BatchOrderItemDetail(origSerialNo, MyBatchOrderConfig);
                    batchOrderItemDetails.Add(item);
                    UpdateOrderInfos();
                }
            }
            return item;
        }

        /// <summary>
        /// 修复普通交易记录
        /// </summary>
        public void RepairOrigRecord()
        {
            // Details are repaired and the totals recomputed under the lock.
            lock (((System.Collections.ICollection)batchOrderItemDetails).SyncRoot)
            {
                foreach (var item in batchOrderItemDetails)
                {
                    // Every detail is repaired before the totals are recomputed, so the sums
                    // reflect the repaired records.
                    item.RepairOrigRecord();
                }
                UpdateOrderInfos();
            }
        }

        /// <summary>
        /// 更新批量信息
        /// </summary>
        private void UpdateOrderInfos()
        {
            // An empty list leaves every total and status as it was. Because
            // UpdateBatchOrderStatus uses All, it must not run on an empty list, where All would
            // be true.
            if (batchOrderItemDetails != null && batchOrderItemDetails.Count > 0)
            {
                // Example: details with OrderQty 300 and 200, knocked 250 and 100, and OrderQty
                // previously 400. OrderQty becomes 500 and TotalDiffQty is 500 − 350 = 150.
                var orderQty = batchOrderItemDetails.Sum(x => x.OrderQty);
                if (orderQty > OrderQty) OrderQty = orderQty;
                TotalWithdrawQty = batchOrderItemDetails.Sum(x => x.TotalWithdrawQty);
                TotalKnockQty = batchOrderItemDetails.Sum(x => x.TotalKnockQty);
                TotalKnockAmt = batchOrderItemDetails.Sum(x => x.TotalKnockAmt);
                TotalCommission = batchOrderItemDetails.Sum(x => x.TotalCommission);
                TotalUnKnockQty = batchOrderItemDetails.Sum(x => x.TotalUnKnockQty);
                TotalDiffQty = OrderQty - TotalKnockQty;
                LastOrderPrice = batchOrderItemDetails.Last().LastOrderPrice;
                SetErrorMsg();
                UpdateBatchOrderStatus();
            }
        }

        private void SetErrorMsg()
        {
            //取最后一个错误信息
            var recordErrors = batchOrderItemDetails.Where(x => !string.IsNullOrWhiteSpace(x.ErrorMsg)).ToList();
            // Taking the last non-blank message lets a newer error replace an older one. When no
            // detail reports an error, ErrorMsg is reset to empty.
            if (recordErrors.Count > 0)
            {
                ErrorMsg = recordErrors.Last().ErrorMsg;
            }
            else
            {
                ErrorMsg = "";
            }
        }

        private void UpdateBatchOrderStatus()
        {
            // When every detail is completed, only IsCompleted is set and BatchStatus is left
            // untouched. Otherwise any OrderFail wins; next come unanimous WithDrawFinished,
            // OrderFinished or Completed; any other mix, for example one OrderFinished and one
            // WithDrawFinished, gives Execute.
            if (batchOrderItemDetails.All(x => x.IsCompleted))
            {
                IsCompleted = true;
            }
            else
            {
                if (batchOrderItemDetails.Any(x => x.BatchStatus == BatchOrderStatus.OrderFail))
                {
                    BatchStatus = BatchOrderStatus.OrderFail;
                }
                else if (batchOrderItemDetails.All(x => x.BatchStatus == BatchOrderStatus.WithDrawFinished))
                {
                    BatchStatus = BatchOrderStatus.WithDrawFinished;
                }
                else if (batchOrderItemDetails.All(x => x.BatchStatus == BatchOrderStatus.OrderFinished))
                {
                    BatchStatus = BatchOrderStatus.OrderFinished;
                }
                else if (batchOrderItemDetails.All(x => x.BatchStatus == BatchOrderStatus.Completed))
                {
                    BatchStatus = BatchOrderStatus.Completed;
                }
                else
                {
                    BatchStatus = BatchOrderStatus.Execute;
                }
            }
        }

        /// <summary>
        /// 更新其由交易对象
        /// </summary>
        /// <param name="record"></param>
        public void UpdateBatchOrderItem(OrderRecordBase record)
        {
            // A zero ByPatchSerialNo falls back to OrigSerialNo. Example: OrigSerialNo 101 with
            // ByPatchSerialNo 0 keys on 101; with ByPatchSerialNo 88 it keys on 88.
            var origSerialNo = record.ByPatchSerialNo == 0 ? record.OrigSerialNo : record.ByPatchSerialNo;
            var item = AddBatchOrderOrigSerialNo(origSerialNo);
            if (item != null)
            {
                // The detail is updated outside the list lock, and the totals are recomputed under
                // it afterwards.
                item.UpdateBatchOrderItem(record);
            }
            lock (((System.Collections.ICollection)batchOrderItemDetails).SyncRoot)
            {
                UpdateOrderInfos();
            }
            // Any record update clears the in-transit flag, which lets IsCanFillOrder become true
            // again.
            CloseFillOrderOnTheRoad();
        }

        /// <summary>
        /// 成交在途中
        /// </summary>
        public bool FillOrderOnTheRoad { get; protected set; }

        /// <summary>
        /// 设置成交状态
        /// </summary>
        public void SetFillOrderStatus()
        {
            FillOrderOnTheRoad = true;
            // The timestamp taken here is what IsOverWithdrawInterval measures from.
            LastFillOrderTime = DateTimeHelper.Now;
        }

        /// <summary>
        /// 接收到成交回报指令
        /// </summary>
        public void CloseFillOrderOnTheRoad()
        {
            FillOrderOnTheRoad = false;
        }

        /// <summary>
        /// 获取具体交易指令
        /// </summary>
        /// <returns></returns>
        public List<OrderItem> GetFillOrderItem()
        {
            // Returns an empty list, never null, when nothing is to be placed. Details that return
            // null or a non-positive OrderQty are skipped.
            List<OrderItem> orderitems = new List<OrderItem>();
            OrderItem orderitem;
            lock (((System.Collections.ICollection)batchOrderItemDetails).SyncRoot)
            {
                foreach (var item in batchOrderItemDetails)
                {
                    orderitem = item.GetFillOrderItem();
                    if (orderitem != null && orderitem.OrderQty > 0)
                    {
                        orderitems.Add(orderitem);
                    }
                }
            }
            return orderitems;
        }

        /// <summary>
        /// 获取撤单指令
        /// </summary>
        /// <returns></returns>
        public List<OrderRecordBase> GetWithdrawOrderRecords()
        {
            // Returns null rather than an empty list when withdrawing is not possible, so callers
            // must check for null.
            if (!IsCanWithdraw || batchOrderItemDetails.Count == 0) return null;
            List<OrderRecordBase> orderrecords = new List<OrderRecordBase>();
            // The lock covers the whole unbraced foreach. IsCanWithdraw(true) selects records for
            // a manual withdraw.
            lock (((System.Collections.ICollection)batchOrderItemDetails).SyncRoot)
            foreach (var item in batchOrderItemDetails)
            {
                foreach (var itemrecord in item.AllRecords)
                {
                    if (itemrecord.IsCanWithdraw(true)) orderrecords.Add(itemrecord);
                }
            }
            return orderrecords;
        }

        /// <summary>
        /// 获取自动撤单委托
        /// </summary>
        /// <returns></returns>
        public List<OrderRecordBase> GetAutoWithdrawOrderRecords()
        {
            // Also returns null when auto withdraw is not due.
            if (!IsCanAutoWithdraw || batchOrderItemDetails.Count == 0) return null;
            List<OrderRecordBase> orderrecords = new List<OrderRecordBase>();
            lock (((System.Collections.ICollection)batchOrderItemDetails).SyncRoot)
            foreach (var item in batchOrderItemDetails)
            {
                foreach (var itemrecord in item.AllRecords)
                {
                    // Passing false selects records eligible for automatic withdraw, as opposed to
                    // the manual selection.
                    if (itemrecord.IsCanWithdraw(false)) orderrecords.Add(itemrecord);
                }
            }
            return orderrecords;
        }

        /// <summary>
        /// Each detail is disposed before the list is cleared and the base is disposed.
        /// </summary>
        public override void Dispose()
        {
            if (batchOrderItemDetails != null)
            {
                foreach (var item in batchOrderItemDetails)
                {
                    item.Dispose();
                }
            }
            batchOrderItemDetails.Clear();
            base.Dispose();
        }
    }
}
