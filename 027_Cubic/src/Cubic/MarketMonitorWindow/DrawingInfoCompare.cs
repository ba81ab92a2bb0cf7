/*
 * Orders drawing infos by Right, largest first.
 */
using System.Collections.Generic;

namespace Cubic.MarketMonitorWindow
{
    internal class DrawingInfoCompare<TData> : IComparer<TData> where TData : class, IDrawingInfo
    {
        public int Compare(TData x, TData y)
        {
            return y.Right - x.Right;
        }
    }
}
