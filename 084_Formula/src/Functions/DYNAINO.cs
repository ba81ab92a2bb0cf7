/*
 * Dynamic quote field selected by a constant code. The code is fixed when the function is built;
 * each call looks up the current symbol snapshot and returns the field for that code. The value
 * ignores barNum. A missing quotation source, a blank stock id, an unknown symbol or an unlisted
 * code all give NaN.
 */
using Formula.Quotations;

namespace Formula.Functions
{
    /// <summary>动态数据
    /// </summary>
    class DYNAINO : NumericLine
    {
        private int InfoIndex;

        public DYNAINO(ConstNumericLine index) :base()
        {
            // The constant's value is truncated to int, so 3.7 selects code 3.
            this.InfoIndex = (int)index.Value;
        }

        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // Checked first because every later step needs the quotation source.
            if (this.FormulaDataContext.Quotation == null)
            {
                return double.NaN;
            }

            stkId = GetDataSource(stkId).StkID;
            if (string.IsNullOrWhiteSpace(stkId))
            {
                return double.NaN;
            }

            var symbol = FormulaDataContext.Quotation.GetSymbol(stkId);
            if (symbol == null)
            {
                return double.NaN;
            }
            
            switch (this.InfoIndex)
            {
                case 3:   //收盘价
                    return symbol.ClosePrice;
                case 4:   //开盘价
                    return symbol.OpenPrice;
                case 5:   //最高价
                    return symbol.HighPrice;
                case 6:   //最低价
                    return symbol.LowPrice;
                case 7:   //最新价
                    return symbol.KnockPrice;
                case 10:   //总成交金额
                    return symbol.TotalKnockAmt;
                case 11:   //成交均价
                    return symbol.KnockAvgPrice;
                case 12:   //涨跌
                    return symbol.Diff;
                case 13:   //振幅
                    // Amplitude as a ratio of the close, not a percentage: high 11, low 9 and
                    // close 10 give 0.2.
                    return (symbol.HighPrice - symbol.LowPrice) / symbol.ClosePrice;
                case 14:   //涨跌幅
                    return symbol.DiffRate;
                case 20:   //买价1
                    return symbol.BuyPrice1;
                case 21:   //卖价1
                    return symbol.SellPrice1;
                case 22:   //内盘
                    return symbol.InnerVolume;
                case 23:   //外盘
                    return symbol.OuterVolume;
               
                case 37:   //换手率
                    // Turnover as a plain ratio: 1,000,000 traded against 100,000,000 circulating
                    // gives 0.01.
                    return (symbol.TotalKnockQty / symbol.TotalCirculatingShare);                
                case 50:   //总成交笔数
                    return symbol.TradesCount;                
                case 58:   //买量1
                    return symbol.BuyQty1;
                case 59:   //卖量1
                    return symbol.SellQty1;
                default:
                    break;
            }

            // Codes not listed above, such as 8 or 9, fall through to NaN.
            return double.NaN;
        }
    }
}
