/*
 * Adds no members to IStockPainter, so all of its painting comes from the inherited
 * implementation.
 */
using System.Windows;
using static Cubic.Quotation.ChartBase;
using Cubic.GlobalInfo;
using Cubic.Business;
using Cubic.Account;

namespace Cubic.TrendAnalysis.Painter
{
    public class StockPainter : IStockPainter
    {
        #region IStockPainter 成员

        #endregion
    }
}
