/*
 * Wraps a fast-order manager for one window. It forwards settings and order commands, and raises
 * the manager's touched-order deletion event again with the wrapper as sender. The wrapper's
 * settings are write-only and go straight through; TouchedPriceMode is cast from the UI enum to
 * the manager's enum. UCFastOrderIF is set as the manager's confirmation hook. It first runs the
 * stock risk alarm on the buy orders, then shows a touched-price confirmation or the plain stock
 * order dialog, and turns the user's answers into ConfirmResult values.
 */
namespace Cubic.Business
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using QuadeRia.Common;

    using Cubic.Quotation;
    using Cubic.Trade;
    using Cubic.Trade.BaseBusiness.FastOrder;
    using Cubic.Trade.ViewInterface;
    using Cubic.Wizard;

    using NorraBex;

    public class UCFastOrderManager
    {
        /// <summary>
        /// Created in the constructor and owned by this wrapper; Dispose is passed through to it.
        /// </summary>
        private FastOrderManager Manager;

        public UCFastOrderManager(WindowBase window)
        {
            Manager = new FastOrderManager();
            // Every dialog the manager's confirmation requests open has this window as its owner.
            Manager.ITradeConfirmation = new UCFastOrderIF(window);
            Manager.OnTouchedOrderDeleteEvent += new EventHandler<OnTouchedOrderDeleteEventArgs>(Manager_OnTouchedOrderDeleteEvent);
        }

        /// <summary>
        /// Raises the event again with this wrapper as sender, so subscribers never see the inner
        /// manager. Nothing happens when there are no subscribers.
        /// </summary>
        private void Manager_OnTouchedOrderDeleteEvent(object sender, OnTouchedOrderDeleteEventArgs e)
        {
            if (OnTouchedOrderDeleteEvent != null)
                OnTouchedOrderDeleteEvent(this, e);
        }

        public event EventHandler<OnTouchedOrderDeleteEventArgs> OnTouchedOrderDeleteEvent;
        public bool IsAutoSplit { set { Manager.IsAutoSplit = value; } }

        public int SplitStrategy { set { Manager.SplitStrategy = value; } }

        public bool IsConfirm { set { Manager.IsConfirm = value; } }

        public int AutoSplitQty { set { Manager.AutoSplitQty = value; } }

        public int RandomSplitMinQty { set { Manager.RandomSplitMinQty = value; } }

        public int RandomSplitMaxQty { set { Manager.RandomSplitMaxQty = value; } }

        public int RandomSplitType { set { Manager.RandomSplitType = value; } }

        public bool IsTilePriceOrder { set { Manager.IsTilePriceOrder = value; } }

        public int TileInterval { set { Manager.TileInterval = value; } }

        public int TileTicks { set { Manager.TileTicks = value; } }

        /// <summary>
        /// The enum cast converts by numeric value, so the two enums must keep matching values.
        /// </summary>
        public UCTouchedPriceOrderMode TouchedPriceMode { set { Manager.TouchedPriceMode = (TouchedPriceOrderMode)value; } }

        public int TouchedOrderTicks { set { Manager.TouchedOrderTicks = value; } }

        public void SetSymbol(SymbolBase symbol)
        {
            Manager.SetSymbol(symbol);
        }

        public void Reset()
        {
            Manager.Reset();
        }

        public bool ContainsTouchedPriceOrder()
        {
            return Manager.ContainsTouchedPriceOrder();
        }

        public void SentGeneralOrder(OrderInput input)
        {
            Manager.SentGeneralOrder(input);
        }

        public void SetTouchedPriceOrder(ExDouble price, OrderInput input, NorraBex.BuySell bs)
        {
            Manager.SetTouchedPriceOrder(price, input, bs);
        }

        public void AddTouchedPriceOrderQty(ExDouble price, long orderqty, NorraBex.BuySell bs)
        {
            Manager.AddTouchedPriceOrderQty(price, orderqty, bs);
        }

        public void RemoveTouchedPriceOrderByPrice(ExDouble price, NorraBex.BuySell bs)
        {
            Manager.RemoveTouchedPriceOrderByPrice(price, bs);
        }

        public void RemoveAllBuyTouchedPrice()
        {
            Manager.RemoveAllBuyTouchedPrice();
        }

        public void RemoveAllSellTouchedPrice()
        {
            Manager.RemoveAllSellTouchedPrice();
        }

        public void RevocationOrderByPrice(ExDouble price, NorraBex.BuySell bs, List<OrderRecordBase> orderlist)
        {
            Manager.RevocationOrderByPrice(price, bs, orderlist);
        }

        public void RevocationBuyOrders(List<OrderRecordBase> orderlist)
        {
            Manager.RevocationBuyOrders(orderlist);
        }

        public void RevocationSellOrders(List<OrderRecordBase> orderlist)
        {
            Manager.RevocationSellOrders(orderlist);
        }

        public void RevocationAllOrders(List<OrderRecordBase> orderlist)
        {
            Manager.RevocationAllOrders(orderlist);
        }

        public void DeleteTouchedPriceOrder()
        {
            Manager.DeleteTouchedPriceOrder();
        }

        public void Dispose()
        {
            Manager.Dispose();
        }
    }

    /// <summary>
    /// Implements both confirmation interfaces for one owner window, which is the parent of every
    /// alarm and confirmation dialog this class opens.
    /// </summary>
    class UCFastOrderIF : IFastOrderTradeConfirmation, ITradeConfirmation
    {
        private WindowBase Content;

        internal UCFastOrderIF(WindowBase wb)
        {
            Content = wb;
        }

        /// <summary>
        /// On any refusal the user picks between NotSentNotDelete, which keeps watching the trigger
        /// condition, and Cancel, which drops it. The prompt defaults to No, so Cancel.
        /// </summary>
        public ConfirmResult TouchOrderTradeConfirmation(OrderInput input, Cubic.Quotation.SymbolBase symbol, string compareRelation, double compareValue, TouchedPriceOrderMode mode, int touchedorderticks)
        {
            //温馨提示
            if (!StockRiskMsgAlarmHelper.Show
                (
                input.OrderList.Where(x => x.BSType == 'B').Select(x => x.ExchID + x.StkID), Content
                ))
            {
                // Reached when the user backs out of the risk alarm for the buy orders. Codes are
                // built as ExchID + StkID, and sell orders are never checked.
                if (System.Windows.MessageBox.Show("是否继续监控此条件", "",
                    System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning,
                    System.Windows.MessageBoxResult.No) == System.Windows.MessageBoxResult.Yes)
                {
                    return ConfirmResult.NotSentNotDelete;
                }
                else
                {
                    return ConfirmResult.Cancel;
                }
            }
            ConfirmOrder win = new ConfirmOrder();
            win.Input = input;
            win.CaptionName = "闪电触价下单";
            win.OrderMode = mode;
            win.OrderTicks = touchedorderticks;
            win.Symbol = symbol;
            // The condition compares the symbol's KnockPrice with compareValue using
            // compareRelation. The dialog's status is set from symbol.Clone(), not from the live
            // symbol.
            CommonConditionItem item = new CommonConditionItem()
            {
                CompareRelation = compareRelation,
                CompareValue = compareValue,
                PropertyName = "KnockPrice"
            };
            win.SetConditionItem(item);
            win.SetConditionStatus(symbol.Clone() as SymbolBase);
            win.ShowDialog(Content);

            // Confirming both sends the order and removes the touched condition.
            if (win.IsSuccess)
                return ConfirmResult.SentAndDelete;
            if (System.Windows.MessageBox.Show("是否继续监控此条件", "",
                   System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning,
                   System.Windows.MessageBoxResult.No) == System.Windows.MessageBoxResult.Yes)
            {
                return ConfirmResult.NotSentNotDelete;
            }
            else
            {
                return ConfirmResult.Cancel;
            }
        }

        /// <summary>
        /// Here any refusal, at the alarm or at the dialog, returns Cancel, with no option to keep
        /// watching. Success returns SentAndDelete rather than SentOrder.
        /// </summary>
        public ConfirmResult TradeConfirmation(OrderInput input)
        {
            //温馨提示
            if (!StockRiskMsgAlarmHelper.Show
                (
                input.OrderList.Where(x => x.BSType == 'B').Select(x => x.ExchID + x.StkID), Content
                ))
                return ConfirmResult.Cancel;
            // Sets no caption or trade type on the dialog, unlike the stock path in
            // TradeConfirmation.
            ConfirmStockOrder win = new ConfirmStockOrder();
            win.Input = input;
            win.ShowDialog(Content);
            if (win.IsSuccess)
                return ConfirmResult.SentAndDelete;
            return ConfirmResult.Cancel;
        }
    }
}
