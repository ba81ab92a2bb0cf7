/*
 * Wraps a ConditionOrderManager for one window and forwards every condition call to it unchanged.
 * The constructor builds a UCConditionOrderIF bound to the given WindowBase and sets it as the
 * manager's ITradeConfirmation. It also re-raises the manager's sent-order events with this
 * wrapper as the sender. UCConditionOrderIF.TradeConfirmation runs a risk alarm check on the buy
 * legs, shows a modal dialog with the conditions and symbol status, and turns the outcome plus a
 * follow-up Yes/No prompt into a ConfirmResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Trade.BaseBusiness.ConditionOrder;
using Cubic.Wizard;

namespace Cubic.Business
{
    /// <summary>
    /// 条件单管理类封装
    /// </summary>
    public class UCConditionOrderManager
    {
        /// <summary>
        /// 是否需要下单前确认
        /// </summary>
        private bool IsConfirm;
        /// <summary>
        /// Created once in the constructor and never replaced, so SetContent changes its Content in
        /// place and the manager keeps the same confirmation object.
        /// </summary>
        private readonly UCConditionOrderIF ucConditionOrderIF;

        private ConditionOrderManager Manager;

        public event EventHandler<ConditionOrderEventArgs> OnSentOrderEvent;

        public UCConditionOrderManager(WindowBase content)
        {
            ucConditionOrderIF = new UCConditionOrderIF(content);
            Manager = new ConditionOrderManager();
            // From here on, confirmations are answered by the adapter's dialogs, which are owned
            // by the current Content window.
            Manager.ITradeConfirmation = ucConditionOrderIF;
            Manager.OnSentOrderEvent += Manager_OnSentOrderEvent;
        }

        /// <summary>
        /// 设置主窗口容器
        /// </summary>
        /// <param name="content"></param>
        public void SetContent(WindowBase content)
        {
            if (ucConditionOrderIF != null)
            {
                // Only dialogs shown after this call use the new owner, because TradeConfirmation
                // reads Content each time it shows one.
                ucConditionOrderIF.Content = content;
            }
        }

        #region 条件单

        public void AddCondition
            (int conditionCode, string conditionString, OrderInput input, SymbolBase sourceSymbol, List<ConditionDetail> conditiondetail, SymbolBase targetSymbol = null)
        {
            // Packs the arguments into one ConditionOrderItem. When targetSymbol is left null, the
            // confirmation dialog shows status for the source symbol only.
            Manager.AddCondition(new ConditionOrderItem(conditionCode, conditionString, input, sourceSymbol, conditiondetail, targetSymbol));
        }

        /// <summary>
        /// True:已经存在此类条件，False：不存在
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsCondition(int key) { return Manager.ContainsCondition(key); }

        public void RemoveConditionByCode(int key) { Manager.RemoveCondition(key); }

        public void RemoveConditionByCode(IEnumerable<int> codes) { Manager.RemoveCondition(codes); }

        /// <summary>
        /// 移除所有条件并停止监控
        /// </summary>
        public void RemoveAllCondition() { Manager.RemoveAllCondition(); }
        #endregion

        /// <summary>
        /// 设置是否需要下单前确认
        /// </summary>
        /// <param name="isconfirm"></param>
        public void SetConfirm(bool isconfirm) { Manager.SetConfirm(isconfirm); }

        public void Dispose()
        {
            // Releases the inner manager first, then drops all outside subscribers so none receive
            // later events.
            Manager.Dispose();
            OnSentOrderEvent = null;
        }

        void Manager_OnSentOrderEvent(object obj, ConditionOrderEventArgs arg)
        {
            // Copies the delegate to a local so an unsubscribe between the null check and the call
            // cannot cause a null reference.
            EventHandler<ConditionOrderEventArgs> handler = OnSentOrderEvent;
            if (handler != null)
            {
                // The sender becomes this wrapper, while the event args pass through unchanged.
                handler(this, arg);
            }
        }
    }

    /// <summary>
    ///  条件单确认界面
    /// </summary>
    internal class UCConditionOrderIF : Trade.ViewInterface.IConditionOrderTradeConfirmation
    {
        /// <summary>
        /// 设置主窗口容器
        /// </summary>
        internal WindowBase Content { get; set; }

        internal UCConditionOrderIF(WindowBase wb)
        {
            Content = wb;
        }

        /// <summary>
        /// 条件单确认
        /// </summary>
        /// <param name="input"></param>
        /// <param name="conditiondetail"></param>
        /// <param name="conditionitem"></param>
        /// <returns></returns>
        public Trade.ViewInterface.ConfirmResult TradeConfirmation(OrderInput input, List<ConditionDetail> conditiondetail, ConditionOrderItem conditionitem)
        {
            // Collects the concatenated exchange and stock IDs of the buy ('B') legs only. If Show
            // returns false, the order is not confirmed and the user is asked whether to keep
            // monitoring.
            if (!StockRiskMsgAlarmHelper.Show(
                input.OrderList
                    .Where(x => x.BSType == 'B')
                    .Select(x => x.ExchID + x.StkID), Content))
            {
                // Yes returns NotSentNotDelete, which keeps the condition. No, or closing the box
                // (the default result is No), returns Cancel.
                if (MessageBox.Show("是否继续监控此条件", "", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    return Trade.ViewInterface.ConfirmResult.NotSentNotDelete;
                }
                else
                {
                    return Trade.ViewInterface.ConfirmResult.Cancel;
                }
            }
            // The dialog is shown even when conditionitem or conditiondetail is null; it then has
            // no symbol, conditions or inputs set.
            var tlpci = new ConfirmConditionOrder();
            if (conditionitem != null && conditiondetail != null)
            {
                tlpci.Symbol = conditionitem.SourceSymbol;
                var conditionitems = new List<CommonConditionItem>();
                foreach (var condition in conditiondetail)
                {
                    // Copies each detail field by field into the dialog's CommonConditionItem
                    // form.
                    conditionitems.Add(new CommonConditionItem { CompareRelation = condition.CompareRelation, CompareValue = condition.CompareValue, PropertyName = condition.PropertyName, Relation = condition.Relation });
                }
                tlpci.SetConditionItems(conditionitems);
                var statusSymbols = new List<SymbolBase>();
                if (conditionitem.SourceSymbol != null)
                {
                    // The status list holds the source clone and then the target clone, skipping
                    // whichever symbol is null, so it has zero, one or two entries.
                    statusSymbols.Add(conditionitem.SourceSymbol.Clone() as SymbolBase);
                }
                if (conditionitem.TargetSymbol != null)
                {
                    statusSymbols.Add(conditionitem.TargetSymbol.Clone() as SymbolBase);
                }
                tlpci.Input = input;
                // Input is the order passed to this call, while InputCopy is the order stored on
                // the condition item; the dialog receives both.
                tlpci.InputCopy = conditionitem.Input;
                tlpci.CaptionName = "条件下单";
                tlpci.SetConditionStatus(statusSymbols);
            }
            // Modal, so the method blocks here until the dialog closes.
            tlpci.ShowDialog(Content);

            if (tlpci.IsSuccess)
                return Trade.ViewInterface.ConfirmResult.SentAndDelete;

            // Same follow-up as on the risk-alarm path: Yes keeps monitoring, No cancels.
            if (MessageBox.Show("是否继续监控此条件", "", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                return Trade.ViewInterface.ConfirmResult.NotSentNotDelete;
            }
            return Trade.ViewInterface.ConfirmResult.Cancel;
        }
    }
}
