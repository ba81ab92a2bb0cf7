/*
 * Matches a search string against a symbol's AbbrNames in three ways (whole-name equality, prefix,
 * substring), all ordinal and case-insensitive. Each method returns false for a null symbol or a
 * null list, skips null entries, and returns true at the first entry that matches.
 */
using System;

namespace Cubic.Quotation.Helper
{
    public static class QuotationHelper
    {
        #region SymbolBase的相关扩展方法，之所以不加入SymbolBase里，是因为SymbolBase中代码已经比较多了，同时扩展方法也不多，没必要加进去
        internal static bool EqualsAbbrNames(SymbolBase symbol, string str)
        {
            if (symbol == null)
            {
                return false;
            }

            if (null != symbol.AbbrNames)
            {
                foreach (string s in symbol.AbbrNames)
                {
                    if (null != s && s.Equals(str, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// IndexOf == 0 means the abbreviation starts with str. For the abbreviation "PAYH", "pa"
        /// gives 0 and matches, while "ay" gives 1 and does not. An empty str gives 0 for any
        /// non-null entry.
        /// </summary>
        internal static bool StartsWithAbbrNames(SymbolBase symbol, string str)
        {
            if (symbol == null)
            {
                return false;
            }

            if (null != symbol.AbbrNames)
            {
                foreach (string s in symbol.AbbrNames)
                {
                    if (null != s && s.IndexOf(str, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Any position from 0 up counts, so "ay" in "PAYH" (index 1) matches here though not as a
        /// prefix. A null str makes IndexOf throw here, while EqualsAbbrNames simply returns false
        /// for it.
        /// </summary>
        internal static bool ContainsAbbrNames(SymbolBase symbol, string str)
        {
            if (symbol == null)
            {
                return false;
            }

            if (null != symbol.AbbrNames)
            {
                foreach (string s in symbol.AbbrNames)
                {
                    if (null != s && s.IndexOf(str, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion
    }
}
