/*
 * Models a short strangle, which sells a lower-strike put and a higher-strike call. The
 * constructor checks the flags and that the strikes are in the right order, stores the put at
 * index 0 and the call at index 1, presets MaxRisk, and runs Calculate. Calculate sets MaxProfit
 * to the combined premium and gives two break-even points joined by "/". When the account
 * implements IOptionMargin, it also sets InvestmentCost and Margin to the two legs' summed margin.
 * Order passes the legs to a horizontal order component. This class has no static GetPriceList.
 */
using System;
using System.Collections.Generic;
using Cubic.Account;
using Cubic.OptionTradeWindow.BasicOptionStrategyComponents;
using Cubic.OptionTradeWindow.单页布局;
using Cubic.Quotation;
using Cubic.Wizard;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    public class ShortStrangle : BasicStrategyBase
    {

        #region 静态构造函数

        internal static readonly string Image = "BasicOptionStrategy_Detail_ShortStrangle" ;
        internal static readonly string StrategyTypeName = "做空宽跨式";
        /// <summary>
        /// Order passes this id to the horizontal order component.
        /// </summary>
        internal static readonly string StrategyID = "3";
        internal static readonly string OperateName = "卖出认沽(低价)\r\n卖出认购(高价)";
        #endregion
        #region 构造函数
        internal ShortStrangle(CNOSymbol sputsymbol, CNOSymbol scallsymbol)
        {
            if (sputsymbol.OptionCPFlag != 'P')
                throw new ArgumentException("卖出的必须是认沽");
            if (scallsymbol.OptionCPFlag != 'C')
                throw new ArgumentException("卖出的必须是认购");
            // Equal strikes are rejected, so the put's strike is strictly below the call's strike.
            if (sputsymbol.ExecPrice >= scallsymbol.ExecPrice)
                throw new ArgumentException("认沽必须比认购的行权价低");
            this.StrategyItems = new List<StrategyItem> { 
                        new StrategyItem(sputsymbol, 'S'), 
                        new StrategyItem(scallsymbol, 'S') 
            };
            // This class's Calculate never assigns MaxRisk, so nothing it computes replaces this
            // preset text.
            this.MaxRisk = "无限";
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
            double sellprice = StrategyItems[0].NewPrice;
            double callprice = StrategyItems[1].NewPrice;
            // Example: put 0.05 and call 0.06, both ×10000, give a MaxProfit of 1100.
            this.MaxProfit = ValueFormat(sellprice * StrategyItems[0].OptionSymbol.ContractTimes + callprice * StrategyItems[1].OptionSymbol.ContractTimes, 1);
            // The lower point uses the put's strike and the upper point uses the call's strike.
            // Example: strikes 2.4 and 2.6 with a combined premium of 0.11 give 2.29 / 2.71.
            this.BEP = ValueFormat(StrategyItems[0].OptionSymbol.BasicStk, StrategyItems[0].OptionSymbol.ExecPrice - sellprice - callprice) + "/" + ValueFormat(StrategyItems[1].OptionSymbol.BasicStk, StrategyItems[1].OptionSymbol.ExecPrice + sellprice + callprice);
            IOptionMargin temp = this.Account as IOptionMargin;
            if (temp != null)
            {
                // Margin is requested for each leg with a quantity of 1, and the two amounts are
                // added. Both fields stay unassigned when the account does not implement
                // IOptionMargin.
                this.InvestmentCost = this.Margin = ValueFormat(temp.GetOptionMarginUsedAmt(StrategyItems[0].OptionSymbol, 1) + temp.GetOptionMarginUsedAmt(StrategyItems[1].OptionSymbol, 1), 1);
            }
        }

        #endregion
    }
}
