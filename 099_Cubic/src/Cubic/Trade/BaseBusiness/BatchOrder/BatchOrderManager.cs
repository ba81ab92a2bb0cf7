/*
 * Keeps a trading account's combined orders, keyed by BatchSerialNo, and relays each order's
 * update event to OnUpdateBatchOrderInfoChanged. For an incoming record, CheckBacthOrder resolves
 * its batch. It returns at once when the batch matches the last one seen; otherwise it looks the
 * batch up and, if missing, asks the overridable CreateBatchOrder factory for one, registers it
 * and raises NewBatchOrderCreated. The base InitBatchOrder, BatchOrder and CreateBatchOrder do
 * nothing or return null, so no batch is created unless a subclass overrides CreateBatchOrder.
 * Config changes are pushed to every registered batch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cubic.GlobalInfo;
using Cubic.Trade.BaseBusiness.BatchOrder.GroupOrder;
using Protocol;
using System.Linq;

namespace Cubic.Trade.BaseBusiness.BatchOrder
{
    /// <summary>
    /// 合单交易管理器
    /// </summary>
    /// <typeparam name="W"></typeparam>
    /// <typeparam name="T"></typeparam>
    public class BatchOrderManager<W, T> : TradeAccountBase
        where W : Cubic.Trade.BaseBusiness.BatchOrder.BatchOrderBase<T>
        where T : BatchOrderItem, new()
    {

        /// <summary>
        /// Set from the constructor, which rejects null.
        /// </summary>
        protected Cubic.Trade.BaseBusiness.BatchOrder.GroupOrder.BatchOrderConfig batchOrderConfig;

        protected bool IsInitialized;

        /// <summary>
        /// Guarded by its ICollection SyncRoot when adding and looking up.
        /// </summary>
        private readonly List<W> batchOrderInfos = new List<W>();
        /// <summary>
        /// 最后一个批量交易记录
        /// </summary>
        protected W LastBatchOrderBase;
        /// <summary>
        /// 交易方式
        /// </summary>
        public int OrderMode { get; set; }

        public BatchOrderManager(BatchOrderConfig config)
        {
            if (config == null) throw new Exception("无配置文件信息");
            this.batchOrderConfig = config;
        }

        /// <summary>
        /// 批量订单，为了断线重连和收到消息
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<W> BatchOrderInfos
        {
            // Wraps the live list without copying, so batches added later show through.
            get { return new System.Collections.ObjectModel.ReadOnlyCollection<W>(batchOrderInfos); }
        }

        /// <summary>
        /// 生成批量委托
        /// </summary>
        /// <param name="batchOrderName"></param>
        /// <returns></returns>
        public string GetBatchOrderName(string batchOrderName)
        {
            int index = 0;
            string batchOrderName1 = "";
            while (true)
            {
                // Appends an increasing index in full-width parentheses until the name is unused.
                // Example: "Basket" with "Basket（1）" taken returns "Basket（2）".
                batchOrderName1 = string.Format("{0}（{1}）", batchOrderName, ++index);
                if (!this.batchOrderInfos.Any(x => x.BatchOrderName == batchOrderName1))
                {
                    return batchOrderName1;
                }
            }
        }

        protected void AddBatchOrderItem(W batchOrder)
        {
            lock (((System.Collections.ICollection)batchOrderInfos).SyncRoot)
            {
                // A batch with an already registered BatchSerialNo is disposed instead of added.
                // Only added batches are subscribed to the update event.
                if (!this.batchOrderInfos.Any(x => x.BatchSerialNo == batchOrder.BatchSerialNo))
                {
                    batchOrder.OnUpdateBatchOrderInfo += new Action<BatchOrderBase<T>>(batchOrder_OnUpdateBatchOrderInfo);
                    this.batchOrderInfos.Add(batchOrder);
                }
                else
                {
                    batchOrder.Dispose();
                    batchOrder = null;
                }
            }
        }

        void batchOrder_OnUpdateBatchOrderInfo(BatchOrderBase<T> obj)
        {
            // Relays a batch's update to outside listeners, if any.
            if (OnUpdateBatchOrderInfoChanged != null)
                OnUpdateBatchOrderInfoChanged(obj);
        }

        public override void Dispose()
        {
            base.Dispose();
            foreach (var item in batchOrderInfos)
            {
                // Each batch is unsubscribed before it is disposed, so it cannot call back into
                // this manager.
                item.OnUpdateBatchOrderInfo -= new Action<BatchOrderBase<T>>(batchOrder_OnUpdateBatchOrderInfo);
                item.Dispose();
            }
            batchOrderInfos.Clear();
        }

        public virtual void InitBatchOrder()
        {
        }

        public virtual IBusinessMessage BatchOrder(string batchOrderName, List<OrderItem> orderItems)
        {
            return null;
        }
        readonly object checkBatchOrderLocker = new object();
        /// <summary>
        /// 批量交易
        /// </summary>
        /// <param name="record"></param>
        protected void CheckBacthOrder(OrderRecordBase record)
        {
            lock (checkBatchOrderLocker)
            {
                // Fast path: consecutive records of the same batch skip the list lookup.
                if (LastBatchOrderBase != null && LastBatchOrderBase.BatchSerialNo == record.BatchSerialNo) return;
                W batchOrder = null;
                lock (((System.Collections.ICollection)batchOrderInfos).SyncRoot)
                {
                    batchOrder = this.batchOrderInfos.FirstOrDefault(x => x.BatchSerialNo == record.BatchSerialNo);
                }
                if (batchOrder == null)
                {
                    // A null from the factory registers nothing and leaves LastBatchOrderBase
                    // unchanged.
                    var newbatchOrderBase = this.CreateBatchOrder(record.BatchSerialNo);
                    if (newbatchOrderBase != null)
                    {
                        this.AddBatchOrderItem(newbatchOrderBase);
                        LastBatchOrderBase = newbatchOrderBase;
                        if (NewBatchOrderCreated != null)
                        {
                            // Raised while checkBatchOrderLocker is held, so handlers run inside
                            // that lock.
                            NewBatchOrderCreated(newbatchOrderBase);
                        }
                    }
                }
                else
                {
                    LastBatchOrderBase = batchOrder;
                }
            }
        }

        public virtual W CreateBatchOrder(long batchSerialNo)
        {
            return null;
        }

        public virtual event Action<W> NewBatchOrderCreated;

        /// <summary>
        /// 配置文件改变
        /// </summary>
        /// <param name="config"></param>
        public void SetBatchOrderConfig(BatchOrderConfig config)
        {
            // Passes the new config to every registered batch, which hands it on to its items.
            foreach (var item in batchOrderInfos)
            {
                item.SetBatchOrderConfig(config);
            }
        }

        public event Action<BatchOrderBase<T>> OnUpdateBatchOrderInfoChanged;

    }
}
