/*
 * Keeps a process-wide cache of SymbolItem keyed by ServerCode and searches it. CreateOrGetSymbol
 * adds entries, taking the close price and quotation symbol from QuotationCenter the first time a
 * key appears, and refreshes name and abbreviations when the name changes. GetSymbol looks an
 * entry up by key. FilterSymbols matches text against code, name or abbreviations, in the cache or
 * in a caller's collection, and ranks the hits. Cache writes and the cache search lock the Values
 * collection's SyncRoot.
 */
using QuadeRia.Common.Utils;
using Cubic.Quotation;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Cubic.AssetReportWindow.History.Quotation
{
	internal static class SymbolItemCenter
	{
		private static Dictionary<string, SymbolItem> AllSymbols = new Dictionary<string, SymbolItem>();
		/// <summary>
		/// A hit needs the text inside the code, the name or any abbreviation, ignoring case, plus
		/// a passing customFilter when one is given. Ranks sort exact code or name matches first
		/// (0), then prefixes (1), then any other containment (2). OrderBy is stable, so items with
		/// equal ranks keep source order. Example for "60": code "60" ranks 0, "601" ranks 1 and
		/// "160" ranks 2.
		/// </summary>
		internal static List<SymbolItem> FilterSymbols(string codeOrName, Func<SymbolItem, bool> customFilter = null, ICollection<SymbolItem> symbols = null)
		{
			List<SymbolItem> result;
			if (symbols == null)
			{
				lock (((System.Collections.ICollection)SymbolItemCenter.AllSymbols.Values).SyncRoot)
				{
					// ToList runs inside the lock, so the deferred query is fully enumerated while
					// the cache is held.
					result = SymbolItemCenter.AllSymbols.Values
						.Where((SymbolItem x) => (x.Code.IndexOf(codeOrName, StringComparison.OrdinalIgnoreCase) >= 0 || (!string.IsNullOrEmpty(x.Name) && x.Name.IndexOf(codeOrName, StringComparison.OrdinalIgnoreCase) >= 0) || SymbolItemCenter.ContainsAbbrNames(x.AbbrNames, codeOrName)) && (customFilter == null || customFilter(x)))
						.OrderBy(delegate(SymbolItem x)
						{
							int rank;
							if (!string.Equals(x.Code, codeOrName, StringComparison.OrdinalIgnoreCase) && !string.Equals(x.Name, codeOrName, StringComparison.OrdinalIgnoreCase))
							{
								if (x.Code.IndexOf(codeOrName, StringComparison.OrdinalIgnoreCase) != 0 && (x.Name == null || x.Name.IndexOf(codeOrName, StringComparison.OrdinalIgnoreCase) != 0))
								{
									rank = 2;
								}
								else
								{
									rank = 1;
								}
							}
							else
							{
								rank = 0;
							}
							return rank;
						})
						.ToList<SymbolItem>();
				}
				return result;
			}
			// A caller's collection is locked on itself instead of on the cache SyncRoot.
			lock (symbols)
			{
				// Like the cache branch, this branch guards against a null Name before
				// the substring test.
				result = symbols
					.Where((SymbolItem x) => (x.Code.IndexOf(codeOrName, StringComparison.OrdinalIgnoreCase) >= 0 || (!string.IsNullOrEmpty(x.Name) && x.Name.IndexOf(codeOrName, StringComparison.OrdinalIgnoreCase) >= 0) || SymbolItemCenter.ContainsAbbrNames(x.AbbrNames, codeOrName)) && (customFilter == null || customFilter(x)))
					.OrderBy(delegate(SymbolItem x)
					{
						int rank;
						if (!string.Equals(x.Code, codeOrName, StringComparison.OrdinalIgnoreCase) && !string.Equals(x.Name, codeOrName, StringComparison.OrdinalIgnoreCase))
						{
							if (x.Code.IndexOf(codeOrName, StringComparison.OrdinalIgnoreCase) != 0 && (x.Name == null || x.Name.IndexOf(codeOrName, StringComparison.OrdinalIgnoreCase) != 0))
							{
								rank = 2;
							}
							else
							{
								rank = 1;
							}
						}
						else
						{
							rank = 0;
						}
						return rank;
					})
					.ToList<SymbolItem>();
			}
			return result;
		}
		/// <summary>
		/// Returns false for a null list; null entries are skipped.
		/// </summary>
		internal static bool ContainsAbbrNames(List<string> abbrNames, string str)
		{
			return abbrNames != null && abbrNames.Any((string item) => item != null && item.IndexOf(str, StringComparison.OrdinalIgnoreCase) >= 0);
		}
		internal static SymbolItem GetSymbol(string servercode)
		{
			SymbolItem result;
			// A blank key and a missing key both return null.
			if (string.IsNullOrWhiteSpace(servercode))
			{
				result = null;
			}
			else
			{
				SymbolItem symbolItem = null;
				SymbolItemCenter.AllSymbols.TryGetValue(servercode, out symbolItem);
				result = symbolItem;
			}
			return result;
		}
		internal static SymbolItem CreateOrGetSymbol(char exchid, string code, string name)
		{
			string serverCode = exchid + code;
			SymbolItem result;
			if (string.IsNullOrWhiteSpace(serverCode))
			{
				result = null;
			}
			else
			{
				SymbolItem symbolItem;
				lock (((System.Collections.ICollection)SymbolItemCenter.AllSymbols.Values).SyncRoot)
				{
				if (SymbolItemCenter.AllSymbols.TryGetValue(serverCode, out symbolItem))
				{
					// Only a case-insensitive name change rebuilds AbbrNames, from the
					// HZ2PY.Convert output split at commas.
					if (!string.Equals(symbolItem.Name, name, StringComparison.OrdinalIgnoreCase))
					{
						symbolItem.Name = name;
						symbolItem.AbbrNames = (from item in HZ2PY.Convert(symbolItem.Name).Split(new char[]
						{
							','
						})
						select item).ToList<string>();
					}
				}
				else
				{
					SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(exchid + code);
					// The close price and quotation symbol are captured once here: 0 and null when
					// QuotationCenter has no symbol. Later calls for the same key do not refresh
					// them.
					symbolItem = new SymbolItem(exchid, code, name, (symbol == null) ? 0.0 : symbol.ClosePrice, symbol, (from item in HZ2PY.Convert(name).Split(new char[]
					{
						','
					})
					select item).ToList<string>());
					// Dictionary.Add here is under the same SyncRoot lock that FilterSymbols takes.
					SymbolItemCenter.AllSymbols.Add(symbolItem.ServerCode, symbolItem);
				}
				}
				result = symbolItem;
			}
			return result;
		}
	}
}
