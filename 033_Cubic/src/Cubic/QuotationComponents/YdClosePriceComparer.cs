/*
 * Orders symbols by ascending GetPreviousPrice value, comparing the values as ExDouble; a null on
 * either side counts as equal.
 */
using System.Collections.Generic;
using Cubic.Quotation;
using QuadeRia.Common;

namespace Cubic.QuotationComponents
{
    class YdClosePriceComparer : IComparer<SymbolBase>
    {
        #region IComparer<SymbolBase> Members

        public int Compare(SymbolBase x, SymbolBase y)
        {
            if (x == null || y == null) return 0;
            // Each price is cast to double and stored as ExDouble, whose comparison operators
            // decide the order.
            ExDouble ydClosePriceX = (double)x.GetPreviousPrice();
            ExDouble ydClosePriceY = (double)y.GetPreviousPrice();
            if (ydClosePriceX > ydClosePriceY)
                return 1;
            else if (ydClosePriceX < ydClosePriceY)
                return -1;
            return 0;
        }

        #endregion
    }
}
