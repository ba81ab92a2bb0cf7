/*
 * Bridges the static CustomComboSymbol store and the window's Combo models. GetCombos makes sure
 * the store is loaded, then converts each cached CustomComboSymbol through
 * convertFromCustomComboSymbolToCombo, and an added combo is returned converted the same way.
 * Delete and modify first find the cached entry whose Symbol matches the given combo. Modify is
 * skipped when IsModify sees no change. The Try methods report failure as false plus a message,
 * taken from the server answer or from a caught exception, while GetCombos throws when loading
 * fails.
 */
using Cubic.CombinQuotationWindow.Models;
using Cubic.Quotation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cubic.CombinQuotationWindow
{
    class DataService : IDataService
    {
        /// <summary>
        /// 获取所有组合
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Combo> GetCombos()
        {
            // 加载组合
            bool result = CustomComboSymbol.EnsureCombosLoaded();
            // A failed load is reported by throwing in the else branch, not by returning an empty
            // sequence.
            if (result)
            {
                List<Combo> combos = new List<Combo>();
                var comboSymbols = CustomComboSymbol.CustomComboSymbols;
                // A loaded store with a null list still counts as success and yields an empty
                // list.
                if (comboSymbols != null)
                {
                    foreach (var item in comboSymbols)
                    {
                        Combo combo = convertFromCustomComboSymbolToCombo(item);
                        combos.Add(combo);
                    }
                }
                return combos;
            }
            else
            {
                throw new Exception("查询组合失败");
            }
        }

        /// <summary>
        /// 尝试删除组合。删除失败返回错误信息
        /// </summary>
        /// <param name="combo"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public bool TryDeleteCombo(Combo combo, out string errorMessage)
        {
            var customComboSymbols = CustomComboSymbol.CustomComboSymbols;
            // A missing list and a missing match both return false with an empty message. Only
            // success sets errorMessage to null, so null and empty tell the cases apart.
            if (customComboSymbols == null)
            {
                errorMessage = "";
                return false;
            }
            // Matches on the combo's Symbol, not its Code, and takes the first cached entry whose
            // Symbol compares equal with ==.
            CustomComboSymbol comboSymbolToDelete = customComboSymbols.Where(cs => cs.Symbol == combo.Symbol).FirstOrDefault();
            if (comboSymbolToDelete == null)
            {
                errorMessage = "";
                return false;
            }
            
            try
            {
                Protocol.SETBasketListANS ans;
                // On false, the reason comes from the server answer in ans. An exception from this
                // call or from reading ans lands in the catch, and its Message becomes the error.
                bool isSucceeded = CustomComboSymbol.DeleteCustomComboSymbol(comboSymbolToDelete, out ans);
                if (isSucceeded)
                {
                    errorMessage = null;
                    return true;
                }
                else
                {
                    errorMessage = (string)ans.ErrorMessage.ErrMsg;
                    return false;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        /// <summary>
        /// 尝试添加组合。添加失败返回错误信息
        /// </summary>
        /// <param name="comboToAdd"></param>
        /// <param name="combo"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public bool TryAddCombo(ComboForAddOrModify comboToAdd, out Combo combo, out string errorMessage)
        {
            Protocol.SETBasketListANS ans;

            // Each item's ExecuteQty, Symbol and Weight are copied into a ComboSymbolItem. The
            // loop runs before the try, so a null Items list throws to the caller instead of
            // coming back through errorMessage.
            List<ComboSymbolItem> items = new List<ComboSymbolItem>();
            foreach (var item in comboToAdd.Items)
            {
                ComboSymbolItem itemToAdd = new ComboSymbolItem();
                itemToAdd.ExecuteQty = item.ExecuteQty;
                itemToAdd.Symbol = item.Symbol;
                itemToAdd.Weight = item.Weight;

                items.Add(itemToAdd);
            }

            try
            {
                // A non-null result means the store accepted the combo. It is converted so the
                // caller gets the same model GetCombos would produce.
                CustomComboSymbol comboSymbol = CustomComboSymbol.AddCustomComboSymbol(comboToAdd.Code, comboToAdd.Name, comboToAdd.ContractTimes, comboToAdd.TargetIndexSymbol, items, out ans);
                if (comboSymbol != null)
                {
                    combo = convertFromCustomComboSymbolToCombo(comboSymbol);
                    errorMessage = null;
                    return true;
                }
                else
                {
                    errorMessage = (string)ans.ErrorMessage.ErrMsg;
                    combo = null;
                    return false;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                combo = null;
                return false;
            }
        }

        /// <summary>
        /// 将CustomComboSymbol转换成Combo
        /// </summary>
        /// <param name="comboSymbol"></param>
        /// <returns></returns>
        private static Combo convertFromCustomComboSymbolToCombo(CustomComboSymbol comboSymbol)
        {
            Combo combo;
            List<ComboItem> items = new List<ComboItem>();
            // Items with a null Symbol are logged with the combo's Code and skipped, so the Combo
            // can hold fewer items than the source. ComboItem's constructor subscribes to its
            // symbol and needs it non-null.
            foreach (var item in comboSymbol.Items)
            {
                if (item.Symbol == null)
                {
                    QuadeRia.Common.Helpers.LogHelper.LogErrMsg("CustomComboSymbol.Items中的一个元素，Symbol属性为空，ComboId={0}", comboSymbol.Code);
                    continue;
                }
                // Weight is not passed, so each ComboItem gets the constructor default 0.0.
                ComboItem comboItem = new ComboItem(item.Symbol, item.ExecuteQty);
                items.Add(comboItem);
            }
            combo = new Combo(comboSymbol.Symbol, comboSymbol.TargetIndexSymbol, comboSymbol.Code, comboSymbol.Name, comboSymbol.ContractTimes, items);

            return combo;
        }

        /// <summary>
        /// 尝试修改组合。修改失败返回错误信息
        /// </summary>
        /// <param name="oldCombo"></param>
        /// <param name="newCombo"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public bool TryModifyCombo(Combo oldCombo, ComboForAddOrModify newCombo, out string errorMessage)
        {
            // An unchanged combo is rejected with its own message before any lookup or server
            // call.
            if (!IsModify(oldCombo, newCombo))
            {
                errorMessage = "组合没有发生改变";
                return false;
            }

            var customComboSymbols = CustomComboSymbol.CustomComboSymbols;
            if (customComboSymbols == null)
            {
                errorMessage = "";
                return false;
            }
            // The entry is found through oldCombo's Symbol, as in TryDeleteCombo.
            CustomComboSymbol comboSymbolToModify = customComboSymbols.Where(cs => cs.Symbol == oldCombo.Symbol).FirstOrDefault();
            if (comboSymbolToModify == null)
            {
                errorMessage = "";
                return false;
            }

            // Only ExecuteQty and Symbol are copied per item. The call below sends the new Name,
            // ContractTimes and items, and it does not pass newCombo's Code or TargetIndexSymbol.
            List<ComboSymbolItem> items = new List<ComboSymbolItem>();
            foreach (var item in newCombo.Items)
            {
                ComboSymbolItem itemToModify = new ComboSymbolItem();
                itemToModify.ExecuteQty = item.ExecuteQty;
                itemToModify.Symbol = item.Symbol;

                items.Add(itemToModify);
            }

            try
            {
                Protocol.SETBasketListANS ans;
                bool isSucceeded = CustomComboSymbol.ModifyCustomComboSymbol(comboSymbolToModify, newCombo.Name, newCombo.ContractTimes, items, out ans);
                if (isSucceeded)
                {
                    errorMessage = null;
                    return true;
                }
                else
                {
                    errorMessage = (string)ans.ErrorMessage.ErrMsg;

                    return false;
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Reports a change when ContractTimes, Name or item count differ. It also reports one when
        /// an old item's symbol, compared by ServerCode, is missing from the new items or appears
        /// there with another ExecuteQty. Weight and TargetIndexSymbol are not compared. Example:
        /// old {A:100, B:200} and new {A:100, C:200} have equal counts, but B has no match, so the
        /// result is true. New {A:100, B:300} is true through the quantity check.
        /// </summary>
        private bool IsModify(Combo oldCombo, ComboForAddOrModify newCombo)
        {
            if (oldCombo.ContractTimes != newCombo.ContractTimes)
                return true;
            if (oldCombo.Name != newCombo.Name)
                return true;
            if (oldCombo.Items.Count != newCombo.Items.Count)
                return true;

            foreach (var item in oldCombo.Items)
            {
                if (newCombo.Items.Count(x => x.Symbol.ServerCode == item.Symbol.ServerCode) == 0)
                    return true;
                if (newCombo.Items.Any(x => x.ExecuteQty != item.ExecuteQty && x.Symbol.ServerCode == item.Symbol.ServerCode))
                    return true;
            }

            return false;
        }
    }
}
