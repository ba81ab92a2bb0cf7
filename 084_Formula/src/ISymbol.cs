/*
 * Describes a quoted instrument as read-only data: its market, codes, name, type, tick size and
 * decimal places; ten numbered levels of buy and sell prices and quantities, plus open, high, low
 * and close; running trade statistics; and conversions between clock times and integer logic
 * minutes for a chart period. It extends IDisposeObjectBase, so implementations also take on that
 * disposal contract.
 */
using System;

//
// ISymbol class :
//				品種基本架構 基本資料項目
//				現敊報價資訊
//

namespace Formula
{
    public interface ISymbol : IDisposeObjectBase
    {
        #region 品種基本架構 基本資料項目

        //市場
        IMarket Market { get;}
        //品種代碼
        string ServerCode { get; }
        //品種代碼
        string Code { get; }
        //品種名稱
        string Name { get; }
        //品種類別
        int SymbolType { get; }
        //跳動點 Ex:0.25
        double OrderPriceUnit { get; }
        //小數位數
        int Decimal { get; }

        #endregion

        #region 最新成交價
        /// <summary>
        /// Buy prices for levels 1 to 10, exposed as ten separate properties rather than an array,
        /// so a caller picks a level by property name.
        /// </summary>
        double BuyPrice1 { get; }
        double BuyPrice2 { get; }
        double BuyPrice3 { get; }
        double BuyPrice4 { get; }
        double BuyPrice5 { get; }
        double BuyPrice6 { get; }
        double BuyPrice7 { get; }
        double BuyPrice8 { get; }
        double BuyPrice9 { get; }
        double BuyPrice10 { get; }

        double BuyQty1 { get; }
        double BuyQty2 { get; }
        double BuyQty3 { get; }
        double BuyQty4 { get; }
        double BuyQty5 { get; }
        double BuyQty6 { get; }
        double BuyQty7 { get; }
        double BuyQty8 { get; }
        double BuyQty9 { get; }
        double BuyQty10 { get; }

        /// <summary>
        /// Sell prices for levels 1 to 10, laid out the same way as the buy levels above.
        /// </summary>
        double SellPrice1 { get; }
        double SellPrice2 { get; }
        double SellPrice3 { get; }
        double SellPrice4 { get; }
        double SellPrice5 { get; }
        double SellPrice6 { get; }
        double SellPrice7 { get; }
        double SellPrice8 { get; }
        double SellPrice9 { get; }
        double SellPrice10 { get; }

        double SellQty1 { get; }
        double SellQty2 { get; }
        double SellQty3 { get; }
        double SellQty4 { get; }
        double SellQty5 { get; }
        double SellQty6 { get; }
        double SellQty7 { get; }
        double SellQty8 { get; }
        double SellQty9 { get; }
        double SellQty10 { get; }

        double OpenPrice { get; }
        double HighPrice { get; }
        double LowPrice { get; }
        double ClosePrice { get; }

        #endregion

        #region 統計資訊

        //成交
        double KnockPrice { get; }
        //總成交金額
        double TotalKnockAmt { get; }
        //總成交量
        double TotalKnockQty { get; }
        //成交價格平均
        double KnockAvgPrice { get; }
        //跌漲
        double Diff { get; }
        //漲跌幅
        double DiffRate { get; }
        //成交數
        long TradesCount { get; }
        //內盤量
        long InnerVolume { get; }
        //外盤量
        long OuterVolume { get; }
        //總流通股數
        long TotalCirculatingShare { get; }

        #endregion

        /// <summary>
        /// Takes a day, a logic minute, a period and n (the same period and n that GetLogicMinute
        /// takes) and returns a DateTime.
        /// </summary>
        DateTime TransLogicMinute(DateTime day, int logicMinute, Period period, int n);
        /// <summary>
        /// Maps a DateTime to an integer logic minute for the given period and n.
        /// </summary>
        int GetLogicMinute(DateTime dateTime, Period period, int n);
        int GetTotalMinutes();
        TimeSpan LatestSleepPeriod{ get;}
        TimeSpan LatestSleepWait { get;}
    }
}
