/*
 * Models a long strangle, which buys a lower-strike put and a higher-strike call. The constructor
 * checks the flags and that the strikes are in the right order, stores the put at index 0 and the
 * call at index 1, and presets the MaxProfit and Margin texts. Calculate sets the combined premium
 * as cost and risk, and gives two break-even points joined by "/". Order passes the legs to a
 * horizontal order component. The static GetPriceList extends a shared price list in both
 * directions until each strategy is profitable at two prices.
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
    public class LongStrangle : BasicStrategyBase
    {
        #region 静态构造函数

        internal static readonly string Image = "BasicOptionStrategy_Detail_LongStrangle" ;
        internal static readonly string StrategyTypeName = "做多宽跨式";
        /// <summary>
        /// Order passes this id to the horizontal order component.
        /// </summary>
        internal static readonly string StrategyID = "5";
        internal static readonly string OperateName = "买进认沽(低价)\r\n买进认购(高价)";

        #endregion
        #region 静态方法

        /// <summary>
        /// All strategies in bs share one builder, so prices added for one strategy count toward
        /// the later ones. The builder starts from a LINQ copy of allprice.
        /// </summary>
        internal static List<double> GetPriceList(List<BasicStrategyBase> bs, List<double> allprice, double maxvalue, double minvalue)
        {
            var sb = new StrategyPriceListBuilder(allprice.ToList(), maxvalue, minvalue);
            foreach (var item in bs)
            {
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
                // Each pass adds up to one price from each direction. Count can fall by two in a
                // single pass and go below zero, which still ends the loop.
                while (count > 0)
                {
                    double? beforep = sb.MoveBeforeOneCount();
                    double? nextp = sb.MoveNextOneCount();
                    // The search stops only when both directions return null.
                    if (beforep.HasValue == false && nextp.HasValue == false)
                        break;
                    if (beforep.HasValue && item.IsAnyProfit(beforep.Value))
                        count--;
                    if (nextp.HasValue && item.IsAnyProfit(nextp.Value))
                        count--;
                }
            }
            return sb.ToList();
        }
        #endregion
        #region 构造函数
        internal LongStrangle(CNOSymbol bputsymbol, CNOSymbol bcallsymbol)
        {
            if (bputsymbol.OptionCPFlag != 'P')
                throw new ArgumentException("买入的必须是认沽");
            if (bcallsymbol.OptionCPFlag != 'C')
                throw new ArgumentException("买入的必须是认购");
            // Equal strikes are rejected, so the put's strike is strictly below the call's strike.
            if (bputsymbol.ExecPrice >= bcallsymbol.ExecPrice)
                throw new ArgumentException("认沽必须比认购的行权价低");
            // The put is stored at index 0 and the call at index 1.
            this.StrategyItems = new List<StrategyItem> { 
                        new StrategyItem(bputsymbol, 'B'), 
                        new StrategyItem(bcallsymbol, 'B') 
            };
            // This class's Calculate never assigns MaxProfit or Margin, so nothing it computes
            // replaces these preset texts.
            this.MaxProfit = "无限";
            this.Margin = "——";
            Calculate();
        }
        #endregion
        #region 重写计算基础

        internal override void Order(WindowBase wb = null)
        {
            var oc = new StrategyHorizontalOrderComponent();
            oc.StrategyID = StrategyID;
            oc.AcctID = this.Account;

            oc.LBSFlag = this.StrategyItems[0].BSType;
            oc.LSymbol = this.StrategyItems[0].OptionSymbol;
            oc.RBSFlag = this.StrategyItems[1].BSType;
            oc.RSymbol = this.StrategyItems[1].OptionSymbol;

            oc.Show(wb, false, null);
        }

        /// <summary>
        /// 计算策略指标
        /// </summary>
        internal override void Calculate()
        {
            base.Calculate();
            // Despite its name, sellprice holds the NewPrice of the bought put at index 0.
            double sellprice = StrategyItems[0].NewPrice;
            double callprice = StrategyItems[1].NewPrice;
            // Example: put 0.05 and call 0.06, both ×10000, give a cost and risk of 500 + 600 =
            // 1100.
            this.MaxRisk = this.InvestmentCost = ValueFormat(sellprice * StrategyItems[0].OptionSymbol.ContractTimes + callprice * StrategyItems[1].OptionSymbol.ContractTimes, 1);
            // The lower point uses the put's strike and the upper point uses the call's strike.
            // Example: strikes 2.4 and 2.6 with a combined premium of 0.11 give 2.29 / 2.71.
            this.BEP = ValueFormat(StrategyItems[0].OptionSymbol.BasicStk, StrategyItems[0].OptionSymbol.ExecPrice - sellprice - callprice)
                + "/" + ValueFormat(StrategyItems[1].OptionSymbol.BasicStk, StrategyItems[1].OptionSymbol.ExecPrice + sellprice + callprice);
        }

        #endregion
    }
}
