/*
 * Models a single bought put. The constructor rejects any symbol whose call/put flag is not 'P',
 * stores the one buy leg, and presets the MaxProfit and Margin display texts. Calculate then sets
 * MaxRisk, InvestmentCost and BEP from the premium. Order passes the leg to a vertical order
 * component. The static GetPriceList extends a shared price list through MoveBeforeOneCount until
 * each strategy is profitable at two prices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cubic.OptionTradeWindow.BasicOptionStrategyComponents;
using Cubic.OptionTradeWindow.单页布局;
using Cubic.Quotation;
using Cubic.Wizard;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    public class LongPut : BasicStrategyBase
    {
        #region 静态构造函数

        internal static readonly string Image= "BasicOptionStrategy_Detail_LongPut" ;
        internal static readonly string StrategyTypeName = "下跌";
        /// <summary>
        /// Order passes this id to the vertical order component.
        /// </summary>
        internal static readonly string StrategyID = "2";
        internal static readonly string OperateName = "买入认沽";
        #endregion
        #region 静态方法

        /// <summary>
        /// All strategies in bs share one builder, so prices added for one strategy also count for
        /// the ones after it. The builder starts from a LINQ copy of allprice.
        /// </summary>
        internal static List<double> GetPriceList(List<BasicStrategyBase> bs, List<double> allprice, double maxvalue, double minvalue)
        {
            var sb = new StrategyPriceListBuilder(allprice.ToList(), maxvalue, minvalue);
            foreach (var item in bs)
            {
                // Two profitable prices are needed for each strategy, and the count is reset for
                // every strategy.
                int count = 2;
                foreach (var temp in sb.ToList())
                {
                    Double p = (Double)temp;
                    if (item.IsAnyProfit(p))
                    {
                        count--;
                        if (count == 0) { break; }
                    }
                }
                // Keeps asking the builder for new prices until two profitable ones are found, or
                // until MoveBeforeOneCount returns null and nothing more can be added.
                while (count > 0)
                {
                    double? p = sb.MoveBeforeOneCount();
                    if (p.HasValue == false)
                        break;
                    if (item.IsAnyProfit(p.Value))
                        count--;
                }
            }
            return sb.ToList();
        }
        #endregion
        #region 构造函数
        internal LongPut(CNOSymbol bputsymbol)
        {
            if (bputsymbol.OptionCPFlag != 'P')
                throw new ArgumentException("商品必须是认沽");
            // A single buy ('B') leg; Calculate and Order both read it as StrategyItems[0].
            this.StrategyItems = new List<StrategyItem> { new StrategyItem(bputsymbol, 'B') };
            // Fixed display texts. This class's Calculate never assigns MaxProfit or Margin, so
            // nothing it computes replaces these values.
            this.MaxProfit = "无限";
            this.Margin = "——";
            Calculate();
        }
        #endregion
        #region 重写计算基础

        internal override void Order(WindowBase wb = null)
        {
            var oc = new StrategyVerticalOrderComponent();
            oc.StrategyID = StrategyID;
            oc.AcctID = this.Account;

            oc.BSFlag = this.StrategyItems[0].BSType;
            oc.Symbol = this.StrategyItems[0].OptionSymbol;
            oc.Show(wb, false, null);
        }

        /// <summary>
        /// 计算策略指标
        /// </summary>
        internal override void Calculate()
        {
            // Runs the base calculation before the put-specific fields are set.
            base.Calculate();
            var bputsymbol = StrategyItems[0].OptionSymbol;
            double buyprice = StrategyItems[0].NewPrice;
            // The loss is limited to the premium paid, so MaxRisk and InvestmentCost share one
            // value. Example: 0.08 × 10000 = 800.
            this.MaxRisk = this.InvestmentCost = ValueFormat(buyprice * bputsymbol.ContractTimes, 1);
            // Example: strike 2.5 and premium 0.08 give BEP 2.42.
            this.BEP = ValueFormat(bputsymbol.BasicStk, bputsymbol.ExecPrice - buyprice);
        }

        #endregion
    }
}
