/*
 * Wraps a BatchOrderProxy so callers can place, withdraw, modify and query a batch of orders
 * through one object, and re-raises the proxy's state and item-update events. The proxy is built
 * once: in a constructor, by ReloadInit from a batch serial number, or by the BeginInit,
 * AppendInitItem, EndInit sequence, which first gathers items in a private list. The IsInitialized
 * flag enforces that order: the build methods throw once it is set, and the order operations throw
 * until it is set. Status properties tolerate a missing proxy by returning null, false, true or
 * 'F' instead of throwing.
 */
using System;
using System.Collections.Generic;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Account;
using Cubic.Config.User;
using System.Collections.ObjectModel;
using Cubic.Connection;
using Cubic.Trade.ViewInterface;

namespace Cubic.Business
{
    /// <summary>
    /// 批量下单管理，用于实现一键下单，批量下单等功能
    /// </summary>
    public class BatchOrderProxyMgr : IDisposable
    {
        /// <summary>
        /// Null when no proxy exists, as with the other pass-through properties below.
        /// </summary>
        public IList<OrderRecordBase> Records
        {
            get { return Proxy == null ? null : Proxy.Records; }
        }

        public event EventHandler<StateChangedEventArgs> StateChanged;

        public event EventHandler<OrderItemUpdateEventArgs> OrderItemUpdate;
        /// <summary>
        /// Leaves the manager uninitialized. Follow it with ReloadInit, or with BeginInit,
        /// AppendInitItem calls and EndInit, before any other operation.
        /// </summary>
        public BatchOrderProxyMgr() { }

        /// <summary>
        /// Builds the proxy from a ready list of items and marks the manager initialized, so the
        /// BeginInit, AppendInitItem and EndInit methods then throw.
        /// </summary>
        public BatchOrderProxyMgr(List<OrderItem> orderitems, int ordermode = 0
            , Timeout timeout = Timeout.Short
            , ITradeConfirmation itc = null
            , Func<OrderInput, Timeout, OrderANS> orderfunc = null
            , FillType _filltype = FillType.Type1)
        {
            Proxy = BatchOrderProxy.BatchOrderProxyCreator(orderitems, ordermode, itc, timeout, orderfunc, _filltype);

            // The creator may return null. Events are only wired when a proxy exists, yet the
            // manager is still marked initialized, and IsErrorProxy then reports true.
            if (Proxy != null)
            {
                Proxy.StateChanged += Proxy_StateChanged;
                Proxy.OrderItemUpdate += Proxy_OrderItemUpdate;
            }
            this.IsInitialized = true;
        }

        /// <summary>
        /// Builds a proxy for an existing batch identified by its serial number and marks the
        /// manager initialized. rearrangerecordfunc can regroup that batch's order records into
        /// item and record pairs.
        /// </summary>
        public BatchOrderProxyMgr(long batchSerialNo, Func<OrderInput, Timeout, OrderANS> orderfunc = null, FillType _filltype = FillType.Type1,
                                   Func<List<OrderRecordBase>, List<Tuple<OrderItem, List<OrderRecordBase>>>> rearrangerecordfunc = null)
        {
            Proxy = BatchOrderProxy.BatchOrderProxyCreator(batchSerialNo, orderfunc, _filltype, rearrangerecordfunc);

            if (Proxy != null)
            {
                Proxy.StateChanged += Proxy_StateChanged;
                Proxy.OrderItemUpdate += Proxy_OrderItemUpdate;
            }
            this.IsInitialized = true;
        }

        /// <summary>
        /// Forwards the proxy's sender unchanged, unlike StateChanged, which re-raises with this
        /// manager as sender.
        /// </summary>
        void Proxy_OrderItemUpdate(object sender, OrderItemUpdateEventArgs e)
        {
            if (OrderItemUpdate != null)
            {
                OrderItemUpdate(sender, e);
            }
        }

        void Proxy_StateChanged(object sender, StateChangedEventArgs e)
        {
            if (StateChanged != null)
            {
                StateChanged(this, e);
            }
        }

