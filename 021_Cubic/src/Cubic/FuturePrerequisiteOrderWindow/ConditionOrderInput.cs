using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Trade;
using Cubic.Trade.BaseBusiness.ConditionOrder;
using QuadeRia.Common;

namespace Cubic.FuturePrerequisiteOrderWindow
{
    /// <summary>
    /// What DefaultWindow hands to UCConditionOrderManager for one ConditionOrderItem: the check
    /// of its inputs, its order and its checked conditions.
    /// </summary>
    internal static class ConditionOrderInput
    {
        /// <summary>
        /// The first missing or wrong input, or null. A time condition's text becomes today's
        /// DateTime, as DataAccess reads it back.
        /// </summary>
        internal static string Check(ConditionOrderItem item)
        {
            if (item.AcctID == null)
                return "请选择资金帐号";
            if (item.OrderSymbol == null || item.SourceSymbol == null)
                return "请输入合约代码";
            if (item.OrderQty <= 0)
                return "请输入委托数量";
            if (item.MktPrice == NorraBex.Trade.LimitOrderFalg && item.OrderPrice <= 0)
                return "请输入委托价格";
            var conditions = Conditions(item).Where(x => x.IsChecked).ToList();
            if (conditions.Count == 0)
                return "请选择条件";
            if (item.Spread.IsChecked && item.CompareSymbol == null)
                return "请输入对比代码";
            foreach (var condition in conditions)
            {
                double value;
                DateTime time;
                if (condition is CTime)
                {
                    if (!(condition.Content is DateTime))
                    {
                        if (!DateTime.TryParse(string.Format("{0} {1}", DateTime.Now.ToShortDateString(), condition.Content), out time))
                            return condition.Name + "条件不正确";
                        condition.Content = time;
                    }
                }
                else if (condition.Content == null || !double.TryParse(condition.Content.ToString(), out value))
                {
                    return condition.Name + "条件不正确";
                }
            }
            return null;
        }

        /// <summary>
        /// The order placed when the conditions hold: one item on the account's main registration
        /// of the contract's exchange, in pre-trade mode so OrderRecord lists its records.
        /// </summary>
        internal static OrderInput GetOrderInput(ConditionOrderItem item)
        {
            var input = new OrderInput();
            input.OrderMode = (int)OrderMode.PreTradeOrder;
            var regID = item.AcctID.Account.GetMainRegIDByExchID(item.OrderSymbol.ExchID, null);
            var order = new OrderItem();
            order.InternalAcctId = item.AcctID.Account.InternalAcctId;
            order.RegID = regID;
            order.ExchID = item.OrderSymbol.ExchID;
            order.StkID = item.OrderSymbol.TradeCode;
            order.BSType = item.BSType;
            order.OCFlag = item.OCFlag;
            order.OrderPrice = (ExDouble)item.OrderPrice;
            order.MktOrderFlag = item.MktPrice;
            order.OrderQty = item.OrderQty;
            order.OrderTypeFlag = "0";
            order.OrderTypeDetailFlag = "00";
            if (!string.IsNullOrEmpty(regID))
                order.HedgeFlag = item.AcctID.Account.RegList.First(p => p.RegID == regID).F_hedgeFlag;
            input.OrderList.Add(order);
            input.TrySplitOrder();
            return input;
        }

        /// <summary>
        /// One ConditionDetail per checked condition; the time condition keeps the name "Time"
        /// that ConditionOrderManager checks every second.
        /// </summary>
        internal static List<ConditionDetail> GetConditionDetails(ConditionOrderItem item)
        {
            return Conditions(item).Where(x => x.IsChecked).Select(x => new ConditionDetail
            {
                PropertyName = x.Code,
                CompareRelation = x.Option.Code,
                CompareValue = x.Content,
                Relation = x.Relation.Code
            }).ToList();
        }

        private static IEnumerable<ConditionBase> Conditions(ConditionOrderItem item)
        {
            return new ConditionBase[] { item.KnockPrice, item.Diff, item.DiffRate, item.SellPrice, item.BuyPrice, item.TotalKnockQty, item.Spread, item.Time }.Where(x => x != null);
        }
    }
}
