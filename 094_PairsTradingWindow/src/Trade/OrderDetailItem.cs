/*
 * Wraps one BatchOrderProxyItemInfo, together with its BatchOrderProxyMgr and a group number, as a
 * bindable row. On top of that it adds a checked flag, whether the checkbox can be changed, a
 * status character, a request status string and the last order price. The constructor rejects a
 * null item or proxy. The item, proxy and group never change afterwards.
 */
using System;
using Cubic.Business;
using Cubic.Trade;
using QuadeRia.Common.Database;
using QuadeRia.Common.Helpers;

namespace PairsTradingWindow.Trade
{
    /// <summary>
    /// 交易对下单的对象
    /// </summary>
    public class OrderDetailItem : NotifyObject
    {
        internal readonly BatchOrderProxyMgr OrderProxy = null;

        /// <summary>
        /// 是否勾选
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set 
            {
                isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// 表示勾选框是否可用
        /// </summary>
        public bool IsCheckedChangeEnable
        {
            get { return isCheckedChangeEnable; }
            // Only code in this assembly can lock or unlock the checkbox. External callers can
            // read it but not set it.
            internal set
            {
                isCheckedChangeEnable = value;
                OnPropertyChanged("IsCheckedChangeEnable");
            }
        }
        /// <summary>
        /// A new row starts checked, and its checkbox can be changed.
        /// </summary>
        private bool isChecked = true;
        private bool isCheckedChangeEnable = true;

        /// <summary>
        /// 交易对的状态值，值有Ready,Running和Finished三种。
        /// </summary>
        public char Status
        {
            get { return status; }
            internal set
            {
                // Status and ItemStatus raise PropertyChanged only when the value actually
                // changes. IsChecked and LastOrderPrice raise it on every set.
                if (status != value)
                {
                    status = value;
                    OnPropertyChanged("Status");
                }
            }
        }
        /// <summary>
        /// A new row starts with status '1' and request status "N".
        /// </summary>
        private char status = '1';

        /// <summary>
        /// 交易请求状态(N:新建:M:修改:C:撤单)
        /// </summary>
        public string ItemStatus
        {
            get { return itemStatus; }
            internal set
            {
                if (itemStatus != value)
                {
                    itemStatus = value;
                    OnPropertyChanged("ItemStatus");
                }
            }
        }
	    private string itemStatus = "N";

        /// <summary>
        /// 最近一次的委托价。
        /// </summary>
        public double LastOrderPrice
        {
            get { return lastOrderPrice; }
            internal set
            {
                lastOrderPrice = value;
                OnPropertyChanged("LastOrderPrice");
            }
        }
	    private double lastOrderPrice;

        /// <summary>
        /// 获取当前用于进行下单的对象。
        /// </summary>
        public BatchOrderProxyItemInfo ItemInfo { get; private set; }

        /// <summary>
        /// 最后一次下单时间
        /// </summary>
        internal DateTime LastFillTime = DateTimeHelper.Now;

        /// <summary>
        /// 所属分组。
        /// </summary>
        internal readonly int Group;

        internal OrderDetailItem(BatchOrderProxyItemInfo iteminfo, BatchOrderProxyMgr orderproxy, int group)
        {
            // Both arguments are checked before any field is assigned, so a bad call builds no
            // partly set row.
            if (iteminfo == null)
                throw new ArgumentNullException("iteminfo");
            if (orderproxy == null)
                throw new ArgumentNullException("orderproxy");
            this.OrderProxy = orderproxy;
            this.ItemInfo = iteminfo;
		    this.Group = group;
        }
    }
}
