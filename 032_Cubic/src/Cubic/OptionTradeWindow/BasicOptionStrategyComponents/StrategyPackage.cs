/*
 * Carries the output of one strategy maker run: the candidate strategies, the price ladder and the
 * display strings. All of them are read-only properties set once by the internal constructor.
 */
using System.Collections.Generic;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    public sealed class StrategyPackage
    {
        internal List<BasicStrategyBase> BasicStrategyItems { get; private set; }

        internal List<double> PriceList { get; private set; }

        public string ImageSourcePath { get; private set; }

        public string StrategyTypeName { get; private set; }

        public string OperateName { get; private set; }

        internal StrategyPackage(List<BasicStrategyBase> strategyitems, List<double> pricelist,string contentimage , string strategyTypeName,string operateName)
        {
            // Both lists are kept by reference, so changes made through them elsewhere show here.
            this.BasicStrategyItems = strategyitems;
            this.PriceList = pricelist;
            this.ImageSourcePath = contentimage;
            this.StrategyTypeName = strategyTypeName;
            this.OperateName = operateName;
        }
    }
}
