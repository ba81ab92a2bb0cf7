/*
 * Saves baskets that have not been ordered to the user database and reads them back on the same
 * day. SaveNewBasket replaces both tables inside one transaction. It writes a master row for each
 * unordered tab and a detail row for each of its items, linked by a running BasketIndex.
 * GetNewBasket reads the master rows for the current AuthCode that are dated today and joins their
 * details on that index. It then rebuilds BasketTab objects through BasketTab.CreateBasketTab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLToolkit.Data.Linq;
using QuadeRia.Common.Database;
using Cubic.GlobalInfo;
using BLToolkit.Data;
using QuadeRia.Common.Helpers;

namespace Cubic.Trade.BaseBusiness.Basket
{
    internal static class BasketDBHelper
    {
        /// <summary>
        /// 获取数据中保存的未下单篮子
        /// </summary>
        internal static List<BasketTab> GetNewBasket()
        {
            List<BasketTab> tabs = new List<BasketTab>();
            // The record queries run inside this using block, so the connection stays open while
            // they execute.
            using (var conn = GlobalContext.UserContext.UserDB.GetConnection())
            {
                var baskets = NEWBASKET.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode).ToList();
                if (baskets != null)
                {
                    foreach (NEWBASKET basket in baskets)
                    {
                        DateTime dt = basket.Date;
                        // Only baskets saved on the current calendar day are restored; a row saved
                        // at 23:59 is skipped once the clock passes midnight.
                        if (dt.Date != DateTimeHelper.Now.Date) continue;
                        // Details are matched only by BasketIndex, which SaveNewBasket numbers
                        // from 1 again on every save.
                        var bdetailes = NEWBASKETDETAIL.Records.Where(x => x.BasketIndex == basket.BasketIndex)
                            .ToList();
                        if (bdetailes != null && bdetailes.Any())
                        {
                            var data = new Dictionary<Quotation.SymbolBase, Tuple<bool, string, long>>();
                            foreach (NEWBASKETDETAIL detail in bdetailes)
                            {
                                // Symbols the quotation centre cannot resolve are dropped; if two
                                // detail rows share a symbol, the later row overwrites the earlier
                                // one in the dictionary.
                                Quotation.SymbolBase symbol = Quotation.QuotationCenter.QuotCenter.GetSymbol(detail.SymbolID);
                                if (symbol != null)
                                {
                                    data[symbol] = new Tuple<bool, string, long>(detail.Selected, detail.PriceStrategy, detail.OrderQty);
                                }
                            }

                            // The stored OrderMode column is not read here; the literal "AT" is
                            // passed instead, and a null result from CreateBasketTab is skipped.
                            var bsTab = BasketTab.CreateBasketTab(basket.InternalAcctId, basket.BasketStrategy, basket.StrategyParaText, basket.QtyStrategy,
                                    "AT", basket.BSType, basket.OrderTime, basket.BasketId, basket.BasketName, data);
                            if (bsTab != null)
                                tabs.Add(bsTab);
                        }
                    }
                }
            }
            return tabs;
        }

        /// <summary>
        /// 保存新建篮子信息
        /// </summary>
        /// <param name="tabs"></param>
        /// <returns></returns>
        internal static bool SaveNewBasket(List<BasketTab> tabs)
        {
            // A null list is rejected before any table is touched, so the stored baskets are left
            // as they were.
            if (tabs == null) return false;

            bool flag = false;
            using (DBConnection conn = GlobalContext.UserContext.UserDB.GetConnection())
            {
                // The deletes and all inserts below are committed together at CommitTransaction.
                conn.BeginTransaction();
                // Both tables are cleared without a filter, so the save replaces every stored row,
                // not only those of the current AuthCode.
                NEWBASKET.Records.Delete();
                NEWBASKETDETAIL.Records.Delete();
                int i = 0;
                foreach (BasketTab tab in tabs)
                {
                    // Ordered tabs are skipped before i is incremented, so indices have no gaps;
                    // for tabs [ordered, new, new] the two new ones are stored as 1 and 2.
                    if (tab.IsOrder) continue;
                    ++i;
                    // Date holds the save time, which GetNewBasket compares against today; a null
                    // StrategyParaText is stored as an empty string.
                    var basket = new NEWBASKET()
                    {
                        AuthCode = GlobalContext.UserContext.AuthCode,
                        BasketStrategy = tab.BasketStrategy,
                        StrategyParaText = tab.StrategyParaText ?? string.Empty,
                        OrderMode = tab.OrderMode,
                        OrderTime = tab.OrderTime,
                        BasketId = tab.ETFSymbol.ServerCode,
                        BasketName = tab.BasketName,
                        BasketIndex = i,
                        BSType = tab.BSType,
                        InternalAcctId = tab.CNAcctID.Account.InternalAcctId,
                        QtyStrategy = tab.QtyStrategy,
                        Date = DateTimeHelper.Now
                    };
                    
                    basket.Insert();

                    // Each item gets a detail row with the same BasketIndex as its master row,
                    // whether it is checked or not.
                    foreach(BasketItem item in tab.BasketItems)
                    {
                        var detai = new NEWBASKETDETAIL()
                        {
                            BasketIndex = i,
                            OrderQty = item.OrderQty,
                            PriceStrategy = item.PriceStrategy,
                            Selected = item.IsChecked,
                            SymbolID = item.Symbol.ServerCode
                        };
                        detai.Insert();
                    }
                }
                conn.CommitTransaction();
            }

            return flag;
        }
    }
}
