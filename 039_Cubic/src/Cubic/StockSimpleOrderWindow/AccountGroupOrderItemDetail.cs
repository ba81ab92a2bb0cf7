/*
 * Holds one row of an account-group order list: a symbol, its batch order info, and display flags
 * that the UI binds to through property-change notifications. The constructor stores its inputs
 * and starts a quote subscription for the symbol covering last price and best bid/ask price and
 * quantity. Dispose releases that subscription, so each instance must be disposed when its row is
 * dropped, or the subscription stays open.
 */
using System;
using Cubic.Connection;
using Cubic.Account;
using Cubic.Trade;
using QuadeRia.Common;
using Cubic.Quotation;

namespace Cubic.StockSimpleOrderWindow
{
    public class AccountGroupOrderItemDetail : NotifyObjectBase,IDisposable
    {
        private SymbolBase symbol;
        private BatchOrderProxyItemInfo batchOrderProxyItemInfo;
        /// <summary>
        /// Created at field initialization, so Dispose always has a proxy to check, even when the
        /// constructor returns early on a null symbol.
        /// </summary>
        private SubscribeProxy subscribeProxy = new SubscribeProxy(
            new SymbolField[] {
                SymbolField.KnockPrice,
                SymbolField.BuyQty1, SymbolField.SellQty1,
                SymbolField.BuyPrice1, SymbolField.SellPrice1 } );
        private string itemStatus = "N";

        public AccountGroupOrderItemDetail(SymbolBase symbol,BatchOrderProxyItemInfo batchOrderPoxy)
        {
            // With a null symbol nothing is assigned or subscribed: Symbol and
            // BatchOrderProxyItemInfo stay null and the flags keep their defaults.
            if (symbol == null)
                return;

            this.BatchOrderProxyItemInfo = batchOrderPoxy;
            this.Symbol = symbol;
            // Subscribes only after both properties are assigned; the call is not awaited here, so
            // the constructor does not wait for the subscription.
            this.subscribeProxy.SubscribeAsync(symbol);
        }

        public SymbolBase Symbol
        {
            get { return this.symbol; }
            // Internal setter: only this assembly can change the symbol after construction.
            internal set
            {
                if (this.symbol != value)
                {
                    this.symbol = value;
                    this.OnPropertyChanged("Symbol");
                }
            }
        }
        public BatchOrderProxyItemInfo BatchOrderProxyItemInfo
        {
            get { return this.batchOrderProxyItemInfo; }
            set
            {
                // Unlike the other setters, this one raises the notification even when the value
                // is unchanged.
                this.batchOrderProxyItemInfo = value;
                this.OnPropertyChanged("BatchOrderProxyItemInfo");
            }
        }

        public string ItemStatus
        {
            get { return this.itemStatus; }
            internal set
            {
                if (this.itemStatus != value)
                {
                    this.itemStatus = value;
                    this.OnPropertyChanged("ItemStatus");
                }
            }
        }

        private char status = '1';
        public char Status
        {
            get { return this.status; }
            set
            {
                if (this.status != value)
                {
                    this.status = value;
                    this.OnPropertyChanged("Status");
                }
            }
        }

        private bool isSelected = true;
        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }

        private bool isEnableSelected = true;
        public bool IsEnableSelected
        {
            get { return this.isEnableSelected; }
            internal set
            {
                if (this.isEnableSelected != value)
                {
                    this.isEnableSelected = value;
                    this.OnPropertyChanged("IsEnableSelected");
                }
            }
        }

        /// <summary>
        /// Plain auto-property: setting it raises no notification, so bound views will not refresh
        /// from it.
        /// </summary>
        public DateTime LastFillTime { get; set; }

        public void Dispose()
        {
            // The IsDisposed check lets Dispose run more than once without disposing the proxy
            // twice.
            if (this.subscribeProxy != null && !this.subscribeProxy.IsDisposed)
                this.subscribeProxy.Dispose();
        }
    }
}
