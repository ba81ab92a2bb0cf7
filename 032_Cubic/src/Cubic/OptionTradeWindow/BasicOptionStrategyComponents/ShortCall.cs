/*
 * Models a single sold call. The constructor rejects any symbol whose flag is not 'C', stores the
 * one sell leg, and presets the MaxRisk text. Calculate sets MaxProfit and BEP from the premium
 * received. When the account implements IOptionMargin, Calculate also sets both InvestmentCost and
 * Margin to the margin for that leg. Order passes the leg to a vertical order component. The
 * static GetPriceList extends a shared price list through MoveBeforeOneCount until each strategy
 * is profitable at two prices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Account;
using Cubic.OptionTradeWindow.单页布局;
using Cubic.Quotation;
using Cubic.Wizard;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    public class ShortCall : BasicStrategyBase
    {
        #region 静态构造函数

        internal static readonly string Image = "BasicOptionStrategy_Detail_ShortCall";
        internal static readonly string StrategyTypeName = "上涨压力";
        /// <summary>
        /// Order passes this id to the vertical order component.
        /// </summary>
        internal static readonly string StrategyID = "7";
        internal static readonly string OperateName = "卖出认购";
        #endregion
        #region 静态方法

        /// <summary>
        /// All strategies in bs share one builder, so later strategies also see prices added for
        /// earlier ones. The builder starts from a LINQ copy of allprice.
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
                // Keeps asking for new prices until two profitable ones are found, or until
                // MoveBeforeOneCount returns null.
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
        internal ShortCall(CNOSymbol scallsymbol)
        {
            if (scallsymbol.OptionCPFlag != 'C')
                throw new ArgumentException("商品必须是认购");
            // A single sell ('S') leg; Calculate and Order both read it as StrategyItems[0].
            this.StrategyItems = new List<StrategyItem> { new StrategyItem(scallsymbol, 'S') };
            // This class's Calculate never assigns MaxRisk, so nothing it computes replaces this
            // preset text.
            this.MaxRisk = "无限";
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
            base.Calculate();
            // Despite its name, sputsymbol here holds the sold call.
            var sputsymbol = StrategyItems[0].OptionSymbol;
            double sellprice = StrategyItems[0].NewPrice;
            // The profit is capped at the premium received. Example: 0.15 × 10000 = 1500.
            this.MaxProfit = ValueFormat(sellprice * sputsymbol.ContractTimes, 1);
            // For a call, the premium is added to the strike. Example: 2.5 + 0.15 = 2.65.
            this.BEP = ValueFormat(sputsymbol.BasicStk, sputsymbol.ExecPrice + sellprice);

            // If Account is null or does not implement IOptionMargin, this method leaves
            // InvestmentCost and Margin unset.
            IOptionMargin temp = this.Account as IOptionMargin;
            if (temp != null)
            {
                this.InvestmentCost = this.Margin = ValueFormat(temp.GetOptionMarginUsedAmt(sputsymbol, 1), 1);
            }
        }

        #endregion
    }
}
