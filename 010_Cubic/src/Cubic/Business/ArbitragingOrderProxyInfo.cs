using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Trade;

namespace Cubic.Business
{
    /// <summary>
    /// A row of an arbitrage's order list.
    /// </summary>
    public abstract class ArbitragingOrderProxyItemBase
    {
    }

    /// <summary>
    /// One batch of an arbitrage (its proxy and batch serial number) with a row per order item,
    /// the rows still running, and a quote subscription for the items' symbols. The caller follows
    /// the proxy's events and updates the rows.
    /// </summary>
    public class ArbitragingOrderProxyInfo
    {
        public ArbitragingOrderProxyInfo(BatchOrderProxyMgr proxy, string basketName, int arbitragingNo, int arbitragingStatus, long batchSerialNo)
        {
            if (proxy == null)
                throw new ArgumentNullException("proxy");
            this.Proxy = proxy;
            this.BasketName = basketName;
            this.ArbitragingNo = arbitragingNo;
            this.ArbitragingStatus = arbitragingStatus;
            this.BatchSerialNo = batchSerialNo;
            this.SubProxy = new SubscribeProxy(new SymbolField[] { SymbolField.BuyPrice1, SymbolField.SellPrice1, SymbolField.KnockPrice });
            if (proxy.OrderItemInfos != null)
            {
                foreach (var p in proxy.OrderItemInfos)
                {
                    AddItem(p, null);
                }
            }
        }

        public BatchOrderProxyMgr Proxy { get; private set; }

        public string BasketName { get; private set; }

        public int ArbitragingNo { get; private set; }

        public int ArbitragingStatus { get; private set; }

        public long BatchSerialNo { get; private set; }

        public SubscribeProxy SubProxy { get; set; }

        public ObservableCollection<ArbitragingOrderProxyItemBase> AllOrderProxyItems = new ObservableCollection<ArbitragingOrderProxyItemBase>();

        /// <summary>
        /// The rows not yet complete; bound to the view, so changed on the dispatcher thread.
        /// </summary>
        public ObservableCollection<ArbitragingOrderProxyItemBase> RunningItems = new RWObservableCollection<ArbitragingOrderProxyItemBase>();

        /// <summary>
        /// Adds a row for an item recalled into this batch, showing the price it was ordered at.
        /// </summary>
        public void AddOrderItem(BatchOrderProxyItemInfo item, double orderPrice)
        {
            AddItem(item, orderPrice);
        }

        public void AddOrderItems(List<BatchOrderProxyItemInfo> items)
        {
            foreach (var item in items)
            {
                AddItem(item, null);
            }
        }

        /// <summary>
        /// Items without a symbol get no row. Without a price given, the row shows the price of
        /// the item's newest record that is neither "NF" nor "NI" (the market-order text for a
        /// market order).
        /// </summary>
        private void AddItem(BatchOrderProxyItemInfo p, double? orderPrice)
        {
            if (p == null || p.Symbol == null)
                return;
            if (this.SubProxy != null)
                this.SubProxy.SubscribeAsync(p.Symbol);
            var row = new ArbitragingOrderProxyItem
            {
                Item = p,
                BatchSerialNo = this.BatchSerialNo,
                SFFlag = p.Symbol.SymbolType == SymbolType.Future ? 'F' : 'S'
            };
            if (orderPrice.HasValue)
            {
                row.LastOrderPrice = orderPrice.Value;
            }
            else
            {
                var r = p.Records.OrderByDescending(x => x.OrderTime).FirstOrDefault(x => x.StatusCode != "NF" && x.StatusCode != "NI");
                if (r != null)
                {
                    if (r.MktOrderFlag != ' ')
                        row.LastOrderPrice = GlobalConst.TransGlobalConstById(
                            GlobalConst.TransGlobalConstById("Exch_Mkt", p.Symbol.ExchID.ToString()),
                            r.MktOrderFlag.ToString());
                    else
                        row.LastOrderPrice = r.OrderPrice;
                }
            }
            if (p.IsComplete)
            {
                row.IsChecked = false;
                row.IsCheckedChangeEnable = false;
                row.Status = '2';
            }
            this.AllOrderProxyItems.Add(row);
            if (!p.IsComplete)
            {
                CommonDispatcher.Dispatcher.Invoke(new Action(() => this.RunningItems.Add(row)));
            }
        }

        /// <summary>
        /// Row model for one order item of the batch.
        /// </summary>
        public class ArbitragingOrderProxyItem : ArbitragingOrderProxyItemBase, INotifyPropertyChanged
        {
            private bool isChecked = true;
            private bool isCheckedChangeEnable = true;
            private char _SFFlag = 'S';
            private object lastOrderPrice;
            private char status = '1';
            private string itemStatus = "N";
            private BatchOrderProxyItemInfo item;

            /// <summary>
            /// Starts at creation, so withdraw intervals of a fresh row count from when it was listed.
            /// </summary>
            public DateTime LastFillTime = DateTimeHelper.Now;

            public long BatchSerialNo { get; set; }

            public bool IsChecked
            {
                get { return isChecked; }
                set { isChecked = value; OnPropertyChanged("IsChecked"); }
            }

            public bool IsCheckedChangeEnable
            {
                get { return isCheckedChangeEnable; }
                set { isCheckedChangeEnable = value; OnPropertyChanged("IsCheckedChangeEnable"); }
            }

            public char SFFlag
            {
                get { return _SFFlag; }
                set { _SFFlag = value; OnPropertyChanged("SFFlag"); }
            }

            public object LastOrderPrice
            {
                get { return lastOrderPrice; }
                set { lastOrderPrice = value; OnPropertyChanged("LastOrderPrice"); }
            }

            public char Status
            {
                get { return status; }
                set
                {
                    if (status != value)
                    {
                        status = value;
                        OnPropertyChanged("Status");
                    }
                }
            }

            public string ItemStatus
            {
                get { return itemStatus; }
                set
                {
                    if (itemStatus != value)
                    {
                        itemStatus = value;
                        OnPropertyChanged("ItemStatus");
                    }
                }
            }

            public BatchOrderProxyItemInfo Item
            {
                get { return item; }
                set { item = value; OnPropertyChanged("Item"); }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            private void OnPropertyChanged(string name)
            {
                if (PropertyChanged != null)
                {
                    CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                    {
                        if (PropertyChanged != null)
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs(name));
                        }
                    }));
                }
            }
        }
    }
}
