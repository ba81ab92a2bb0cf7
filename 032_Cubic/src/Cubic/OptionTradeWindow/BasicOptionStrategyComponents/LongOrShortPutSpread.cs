/*
 * Models a vertical spread that sells the lower-strike option and buys the higher-strike option,
 * and both must have the same call/put flag. The constructor checks the pair, puts the sell leg at
 * index 0 and the buy leg at index 1, and runs Calculate. Calculate fills Margin, InvestmentCost,
 * MaxProfit, MaxRisk and BEP from the legs' NewPrice and ContractTimes, with a separate formula
 * for calls and for puts. Order passes both legs to a horizontal order component. The static
 * GetPriceList extends a shared price list through MoveBeforeOneCount until each strategy is
 * profitable at two prices.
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
    /// 做空价差
    /// </summary>
    public class LongOrShortPutSpread : BasicStrategyBase
    {

        #region 静态构造函数
        
        internal static readonly string Image = "BasicOptionStrategy_Detail_LongOrShortPutSpread";
        internal static readonly string StrategyTypeName = "空头价差";
        /// <summary>
        /// Order passes this id to the order component.
        /// </summary>
        internal static readonly string StrategyID = "8";
        /// <summary>
        /// The first line describes leg 0 (the lower-strike sell) and the second describes leg 1
        /// (the higher-strike buy).
        /// </summary>
        internal static readonly string OperateName = "卖出(低价)\r\n买入(高价)";
        #endregion
        #region 静态方法

        /// <summary>
        /// Uses one builder for every strategy in bs, so prices added for one strategy are in the
        /// list that the later ones check. Only the builder's list is returned; the caller's
        /// allprice is copied with LINQ and not handed over.
        /// </summary>
        internal static List<double> GetPriceList(List<BasicStrategyBase> bs, List<double> allprice, double maxvalue, double minvalue)
        {
            var sb = new StrategyPriceListBuilder(allprice.ToList(), maxvalue, minvalue);
            foreach (var item in bs)
            {
                // Each strategy has to find two prices where IsAnyProfit is true. The count starts
                // again at 2 for every strategy.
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
                // This loop runs only when the current list had fewer than two profitable prices.
                // For example, with none profitable, count starts at 2 and two more profitable
                // prices must be added.
                while (count > 0)
                {
                    // A null result means no further price can be added, and the loop ends even if
                    // count is still above zero.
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
        internal LongOrShortPutSpread(CNOSymbol slowsymbol, CNOSymbol bhighsymbol)
        {
            // Only the call/put flag is compared, so either two calls or two puts pass, and
            // Calculate branches on that flag.
            if (slowsymbol.OptionCPFlag != bhighsymbol.OptionCPFlag)
                throw new ArgumentException("买卖必须是同方向的合约");
            // Equal strikes are rejected, so the sold leg's strike is strictly below the bought
            // leg's strike.
            if (slowsymbol.ExecPrice >= bhighsymbol.ExecPrice)
                throw new ArgumentException("卖出合约的行权价必须比买入合约的行权价低");

            // Index 0 is the sell ('S') leg and index 1 is the buy ('B') leg. This is the reverse
            // of the call spread's order, and Calculate and Order read the legs by these
            // positions.
            StrategyItems = new List<StrategyItem> {
                 new StrategyItem(slowsymbol,'S'),
                 new StrategyItem(bhighsymbol,'B')
            };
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
            // Runs the base calculation before this class assigns its own fields.
            base.Calculate();
            var slowsymbol = StrategyItems[0].OptionSymbol;
            var bhighsymbol = StrategyItems[1].OptionSymbol;
            double sellprice = StrategyItems[0].NewPrice;
            double buyprice = StrategyItems[1].NewPrice;

            // Stays 0 if Account is null or does not implement IOptionMargin; Margin is then not
            // assigned by this method.
            double marginused = 0;//保证金
            var marginMy = this.Account as IOptionMargin;
            if (marginMy != null)
            {
                // Margin is requested for the sold lower-strike leg with a quantity of 1.
                marginused = marginMy.GetOptionMarginUsedAmt(slowsymbol, 1);
                this.Margin = ValueFormat(marginused, 1);
            }

            // Uses the premium of the bought leg plus the margin. Example: 0.12 × 10000 + 3000 =
            // 4200.
            this.InvestmentCost = ValueFormat(buyprice * bhighsymbol.ContractTimes + marginused, 1);

            if (slowsymbol.OptionCPFlag == 'C')
            {
                // Example with calls: sell strike 2.5 at 0.20 and buy strike 2.6 at 0.12, both
                // ×10000. MaxProfit = 2000 − 1200 = 800, MaxRisk = 27200 − 27000 = 200, BEP = 2.5
                // + 0.20 − 0.12 = 2.58.
                this.MaxProfit = ValueFormat((sellprice * slowsymbol.ContractTimes) - (buyprice * bhighsymbol.ContractTimes), 1);
                this.MaxRisk = ValueFormat(((bhighsymbol.ExecPrice + buyprice) * bhighsymbol.ContractTimes) - ((slowsymbol.ExecPrice + sellprice) * slowsymbol.ContractTimes), 1);
                this.BEP = ValueFormat(slowsymbol.BasicStk, slowsymbol.ExecPrice + sellprice - buyprice);
            }
            else
            {
                // Example with puts: sell strike 2.5 at 0.05 and buy strike 2.6 at 0.12, both
                // ×10000. MaxProfit = 24800 − 24500 = 300, MaxRisk = 1200 − 500 = 700, BEP = 2.6 −
                // 0.12 + 0.05 = 2.53.
                this.MaxProfit = ValueFormat(((bhighsymbol.ExecPrice - buyprice) * bhighsymbol.ContractTimes) - ((slowsymbol.ExecPrice - sellprice) * slowsymbol.ContractTimes), 1);
                this.MaxRisk = ValueFormat((buyprice * bhighsymbol.ContractTimes) - (sellprice * slowsymbol.ContractTimes), 1);
                this.BEP = ValueFormat(slowsymbol.BasicStk, bhighsymbol.ExecPrice - buyprice + sellprice);
            }

        }

        #endregion
    }
}
