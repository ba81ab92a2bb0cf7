/*
 * Models a single-leg strategy that buys one call option. The constructor rejects any option whose
 * OptionCPFlag is not 'C', fixes the displayed MaxProfit and Margin, and calls Calculate.
 * Calculate sets MaxRisk and InvestmentCost from the leg's newest price times ContractTimes, and
 * BEP from the exercise price plus that price. Order opens a StrategyVerticalOrderComponent for
 * the account. The static GetPriceList extends a price ladder until every given strategy shows
 * profit at two of its levels, or the ladder runs out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Wizard;
using StockCalc;
using Cubic.BusinessDialog;
using Cubic.OptionTradeWindow.单页布局;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    /// <summary>
    /// 买购
    /// </summary>
    public class LongCall : BasicStrategyBase
    {
        /// <summary>
        /// 获取这个最佳策略的价位
        /// </summary>
        /// <param name="bs"></param>
        /// <param name="allprice"></param>
        /// <param name="maxvalue"></param>
        /// <param name="minvalue"></param>
        /// <returns></returns>
        internal static List<double> GetPriceList(List<BasicStrategyBase> bs, List<double> allprice, double maxvalue, double minvalue)
        {
            // The builder gets a copy of allprice, so the caller's list is not changed.
            var listpricebuilder = new StrategyPriceListBuilder(allprice.ToList(), maxvalue, minvalue);
            foreach (var exe in bs)
            {
                // Every strategy needs two profitable levels. The scan stops early once it finds
                // them.
                var count = 2;
                foreach (var d in listpricebuilder.ToList())
                {
                    if (exe.IsAnyProfit(d))
                    {
                        count--;
                        if (count == 0)
                            break;
                    }
                }
                // If fewer than two were found, the loop asks the builder for further levels until
                // enough are profitable or it returns null. For example, one profitable level
                // already present means the loop keeps going until one more is found.
                while (count > 0)
                {
                    var dvalue = listpricebuilder.MoveNextOneCount();
                    if (dvalue == null)
                        break;
                    if (exe.IsAnyProfit(dvalue.Value))
                        count--;
                }
            }
            return listpricebuilder.ToList();
        }
        internal LongCall(Cubic.Quotation.CNOSymbol bcallsymbol)
        {
            // Only a call option is accepted; any other flag throws ArgumentException before any
            // state is set.
            if (bcallsymbol.OptionCPFlag != 'C')
            {
                throw new ArgumentException("商品必须是认购");
            }
            StrategyItems = new List<StrategyItem>() { new StrategyItem(bcallsymbol, 'B') };
            MaxProfit = "无限";
            Margin = "——";
            Calculate();
        }
        internal static readonly string Image = "BasicOptionStrategy_Detail_LongCall";
        internal static readonly string StrategyTypeName = "上涨";
        internal static readonly string StrategyID = "1";
        internal static readonly string OperateName = "买进认购";
        internal override void Order(WindowBase wb = null)
        {
            //买入认购
            if (!IsCanOrder)
                return;
            var comp = new StrategyVerticalOrderComponent()
            {
                StrategyID = StrategyID,
                AcctID = Account,
                BSFlag = StrategyItems[0].BSType,
                Symbol = StrategyItems[0].OptionSymbol
            };
            comp.Show(wb, false);
        }

        internal override void Calculate()
        {
            base.Calculate();
            var symboal = StrategyItems[0].OptionSymbol;
            var price = StrategyItems[0].NewPrice;
            // Example: a leg price of 0.1 with ContractTimes 10000 passes 1000 to ValueFormat, and
            // an ExecPrice of 2.5 passes 2.6 for BEP.
            MaxRisk = InvestmentCost = ValueFormat(price * symboal.ContractTimes, 1);
            BEP = ValueFormat(symboal.BasicStk, symboal.ExecPrice + price);
        }
    }
}
