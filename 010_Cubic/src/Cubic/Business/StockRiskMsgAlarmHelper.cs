/*
 * Decides whether an operation on a set of securities may go ahead, after warning the user about
 * risky stocks. A global trading setting, read once in the static constructor, switches the check
 * on or off. When the check is off, or the input is null, both Show overloads return true at once.
 * The string overload turns codes into symbols through the quotation center. Both overloads then
 * call _Show, which sorts stocks into two risk groups. If either group has members, _Show opens a
 * modal alarm window on the UI dispatcher and returns that window's outcome.
 */
namespace Cubic.Business
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    using Cubic.Config;
    using Cubic.Config.Parameter;
    using Cubic.Quotation;
    using Cubic.Wizard;

    using QuadeRia.Common;

    public static class StockRiskMsgAlarmHelper
    {
        /// <summary>
        /// Set from TradeSetting.IsStockRiskMsgAlarm the first time the class is used. Because it
        /// is static readonly, later changes to the setting don't reach it.
        /// </summary>
        private static readonly bool IsSHow;

        static StockRiskMsgAlarmHelper()
        {
            TradeSetting tradeSetting;
            ConfigTool.GetNodeInGloabalParaConfig(out tradeSetting);
            IsSHow = tradeSetting.IsStockRiskMsgAlarm;
        }

        /// <summary>
        /// 是否显示温馨提示
        /// </summary>
        /// <param name="symbolids">股票代码数组</param>
        /// <param name="wb">父窗体</param>
        /// <returns>true：接着处理，false：终止(取消操作)</returns>
        public static bool Show(IEnumerable<string> symbolids, WindowBase wb)
        {
            if (symbolids == null)
                return true;
            if (IsSHow == false)
                return true;
            List<SymbolBase> symbols = new List<SymbolBase>();
            // Codes the quotation center can't resolve are skipped without notice. A list where
            // every code is unknown ends up empty, so _Show returns true.
            foreach (string id in symbolids)
            {
                SymbolBase sy = BusinessCenter.QuotationCenter.GetSymbol(id);
                if (sy != null)
                    symbols.Add(sy);
            }
            return _Show(symbols, wb);
        }

        /// <summary>
        /// 是否显示温馨提示
        /// </summary>
        /// <param name="symbols">股票对象集合</param>
        /// <param name="wb">父窗体</param>
        /// <returns>true：接着处理，false：终止(取消操作)</returns>
        public static bool Show(IEnumerable<SymbolBase> symbols, WindowBase wb)
        {
            if (symbols == null)
                return true;
            if (IsSHow == false)
                return true;
            return _Show(symbols, wb);
        }

        /// <summary>
        /// 是否显示温馨提示
        /// </summary>
        /// <param name="symbols">股票对象集合</param>
        /// <param name="wb">父窗体</param>
        /// <returns>true：接着处理，false：终止(取消操作)</returns>
        private static bool _Show(IEnumerable<SymbolBase> symbols, WindowBase wb)
        {
            if (!symbols.Any())
                return true;
            HashSet<SymbolBase> EAlarmItems = new HashSet<SymbolBase>();
            HashSet<SymbolBase> RAlarmItems = new HashSet<SymbolBase>();
            foreach (SymbolBase item in symbols)
            {
                // Only stock symbols are checked, and the set lookups keep a symbol listed twice
                // from being sorted again. Status 'E' is flagged on any exchange, while 'R' counts
                // only when ExchID is '0'.
                if (item.SymbolType == SymbolType.Stock
                    && !EAlarmItems.Contains(item)
                    && !RAlarmItems.Contains(item))
                {
                    //E：防退市(ST)
                    if (item.TradeStatus == 'E')
                        EAlarmItems.Add(item);
                    //R：高风险
                    else if (item.ExchID == '0' && item.TradeStatus == 'R')
                        RAlarmItems.Add(item);
                }
            }
            if (EAlarmItems.Count > 0 || RAlarmItems.Count > 0)
            {
                bool result = false;
                // Invoke runs the dialog synchronously on the UI dispatcher, so a caller on
                // another thread waits for the user's answer. The closure captures result, which
                // is read after Invoke returns.
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    RiskMsgAlarmWindow win = new RiskMsgAlarmWindow();
                    EAlarmItems.ToList().ForEach(x => win.ESymbols.Add(x)); ;
                    RAlarmItems.ToList().ForEach(x => win.RSymbols.Add(x));
                    win.ShowDialog(wb);
                    result = win.IsSuccess;
                }));
                return result;
            }
            return true;
        }
    }
}
