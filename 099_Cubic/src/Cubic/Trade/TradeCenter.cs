/*
 * Holds the process-wide trade hub. Initialize replaces any previous TraCenter, wraps every
 * logged-in account as an AcctIDBase keyed by internal account id, and asks each one for its order
 * reports. It also subscribes to account status changes so that later logins are added. Each
 * account's record-change event feeds the shared OrderRecords list, which the lookup methods
 * search under its SyncRoot. Order, PreTradeOrde and both WithdrawOrder overloads build protocol
 * requests, send them through ConnectionCenter on ConnectionService, and wrap the replies with
 * OrderResponse.OrderResponseCreator, while Uninitialize and Dispose undo the subscriptions and
 * dispose every account wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Protocol;
using Cubic.Connection;
using Cubic.Account;
using QUABETRO;
using NorraBex;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;

namespace Cubic.Trade
{
    /// <summary>
    /// 交易服务器连接中心
    /// </summary>
    public class TradeCenter
    {
        /// <summary>
        /// 此项由客户端发起定时查询
        /// </summary>
        internal NorraBex.Service.ConstService ConnectionService { get; private set; }
        /// <summary>
        /// Set only by Initialize and cleared by Uninitialize. The record tools and the order paths
        /// reach the hub through this property, so Initialize must run before they are used.
        /// </summary>
        public static TradeCenter TraCenter { get; private set; }

        /// <summary>
        /// 所有资金帐户
        /// </summary>
        private Dictionary<long, AcctIDBase> _AcctIDMap = new Dictionary<long, AcctIDBase>();

        /// <summary>
        /// 订单记录
        /// </summary>
        List<OrderRecordBase> OrderRecords = new List<OrderRecordBase>();

        /// <summary>
        /// Private, so instances come only from Initialize. It subscribes to connection status
        /// changes at once, and Dispose removes that subscription.
        /// </summary>
        private TradeCenter()
        {
            ConnectionCenter.ConnCenter.StatusChanged += ConnCenter_StateChange;
            ConnectionService = Service.ConstService.Trade_CNS;
        }

        /// <summary>
        /// 初始化交易中心
        /// </summary>
        public static void Initialize()
        {
            // Any earlier instance is disposed first, so repeated calls don't leave old accounts
            // or subscriptions attached.
            Uninitialize();
            TraCenter = new TradeCenter();

            foreach (var account in AccountCenter.Instance.AccountInfos)
            {
                // Only accounts with IsLoginCheck set are wrapped here; others can join later
                // through AddCNAcctID when a status change delivers them as logged in.
                if (account.IsLoginCheck)
                {
                    if (!TraCenter._AcctIDMap.ContainsKey(account.InternalAcctId))
                    {
                        AcctIDBase cna = AcctIDBase.CreateAcctID(account);
                        if (cna != null)
                        {
                            cna.RecordChgEvent += TraCenter.OnRecordChgEvent;
                            #region 主动获取回报委托
                            // The report query is handed to AsyncWorker.CreateChildWork with a
                            // long timeout, and any exception inside it is logged, not rethrown;
                            // AddCNAcctID instead calls Request directly.
                            AsyncWorker.CreateChildWork(x =>
                            {
                                try
                                {
                                    cna.Request(Timeout.PrettyLong);
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.LogErrMsg("查询回报资料异常, {0}", ex.ToString());
                                }
                            });
                            #endregion

                            TraCenter._AcctIDMap[account.InternalAcctId] = cna;
                        }
                    }

                }
            }
            // This subscription is made after the loop, so accounts that log in later are added
            // through AddCNAcctID.
            AccountCenter.Instance.AccountStatusChangedEvent += TraCenter.Instance_AccountStatusChangedEvent;

        }

        /// <summary>
        /// 账户状态发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
        {
            if (e != null)
            {
                // This path only adds accounts. AddCNAcctID ignores accounts that are already
                // mapped or not login-checked, so a status change never removes or replaces an
                // entry.
                AddCNAcctID(e.NewAccount);
            }
        }

        /// <summary>
        /// 反实例化交易中心
        /// </summary>
        public static void Uninitialize()
        {
            if (TraCenter != null)
            {
                TraCenter.Dispose();
                TraCenter = null;

            }
        }
        /// <summary>
        /// 连接中心的状态发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ConnCenter_StateChange(object sender, ConnectionCenterEventArgs e)
        {
            if (e.Service.IsContainValue((Service)ConnectionService))
            {
            }
        }

        /// <summary>
        /// 更新回报资料
        /// </summary>
        /// <param name="accountInfo"></param>
        public void UpdateCNAcctID(AccountInfo accountInfo)
        {
            // Accounts that are not logged in or not mapped are ignored silently; a mapped account
            // re-queries its order information.
            if (accountInfo == null || !accountInfo.IsLoginCheck)
            {
                return;
            }
            if (_AcctIDMap.ContainsKey(accountInfo.InternalAcctId) && _AcctIDMap[accountInfo.InternalAcctId] != null)
            {
                _AcctIDMap[accountInfo.InternalAcctId].RefreshOrderInfo();
            }
        }

        /// <summary>
        /// 只查询未完成委托，主要用于心跳
        /// </summary>
        /// <param name="accountInfo"></param>
        public void QryNoOrderInfo(AccountInfo accountInfo)
        {
            // Uses the same guards as UpdateCNAcctID but calls RefreshNoOrderInfo instead of
            // RefreshOrderInfo.
            if (accountInfo == null || !accountInfo.IsLoginCheck)
            {
                return;
            }
            if (_AcctIDMap.ContainsKey(accountInfo.InternalAcctId) && _AcctIDMap[accountInfo.InternalAcctId] != null)
            {
                _AcctIDMap[accountInfo.InternalAcctId].RefreshNoOrderInfo();
            }
        }

        /// <summary>
        /// 登录成功的账户，没有回报推送
        /// 每个账户都要查询一次回报
        /// </summary>
        /// <param name="acct"></param>
        public void AddCNAcctID(AccountInfo acct)
        {
            if (acct == null || !acct.IsLoginCheck)
            {
                return;
            }
            // An id that is already mapped is left untouched, so a second login for the same
            // account sends no second query and adds no second event subscription.
            if (!_AcctIDMap.ContainsKey(acct.InternalAcctId))
            {
                AcctIDBase cna = AcctIDBase.CreateAcctID(acct);
                if (cna != null)
                {
                    // Subscribing before Request lets any record changes raised during the query
                    // reach OrderRecords.
                    cna.RecordChgEvent += OnRecordChgEvent;
                    // Here the query runs on the caller's thread, with the same long timeout used
                    // in Initialize.
                    cna.Request(Timeout.PrettyLong);
                    _AcctIDMap[acct.InternalAcctId] = cna;
                }
            }
        }
        /// <summary>
        /// 增加资金账户,已经存在的帐户不会重复添加
        /// 每个账户都要查询一次回报
        /// </summary>
        /// <param name="acctids"></param>
        public void AddCNAcctIDS(IEnumerable<AccountInfo> acctids)
        {
            if (acctids != null)
            {
                foreach (var acct in acctids)
                {
                    if (acct != null && acct.IsLoginCheck)
                    {
                        // An id repeated in the input is created once; its second occurrence finds
                        // it in the map and is skipped.
                        if (!_AcctIDMap.ContainsKey(acct.InternalAcctId))
                        {
                            AcctIDBase cna = AcctIDBase.CreateAcctID(acct);
                            if (cna != null)
                            {
                                cna.RecordChgEvent += OnRecordChgEvent;
                                cna.Request(Timeout.PrettyLong);
                                _AcctIDMap[acct.InternalAcctId] = cna;
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 查询市场连接下的帐户
        /// </summary>
        /// <param name="mktcode"></param>
        /// <returns></returns>
        public List<long> GetAcctIdByMarket(char mktcode)
        {
            List<long> list = new List<long>();

            foreach (var item in _AcctIDMap)
            {
                // Matches on the account's AcctAttribute; an empty list means no mapped account
                // has that market code.
                if (item.Value.Account.AcctAttribute == mktcode)
                {
                    list.Add(item.Value.Account.InternalAcctId);
                }
            }
            return list;
        }

        /// <summary>
        /// 根据市场代码查询资金帐户
        /// </summary>
        /// <param name="mktcode"></param>
        /// <returns></returns>
        public List<AcctIDBase> GetAcctIDBaseByMarket(char mktcode)
        {
            List<AcctIDBase> list = new List<AcctIDBase>();

            foreach (var item in _AcctIDMap)
            {
                if (item.Value.Account.AcctAttribute == mktcode)
                {
                    list.Add(item.Value);
                }
            }
            return list;
        }
        /// <summary>
        /// An unknown id throws AcctIDException instead of returning null, so callers such as the
        /// record tools' id overloads must expect the exception.
        /// </summary>
        public AcctIDBase GetAcctID(long internalacctid)
        {
            AcctIDBase cna;

            if (_AcctIDMap.TryGetValue(internalacctid, out cna))
            {
                return cna;
            }
            throw new AcctIDException("找不到资金帐号");
        }

        public CNAcctID GetCNAcctID(long internalacctid)
        {
            AcctIDBase cna;

            if (_AcctIDMap.TryGetValue(internalacctid, out cna))
            {
                // The as-cast returns null for an account of another AcctIDBase type; only a
                // missing id throws.
                return cna as CNAcctID;
            }
            throw new AcctIDException("找不到资金帐号");
        }


        public OrderRecordBase GetOrderRecordBySerialNo(long origSerialNo)
        {
            // Uses the same SyncRoot lock as OnRecordChgEvent, so the search never overlaps an
            // append; it returns null when no record has that OrigSerialNo.
            lock (((ICollection)OrderRecords).SyncRoot)
            {
                return OrderRecords.FirstOrDefault(x => x.OrigSerialNo == origSerialNo);
            }
        }

        /// <summary>
        /// 根据合同序号查询记录
        /// </summary>
        /// <param name="ContractNo"></param>
        /// <returns></returns>
        public OrderRecordBase GetOrderRecordByContractNo(string ContractNo)
        {
            lock (((ICollection)OrderRecords).SyncRoot)
            {
                // Records with a blank ContractNo never match, so an empty or whitespace argument
                // always returns null.
                return OrderRecords.FirstOrDefault(x => (!String.IsNullOrWhiteSpace(x.ContractNo) && x.ContractNo == ContractNo));
            }
        }

        /// <summary>
        /// 根据处理查询记录
        /// </summary>
        /// <param name="func"></param>
        /// <returns></returns>
        public List<OrderRecordBase> GetOrderRecordByFunc(Func<OrderRecordBase, bool> func)
        {
            List<OrderRecordBase> result = new List<OrderRecordBase>();
            // A null filter returns an empty list. Otherwise the result is a new list taken under
            // the lock, so later appends do not change it.
            if (func != null)
            {
                lock (((ICollection)OrderRecords).SyncRoot)
                {
                    result = OrderRecords.Where(func).ToList();
                }
            }
            return result;
        }
        /// <summary>
        /// 反订阅市场下所有帐户记录变化的事件，以及个帐户的记录变化处理
        /// </summary>
        public void Dispose()
        {
            // These null checks let Dispose run even after the connection or account centre has
            // been torn down.
            if (ConnectionCenter.ConnCenter != null)
            {
                ConnectionCenter.ConnCenter.StatusChanged -= ConnCenter_StateChange;
            }
            if (AccountCenter.Instance != null)
            {
                AccountCenter.Instance.AccountStatusChangedEvent -= Instance_AccountStatusChangedEvent;
            }
            // Each wrapper is unhooked and then disposed before the map is cleared.
            foreach (var item in _AcctIDMap.Values)
            {
                item.RecordChgEvent -= OnRecordChgEvent;
                //反订阅记录的变更事件
                item.Dispose();
            }
            _AcctIDMap.Clear();

        }


        #region Order,WithdrawOrder

        private void OrderAsync(OrderInput input, Action<OrderResponse> callback)
        {
            // Missing or empty input sends nothing, and the callback is then never invoked.
            if (input == null || input.OrderList == null || input.OrderList.Count == 0)
            {
                return;
            }
            // With no callback, null is passed and no reply handler is attached. Otherwise the raw
            // reply goes through OrderResponseCreator, so the callback can receive null.
            ConnectionCenter.ConnCenter.RequestAsync((Service)TraCenter.ConnectionService, Convert2Msg(input)
                , callback == null ? null : x =>
                {
                    if (callback != null)
                    {
                        callback(OrderResponse.OrderResponseCreator(x));
                    }
                });
        }
        /// <summary>
        /// 下单，此项主要包括：闪电下单，委托下单，预约下单，组合下单
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public OrderResponse Order(OrderInput input, Timeout timeout = Timeout.Short)
        {
            if (input == null || input.OrderList == null || input.OrderList.Count == 0)
            {
                return null;
            }
            // Sends synchronously on ConnectionService with the given timeout. It returns null for
            // empty input or for a reply whose IsSuccess is false, and a non-null result still
            // needs IsOrderAllSuccess checked.
            return OrderResponse.OrderResponseCreator(ConnectionCenter.ConnCenter.Request((Service)TraCenter.ConnectionService, Convert2Msg(input), timeout));
        }

        /// <summary>
        /// 使用订单
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public OrderResponse WithdrawOrder(IEnumerable<OrderRecordBase> list, Timeout timeout, bool isManualWithdraw)
        {
            if (list == null)
            {
                return null;
            }
            TRDCancelOrderREQ req = new TRDCancelOrderREQ();
            req.CancelOrderDetailsGroup = new TRDCancelOrderREQ.CancelOrderDetails();
            // Records that IsCanWithdraw rejects for the given manual flag are skipped silently;
            // the rest still go into one cancel request.
            foreach (var item in list)
            {
                if (item.IsCanWithdraw(isManualWithdraw))
                {
                    //撤单临时更新委托时间，防止连续添加委托找不到记录。
                    item.SetLastUpdateTime();
                    req.CancelOrderDetailsGroup.Items.Add(item.ConvertToCancelOrderDetailsItem());
                }
            }
            // When nothing was withdrawable, no request is sent and null is returned.
            if (req.CancelOrderDetailsGroup.Items.Count > 0)
            {
                return OrderResponse.OrderResponseCreator(ConnectionCenter.ConnCenter.Request((Service)ConnectionService, req, timeout));
            }
            return null;
        }

        /// <summary>
        /// 预约单
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public OrderResponse PreTradeOrde(OrderInput input, Timeout timeout = Timeout.Short)
        {
            TRDPreTradeOrderREQ req = new TRDPreTradeOrderREQ();
            req.PreOrderDetailsGroup = new TRDPreTradeOrderREQ.PreOrderDetails();
            req.Channel = NorraBex.Trade.Channel;
            req.Source = NorraBex.Trade.Source;
            foreach (var item in input.OrderList)
            {
                var msgItem = new TRDPreTradeOrderREQ.PreOrderDetails.PreOrderDetailsItem();
                msgItem.InternalAcctId = item.InternalAcctId;
                msgItem.RegID = item.RegID;
                msgItem.F_hedgeFlag = (string)item.HedgeFlag;
                msgItem.ExchID = item.ExchID;
                msgItem.StkID = item.StkID;
                msgItem.BSType = item.BSType;
                msgItem.OCFlag = item.OCFlag;
                // A limit order sends no market flag and carries its own price. Any other flag is
                // copied and the price is sent as 0; for example, a market order entered at 12.5
                // reaches the server with OrderPrice 0.
                if (item.MktOrderFlag == NorraBex.Trade.LimitOrderFalg)
                {
                    msgItem.MktOrderFlag = null;
                }
                else
                {
                    msgItem.MktOrderFlag = item.MktOrderFlag;
                }
                msgItem.OrderTypeFlag = item.OrderTypeFlag;
                msgItem.OrderTypeDetailFlag = item.OrderTypeDetailFlag;
                // OrderPrice.Value is read only on the limit-order branch, so a limit order needs
                // its price set.
                msgItem.OrderPrice = item.MktOrderFlag == NorraBex.Trade.LimitOrderFalg ? item.OrderPrice.Value : 0;
                msgItem.OrderQty = item.OrderQty;
                msgItem.F_MatchCondition = item.F_MatchCondition;
                msgItem.F_OrderPriceType = item.F_OrderPriceType;
                // StopPrice is cast to double for every item, whatever its order type.
                msgItem.StopPrice = (double)item.StopPrice;
                msgItem.OptionUsedAssureFlag = item.OptionUsedAssureFlag;
                req.PreOrderDetailsGroup.Items.Add(msgItem);
            }
            // With an empty OrderList, nothing is sent and null is returned.
            if (req.PreOrderDetailsGroup.Items.Count > 0)
            {
                return OrderResponse.OrderResponseCreator(ConnectionCenter.ConnCenter.Request((Service)ConnectionService, req, timeout));
            }
            return null;
        }

        /// <summary>
        /// 使用记录
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public OrderResponse WithdrawOrder(OrderRecordBase record, Timeout timeout, bool isManualWithdraw)
        {
            // A record that cannot be withdrawn under this flag returns null without contacting
            // the server.
            if (!record.IsCanWithdraw(isManualWithdraw))
            {
                return null;
            }
            TRDCancelOrderREQ req = new TRDCancelOrderREQ();
            req.CancelOrderDetailsGroup = new TRDCancelOrderREQ.CancelOrderDetails();
            req.CancelOrderDetailsGroup.Items.Add(record.ConvertToCancelOrderDetailsItem());
            if (req.CancelOrderDetailsGroup.Items.Count > 0)
            {
                return OrderResponse.OrderResponseCreator(ConnectionCenter.ConnCenter.Request((Service)ConnectionService, req, timeout));
            }
            return null;
        }



        #endregion


        #region 辅助函数
        /// <summary>
        /// Copies the batch-level fields (serial number, mode and batch flag) and the fixed Channel
        /// and Source, then converts each order with ConvertToMsgItem in input order.
        /// </summary>
        private static TRDTradeOrderREQ Convert2Msg(OrderInput input)
        {
            TRDTradeOrderREQ msg = new TRDTradeOrderREQ();
            msg.OrderDetailsGroup = new TRDTradeOrderREQ.OrderDetails();
            msg.BatchSerialNo = input.BatchSerialNo;
            msg.OrderMode = input.OrderMode;
            msg.BatchFlag = input.BatchFlag;
            msg.Channel = NorraBex.Trade.Channel;
            msg.Source = NorraBex.Trade.Source;


            foreach (var item in input.OrderList)
            {
                msg.OrderDetailsGroup.Items.Add(item.ConvertToMsgItem());
            }
            return msg;
        }

        #endregion
        #region Call Back
        void OnRecordChgEvent(object sender, RecordChgEventArgs e)
        {
            // Only additions ('A') are stored. Updates and deletions leave OrderRecords unchanged,
            // so the lookups above search every record that was ever added.
            if (e.State == 'A')
            {
                lock (((ICollection)OrderRecords).SyncRoot)
                {
                    OrderRecords.Add(e.Record);
                }
            }
        }
        #endregion
    }
}
