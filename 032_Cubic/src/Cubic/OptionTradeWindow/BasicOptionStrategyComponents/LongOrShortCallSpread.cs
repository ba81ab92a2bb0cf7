/*
 * Models a vertical spread for the option strategy window: it buys the lower-strike option and
 * sells the higher-strike option, and both must have the same call/put flag. The constructor
 * checks the pair, puts the buy leg at index 0 and the sell leg at index 1, and then runs
 * Calculate. Calculate fills Margin, InvestmentCost, MaxProfit, MaxRisk and BEP from each leg's
 * NewPrice and ContractTimes. Order passes the two legs to a horizontal order component as its
 * left and right sides. The static GetPriceList extends a shared price list through
 * MoveNextOneCount until each given strategy is profitable at two prices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cubic.Account;
using Cubic.OptionTradeWindow.BasicOptionStrategyComponents;
using Cubic.OptionTradeWindow.单页布局;
using Cubic.Quotation;
using Cubic.Wizard;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    /// <summary>
    /// 做多价差
    /// </summary>
    public class LongOrShortCallSpread : BasicStrategyBase
    {
        #region 静态构造函数

        internal static readonly string Image= "BasicOptionStrategy_Detail_LongOrShortCallSpread" ;
        internal static readonly string StrategyTypeName = "多头价差";
        /// <summary>
        /// Order passes this id to the order component, so it has to stay unique among the strategy
        /// classes: this file uses "10" and the put spread uses "8".
        /// </summary>
        internal static readonly string StrategyID = "10";
        /// <summary>
        /// The two lines follow the leg order in StrategyItems: the buy leg (index 0) comes first
        /// and the sell leg (index 1) second.
        /// </summary>
        internal static readonly string OperateName = "买入(低价)\r\n卖出(高价)";
        #endregion
        #region 静态方法

        /// <summary>
        /// Goes through the strategies in order on one shared builder, so prices added for an
        /// earlier strategy count toward the later ones. The list returned is the builder's final
        /// list.
        /// </summary>
        internal static List<double> GetPriceList(List<BasicStrategyBase> bs, List<double> allprice, double maxvalue, double minvalue)
        {
            // The builder gets a LINQ copy of allprice, so it never holds the caller's list
            // object.
            var sb = new StrategyPriceListBuilder(allprice.ToList(), maxvalue, minvalue);
            foreach (var item in bs)
            {
                // The count is reset to 2 for each strategy, so every strategy needs at least two
                // prices where IsAnyProfit holds.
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
                // For example, if the current list has one profitable price, count is 1 here. The
                // loop then asks for new prices until one more of them is profitable.
                while (count > 0)
                {
                    // A null result means the builder cannot add a price, and the loop ends even
                    // if count is still above zero.
                    double? p = sb.MoveNextOneCount();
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
        internal LongOrShortCallSpread(CNOSymbol blowsymbol, CNOSymbol shighsymbol)
        {
            // Only the call/put flag is compared, so a pair of puts is accepted as well and goes
            // to the else branch of Calculate.
            if (blowsymbol.OptionCPFlag != shighsymbol.OptionCPFlag)
                throw new ArgumentException("买卖必须是同方向的合约");
            // Equal strikes are rejected, so the buy leg's strike is strictly below the sell leg's
            // strike.
            if (blowsymbol.ExecPrice >= shighsymbol.ExecPrice)
                throw new ArgumentException("买入合约的行权价必须比卖出合约的行权价低");

            // Order and Calculate both rely on this order: index 0 is the buy ('B') leg and index
            // 1 is the sell ('S') leg.
            StrategyItems = new List<StrategyItem> {
                 new StrategyItem(blowsymbol,'B'),
                 new StrategyItem(shighsymbol,'S')
            };
            // The figures are computed straight away, so a new instance already has its fields
            // filled.
            Calculate();
        }
        #endregion
        #region 重写计算基础

        internal override void Order(WindowBase wb = null)
        {
            var oc = new StrategyHorizontalOrderComponent();
            oc.StrategyID = StrategyID;
            oc.AcctID = this.Account;

            // The left side gets index 0 (buy) and the right side gets index 1 (sell).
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
            // Runs the base calculation before this class assigns its own fields.
            base.Calculate();
            var blowsymbol = StrategyItems[0].OptionSymbol;
            var shighsymbol = StrategyItems[1].OptionSymbol;
            double buyprice = StrategyItems[0].NewPrice;
            double sellprice = StrategyItems[1].NewPrice;

            // Stays 0 if Account is null or does not implement IOptionMargin; in that case
            // InvestmentCost is the buy premium alone and Margin is not assigned here.
            double marginused = 0;//保证金
            var marginMy = this.Account as IOptionMargin;
            if (marginMy != null)
            {
                // Margin is requested for the sold (higher-strike) leg with a quantity of 1.
                marginused = marginMy.GetOptionMarginUsedAmt(shighsymbol, 1);
                this.Margin = ValueFormat(marginused, 1);
            }

            // Example: buy premium 0.20 with ContractTimes 10000 and margin 3000 gives 2000 + 3000
            // = 5000.
            this.InvestmentCost = ValueFormat(buyprice * blowsymbol.ContractTimes + marginused, 1);

            if (blowsymbol.OptionCPFlag == 'C')
            {
                // Example with calls: buy strike 2.5 at 0.20 and sell strike 2.6 at 0.12, both
                // ×10000. MaxProfit = 27200 − 27000 = 200, MaxRisk = 2000 − 1200 = 800, BEP = 2.5
                // + 0.20 − 0.12 = 2.58.
                this.MaxProfit = ValueFormat(((shighsymbol.ExecPrice + sellprice) * shighsymbol.ContractTimes) - ((blowsymbol.ExecPrice + buyprice) * blowsymbol.ContractTimes), 1);
                this.MaxRisk = ValueFormat((buyprice * blowsymbol.ContractTimes) - (sellprice * shighsymbol.ContractTimes), 1);
                this.BEP = ValueFormat(blowsymbol.BasicStk, blowsymbol.ExecPrice + buyprice - sellprice);
            }
            else
            {
                // Example with puts: buy strike 2.5 at 0.05 and sell strike 2.6 at 0.12, both
                // ×10000. MaxProfit = 1200 − 500 = 700, MaxRisk = 24800 − 24500 = 300, BEP = 2.6 −
                // 0.12 + 0.05 = 2.53.
                this.MaxProfit = ValueFormat((sellprice * shighsymbol.ContractTimes) - (buyprice * blowsymbol.ContractTimes), 1);
                this.MaxRisk = ValueFormat(((shighsymbol.ExecPrice - sellprice) * shighsymbol.ContractTimes) - ((blowsymbol.ExecPrice - buyprice) * blowsymbol.ContractTimes), 1);
                this.BEP = ValueFormat(blowsymbol.BasicStk, shighsymbol.ExecPrice - sellprice + buyprice);
            }

        }

        #endregion
    }
}
