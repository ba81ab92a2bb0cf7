/*
 * Provides one shared QuotationMonitor that pushes symbols into condition status windows. Two
 * plain holder classes pair symbols with the fields they use.
 */
using System.Collections.Generic;

using Cubic.Quotation;
using System.Windows;

namespace Cubic.Business
{
    public class QuotationMonitor
    {
        public static QuotationMonitor quotationMonitor
        {
            get
            {
                return qMonitor;
            }
        }
        /// <summary>
        /// The private constructor and the static field make qMonitor, reached through
        /// quotationMonitor, the only instance.
        /// </summary>
        private QuotationMonitor()
        {

        }
        private static QuotationMonitor qMonitor = new QuotationMonitor();

        /// <summary>
        /// 增加条件单
        /// </summary>
        /// <param name="ConditionString"></param>
        /// <param name="window"></param>
        /// <param name="Fields"></param>
        /// <param name="SourceSymbol"></param>
        /// <param name="TargetSymbol"></param>
        /// <returns></returns>
        public int AddCondition(string ConditionString, Wizard.WindowBase window, List<SymbolField> Fields,
            SymbolBase SourceSymbol, SymbolBase TargetSymbol=null)
        {
            return 0;
        }

        /// <summary>
        /// Both windows must be non-null or nothing happens. A window may implement both interfaces
        /// and then receives both calls. The single-symbol one gets only symbols[0] and is skipped
        /// for an empty list. The multi-symbol one gets the whole list, even when empty.
        /// </summary>
        public void ShowStatusWindow(Wizard.WindowBase wb, Wizard.WindowBase gw, List<SymbolBase> symbols)
        {
            if(wb == null || gw == null)
                return;

            //单证券状态窗口
            if (wb is ISymbolConditionStatus)
            {
                if (symbols != null && symbols.Count > 0)
                {
                    (wb as ISymbolConditionStatus).SetConditionStatus(symbols[0]);
                }
            }

            //多证券状态窗口
            if (wb is IMultiSymbolConditionStatus)
            {
                if (symbols != null)
                {
                    (wb as IMultiSymbolConditionStatus).SetConditionStatus(symbols);
                }
            }
        }
    }

    /// <summary>
    /// Holds two symbol items, each a symbol with its own field list.
    /// </summary>
    public class ConditionItem
    {
        public SymbolItem Symbol1 { get; set; }

        public SymbolItem Symbol2 { get; set; }
    }

    public class SymbolItem
    {
        public SymbolBase Symbol { get; set; }

        public List<SymbolField> Fields { get; set; }
    }

}