        #region 回购平仓 用代理来实现

        /// <summary>
        /// Does the same as the serial-number constructor for a manager made with the parameterless
        /// constructor. Throws if a proxy was already built.
        /// </summary>
        public void ReloadInit(long batchSerialNo, Func<OrderInput, Timeout, OrderANS> orderfunc = null, FillType _filltype = FillType.Type1,
                                   Func<List<OrderRecordBase>, List<Tuple<OrderItem, List<OrderRecordBase>>>> rearrangerecordfunc = null)
        {
            if (this.IsInitialized)
            {
                throw new Exception("已经初始化完成，不能重复初始化");
            }

            Proxy = BatchOrderProxy.BatchOrderProxyCreator(batchSerialNo, orderfunc, _filltype);


            if (Proxy != null)
            {
                Proxy.StateChanged += Proxy_StateChanged;
                Proxy.OrderItemUpdate += Proxy_OrderItemUpdate;
            }
            this.IsInitialized = true;
        }

        #endregion


        #region 初始批量下单
        /// <summary>
        /// 开始初始化批量下单
        /// </summary>
        public void BeginInit()
        {
            if (this.IsInitialized)
            {
                throw new Exception("已经初始化完成，不能重复初始化");
            }

            // Clears items gathered by an earlier BeginInit so a restarted sequence starts empty.
            OrderItems.Clear();
        }
        /// <summary>
        /// 添加批量下单子项
        /// </summary>
        /// <param name="orderitem"></param>
        public void AppendInitItem(OrderItem orderitem)
        {
            if (this.IsInitialized)
            {
                throw new Exception("已经初始化完成，不能重复初始化");
            }

            OrderItems.Add(orderitem);
        }
        /// <summary>
        /// 结束批量下单初始化
        /// </summary>
        /// <param name="ordermode"></param>
        /// <param name="basketID"></param>
        public void EndInit(int ordermode, string basketID = null, ITradeConfirmation tradeConfirmation = null,
            Timeout timeout = Timeout.Short, Func<OrderInput, Timeout, OrderANS> orderfunc = null, FillType _filltype = FillType.Type1)
        {
            if (this.IsInitialized)
            {
                throw new Exception("已经初始化完成，不能重复初始化");
            }

            // An empty item list is rejected before the proxy is created. IsInitialized stays
            // false, so the sequence can be retried.
            if (OrderItems.Count == 0)
            {
                throw new Exception("下单信息为0，无法初始化");
            }

            Proxy = BatchOrderProxy.BatchOrderProxyCreator(OrderItems, ordermode, tradeConfirmation, timeout, orderfunc, _filltype);


            if (Proxy != null)
            {
                Proxy.StateChanged += Proxy_StateChanged;
                Proxy.OrderItemUpdate += Proxy_OrderItemUpdate;
            }
            this.IsInitialized = true;
        }

        /// <summary>
        /// Passes a recalled proxy item, its order item and its records straight to the proxy's
        /// AddRecallItem.
        /// </summary>
        public void AddRecalledItem(BatchOrderProxyItemInfo proxyItem, OrderItem item, List<OrderRecordBase> orderRecords)
        {
            Proxy.AddRecallItem(proxyItem, item, orderRecords);
        }
        #endregion

        /// <summary>
        /// 撤单全部
        /// </summary>
        /// <returns></returns>
        public OrderResponse WithdrawAllOrder()
        {
            if (!IsInitialized)
            {
                throw new Exception("还未初始化，无法使用");
            }

            return Proxy.WithdrawAllOrder();
        }

        /// <summary>
        /// Withdraws only the given items; isManualWithdraw goes to the proxy unchanged.
        /// </summary>
        public OrderResponse WithdrawOrder(IEnumerable<BatchOrderProxyItemInfo> orderitems, bool isManualWithdraw)
        {
            if (!IsInitialized)
            {
                throw new Exception("还未初始化，无法使用");
            }

            return Proxy.WithdrawOrder(orderitems, isManualWithdraw);
        }


