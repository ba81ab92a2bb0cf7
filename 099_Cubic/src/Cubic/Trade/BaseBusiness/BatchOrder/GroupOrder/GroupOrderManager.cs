/*
 * Handles group batch orders sent with order mode 6, on top of BatchOrderManager. On start-up
 * InitBatchOrder queries existing group batches and registers each one as a GroupBatchOrder. To
 * submit, BatchOrder turns OrderItems into one GroupTRDTradeOrderREQ and sends it to the trade
 * service; the private CreateBatchOrder then folds the answer's detail rows into BatchOrderItems
 * and registers the new batch. Trade record changes for this user and mode that belong to a batch
 * other than the last one are checked on a thread-pool thread. GetBatchOrderTemplate separately
 * turns the user's saved GROUPORDER rows into templates.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using QuadeRia.Common.Database;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using Cubic.Account;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Trade.BaseBusiness;
using Protocol;


namespace Cubic.Trade.BaseBusiness.BatchOrder.GroupOrder
{
    public class GroupOrderManager : BatchOrderManager<GroupBatchOrder, BatchOrderItem>, IDisposable
    {
        public GroupOrderManager(BatchOrderConfig config)
            : base(config)
        {
            // Sent as the request's OrderMode and used in TradeAccountsRecordChgEvent to keep only
            // records of this mode.
            OrderMode = 6;
        }

        public override void InitBatchOrder()
        {
            try
            {
                if (IsInitialized)
                {
                    throw new Exception("已经初始化过批量委托管理");
                }
                // No BatchSerialNo is set here, unlike in CreateBatchOrder(long), so every batch
                // in the answer is loaded.
                var response = RequestCenter.ReqCenter.Request<QRYGroupOrderANS>(new QRYGroupOrderREQ());
                if (response.GroupOrderInfoGroup != null)
                {
                    foreach (var record in response.GroupOrderInfoGroup)
                    {
                        var name = GetBatchOrderName(record.BasketName);
                        // Batches loaded here start with no items, whereas batches built from a
                        // submit answer get their items at once.
                        var order = new GroupBatchOrder(record.BatchSerialNo, name, record.OrderTime, batchOrderConfig);
                        AddBatchOrderItem(order);
                    }
                }
                IsInitialized = true;
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, and leave the manager marked as not
                // initialized.
                LogHelper.LogErrMsg(ex, "初始化批量委托对象异常");
                IsInitialized = false;
            }
        }

        /// <summary>
        /// Maps each OrderItem, in list order, to one detail item of a single request; the basket
        /// id is the name as the caller gave it, not the one later produced by GetBatchOrderName,
        /// and OrderPrice is cast to double for the message.
        /// </summary>
        private GroupTRDTradeOrderREQ GetRequestREQ(string batchOrderName, List<OrderItem> orderItems)
        {
            //构建请求信息
            var request = new GroupTRDTradeOrderREQ();
            request.OrderMode = OrderMode;
            request.BasketId = batchOrderName;
            request.Channel = NorraBex.Trade.Channel;
            request.Source = NorraBex.Trade.Source;
            request.GroupOrderDetailsGroup = new GroupTRDTradeOrderREQ.GroupOrderDetails();
            foreach (var item in orderItems)
            {
                request.GroupOrderDetailsGroup.Items.Add(new GroupTRDTradeOrderREQ.GroupOrderDetails.GroupOrderDetailsItem
                {
                    BSType = item.BSType,
                    ByPatchSerialNo = item.ByPatchSerialNo,
                    CompactId = item.CompactId,
                    ExchID = item.ExchID,
                    F_hedgeFlag = item.HedgeFlag,
                    F_MatchCondition = item.F_MatchCondition,
                    F_OrderPriceType = item.F_OrderPriceType,
                    MktOrderFlag = item.MktOrderFlag,
                    InternalAcctId = item.InternalAcctId,
                    OCFlag = item.OCFlag,
                    OrderPrice = (double)item.OrderPrice,
                    OrderQty = item.OrderQty,
                    OrderTypeDetailFlag = item.OrderTypeDetailFlag,
                    OrderTypeFlag = item.OrderTypeFlag,
                    RegID = item.RegID,
                    StkID = item.StkID,
                    StopPrice = item.StopPrice
                });
            }

            return request;
        }

        /// <summary>
        /// Groups the answer's detail rows into BatchOrderItems by symbol, account, BSType, OCFlag,
        /// OrderTypeFlag and OrderTypeDetailFlag, each item collecting the SerialNo of every row in
        /// its group. For example, three rows for one stock and account, two buys and one sell,
        /// give two items, and the buy item holds two serial numbers. A null or empty detail group
        /// registers no batch.
        /// </summary>
        private void CreateBatchOrder(GroupTRDTradeOrderANS response, string groupOrderName)
        {
            if (response.GroupTradeOrderDetailsGroup != null && response.GroupTradeOrderDetailsGroup.Count() > 0)
            {
                var items = new List<BatchOrderItem>();
                foreach (var record in response.GroupTradeOrderDetailsGroup)
                {
                    // The symbol key is the exchange id and stock id joined with no separator.
                    var symbol = QuotationCenter.QuotCenter.GetSymbol(record.ExchID + record.StkID);
                    if (symbol == null)
                    {
                        // An unknown symbol or account aborts the whole batch before anything is
                        // registered; the exception is caught neither here nor in BatchOrder.
                        throw new Exception(string.Format("无效的证券代码 {0}", record.ExchID + record.StkID));
                    }
                    var account = AccountCenter.Instance.GetAccount(record.InternalAcctId);
                    if (account == null)
                    {
                        throw new Exception(string.Format("无效的账号"));
                    }
                    var item = items.FirstOrDefault(x => x.Symbol == symbol && x.AccountInfo == account && x.BSType == record.BSType && x.OCFlag == record.OCFlag && x.OrderTypeFlag == record.OrderTypeFlag && x.OrderTypeDetailFlag == record.OrderTypeDetailFlag);
                    if (item == null)
                    {
                        // The item's quantity comes from the first row of its group only; later
                        // rows in the same group add just their serial numbers.
                        item = new BatchOrderItem(symbol, account, record.BSType, record.OCFlag, record.OrderTypeFlag, record.OrderTypeDetailFlag, batchOrderConfig, record.OrderQty);
                        items.Add(item);
                    }
                    item.AddBatchOrderOrigSerialNo(record.SerialNo);
                }

                groupOrderName = GetBatchOrderName(groupOrderName);

                var batchOrder = new GroupBatchOrder(response.BatchSerialNo, groupOrderName, response.OrderTime, batchOrderConfig, items);
                AddBatchOrderItem(batchOrder);
            }
        }

        public override Protocol.IBusinessMessage BatchOrder(string groupOrderName, List<OrderItem> orderItems)
        {
            // A null or empty list returns null without sending any request.
            if (orderItems == null || orderItems.Count == 0)
            {
                return null;
            }
            GroupTRDTradeOrderREQ request = GetRequestREQ(groupOrderName, orderItems);
            GroupTRDTradeOrderANS response = ConnectionCenter.ConnCenter.Request<GroupTRDTradeOrderANS>((NorraBex.Service)NorraBex.Service.ConstService.Trade, request);
            // The batch is registered before the answer is handed back to the caller.
            CreateBatchOrder(response, groupOrderName);
            return response;
        }


        protected override void TradeAccountsRecordChgEvent(object sender, RecordChgEventArgs e)
        {
            // Ignores records that belong to other users, lack a contract number or use another
            // order mode.
            if (e.Record.AuthCode != GlobalContext.UserContext.AuthCode || string.IsNullOrWhiteSpace(e.Record.ContractNo) || e.Record.OrderMode != 6)
            {
                return;
            }
            if (e.Record == null || e.Record.BatchSerialNo == 0)
            {
                return;
            }
            // A record from the most recent batch is skipped, so only batches other than the last
            // one are checked.
            if (LastBatchOrderBase != null && LastBatchOrderBase.BatchSerialNo == e.Record.BatchSerialNo)
            {
                return;
            }
            // The check runs on a pool thread so the event handler returns at once; the catch
            // matters because an unhandled exception on a pool thread ends the process.
            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    CheckBacthOrder(e.Record);
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg("处理批量委托失败 {0}", ex.Message.ToString());
                }
            });
        }

        /// <summary>
        /// Queries one batch by serial number. If the answer lists several records the last one
        /// wins, and null is returned when there are none. Unlike InitBatchOrder it does not
        /// register the batch, and errors are logged and then rethrown.
        /// </summary>
        public override GroupBatchOrder CreateBatchOrder(long batchSerialNo)
        {
            try
            {
                if (batchOrderConfig == null)
                {
                    throw new Exception("CREATEBATCHORDER 无效的配置信息");
                }
                GroupBatchOrder result = null;
                var response = RequestCenter.ReqCenter.Request<QRYGroupOrderANS>(new QRYGroupOrderREQ { BatchSerialNo = batchSerialNo });
                if (response.GroupOrderInfoGroup != null)
                {
                    using (new ProcessTime("初始化群组委托", false))
                    {
                        foreach (var record in response.GroupOrderInfoGroup)
                        {
                            var name = GetBatchOrderName(record.BasketName);
                            result = new GroupBatchOrder(record.BatchSerialNo, name, record.OrderTime, batchOrderConfig);
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("创建群组批量委托失败 {0}", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Builds templates from the current user's saved rows: one template per GroupName, in
        /// order of first appearance, each holding that group's items.
        /// </summary>
        public static ObservableCollection<BatchOrderTemplateBase> GetBatchOrderTemplate()
        {
            var result = new ObservableCollection<BatchOrderTemplateBase>();
            List<GROUPORDER> group = null;
            using (GlobalContext.UserContext.UserDB.GetConnection())
            {
                // ToList runs the query inside the connection scope, before the connection is
                // released.
                group = GROUPORDER.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode).ToList();
            }
            if (group != null)
            {
                foreach (var item in group)
                {
                    var account = AccountCenter.Instance.GetAccount(item.InternalAcctID);
                    // Rows whose account is unknown or fails IsLoginCheck are dropped, and
                    // accounts with attribute 'C' also need the RWTC_STD_ST_000002 product
                    // permission.
                    if (account == null || !account.IsLoginCheck)
                    {
                        continue;
                    }
                    if (account.AcctAttribute == 'C' && !GlobalContext.UserContext.Products.Any(x => x.ProductId == ProductInfo.RWTC_STD_ST_000002 && x.IsHasPermission))
                    {
                        continue;
                    }
                    // The template is created before the symbol checks below, so a group whose
                    // rows all fail those checks still appears, with no items.
                    var template = result.FirstOrDefault(x => x.TemplateName == item.GroupName);
                    if (template == null)
                    {
                        template = new BatchOrderTemplateBase(item.GroupName);
                        result.Add(template);
                    }
                    var symbol = QuotationCenter.QuotCenter.GetSymbol(item.SymbolID);
                    if (symbol != null)
                    {
                        // Option and future symbols each need their own product permission; other
                        // symbol types pass, and rows with an unknown symbol are dropped.
                        if (symbol.SymbolType == SymbolType.Stock_Option)
                        {
                            if (!GlobalContext.UserContext.Products.Any(x => x.ProductId == ProductInfo.RWTC_STD_OT_000001 && x.IsHasPermission))
                            {
                                continue;
                            }
                        }

                        if (symbol.SymbolType == SymbolType.Future)
                        {
                            if (!GlobalContext.UserContext.Products.Any(x => x.ProductId == ProductInfo.RWTC_STD_FT_000001 && x.IsHasPermission))
                            {
                                continue;
                            }
                        }

                        var templateItem = new BatchOrderTemplateItem(symbol, account, item.BSType, item.OCFlag, item.OrderQty, item.PriceStategy, item.OrderTypeFlag, item.OrderTypeDetailFlag);
                        template.AddBatchOrderTemplateItem(templateItem);
                    }
                }
            }
            return result;
        }
    }
}
