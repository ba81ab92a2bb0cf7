/*
 * Answers symbol-list queries for quotation views, either by filtering and sorting the locally
 * cached symbol list or by sending a ranking request to the server and mapping the returned IDs
 * back to local symbols. QuerySymbols picks the path from the rank type, and both paths hand their
 * result to the caller's callback together with the caller's token. Exchange, stock-type and
 * trade-type flag enums are split into single flags for local matching, or joined into
 * "^"-separated strings for the server request. DataServiceFactory returns a new DataService on
 * each call.
 */
using Cubic.GlobalInfo;
using Cubic.Quotation;
using QuadeRia.Common;
using Protocol;
using System;
using System.Collections.Generic;
using System.Linq;
using SortDirection = System.ComponentModel.ListSortDirection;
namespace Cubic.QuotationComponents
{
    internal class DataService : IDataService
    {
        /// <summary>
        /// 从本地获取满足查询条件的品种数
        /// </summary>
        public int GetSymbolsCount(Exchange exchange, QuotationListStkType stkType, QuotationListTradeType tradeType)
        {
            // With no exchange selected nothing can match, so the local list is not scanned.
            if (exchange == Exchange.None)
            {
                return 0;
            }
            var allSymbols = QuotationCenter.QuotCenter.AllSymbols;
            if (allSymbols == null)
            {
                return 0;
            }
            var exchArray = getExchChars(exchange);
            var stkTypeArray = getStkTypeStrings(stkType);
            var tradeTypeArray = GetTradeTypeStrings(tradeType);
            // A symbol counts only when its exchange char, its type string and its trade-type
            // string are all in the selected sets; group symbols (IGroup) are left out.
            var queries = from s in allSymbols
                          where exchArray.Contains(s.ExchID) && !string.IsNullOrEmpty(s.Type)
                          && stkTypeArray.Contains(s.Type) && tradeTypeArray.Contains(s.TradeType)
                          && s.SymbolType != SymbolType.IGroup
                          select s;

            // Distinct keeps a symbol that appears twice in the source list from being counted
            // twice.
            return queries.Distinct().Count();
        }

        
        /// <summary>
        /// 查询品种列表
        /// </summary>
        public void QuerySymbols(RankQueryParameter queryParameter, Guid token, Action<IList<SymbolBase>, Guid> callback)
        {
            // These three rank types can be ordered from fields held locally; every other rank
            // type is sent to the server, which returns the ranked page.
            if (queryParameter.RankType == RankType.None
                || queryParameter.RankType == RankType.StkName
                || queryParameter.RankType == RankType.ExchIDStkID)
            {
                querySymbolsFromLocal(queryParameter, token, callback);
            }
            else
            {
                querySymbolsFromServer(queryParameter, token, callback);
            }
        }

        private void querySymbolsFromLocal(RankQueryParameter queryParameter, Guid token, Action<IList<SymbolBase>, Guid> callback)
        {
            var allSymbols = QuotationCenter.QuotCenter.AllSymbols;
            if (allSymbols == null)
            {
                // A null list means the symbols are not loaded yet; the callback still fires with
                // null, so the caller is always answered.
                callback(null, token);
                return;
            }
            IEnumerable<SymbolBase> queries;
            {
                var exchArray = getExchChars(queryParameter.Exchange);
                var stkTypeArray = getStkTypeStrings(queryParameter.StkType);
                var tradeTypeArray = GetTradeTypeStrings(queryParameter.TradeType);
                queries = from s in allSymbols
                          where exchArray.Contains(s.ExchID) && stkTypeArray.Contains(s.Type)
                          && tradeTypeArray.Contains(s.TradeType) && s.SymbolType != SymbolType.IGroup
                          select s;
            }
            if (queryParameter.RankType == RankType.ExchIDStkID)
            {
                if (queryParameter.SortDirection == SortDirection.Ascending)
                {
                    // Sorting by exchange and then by code keeps symbols of one exchange together.
                    queries = queries.OrderBy(x => x.ExchID).ThenBy(x => x.Code);
                }
                else
                {
                    queries = queries.OrderByDescending(x => x.ExchID).ThenByDescending(x => x.Code);
                }
            }
            else
            {
                // For None and StkName the rank type supplies its own key selector.
                var orderFunc = queryParameter.RankType.ConvertToOrderFunc();
                if (queryParameter.SortDirection == SortDirection.Ascending)
                {
                    queries = queries.OrderBy(orderFunc);
                }
                else
                {
                    queries = queries.OrderByDescending(orderFunc);
                }
            }
            // EndIndex is inclusive: BeginIndex 0 and EndIndex 19 take 20 symbols, and a page past
            // the end yields an empty list, not an error.
            queries = queries.Skip(queryParameter.BeginIndex).Take(queryParameter.EndIndex - queryParameter.BeginIndex + 1);
            callback(queries.ToList(), token);
        }