        #region 批量改单
        /// <summary>
        /// 开始批量改单
        /// </summary>
        public void BeginFillOrder()
        {
            if (!IsInitialized)
            {
                throw new Exception("还未初始化，无法使用");
            }
            Proxy.BeginFillOrder();
        }
        /// <summary>
        /// 添加批量改单子项
        /// </summary>
        /// <param name="item"></param>
        /// <param name="pricetype"></param>
        /// <param name="price"></param>
        public void AppendFillOrderItem(BatchOrderProxyItemInfo item, OrderPriceType pricetype, double price = 0.00, char mktOrderFlg = ' ')
        {
            if (!IsInitialized)
            {
                throw new Exception("还未初始化，无法使用");
            }
            Proxy.AppendFillOrderItem(item, pricetype, price, mktOrderFlg);
        }

        /// <summary>
        /// 确认批量改单
        /// </summary>
        /// <returns></returns>
        public OrderANS CommitFillOrder(int millisecondsTimeout = 10 * 1000)
        {
            if (!IsInitialized)
            {
                throw new Exception("还未初始化，无法使用");
            }
            return Proxy.CommitFillOrder(millisecondsTimeout);
        }
        #endregion

        /// <summary>
        /// 查找
        /// </summary>
        /// <param name="selectfunc"></param>
        /// <returns></returns>
        public List<BatchOrderProxyItemInfo> SelectOrderItem(Func<BatchOrderProxyItemInfo, bool> selectfunc)
        {
            if (!IsInitialized)
            {
                throw new Exception("还未初始化，无法使用");
            }

            return Proxy.SelectOrderItem(selectfunc);
        }

        public BatchOrderProxyChild SelectOrderItemToProxyItem(Func<BatchOrderProxyItemInfo, bool> selectfunc)
        {
            if (!IsInitialized)
            {
                throw new Exception("还未初始化，无法使用");
            }

            return Proxy.SelectOrderItemToProxyItem(selectfunc);
        }


        /// <summary>
        /// False when there is no proxy.
        /// </summary>
        public bool IsOrderAllSuccess
        {
            get { return Proxy != null && Proxy.IsOrderAllSuccess; }
        }
        /// <summary>
        /// True when there is no proxy, so a failed creation reads as an error.
        /// </summary>
        public bool IsErrorProxy
        {
            get { return Proxy == null || Proxy.IsErrorProxy; }
        }
        public string ErrorCode
        {
            get { return Proxy == null ? null : Proxy.ErrorCode; }
        }

        public string ErrorMsg
        {
            get { return Proxy == null ? null : Proxy.ErrorMsg; }
        }

        public IList<OrderANSDetailItem> ANSMsgList
        {
            get { return Proxy == null ? null : Proxy.ANSMsgList; }
        }

        public ObservableCollection<BatchOrderProxyItemInfo> OrderItemInfos
        {
            get { return Proxy == null ? null : Proxy.OrderItemInfos; }
        }

        /// <summary>
        /// Reports 'F' when no proxy exists, otherwise the proxy's own state character.
        /// </summary>
        public char State
        {
            get { return Proxy == null ? 'F' : Proxy.State; }
        }

        public OrderANS FirstOrderANS
        {
            get { return Proxy == null ? null : Proxy.FirstOrderANS; }
        }


        /// <summary>
        /// Disposes the proxy only if one was created. On a manager that never built a proxy it
        /// does nothing.
        /// </summary>
        public void Dispose()
        {
            if (Proxy != null)
            {
                Proxy.Dispose();
            }
        }
        /// <summary>
        /// Items gathered between BeginInit and EndInit. The constructors and ReloadInit do not use
        /// them.
        /// </summary>
        private List<OrderItem> OrderItems = new List<OrderItem>();

        public BatchOrderProxy Proxy { get; private set; }

        /// <summary>
        /// Set by every path that builds the proxy, even when the creator returns null, and never
        /// cleared.
        /// </summary>
        private bool IsInitialized = false;
    }
}
