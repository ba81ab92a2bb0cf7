/*
 * Models a short straddle, which sells a put and a call with the same strike and end date. The
 * constructor checks the flags and that the legs match, stores the put at index 0 and the call at
 * index 1, presets MaxRisk, and runs Calculate. Calculate adds both premiums to get MaxProfit and
 * gives two break-even points joined by "/". When the account implements IOptionMargin, it also
 * sets InvestmentCost and Margin to the sum of both legs' margins. Order passes both legs to a
 * horizontal order component. This class has no static GetPriceList.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Cubic.Account;
using Cubic.OptionTradeWindow.BasicOptionStrategyComponents;
using Cubic.OptionTradeWindow.单页布局;
using Cubic.Quotation;
using Cubic.Wizard;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    public class ShortStraddle : BasicStrategyBase
    {
        #region 静态构造函数

        internal static readonly string Image = "BasicOptionStrategy_Detail_ShortStraddle" ;
        internal static readonly string StrategyTypeName = "做空跨式价差";
        /// <summary>
        /// Order passes this id to the horizontal order component.
        /// </summary>
        internal static readonly string StrategyID = "4";
        internal static readonly string OperateName = "卖出卖权\r\n卖出买权";

        #endregion
        #region 构造函数
        internal ShortStraddle(CNOSymbol sputsymbol, CNOSymbol scallsymbol)
        {
            if (sputsymbol.OptionCPFlag != 'P')
                throw new ArgumentException("卖出的必须是卖权");
            if (scallsymbol.OptionCPFlag != 'C')
                throw new ArgumentException("卖出的必须是买权");
            // The strikes must be equal and the EndDate values must match. Differing strikes are
            // handled by ShortStrangle instead.
            if (sputsymbol.ExecPrice != scallsymbol.ExecPrice || sputsymbol.EndDate != scallsymbol.EndDate)
                throw new ArgumentException("必须是同一合约");
            // Both legs are sold. The put at index 0 gives the lower break-even and the call at
            // index 1 gives the upper one.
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
            // Example: put 0.08 and call 0.10, both ×10000, give a MaxProfit of 1800.
            this.MaxProfit = ValueFormat(sellprice * StrategyItems[0].OptionSymbol.ContractTimes + callprice * StrategyItems[1].OptionSymbol.ContractTimes, 1);
            // Example: strike 2.5 with a combined premium of 0.18 gives 2.32 / 2.68.
            this.BEP = ValueFormat(StrategyItems[0].OptionSymbol.BasicStk, StrategyItems[0].OptionSymbol.ExecPrice - sellprice - callprice) + "/" + ValueFormat(StrategyItems[1].OptionSymbol.BasicStk, StrategyItems[1].OptionSymbol.ExecPrice + sellprice + callprice);
            IOptionMargin temp = this.Account as IOptionMargin;
            if (temp != null)
            {
                // Margin is requested for each leg with a quantity of 1, and the two amounts are
                // added. If the account does not implement IOptionMargin, neither InvestmentCost
                // nor Margin is assigned.
                this.InvestmentCost = this.Margin = ValueFormat(temp.GetOptionMarginUsedAmt(StrategyItems[0].OptionSymbol, 1) + temp.GetOptionMarginUsedAmt(StrategyItems[1].OptionSymbol, 1), 1);
            }
        }

        #endregion
    }
}
