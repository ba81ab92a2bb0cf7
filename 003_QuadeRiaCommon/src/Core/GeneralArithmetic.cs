namespace GeneralArithmetic
{
    /// <summary>
    /// Mark-to-market profit of a futures position, long ('B') or short ('S'). Quantities are in
    /// lots; amounts are price × lots × contract multiplier. Yesterday's lots are valued from the
    /// previous settlement price, today's from their opening amount. (Callers write
    /// GeneralArithmetic.GeneralArithmetic, so the class stands in a namespace of its name.)
    /// </summary>
    public static class GeneralArithmetic
    {
        /// <summary>
        /// Profit at price of the lots still held.
        /// </summary>
        public static double GetRealTimePnl(double price, char bsType, double preSettlementPrice, int contractTimes,
            long ydUsableQty, long ydCloseFrozenQty, double tdTotalOpenAmt, long tdTotalOpenQty, long tdUsableQty, long tdCloseFrozenQty)
        {
            long ydQty = ydUsableQty + ydCloseFrozenQty;
            long tdQty = tdUsableQty + tdCloseFrozenQty;
            double tdCost = tdTotalOpenQty == 0 ? 0 : tdTotalOpenAmt / tdTotalOpenQty * tdQty;
            double pnl = (price - preSettlementPrice) * ydQty * contractTimes + (price * tdQty * contractTimes - tdCost);
            return bsType == 'S' ? -pnl : pnl;
        }

        /// <summary>
        /// Profit of the lots closed today: yesterday's closed first (at the previous settlement
        /// price), the rest from today's opened lots.
        /// </summary>
        public static double GetClosePnl(char bsType, int contractTimes, double tdTotalCloseAmt, double preSettlementPrice,
            long previousQty, long ydUsableQty, long ydCloseFrozenQty, double tdTotalOpenAmt, long tdTotalCloseQty, long tdTotalOpenQty)
        {
            long ydClosedQty = previousQty - ydUsableQty - ydCloseFrozenQty;
            long tdClosedQty = tdTotalCloseQty - ydClosedQty;
            double cost = ydClosedQty * preSettlementPrice * contractTimes
                + (tdTotalOpenQty == 0 ? 0 : tdTotalOpenAmt / tdTotalOpenQty * tdClosedQty);
            double pnl = tdTotalCloseAmt - cost;
            return bsType == 'S' ? -pnl : pnl;
        }
    }
}
