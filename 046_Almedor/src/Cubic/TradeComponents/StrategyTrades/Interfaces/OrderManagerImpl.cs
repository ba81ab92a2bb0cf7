/*
 * Adapts a batch order proxy manager to the strategy engine's OrderBase contract. Order prompts on
 * buys, resolves account and symbol, then builds a fresh one-item BatchOrderProxyMgr, and the
 * OrderProxyMgr setter moves the event subscriptions to it. State, success, errors and items are
 * all read from whichever manager is current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StrategyTrade;
using StrategyTrade.Interfaces;
using Cubic.Trade;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Wizard;
using OrderPriceType = StrategyTrade.Interfaces.OrderPriceType;

namespace Cubic.TradeComponents.StrategyTrades.Interfaces
{
  class OrderManagerImpl : OrderBase
  {
    private BatchOrderProxyMgr _OrderProxyMgr;
    /// <summary>
    /// Swapping unsubscribes and disposes the previous manager before attaching the new one, so a
    /// replaced manager no longer raises events through this order; assigning null only detaches
    /// and disposes.
    /// </summary>
    public BatchOrderProxyMgr OrderProxyMgr
    {
      get { return _OrderProxyMgr; }
      set
      {
        if (_OrderProxyMgr != null)
        {
          _OrderProxyMgr.StateChanged -= OrderProxyMgr_StateChanged;
          _OrderProxyMgr.OrderItemUpdate -= OrderProxyMgr_OrderItemUpdate;
          _OrderProxyMgr.Dispose();
        }
        _OrderProxyMgr = value;
        if (_OrderProxyMgr != null)
        {
          _OrderProxyMgr.StateChanged += OrderProxyMgr_StateChanged;
          _OrderProxyMgr.OrderItemUpdate += OrderProxyMgr_OrderItemUpdate;
        }
      }
    }

    public OrderManagerImpl(TradeStrategy strategy)
      : base(strategy)
    {
      OrderProxyMgr = new BatchOrderProxyMgr();
    }

    private void OrderProxyMgr_OrderItemUpdate(object o, OrderItemUpdateEventArgs e)
    {
      RaiseOrderItemUpdateEvent(new OrderItemImpl(e.OrderItem));
    }

    private void OrderProxyMgr_StateChanged(object sender, StateChangedEventArgs arg)
    {
      // Passes this order, not the manager, as the source of the change.
      RaiseStateChangedEvent(this);
    }

    private bool IsManuallyCanceled;

    public override bool IsOrderCanceled
    {
      // True when the buy risk prompt was refused for the latest order, or when the current
      // manager reports itself an error proxy.
      get { return IsManuallyCanceled || OrderProxyMgr.IsErrorProxy; }
    }

    public override bool IsOrderSuccess
    {
      get { return OrderProxyMgr.IsOrderAllSuccess; }
    }

    public override OrderState State
    {
      get
      {
        // Char '1' maps to Ordered, '2' to AllKnocked and '3' to Withdrawed; any other char also
        // reads as Ordered.
        switch (OrderProxyMgr.State)
        {
          case '1':
            return OrderState.Ordered;
          case '2':
            return OrderState.AllKnocked;
          case '3':
            return OrderState.Withdrawed;
          default:
            return OrderState.Ordered;
        }
      }
    }

    public override void Order(int barNum, AccountBase account, string serverCode, char bsFlag, 
      long orderQty, OrderPriceType opt, double price, char marketOrderFlag, char ocFlag, bool confirm, int timeout)
    {
      // A refusal counts for the order it refused only: a strategy resumed and ordering again is
      // not reported canceled by it.
      IsManuallyCanceled = false;
      // Only buys show the risk alarm; on refusal the method returns before replacing the manager,
      // so State and items still come from the previous one.
      if (bsFlag == BsFlag.BS_BUY)
      {
        var list = new List<string>()
        {
          serverCode
        };
        if (!StockRiskMsgAlarmHelper.Show(list, TradeStrategy.InvokeControl as WindowBase))
        {
          IsManuallyCanceled = true;
          return;
        }           
      }

      // An unknown internal account id throws before any manager is built.
      var acct = TradeCenter.TraCenter.GetAcctID(account.InternalAcctId);
      if (acct == null)
      {
        throw new ArgumentException(string.Format("找不到指定的资金帐号InternalAcctId：{0}", account.InternalAcctId));
      }
      
      // Any price type other than market falls back to a limit order.
      Trade.OrderPriceType trOrderPriceType = Trade.OrderPriceType.LimitOrder;
      switch (opt)
      {
        case OrderPriceType.LimitOrder:
          trOrderPriceType = Trade.OrderPriceType.LimitOrder;
          break;
        case OrderPriceType.MarketOrder:
          trOrderPriceType = Trade.OrderPriceType.MarketOrder;
          break;
        default:
          break;
      }

      // Through the setter, this disposes the previous order's manager.
      OrderProxyMgr = new BatchOrderProxyMgr();
      OrderProxyMgr.BeginInit();
      var stk = QuotationCenter.QuotCenter.GetSymbol(serverCode);
      // Market orders send price 0 with the given market flag; limit orders send the given price
      // with a blank flag.
      OrderProxyMgr.AppendInitItem(new OrderItem()
      {
        InternalAcctId = acct.Account.InternalAcctId,
        BSType = bsFlag,
        RegID = acct.Account.GetMainRegIDByExchID(stk.ExchID),
        MktOrderFlag = trOrderPriceType == Trade.OrderPriceType.MarketOrder ? marketOrderFlag : ' ',
        OrderPrice = trOrderPriceType == Trade.OrderPriceType.LimitOrder ? price : 0,
        ExchID = stk.ExchID,
        OrderQty = orderQty,
        StkID = stk.TradeCode,
        OCFlag = ocFlag,
        OrderTypeFlag = OrderFlagConstants.GeneralOrder,
        OrderTypeDetailFlag = OrderFlagConstants.GeneralOrderOption
      });

      // Without confirm, no confirmation object is passed.
      OrderProxyMgr.EndInit(11, "", confirm ? new CommonTradeConfirmation(TradeStrategy.InvokeControl as WindowBase) : null);
    }

    public override IEnumerable<global::StrategyTrade.Interfaces.TradeError> GetErrors()
    {
      // Select is lazy, so wrappers come from whichever manager is current when the caller
      // enumerates.
      return OrderProxyMgr.ANSMsgList.Select(x => new global::StrategyTrade.Interfaces.TradeError(x.ErrCode, x.ErrMsg));    
    }

    public override IEnumerable<OrderItemBase> GetOrderItems()
    {
      return OrderProxyMgr.OrderItemInfos.Select(x => new OrderItemImpl(x));
    }

    public override void Withdraw()
    {
      OrderProxyMgr.WithdrawAllOrder();
    }

    public override void Dispose()
    {
      // The setter detaches events and disposes the current manager.
      OrderProxyMgr = null;
    }
  }
}
