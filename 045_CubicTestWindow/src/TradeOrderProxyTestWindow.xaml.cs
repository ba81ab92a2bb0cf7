/*
 * Drives a test window that places a fixed batch of five limit buy orders through a batch order
 * proxy, then exercises withdraw, fill and child-proxy operations on it. Each command property
 * returns a new ControlCommand whose delegate reads and writes the shared orderproxy field.
 * NewOrder must therefore run first: WithdrawAllOrder, FillAllOrder and CreateProxyItem return
 * without doing anything while orderproxy is null. OrderItems mirrors the proxy's item infos, and
 * SelectItem is the item that the per-item commands act on. ChildOrderItems mirrors the items of
 * the child proxy built by CreateProxyItem.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Cubic.Wizard;
using Cubic.Trade;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using Cubic.Business;
using Cubic.GlobalInfo;

namespace Cubic.TestWindow
{
    /// <summary>
    /// TradeOrderProxyTestWindow.xaml 的交互逻辑
    /// </summary>
    public class TradeOrderProxyTestWindow : WindowBase
    {
        /// <summary>
        /// Bound list of the current batch's item infos. NewOrder clears it and refills it from
        /// orderproxy.OrderItemInfos, and FillAllOrder walks it to decide which items to append to
        /// a fill.
        /// </summary>
        public ObservableCollection<BatchOrderProxyItemInfo> OrderItems
        {
            get { return (ObservableCollection<BatchOrderProxyItemInfo>)GetValue(OrderItemsProperty); }
            set { SetValue(OrderItemsProperty, value); }
        }
        // Using a DependencyProperty as the backing store for OrderItems.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty OrderItemsProperty =
            DependencyProperty.Register("OrderItems", typeof(ObservableCollection<BatchOrderProxyItemInfo>), typeof(TradeOrderProxyTestWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler OrderItemsChanged;


        /// <summary>
        /// The item that WithdrawOrder and FillOrder act on; both commands do nothing while it is
        /// null.
        /// </summary>
        public BatchOrderProxyItemInfo SelectItem
        {
            get { return (BatchOrderProxyItemInfo)GetValue(SelectItemProperty); }
            set { SetValue(SelectItemProperty, value); }
        }
        // Using a DependencyProperty as the backing store for SelectItem.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectItemProperty =
            DependencyProperty.Register("SelectItem", typeof(BatchOrderProxyItemInfo), typeof(TradeOrderProxyTestWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler SelectItemChanged;



        /// <summary>
        /// Items of the child proxy made by CreateProxyItem, cleared and refilled each time that
        /// command gets past its null check.
        /// </summary>
        public ObservableCollection<BatchOrderProxyItemInfo> ChildOrderItems
        {
            get { return (ObservableCollection<BatchOrderProxyItemInfo>)GetValue(ChildOrderItemsProperty); }
            set { SetValue(ChildOrderItemsProperty, value); }
        }
        // Using a DependencyProperty as the backing store for ChildOrderItems.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ChildOrderItemsProperty =
            DependencyProperty.Register("ChildOrderItems", typeof(ObservableCollection<BatchOrderProxyItemInfo>), typeof(TradeOrderProxyTestWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler ChildOrderItemsChanged;


        /// <summary>
        /// Loads the XAML first, then assigns fresh empty collections through the dependency
        /// properties, so the commands can call Clear and Add on them without a null check.
        /// </summary>
        public TradeOrderProxyTestWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("TradeOrderProxyTestWindow.xaml", UriKind.Relative));

            this.OrderItems = new ObservableCollection<BatchOrderProxyItemInfo>();
            this.ChildOrderItems = new ObservableCollection<BatchOrderProxyItemInfo>();
        }

        /// <summary>
        /// Batch proxy shared by the batch commands; null until NewOrder gets a non-null result,
        /// and replaced by each later run of NewOrder.
        /// </summary>
        BatchOrderProxy orderproxy;

        /// <summary>
        /// Each get builds a new command object, and its delegate does the work only when the
        /// command is executed.
        /// </summary>
        public IControlCommand NewOrder
        {
            get
            {
                return new ControlCommand(delegate(ControlCommand cc)
                {
                    // Clearing first means the list shows only the new batch, and stays empty if
                    // the creator returns null.
                    this.OrderItems.Clear();
                    List<OrderItem> orderitems = new List<OrderItem>();

                    // Takes the first account returned for market 'S' whose AcctID equals the
                    // fixed string. Every order below reuses that account's InternalAcctId and its
                    // main RegID for exchange '0'.
                    var acctid = BusinessCenter.TradeCenter.GetAcctIDBaseByMarket('S').FirstOrDefault(x => x.Account.AcctID == "000000201204");
                    // The five buy orders share the account, exchange and flags and differ only in
                    // stock id, price and quantity; this one, for example, is 100 units at 7.44.
                    orderitems.Add(new OrderItem
                    {
                        InternalAcctId = acctid.Account.InternalAcctId,
                        BSType = 'B',
                        RegID = acctid.Account.GetMainRegIDByExchID('0'),
                        MktOrderFlag = ' ',
                        OrderPrice = 7.44,
                        ExchID = '0',
                        OrderQty = 100,
                        StkID = "600000",
                        OrderTypeFlag = "0",
                        OrderTypeDetailFlag = "00",
                    });

                    orderitems.Add(new OrderItem
                    {
                        InternalAcctId = acctid.Account.InternalAcctId,
                        BSType = 'B',
                        RegID = acctid.Account.GetMainRegIDByExchID('0'),
                        MktOrderFlag = ' ',
                        OrderPrice = 5.85,
                        ExchID = '0',
                        OrderQty = 200,
                        StkID = "600016",
                        OrderTypeFlag = "0",
                        OrderTypeDetailFlag = "00",
                    });

                    orderitems.Add(new OrderItem
                    {
                        InternalAcctId = acctid.Account.InternalAcctId,
                        BSType = 'B',
                        RegID = acctid.Account.GetMainRegIDByExchID('0'),
                        MktOrderFlag = ' ',
                        OrderPrice = 3.68,
                        ExchID = '0',
                        OrderQty = 100,
                        StkID = "600050",
                        OrderTypeFlag = "0",
                        OrderTypeDetailFlag = "00",
                    });

                    orderitems.Add(new OrderItem
                    {
                        InternalAcctId = acctid.Account.InternalAcctId,
                        BSType = 'B',
                        RegID = acctid.Account.GetMainRegIDByExchID('0'),
                        MktOrderFlag = ' ',
                        OrderPrice = 10.30,
                        ExchID = '0',
                        OrderQty = 100,
                        StkID = "600036",
                        OrderTypeFlag = "0",
                        OrderTypeDetailFlag = "00",
                    });

                    orderitems.Add(new OrderItem
                    {
                        InternalAcctId = acctid.Account.InternalAcctId,
                        BSType = 'B',
                        RegID = acctid.Account.GetMainRegIDByExchID('0'),
                        MktOrderFlag = ' ',
                        OrderPrice = 18.80,
                        ExchID = '0',
                        OrderQty = 300,
                        StkID = "600188",
                        OrderTypeFlag = "0",
                        OrderTypeDetailFlag = "00",
                    });

                    // The proxy is built from the whole list in one call with the short timeout.
                    // Only when it is non-null are its item infos copied into OrderItems, in the
                    // order the proxy lists them.
                    orderproxy = BatchOrderProxy.BatchOrderProxyCreator(orderitems, oderdemode: 0, itc: null, timeout: Cubic.Connection.Timeout.Short);
                    if (orderproxy != null)
                    {
                        foreach (var item in orderproxy.OrderItemInfos)
                        {
                            this.OrderItems.Add(item);
                        }
                    }
                });
            }
        }

        public IControlCommand WithdrawAllOrder
        {
            get
            {
                return new ControlCommand(delegate(ControlCommand cc)
                {
                    // The whole batch is withdrawn through the proxy in one call; before NewOrder
                    // this does nothing.
                    if (orderproxy != null)
                    {
                        orderproxy.WithdrawAllOrder();
                    }
                });
            }
        }

        public IControlCommand FillAllOrder
        {
            get
            {
                return new ControlCommand(delegate(ControlCommand cc)
                {
                    if (orderproxy != null)
                    {
                        // Fills follow a begin, append, commit sequence on the proxy:
                        // BeginFillOrder opens the fill, each eligible item is appended with its
                        // limit price, and CommitFillOrder is called with 10000 once all items are
                        // appended.
                        orderproxy.BeginFillOrder();
                        foreach (var item in this.OrderItems)
                        {
                            // Items whose CanFillOrder is false, and items whose stock id is none
                            // of the five below, are not appended. Each stock has its own fixed
                            // limit price; for example, the 600188 item, ordered at 18.80, is
                            // appended at 20.
                            if (item.CanFillOrder())
                            {
                                if (item.StkId == "600000")
                                {
                                    orderproxy.AppendFillOrderItem(item, OrderPriceType.LimitOrder, 8, ' ');
                                }
                                else if (item.StkId == "600016")
                                {
                                    orderproxy.AppendFillOrderItem(item, OrderPriceType.LimitOrder, 6, ' ');
                                }
                                else if (item.StkId == "600050")
                                {
                                    orderproxy.AppendFillOrderItem(item, OrderPriceType.LimitOrder, 4, ' ');
                                }
                                else if (item.StkId == "600188")
                                {
                                    orderproxy.AppendFillOrderItem(item, OrderPriceType.LimitOrder, 20, ' ');
                                }
                                else if (item.StkId == "600036")
                                {
                                    orderproxy.AppendFillOrderItem(item, OrderPriceType.LimitOrder, 11d, ' ');
                                }
                            }
                        }
                        orderproxy.CommitFillOrder(10000);
                    }
                });
            }
        }

        public IControlCommand WithdrawOrder
        {
            get
            {
                return new ControlCommand(delegate(ControlCommand cc)
                    {
                        // Acts on the selected item through its own WithdrawOrder rather than
                        // through orderproxy, so it does not check whether a batch exists.
                        if (SelectItem != null)
                        {
                            SelectItem.WithdrawOrder();
                        }
                    });
            }
        }

        public IControlCommand FillOrder
        {
            get
            {
                return new ControlCommand(delegate(ControlCommand cc)
                {
                    // Uses the same stock-to-price mapping as FillAllOrder but with different
                    // prices, and issues the fill directly on the selected item instead of
                    // appending it to a batch. For example, a selected 600000 item is filled at
                    // 13.11 instead of 8.
                    if (SelectItem != null && SelectItem.CanFillOrder())
                    {
                        if (SelectItem.StkId == "600000")
                        {
                            SelectItem.FillOrder(OrderPriceType.LimitOrder, 13.11d, ' ');
                        }
                        else if (SelectItem.StkId == "600016")
                        {
                            SelectItem.FillOrder(OrderPriceType.LimitOrder, 5.11d, ' ');
                        }
                        else if (SelectItem.StkId == "600050")
                        {
                            SelectItem.FillOrder(OrderPriceType.LimitOrder, 5.65d, ' ');
                        }
                        else if (SelectItem.StkId == "600188")
                        {
                            SelectItem.FillOrder(OrderPriceType.LimitOrder, 28d, ' ');
                        }
                        else if (SelectItem.StkId == "600036")
                        {
                            SelectItem.FillOrder(OrderPriceType.LimitOrder, 13.28d, ' ');
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Child proxy from the last CreateProxyItem run; null if that selection returned null.
        /// </summary>
        BatchOrderProxyChild proxyitem;
        public IControlCommand CreateProxyItem
        {
            get
            {
                return new ControlCommand(delegate(ControlCommand cc)
                {
                    // Returns before clearing when no batch exists, so ChildOrderItems keeps its
                    // earlier contents in that case. Otherwise the list is cleared even if the
                    // selection below yields null.
                    if (orderproxy == null) return;
                    ChildOrderItems.Clear();
                    // The predicate keeps only the 600000, 600016 and 600050 items, so at most
                    // three of the five orders move into the child proxy; their infos are then
                    // copied into ChildOrderItems.
                    proxyitem = orderproxy.SelectOrderItemToProxyItem(x => x.StkId == "600000" || x.StkId == "600016" || x.StkId == "600050");
                    if (proxyitem == null) return;
                    foreach (var item in proxyitem.OrderItemInfos)
                    {
                        ChildOrderItems.Add(item);
                    }
                });
            }
        }
    }
}
