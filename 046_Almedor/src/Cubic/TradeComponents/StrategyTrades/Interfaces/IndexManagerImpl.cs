/*
 * Turns each formula of the user's technical indicators into a formula index whose source is an
 * optional "Input:" parameter header followed by the formula's script. Indexes builds every one
 * again on each read, while GetIndex builds only the first formula whose name matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Formula;
using Formula.Extends;
using Cubic.GlobalInfo;
using StrategyTrade.Interfaces;

namespace Cubic.TradeComponents.StrategyTrades.Interfaces
{
    /// <summary>
    /// The user's technical indicators (023 TechIndicator.TechIndicators) as formula indexes, built
    /// as the chart builds them ("Input:N=12,M=26;" and the script).
    /// </summary>
    class IndexManagerImpl : IndexManager
    {
        private static IEnumerable<TechIndicatorFormula> Formulas
        {
            // Indicators with a null Formulas list are skipped. The query runs again on each use,
            // so it reflects TechIndicators as it is at that moment.
            get { return TechIndicator.TechIndicators.Where(x => x.Formulas != null).SelectMany(x => x.Formulas); }
        }

        public override IEnumerable<Index> Indexes
        {
            get { return Formulas.Select(CreateIndex).ToList(); }
        }

        public override Index GetIndex(string name)
        {
            TechIndicatorFormula formula = Formulas.FirstOrDefault(x => x.FormulaName == name);
            // An unknown name gives null. When names repeat, the first formula in indicator order
            // wins.
            return formula == null ? null : CreateIndex(formula);
        }

        public override void Dispose()
        {
        }

        private static Index CreateIndex(TechIndicatorFormula formula)
        {
            StringBuilder sb = new StringBuilder();
            // With no parameters the source is the script alone. Parameters N default 12 and M
            // default 26 give "Input:N=12,M=26;" followed by the script.
            if (formula.Parameters != null && formula.Parameters.Count > 0)
            {
                sb.Append("Input:");
                sb.Append(string.Join(",", formula.Parameters.Select(x => x.ParameterName + "=" + x.ParameterDefault)));
                sb.Append(";");
            }
            sb.Append(formula.FormulaScript);
            return new ExtendIndex(formula.FormulaName, sb.ToString(), new double[0]);
        }
    }
}