        private void querySymbolsFromServer(RankQueryParameter queryParameter, Guid token, Action<IList<SymbolBase>, Guid> callback)
        {
            var request = new MKTGetRinkingListREQ();
            convertParameters(queryParameter, request);
            // The answer arrives through a callback, so the caller's callback runs from inside it
            // rather than before this method returns.
            RequestCenter.ReqCenter.Request<MKTRinkingListANS>(request, answer =>
            {
                if (answer != null)
                {
                    List<SymbolBase> symbols = new List<SymbolBase>();
                    if (answer != null && answer.RLQuotGroupGroup != null)
                    {
                        var qc = QuotationCenter.QuotCenter;
                        // Server order is kept; any ID that has no local symbol is dropped, so the
                        // list may be shorter than the requested page.
                        foreach (MKTRinkingListANS.RLQuotGroup.RLQuotGroupItem item in answer.RLQuotGroupGroup)
                        {
                            var symbol = qc.GetSymbol(item.StkID);
                            if (symbol != null)
                            {
                                symbols.Add(symbol);
                            }
                        }
                    }
                    callback(symbols, token);
                }
                else
                {
                    // A null answer is passed on as null, which lets the caller tell a failed
                    // request from an empty ranking.
                    callback(null, token);
                }
            });
        }

        private void convertParameters(RankQueryParameter queryParameter, MKTGetRinkingListREQ request)
        {
            if (queryParameter.SortDirection == SortDirection.Ascending)
            {
                request.IsAscend = true;
            }
            else
            {
                request.IsAscend = false;
            }
            request.BeginSN = queryParameter.BeginIndex;
            request.EndSN = queryParameter.EndIndex;
            // The server gets the numeric value of RankType, so its numbering must match what the
            // server expects.
            request.RinkType = (Int32)queryParameter.RankType;
            request.ExchList = serializeExchanges(queryParameter.Exchange);
            request.StkTypeList = serializeStkType(queryParameter.StkType);
            request.TradeTypeList = SerializeTradeType(queryParameter.TradeType);
        }

        private string serializeExchanges(Exchange exchange)
        {
            var values = Enum.GetValues(typeof(Exchange));
            List<string> exchanges = new List<string>();
            foreach (Exchange item in values)
            {
                // Every defined value that shares at least one bit with the selection is included,
                // combined values too, and values whose string is empty are skipped. For example,
                // two matching values with strings "X" and "Y" give "X^Y".
                if (((Int32)item & (Int32)exchange) > 0)
                {
                    var value = item.GetStringValue();
                    if (!string.IsNullOrEmpty(value))
                    {
                        exchanges.Add(value);
                    }
                }
            }
            return string.Join("^", exchanges);
        }

        private HashSet<string> getStkTypeStrings(QuotationListStkType stkType)
        {
            HashSet<string> stkTypes = new HashSet<string>();
            // A selection that includes a bit with no single-flag value gets back an empty set
            // from GetIndividualFlags, and then no symbol matches.
            var flags = GetIndividualFlags(stkType);
            foreach (QuotationListStkType item in flags)
            {
                stkTypes.Add(item.GetStringValue());
            }
            return stkTypes;
        }

        private HashSet<char> getExchChars(Exchange exch)
        {
            HashSet<char> exchChars = new HashSet<char>();
            if (exch == Exchange.None)
            {
                return exchChars;
            }
            var flags = GetIndividualFlags(exch);
            foreach (Exchange item in flags)
            {
                // Only the first char of each exchange string is used, because the stored ExchID
                // is a single char.
                exchChars.Add(item.GetStringValue().First());
            }
            return exchChars;
        }

