/*
 * Tracks one group-order item built from an original order serial number. It loads that original
 * record, plus every record whose ByPatchSerialNo points to it, into a dictionary keyed by each
 * record's OrigSerialNo. From that set it recomputes totals, last price, status and completion. If
 * the trade center lacks the original at construction, the item stays empty until
 * UpdateBatchOrderItem gets a record with ByPatchSerialNo 0 and retries the lookup. Each update
 * adds the record, re-sums totals and uses the record with the latest OrderTime for status and
 * price. GetFillOrderItem copies the original's order fields into a new OrderItem and applies the
 * base price and quantity rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeRia.Common.Helpers;
using static Cubic.Trade.TradeCenter;
using QuadeRia.Common;
using Cubic.GlobalInfo;
using Cubic.Account;
using Cubic.Quotation;
using Cubic.Trade.BaseBusiness.BatchOrder.GroupOrder;
using System.Collections.ObjectModel;

namespace Cubic.Trade.BaseBusiness.BatchOrder
{
    /// <summary>
    /// 群组下单详细对象
    /// </summary>
    public class BatchOrderItemDetail: BatchOrderItemBase
    {
        #region Public Property
        /// <summary>
        /// 群组下单流水号
        /// </summary>
        public long OrigSerialNo { get; private set; }
        /// <summary>
        /// 原始委托对象
        /// </summary>
        public OrderRecordBase OrigOrderRecord { get; private set; }
        /// <summary>
        ///  所有委托记录
        /// </summary>
        public ReadOnlyCollection<OrderRecordBase> AllRecords
        {
            get
            {
                // Copies the values into a new read-only list while holding the dictionary's lock,
                // so each access returns a separate snapshot that callers can enumerate while
                // records are added.
                lock (((System.Collections.ICollection)allRecords).SyncRoot)
                {
                    return new ReadOnlyCollection<OrderRecordBase>(allRecords.Values.ToList());
                }
            }
        }
        #endregion

        #region Constuctor & Init
        /// <summary>
        /// 构造函数,缺省构造函数不允许使用
        /// </summary>
        /// <param name="origSerialNo">群组下单流水号</param>
        public BatchOrderItemDetail(long origSerialNo, BatchOrderConfig batchOrderConfig)
        {
            // Any failure here, including a null configuration or an unknown account or symbol
            // from SetBaseInfo, is logged and rethrown, so the constructor returns no partly built
            // item.
            try
            {
                OrigSerialNo = origSerialNo;

                if (batchOrderConfig == null)
                {
                    throw new Exception("无效的配置信息");
                }

                MyBatchOrderConfig = batchOrderConfig;

                InitOrigOrderRecord();
               
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex,"原始委托号创建委托明细失败");
                throw;
            }
        }

        /// <summary>
        /// 初始化原始委托对象
        /// </summary>
        private void InitOrigOrderRecord()
        {
            // A null result leaves account, symbol, quantity and records unset; RepairOrigRecord
            // and GetFillOrderItem retry this lookup later.
            OrigOrderRecord = TradeCenter.TraCenter.GetOrderRecordBySerialNo(OrigSerialNo);
            if (OrigOrderRecord != null)
            {
                // The symbol is resolved from the exchange ID joined to the stock ID, the same key
                // GetFillOrderQty compares with position entries.
                SetBaseInfo(OrigOrderRecord.InternalAcctId, OrigOrderRecord.ExchID + OrigOrderRecord.StkId,
                OrigOrderRecord.BSType, OrigOrderRecord.OCFlag, OrigOrderRecord.OrderQty);
                // The original record is stored under its own OrigSerialNo before the child
                // records are loaded.
                UpdateRecords(OrigOrderRecord);
                InitBatchOrderItemInfo();
            }
        }
        /// <summary>
        /// 设置基本信息
        /// </summary>
        /// <param name="internalAcctId">账号ID</param>
        /// <param name="serverCode">股票码</param>
        /// <param name="bsType">买卖类型</param>
        /// <param name="ocFlag">开平标记</param>
        /// <param name="orderQty">委托量</param>
        private void SetBaseInfo(long internalAcctId,string serverCode,char bsType,char ocFlag,long orderQty)
        {
            // Throws when the account or symbol cannot be found. From the constructor this is
            // logged and rethrown; when reached through UpdateBatchOrderItem, it propagates to
            // that caller.
            AccountInfo = AccountCenter.Instance.GetAccount(internalAcctId);
            if (AccountInfo == null)
            {
                throw new Exception(string.Format("无效的账号信息 {0}", internalAcctId));
            }

            Symbol = QuotationCenter.QuotCenter.GetSymbol(serverCode);
            if (Symbol == null)
            {
                throw new Exception(string.Format("无效的证券信息 {0}",serverCode));
            }

            BSType = bsType;
            OCFlag = ocFlag;
            // The original order's quantity becomes the target that every later fill is counted
            // against.
            OrderQty = orderQty;
        }
        /// <summary>
        /// 初始化Item的相关信息
        /// </summary>
        private void InitBatchOrderItemInfo()
        {
            AddRecordsByPatchSerialNo();
            UpdateInformation();

            if (AllRecords.Count>0)
            {
                // The record with the latest OrderTime, original or child, sets StatusCode,
                // ErrorMsg, LastOrderPrice and BatchStatus.
                var lastRecord = AllRecords.OrderBy(x => x.OrderTime).Last();
                UpdateLastOrderRecordInfo(lastRecord);
                UpdateBatchOrderStatus(lastRecord);
            }
        }
        /// <summary>
        /// 按 群组serialNo，以便添加未添加成功的后续委托
        /// </summary>
        private void AddRecordsByPatchSerialNo()
        {
            // Child records are found by scanning the trade center's records for a ByPatchSerialNo
            // equal to this item's serial number.
            var orderRecords = TradeCenter.TraCenter.GetOrderRecordByFunc(x => x.ByPatchSerialNo == OrigSerialNo).ToList();//装载订单中 群组下单序列号等于当期群组的 对象
            foreach (var @record in orderRecords)//加载订单到明细中
            {
                UpdateRecords(@record);
            }
        }
        /// <summary>
        /// 更新委托记录
        /// </summary>
        /// <param name="record">委托记录</param>
        private void UpdateRecords(OrderRecordBase @record)
        {
            lock (((System.Collections.ICollection)allRecords).SyncRoot)
            {
                //重复添加直接丢弃
                if (!allRecords.Any(x => x.Key == record.OrigSerialNo))
                {
                    allRecords.Add(@record.OrigSerialNo, @record);
                }
            }
        }
        /// <summary>
        /// 补单
        /// </summary>
        public void RepairOrigRecord()
        {
            InitOrigOrderRecord();
        }
        /// <summary>
        /// 外部更新批量委托对象信息
        /// </summary>
        /// <param name="record">委托记录</param>
        public void UpdateBatchOrderItem(OrderRecordBase @record)
        {
            // Null records are ignored.
            if (@record == null) { return; }
            // A record with ByPatchSerialNo 0 arriving while no original is loaded triggers
            // another lookup of the original. When that succeeds, it also sets account, symbol and
            // quantity and loads the child records.
            if (OrigOrderRecord == null && @record.ByPatchSerialNo == 0)
            {
                RepairOrigRecord();
            }
            UpdateRecords(@record);
            UpdateInformation();

            if (AllRecords.Count > 0)
            {
                //找最后一个委托 
                var lastRecord = AllRecords.OrderBy(x => x.OrderTime).Last();
                UpdateLastOrderRecordInfo(lastRecord);
                UpdateBatchOrderStatus(lastRecord);
            }
        }
        /// <summary>
        /// 更新最后一次委托记录的信息
        /// </summary>
        /// <param name="record">委托记录</param>
        private void UpdateLastOrderRecordInfo(OrderRecordBase @record)
        {
            this.StatusCode = @record.StatusCode;
            this.ErrorMsg = @record.ErrMsg;

            // A non-blank MktOrderFlag is shown as a label from two GlobalConst lookups: first
            // with "Exch_Mkt" and the exchange ID, then with that result and the flag. A blank
            // flag shows the numeric OrderPrice.
            if (@record.MktOrderFlag != ' ')
            {
                LastOrderPrice = GlobalConst.TransGlobalConstById(GlobalConst.TransGlobalConstById("Exch_Mkt", Symbol.ExchID.ToString()), @record.MktOrderFlag.ToString());
            }
            else
            {
                LastOrderPrice = @record.OrderPrice;
            }
        }
        /// <summary>
        /// 更新相关信息
        /// </summary>
        private void UpdateInformation()
        {
            // With no records, the totals keep their previous values instead of being reset to
            // zero.
            if (allRecords == null || allRecords.Count == 0)
            {
                return;
            }
            lock (((System.Collections.ICollection)allRecords).SyncRoot)
            {
                // Sums over every record, original plus children, while holding the dictionary
                // lock; amounts and commissions are converted to double before summing.
                TotalWithdrawQty = allRecords.Sum(x => x.Value.WithdrawQty);
                TotalKnockQty = allRecords.Sum(x => x.Value.TotalKnockQty);
                TotalKnockAmt = allRecords.Sum(x => (double)x.Value.TotalKnockAmt);
                TotalCommission = allRecords.Sum(x => (double)x.Value.TotalCommission);
                TotalUnKnockQty = allRecords.Sum(x=>x.Value.UnKnockQty);
            }
            // Uses the freshly summed TotalKnockQty: 1000 ordered with 300 filled gives 700, and
            // overfilling gives a negative difference.
            TotalDiffQty = OrderQty - TotalKnockQty;
        }
        /// <summary>
        /// 更新委托状态
        /// </summary>
        /// <param name="record">委托记录</param>
        private void UpdateBatchOrderStatus(OrderRecordBase @record)
        {
            // Completion is checked first and overrides the last record's status. With OrderQty
            // 1000 and 1000 filled, IsCompleted becomes true and OnCompleted sets BatchStatus "2"
            // whatever the status code. A zero OrderQty never counts as complete, and nothing here
            // sets IsCompleted back to false.
            if (OrderQty>0 && TotalKnockQty>=OrderQty)
            {
                IsCompleted = true;
            }
            else if (@record.StatusCode == "NF")
            {
                BatchStatus = "3";
            }
            else if (@record.StatusCode == "DS")
            {
                BatchStatus = "5";
            }
            else if (@record.StatusCode == "NS" || @record.StatusCode == "DI")
            {
                BatchStatus = "4";
            }
            else if (@record.StatusCode == "EA")
            {
                BatchStatus = "2";
            }
            else
            {
                // Any status code not listed above, including null, maps to "1".
                BatchStatus = "1";
            }
        }
        #endregion


        #region functions
        /// <summary>
        /// 是否所有基本信息已经获取
        /// </summary>
        public bool IsBaseInfoCompleted
        {
           get 
           {
               // Also requires the item to be checked and to hold at least one record, so
               // unchecked items, including completed ones that OnCompleted unchecked, can neither
               // fill nor withdraw.
               return Symbol != null && AccountInfo != null && AccountInfo.Position != null && AccountInfo.Position.Positions != null &&
                   IsChecked && AllRecords != null && AllRecords.Count > 0;
           }
        }
        /// <summary>
        /// 是否可成交
        /// </summary>
        public bool IsCanFillOrder
        {
            get
            {
                if (IsBaseInfoCompleted && allRecords.Count>0)
                {
                    //所有委托的未成交数量均等于0，并且差量大于0时可以成交。
                    var result = AllRecords.All(x => x.UnKnockQty == 0);
                    // A new fill order is allowed only when no record still has an unfilled
                    // quantity and total fills are below target. With 700 of 1000 filled and every
                    // UnKnockQty at 0 it is allowed; one record with 100 still open blocks it.
                    return result && OrderQty > AllRecords.Sum(x => x.TotalKnockQty);
                }
                return false;
            }
        }

        /// <summary>
        /// 是否可撤单
        /// </summary>
        public bool IsCanWithdraw
        {
            get
            {
                if (IsBaseInfoCompleted)
                {
                    // Manual withdrawal passes true to IsCanWithdraw, and the automatic check
                    // below passes false; the item qualifies as soon as any one record does.
                    return AllRecords.Any(x => x.IsCanWithdraw(true));
                }
                return false;
            }
        }
        
        /// <summary>
        /// 是否可自动撤单
        /// </summary>
        public bool IsCanAutoWithdraw
        {
            get
            {
                if (IsBaseInfoCompleted)
                {
                    return AllRecords.Any(x => x.IsCanWithdraw(false));
                }
                return false;
            }
        }
        #endregion



        #region Override Functions
        /// <summary>
        /// 获得价格策略
        /// </summary>
        private string GetPriceStrategy()
        {
            string result = "";
            // Same selection order as GetPrice in the base class: account attribute 'C' first,
            // then futures, stock and option. The result is only copied into
            // OrderItem.PriceStrategy.
            if (AccountInfo.AcctAttribute == 'C')//资金账号
            {
                result = BSType == 'B' ? MyBatchOrderConfig.CBuyPriceStrategy : MyBatchOrderConfig.CSellPriceStrategy;
            }
            else if (Symbol.SymbolType == SymbolType.Futures)//期货
            {
                result = BSType == 'B' ? MyBatchOrderConfig.FBuyPriceStrategy : MyBatchOrderConfig.FSellPriceStrategy;
            }
            else if (Symbol.SymbolType == SymbolType.Stock)//股票
            {
                result = BSType == 'B' ? MyBatchOrderConfig.SBuyPriceStrategy : MyBatchOrderConfig.SSellPriceStrategy;
            }
            else if (Symbol.SymbolType == SymbolType.Option)//期权
            {
                result = BSType == 'B' ? MyBatchOrderConfig.OBuyPriceStrategy : MyBatchOrderConfig.OSellPriceStrategy;
            }
            return result;
        }
        
        /// <summary>
        /// 得到成交委托对象
        /// </summary>
        internal OrderItem GetFillOrderItem()
        {
            // Returns null when filling is not allowed, or when the original record is missing or
            // is not a CNOrderRecord.
            if (!IsCanFillOrder)
            {
                return null;
            }

            if (OrigOrderRecord == null)
            {
                // Retries the lookup in case the original arrived after construction; unlike
                // RepairOrigRecord, this does not reload base info or records.
                OrigOrderRecord = TradeCenter.TraCenter.GetOrderRecordBySerialNo(OrigSerialNo);
            }

            var cnRecord = OrigOrderRecord as CNOrderRecord;
            if (cnRecord == null)
            {
                return null;
            }
            OrderItem orderItemModel = new OrderItem();
            orderItemModel.BSType = BSType;
            // Links the new order back to this item, so AddRecordsByPatchSerialNo and later
            // updates treat it as a child record.
            orderItemModel.ByPatchSerialNo = OrigSerialNo; 
            orderItemModel.ExchID = cnRecord.ExchID;
            orderItemModel.StkID = cnRecord.StkId;
            orderItemModel.F_MatchCondition = cnRecord.F_MatchCondition;
            orderItemModel.F_OrderPriceType = cnRecord.F_OrderPriceType;
            orderItemModel.HedgeFlag = cnRecord.F_hedgeFlag;
            orderItemModel.InternalAcctId = cnRecord.InternalAcctId;
            orderItemModel.MktOrderFlag = cnRecord.MktOrderFlag;
            orderItemModel.OCFlag = cnRecord.OCFlag;
            orderItemModel.OptionUsedAssureFlag = cnRecord.OptionUsedAssureFlag;
            orderItemModel.OrderTypeDetailFlag = cnRecord.OrderTypeDetailFlag;
            orderItemModel.OrderTypeFlag = cnRecord.OrderTypeFlag;
            orderItemModel.StopPrice = (double)cnRecord.StopPrice;

            orderItemModel.PriceStrategy = GetPriceStrategy();
           
            // Price is set before quantity. GetFillOrderPrice always overwrites the MktOrderFlag
            // copied above: with 'A' for "MP" futures, otherwise with a blank.
            GetFillOrderPrice(orderItemModel);
            GetFillOrderQty(orderItemModel);
            return orderItemModel;
        }
        
        #endregion

        #region ######### Resources ##############
        /// <summary>
        /// Keyed by each record's OrigSerialNo; enumerations and additions lock its
        /// ICollection.SyncRoot.
        /// </summary>
        private readonly Dictionary<long, OrderRecordBase> allRecords = new Dictionary<long, OrderRecordBase>();
        #endregion


        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Dispose()
        {
            // Once cleared, AllRecords is empty, so IsBaseInfoCompleted and the fill and withdraw
            // checks return false.
            if (allRecords != null)
            {
                allRecords.Clear();
            }
            base.Dispose();
        }
    }
}
