/*
 * Wraps a PickedOrderManager for two-choice orders in the same way as the condition-order wrapper.
 * Each group carries one symbol, two prices and two order inputs under an int code. The
 * constructor wires a UCPickedOrderIF bound to a WindowBase in as the manager's confirmation and
 * relays sent-order events with this wrapper as sender. UCPickedOrderIF.TradeConfirmation runs a
 * risk alarm check on buy legs, shows a ConfirmOrder dialog built around a single KnockPrice
 * condition, and maps the result and a Yes/No prompt to a ConfirmResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Trade.BaseBusiness.PickedOrder;
using Cubic.Wizard;

namespace Cubic.Business
{
    /// <summary>
    /// 二择一下单管理器
    /// </summary>
    public class UCPickedOrderManager
    {
        /// <summary>
        /// 是否需要下单前确认
        /// </summary>
        private bool IsConfirm;
        /// <summary>
        /// Single adapter for the wrapper's lifetime; SetContent only retargets its owner window.
        /// </summary>
        private readonly UCPickedOrderIF ucPickedOrderIF;

        private PickedOrderManager Manager;

        public event EventHandler<PickedOrderEventArgs> OnSentOrderEvent;

        public UCPickedOrderManager(WindowBase content)
        {
            ucPickedOrderIF = new UCPickedOrderIF(content);
            Manager = new PickedOrderManager();
            // All confirmations for picked-order groups go through this adapter's dialogs.
            Manager.ITradeConfirmation = ucPickedOrderIF;
            Manager.OnSentOrderEvent += Manager_OnSentOrderEvent;
        }

        /// <summary>
        /// 设置主窗口容器
        /// </summary>
        /// <param name="content"></param>
        public void SetContent(WindowBase content)
        {
            if (ucPickedOrderIF != null)
            {
                ucPickedOrderIF.Content = content;
            }
        }

        /// <summary>
        /// 设置是否需要下单前确认
        /// </summary>
        /// <param name="isconfirm"></param>
        public void SetConfirm(bool isconfirm) { Manager.SetConfirm(isconfirm); }

        #region 二择一下单

        public void AddOrderGroup
            (int code, SymbolBase symbol, double price1, double price2, OrderInput input1, OrderInput input2, bool isShowQuotationMonitor)
        {
            // The last flag travels inside the PickedOrderGroup; this wrapper does not read it.
            Manager.AddOrderGroup(new PickedOrderGroup(code, symbol, price1, price2, input1, input2, isShowQuotationMonitor));
        }

        /// <summary>
        /// True:已经存在组，False：不存在
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsGroup(int key) { return Manager.ContainsGroup(key); }

        public void RemoveGroupByCode(int key) { Manager.RemoveGroupByCode(key); }

        public void RemoveGroupByCode(IEnumerable<int> codes) { Manager.RemoveGroupByCode(codes); }

        public void RemoveAllGroup() { Manager.RemoveAllGroup(); }
        #endregion

        public void Dispose()
        {
            // Disposes the inner manager, then clears outside handlers so no later sent-order
            // event reaches them.
            Manager.Dispose();
            OnSentOrderEvent = null;
        }

        void Manager_OnSentOrderEvent(object sender, PickedOrderEventArgs e)
        {
            // The local copy keeps the null check and the invocation on the same delegate
            // instance.
            EventHandler<PickedOrderEventArgs> handler = OnSentOrderEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }

    /// <summary>
    /// 二择一下单确认消息框
    /// </summary>
    internal class UCPickedOrderIF : Trade.ViewInterface.IPickedOrderTradeConfirmation
    {
        /// <summary>
        /// 设置主窗口容器
        /// </summary>
        internal WindowBase Content { get; set; }

        internal UCPickedOrderIF(WindowBase wb)
        {
            Content = wb;
        }
        public Trade.ViewInterface.ConfirmResult TradeConfirmation(OrderInput input, SymbolBase symbol, string compareRelation, double compareValue)
        {
            // Only buy-side ('B') legs are passed to the risk alarm. A false result skips the
            // order dialog and asks whether to keep monitoring.
            if (!StockRiskMsgAlarmHelper.Show(
                input.OrderList
                    .Where(x => x.BSType == 'B')
                    .Select(x => x.ExchID + x.StkID),Content ))
            {
            	// Yes returns NotSentNotDelete and keeps the group; No or dismissing the box
            	// returns Cancel.
            	if (MessageBox.Show("是否继续监控此条件", "", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.Yes) {
            		return Trade.ViewInterface.ConfirmResult.NotSentNotDelete;
            	} else {
            		return Trade.ViewInterface.ConfirmResult.Cancel;
            	}
            }
            var tlpci = new ConfirmOrder();
            tlpci.Input = input;
            tlpci.CaptionName = "二择一下单";
            tlpci.Symbol = symbol;
            // Builds the one condition the dialog shows: KnockPrice compared using the caller's
            // relation against compareValue.
            var itemCommonItem = new CommonConditionItem
            {
                CompareRelation = compareRelation,
                CompareValue = compareValue,
                PropertyName = "KnockPrice"
            };
            tlpci.SetConditionItem(itemCommonItem);
            // symbol is dereferenced without a check, so callers must pass a non-null symbol.
            tlpci.SetConditionStatus(symbol.Clone() as SymbolBase);
            // Blocks until the modal ConfirmOrder window closes.
            tlpci.ShowDialog(Content);

            // Only a successful dialog sends the order and deletes the group.
            if (tlpci.IsSuccess)
                return Trade.ViewInterface.ConfirmResult.SentAndDelete;

            // After a failed or closed dialog, Yes keeps monitoring and No returns Cancel.
            if (MessageBox.Show("是否继续监控此条件", "", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                return Trade.ViewInterface.ConfirmResult.NotSentNotDelete;
            }
            return Trade.ViewInterface.ConfirmResult.Cancel;
        }
    }
}