        private HashSet<string> GetTradeTypeStrings(QuotationListTradeType tradeType)
        {
            HashSet<string> tradeTypes = new HashSet<string>();
            var flags = GetIndividualFlags(tradeType);
            foreach (QuotationListTradeType item in flags)
            {
                tradeTypes.Add(item.GetStringValue());
            }
            return tradeTypes;
        }

        /// <summary>
        /// Builds the same "^"-joined form as serializeExchanges, here for stock types.
        /// </summary>
        private string serializeStkType(QuotationListStkType stkType)
        {
            var values = Enum.GetValues(typeof(QuotationListStkType));
            List<string> sectionNames = new List<string>();
            foreach (QuotationListStkType item in values)
            {
                if (((Int32)item & (Int32)stkType) > 0)
                {
                    var value = item.GetStringValue();
                    if (!string.IsNullOrEmpty(value))
                    {
                        sectionNames.Add(value);
                    }
                }
            }
            return string.Join("^", sectionNames);
        }

        /// <summary>
        /// Builds the same "^"-joined form, here for trade types.
        /// </summary>
        private string SerializeTradeType(QuotationListTradeType tradeType)
        {
            var values = Enum.GetValues(typeof(QuotationListTradeType));
            List<string> tradeTypeOpts = new List<string>();
            foreach (QuotationListTradeType item in values)
            {
                if (((Int32)item & (Int32)tradeType) > 0)
                {
                    var value = item.GetStringValue();
                    if (!string.IsNullOrEmpty(value))
                    {
                        tradeTypeOpts.Add(value);
                    }
                }
            }
            return string.Join("^", tradeTypeOpts);
        }

        /// <summary>
        /// Splits a combined value into its defined single-bit values only, so named combinations
        /// are never returned.
        /// </summary>
        private static IEnumerable<Enum> GetIndividualFlags(Enum value)
        {
            return GetFlags(value, GetFlagValues(value.GetType()).ToArray());
        }

        private static IEnumerable<Enum> GetFlags(Enum value)
        {
            return GetFlags(value, Enum.GetValues(value.GetType()).Cast<Enum>().ToArray());
        }

        /// <summary>
        /// Walks the candidate values from last to first and removes each one whose bits are fully
        /// present. For example, value 5 with candidates 1, 2 and 4 takes 4, then 1, leaving 0, and
        /// returns [1, 4].
        /// </summary>
        private static IEnumerable<Enum> GetFlags(Enum value, Enum[] values)
        {
            ulong bits = Convert.ToUInt64(value);
            var results = new List<Enum>();
            for (int i = values.Length - 1; i >= 0; i--)
            {
                ulong mask = Convert.ToUInt64(values[i]);
                if (i == 0 && mask == 0L)
                    break;
                if ((bits & mask) == mask)
                {
                    results.Add(values[i]);
                    bits -= mask;
                }
            }
            // Leftover bits mean the value holds a bit that no candidate covers, and then the
            // whole result is empty.
            if (bits != 0L)
                return Enumerable.Empty<Enum>();
            // The walk collected from high to low, so reversing gives ascending order.
            if (Convert.ToUInt64(value) != 0L)
                return results.Reverse<Enum>();
            // A zero value yields the zero member only when the first candidate is zero; otherwise
            // it yields nothing.
            if (bits == Convert.ToUInt64(value) && values.Length > 0 && Convert.ToUInt64(values[0]) == 0L)
                return values.Take(1);
            return Enumerable.Empty<Enum>();
        }

        private static IEnumerable<Enum> GetFlagValues(Type enumType)
        {
            // Enum.GetValues returns values sorted by unsigned magnitude, so flag only needs to
            // climb upward. For example, with values 1, 2, 3 and 4, flag reaches 4 at value 3 and
            // skips it, then matches 4, so 1, 2 and 4 are yielded.
            ulong flag = 0x1;
            foreach (var value in Enum.GetValues(enumType).Cast<Enum>())
            {
                ulong bits = Convert.ToUInt64(value);
                if (bits == 0L)
                    continue;
                while (flag < bits)
                {
                    flag <<= 1;
                }
                if (flag == bits)
                {
                    yield return value;
                }
            }
        }
    }

    internal class DataServiceFactory
    {
        public static IDataService GetDataServiceInstance()
        {
            return new DataService();
        }
    }
}
