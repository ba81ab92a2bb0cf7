/*
 * Builds Combo objects from the custom combo symbol list, filtered by target index, and totals the
 * remaining quantity across order batches. GetCombos selects the symbols and passes each one to
 * convertFromCustomComboSymbolToCombo. GetNeedQty reloads each batch into its own
 * BatchOrderProxyMgr and sums the DiffQty of matching items.
 */
using Cubic.CombinQuotationWindow.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Quotation;
using Cubic.Business;
using ClientPlatformInterfaceBase;
using Cubic.Trade;
using Cubic.Trade.ViewInterface;
using Cubic.Connection;
namespace FSArbitragingWindow
{
    public class DataService
    {

        public static IEnumerable<Combo> GetCombos(string productId, string targetIndexSymbol)
        {
            if (string.IsNullOrWhiteSpace(targetIndexSymbol))
            {
                // A blank target falls back to this server code.
                targetIndexSymbol = "1399300";
            }
            var comboss = new List<Combo>();
            var list = CustomComboSymbol.CustomComboSymbols;
            // With no symbol list, the result is an empty list, not null.
            if (list != null)
            {
                var targetList = new List<CustomComboSymbol>();
                // Compared after ToUpper, so "if" and "IF" both take the wider filter. That filter
                // also accepts combos targeting "0000300" or "1399300" besides the requested code;
                // any other product must match the code exactly.
                if (productId.ToUpper() == "IF")
                {
                    targetList = list.ToList().Where(p => p.TargetIndexSymbol.ServerCode == targetIndexSymbol || p.TargetIndexSymbol.ServerCode == "0000300" || p.TargetIndexSymbol.ServerCode == "1399300").ToList();
                }
                else
                {
                    targetList = list.ToList().Where(p => p.TargetIndexSymbol.ServerCode == targetIndexSymbol).ToList();
                }
                foreach (var comboSymbol in targetList)
                {
                    Combo combo = convertFromCustomComboSymbolToCombo(comboSymbol);
                    comboss.Add(combo);
                }
            }
            return comboss;
        }

        public static Combo convertFromCustomComboSymbolToCombo(CustomComboSymbol comboSymbol)
        {
            var comboItems = new List<ComboItem>();
            foreach (var item in comboSymbol.Items)
            {
                // Each item keeps its symbol and execute quantity. The combo copies symbol, target
                // index, code, name and contract times from the source.
                var comboItem = new ComboItem(item.Symbol, item.ExecuteQty);
                comboItems.Add(comboItem);
            }
            return new Combo(comboSymbol.Symbol, comboSymbol.TargetIndexSymbol, comboSymbol.Code, comboSymbol.Name, comboSymbol.ContractTimes, comboItems);
        }

        /// <summary>
        /// Sums DiffQty over all batches. For each batch it adds the first item matching stkID and
        /// bsType, and the first item matching stkID and ocFlag, so an item matching both is
        /// counted twice. For example, two batches each holding one such item with DiffQty 100 give
        /// 400.
        /// </summary>
        public static long GetNeedQty(List<long> batchSerialNo, string stkID, char bsType, char ocFlag)
        {
            long result = 0;
            foreach (var t in batchSerialNo)
            {
                // Each batch gets its own manager: ReloadInit refuses a manager already
                // initialised, so a shared one would keep the first batch's items.
                var info = new BatchOrderProxyMgr();
                try
                {
                    // A batch that fails to reload is skipped silently, and the lookups below are
                    // not run for it.
                    info.ReloadInit(t);
                }
                catch (Exception) { continue; }

                // A char's string is never null, so this skips the lookup only when bsType is a
                // whitespace char such as ' '. The ocFlag check works the same way.
                if (!string.IsNullOrWhiteSpace(bsType.ToString()))
                {
                    var first = info.OrderItemInfos.FirstOrDefault(p => p.StkId == stkID && p.BSType == bsType);
                    if (first != null)
                    {
                        result += first.DiffQty;
                    }
                }
                if (!string.IsNullOrWhiteSpace(ocFlag.ToString()))
                {//区分获取基准列，SHORT基准列可加OC判断
                    var first = info.OrderItemInfos.FirstOrDefault(p => p.StkId == stkID && p.OCFlag == ocFlag);
                    if (first != null)
                    {
                        result += first.DiffQty;
                    }

                }

            }
            return result;
        }
    }
}
